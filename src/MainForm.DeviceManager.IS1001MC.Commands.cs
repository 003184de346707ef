/*
 * Builds the IS1001-MC settings pages and runs the controller's long-running operations. The three
 * page builders each return an array of controls. A control's change or click sends a command
 * string with DoSendString, and each builder adds a handler to
 * DeviceManager_IS1001MC_UpdateParamsEvent that reloads its controls from Settings_IS1001MC.
 * Reading settings, setting the clock, factory reset and the two memory erases share one pattern:
 * a CancellationTokenSource, a modal FProcess stored in the shared AProcessForm field, and a
 * routine from SettingsManager_IS1001MC whose data handlers are subscribed only while ShowDialog
 * is open. DeviceManager_IS1001MC_GetCompatibleUpdates filters the downloaded firmware files
 * against the versions the controller reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds the Communication page. Each call adds one more handler to
        /// DeviceManager_IS1001MC_UpdateParamsEvent, so every call leaves another set of controls
        /// that is refreshed on each update.
        /// </summary>
        Control[] DeviceManager_IS1001MC_Communication_InitializeSettings()
        {
            // Gives each control its position on the page through post-increment, so the three
            // toggles get 0, 1 and 2 in the order they are created.
            int ACount = 0;

            // When the user flips the switch, the lambda gets the parameter and its new value, and
            // SettingsParam.Command(SetValue) builds the string sent to the controller.
            // Settings_IS1001MC itself is not changed here; it is only replaced when settings are
            // read back.
            SettingsManager_Layouts.ToggleSwitchParameter TagsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(ACount++, Settings_IS1001MC.TagsToLocalPort, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });


            SettingsManager_Layouts.ToggleSwitchParameter AlarmsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(ACount++, Settings_IS1001MC.AlarmsToLocalPort, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });

            SettingsManager_Layouts.ToggleSwitchParameter MessagesToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(ACount++, Settings_IS1001MC.MessagesToLocalPort, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });


            //--

            DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                // Runs when settings are read back. It pushes the current values into the
                // switches, and F_ShowWarnings is passed straight through (GetSettingsAsync raises
                // the event with true).
                TagsToLocalPortParam.UpdateValue(Settings_IS1001MC.TagsToLocalPort, F_ShowWarnings);
                AlarmsToLocalPortParam.UpdateValue(Settings_IS1001MC.AlarmsToLocalPort, F_ShowWarnings);
                MessagesToLocalPortParam.UpdateValue(Settings_IS1001MC.MessagesToLocalPort, F_ShowWarnings);
            };

            //--

            return new Control[]
            {
                TagsToLocalPortParam,
                AlarmsToLocalPortParam,
                MessagesToLocalPortParam
            };
        }

        /// <summary>
        /// Builds the Memory page from ten action buttons, one toggle and two numeric fields,
        /// indexed 0 through 12 by ACount.
        /// </summary>
        Control[] DeviceManager_IS1001MC_Memory_InitializeSettings()
        {
            int ACount = 0;

            // Each download button sends a fixed three-letter command ending in a carriage return.
            // The string the button passes in is not used by these handlers.
            SettingsManager_Layouts.SingleButtonParameter DownloadEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Entire Memory", "Start", (Str) => { DoSendString("MED\r"); });
            SettingsManager_Layouts.SingleButtonParameter DownloadTagsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Tags Memory", "Start", (Str) => { DoSendString("MTD\r"); });
            SettingsManager_Layouts.SingleButtonParameter DownloadAlarmsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Alarms Memory", "Start", (Str) => { DoSendString("MAD\r"); });
            SettingsManager_Layouts.SingleButtonParameter DownloadMessagesMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Messages Memory", "Start", (Str) => { DoSendString("MMD\r"); });
            SettingsManager_Layouts.SingleButtonParameter DownloadStatusReportsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Status Reports Memory", "Start", (Str) => { DoSendString("MSD\r"); });
            SettingsManager_Layouts.SingleButtonParameter DownloadNoiseReportsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Noise Reports Memory", "Start", (Str) => { DoSendString("MND\r"); });
            SettingsManager_Layouts.SingleButtonParameter WriteEntireMemoryToExternalParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Write Entire Memory To External Storage", "Start", (Str) => { DoSendString("MEW\r"); });
            // Erasing does not send a raw command from here. It goes through
            // DeviceManager_IS1001MC_EraseEntireMemory, which asks for confirmation and then runs
            // the erase routine behind a progress dialog.
            SettingsManager_Layouts.SingleButtonParameter EraseEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Erase Entire Memory", "Start", (Str) => { DeviceManager_IS1001MC_EraseEntireMemory(); });
            SettingsManager_Layouts.SingleButtonParameter DownloadBackupTagMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Download Backup Tag Memory", "Start", (Str) => { DoSendString("MBD\r"); });
            // Backup erase follows the same confirm-then-run path through
            // DeviceManager_IS1001MC_EraseBackupMemory.
            SettingsManager_Layouts.SingleButtonParameter EraseBackupTagMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Erase Backup Tag Memory", "Start", (Str) => { DeviceManager_IS1001MC_EraseBackupMemory(); });

            SettingsManager_Layouts.ToggleSwitchParameter StoreVTTToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(ACount++, Settings_IS1001MC.StoreVTTToMemory, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });

            // Numeric fields work like the toggles: the entered value is turned into a command by
            // the parameter object and sent at once.
            SettingsManager_Layouts.NumericParameter ExternalFileDurationParam = new SettingsManager_Layouts.NumericParameter(ACount++, Settings_IS1001MC.ExternalFileDuration, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });
            
            SettingsManager_Layouts.NumericParameter ExternalFileNumberParam = new SettingsManager_Layouts.NumericParameter(ACount++, Settings_IS1001MC.ExternalFileNumber, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });

            //--

            DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                StoreVTTToMemoryParam.UpdateValue(Settings_IS1001MC.StoreVTTToMemory, F_ShowWarnings);
                // The numeric settings are passed through an explicit SettingsManager_IntParam
                // cast before UpdateValue, unlike the toggle value on the line above.
                ExternalFileDurationParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.ExternalFileDuration, F_ShowWarnings);
                ExternalFileNumberParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.ExternalFileNumber, F_ShowWarnings);
            };
            
            //--

            return new Control[]
            {
                DownloadEntireMemoryParam,
                DownloadTagsMemoryParam,
                DownloadAlarmsMemoryParam,
                DownloadMessagesMemoryParam,
                DownloadStatusReportsMemoryParam,
                DownloadNoiseReportsMemoryParam,
                WriteEntireMemoryToExternalParam,
                EraseEntireMemoryParam,
                DownloadBackupTagMemoryParam,
                EraseBackupTagMemoryParam,
                StoreVTTToMemoryParam,
                ExternalFileDurationParam,
                ExternalFileNumberParam
            };
        }

        /// <summary>
        /// Builds the Reports page: ten one-shot report request buttons followed by two numeric
        /// delay fields, indexed 0 through 11.
        /// </summary>
        Control[] DeviceManager_IS1001MC_Reports_InitializeSettings()
        {
            int ACount = 0;

            // Each report button only sends its request. Any reply comes back through the
            // data-received events and is not handled here.
            SettingsManager_Layouts.SingleButtonParameter ReportFirmwareVersionsParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Firmware Versions", "Start", (Str) => { DoSendString("RFV\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportControllerDateAndTimeParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Controller Date And Time", "Start", (Str) => { DoSendString("RDT\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportNodesAssignmentParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Nodes Assignment", "Start", (Str) => { DoSendString("RNA\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportNodesSwitchingSequenceParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Nodes Switching Sequence", "Start", (Str) => { DoSendString("RSS\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportFullStatusParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Full Status", "Start", (Str) => { DoSendString("RFS\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportNoiseStatusParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Noise Status", "Start", (Str) => { DoSendString("RNS\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportMemoryStatusParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Memory Status", "Start", (Str) => { DoSendString("RMS\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportDiagnosticDataParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Diagnostic Data", "Start", (Str) => { DoSendString("RDD\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportControllerSettingsParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report Controller Settings", "Start", (Str) => { DoSendString("RCS\r"); });
            SettingsManager_Layouts.SingleButtonParameter ReportDOPDevicesStatusParam = new SettingsManager_Layouts.SingleButtonParameter(ACount++, "Report DOP Devices Status", "Start", (Str) => { DoSendString("RDS\r"); });

            // These delays are sent as commands on change and reloaded by the update handler
            // below, like the numeric fields on the Memory page.
            SettingsManager_Layouts.NumericParameter NoiseReportsDelayParam = new SettingsManager_Layouts.NumericParameter(ACount++, Settings_IS1001MC.NoiseReportsDelay, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });

            SettingsManager_Layouts.NumericParameter StatusReportsDelayParam = new SettingsManager_Layouts.NumericParameter(ACount++, Settings_IS1001MC.StatusReportsDelay, (SettingsParam, SetValue) =>
            {
                DoSendString(SettingsParam.Command(SetValue));
            });

            //--

            DeviceManager_IS1001MC_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                NoiseReportsDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.NoiseReportsDelay, F_ShowWarnings);
                StatusReportsDelayParam.UpdateValue((SettingsManager_IntParam)Settings_IS1001MC.StatusReportsDelay, F_ShowWarnings);
            };

            //--

            return new Control[]
            {
                ReportFirmwareVersionsParam,
                ReportControllerDateAndTimeParam,
                ReportNodesAssignmentParam,
                ReportNodesSwitchingSequenceParam,
                ReportFullStatusParam,
                ReportNoiseStatusParam,
                ReportMemoryStatusParam,
                ReportDiagnosticDataParam,
                ReportControllerSettingsParam,
                ReportDOPDevicesStatusParam,
                NoiseReportsDelayParam,
                StatusReportsDelayParam
            };
        }

        /// <summary>
        /// Reads every setting from the controller while a modal progress dialog is shown. The
        /// reading routine returns a pair of handlers; they are attached to the received-data
        /// events just before ShowDialog and detached after it returns, and the completion callback
        /// closes the dialog. On success it also merges per-node values, refreshes all pages and
        /// may offer to correct the controller clock.
        /// </summary>
        void DeviceManager_IS1001MC_GetSettingsAsync()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            // AProcessForm is a shared field that every operation in this class overwrites. The
            // callbacks read it with ?. so a null form is skipped rather than throwing.
            AProcessForm = new FProcess("IS1001-MC Settings")
            {
                Message = "Reading present IS1001-MC settings...",
                OnCancel = () =>
                {
                    // The cancel handler only updates the text and signals the token; it does not
                    // close the dialog. Closing is done by the completion callback.
                    AProcessForm.SetMessage("Cancelling...");

                    cts.Cancel();

                    return false;
                }
            };

            //--
            
            tCombinedDataReceivedEvent AsyncDetect = SettingsManager_IS1001MC.StartReadingSettingsAsync
            (
                cts.Token,
                (AByte) =>
                {
                    // Outgoing bytes and strings go through the DoThreadSend variants because
                    // these callbacks are called by the reading routine. The UI work in the other
                    // callbacks is marshalled with this.Invoke for the same reason.
                    DoThreadSendByte(AByte);
                },
                (AString) =>
                {
                    DoThreadSendString(AString);
                },
                (IsActive) =>
                {
                    // Shows or hides the busy animation as the routine reports activity, on the UI
                    // thread.
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
                },
                (IsSuccess, ASettings) =>
                {
                    // Closing the dialog lets ShowDialog return, so the handlers are detached. The
                    // results are then applied in a second, separate Invoke.
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));

                    this.Invoke(new MethodInvoker(delegate
                    {
                        if(IsSuccess)
                        {
                            // The freshly read object replaces the settings only on success; after
                            // a failure the previous Settings_IS1001MC stays in place.
                            Settings_IS1001MC = ASettings;

                            //--

                            var NodeSettings = Settings_IS1001MC.NodeSettings.Where(x => x.NodeReported);

                            // The global UniqueMode is overwritten only when every reported node
                            // detected the value and all of them agree. For example, nodes
                            // reporting 2, 2, 2 set it to 2, while 2 and 3 leave it unchanged.
                            // With no reported nodes, All is true but FirstOrDefault is null, so
                            // nothing changes.
                            if (NodeSettings.All(x => x.NodeUniqueMode.ParamDetected))
                            {
                                var Value = NodeSettings.FirstOrDefault();

                                if (Value != null && NodeSettings.All(x => x.NodeUniqueMode.ParamValue == Value.NodeUniqueMode.ParamValue))
                                {
                                    Settings_IS1001MC.UniqueMode.ParamValue = Value.NodeUniqueMode.ParamValue;
                                }
                            }

                            // Same agreement rule for the delay: one disagreeing or undetected
                            // node leaves UniqueDelay as read from the controller.
                            if (NodeSettings.All(x => x.NodeUniqueDelay.ParamDetected))
                            {
                                var Value = NodeSettings.FirstOrDefault();

                                if (Value != null && NodeSettings.All(x => x.NodeUniqueDelay.ParamValue == Value.NodeUniqueDelay.ParamValue))
                                {
                                    Settings_IS1001MC.UniqueDelay.ParamValue = Value.NodeUniqueDelay.ParamValue;
                                }
                            }

                            // Refreshes every page built above from the new settings, after the
                            // per-node merge so the merged values are shown.
                            DeviceManager_IS1001MC_UpdateParamsEvent?.Invoke(true);

                            // The pages have already been refreshed at this point, so the error
                            // box warns that the values now on screen may be wrong.
                            if(Settings_IS1001MC.AllValid == false)
                            {
                                MessageBox.Show(Settings_IS1001MC.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "IS1001-MC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            //--

                            if(DeviceManager_IS1001MC_CheckNewerFirmware() == false && ASettings.ControllerInformation.PresentDateTime != DateTime.MinValue)
                            {
                                // Allows one minute of drift either way. With the computer at
                                // 10:00:00, a controller time of 10:00:50 passes. 10:01:30 is
                                // later than now plus one minute and prompts, and 09:58:30 plus
                                // one minute is still before now and prompts as well.
                                if(DateTime.Now.AddMinutes(1) < ASettings.ControllerInformation.PresentDateTime || DateTime.Now > ASettings.ControllerInformation.PresentDateTime.AddMinutes(1))
                                {
                                    var AResult = MessageBox.Show("Present controller date/time appears to be incorrect.\r\nDo you want to set controller RTC date/time from computer clock?", "Controller Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                                    if (AResult == DialogResult.Yes)
                                    {
                                        // Opens the date/time dialog from inside this Invoke. That
                                        // replaces AProcessForm, which is safe only because the
                                        // settings dialog has already been closed.
                                        DeviceManager_IS1001MC_SetDateTimeAsync();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The same message covers every unsuccessful result, whether it came
                            // from cancellation, no reply or a device of the wrong type.
                            MessageBox.Show("Unable to communicate with IS1001-MC Master Controller or connected device is of an incorrect type.\r\n\r\nVerify selected reader type and connection settings.", "IS1001-MC Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }));
                }
            );

            // Subscribed before ShowDialog blocks, so replies that arrive while the dialog is open
            // reach the routine. The low-level event carries the raw stream that the byte sender
            // works with.
            DeviceManager_IS1001MC_DataReceivedEvent += AsyncDetect.DataReceivedEvent;
            DeviceManager_IS1001MC_LowLevelDataReceivedEvent += AsyncDetect.LowLevelDataReceivedEvent;

            AProcessForm.ShowDialog();

            // Detached once the dialog has closed, so later traffic from the controller no longer
            // feeds the finished routine.
            DeviceManager_IS1001MC_DataReceivedEvent -= AsyncDetect.DataReceivedEvent;
            DeviceManager_IS1001MC_LowLevelDataReceivedEvent -= AsyncDetect.LowLevelDataReceivedEvent;
        }

        /// <summary>
        /// Sets the controller clock to the computer's time, taken once when the routine starts
        /// rather than when the command is sent. It returns a single handler, so only the parsed
        /// data event is subscribed.
        /// </summary>
        void DeviceManager_IS1001MC_SetDateTimeAsync()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess("Controller Date/Time")
            {
                Message = "Syncronizing controller date/time...",
                OnCancel = () =>
                {
                    AProcessForm.SetMessage("Cancelling...");

                    cts.Cancel();

                    return false;
                }
            };

            //--

            DeviceManager_DataReceivedEventHandler AsyncSetDateTime = SettingsManager_IS1001MC.StartSettingDateTimeAsync
            (
                cts.Token,
                DateTime.Now,
                (AString) =>
                {
                    DoThreadSendString(AString);
                },
                (IsActive) =>
                {
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
                },
                (IsSuccess, MessageStr) =>
                {
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));

                    this.Invoke(new MethodInvoker(delegate
                    {
                        // The icon follows IsSuccess, but the text comes entirely from the
                        // routine's MessageStr.
                        MessageBox.Show(MessageStr, "Controller Date/Time", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                }
            );

            // The attach, ShowDialog, detach order matches GetSettingsAsync: replies are routed to
            // this routine only while its dialog is open.
            DeviceManager_IS1001MC_DataReceivedEvent += AsyncSetDateTime;

            AProcessForm.ShowDialog();

            DeviceManager_IS1001MC_DataReceivedEvent -= AsyncSetDateTime;
        }

        /// <summary>
        /// Runs the factory reset behind a modal dialog. Unlike the other operations, it takes a
        /// status callback that rewrites the dialog text while the reset runs. On success it
        /// discards the stored settings and reads everything again.
        /// </summary>
        void DeviceManager_IS1001MC_ResetFactoryDefaults()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            AProcessForm = new FProcess("Reset To Factory Default Parameters")
            {
                Message = "Resetting to factory default parameters...",
                OnCancel = () =>
                {
                    AProcessForm.SetMessage("Cancelling...");

                    cts.Cancel();

                    return false;
                }
            };

            //--

            DeviceManager_DataReceivedEventHandler AsyncResetToFactoryDefaults = SettingsManager_IS1001MC.StartResettingParametersToDefaultAsync
            (
                cts.Token,
                (string AString) =>
                {
                    DoThreadSendString(AString);
                },
                (IsActive) =>
                {
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
                },
                (StatusMessage) =>
                {
                    // Status text from the reset routine replaces the dialog message on the UI
                    // thread.
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.SetMessage(StatusMessage); }));
                },
                (IsSuccess, MessageStr) =>
                {
                    this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));

                    this.Invoke(new MethodInvoker(delegate
                    {
                        MessageBox.Show(MessageStr, "Reset To Factory Default Parameters", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                    
                    // This runs only after the previous Invoke returns, and that Invoke waits
                    // until the user closes the message box. The reread therefore starts after the
                    // result has been acknowledged.
                    if (IsSuccess == true)
                    {
                        this.Invoke(new MethodInvoker(delegate {
                            // A new tSettings drops the pre-reset values. If the reread that
                            // follows fails, this blank object stays as the current settings.
                            Settings_IS1001MC = new SettingsManager_IS1001MC.tSettings();

                            // The reread opens its own modal dialog on the UI thread, and the
                            // reset routine's callback waits inside Invoke until that dialog
                            // closes.
                            DeviceManager_IS1001MC_GetSettingsAsync();
                        }));
                    }
                }
            );

            DeviceManager_IS1001MC_DataReceivedEvent += AsyncResetToFactoryDefaults;

            AProcessForm.ShowDialog();

            DeviceManager_IS1001MC_DataReceivedEvent -= AsyncResetToFactoryDefaults;
        }

        /// <summary>
        /// Erases all controller memory after a Yes/No warning whose default button is Yes.
        /// Answering No returns without creating a dialog or sending anything.
        /// </summary>
        void DeviceManager_IS1001MC_EraseEntireMemory()
        {
            var Result = MessageBox.Show("Erase entire Master Controller memory?", "Master Controller Memory Erase", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            if (Result == DialogResult.Yes)
            {
                CancellationTokenSource cts = new CancellationTokenSource();

                AProcessForm = new FProcess("Master Controller Memory Erase")
                {
                    Message = "Erasing memory...",
                    OnCancel = () =>
                    {
                        AProcessForm.SetMessage("Cancelling...");

                        cts.Cancel();

                        return false;
                    }
                };

                //--

                var AsyncWriteTags = SettingsManager_IS1001MC.StartErasingEntireMemoryAsync
                (
                    cts.Token,
                    (AString) =>
                    {
                        DoThreadSendString(AString);
                    },
                    (IsActive) =>
                    {
                        this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
                    },
                    (IsSuccess, MessageStr) =>
                    {
                        this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));

                        this.Invoke(new MethodInvoker(delegate
                        {
                            // The result box is shown after the progress dialog has closed, in its
                            // own Invoke. The routine decides the text, and IsSuccess decides the
                            // icon.
                            MessageBox.Show(MessageStr, "Master Controller Memory Erase", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                        }));
                    }
                );

                DeviceManager_IS1001MC_DataReceivedEvent += AsyncWriteTags;

                AProcessForm.ShowDialog();

                DeviceManager_IS1001MC_DataReceivedEvent -= AsyncWriteTags;
            }
        }

        /// <summary>
        /// Mirrors the full erase for the backup tag memory: confirmation first, then a cancellable
        /// progress dialog driven by StartErasingBackupTagMemoryAsync.
        /// </summary>
        void DeviceManager_IS1001MC_EraseBackupMemory()
        {
            var Result = MessageBox.Show("Erase Master Controller backup tag memory?", "Master Controller Backup Tag Memory Erase", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            // Only Yes continues; any other answer leaves memory untouched.
            if(Result == DialogResult.Yes)
            {
                CancellationTokenSource cts = new CancellationTokenSource();

                AProcessForm = new FProcess("Master Controller Backup Tag Memory Erase")
                {
                    Message = "Erasing memory...",
                    OnCancel = () =>
                    {
                        AProcessForm.SetMessage("Cancelling...");

                        cts.Cancel();

                        return false;
                    }
                };

                //--

                var AsyncWriteTags = SettingsManager_IS1001MC.StartErasingBackupTagMemoryAsync
                (
                    cts.Token,
                    (AString) =>
                    {
                        DoThreadSendString(AString);
                    },
                    (IsActive) =>
                    {
                        this.Invoke(new MethodInvoker(delegate { AProcessForm?.AnimationVisible(IsActive); }));
                    },
                    (IsSuccess, MessageStr) =>
                    {
                        this.Invoke(new MethodInvoker(delegate { AProcessForm?.Close(); }));

                        this.Invoke(new MethodInvoker(delegate
                        {
                            // Shows the routine's message, with an information or error icon
                            // chosen by IsSuccess.
                            MessageBox.Show(MessageStr, "Master Controller Backup Tag Memory Erase", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                        }));
                    }
                );

                DeviceManager_IS1001MC_DataReceivedEvent += AsyncWriteTags;

                AProcessForm.ShowDialog();

                DeviceManager_IS1001MC_DataReceivedEvent -= AsyncWriteTags;
            }
        }

        /// <summary>
        /// Collects the downloaded firmware files that match the controller, the gateway or any
        /// node reader, as last read into Settings_IS1001MC. Any exception thrown while loading or
        /// comparing yields an empty list. A null Settings_IS1001MC or a null update catalog also
        /// falls through to the empty list at the end.
        /// </summary>
        List<TS19> DeviceManager_IS1001MC_GetCompatibleUpdates()
        {
            try
            {
                List<TS19> ValidFirmwareUpdates = new List<TS19>();

                if(Settings_IS1001MC != null && DeviceManager_FirmwareAutoUpdates != null)
                {
                    foreach (var AVelnoriaFirmwareAutoUpdateFile in DeviceManager_FirmwareAutoUpdates.Controller_IS1001_MC)
                    {
                        TS19 AFirmwareUpdate = new TS19();

                        // A file is considered only when the Length of LoadFromFile's result is
                        // zero. Any other result skips that file without stopping the loop.
                        if (AFirmwareUpdate.LoadFromFile(AVelnoriaFirmwareAutoUpdateFile.LocalFilePath).Length == 0)
                        {
                            // An AppCode of 0 on the controller blocks every controller file, so
                            // nothing is offered until a nonzero code has been read.
                            if (Settings_IS1001MC.ControllerInformation.AppCode != 0)
                            {
                                if (AFirmwareUpdate.Application.AppCode == Settings_IS1001MC.ControllerInformation.AppCode)
                                {
                                    ValidFirmwareUpdates.Add(AFirmwareUpdate);
                                }
                            }
                        }
                    }

                    foreach (var AVelnoriaFirmwareAutoUpdateFile in DeviceManager_FirmwareAutoUpdates.Gateway_IS1001_CBG)
                    {
                        TS19 AFirmwareUpdate = new TS19();

                        if (AFirmwareUpdate.LoadFromFile(AVelnoriaFirmwareAutoUpdateFile.LocalFilePath).Length == 0)
                        {
                            // The same nonzero-and-equal AppCode rule, applied to the gateway
                            // information.
                            if (Settings_IS1001MC.GatewayInformation.AppCode != 0)
                            {
                                if (AFirmwareUpdate.Application.AppCode == Settings_IS1001MC.GatewayInformation.AppCode)
                                {
                                    ValidFirmwareUpdates.Add(AFirmwareUpdate);
                                }
                            }
                        }
                    }

                    foreach (var AVelnoriaFirmwareAutoUpdateFile in DeviceManager_FirmwareAutoUpdates.Reader_IS1001)
                    {
                        TS19 AFirmwareUpdate = new TS19();

                        if (AFirmwareUpdate.LoadFromFile(AVelnoriaFirmwareAutoUpdateFile.LocalFilePath).Length == 0)
                        {
                            // A reader file matches when at least one node reader has a nonzero
                            // AppCode equal to the file's. Even if several nodes match, the file
                            // is added at most once.
                            if (Settings_IS1001MC.NodeReaderInformation.Any(x => x.AppCode != 0 && x.AppCode == AFirmwareUpdate.Application.AppCode))
                            {
                                if (Settings_IS1001MC != null)
                                {
                                    // The file's major version must match the power mode: mode 0
                                    // accepts only major version 1, and mode 1 only major version
                                    // 2. For example, with mode 1 a major-1 file is skipped, and
                                    // any other mode value adds no reader files.
                                    if (Settings_IS1001MC.PowerMode.ParamValue == 0 && AFirmwareUpdate.Application.AppMajVersion == 1)
                                    {
                                        ValidFirmwareUpdates.Add(AFirmwareUpdate);
                                    }
                                    else if (Settings_IS1001MC.PowerMode.ParamValue == 1 && AFirmwareUpdate.Application.AppMajVersion == 2)
                                    {
                                        ValidFirmwareUpdates.Add(AFirmwareUpdate);
                                    }
                                }
                            }
                        }
                    }

                    // Controller files come first in the list, then gateway files, then reader
                    // files, each in catalog order.
                    return ValidFirmwareUpdates;
                }
            }
            catch
            {
                //* Ignore...
            }

            // Reached after an exception or when the settings or the update catalog is null;
            // callers always receive a list, never null.
            return new List<TS19>();
        }
    }
}
