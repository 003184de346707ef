/*
 * Builds the reader's settings panels and runs its longer reader operations. Each
 * *_InitializeSettings method creates controls in index order and gives each one a callback that
 * sends a command string through DoSendString. Each also adds a handler to
 * DeviceManager_IS1001_UpdateParamsEvent that refreshes those controls from the shared
 * Settings_IS1001 field. Reading settings, setting the clock, resetting defaults and erasing
 * memory share one pattern: a cancellable FProcess dialog, an operation started in
 * SettingsManager_IS1001 whose data handlers are attached to the receive events only while the
 * modal dialog is open, and completion callbacks that marshal back to the GUI thread. A successful
 * read replaces Settings_IS1001 and fires the update event so every registered panel redraws from
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Receive-side multicast delegates, null until something subscribes. The Start* methods
        /// below attach their operation's handler here for the duration of a modal dialog and
        /// detach it afterwards.
        /// </summary>
        private DeviceManager_DataReceivedEventHandler DeviceManager_IS1001_DataReceivedEvent = null;
        /// <summary>
        /// Low-level counterpart of the data event; in this file only the settings read attaches a
        /// handler to it.
        /// </summary>
        private DeviceManager_LowLevelDataReceivedEventHandler DeviceManager_IS1001_LowLevelDataReceivedEvent = null;
        /// <summary>
        /// Collects one refresh handler per *_InitializeSettings call, and this file never
        /// unsubscribes them, so calling an initializer again adds another handler. Invoking it
        /// with true lets the controls show warnings during refresh.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_IS1001_UpdateParamsEvent = null;

        /// <summary>
        /// Builds the antenna panel: one command button followed by numeric, toggle and combo
        /// controls, each bound to a Settings_IS1001 parameter, plus one refresh handler covering
        /// all of them except the button.
        /// </summary>
        private Control[] DeviceManager_IS1001Antenna_InitializeSettings()
        {
            // Each control takes AControlIndex++ as its index, so indices follow creation order.
            // Here the full-tune button gets 0, exciter level 1, and so on up to VTT delay at 17.
            // Inserting a control in the middle shifts every later index by one.
            int AControlIndex = 0;

            // The full-tune button has no bound parameter, so the refresh handler below never
            // touches it.
            SettingsManager_Layouts.SingleButtonCommand AFullTuneButtonCommandParam = new SettingsManager_Layouts.SingleButtonCommand
                (AControlIndex++, "Perform Antenna Full Tune", delegate ()
                {
                    // Raw commands in this file end with a carriage return; parameter commands
                    // come from SettingsParam.Command instead.
                    DoSendString("AFT" + '\r');
                }
                );

            // The callback receives the parameter object and the new value and sends whatever
            // Command builds from them; it does not update Settings_IS1001 itself.
            SettingsManager_Layouts.NumericParameter AExciterLevelParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.ExciterLevel, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            // Toggle controls receive a bool, and Command(bool) turns it into the command text.
            SettingsManager_Layouts.ToggleSwitchParameter ADynamicTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.DynamicTuning, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter ATuningCapacitorsParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.TuningCapacitors, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter ATargetPhaseParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.TargetPhase, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter ADeviationParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.Deviation, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AHDXDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.HDXDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AFastagDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.FastagDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter ABioThermDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.BioThermDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter ATagSignalDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.TagSignalDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            // Combo controls pass an int choice to Command(int).
            SettingsManager_Layouts.ComboBoxParameter ADetectionEfficyTestParam = new SettingsManager_Layouts.ComboBoxParameter(AControlIndex++, Settings_IS1001.DetectionEfficyTest, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ComboBoxParameter ADetectionCounterParam = new SettingsManager_Layouts.ComboBoxParameter(AControlIndex++, Settings_IS1001.DetectionCounter, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter AFDXBScanTimeParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.FDXBScanTime, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ComboBoxParameter AUniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(AControlIndex++, Settings_IS1001.UniqueMode, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter AUniqueDelayParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.UniqueDelay, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ComboBoxParameter AVTTParam = new SettingsManager_Layouts.ComboBoxParameter(AControlIndex++, Settings_IS1001.VTT, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter AVTTLevelParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.VTTLevel, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter AVTTDelayParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.VTTDelay, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            // The handler reads the Settings_IS1001 field each time it runs, not when it is
            // subscribed. It therefore picks up a settings object that has been replaced since
            // this panel was built. Numeric parameters are cast to SettingsManager_IntParam for
            // UpdateValue, while toggle and combo parameters are passed unchanged.
            DeviceManager_IS1001_UpdateParamsEvent += delegate (bool F_ShowWarnings)
            {
                AExciterLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.ExciterLevel, F_ShowWarnings);
                // Exciter level is editable only when the reader model has been read and its text
                // does not contain "12V". A model string containing "12V", or a model not yet
                // read, disables the control.
                AExciterLevelParam.Enabled = Settings_IS1001.ReaderModel.ParamValid && !Settings_IS1001.ReaderModel.ParamValue.Contains("12V");
                ADynamicTuningParam.UpdateValue(Settings_IS1001.DynamicTuning, F_ShowWarnings);
                ATuningCapacitorsParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.TuningCapacitors, F_ShowWarnings);
                ATargetPhaseParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.TargetPhase, F_ShowWarnings);
                ADeviationParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.Deviation, F_ShowWarnings);
                AHDXDetectionParam.UpdateValue(Settings_IS1001.HDXDetection, F_ShowWarnings);
                AFastagDetectionParam.UpdateValue(Settings_IS1001.FastagDetection, F_ShowWarnings);
                ABioThermDetectionParam.UpdateValue(Settings_IS1001.BioThermDetection, F_ShowWarnings);
                ATagSignalDetectionParam.UpdateValue(Settings_IS1001.TagSignalDetection, F_ShowWarnings);
                ADetectionEfficyTestParam.UpdateValue(Settings_IS1001.DetectionEfficyTest, F_ShowWarnings);
                ADetectionCounterParam.UpdateValue(Settings_IS1001.DetectionCounter, F_ShowWarnings);
                AFDXBScanTimeParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.FDXBScanTime, F_ShowWarnings);
                AUniqueModeParam.UpdateValue(Settings_IS1001.UniqueMode, F_ShowWarnings);
                AUniqueDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.UniqueDelay, F_ShowWarnings);
                AVTTParam.UpdateValue(Settings_IS1001.VTT, F_ShowWarnings);
                AVTTLevelParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.VTTLevel, F_ShowWarnings);
                AVTTDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.VTTDelay, F_ShowWarnings);
            };

            // Returned in creation order, which matches the indices assigned above.
            return new Control[] { AFullTuneButtonCommandParam, AExciterLevelParam, ADynamicTuningParam, ATuningCapacitorsParam, ATargetPhaseParam, ADeviationParam, AHDXDetectionParam, AFastagDetectionParam, ABioThermDetectionParam, ATagSignalDetectionParam, ADetectionEfficyTestParam, ADetectionCounterParam, AFDXBScanTimeParam, AUniqueModeParam, AUniqueDelayParam, AVTTParam, AVTTLevelParam, AVTTDelayParam };
        }

        /// <summary>
        /// Communication panel with three toggles at indices 0 to 2 and a refresh handler for the
        /// same three.
        /// </summary>
        private Control[] DeviceManager_IS1001Comm_InitializeSettings()
        {
            int AControlIndex = 0;

            SettingsManager_Layouts.ToggleSwitchParameter ATagsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.TagsToLocalPort, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AAlarmsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.AlarmsToLocalPort, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AMessagesToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.MessagesToLocalPort, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            DeviceManager_IS1001_UpdateParamsEvent += delegate (bool F_ShowWarnings)
            {
                ATagsToLocalPortParam.UpdateValue(Settings_IS1001.TagsToLocalPort, F_ShowWarnings);
                AAlarmsToLocalPortParam.UpdateValue(Settings_IS1001.AlarmsToLocalPort, F_ShowWarnings);
                AMessagesToLocalPortParam.UpdateValue(Settings_IS1001.MessagesToLocalPort, F_ShowWarnings);
            };

            return new Control[] { ATagsToLocalPortParam, AAlarmsToLocalPortParam, AMessagesToLocalPortParam };
        }

        /// <summary>
        /// Memory panel: three download buttons, an erase button and three storage toggles. Only
        /// the toggles are refreshed by the update event.
        /// </summary>
        private Control[] DeviceManager_IS1001Memory_InitializeSettings()
        {
            int AControlIndex = 0;

            // The button callback's string argument is not used. Each download button sends a
            // fixed three-letter command.
            SettingsManager_Layouts.SingleButtonParameter ADownloadEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Download Entire Memory", "Start", delegate (string Str)
            {
                DoSendString("MED" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter ADownloadTagsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Download Tags Memory", "Start", delegate (string Str)
            {
                DoSendString("MTD" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter ADownloadStatusReportsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Download Status Reports Memory", "Start", delegate (string Str)
            {
                DoSendString("MSD" + '\r');
            }
            );

            // Erase does not send a command here. It goes through
            // DeviceManager_IS1001Reader_EraseEntireMemory, which asks for confirmation first.
            SettingsManager_Layouts.SingleButtonParameter AEraseEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Erase Entire Memory", "Start", delegate (string Str)
            {
                DeviceManager_IS1001Reader_EraseEntireMemory();
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AStoreTagsToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.StoreTagsToMemory, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AStoreVTTToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.StoreVTTToMemory, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.ToggleSwitchParameter AStoreStatRepsToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(AControlIndex++, Settings_IS1001.StoreStatRepMemory, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            DeviceManager_IS1001_UpdateParamsEvent += delegate (bool F_ShowWarnings)
            {
                AStoreTagsToMemoryParam.UpdateValue(Settings_IS1001.StoreTagsToMemory, F_ShowWarnings);
                AStoreVTTToMemoryParam.UpdateValue(Settings_IS1001.StoreVTTToMemory, F_ShowWarnings);
                AStoreStatRepsToMemoryParam.UpdateValue(Settings_IS1001.StoreStatRepMemory, F_ShowWarnings);
            };

            return new Control[] { ADownloadEntireMemoryParam, ADownloadTagsMemoryParam, ADownloadStatusReportsMemoryParam, AEraseEntireMemoryParam, AStoreTagsToMemoryParam, AStoreVTTToMemoryParam, AStoreStatRepsToMemoryParam };
        }

        /// <summary>
        /// Reports panel: five one-shot request buttons and two numeric delays. Only the delays are
        /// bound to settings and refreshed.
        /// </summary>
        private Control[] DeviceManager_IS1001Reports_InitializeSettings()
        {
            int AControlIndex = 0;

            SettingsManager_Layouts.SingleButtonParameter AReportFullStatusParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Report Full Status", "Send", delegate (string Str)
            {
                DoSendString("RFS" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter AReportFirmwareVersionParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Report Firmware Version", "Send", delegate (string Str)
            {
                DoSendString("RFV" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter AReportReaderDataAndTimeParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Report Reader Date And Time", "Send", delegate (string Str)
            {
                DoSendString("RDT" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter AReportNoiseStatusParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Report Noise Status", "Send", delegate (string Str)
            {
                DoSendString("RNS" + '\r');
            }
            );

            SettingsManager_Layouts.SingleButtonParameter AReportDiagnosticDataParam = new SettingsManager_Layouts.SingleButtonParameter(AControlIndex++, "Report Diagnostic Data", "Send", delegate (string Str)
            {
                DoSendString("RDD" + '\r');
            }
            );

            SettingsManager_Layouts.NumericParameter ANoiseReportDelayParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.NoiseReportsDelay, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            SettingsManager_Layouts.NumericParameter AStatusReportDelayParam = new SettingsManager_Layouts.NumericParameter(AControlIndex++, Settings_IS1001.StatusReportsDelay, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                DoSendString(SettingsParam.Command(SetValue));
            }
            );

            DeviceManager_IS1001_UpdateParamsEvent += delegate (bool F_ShowWarnings)
            {
                ANoiseReportDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.NoiseReportsDelay, F_ShowWarnings);
                AStatusReportDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001.StatusReportsDelay, F_ShowWarnings);
            };

            return new Control[] { AReportFullStatusParam, AReportFirmwareVersionParam, AReportReaderDataAndTimeParam, AReportNoiseStatusParam, AReportDiagnosticDataParam, ANoiseReportDelayParam, AStatusReportDelayParam };
        }
        /// <summary>
        /// Despite its name, this method blocks on a modal progress dialog until the read finishes.
        /// On success it stores the result in Settings_IS1001, may offer to switch the reader mode
        /// or fix its clock, and then refreshes every registered panel.
        /// </summary>
        private void DeviceManager_IS1001Reader_GetSettingsAsync()
        {
            // A new source per call; cancelling from the dialog affects only this read.
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess("IS1001 Settings");
            AProcessForm.Message = "Reading present IS1001 reader settings...";
            // Cancel only requests cancellation and returns false. The form is closed by the
            // completion callback below.
            AProcessForm.OnCancel = delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

            // The read uses four callbacks: a byte sender, a string sender, an activity indicator
            // and a completion callback. It returns a pair of receive handlers that must be
            // attached so the reader's replies reach it. The senders use the DoThreadSend
            // variants, unlike the panel callbacks, which use DoSendString.
            tCombinedDataReceivedEvent ACombinedDataReceivedEvent = SettingsManager_IS1001.StartReadingSettingsAsync(cts.Token, delegate (byte AByte)
            {
                DoThreadSendByte(AByte);
            }, delegate (string AString)
            {
                DoThreadSendString(AString);
            }, delegate (bool IsActive)
            {
                // The activity callback can arrive off the GUI thread, so the dialog is touched
                // only through Invoke. The null-conditional skips the call if no dialog is
                // assigned.
                Invoke(new MethodInvoker(delegate ()
                {
                    AProcessForm?.AnimationVisible(IsActive);
                }
                )
                );
            }, delegate (bool IsSuccess, SettingsManager_IS1001.tSettings ASettings)
            {
                // The dialog is closed in its own Invoke, which completes before the result
                // handling below starts. Message boxes and any re-read therefore never appear on
                // top of the progress dialog.
                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    AProcessForm?.Close();
                }
                )
                );

                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    if (IsSuccess)
                    {
                        // Stored before the update event fires, because the refresh handlers read
                        // this field.
                        Settings_IS1001 = ASettings;

                        //do we need to switch reader to Standalone mode? i.e. incompatible with MTS
                        if (ASettings.NetworkMode.ParamValid && ASettings.NetworkMode.ParamValue == 0 &&
                            MessageBox.Show("Detected present IS1001 reader Network Mode: MTS Node" + "\r\n" + "In order to all parameters to work properly, IS1001 reader must be set to Standalone." + "\r\n" + "Do you want to switch to IS1001 Standalone mode?", "Incompatible IS1001 Reader Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // Unlike the other commands, this one is lowercase and has a carriage
                            // return both before and after it.
                            DoSendString("\r" + "rnms" + "\r");

                            // Starts a fresh read. This branch does not fire the update event; the
                            // nested read does that if it succeeds.
                            DeviceManager_IS1001Reader_GetSettingsAsync(); //re-read
                        }
                        else
                        {
                            // True asks the controls to show warnings while they refresh from the
                            // new settings.
                            DeviceManager_IS1001_UpdateParamsEvent?.Invoke(true);

                            //communication errors?
                            if (!ASettings.AllValid)
                            {
                                // The settings are still applied when some parameters failed, and
                                // the message warns that the displayed values may be wrong.
                                MessageBox.Show(ASettings.ErrorMessage + "\r\n" + "\r\n" + "Displayed settings may be inaccurate.", "IS1001 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            //is present reader date & time correct?
                            if (!DeviceManager_IS1001_CheckNewerFirmware())
                            {
                                // DateTime.MinValue marks a reader time that was never read, so no
                                // comparison is made.
                                if (ASettings.ReaderInformation.PresentDateTime != DateTime.MinValue) //actual data valid?
                                {
                                    // The reader's time is accepted within one minute either side
                                    // of the PC clock. With the PC at 10:00:00, a reader time of
                                    // 10:00:50 passes. A reader time of 10:01:30 fails, because
                                    // 10:01:00 < 10:01:30, and 09:58:30 fails, because 09:59:30 <
                                    // 10:00:00.
                                    if (DateTime.Now.AddMinutes(1) < ASettings.ReaderInformation.PresentDateTime || DateTime.Now > ASettings.ReaderInformation.PresentDateTime.AddMinutes(1))
                                    {
                                        if (MessageBox.Show("Present reader date/time appears to be incorrect." + "\r\n" + "Do you want to set reader RTC date/time from computer clock?", "Reader Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                        {
                                            // This opens a second modal dialog from inside this
                                            // GUI-thread callback.
                                            DeviceManager_IS1001Reader_SetDateTimeAsync();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // On failure Settings_IS1001 is left as it was, and no refresh is fired.
                        MessageBox.Show("Unable to communicate with IS1001 reader or connected device is of an incorrect type." + "\r\n" + "\r\n" + "Verify selected reader type and connection settings.", "IS1001 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                )
                );

            }
            );

            // Replies are routed to this read only while the dialog is open; the handlers are
            // attached after the operation has been started.
            DeviceManager_IS1001_DataReceivedEvent += ACombinedDataReceivedEvent.DataReceivedEvent;
            DeviceManager_IS1001_LowLevelDataReceivedEvent += ACombinedDataReceivedEvent.LowLevelDataReceivedEvent;

            // Blocks here until the completion callback closes the dialog.
            AProcessForm.ShowDialog();

            // Detached so that later incoming data no longer reaches the finished read.
            DeviceManager_IS1001_DataReceivedEvent -= ACombinedDataReceivedEvent.DataReceivedEvent;
            DeviceManager_IS1001_LowLevelDataReceivedEvent -= ACombinedDataReceivedEvent.LowLevelDataReceivedEvent;
        }

        /// <summary>
        /// Sends the PC's current time to the reader behind a modal, cancellable progress dialog
        /// and reports the result in a message box.
        /// </summary>
        private void DeviceManager_IS1001Reader_SetDateTimeAsync()
        {
            string ATitle = "IS1001 Reader Date/Time";
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess(ATitle);
            AProcessForm.Message = "Syncronizing IS1001 reader date/time...";
            AProcessForm.OnCancel = delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

            // DateTime.Now is taken once, when the operation starts, and not when the value is
            // actually written.
            DeviceManager_DataReceivedEventHandler ADataReceivedEvent = SettingsManager_IS1001.StartSettingDateTimeAsync(cts.Token, DateTime.Now, delegate (string AString)
            {
                DoThreadSendString(AString);
            }, delegate (bool BoolValue)
            {
                Invoke(new MethodInvoker(delegate ()
                {
                    AProcessForm?.AnimationVisible(BoolValue);
                }
                )
                );
            }, delegate (bool IsSuccess, string MessageStr)
            {
                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    AProcessForm?.Close();
                }
                )
                );

                // The icon follows IsSuccess, while the text comes from the operation's own
                // message.
                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
                )
                );

            }
            );

            DeviceManager_IS1001_DataReceivedEvent += ADataReceivedEvent;
            AProcessForm.ShowDialog();
            DeviceManager_IS1001_DataReceivedEvent -= ADataReceivedEvent;
        }

        /// <summary>
        /// Resets the reader to defaults behind a modal dialog and, on success, clears the local
        /// settings and reads them back from the reader.
        /// </summary>
        private void DeviceManager_IS1001Reader_ResetFactoryDefaults()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess("Reset To Factory Default Parameters");
            AProcessForm.Message = "Resetting attached IS1001 reader to factory default parameters...";
            AProcessForm.OnCancel = delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

            DeviceManager_DataReceivedEventHandler ADataReceivedEvent = SettingsManager_IS1001.StartResettingParametersToDefaultAsync(cts.Token, delegate (string AString)
            {
                DoThreadSendString(AString);
            }, delegate (bool BoolValue)
            {
                Invoke(new MethodInvoker(delegate ()
                {
                    AProcessForm?.AnimationVisible(BoolValue);
                }
                )
                );
            }, delegate (string StatusMessage)
            {
                Invoke(new MethodInvoker(delegate ()
                {
                    AProcessForm?.SetMessage(StatusMessage);
                }
                )
                );
            }, delegate (bool IsSuccess, string MessageStr)
            {
                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    AProcessForm?.Close();
                }
                )
                );

                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    MessageBox.Show(MessageStr, "Reset To Factory Default Parameters", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
                )
                );

                // The preceding Invoke shows a blocking message box, so this re-read starts only
                // after the user dismisses the result.
                if (IsSuccess)
                {
                    Invoke(new MethodInvoker(delegate () //goto GUI thread
                    {
                        // The update event is not fired at this point, so the panels keep their
                        // old values until the re-read below succeeds.
                        Settings_IS1001 = new SettingsManager_IS1001.tSettings(); //to ensure all FALSE/0
                        // Runs inside Invoke and blocks on its own dialog, so the operation's
                        // callback thread waits until the re-read has finished.
                        DeviceManager_IS1001Reader_GetSettingsAsync(); //re-read settings
                    }
                    )
                    );
                }
            }
            );

            DeviceManager_IS1001_DataReceivedEvent += ADataReceivedEvent;
            AProcessForm.ShowDialog();
            DeviceManager_IS1001_DataReceivedEvent -= ADataReceivedEvent;
        }

        /// <summary>
        /// Asks for confirmation first; answering No sends nothing and opens no dialog.
        /// </summary>
        private void DeviceManager_IS1001Reader_EraseEntireMemory()
        {
            string ATitle = "Attached IS1001 Reader Memory Erase";
            if (MessageBox.Show("Erase entire IS1001 reader memory?", ATitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                CancellationTokenSource cts = new CancellationTokenSource();

                AProcessForm = new FProcess(ATitle);
                AProcessForm.Message = "Erasing memory...";
                AProcessForm.OnCancel = delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

                // Same dialog and handler pattern as the other operations, without a
                // status-message callback.
                DeviceManager_DataReceivedEventHandler ADataReceivedEvent = SettingsManager_IS1001.StartErasingEntireMemoryAsync(cts.Token, delegate (string AString)
                {
                    DoThreadSendString(AString);
                }, delegate (bool IsActive)
                {
                    Invoke(new MethodInvoker(delegate ()
                    {
                        AProcessForm?.AnimationVisible(IsActive);
                    }
                    )
                    );
                }, delegate (bool IsSuccess, string MessageStr)
                {
                    Invoke(new MethodInvoker(delegate () //goto GUI thread
                    {
                        AProcessForm?.Close();
                    }
                    )
                    );

                    Invoke(new MethodInvoker(delegate () //goto GUI thread
                    {
                        MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }
                    )
                    );

                }
                );

                DeviceManager_IS1001_DataReceivedEvent += ADataReceivedEvent;
                AProcessForm.ShowDialog();
                DeviceManager_IS1001_DataReceivedEvent -= ADataReceivedEvent;
            }
        }

        /// <summary>
        /// Unlike the other operations, this returns at once. One task shows the dialog and another
        /// waits for a settling period, then closes the dialog and refreshes settings unless the
        /// user cancelled.
        /// </summary>
        private void DeviceManager_IS1001Reader_DoAfterFullTune()
        {
            string ATitle = "Antenna Full Tuning";
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess(ATitle);
            AProcessForm.Message = "Finishing tuning...";
            AProcessForm.OnCancel = delegate () { AProcessForm.SetMessage("Cancelling..."); cts.Cancel(); return false; };

            // Shows the dialog about 100 ms later from a pool thread through Invoke. That pool
            // thread then stays blocked inside Invoke for as long as the dialog is open.
            Task.Factory.StartNew(delegate ()
            {
                Thread.Sleep(100);
                Invoke(new MethodInvoker(delegate ()
                {
                    AProcessForm?.ShowDialog();
                }
                )
                );
            }
            );

            Task.Factory.StartNew(delegate ()
            {
                // Polls every 100 ms for up to 20 rounds, about 2 s in total. A cancel ends the
                // wait within about one round.
                for (int i = 0; i < 20; i++) //2 secs settling time
                {
                    Thread.Sleep(100);
                    if (cts.IsCancellationRequested)
                        break;
                }

                // The dialog is closed whether the wait ran out or was cancelled.
                Invoke(new MethodInvoker(delegate () //goto GUI thread
                {
                    AProcessForm?.Close();
                }
                )
                );

                // A cancel skips the refresh, and the controls keep whatever they showed before.
                if (!cts.IsCancellationRequested)
                {
                    Invoke(new MethodInvoker(delegate ()
                    {
                        DeviceManager_IS1001_RefreshSettings(); // reread previous settings
                    }
                    )
                    );
                }
            }
            );
        }

        /// <summary>
        /// Returns the update files whose application code and major version match the connected
        /// reader, or an empty list when there is nothing to check or anything throws.
        /// </summary>
        private List<TS19> DeviceManager_IS1001_GetCompatibleUpdates()
        {
            try
            {
                List<TS19> AUpdates = new List<TS19>();

                // With no settings or no update catalogue loaded, the empty list is returned.
                if (Settings_IS1001 != null && DeviceManager_FirmwareAutoUpdates != null)
                {
                    foreach (Velnoria_FirmwareAutoUpdateFile AFile in DeviceManager_FirmwareAutoUpdates.Reader_IS1001)
                    {
                        TS19 ATS19 = new TS19();
                        // LoadFromFile always runs first for each file, and the file counts only
                        // when its result has length zero. The reader's AppCode must be non-zero
                        // and equal to the file's, and its firmware version must be available with
                        // the same major version. Minor versions are not compared. For example, a
                        // reader AppCode of 0 excludes every file.
                        if (ATS19.LoadFromFile(AFile.LocalFilePath).Length == 0 &&
                            Settings_IS1001.ReaderInformation.AppCode != 0 &&
                            ATS19.Application.AppCode == Settings_IS1001.ReaderInformation.AppCode &&
                            Settings_IS1001.ReaderInformation.FirmwareVersionAvailable &&
                            ATS19.Application.AppMajVersion == Settings_IS1001.ReaderInformation.FirmwareVersionMajor)
                        {
                            AUpdates.Add(ATS19);
                        }
                    }
                }

                return AUpdates;
            }
            catch
            {;}

            // Reached only through the catch. Files matched before the exception are discarded and
            // an empty list is returned instead.
            return new List<TS19>();
        }
    }
}
