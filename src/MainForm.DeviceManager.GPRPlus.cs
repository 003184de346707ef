/*
 * Runs the device-manager actions for two reader types on the main form: reading, resetting and
 * clock-setting reader settings, writing a name into reader memory, checking firmware files and
 * launching firmware programming, plus panel setup and connection hooks for the second reader.
 * Each settings action builds a progress dialog and a cancellation source, asks a settings manager
 * for a data handler, subscribes that handler to the data-received event, blocks in ShowDialog,
 * and unsubscribes once the dialog closes. Callbacks touch the UI only through Invoke, and the
 * completion callback is what closes the dialog. Firmware file names are parsed into version, part
 * number and release date, filtered against the connected reader's part number, and compared by
 * joined version to offer or confirm updates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CylaVan
{
    //***********************************************************
    //  Main Window
    //***********************************************************
    public partial class MainForm : Form
    {





#region GPR Plus Reader Device Manager Event






    //***********************************************************
    private void DeviceManager_GPRPlusReader_GetSettingsAsync()
    {
        // One cancellation source per operation; the cancel handler only changes the message and
        // cancels this token, and the only Close call here is in the completion callback.
        System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
        // AProcessForm is a form field, not a local, so the callbacks below act on whichever
        // dialog the field holds when they run; the other actions in this region assign the same
        // field.
        AProcessForm = new FProcess("GPR Plus Settings");
        AProcessForm.Message = "Reading present GPR Plus reader settings...";
        AProcessForm.OnCancel += delegate { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };
        // Both traffic-box flags are raised before the read starts; the manager's fourth callback
        // lowers them again on the UI thread.
        F_TrafBoxHideTransmitted = true;
        F_TrafBoxHideReceived = true;

        DeviceManager_DataReceivedEventHandler OnDataReceived = SettingsManager_GPRPlus.StartReadingSettingsAsync(cts.Token,
            (byte AByte) => { DoThreadSendByte(AByte); },
            (string AString) => { DoThreadSendString(AString); }, (bool IsActive) =>
            {
                this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
            },
            () =>
            {
                this.Invoke(new MethodInvoker(delegate { F_TrafBoxHideTransmitted = false; F_TrafBoxHideReceived = false; }));
            },
            (bool IsSuccess, SettingsManager_GPRPlus.tSettings ASettings) =>
            {
                this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                this.Invoke(new MethodInvoker(delegate
                {
                    if (IsSuccess)
                    {
                        // On success the read settings replace Settings_GPRPlus and listeners are
                        // notified with true; AllValid being false still counts as success but
                        // shows the manager's error text as a warning.
                        Settings_GPRPlus = ASettings;
                        DeviceManager_GPRPlus_UpdateParamsEvent?.Invoke(true);
                        if (!ASettings.AllValid)
                            MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "GPR Plus Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The firmware check runs first; if it returns true the user chose to
                        // update and the clock comparison is skipped. A PresentDateTime of
                        // DateTime.MinValue is treated as no reader time available.
                        if (!DeviceManager_GPRPlus_CheckNewerFirmware() && ASettings.ReaderInformation.PresentDateTime != DateTime.MinValue)
                        {
                            // Being off by more than one minute in either direction prompts a
                            // sync. Example: computer 10:00:00 and reader 10:01:30 gives 10:01:00
                            // < 10:01:30, so the user is asked; a reader at 10:00:45 passes both
                            // tests and nothing is shown.
                            if (DateTime.Now.AddMinutes(1) < ASettings.ReaderInformation.PresentDateTime || DateTime.Now > ASettings.ReaderInformation.PresentDateTime.AddMinutes(1))
                            {
                                // Yes starts SetDateTimeAsync from inside this Invoke, which
                                // replaces AProcessForm and opens a new modal progress dialog.
                                if (MessageBox.Show("Present reader date/time appears to be incorrect.\r\nDo you want to set reader RTC date/time from computer clock?", "Reader Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                                    DeviceManager_GPRPlusReader_SetDateTimeAsync();
                            }
                        }
                    }
                    else
                        MessageBox.Show("Unable to communicate with GPR Plus reader or connected device is of an incorrect type.\r\n\r\nVerify selected reader type and connection settings.", "GPR Plus Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            });
        // Subscribe before ShowDialog because ShowDialog blocks until the dialog closes;
        // unsubscribing right after stops this handler from receiving data meant for later
        // operations.
        DeviceManager_GPRPlus_DataReceivedEvent += OnDataReceived;
        AProcessForm.ShowDialog();
        DeviceManager_GPRPlus_DataReceivedEvent -= OnDataReceived;
    }






    //***********************************************************
    private void DeviceManager_GPRPlusReader_SetDateTimeAsync()
    {
        // Kept in a local because both the progress dialog and the final message box use the same
        // title.
        string ATitle = "GPR Plus Reader Date/Time";
        System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
        AProcessForm = new FProcess(ATitle);
        AProcessForm.Message = "Syncronizing GPR Plus reader date/time...";
        AProcessForm.OnCancel += delegate { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

        // The time sent is DateTime.Now evaluated once when this call is made, not when the
        // command actually goes out.
        DeviceManager_DataReceivedEventHandler OnDataReceived = SettingsManager_GPRPlus.StartSettingDateTimeAsync(cts.Token, DateTime.Now,
            (string AString) => { DoThreadSendString(AString); }, (bool IsActive) =>
            {
                this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
            },
            (bool IsSuccess, string MessageStr) =>
            {
                this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                this.Invoke(new MethodInvoker(delegate
                {
                    // The manager supplies the text for both outcomes; only the icon depends on
                    // IsSuccess.
                    MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }));
            });
        // Same subscribe, block, unsubscribe order as the settings read, for the same reason.
        DeviceManager_GPRPlus_DataReceivedEvent += OnDataReceived;
        AProcessForm.ShowDialog();
        DeviceManager_GPRPlus_DataReceivedEvent -= OnDataReceived;
    }






    //***********************************************************
    private void DeviceManager_GPRPlusReader_ResetFactoryDefaults()
    {
        System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
        AProcessForm = new FProcess("Reset To Factory Default Parameters");
        AProcessForm.Message = "Resetting attached GPR Plus reader to factory default parameters...";
        AProcessForm.OnCancel += delegate { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

        // Besides the animation callback, this manager also reports intermediate status text,
        // which is copied into the progress dialog message on the UI thread.
        DeviceManager_DataReceivedEventHandler OnDataReceived = SettingsManager_GPRPlus.StartResettingParametersToDefaultAsync(cts.Token,
            (string AString) => { DoThreadSendString(AString); },
            (bool IsActive) => { this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); })); },
            (string StatusMessage) => { this.Invoke(new MethodInvoker(delegate { AProcessForm?.SetMessage(StatusMessage); })); },
            (bool IsSuccess, string MessageStr) =>
            {
                this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));
                this.Invoke(new MethodInvoker(delegate
                {
                    MessageBox.Show(MessageStr, "Reset To Factory Default Parameters", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }));
                // Only after a successful reset are the cached settings dropped and read again; on
                // failure Settings_GPRPlus is left as it was.
                if (IsSuccess)
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // A fresh empty tSettings is stored first, so if the following read fails
                        // the values from before the reset are not kept.
                        Settings_GPRPlus = new SettingsManager_GPRPlus.tSettings();
                        // This opens another modal progress dialog from inside the Invoke, again
                        // replacing AProcessForm.
                        DeviceManager_GPRPlusReader_GetSettingsAsync();
                    }));
            });
        DeviceManager_GPRPlus_DataReceivedEvent += OnDataReceived;
        AProcessForm.ShowDialog();
        DeviceManager_GPRPlus_DataReceivedEvent -= OnDataReceived;
    }






    //***********************************************************
    private System.Threading.Tasks.Task DeviceManager_GPRPlus_SetVelnoriaBrandName(Action<bool> OnComplete)
    {
        // Replies are buffered in a thread-safe queue filled by the data-received event, and the
        // worker task polls that queue.
        ConcurrentQueue<string> RecQueueGPRPlus = new ConcurrentQueue<string>();
        DeviceManager_DataReceivedEventHandler OnDataReceived = (string AString) => { RecQueueGPRPlus.Enqueue(AString); };
        // Subscribed before the task starts so no reply to the first command can be missed;
        // removal happens in the finally block.
        DeviceManager_GPRPlus_DataReceivedEvent += OnDataReceived;
        return System.Threading.Tasks.Task.Factory.StartNew(() =>
        {
            // Stays false unless the read-back confirms the expected name; every other exit,
            // including the timeout, an error reply or a caught exception, reports false.
            bool AResult = false;
            try
            {
                // Sends a lone carriage return (byte 13), then discards whatever the reader sends
                // until it stays quiet.
                DoThreadSendByte(13);
                string ARecStr;
                while (true)
                {
                    // The loop exits only when two dequeue attempts 100 ms apart both find the
                    // queue empty; any waiting reply restarts the check, so a steady stream keeps
                    // the loop running.
                    if (!RecQueueGPRPlus.TryDequeue(out ARecStr))
                    {
                        System.Threading.Thread.Sleep(100);
                        if (!RecQueueGPRPlus.TryDequeue(out ARecStr))
                            break;
                    }
                }
                // The ++ line goes out before any memory command and the matching -- line is sent
                // only after confirmation; each sent line is followed by a 100 ms pause.
                DoThreadSendString("++\r\n");
                System.Threading.Thread.Sleep(100);

                //***********************************************************

                DateTime AReplyTimeout = DateTime.Now;
                // The two-second limit counts from the timestamp taken before this first read and
                // is never reset, so a write and the second read must fit in the same window.
                // Example: if the first reply arrives after 1.9 s, the re-read has about 0.1 s
                // left.
                DoThreadSendString(">read_pgm 50\r\n");
                while (AReplyTimeout.AddMilliseconds(2000) > DateTime.Now)
                {
                    // Replies other than the three checked below are dropped and polling
                    // continues; an empty queue waits 50 ms before the next try.
                    if (RecQueueGPRPlus.TryDequeue(out ARecStr))
                    {
                        // "OK()" means the stored name is empty, so it is written and read back.
                        // "OK(VELNORIA)" confirms the name is stored, whether it was there before
                        // or has just been written.
                        if (ARecStr.Equals("OK()"))
                        {
                            // After writing, the loop keeps waiting; the next read reply decides
                            // the result, and another OK() would write again.
                            DoThreadSendString(">write_pgm 50 \"VELNORIA\"\r\n");
                            System.Threading.Thread.Sleep(100); ;
                            DoThreadSendString(">read_pgm 50\r\n");
                        }
                        else if (ARecStr.Equals("OK(VELNORIA)"))
                        {
                            DoThreadSendString("--\r\n");
                            System.Threading.Thread.Sleep(100); ;
                            AResult = true;
                            break;
                        }
                        else if (ARecStr.Equals("ERR(NOT_SUPPORTED)"))
                            break;
                    }
                    else
                        System.Threading.Thread.Sleep(50);
                }
            }
            catch { }
            finally
            {
                // Removing the handler in finally detaches it on success, failure and exception
                // alike.
                DeviceManager_GPRPlus_DataReceivedEvent -= OnDataReceived;
            }
            // OnComplete runs on the task's thread, not the UI thread, after the handler is
            // detached; a caller that touches controls has to marshal itself.
            OnComplete?.Invoke(AResult);
        });
    }






    //***********************************************************
    private static string DeviceManager_GPRPlus_ValidateFirmwareFile(string FirmwareFileName, String AReaderPartNumber, out tFirmwareUpdate AFirmwareUpdate)
    {
        // Stays null unless every check passes; the returned string is empty on success and
        // otherwise a message, so callers test Length == 0.
        AFirmwareUpdate = null;
        try
        {

            //***********************************************************

            string AFileName = System.IO.Path.GetFileName(FirmwareFileName);
            // Only the file name is checked, not its folder, and the 41-character minimum applies
            // before splitting. Example: GPRplus_V01-02-003_PN30005_0A1_yyyyMMdd.hex with an
            // eight-digit date is 43 characters, while the same name with V1-2-3 is 39 and returns
            // here.
            if (AFileName.Length < 41)
                return DeviceManager_InvalidFirmwareMessage;
            // Underscores and dots both split, so the name must give exactly six fields: prefix,
            // version, PN part, build code, date and extension; a dot inside the version would add
            // a field and fail.
            string[] AParts = AFileName.Split('_', '.');
            if (AParts.Length != 6)
                return DeviceManager_InvalidFirmwareMessage;

            //***********************************************************

            string APrefixStr = AParts[0];
            // The prefix comparison is case-sensitive, while the extension is compared in lower
            // case.
            if (!APrefixStr.Equals("GPRplus"))
                return DeviceManager_InvalidFirmwareMessage;

            string AExtensionStr = AParts[5];
            if (!AExtensionStr.ToLower().Equals("hex"))
                return DeviceManager_InvalidFirmwareMessage;

            //***********************************************************

            string AVersionStr = AParts[1];
            if (AVersionStr.Length < 6)
                return DeviceManager_InvalidFirmwareMessage;
            // The version field is V or v followed by three dash-separated integers; V01-02-003
            // gives major 1, minor 2, build 3.
            if ((AVersionStr[0] != 'V') && (AVersionStr[0] != 'v'))
                return DeviceManager_InvalidFirmwareMessage;
            AVersionStr = AVersionStr.Substring(1, AVersionStr.Length - 1);
            string[] AVersionParts = AVersionStr.Split('-');
            if (AVersionParts.Length != 3)
                return DeviceManager_InvalidFirmwareMessage;
            int AVersionMajor;
            if (!int.TryParse(AVersionParts[0], out AVersionMajor))
                return DeviceManager_InvalidFirmwareMessage;
            int AVersionMinor;
            if (!int.TryParse(AVersionParts[1], out AVersionMinor))
                return DeviceManager_InvalidFirmwareMessage;
            int AVersionBuild;
            if (!int.TryParse(AVersionParts[2], out AVersionBuild))
                return DeviceManager_InvalidFirmwareMessage;

            //***********************************************************

            string APartNumberStr = AParts[2];
            // The part field must be PN plus exactly five decimal digits, such as PN30005.
            if (APartNumberStr.Length != 7)
                return DeviceManager_InvalidFirmwareMessage;
            if (!APartNumberStr.Substring(0, 2).Equals("PN"))
                return DeviceManager_InvalidFirmwareMessage;
            for (int i = 2; i < APartNumberStr.Length; ++i)
                if (!tUtils.IsDecChar(APartNumberStr[i]))
                    return DeviceManager_InvalidFirmwareMessage;
            // Removing PN leaves the five digits, and the three-character build field is appended
            // after a dash, so PN30005 with 0A1 gives 30005-0A1.
            APartNumberStr = APartNumberStr.Replace("PN", "");
            string ABuildStr = AParts[3];
            if (ABuildStr.Length != 3)
                return DeviceManager_InvalidFirmwareMessage;
            APartNumberStr += "-" + ABuildStr;
            // Only the two listed reader part numbers are accepted; each takes a file with its own
            // exact part number or the same number with x in place of the 0, and any other reader
            // part number makes every file incompatible.
            switch (AReaderPartNumber)
            {
                case "30005-0A1":
                    if (!APartNumberStr.Equals("30005-0A1") && !APartNumberStr.Equals("30005-xA1"))
                        return DeviceManager_IncompatibleFileMessage;
                    break;
                case "30005-0A2":
                    if (!APartNumberStr.Equals("30005-0A2") && !APartNumberStr.Equals("30005-xA2"))
                        return DeviceManager_IncompatibleFileMessage;
                    break;
                default:
                    return DeviceManager_IncompatibleFileMessage;
            }

            //***********************************************************

            System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            DateTime AReleaseDate;
            // The date field must be exactly yyyyMMdd under the invariant culture; a day that does
            // not exist fails parsing.
            if (!DateTime.TryParseExact(AParts[4], "yyyyMMdd", invariantCulture, System.Globalization.DateTimeStyles.None, out AReleaseDate))
                return DeviceManager_InvalidFirmwareMessage;
            // Success builds the update record from the parsed parts; UpdateFilePath is filled in
            // by callers, not here.
            AFirmwareUpdate = new tFirmwareUpdate(AVersionMajor, AVersionMinor, AVersionBuild, APartNumberStr, AReleaseDate);
            return "";
        }
        catch (Exception E) { return E.Message; }
    }






    //***********************************************************
    private List<tFirmwareUpdate> DeviceManager_GPRPlus_GetCompatibleUpdates()
    {
        // An exception, a null Settings_GPRPlus or a null auto-update list all end in an empty
        // list, so callers never receive null.
        try
        {
            List<tFirmwareUpdate> AList = new List<tFirmwareUpdate>();
            if ((Settings_GPRPlus != null) && (DeviceManager_FirmwareAutoUpdates != null))
            {
                string APartNumber = Settings_GPRPlus.ReaderInformation.PartNumber;
                // With no part number the loop is skipped and the empty list is returned, since no
                // file could match.
                if (APartNumber.Length > 0)
                    foreach (Velnoria_FirmwareAutoUpdateFile AFirmwareFile in DeviceManager_FirmwareAutoUpdates.Reader_GPRPlus)
                    {
                        tFirmwareUpdate AFirmwareUpdate;
                        // Files that fail validation are skipped silently; valid ones get their
                        // local path attached so later steps can use it.
                        if (DeviceManager_GPRPlus_ValidateFirmwareFile(AFirmwareFile.FirmwareFileName, APartNumber, out AFirmwareUpdate).Length == 0)
                        {
                            AFirmwareUpdate.UpdateFilePath = AFirmwareFile.LocalFilePath;
                            AList.Add(AFirmwareUpdate);
                        }
                    }
                return AList;
            }
        }
        catch { }
        return new List<tFirmwareUpdate>();
    }






    //***********************************************************
    private bool DeviceManager_GPRPlus_CheckNewerFirmware()
    {
        try
        {
            // Needs a serial connection and cached settings; otherwise it returns false without
            // touching FirmwareUpToDate, as it does when no compatible file exists.
            if (IsSerialConnected() && (Settings_GPRPlus != null))
            {
                List<tFirmwareUpdate> ACompatibileUpdates = DeviceManager_GPRPlus_GetCompatibleUpdates();
                if (ACompatibileUpdates.Count > 0)
                {
                    // Only versions strictly above the reader's joined version count; if none do,
                    // the reader is marked up to date.
                    List<tFirmwareUpdate> ANewerUpdates = ACompatibileUpdates.Where((x) => x.JoinedVersion > Settings_GPRPlus.ReaderInformation.JoinedVersion).ToList();
                    if (ANewerUpdates.Count > 0)
                    {
                        // FirmwareUpToDate is set false before the prompt, so it stays false even
                        // if the user declines.
                        Settings_GPRPlus.ReaderInformation.FirmwareUpToDate = false;
                        // When several files are newer, the highest joined version is offered;
                        // among duplicates of that version, the first in list order wins.
                        ulong AMax = ANewerUpdates.Max((x) => x.JoinedVersion);
                        tFirmwareUpdate AFirmwareUpdate = ANewerUpdates.FirstOrDefault((x) => x.JoinedVersion == AMax);
                        if (MessageBox.Show($"Newer GPR Plus reader firmware version is available:\r\n   Version: {AFirmwareUpdate.VersionMajor}.{AFirmwareUpdate.VersionMinor}.{AFirmwareUpdate.VersionBuild}\r\n   Release Date: {AFirmwareUpdate.ReleaseDate.ToShortDateString()}\r\n\r\nDo you want to update firmware now?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                        {
                            DeviceManager_GPRPlus_StartReaderUpdate(AFirmwareUpdate);
                            // True only when the user accepted and the update dialog was started,
                            // which makes the settings read skip its clock check.
                            return true;
                        }
                    }
                    else
                        Settings_GPRPlus.ReaderInformation.FirmwareUpToDate = true;
                }
            }
        }
        catch { }
        return false;
    }






    //***********************************************************
    private void DeviceManager_GPRPlus_StartReaderUpdate(tFirmwareUpdate SuggestedLocalFirmwareUpdate = null)
    {
        try
        {
            // Checks run in order and each failure shows its reason and returns: serial link,
            // cached settings, then a non-empty part number.
            if (!IsSerialConnected())
            {
                MessageBox.Show("USB cable connection required to update firmware in GPR Plus reader.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (Settings_GPRPlus == null)
            {
                MessageBox.Show("Connected reader information not available.\r\nReconnect reader before updating firmware.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (Settings_GPRPlus.ReaderInformation.PartNumber.Length == 0)
            {
                MessageBox.Show(DeviceManager_MissingPartNumberMessage + "\r\nFirmware programming is disabled to prevent reader mulfunction.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Missing version information does not block the update, but the question defaults to
            // No.
            if (!Settings_GPRPlus.ReaderInformation.FirmwareVersionAvailable)
                if (MessageBox.Show(DeviceManager_MissingFirmvareVersionMessage + "\r\nDo you want to update firmware?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                    return;

            //***********************************************************

            List<tPresentFirmwareListItem> APresentFirmware = new List<tPresentFirmwareListItem>();
            // The single present-firmware row shows part number, version string and the
            // FirmwareUpToDate flag left by the last newer-firmware check.
            APresentFirmware.Add(new tPresentFirmwareListItem() { Firmware = $"GPR Plus, {Settings_GPRPlus.ReaderInformation.PartNumber}, v.{Settings_GPRPlus.ReaderInformation.VersionStr}", UpToDate = Settings_GPRPlus.ReaderInformation.FirmwareUpToDate });

            //***********************************************************

            IEnumerable<string> ACompatiblefileselect =
                from file in DeviceManager_GPRPlus_GetCompatibleUpdates().Select((x) => x.UpdateFilePath) select file; 

            // Candidate paths are the compatible auto-update files; the start selection is the
            // suggested update when one is passed, else the first candidate, else empty.
            List<string> AFilePaths = ACompatiblefileselect.ToList();
            string AStartFilePath = "";

            if (SuggestedLocalFirmwareUpdate != null)
                AStartFilePath = SuggestedLocalFirmwareUpdate.UpdateFilePath;
            else if (AFilePaths.Count > 0)
                AStartFilePath = AFilePaths[0];

            //***********************************************************

            string AFilter = ".hex files (*.hex)|*.hex";

            // The dialog calls back into the two local functions below, which read the part number
            // each time and reuse the same file-name validation.
            FFirmwareUpdate AForm = new FFirmwareUpdate(APresentFirmware, AFilePaths, AStartFilePath, AFilter);
            // Returns a one-line description for a file that passes validation and null for any
            // other.
            string UpdateDescription(string AFileName)
            {
                tFirmwareUpdate AFirmwareUpdate;
                string APartNumber = Settings_GPRPlus.ReaderInformation.PartNumber;
                if (DeviceManager_GPRPlus_ValidateFirmwareFile(AFileName, APartNumber, out AFirmwareUpdate).Length == 0)
                    if (AFirmwareUpdate != null)
                        return $"GPR Plus, {AFirmwareUpdate.PCBAPartNumber}, v." + AFirmwareUpdate.VersionStr + ", Released " + AFirmwareUpdate.ReleaseDate.ToShortDateString();
                return null;
            };
            // Passes the validation message through; an empty string means the file is accepted.
            string ValidateFirmwareFile(string AFileName)
            {
                tFirmwareUpdate AFirmwareUpdate;
                string APartNumber = Settings_GPRPlus.ReaderInformation.PartNumber;
                return DeviceManager_GPRPlus_ValidateFirmwareFile(AFileName, APartNumber, out AFirmwareUpdate);
            };
            AForm.FormatUpdateDescription += UpdateDescription;
            AForm.ValidateFirmwareFile += ValidateFirmwareFile;

            //***********************************************************

            while (true)
            {
                // Runs until the user closes the file dialog without OK or a valid file is handed
                // to the programmer; a refused downgrade or an invalid choice reopens the same
                // dialog.
                if (AForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if ((AForm.SelectedFilePath != null) && (AForm.SelectedFilePath.Length > 0))
                    {
                        tFirmwareUpdate AFirmwareUpdate;
                        string APartNumber = Settings_GPRPlus.ReaderInformation.PartNumber;
                        if (DeviceManager_GPRPlus_ValidateFirmwareFile(AForm.SelectedFilePath, APartNumber, out AFirmwareUpdate).Length == 0)
                            if (AFirmwareUpdate != null)
                            {
                                // Only a strictly lower joined version asks for confirmation,
                                // defaulting to No; the same version is programmed without asking.
                                if (AFirmwareUpdate.JoinedVersion < Settings_GPRPlus.ReaderInformation.JoinedVersion)
                                    if (MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                                        continue;
                                AFirmwareUpdate.UpdateFilePath = AForm.SelectedFilePath;
                                // Programming is started from a task so this method can break out
                                // and return: DoStop runs first on the UI thread, then the
                                // programmer form is shown modally through Invoke and its result
                                // picks the message.
                                System.Threading.Tasks.Task.Factory.StartNew(() =>
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    this.Invoke(new MethodInvoker(delegate { DoStop(); }));
                                    System.Windows.Forms.Application.DoEvents();
                                    // None remains if the programmer form returns anything other
                                    // than OK or Cancel, and then no message is shown.
                                    DialogResult AResult = System.Windows.Forms.DialogResult.None;
                                    this.Invoke(new MethodInvoker(delegate
                                    {
                                        HIDProgrammer.MainForm AProgrammerForm = new HIDProgrammer.MainForm();
                                        AProgrammerForm.FirmwareUpdate = AFirmwareUpdate;
                                        AResult =  AProgrammerForm.ShowDialog();
                                    }));
                                    if (AResult == System.Windows.Forms.DialogResult.OK)
                                        this.Invoke(new MethodInvoker(delegate
                                        {
                                            MessageBox.Show("GPR Plus firmware has been successfully updated.\r\nPlease reconnect the reader.", "Update Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            System.Threading.Thread.Sleep(200);
                                        }));
                                    else if (AResult == System.Windows.Forms.DialogResult.Cancel)
                                        this.Invoke(new MethodInvoker(delegate
                                        {
                                            MessageBox.Show("GPR Plus reader firmware update cancelled.\r\nPlease reconnect the reader.", "Update Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }));
                                });
                                // Leaves the loop right after starting the task, without waiting
                                // for programming to finish.
                                break;
                            }
                    }
                    // Reached when OK was pressed with an empty path or a file that fails
                    // validation.
                    MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    break;
            }
        }
        catch (Exception E) { MessageBox.Show("Error updating firmware:\r\n" + E.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error); }
    }






#endregion

        //***********************************************************

        #region HPR Lite Reader Device Manager Event

        //***********************************************************
        private void DeviceManager_HPRLite_InitializeGUI(Panel APanel)
        {
            // An exception while building the panels is swallowed, leaving whatever controls were
            // added so far.
            try
            {

                //***********************************************************

                APanel.Controls.Add(DeviceControlAccordion_HPRLite);

                //***********************************************************

                foreach (TabPage APage in tabControlDeviceControlHPRLite.TabPages)
                {
                    // Only Panel children of each tab page are used; each page's text becomes the
                    // title of its accordion section.
                    foreach (Control AControl in APage.Controls)
                    {
                        if (AControl is Panel)
                        {
                            Panel AChildPanel = AControl as Panel;

                            // Layout stays suspended while the settings controls are added and is
                            // resumed once the section is built.
                            AChildPanel.SuspendLayout();
                            // The panel is matched by name to one of four settings builders whose
                            // controls are added in reversed order; a panel matching none gets no
                            // controls but still gets a section.
                            if (AChildPanel.Name.Equals(panelDeviceControlHPRLiteReader.Name))
                                AChildPanel.Controls.AddRange(DeviceManager_HPRLiteReader_InitializeSettings().Reverse().ToArray());
                            else if (AChildPanel.Name.Equals(panelDeviceControlHPRLiteComm.Name))
                                AChildPanel.Controls.AddRange(DeviceManager_HPRLiteComm_InitializeSettings().Reverse().ToArray());
                            else if (AChildPanel.Name.Equals(panelDeviceControlHPRLiteMemory.Name))
                                AChildPanel.Controls.AddRange(DeviceManager_HPRLiteMemory_InitializeSettings().Reverse().ToArray());
                            else if (AChildPanel.Name.Equals(panelDeviceControlHPRLiteReports.Name))
                                AChildPanel.Controls.AddRange(DeviceManager_HPRLiteReports_InitializeSettings().Reverse().ToArray());

                            //***********************************************************

                            CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_HPRLite, AChildPanel, APage.Text);
                            // Each section checkbox is kept in
                            // DeviceControlAccordionControls_HPRLite so the connection and tab
                            // hooks can uncheck them all, and its Tag holds the panel name for the
                            // checked-changed logic.
                            DeviceControlAccordionControls_HPRLite.Add(ACheckBox);
                            ACheckBox.Tag = AChildPanel.Name;
                            ACheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;
                            AChildPanel.ResumeLayout();
                        }
                    }
                }
            }
            catch { }
        }

        //***********************************************************
        private void DeviceManager_HPRLite_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Reads settings only when a checkbox tagged with one of the four panel names
                // becomes checked and the cached settings are not all valid; unchecking does
                // nothing.
                if (sender is CheckBox)
                {
                    CheckBox cb = sender as CheckBox;
                    if ((cb != null) && (cb.Tag is string))
                    {
                        string AStr = cb.Tag as string;
                        if (AStr != null)
                        {
                            if (AStr.Equals(panelDeviceControlHPRLiteReader.Name) || AStr.Equals(panelDeviceControlHPRLiteComm.Name) || AStr.Equals(panelDeviceControlHPRLiteMemory.Name) || AStr.Equals(panelDeviceControlHPRLiteReports.Name))
                            {
                                if (cb.Checked)
                                    if (!Settings_HPRLite.AllValid)
                                        DeviceManager_HPRLiteReader_GetSettingsAsync();
                            }
                        }
                    }
                }
            }
            catch { }
        }

        //***********************************************************
        private void DeviceManager_HPRLite_SystemTimerTick()
        {
        }

        //***********************************************************
        private void DeviceManager_HPRLite_DoUponConnection()
        {

            // Settings are cleared and listeners notified with false before the new read starts.
            Settings_HPRLite = new SettingsManager_HPRLite.tSettings();
            DeviceManager_HPRLite_UpdateParamsEvent?.Invoke(false);
            // The copy command is enabled only when F_BT_Opened is true and BT_Client is set.
            CopyEntireMemoryCommand.Enabled = F_BT_Opened && BT_Client != null;
            DeviceManager_HPRLiteReader_GetSettingsAsync();
        }

        //***********************************************************
        private void DeviceManager_HPRLite_DoUponDisconnection()
        {

            // All sections are unchecked before the settings are reset; null entries in the list
            // are skipped.
            foreach (CheckBox AControl in DeviceControlAccordionControls_HPRLite)
                if (AControl != null)
                    AControl.Checked = false;
            Settings_HPRLite = new SettingsManager_HPRLite.tSettings();
            DeviceManager_HPRLite_UpdateParamsEvent?.Invoke(false);
        }

        //***********************************************************
        private void DeviceManager_HPRLite_DoUponEnteringDMTab()
        {
            // Entering and leaving the tab both return every section to unchecked.
            foreach (CheckBox AControl in DeviceControlAccordionControls_HPRLite)
                if (AControl != null)
                    AControl.Checked = false;
        }

        //***********************************************************
        private void DeviceManager_HPRLite_DoUponLeavingDMTab()
        {
            foreach (CheckBox AControl in DeviceControlAccordionControls_HPRLite)
                if (AControl != null)
                    AControl.Checked = false;
        }

        //***********************************************************
        private void DeviceManager_HPRLite_ProcessReceived(string AString)
        {
            // Forwards each received string to the subscribed handlers; with no subscriber the
            // string is dropped.
            DeviceManager_HPRLite_DataReceivedEvent?.Invoke(AString);
        }

        //***********************************************************
        private void DeviceManager_HPRLite_RefreshSettings()
        {

            // The cache is emptied before the read starts.
            Settings_HPRLite = new SettingsManager_HPRLite.tSettings();
            DeviceManager_HPRLiteReader_GetSettingsAsync();
        }


        #endregion

    }
}
