using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Security.Policy;
using static System.Windows.Forms.LinkLabel;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
#if WindowsCE
using OpenNETCF;
#endif
#if PocketPC
using Microsoft.WindowsCE.Forms;
#endif

namespace CylaVan
{
    public partial class MainForm : Form
    {
        // Reader Transition -----------

        private void DeviceManager_BLEASR650_StartReaderUpdate(TS19 SuggestedLocalFirmwareUpdate = null)
        {
            // try updating App Code
            try
            {
                // ********************************************************
                // Collect usefull information
                // ********************************************************

                // get present reader information (firmware)
                List<tPresentFirmwareListItem> PresentFirmwareInformationList = new List<tPresentFirmwareListItem>();
                if ((Settings_BLELogger != null) && (Settings_BLELogger.LoggerInformation.AppCode != 0) && (Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable))
                {
                    if (Settings_BLELogger.LoggerInformation.AppCode == 6230)
                    {
                        PresentFirmwareInformationList.Add(new tPresentFirmwareListItem
                        {
                            Firmware = TS19.TApplication.DecodeVersionStr(Settings_BLELogger.LoggerInformation.AppCode, Settings_BLELogger.LoggerInformation.FirmwareVersionMajor, Settings_BLELogger.LoggerInformation.FirmwareVersionMinor, Settings_BLELogger.LoggerInformation.FirmwareVersionBuild),
                            UpToDate = Settings_BLELogger.LoggerInformation.FirmwareUpToDate,
                        });
                    }
                    else
                    {
                        if (MessageBox.Show("Connected device type is different from the selected one in Device Manager.\r\n" +
                            "Do you want to continue and try to update logger firmware?", "Firmware Update",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
                else
                {
                    if (MessageBox.Show("Device Managed was unable to read information from currently connected BLE Data Logger.\r\n" +
                        "Do you want to continue and try to update logger firmware?", "Firmware Update",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                // get list of available firmware update file paths
                List<string> AvailableFirmwareFilePaths = DeviceManager_BLEASR650_GetCompatibleUpdates().Select(x => x.Application.ApplicationPath).ToList();

                // compute preferred firmware update file path
                string SuggestedLocalFirmwareFilePath = "";
                if (SuggestedLocalFirmwareUpdate != null)
                {
                    SuggestedLocalFirmwareFilePath = SuggestedLocalFirmwareUpdate.Application.ApplicationPath;
                }
                else if (AvailableFirmwareFilePaths.Count > 0)
                {
                    SuggestedLocalFirmwareFilePath = AvailableFirmwareFilePaths[0];
                }

                // prepare firmware file filter
                string FirmwareFileFilter = ".s19 files (*.s19)|*.s19";

                // ********************************************************
                // Present suggested action to user if needed
                // ********************************************************
                bool F_RepeatFirmwareUpdateRequest = true;
                FFirmwareUpdate AFirmwareUpdateForm = new FFirmwareUpdate(PresentFirmwareInformationList,
                    AvailableFirmwareFilePaths, SuggestedLocalFirmwareFilePath, FirmwareFileFilter);
                AFirmwareUpdateForm.FormatUpdateDescription += (AFileName) =>
                {
                    TS19 AvailableFirmwareUpdate = new TS19();
                    if (AvailableFirmwareUpdate.LoadFromFile(AFileName).Length == 0)
                    {
                        return AvailableFirmwareUpdate.Application.VersionStr;
                    }
                    else
                    {
                        return null;
                    }
                };
                AFirmwareUpdateForm.ValidateFirmwareFile += (AFileName) =>
                {
                    TS19 ProgramConsistency_S19 = new TS19();
                    return ProgramConsistency_S19.LoadFromFile(AFileName);
                };
                while (F_RepeatFirmwareUpdateRequest)
                {
                    if (AFirmwareUpdateForm.ShowDialog() == DialogResult.OK)
                    {
                        // load user selected .S19 firmware file
                        TS19 NewFirmware_S19 = new TS19();
                        if ((AFirmwareUpdateForm.SelectedFilePath != null) && (AFirmwareUpdateForm.SelectedFilePath.Length > 0) &&
                            (NewFirmware_S19.LoadFromFile(AFirmwareUpdateForm.SelectedFilePath).Length == 0))
                        {
                            // validate firmware application code against pretended logger code
                            if ((Settings_BLELogger != null) && (Settings_BLELogger.LoggerInformation.AppCode != 0) && (Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable))
                            {
                                if (NewFirmware_S19.Application.AppCode != Settings_BLELogger.LoggerInformation.AppCode)
                                {
                                    if (MessageBox.Show("Selected firmware is not compatible with the connected logger type.\r\n" +
                                        "Are you sure you want to program this firmware?", "Firmware Update",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                    {
                                        continue;
                                    }
                                }
                                // generate suitable message to indicate that firmware version appears to be older
                                if (NewFirmware_S19.Application.JoinedVersion < Settings_BLELogger.LoggerInformation.JoinedVersion)
                                {
                                    if (MessageBox.Show("Selected firmware version is older than present version.\r\n" +
                                        "Are you sure you want to program an older version?", "Firmware Update",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                    {
                                        continue;
                                    }
                                }
                            }

                            FormAppProg FAppProg = new FormAppProg();
                            FAppProg.S19 = NewFirmware_S19;
                            FAppProg.CommPortSettings.ComPort = CurrentCommunicationPortStr;
                            FAppProg.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
                            #region Support Event Hooks From FormAppProg

                            FAppProg.IsConnectedEvent += () =>
                            {
                                return this.IsConnected;
                            };
                            FAppProg.DataSendEvent += (byte[] AData, int ALen) =>
                            {
                                _doSendArray(AData, ALen);
                            };
                            ApplicationProgrammingDataReceivedEvent += FAppProg.DataReceivedEvent;

                            #endregion // Support Event Hooks From FormAppProg

                            // present form
                            DialogResult FProgrammingResult = FAppProg.ShowDialog(this);

                            // release hooks from local form
                            ApplicationProgrammingDataReceivedEvent -= FAppProg.DataReceivedEvent;

                            if (FAppProg.F_ReconnectReq)
                            {
                                DoStop();
                            }
                            else if (FProgrammingResult == DialogResult.OK)
                            {
                                if (this.IsConnected)
                                {
                                    // wait for reader to restart
                                    DateTime expectedBLELoggerRestartTime = FAppProg.ProgrammingEndTime;
                                    DoWaitWithProcessForm("Firmware Update", "Waiting for BLE Data Logger to finish restarting ...", expectedBLELoggerRestartTime.AddSeconds(2.0));

                                    // re-read BLE settings
                                    Settings_BLELogger = new SettingsManager_BLE.tSettings();
                                    DeviceManager_BLEASR650_BLE_UpdateParamsEvent?.Invoke(false);
                                    DeviceManager_BLEASR650_BLELogger_GetSettingsAsync();
                                }
                                else
                                {
                                    DeviceManager_BLEASR650_DoUponDisconnection();
                                }
                            }
                            F_RepeatFirmwareUpdateRequest = false;
                        }
                        else
                        {
                            MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        F_RepeatFirmwareUpdateRequest = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error updating firmware:\r\n" + ex.Message, "Firmware Update",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // DM - BLE - ASR650 - Velnoria -----

        private void DeviceManager_BLEIS1001_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(DeviceControlAccordion_BLEIS1001);

                foreach (TabPage ATabPage in tabControlDeviceControlBLEIS1001.TabPages)
                {
                    foreach (Control c in ATabPage.Controls)
                    {
                        if (c is Panel)
                        {
                            Panel p = c as Panel;
                            p.SuspendLayout();
                            if (p.Name.Equals(panelDeviceControlBLEIS1001BLELogger.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_BLELogger_InitializeSettings().Reverse().ToArray());
                            }
                            else if (p.Name.Equals(panelDeviceControlBLEIS1001IS1001Reader.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_IS1001Reader_InitializeSettings().Reverse().ToArray());
                            }
                            else if (p.Name.Equals(panelDeviceControlBLEIS1001IS1001Antenna.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_IS1001Antenna_InitializeSettings().Reverse().ToArray());
                            }
                            else if (p.Name.Equals(panelDeviceControlBLEIS1001IS1001Comm.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_IS1001Comm_InitializeSettings().Reverse().ToArray());
                            }
                            else if (p.Name.Equals(panelDeviceControlBLEIS1001IS1001Memory.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_IS1001Memory_InitializeSettings().Reverse().ToArray());
                            }
                            else if (p.Name.Equals(panelDeviceControlBLEIS1001IS1001Reports.Name))
                            {
                                p.Controls.AddRange(DeviceManager_BLEIS1001_IS1001Reports_InitializeSettings().Reverse().ToArray());
                            }
                            CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_BLEIS1001, p, ATabPage.Text);
                            DeviceControlAccordionControls_BLEIS1001.Add(ACheckBox);
                            ACheckBox.Tag = p.Name;
                            ACheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;
                            p.ResumeLayout();
                        }
                    }
                }

            }
            catch
            {
            }
        }

        private void DeviceManager_BLEIS1001_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is CheckBox)
                {
                    CheckBox ACheckBox = sender as CheckBox;
                    if ((ACheckBox != null) && (ACheckBox.Tag is string))
                    {
                        string SenderStr = ACheckBox.Tag as string;
                        if (SenderStr != null)
                        {
                            // BLE Logger Settings selected
                            if (SenderStr.Equals(panelDeviceControlBLEIS1001BLELogger.Name))
                            {
                                if (ACheckBox.Checked)
                                {
                                    // close direct connection if present
                                    if (Settings_BLEIS1001_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEIS1001_BLELogger_CloseDirectConnection(true);
                                    }

                                    // refresh settings if not done for current tab - already done when leaving the tabs to the left or right

                                    if (!Settings_BLELogger.AllValid)
                                    {
                                        DeviceManager_BLEIS1001_BLELogger_GetSettingsAsync();
                                    }
                                }
                            }
                            // Reader Settings Selected
                            else if (SenderStr.Equals(panelDeviceControlBLEIS1001IS1001Reader.Name) ||
                                SenderStr.Equals(panelDeviceControlBLEIS1001IS1001Antenna.Name) ||
                                SenderStr.Equals(panelDeviceControlBLEIS1001IS1001Comm.Name) ||
                                SenderStr.Equals(panelDeviceControlBLEIS1001IS1001Memory.Name) ||
                                SenderStr.Equals(panelDeviceControlBLEIS1001IS1001Reports.Name))
                            {
                                if (ACheckBox.Checked)
                                {
                                    // open direct connection if not currently opened
                                    if (!Settings_BLEIS1001_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEIS1001_BLELogger_OpenDirectConnection(false);
                                        if (Settings_BLEIS1001_AntennaTuningInitiated)
                                        {
                                            Settings_BLEIS1001_AntennaTuningInitiated = false;
                                            Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
                                        }
                                    }

                                    // refresh settings if not done for current tab - already done when leaving the tabs to the left or right
                                    if (!Settings_BLEIS1001_IS1001.AllValid)
                                    {
                                        DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void DeviceManager_BLEIS1001_SystemTimerTick()
        {
        }

        private void DeviceManager_BLEIS1001_DoUponConnection()
        {
            DeviceManager_BLEIS1001_BLELogger_CloseDirectConnection(false);

            F_EnableVelnoriaLowLevelProtocol = true;

            // clear present BLELogger logger settings
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            DeviceManager_BLEIS1001_BLE_UpdateParamsEvent?.Invoke(false);

            // clear present reader settings
            Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent?.Invoke(false);

            DeviceManager_BLEIS1001_BLELogger_GetSettingsAsync();
        }

        private void DeviceManager_BLEIS1001_DoUponDisconnection()
        {
            DeviceManager_BLEIS1001_BLELogger_CloseDirectConnection(true);

            F_EnableVelnoriaLowLevelProtocol = false;

            foreach (CheckBox AccordionCheckBox in DeviceControlAccordionControls_BLEIS1001)
            {
                if (AccordionCheckBox != null) { AccordionCheckBox.Checked = false; }
            }

            // clear present BLE settings
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            DeviceManager_BLEIS1001_BLE_UpdateParamsEvent?.Invoke(false);

            // clear present antenna settings
            Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent?.Invoke(false);
        }

        private void DeviceManager_BLEIS1001_DoUponEnteringDMTab()
        {
            // clear all accordion selections
            foreach (CheckBox AccordionCheckBox in DeviceControlAccordionControls_BLEIS1001)
            {
                if (AccordionCheckBox != null) { AccordionCheckBox.Checked = false; }
            }
        }

        private void DeviceManager_BLEIS1001_DoUponLeavingDMTab()
        {
            DeviceManager_BLEIS1001_BLELogger_CloseDirectConnection(false);

            // clear all accordion selections
            foreach (CheckBox AccordionCheckBox in DeviceControlAccordionControls_BLEIS1001)
            {
                if (AccordionCheckBox != null) { AccordionCheckBox.Checked = false; }
            }
        }

        private void DeviceManager_BLEIS1001_ProcessReceived(string AString)
        {
            if (Settings_BLEIS1001_DirectConnectionOpened)
            {
                // cek if antenna tuning is complete
                if (AString.Contains(" Antenna Tuned: TPh = "))
                {
                    Settings_BLEIS1001_AntennaTuningInitiated = false;

                    // need to wait for string to be completely displayed before closing the dialog, and also for the VT32 to accept 
                    // the new command sequence to refresh antenna settings
                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(100);
                        this.Invoke(new MethodInvoker(() =>
                        {
                            DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
                        }));
                    });
                }

                if (AString.Contains("Direct Communication Channel To Reader Closed"))
                {
                    // clear accordion selections
                    foreach (CheckBox AccordionCheckBox in DeviceControlAccordionControls_BLEIS1001)
                    {
                        if (AccordionCheckBox != null) { AccordionCheckBox.Checked = false; }
                    }
                    Settings_BLEIS1001_DirectConnectionOpened = false;
                }
            }

            DeviceManager_BLEIS1001_DataReceivedEvent?.Invoke(AString);
        }

        private void DeviceManager_BLEIS1001_ProcessLowLevelReceived(byte[] ABuffer)
        {
            DeviceManager_BLEIS1001_LowLevelDataReceivedEvent?.Invoke(ABuffer);
        }

        private void DeviceManager_BLEIS1001_RefreshSettings()
        {
            // clear all BLE logger parameters
            Settings_BLELogger = new SettingsManager_BLE.tSettings();

            // clear all antenna parameters
            Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
            if (Settings_BLEIS1001_DirectConnectionOpened)
            {
                DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
            }
            else
            {
                DeviceManager_BLEIS1001_BLELogger_GetSettingsAsync();
            }
        }

        #region Velnoria BLE Logger

        private Control[] DeviceManager_BLEIS1001_BLELogger_InitializeSettings()
        {
            int ControlCounter = 0;

            // CONTROLS ARE REVERSED IN ORDER TO BE ADDED TO THE ACTUAL FORM IN THE NECESSARY ORDER

            /// create built-in commands
            SettingsManager_Layouts.SingleButtonCommand BLEIS1001_BLELogger_DateTime_SyncButton =
                new SettingsManager_Layouts.SingleButtonCommand(ControlCounter++, "Set BLE Data Logger Date/Time From Computer Clock",
                () => 
                {
                    DeviceManager_BLEIS1001_BLELogger_SetDateTimeAsync();
                });

            /// create commands related to BLE Logger settings
            SettingsManager_Layouts.ComboBoxParameter tag_display =
                new SettingsManager_Layouts.ComboBoxParameter(ControlCounter++, Settings_BLELogger.TagDisplayFormat, (SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });
            SettingsManager_Layouts.ComboBoxParameter tag_output =
                new SettingsManager_Layouts.ComboBoxParameter(ControlCounter++, Settings_BLELogger.TagOutputFormat, (SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });
            SettingsManager_Layouts.ToggleSwitchParameter tag_local =
                new SettingsManager_Layouts.ToggleSwitchParameter(ControlCounter++, Settings_BLELogger.TagsToLocalPort, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            /// create commands related to reader firmware upgrade
            SettingsManager_Layouts.SingleButtonParameter ReaderFirmwareUpdateButton =
                new SettingsManager_Layouts.SingleButtonParameter(ControlCounter++, "Firmware Update:", "Update",
                (string AButtonText) =>
                {
                    DeviceManager_BLEIS1001_StartReaderUpdate(null);
                });

            // create reader update event handler
            DeviceManager_BLEIS1001_BLE_UpdateParamsEvent += (bool F_ShowWarnings) =>
            {
                tag_display.UpdateValue(Settings_BLELogger.TagDisplayFormat, F_ShowWarnings);
                tag_output.UpdateValue(Settings_BLELogger.TagOutputFormat, F_ShowWarnings);
                tag_local.UpdateValue(Settings_BLELogger.TagsToLocalPort, F_ShowWarnings);
            };

            return new Control[] {
                BLEIS1001_BLELogger_DateTime_SyncButton,
                tag_display,
                tag_output,
                tag_local,
                ReaderFirmwareUpdateButton,
                };
        }

        private void DeviceManager_BLEIS1001_BLELogger_GetSettingsAsync()
        {
            // create Cancellation Token Source
            var cts = new CancellationTokenSource();

            // create Process Form
            AProcessForm = new FProcess("BLE Data Logger Settings")
            {
                Message = "Reading present BLE Data Logger settings...",
                OnCancel = () =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }
            };

            // start operation
            tCombinedDataReceivedEvent LocDataReceivedEvent = SettingsManager_BLE.StartReadingSettingsAsync(cts.Token,
                (byte AByte) =>
                {
                    DoThreadSendByte(AByte);
                },
                (string AString) =>
                {
                    DoThreadSendString(AString);
                },
                (bool IsActive) =>
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        AProcessForm?.AnimationVisible(IsActive);
                    }));
                },
                (SettingsManager_BLE.tSettings ASettings) =>
                {
                    // close processor form
                    this.Invoke(new MethodInvoker(() =>
                    {
                        AProcessForm?.Close();
                    }));

                    // update BLE settings / show warnings if settings are invalid - if the reader is currently operating make sure to unblock UI
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // update settings
                        Settings_BLELogger = ASettings;
                        DeviceManager_BLEIS1001_BLE_UpdateParamsEvent?.Invoke(true);

                        // display error message
                        if (!ASettings.AllValid)
                        {
                            MessageBox.Show(ASettings.ErrorMessage +
                                "\r\n\r\nDisplayed settings may be inaccurate.", "BLE Data Logger Settings",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // if reader types mismatch, display appropriate warning message
                        if (ASettings.AttachedReader.ParamValue != 0)
                        {
                            MessageBox.Show("Reader type mismatch detected:\r\n\r\n" +
                                "  Selected reader: " + tReader.ReaderTypeStr[(int)tReader.ReaderType.BLEIS1001] + "\r\n" +
                                "  BLE Logger reported attached reader: " + ASettings.AttachedReader.ParamValueStr,
                                    "BLE Data Logger Settings",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // if logger date/time is significantly behind PC clock, prompt user to sync it to PC clock
                        if (!DeviceManager_BLEIS1001_BLELogger_CheckNewerFirmware())
                        {
                            if (ASettings.LoggerInformation.PresentDateTime != DateTime.MinValue)
                            {
                                if ((DateTime.Now.AddMinutes(1.0) < ASettings.LoggerInformation.PresentDateTime) ||
                                    (DateTime.Now > ASettings.LoggerInformation.PresentDateTime.AddMinutes(1.0)))
                                {
                                    if (MessageBox.Show("Present BLE Data Logger date/time appears to be incorrect.\r\n" +
                                        "Do you want to set BLE Data Logger RTC date/time from computer clock?",
                                        "BLE Data Logger Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
                                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                                    {
                                        DeviceManager_BLEIS1001_BLELogger_SetDateTimeAsync();
                                    }
                                }
                            }
                        }
                    }));

                });
            DeviceManager_BLEIS1001_DataReceivedEvent += LocDataReceivedEvent.DataReceivedEvent;
            DeviceManager_BLEIS1001_LowLevelDataReceivedEvent += LocDataReceivedEvent.LowLevelDataReceivedEvent;

            // show processor form
            AProcessForm.ShowDialog();

            // release hooks from local form
            DeviceManager_BLEIS1001_DataReceivedEvent -= LocDataReceivedEvent.DataReceivedEvent;
            DeviceManager_BLEIS1001_LowLevelDataReceivedEvent -= LocDataReceivedEvent.LowLevelDataReceivedEvent;
        }

        private void DeviceManager_BLEIS1001_BLELogger_SetDateTimeAsync()
        {
            // create Cancellation Token Source
            var cts = new CancellationTokenSource();

            // create Process Form
            AProcessForm = new FProcess("BLE Data Logger Date/Time")
            {
                Message = "Syncronizing BLE Data Logger date/time...",
                OnCancel = () =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                }
            };

            // start operation
            DeviceManager_DataReceivedEventHandler LocDataReceivedEvent = SettingsManager_BLE.StartSettingDateTimeAsync(cts.Token, DateTime.Now,
                (string AString) =>
                {
                    DoThreadSendString(AString);
                },
                (bool IsActive) =>
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        AProcessForm?.AnimationVisible(IsActive);
                    }));
                },
                (bool IsSuccess, string MessageStr) =>
                {
                    // close processor form
                    this.Invoke(new MethodInvoker(() =>
                    {
                        AProcessForm?.Close();
                    }));

                    // display status message
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(MessageStr, "BLE Data Logger Date/Time", MessageBoxButtons.OK,
                            IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                });
            DeviceManager_BLEIS1001_DataReceivedEvent += LocDataReceivedEvent;

            // show processor form
            AProcessForm.ShowDialog();

            // release hooks from local form
            DeviceManager_BLEIS1001_DataReceivedEvent -= LocDataReceivedEvent;
        }

        private void DeviceManager_BLEIS1001_BLELogger_OpenDirectConnection(bool F_WaitForGUI)
        {
            if (IsConnected)
            {
                DoSendString("\rcdc\r");
                if (F_WaitForGUI)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(50); Application.DoEvents();
                    }
                }

                Settings_BLEIS1001_DirectConnectionOpened = true;
            }
        }

        private void DeviceManager_BLEIS1001_BLELogger_CloseDirectConnection(bool F_WaitForGUI)
        {
            if (IsConnected)
            {
                Settings_BLEIS1001_DirectConnectionOpened = false;

                DoSendByte((byte)'\r');
                DoSendQUIT();
                DoSendByte((byte)'\r');

                if (F_WaitForGUI)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(50); Application.DoEvents();
                    }
                }
            }
        }

        #endregion // Velnoria BLE Logger
    }
}
