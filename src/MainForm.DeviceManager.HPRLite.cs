/*
 * Builds the reader's settings pages and runs its device processes on the main form. Four
 * initializers create ordered setting controls whose setters send command strings to the device.
 * Each initializer also subscribes to DeviceManager_HPRLite_UpdateParamsEvent, so a later settings
 * read can push values back into those controls. The process methods create a cancellable progress
 * dialog and get a data-received parser from SettingsManager_HPRLite. They attach that parser to
 * DeviceManager_HPRLite_DataReceivedEvent only while the modal dialog is open, and marshal
 * completion back to the UI thread. A successful settings read replaces Settings_HPRLite,
 * refreshes the controls and may offer a newer compatible firmware file or a clock resync.
 * Firmware files are accepted by parsing their names for version, part number and release date.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        #region HPRLite_Parameters_Reader

        /// <summary>
        /// Builds the reader page in display order; AOrderID is post-incremented per control, so
        /// each gets the next position starting at 0. Each setter lambda turns the control's new
        /// value into the parameter's command string and sends it straight to the device. The
        /// handler added below keeps the controls in step with Settings_HPRLite.
        /// </summary>
        private Control[] DeviceManager_HPRLiteReader_InitializeSettings()
        {
            int AOrderID = 0;

            // The button runs the date/time sync, which opens a modal progress dialog and returns
            // only after that dialog closes.
            SettingsManager_Layouts.SingleButtonCommand ReaderSetDateTimeCommand = new SettingsManager_Layouts.SingleButtonCommand(AOrderID++, "Set HPR Lite Reader Date/Time From Computer Clock", () => 
            {
                DeviceManager_HPRLiteReader_SetDateTimeAsync();
            });

            SettingsManager_Layouts.NumericParameter ReaderIDParam = new SettingsManager_Layouts.NumericParameter
                (AOrderID++, Settings_HPRLite.ReaderID, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            // The empty string is passed as the second argument, and the text box is widened to
            // 120.
            SettingsManager_Layouts.TextParameter UnitNameParam = new SettingsManager_Layouts.TextParameter
                (AOrderID++, "", Settings_HPRLite.UnitName, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue))) { ParamWidth = 120 };

            // Combo box setters cast SetValue to decimal before handing it to Command, as every
            // combo setter in this file does.
            SettingsManager_Layouts.ComboBoxParameter TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter
                (AOrderID++, Settings_HPRLite.TagDisplayFormat, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command((decimal)SetValue)));

            SettingsManager_Layouts.ComboBoxParameter TemperatureFormatParam = new SettingsManager_Layouts.ComboBoxParameter
                (AOrderID++, Settings_HPRLite.TemperatureFormat, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command((decimal)SetValue)));

            // Unlike the other setters, this one also writes the chosen value into
            // Settings_HPRLite.DateFormat before sending, so the stored settings show the new
            // format without waiting for a re-read.
            SettingsManager_Layouts.ComboBoxParameter DateFormatParam = new SettingsManager_Layouts.ComboBoxParameter
                (AOrderID++, Settings_HPRLite.DateFormat, (SettingsParam, SetValue) => { Settings_HPRLite.DateFormat.ParamValue = (decimal)SetValue; DoSendString(SettingsParam.Command((decimal)SetValue)); });

            SettingsManager_Layouts.ToggleSwitchParameter BeeperParam = new SettingsManager_Layouts.ToggleSwitchParameter
                (AOrderID++, Settings_HPRLite.Beeper, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.ToggleSwitchParameter VibrationParam = new SettingsManager_Layouts.ToggleSwitchParameter
                (AOrderID++, Settings_HPRLite.Vibration, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.ToggleSwitchParameter PowerSavingParam = new SettingsManager_Layouts.ToggleSwitchParameter
                (AOrderID++, Settings_HPRLite.PowerSaving, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.NumericParameter AutoShutdownTimeParam = new SettingsManager_Layouts.NumericParameter
                (AOrderID++, Settings_HPRLite.AutoShutdownTime, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.NumericParameter BacklightTimeParam = new SettingsManager_Layouts.NumericParameter
                (AOrderID++, Settings_HPRLite.BacklightTime, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            // Passes null instead of a chosen update; the newer-firmware prompt further down
            // passes the highest compatible version it found.
            SettingsManager_Layouts.SingleButtonParameter ReaderUpdateParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Firmware Update:", "Update", (AButtonText) => DeviceManager_HPRLite_StartReaderUpdate(null));

            SettingsManager_Layouts.SingleButtonParameter ReaderResetToFactoryDefaultsParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Reset To Factory Default Parameters:", "Reset", (AButtonText) => DeviceManager_HPRLiteReader_ResetFactoryDefaults());

            // Runs whenever DeviceManager_HPRLite_UpdateParamsEvent is raised, e.g. after a
            // successful settings read with F_ShowWarnings true. It copies each value from the
            // current Settings_HPRLite into its control; the lambda captures these locals, so the
            // controls stay reachable through the event after this method returns.
            DeviceManager_HPRLite_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                // The casts to SettingsManager_HexParam here and SettingsManager_IntParam below
                // make the compiler pick the UpdateValue overload for those parameter types.
                ReaderIDParam.UpdateValue((SettingsManager_HexParam)Settings_HPRLite.ReaderID, F_ShowWarnings);
                UnitNameParam.UpdateValue(Settings_HPRLite.UnitName, F_ShowWarnings);
                TagDisplayFormatParam.UpdateValue(Settings_HPRLite.TagDisplayFormat, F_ShowWarnings);
                TemperatureFormatParam.UpdateValue(Settings_HPRLite.TemperatureFormat, F_ShowWarnings);
                DateFormatParam.UpdateValue(Settings_HPRLite.DateFormat, F_ShowWarnings);
                BeeperParam.UpdateValue(Settings_HPRLite.Beeper, F_ShowWarnings);
                VibrationParam.UpdateValue(Settings_HPRLite.Vibration, F_ShowWarnings);
                PowerSavingParam.UpdateValue(Settings_HPRLite.PowerSaving, F_ShowWarnings);
                AutoShutdownTimeParam.UpdateValue((SettingsManager_IntParam)Settings_HPRLite.AutoShutdownTime, F_ShowWarnings);
                BacklightTimeParam.UpdateValue((SettingsManager_IntParam)Settings_HPRLite.BacklightTime, F_ShowWarnings);
            };

            // Array order is the page order and matches the AOrderID values assigned above.
            return (new Control[] 
            {
                ReaderSetDateTimeCommand,
                ReaderIDParam,
                UnitNameParam,
                TagDisplayFormatParam,
                TemperatureFormatParam,
                DateFormatParam,
                BeeperParam,
                VibrationParam,
                PowerSavingParam,
                AutoShutdownTimeParam,
                BacklightTimeParam,
                ReaderUpdateParam,
                ReaderResetToFactoryDefaultsParam
            });
        }

        #endregion

        #region HPRLite_Parameters_Communications

        /// <summary>
        /// Communications page, built the same way: each toggle, combo and text setter sends its
        /// command at once, and the update handler refreshes all four controls.
        /// </summary>
        private Control[] DeviceManager_HPRLiteComm_InitializeSettings()
        {
            int AOrderID = 0;

            SettingsManager_Layouts.ToggleSwitchParameter BluetoothEnabledParam = new SettingsManager_Layouts.ToggleSwitchParameter
                (AOrderID++, Settings_HPRLite.BluetoothEnabled, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.ToggleSwitchParameter BluetoothAuthenticationParam = new SettingsManager_Layouts.ToggleSwitchParameter
                (AOrderID++, Settings_HPRLite.BluetoothAuthentication, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            SettingsManager_Layouts.ComboBoxParameter BluetoothModeParam = new SettingsManager_Layouts.ComboBoxParameter
                (AOrderID++, Settings_HPRLite.BluetoothMode, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command((decimal)SetValue)));

            SettingsManager_Layouts.TextParameter BluetoothPinCodeParam = new SettingsManager_Layouts.TextParameter
                (AOrderID++, "", Settings_HPRLite.BluetoothPinCode, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command(SetValue)));

            DeviceManager_HPRLite_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                BluetoothEnabledParam.UpdateValue(Settings_HPRLite.BluetoothEnabled, F_ShowWarnings);
                BluetoothAuthenticationParam.UpdateValue(Settings_HPRLite.BluetoothAuthentication, F_ShowWarnings);
                BluetoothModeParam.UpdateValue(Settings_HPRLite.BluetoothMode, F_ShowWarnings);
                BluetoothPinCodeParam.UpdateValue(Settings_HPRLite.BluetoothPinCode, F_ShowWarnings);
            };

            return (new Control[] 
            {
                BluetoothEnabledParam,
                BluetoothAuthenticationParam,
                BluetoothModeParam,
                BluetoothPinCodeParam
            });
        }

        #endregion

        #region HPRLite_Parameters_Memory

        /// <summary>
        /// Memory page: one combo setting plus three buttons that send fixed command strings. Only
        /// the combo is refreshed by the update handler.
        /// </summary>
        private Control[] DeviceManager_HPRLiteMemory_InitializeSettings()
        {
            int AOrderID = 0;

            //**********************
            //Memory Settings
            //**********************
            SettingsManager_Layouts.ComboBoxParameter MemoryEnabledParam = new SettingsManager_Layouts.ComboBoxParameter
                (AOrderID++, Settings_HPRLite.MemoryEnabled, (SettingsParam, SetValue) => DoSendString(SettingsParam.Command((decimal)SetValue)));

            //Memory Commands
            SettingsManager_Layouts.SingleButtonParameter DownloadCommand = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Download Entire Memory", "Start", (Str) => DoSendString("fda\r"));

            // The confirmation defaults to No (Button2), so pressing Enter does not erase. Only
            // Yes sends the command, whose carriage return is followed by a 'y'.
            SettingsManager_Layouts.SingleButtonParameter EraseCommand = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Erase Entire Memory", "Start", (Str) => { if (MessageBox.Show("Do you want to erase entire reader memory?", "Erase Reader Memory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) { DoSendString("fea\ry"); } });

            // Assigned to a class field rather than a local, so other code in the class can reach
            // this button after the page is built.
            CopyEntireMemoryCommand = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Copy Entire Memory File to USB Drive", "Start", (Str) => DoSendString("fcd\r"));

            DeviceManager_HPRLite_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                MemoryEnabledParam.UpdateValue(Settings_HPRLite.MemoryEnabled, F_ShowWarnings);
            };

            return (new Control[] 
            {
                MemoryEnabledParam, 
                DownloadCommand, 
                EraseCommand, 
                CopyEntireMemoryCommand, 
            });
        }

        #endregion

        #region HPRLite_Parameters_Reports

        /// <summary>
        /// Report page: each button sends one fixed command string and holds no setting value.
        /// </summary>
        private Control[] DeviceManager_HPRLiteReports_InitializeSettings()
        {
            int AOrderID = 0;

            SettingsManager_Layouts.SingleButtonParameter SettingsReportParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Settings Report", "Send", (Str) => DoSendString("sla\r"));

            SettingsManager_Layouts.SingleButtonParameter FWVersionReportParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Firmware Version Report", "Send", (Str) => DoSendString("rfv\r"));

            SettingsManager_Layouts.SingleButtonParameter HWVersionReportParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Hardware Version Report", "Send", (Str) => DoSendString("rhv\r"));

            SettingsManager_Layouts.SingleButtonParameter DateTimeReportParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Reader Date/Time Report", "Send", (Str) => DoSendString("rdt\r"));

            SettingsManager_Layouts.SingleButtonParameter PowerInfoReportParam = new SettingsManager_Layouts.SingleButtonParameter
                (AOrderID++, "Power Information Report", "Send", (Str) => DoSendString("pow\r"));

            // Subscribes a handler with an empty body, since there are no report values to copy
            // back.
            DeviceManager_HPRLite_UpdateParamsEvent += (F_ShowWarnings) =>
            {
            };

            return (new Control[] 
            {
                SettingsReportParam, 
                FWVersionReportParam, 
                HWVersionReportParam, 
                DateTimeReportParam, 
                PowerInfoReportParam, 
            });
        }

        #endregion

        #region HPRLite_Processes

        #region SettingsManager

        /// <summary>
        /// Reads all reader settings while a modal progress dialog is shown. The parser returned by
        /// the settings manager is attached just before ShowDialog and detached once the dialog
        /// closes, so it only sees data received during this read. Completion replaces
        /// Settings_HPRLite, refreshes every page, then may offer firmware or a clock resync.
        /// </summary>
        private void DeviceManager_HPRLiteReader_GetSettingsAsync()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            // AProcessForm is a field shared by each dialog-based process here, and callbacks use
            // ?. on it because they read the field when they run. Cancel only requests
            // cancellation through the token and returns false; the completion callback is where
            // Close is called.
            AProcessForm = new FProcess("HPR Lite Settings")
            {
                Message = "Reading present HPR Lite reader settings...",
                OnCancel = () => { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; },
            };

            // Hides transmitted and received traffic during the read; the fourth callback clears
            // both flags again on the UI thread.
            F_TrafBoxHideTransmitted = true;
            F_TrafBoxHideReceived = true;

            DeviceManager_DataReceivedEventHandler ParseMethodEventHandler = SettingsManager_HPRLite.StartReadingSettingsAsync(cts.Token,
            (AByte) => { DoThreadSendByte(AByte); },
            (AString) => { DoThreadSendString(AString); },
            (IsActive) => this.Invoke(new MethodInvoker(() => AProcessForm?.AnimationVisible(IsActive))),
            () =>
            {
                this.Invoke(new MethodInvoker(() => { F_TrafBoxHideTransmitted = false; F_TrafBoxHideReceived = false; }));
            },
            (IsSuccess, ASettings) =>
            {
                // Invoke runs each step on the UI thread, which owns the dialog, the setting
                // controls and the message boxes.
                this.Invoke(new MethodInvoker(() => AProcessForm?.Close()));
                this.Invoke(new MethodInvoker(() => 
                {
                    if (IsSuccess)
                    {
                        Settings_HPRLite = ASettings;
                        // Raising the event with true lets the controls show warnings while taking
                        // the new values, before any error box appears.
                        DeviceManager_HPRLite_UpdateParamsEvent?.Invoke(true);

                        // Invalid entries still replace the stored settings; the user is only told
                        // the displayed values may be wrong.
                        if (!ASettings.AllValid)
                        {
                            MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "HPR Lite Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        //Firmware Version Query
                        if (!DeviceManager_HPRLite_CheckNewerFirmware() && ASettings.ReaderInformation.PresentDateTime != DateTime.MinValue)
                        {
                            // Prompts when the reader clock differs from the PC clock by more than
                            // one minute either way. With the PC at 12:00:00, a reader at 12:01:30
                            // trips the first test (12:01:00 < 12:01:30), and one at 11:58:30
                            // trips the second (12:00:00 > 11:59:30). Anything from 11:59:00 to
                            // 12:01:00 passes silently.
                            if ((DateTime.Now.AddMinutes(1) < ASettings.ReaderInformation.PresentDateTime) || (DateTime.Now > ASettings.ReaderInformation.PresentDateTime.AddMinutes(1)))
                            {
                                if (MessageBox.Show("Present reader date/time appears to be incorrect.\r\nDo you want to set reader RTC date/time from computer clock?", "Reader Date/Time Incorrect", 
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                {
                                    DeviceManager_HPRLiteReader_SetDateTimeAsync();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed read may mean no reply or a reply from the wrong device type,
                        // so the message asks the user to check both.
                        MessageBox.Show("Unable to communicate with HPR Lite reader or connected device is of an incorrect type.\r\n\r\nVerify selected reader type and connection settings.", 
                            "HPR Lite Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }));
            });

            DeviceManager_HPRLite_DataReceivedEvent += ParseMethodEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_HPRLite_DataReceivedEvent -= ParseMethodEventHandler;
        }

        #endregion

        #region Reader_DateTimeAsync

        /// <summary>
        /// Sends the PC clock, captured once as DateTime.Now at the start, to the reader under the
        /// same dialog-and-parser pattern as the settings read. The settings manager's completion
        /// text is shown as information on success or as an error on failure.
        /// </summary>
        private void DeviceManager_HPRLiteReader_SetDateTimeAsync()
        {
            string ATitle = "HPR Lite Reader Date/Time";
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess(ATitle)
            {
                Message = "Syncronizing HPR Lite reader date/time...",
                OnCancel = () => { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; },
            };

            DeviceManager_DataReceivedEventHandler ParseMethodEventHandler = SettingsManager_HPRLite.StartSettingDateTimeAsync(cts.Token, DateTime.Now,
            (AString) => DoThreadSendString(AString),
            (IsActive) => this.Invoke(new MethodInvoker(() => AProcessForm?.AnimationVisible(IsActive))),
            (IsSuccess, MessageStr) =>
            {
                this.Invoke(new MethodInvoker(() => AProcessForm?.Close()));
                this.Invoke(new MethodInvoker(() => MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error)));
            });

            DeviceManager_HPRLite_DataReceivedEvent += ParseMethodEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_HPRLite_DataReceivedEvent -= ParseMethodEventHandler;
        }

        #endregion

        #region ResetToDefaults

        /// <summary>
        /// Asks the reader to restore factory parameters; status text from the settings manager is
        /// forwarded to the dialog as the reset proceeds.
        /// </summary>
        private void DeviceManager_HPRLiteReader_ResetFactoryDefaults()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess("Reset To Factory Default Parameters")
            {
                Message = "Resetting attached HPR Lite reader to factory default parameters...",
                OnCancel = () => { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; },
            };

            DeviceManager_DataReceivedEventHandler ParseMethodEventHandler = SettingsManager_HPRLite.StartResettingParametersToDefaultAsync(cts.Token,
            (AString) => DoThreadSendString(AString),
            (IsActive) => this.Invoke(new MethodInvoker(() => AProcessForm?.AnimationVisible(IsActive))),
            (StatusMessage) => this.Invoke(new MethodInvoker(() => AProcessForm?.SetMessage(StatusMessage))),
            (IsSuccess, MessageStr) =>
            {
                this.Invoke(new MethodInvoker(() => AProcessForm?.Close()));
                this.Invoke(new MethodInvoker(() => MessageBox.Show(MessageStr, "Reset To Factory Default Parameters", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error)));
                // After a successful reset the stored settings are cleared to a fresh tSettings
                // and a full settings read starts. That read opens its own dialog and refreshes
                // the pages with the reader's new values.
                if (IsSuccess)
                {
                    this.Invoke(new MethodInvoker(() => { Settings_HPRLite = new SettingsManager_HPRLite.tSettings(); DeviceManager_HPRLiteReader_GetSettingsAsync(); }));
                }
            });

            DeviceManager_HPRLite_DataReceivedEvent += ParseMethodEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_HPRLite_DataReceivedEvent -= ParseMethodEventHandler;
        }

        #endregion

        #region SetVelnoriaName

        /// <summary>
        /// On a background task, sets the brand name on the reader when its read command returns
        /// empty, then reports the outcome through OnComplete. The handler is attached before the
        /// task starts, so no reply is missed, and the finally block always detaches it. Any
        /// exception is swallowed and reported as false.
        /// </summary>
        private Task DeviceManager_HPRLite_SetVelnoriaBrandName(Action<bool> OnComplete)
        {
            // Each received string is queued as one reply; the task compares whole entries, so a
            // reply has to arrive as one string to match.
            ConcurrentQueue<string> RecQueueHPRLite = new ConcurrentQueue<string>();
            DeviceManager_DataReceivedEventHandler OnDataReceived = (AString) => RecQueueHPRLite.Enqueue(AString);
            DeviceManager_HPRLite_DataReceivedEvent += OnDataReceived;

            return Task.Factory.StartNew(() =>
            {
                bool F_Success = false;
                try
                {
                    // Sends a lone carriage return (byte 13), then discards every pending reply
                    // until the queue stays empty across a 100 ms wait. This keeps stale data from
                    // being taken for an answer below.
                    DoThreadSendByte(13);

                    string AString;
                    while (true)
                    {
                        if (!RecQueueHPRLite.TryDequeue(out AString))
                        {
                            Thread.Sleep(100);
                            if (!RecQueueHPRLite.TryDequeue(out AString)) { break; }
                        }
                    }

                    // The "++" line is sent before the exchange, and "--" only after success.
                    DoThreadSendString("++\r\n");
                    Thread.Sleep(100);

                    // One 2000 ms window covers the read, the possible write and the re-read; it
                    // is not restarted after the write. Running out of time leaves F_Success
                    // false.
                    DateTime AStart = DateTime.Now;
                    DoThreadSendString(">read_pgm 50\r\n");
                    while (AStart.AddMilliseconds(2000) > DateTime.Now)
                    {
                        if (RecQueueHPRLite.TryDequeue(out AString))
                        {
                            // An empty read, "OK()", triggers a write followed by another read. A
                            // read that returns the name means it is set, so the closing line is
                            // sent and success recorded. ERR(NOT_SUPPORTED) ends without success,
                            // and any other reply is ignored while the window lasts.
                            if (AString.Equals("OK()")) { DoThreadSendString(">write_pgm 50 \"VELNORIA\"\r\n"); Thread.Sleep(100); DoThreadSendString(">read_pgm 50\r\n"); }
                            else if (AString.Equals("OK(VELNORIA)")) { DoThreadSendString("--\r\n"); Thread.Sleep(100); F_Success = true; break; }
                            else if (AString.Equals("ERR(NOT_SUPPORTED)")) { break; }
                        }
                        else { Thread.Sleep(50); }
                    }
                }
                catch { }
                finally { DeviceManager_HPRLite_DataReceivedEvent -= OnDataReceived; }

                // Runs on the task's thread, not the UI thread, after the handler has been
                // detached.
                OnComplete?.Invoke(F_Success);
            });
        }
        #endregion

        #region UpdateFirmware

        #region Settings

        /// <summary>
        /// Checks a firmware file name against the expected pattern and the reader's part number.
        /// The name is split on '_' and '.'; e.g. a six-segment name gives [prefix, V1-2-3,
        /// PN30012, 0A2, yyyyMMdd date, hex], which yields version 1.2.3 and part 30012-0A2. When
        /// valid it returns an empty message and fills AFirmwareUpdate; otherwise it returns one of
        /// the two error messages or an exception's text.
        /// </summary>
        private static string DeviceManager_HPRLite_ValidateFirmwareFile(string FirmwareFileName, string AReaderPartNumber, out tFirmwareUpdate AFirmwareUpdate)
        {
            AFirmwareUpdate = null;

            try
            {
                string AFileName = Path.GetFileName(FirmwareFileName);
                // Names shorter than 42 characters are rejected even if every segment passes. The
                // shortest name the later checks allow is 40 characters, so a valid name needs
                // more, such as a multi-digit version.
                if (AFileName.Length < 42) { return DeviceManager_InvalidFirmwareMessage; }
                string[] ASplit = AFileName.Split(new char[] { '_', '.' });
                if (ASplit.Length < 6) { return DeviceManager_InvalidFirmwareMessage; }
                if (!ASplit[0].Equals("HPR-Lite")) { return DeviceManager_InvalidFirmwareMessage; }
                // Only the last segment has to be the extension, so names with more than six
                // segments pass as long as index 4 holds the date.
                if (!ASplit[ASplit.Length - 1].ToLower().Equals("hex")) { return DeviceManager_InvalidFirmwareMessage; }
                if (ASplit[1].Length < 6) { return DeviceManager_InvalidFirmwareMessage; }
                if ((ASplit[1][0] != 'V') && (ASplit[1][0] != 'v')) { return DeviceManager_InvalidFirmwareMessage; }
                // Drops the leading V and splits on '-', so "V1-2-3" gives exactly three integers.
                // A dotted version would already have been split apart by '.' and fails the length
                // check.
                string[] ASplitVer = ASplit[1].Substring(1, ASplit[1].Length - 1).Split(new char[] { '-' });
                if (ASplitVer.Length != 3) { return DeviceManager_InvalidFirmwareMessage; }
                if (!int.TryParse(ASplitVer[0], out int AVersionMajor)) { return DeviceManager_InvalidFirmwareMessage; }
                if (!int.TryParse(ASplitVer[1], out int AVersionMinor)) { return DeviceManager_InvalidFirmwareMessage; }
                if (!int.TryParse(ASplitVer[2], out int AVersionBuild)) { return DeviceManager_InvalidFirmwareMessage; }
                // This segment must be "PN" plus five characters, and the loop starting at index 2
                // accepts only decimal digits there.
                if (ASplit[2].Length != 7) { return DeviceManager_InvalidFirmwareMessage; }
                if (ASplit[2].Substring(0, 2) != "PN") { return DeviceManager_InvalidFirmwareMessage; }
                for (int i = 2; i < ASplit[2].Length; i++) { if (!tUtils.IsDecChar(ASplit[2][i])) { return DeviceManager_InvalidFirmwareMessage; } }
                string APartNumber = ASplit[2].Replace("PN", "");
                // The suffix segment only needs three characters; its content is matched against
                // the allowed part numbers below.
                if (ASplit[3].Length != 3) { return DeviceManager_InvalidFirmwareMessage; }
                APartNumber += "-" + ASplit[3];

                // Reader parts 30012-0A2 and 30012-0A3 both accept files for 30012-0A2 or
                // 30012-xA2, and 30019-0A6 accepts 30019-0A6 or 30019-xA6. Any other reader part
                // rejects every file. This runs before the date check, so an incompatible file is
                // reported as incompatible even if its date is malformed.
                switch (AReaderPartNumber)
                {
                    case "30012-0A2":
                    case "30012-0A3":
                        if ((APartNumber != "30012-xA2") && (APartNumber != "30012-0A2")) { return DeviceManager_IncompatibleFileMessage; }
                        break;
                    case "30019-0A6":
                        if ((APartNumber != "30019-xA6") && (APartNumber != "30019-0A6")) { return DeviceManager_IncompatibleFileMessage; }
                        break;
                    default:
                        return DeviceManager_IncompatibleFileMessage;
                }

                CultureInfo ACultureInfo = CultureInfo.InvariantCulture;
                // The date segment must parse exactly as yyyyMMdd under the invariant culture.
                if (!DateTime.TryParseExact(ASplit[4], "yyyyMMdd", ACultureInfo, DateTimeStyles.None, out DateTime ADateTime)) { return DeviceManager_InvalidFirmwareMessage; }
                AFirmwareUpdate = new tFirmwareUpdate(AVersionMajor, AVersionMinor, AVersionBuild, APartNumber, ADateTime);
                return "";
            }
            catch (Exception e)
            {
                // Any exception becomes the error text, so callers see a non-empty message and
                // AFirmwareUpdate stays null.
                return e.Message;
            }
        }

        /// <summary>
        /// Collects every auto-update file whose name validates for the connected reader's part
        /// number, attaching each file's local path. Settings_HPRLite is read once into a local.
        /// With no settings, no update list or an empty part number the result is empty, and any
        /// exception also yields an empty list.
        /// </summary>
        private List<tFirmwareUpdate> DeviceManager_HPRLite_GetCompatibleUpdates()
        {
            try
            {
                List<tFirmwareUpdate> ResultFirmwareList = new List<tFirmwareUpdate>();
                if (Settings_HPRLite != null && DeviceManager_FirmwareAutoUpdates != null)
                {
                    SettingsManager_HPRLite.tSettings ASettings = Settings_HPRLite;
                    string APartNumber = ASettings.ReaderInformation.PartNumber;

                    if (APartNumber.Length > 0)
                    {
                        foreach (Velnoria_FirmwareAutoUpdateFile AFirmwareFileData in DeviceManager_FirmwareAutoUpdates.Reader_HPRLite)
                        {
                            tFirmwareUpdate AFirmwareUpdate;
                            if (DeviceManager_HPRLite_ValidateFirmwareFile(AFirmwareFileData.FirmwareFileName, APartNumber, out AFirmwareUpdate).Length == 0)
                            {
                                AFirmwareUpdate.UpdateFilePath = AFirmwareFileData.LocalFilePath;
                                ResultFirmwareList.Add(AFirmwareUpdate);
                            }
                        }
                    }

                    return ResultFirmwareList;
                }
                return ResultFirmwareList;
            }
            catch { }

            return new List<tFirmwareUpdate>();
        }

        /// <summary>
        /// Returns true only when a newer compatible file exists and the user agreed to start the
        /// update. It also sets FirmwareUpToDate: false when a newer file is found, and true when
        /// compatible files exist but none is newer. With no compatible files, or when
        /// IsSerialConnected is false, the flag is left as it was; exceptions make the method
        /// return false.
        /// </summary>
        private bool DeviceManager_HPRLite_CheckNewerFirmware()
        {
            try
            {
                if (IsSerialConnected() && Settings_HPRLite != null)
                {
                    List<tFirmwareUpdate> ResultFirmwareList = DeviceManager_HPRLite_GetCompatibleUpdates();
                    if (ResultFirmwareList.Count > 0)
                    {
                        // Only a strictly higher JoinedVersion counts, so a file equal to the
                        // present version is not offered.
                        List<tFirmwareUpdate> ANewerFirmwareList = ResultFirmwareList.Where(x => x.JoinedVersion > Settings_HPRLite.ReaderInformation.JoinedVersion).ToList();
                        if (ANewerFirmwareList.Count > 0)
                        {
                            //Update over and present version
                            Settings_HPRLite.ReaderInformation.FirmwareUpToDate = false;
                            // If several files share the highest JoinedVersion, FirstOrDefault
                            // offers the first in list order.
                            ulong AHighestFirmwareVersion = ANewerFirmwareList.Max(x => x.JoinedVersion);
                            tFirmwareUpdate AHighestFirmwareUpdate = ANewerFirmwareList.FirstOrDefault(x => x.JoinedVersion == AHighestFirmwareVersion);
                            if (MessageBox.Show("Newer HPR Lite reader firmware version is available:\r\n   Version: " + AHighestFirmwareUpdate.VersionMajor.ToString() + "." +
                                AHighestFirmwareUpdate.VersionMinor.ToString() + "." + AHighestFirmwareUpdate.VersionBuild.ToString() + "\r\n   Release Date: " +
                                AHighestFirmwareUpdate.ReleaseDate.ToShortDateString() + "\r\n\r\nDo you want to update firmware now?", 
                                "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                // The chosen file is passed directly here, whereas the reader
                                // page's Update button passes null.
                                DeviceManager_HPRLite_StartReaderUpdate(AHighestFirmwareUpdate);
                                return true;
                            }
                        }
                        else { Settings_HPRLite.ReaderInformation.FirmwareUpToDate = true; }
                    }
                }
            }
            catch { }

            return false;
        }

        #endregion

        #endregion

        #endregion
    }
}
