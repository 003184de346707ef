/*
 * Adds the main form's device-manager support for a BLE data logger with an attached RM310 reader,
 * plus a firmware update routine for an IS1001 reader. InitializeGUI builds accordion panels from
 * the tab pages and fills them with parameter controls; the UpdateParamsEvent handlers later push
 * newly read settings into those controls. Expanding the logger panel closes a direct pass-through
 * channel to the RM310, and expanding the reader panel opens it.
 * Settings_BLERM310_DirectConnectionOpened records which side the link is talking to, and it
 * steers both settings refresh and received-text handling. Each settings read or clock sync shows
 * a modal progress form, subscribes a background task to the received-data events while that form
 * is open, and applies its results on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace CylaVan {
    public partial class MainForm : Form {
        /// <summary>
        /// Lets the user pick an .s19 file and program it into the reader. Passing a non-null
        /// SuggestedLocalFirmwareUpdate preselects that file. If the reader's details are missing
        /// or unexpected, the user must confirm before the picker opens. The picker is shown again
        /// after each rejected or invalid choice, and the loop ends after one programming attempt
        /// or when the user cancels.
        /// </summary>
        private void DeviceManager_BLEIS1001_IS1001Reader_StartReaderUpdate(TS19 SuggestedLocalFirmwareUpdate) {
            try {
                // This list stays empty unless the reader reported a known version, so the picker
                // then has no present-firmware row to show.
                List<tPresentFirmwareListItem> ReaderList = new List<tPresentFirmwareListItem>();
                if (Settings_BLEIS1001_IS1001 != null && Settings_BLEIS1001_IS1001.ReaderInformation.AppCode != 0 && Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionAvailable) {
                    // Only an AppCode of exactly 6192 counts as the expected device type here. Any
                    // other non-zero code leads to the mismatch question instead of a
                    // present-version row.
                    if (Settings_BLEIS1001_IS1001.ReaderInformation.AppCode == 6192) {
                        ReaderList.Add(new tPresentFirmwareListItem {
                            Firmware = TS19.TApplication.DecodeVersionStr(
                                Settings_BLEIS1001_IS1001.ReaderInformation.AppCode,
                                Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionMajor,
                                Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionMinor,
                                Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionBuild),
                            UpToDate = Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareUpToDate
                        });
                    }
                    else {
                        DialogResult UserContinueResponse = MessageBox.Show("Connected device type is different from the selected one in Device Manager.\r\nDo you want to continue and try to update reader firmware?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                        if (UserContinueResponse != DialogResult.Yes) {
                            // Answering No, or closing the box, ends the update before any file
                            // list is built.
                            return;
                        }
                    }
                }
                else {
                    DialogResult UserContinueResponse = MessageBox.Show("Device Managed was unable to read information from currently connected IS1001 reader.\r\nDo you want to continue and try to update reader firmware?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (UserContinueResponse != DialogResult.Yes) {
                        return;
                    }
                }
                
                // Only the file paths of the compatible updates are kept for the picker. The
                // parsed TS19 objects are dropped, and each file is parsed again when it is
                // selected.
                List<string> FoundFirmwareList = DeviceManager_BLEIS1001_IS1001Reader_GetCompatibleUpdates().Select(x => x.Application.ApplicationPath).ToList();
                // Preference order for the preselected file: the suggested update first, then the
                // first compatible file found, and otherwise an empty path.
                string SelectePath = "";
                if (SuggestedLocalFirmwareUpdate != null) {
                    SelectePath = SuggestedLocalFirmwareUpdate.Application.ApplicationPath;
                }
                else if (FoundFirmwareList.Count > 0) {
                    SelectePath = FoundFirmwareList[0];
                }
                string AFilter = ".s19 files (*.s19)|*.s19";
                FFirmwareUpdate AFirmwareUpdateForm = new FFirmwareUpdate(ReaderList, FoundFirmwareList, SelectePath, AFilter);
                // Lets the picker show a version string for a candidate file. A zero-length result
                // from LoadFromFile is taken as a successful parse; any other result makes this
                // return null, so no description is shown.
                AFirmwareUpdateForm.FormatUpdateDescription += (string AFileName) => {
                    TS19 FirmwareFileContent = new TS19();
                    if (FirmwareFileContent.LoadFromFile(AFileName).Length == 0) {
                        return FirmwareFileContent.Application.VersionStr;
                    }
                    return null;
                };
                // Returns LoadFromFile's result unchanged, so the picker gets the load message for
                // a bad file and a zero-length string for one that parsed.
                AFirmwareUpdateForm.ValidateFirmwareFile += (string AFileName) => {
                    TS19 FirmwareFileContent = new TS19();
                    return FirmwareFileContent.LoadFromFile(AFileName);
                };
                // Each continue below reopens this dialog so the user can choose again. Pressing
                // anything other than OK leaves the loop without programming.
                while (AFirmwareUpdateForm.ShowDialog() == DialogResult.OK) {
                    TS19 FirmwareFileContent = new TS19();
                    if ((AFirmwareUpdateForm.SelectedFilePath != null) && AFirmwareUpdateForm.SelectedFilePath.Length > 0 && FirmwareFileContent.LoadFromFile(AFirmwareUpdateForm.SelectedFilePath).Length == 0) {
                        // The compatibility checks run only when the reader reported its version.
                        // Otherwise the file goes straight to programming, because the user
                        // already agreed to continue without reader information.
                        if (Settings_BLEIS1001_IS1001 != null && Settings_BLEIS1001_IS1001.ReaderInformation.AppCode != 0 && Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionAvailable) {
                            // Each of the three checks asks separately, so a file that differs in
                            // AppCode, major version and age can raise three questions in a row.
                            // Any answer other than Yes goes back to the picker.
                            if (FirmwareFileContent.Application.AppCode != Settings_BLEIS1001_IS1001.ReaderInformation.AppCode) {
                                DialogResult UserContinueResponse = MessageBox.Show("Selected firmware is not compatible with the connected reader type.\r\nAre you sure you want to program this firmware?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                                if (UserContinueResponse != DialogResult.Yes) {
                                    continue;
                                }
                            }
                            if (FirmwareFileContent.Application.AppMajVersion != Settings_BLEIS1001_IS1001.ReaderInformation.FirmwareVersionMajor) {
                                DialogResult UserContinueResponse = MessageBox.Show("Selected firmware is not compatible with the connected reader type.\r\nAre you sure you want to program this firmware?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                                if (UserContinueResponse != DialogResult.Yes) {
                                    continue;
                                }
                            }
                            // JoinedVersion on both sides is compared as a single ordered value,
                            // so a lower file value counts as a downgrade.
                            if (FirmwareFileContent.Application.JoinedVersion < Settings_BLEIS1001_IS1001.ReaderInformation.JoinedVersion) {
                                DialogResult UserContinueResponse = MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                                if (UserContinueResponse != DialogResult.Yes) {
                                    continue;
                                }
                            }
                        }
                        FormAppProg AApplicationProgrammingForm = new FormAppProg();
                        AApplicationProgrammingForm.S19 = FirmwareFileContent;
                        // The programming form gets the current port name and speed but sends no
                        // data of its own. Its outgoing bytes go through _doSendArray on the main
                        // form's open link.
                        AApplicationProgrammingForm.CommPortSettings.ComPort = CurrentCommunicationPortStr;
                        AApplicationProgrammingForm.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
                        // The lambda reads IsConnected each time the event is raised, so the
                        // programming form always sees the live connection state rather than a
                        // copy taken now.
                        AApplicationProgrammingForm.IsConnectedEvent += () => IsConnected;
                        AApplicationProgrammingForm.DataSendEvent += (byte[] AData, int ALen) => _doSendArray(AData, ALen);
                        // The subscription exists only while the modal programming dialog is open.
                        // The unsubscribe right after ShowDialog stops the closed form from
                        // receiving later traffic.
                        ApplicationProgrammingDataReceivedEvent += AApplicationProgrammingForm.DataReceivedEvent;
                        DialogResult UpdateResponse = AApplicationProgrammingForm.ShowDialog(this);
                        ApplicationProgrammingDataReceivedEvent -= AApplicationProgrammingForm.DataReceivedEvent;
                        // When the programming form asks for a reconnect, the link is stopped and
                        // the loop ends without waiting for the reader or refreshing its settings.
                        if (AApplicationProgrammingForm.F_ReconnectReq) {
                            DoStop();
                            break;
                        }
                        else if (UpdateResponse == DialogResult.OK) {
                            if (IsConnected) {
                                // Wait 2 seconds after programming ended for the reader to restart
                                DoWaitWithProcessForm("Firmware Update", "Waiting for IS1001 reader to finish restarting ...", AApplicationProgrammingForm.ProgrammingEndTime.AddSeconds(2));
                                // Settings are replaced with a blank object and the controls are
                                // updated without warnings before the new read starts, so the old
                                // version is not shown while the reader restarts.
                                Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();
                                DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent?.Invoke(false);
                                DeviceManager_BLEIS1001_IS1001Reader_GetSettingsAsync();
                            }
                            else {
                                // If the link dropped during programming, the disconnection path
                                // runs instead of a settings reload.
                                DeviceManager_BLEIS1001_DoUponDisconnection();
                            }
                        }
                        // Reached after any programming attempt, whatever its result, so the
                        // picker is not reopened once the programming form has been shown.
                        break;
                    }
                    else {
                        // A missing path or a file that failed to load keeps the loop running
                        // after this message, so the picker opens again.
                        MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show("Error updating firmware:\r\n" + ex.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //************************************************************************

        void DeviceManager_BLERM310_InitializeGUI(System.Windows.Forms.Panel APanel) {
            // Moves every panel found on the BLERM310 tab pages into the accordion. Only the two
            // named panels are filled with parameter controls. Each panel gets a header checkbox,
            // and its Tag holds the panel name so the checked-changed handler can tell the panels
            // apart.
            try {
                //
                // Add the tabbed control that contains the device control settings to the accordian
                APanel.Controls.Add(DeviceControlAccordion_BLERM310);
                //
                // Iterate through the tab pages
                foreach (System.Windows.Forms.TabPage aTab in tabControlDeviceControlBLERM310.TabPages) {
                    //
                    // Only add the panel control to the accordion
                    foreach (System.Windows.Forms.Control aControl in aTab.Controls) {
                        //
                        // If it is a panel add it to the accordion
                        if (aControl is System.Windows.Forms.Panel) {
                            // Panels are matched by Name rather than by reference, which is what
                            // ties each panel to its settings list.
                            System.Windows.Forms.Panel aPanel = aControl as System.Windows.Forms.Panel;
                            //
                            // Suspend layout to ensure only one rendering of the parameters
                            aPanel.SuspendLayout();
                            //
                            // Add the different settings parameters reversed,
                            // since the panel controls will be added from the bottom up
                            if (aPanel.Name.Equals(panelDeviceControlBLERM310BLELogger.Name)) {
                                //
                                // Iterate through and add
                                aPanel.Controls.AddRange(DeviceManager_BLERM310_BLELogger_InitializeSettings().Reverse().ToArray());
                            }
                            else if (aPanel.Name.Equals(panelDeviceControlBLERM310RM310Reader.Name)) {
                                //
                                // Iterate through and add
                                aPanel.Controls.AddRange(DeviceManager_BLERM310_RM310Reader_InitializeSettings().Reverse().ToArray());
                            }
                            //
                            // Add the panel control to the accordion panel list and attach event handler
                            System.Windows.Forms.CheckBox newAccordionCheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_BLERM310, aPanel, aTab.Text);
                            // Keeping every header checkbox in this list lets the connection,
                            // disconnection, tab-change and channel-closed paths collapse all
                            // panels with one loop.
                            DeviceControlAccordionControls_BLERM310.Add(newAccordionCheckBox);
                            newAccordionCheckBox.Tag = aPanel.Name;
                            newAccordionCheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;
                            //
                            // Resume layout after adding the accordion parameters
                            aPanel.ResumeLayout();
                        }
                    }
                }
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Acts only when a header checkbox becomes checked. Collapsing a panel sends nothing to
        /// the device. Which panel was expanded decides whether the pass-through channel to the
        /// RM310 is closed or opened before settings are read.
        /// </summary>
        void DeviceManager_BLERM310_AccordionCheckBoxCheckedChanged(object sender, EventArgs e) {
            try {
                if (sender is System.Windows.Forms.CheckBox) {
                    System.Windows.Forms.CheckBox ACheckBox = sender as System.Windows.Forms.CheckBox;
                    if (ACheckBox != null && ACheckBox.Tag is string) {
                        string ACheckBoxTag = ACheckBox.Tag as string;
                        if (ACheckBoxTag != null) {
                            //
                            // Check which panel the accordion is referring to
                            if (ACheckBoxTag.Equals(panelDeviceControlBLERM310BLELogger.Name)) {
                                //
                                if (ACheckBox.Checked) {
                                    //
                                    // If the direct connection to the RM310 was open, close the connection
                                    if (Settings_BLERM310_DirectConnectionOpened) {
                                        // The logger's own settings can only be read with the
                                        // pass-through channel closed, so the channel is shut
                                        // first and the GUI is pumped while it closes.
                                        DeviceManager_BLERM310_BLELogger_CloseDirectConnection(true);
                                    }
                                    //
                                    // Request the settings from the device if not all valid
                                    if (!Settings_BLELogger.AllValid) {
                                        // Settings are read again only when the last read left
                                        // some value invalid, so expanding the panel again after a
                                        // full read sends nothing.
                                        DeviceManager_BLERM310_BLELogger_GetSettingsAsync();
                                    }
                                }
                            }
                            else if (ACheckBoxTag.Equals(panelDeviceControlBLERM310RM310Reader.Name)) {
                                //
                                if (ACheckBox.Checked) {
                                    //
                                    // If the direct connection to the RM310 was not open, open the connection
                                    if (!Settings_BLERM310_DirectConnectionOpened) {
                                        // Opening the channel before the read means the RM310
                                        // query goes through the logger to the reader, not to the
                                        // logger itself.
                                        DeviceManager_BLERM310_BLELogger_OpenDirectConnection(true);
                                    }
                                    //
                                    // Request the settings from the device if not all valid
                                    if (!Settings_BLERM310_RM310Reader.AllValid) {
                                        DeviceManager_BLERM310_RM310Reader_GetSettingsAsync();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch {
            }
        }

        void DeviceManager_BLERM310_SystemTimerTick() {
        }

        /// <summary>
        /// Resets state for a newly connected logger. The pass-through channel is closed without
        /// pumping the GUI, both settings objects and their controls are blanked without warnings,
        /// and then only the logger settings are read. The RM310 settings wait until its panel is
        /// expanded.
        /// </summary>
        void DeviceManager_BLERM310_DoUponConnection() {
            DeviceManager_BLERM310_BLELogger_CloseDirectConnection(false);
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            DeviceManager_BLERM310_BLE_UpdateParamsEvent?.Invoke(false);
            Settings_BLERM310_RM310Reader = new SettingsManager_RM310.tSettings();
            DeviceManager_BLERM310_RM310_UpdateParamsEvent?.Invoke(false);
            DeviceManager_BLERM310_BLELogger_GetSettingsAsync();
        }

        /// <summary>
        /// Closes the channel with GUI pumping, collapses every panel and blanks both settings
        /// sets. The closing bytes are sent only if IsConnected is still true.
        /// </summary>
        void DeviceManager_BLERM310_DoUponDisconnection() {
            DeviceManager_BLERM310_BLELogger_CloseDirectConnection(true);
            foreach (System.Windows.Forms.CheckBox ACheckBox in DeviceControlAccordionControls_BLERM310) {
                if (ACheckBox != null) {
                    ACheckBox.Checked = false;
                }
            }
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            DeviceManager_BLERM310_BLE_UpdateParamsEvent?.Invoke(false);
            Settings_BLERM310_RM310Reader = new SettingsManager_RM310.tSettings();
            DeviceManager_BLERM310_RM310_UpdateParamsEvent?.Invoke(false);
        }

        /// <summary>
        /// Collapses every panel so that entering the tab never starts a settings read or opens the
        /// pass-through channel by itself.
        /// </summary>
        void DeviceManager_BLERM310_DoUponEnteringDMTab() {
            foreach (System.Windows.Forms.CheckBox ACheckBox in DeviceControlAccordionControls_BLERM310) {
                if (ACheckBox != null) {
                    ACheckBox.Checked = false;
                }
            }
        }

        /// <summary>
        /// The channel is closed before the panels collapse, so the logger is back in command mode
        /// when the tab is left.
        /// </summary>
        void DeviceManager_BLERM310_DoUponLeavingDMTab() {
            DeviceManager_BLERM310_BLELogger_CloseDirectConnection(false);
            foreach (System.Windows.Forms.CheckBox ACheckBox in DeviceControlAccordionControls_BLERM310) {
                if (ACheckBox != null) {
                    ACheckBox.Checked = false;
                }
            }
        }

        /// <summary>
        /// Watches incoming text for the logger's notice that the pass-through channel closed, and
        /// passes every string on to subscribers either way. The notice is acted on only while the
        /// channel is marked open.
        /// </summary>
        void DeviceManager_BLERM310_ProcessReceived(string AString) {
            if (Settings_BLERM310_DirectConnectionOpened && AString.Contains("Direct Communication Channel To Reader Closed")) {
                //
                // Close all Accordion items
                foreach (System.Windows.Forms.CheckBox ACheckBox in DeviceControlAccordionControls_BLERM310) {
                    if (ACheckBox != null) {
                        ACheckBox.Checked = false;
                    }
                }
                //
                F_EnableVelnoriaLowLevelProtocol = true;
                Settings_BLERM310_DirectConnectionOpened = false;
            }
            //
            DeviceManager_BLERM310_DataReceivedEvent?.Invoke(AString);
        }

        /// <summary>
        /// Forwards raw bytes unchanged. Only the BLE settings read subscribes a handler to this
        /// event, and only while its progress form is shown.
        /// </summary>
        void DeviceManager_BLERM310_ProcessLowLevelReceived(byte[] ABuffer) {
            DeviceManager_BLERM310_LowLevelDataReceivedEvent?.Invoke(ABuffer);
        }

        /// <summary>
        /// Blanks both settings sets, then reads only the side the link currently reaches: the
        /// RM310 while the pass-through channel is open, otherwise the logger.
        /// </summary>
        void DeviceManager_BLERM310_RefreshSettings() {
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            Settings_BLERM310_RM310Reader = new SettingsManager_RM310.tSettings();
            //
            if (Settings_BLERM310_DirectConnectionOpened) {
                DeviceManager_BLERM310_RM310Reader_GetSettingsAsync();
            }
            else {
                DeviceManager_BLERM310_BLELogger_GetSettingsAsync();
            }
        }

        /// <summary>
        /// Builds the logger panel's controls in display order. LineIndex++ gives them rows 0 to 6.
        /// Each parameter control sends the command built by its settings parameter as soon as the
        /// user changes the value.
        /// </summary>
        System.Windows.Forms.Control[] DeviceManager_BLERM310_BLELogger_InitializeSettings() {
            int LineIndex = 0;
            // Create one listing for the device settings
            SettingsManager_Layouts.SingleButtonCommand ReaderClockButton = new SettingsManager_Layouts.SingleButtonCommand(LineIndex++, "Set BLE Data Logger Date/Time From Computer Clock", () => DeviceManager_BLERM310_BLELogger_SetDateTimeAsync());
            SettingsManager_Layouts.ComboBoxParameter TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter(LineIndex++, Settings_BLELogger.TagDisplayFormat, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter TagOutputFormatParam = new SettingsManager_Layouts.ComboBoxParameter(LineIndex++, Settings_BLELogger.TagOutputFormat, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter TagsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(LineIndex++, Settings_BLELogger.TagsToLocalPort, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(LineIndex++, Settings_BLELogger.UniqueMode, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(LineIndex++, Settings_BLELogger.UniqueDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Create one listing for the firmware updates
            SettingsManager_Layouts.SingleButtonParameter FirmwareUpdateCheckboxParam = new SettingsManager_Layouts.SingleButtonParameter(LineIndex++, "Firmware Update:", "Update", (string AButtonText) => DeviceManager_BLERM310_StartReaderUpdate(null));
            //
            DeviceManager_BLERM310_BLE_UpdateParamsEvent += (bool F_ShowWarnings) => {
                TagDisplayFormatParam.UpdateValue(Settings_BLELogger.TagDisplayFormat, F_ShowWarnings);
                TagOutputFormatParam.UpdateValue(Settings_BLELogger.TagOutputFormat, F_ShowWarnings);
                TagsToLocalPortParam.UpdateValue(Settings_BLELogger.TagsToLocalPort, F_ShowWarnings);
                UniqueModeParam.UpdateValue(Settings_BLELogger.UniqueMode, F_ShowWarnings);
                UniqueDelayParam.UpdateValue(Settings_BLELogger.UniqueDelay, F_ShowWarnings);
            };
            //
            return new System.Windows.Forms.Control[] {
                ReaderClockButton,
                TagDisplayFormatParam,
                TagOutputFormatParam,
                TagsToLocalPortParam,
                UniqueModeParam,
                UniqueDelayParam,
                FirmwareUpdateCheckboxParam
            };
        }

        /// <summary>
        /// Shows a modal progress form while a background task polls the logger for its settings.
        /// The task's results replace Settings_BLELogger and refresh the controls, and can then
        /// raise dialogs about read errors, reader type and clock drift.
        /// </summary>
        void DeviceManager_BLERM310_BLELogger_GetSettingsAsync() {
            //
            CancellationTokenSource cts = new CancellationTokenSource();
            //
            AProcessForm = new FProcess("BLE Data Logger Settings") {
                Message = "Reading present BLE Data Logger settings...",
                OnCancel = () => {
                    // Cancel only signals the token. The form stays until the task's completion
                    // callback closes it.
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    //
                    return false;
                }
            };
            //
            // Start settings polling task:
            tCombinedDataReceivedEvent SettingsPollingTask = SettingsManager_BLE.StartReadingSettingsAsync(
                cts.Token,
                (byte AByte) => DoThreadSendByte(AByte),
                (string AString) => DoThreadSendString(AString),
                (bool IsActive) => {
                    // The callbacks run on the polling task's thread, so every form and control
                    // access is marshalled to the UI thread with Invoke. AProcessForm is a shared
                    // field, which is why each callback checks it for null.
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.AnimationVisible(IsActive);
                        }
                    });
                },
                (SettingsManager_BLE.tSettings ASettings) => {
                    // Show the read settings:
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.Close();
                        }
                    });
                    this.Invoke((MethodInvoker)delegate () {
                        Settings_BLELogger = ASettings;
                        DeviceManager_BLERM310_BLE_UpdateParamsEvent?.Invoke(true);
                        if (!ASettings.AllValid) {
                            MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "BLE Data Logger Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // A reported attached-reader value other than 1 triggers the mismatch
                        // message. Entry 7 of ReaderTypeStr is the name shown as the selected
                        // reader.
                        if (ASettings.AttachedReader.ParamValue != 1) {
                            MessageBox.Show("Reader type mismatch detected:\r\n\r\n  Selected reader: " + tReader.ReaderTypeStr[7] + "\r\n  BLE Logger reported attached reader: " + ASettings.AttachedReader.ParamValueStr, "BLE Data Logger Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // The clock check is skipped when the newer-firmware check returns true,
                        // or when the logger gave no date. DateTime.MinValue marks that no date
                        // was read.
                        if (!DeviceManager_BLERM310_BLELogger_CheckNewerFirmware() && (ASettings.LoggerInformation.PresentDateTime != DateTime.MinValue)) {
                            // Accepts a logger clock within one minute either side of the PC
                            // clock. With the PC at 10:00:00, a logger time of 10:01:30 exceeds
                            // 10:01:00 and prompts, and 09:58:30 plus one minute is before
                            // 10:00:00 and prompts too. A logger time of 09:59:30 passes.
                            if ((DateTime.Now.AddMinutes(1) < ASettings.LoggerInformation.PresentDateTime) || (DateTime.Now > ASettings.LoggerInformation.PresentDateTime.AddMinutes(1))) {
                                if (MessageBox.Show("Present BLE Data Logger date/time appears to be incorrect.\r\nDo you want to set BLE Data Logger RTC date/time from computer clock?", "BLE Data Logger Date/Time Incorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                                    DeviceManager_BLERM310_BLELogger_SetDateTimeAsync();
                                }
                            }
                        }
                    });
                }
            );
            //
            DeviceManager_BLERM310_DataReceivedEvent += SettingsPollingTask.DataReceivedEvent;
            // Both text and raw bytes go to the polling task, since the logger settings read
            // consumes both. The RM310 read and the clock sync subscribe only to text.
            DeviceManager_BLERM310_LowLevelDataReceivedEvent += SettingsPollingTask.LowLevelDataReceivedEvent;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLERM310_DataReceivedEvent -= SettingsPollingTask.DataReceivedEvent;
            // The handlers are removed right after the blocking ShowDialog returns, so the task
            // gets device data only while its progress form is open.
            DeviceManager_BLERM310_LowLevelDataReceivedEvent -= SettingsPollingTask.LowLevelDataReceivedEvent;
        }

        /// <summary>
        /// Sends the PC's current time, captured once when the call starts, through a background
        /// task under a modal progress form. The task reports success or failure in one final
        /// message box.
        /// </summary>
        void DeviceManager_BLERM310_BLELogger_SetDateTimeAsync() {
            //
            CancellationTokenSource cts = new CancellationTokenSource();
            //
            AProcessForm = new FProcess("BLE Data Logger Date/Time") {
                Message = "Syncronizing BLE Data Logger date/time...",
                OnCancel = () => {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    //
                    return false;
                }
            };
            //
            // Start settings update task:
            DeviceManager_DataReceivedEventHandler SettingsPollingTask = SettingsManager_BLE.StartSettingDateTimeAsync(
                cts.Token,
                DateTime.Now,
                (string AString) => DoThreadSendString(AString),
                (bool IsActive) => {
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.AnimationVisible(IsActive);
                        }
                    });
                },
                (bool IsSuccess, string MessageStr) => {
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.Close();
                        }
                    });
                    this.Invoke((MethodInvoker)delegate () {
                        MessageBox.Show(MessageStr, "BLE Data Logger Date/Time", MessageBoxButtons.OK, (IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error));
                    });
                }
            );
            //
            DeviceManager_BLERM310_DataReceivedEvent += SettingsPollingTask;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLERM310_DataReceivedEvent -= SettingsPollingTask;
        }

        /// <summary>
        /// Does nothing while disconnected, so the open flag can only become true on a live link.
        /// The order matters: the command is sent, the GUI is optionally pumped, and only then are
        /// low-level framing turned off and the channel marked open.
        /// </summary>
        void DeviceManager_BLERM310_BLELogger_OpenDirectConnection(bool F_WaitForGUI) {
            if (IsConnected) {
                // Beginning with \r assure that an active "confirm request" is closed.
                DoSendString("\rcdc\r");
                if (F_WaitForGUI) {
                    // With i running from 0 to 4 this loop makes five passes, about 250 ms of
                    // sleeping in total, and pumps window messages between sleeps so the form
                    // stays responsive while the logger switches.
                    for (int i = 0; i <= 4; i++) {
                        Thread.Sleep(50);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                // This is safe as long as only the BLE logger and the rm310 can emit low level data
                F_EnableVelnoriaLowLevelProtocol = false;
                Settings_BLERM310_DirectConnectionOpened = true;
            }
        }

        void DeviceManager_BLERM310_BLELogger_CloseDirectConnection(bool F_WaitForGUI) {
            if (IsConnected) {
                // The open flag is cleared before the closing bytes are sent. A closed-channel
                // notice arriving afterwards is therefore passed on without collapsing the panels
                // again.
                Settings_BLERM310_DirectConnectionOpened = false;
                F_EnableVelnoriaLowLevelProtocol = true;
                // The cdc must be terminated by <CR><QUIT><CR>, otherwise some data may be lost.
                DoSendByte(13);
                // Close the connection channel.
                DoSendQUIT();
                // Pump a few CR<CR> to restore the BLE logger in its command mode.
                DoSendByte(13);
                if (F_WaitForGUI) {
                    for (int i = 0; i <= 4; i++) {
                        Thread.Sleep(50);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the RM310 panel's controls, with rows 0 to 3. Their commands go out through
        /// DoSendString, so they reach the reader only while the pass-through channel is open,
        /// which the panel's expand handler ensures.
        /// </summary>
        System.Windows.Forms.Control[] DeviceManager_BLERM310_RM310Reader_InitializeSettings() {
            int LineIndex = 0;
            // Create one listing for the device settings
            SettingsManager_Layouts.NumericParameter ReaderIDParam = new SettingsManager_Layouts.NumericParameter(LineIndex++, Settings_BLERM310_RM310Reader.ReaderID, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(LineIndex++, Settings_BLERM310_RM310Reader.UniqueMode, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(LineIndex++, Settings_BLERM310_RM310Reader.UniqueDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Create one listing for the manual command
            SettingsManager_Layouts.SingleButtonParameter ManualEraseMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(LineIndex++, "Erase Memory Buffer:", "Erase", (string AButtonText) => DoSendString("C\r"));
            //
            // Define parameter update event
            DeviceManager_BLERM310_RM310_UpdateParamsEvent += (bool F_ShowWarnings) => {
                ReaderIDParam.UpdateValue(Settings_BLERM310_RM310Reader.ReaderID, F_ShowWarnings);
                UniqueModeParam.UpdateValue(Settings_BLERM310_RM310Reader.UniqueMode, F_ShowWarnings);
                UniqueDelayParam.UpdateValue(Settings_BLERM310_RM310Reader.UniqueDelay, F_ShowWarnings);
            };
            //
            return new System.Windows.Forms.Control[] {
                ReaderIDParam,
                UniqueModeParam,
                UniqueDelayParam,
                ManualEraseMemoryParam
            };
        }

        /// <summary>
        /// Call this to get settings from connected device
        /// </summary>
        void DeviceManager_BLERM310_RM310Reader_GetSettingsAsync() {
            //
            CancellationTokenSource cts = new CancellationTokenSource();
            //
            AProcessForm = new FProcess("RM310 Settings") {
                Message = "Reading present RM310 settings...",
                OnCancel = () => {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    //
                    return false;
                }
            };
            //
            // Start settings polling task:
            DeviceManager_DataReceivedEventHandler SettingsPollingTask = SettingsManager_RM310.StartReadingSettingsAsync(
                cts.Token,
                (byte AByte) => DoThreadSendByte(AByte),
                (string AString) => DoThreadSendString(AString),
                (bool IsActive) => {
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.AnimationVisible(IsActive);
                        }
                    });
                },
                (SettingsManager_RM310.tSettings ASettings) => {
                    // Show the read settings:
                    this.Invoke((MethodInvoker)delegate () {
                        if (AProcessForm != null) {
                            AProcessForm.Close();
                        }
                    });
                    // Stores the read settings and refreshes the controls with warnings enabled.
                    // Invalid values still replace the stored settings, and the message box
                    // follows so the user knows they may be wrong.
                    this.Invoke((MethodInvoker)delegate () {
                        Settings_BLERM310_RM310Reader = ASettings;
                        DeviceManager_BLERM310_RM310_UpdateParamsEvent?.Invoke(true);
                        if (!ASettings.AllValid) {
                            MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "RM310 Reader Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    });
                }
            );
            //
            DeviceManager_BLERM310_DataReceivedEvent += SettingsPollingTask;
            //
            AProcessForm.ShowDialog();
            //
            DeviceManager_BLERM310_DataReceivedEvent -= SettingsPollingTask;
        }

        /// <summary>
        /// Returns the auto-update files whose AppCode matches the logger's reported AppCode. The
        /// list is empty when no logger settings or update list exist, when the logger reported
        /// AppCode 0, or when any exception is thrown.
        /// </summary>
        List<TS19> DeviceManager_BLERM310_GetCompatibleUpdates() {
            try {
                List<TS19> FoundFirmwareList = new List<TS19>();
                if (Settings_BLELogger != null && DeviceManager_FirmwareAutoUpdates != null) {
                    foreach (Velnoria_FirmwareAutoUpdateFile AutoUpdateFile in DeviceManager_FirmwareAutoUpdates.Logger_IS1001_BLE) {
                        TS19 FirmwareFileContent = new TS19();
                        // A file is kept only if it parses, meaning LoadFromFile returns a
                        // zero-length message. Its AppCode must also equal the non-zero AppCode
                        // the logger reported.
                        if (FirmwareFileContent.LoadFromFile(AutoUpdateFile.LocalFilePath).Length == 0 && Settings_BLELogger.LoggerInformation.AppCode != 0 && FirmwareFileContent.Application.AppCode == Settings_BLELogger.LoggerInformation.AppCode) {
                            FoundFirmwareList.Add(FirmwareFileContent);
                        }
                    }
                }
                return FoundFirmwareList;
            }
            catch { }
            // Reached only through the catch, so a failure partway through the scan returns an
            // empty list instead of the files already matched.
            return new List<TS19>();
        }

        //***********************************************************
    }
}
