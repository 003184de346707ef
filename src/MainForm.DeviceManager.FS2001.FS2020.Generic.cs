/*
 * Runs firmware updates for the BLE data logger and sets up the device-manager sections for the
 * FS2001, FS2020, Generic and GPR Plus device types. The BLE update check compares the logger's
 * app code and joined version with the compatible update files. If the user accepts, the update
 * flow runs: a file-chooser dialog loops until the user cancels or a valid file is programmed
 * through FormAppProg. The FS2001, FS2020 and Generic hooks only place a panel. GPR Plus moves its
 * tab-page panels into accordion sections and fills them with setting controls whose handlers send
 * commands through DoSendString. DeviceManager_GPRPlus_UpdateParamsEvent keeps those controls in
 * step with Settings_GPRPlus, which is replaced on connection, disconnection and refresh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using static CylaVan.SettingsManager_Layouts;
using File = System.IO.File;

namespace CylaVan
{
    public partial class MainForm
    {
        /// <summary>
        /// Returns true only when a newer compatible firmware was found, the user chose Yes, and
        /// the update flow was started. It also sets LoggerInformation.FirmwareUpToDate. Any
        /// exception is swallowed and gives false.
        /// </summary>
        private bool DeviceManager_BLERM310_BLELogger_CheckNewerFirmware()
        {
            try
            {
                // Without a nonzero app code and a known firmware version, the logger cannot be
                // compared with the update files, so no suggestion is made.
                if (Settings_BLELogger == null ||
                    Settings_BLELogger.LoggerInformation.AppCode == 0 ||
                    !Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable) return false;

                var AllFirmwareList = DeviceManager_BLERM310_GetCompatibleUpdates();
                // No update files at all means nothing can be suggested, and FirmwareUpToDate is
                // left unchanged.
                if (AllFirmwareList.Count <= 0) return false;

                // Keeps files for the same app code that are strictly newer. Example: logger at
                // joined version 10, with files for its app code at 8, 10, 11 and 12, keeps 11 and
                // 12. A file at version 10 is not treated as an update.
                var CompatibleFirmwareList = AllFirmwareList
                    .Where(x => x.Application.AppCode ==
                                Settings_BLELogger.LoggerInformation.AppCode)
                    .Where(x => x.Application.JoinedVersion >
                                Settings_BLELogger.LoggerInformation.JoinedVersion)
                    .ToList();

                if (CompatibleFirmwareList.Count <= 0)
                {
                    // An empty filtered list means the logger already has the newest available
                    // version, so it is marked up to date.
                    Settings_BLELogger.LoggerInformation.FirmwareUpToDate = true;
                    return false;
                }

                Settings_BLELogger.LoggerInformation.FirmwareUpToDate = false;

                // Picks the highest joined version. If several files share it, FirstOrDefault
                // takes the earliest one in list order. Continuing the example, 12 is suggested.
                var maxJoinedVersion = CompatibleFirmwareList.Max(x =>
                    x.Application.JoinedVersion);

                var suggested = CompatibleFirmwareList
                    .FirstOrDefault(x =>
                        x.Application.JoinedVersion == maxJoinedVersion);

                // Yes is the default button. Choosing No falls through to the final return false,
                // even though FirmwareUpToDate is already false.
                if (MessageBox.Show(
                        "Newer BLE Data Logger firmware version is available:\r\n   " +
                        suggested.Application.VersionStr +
                        "\r\n\r\nDo you want to update firmware now?",
                        "Firmware Update",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    // True only means the update flow began. The user may still cancel inside it.
                    DeviceManager_BLERM310_StartReaderUpdate(suggested);
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// SuggestedLocalFirmwareUpdate may be null, in which case the first compatible file is
        /// preselected. The method returns early if the user declines either warning about the
        /// connected logger, and any exception is shown in a message box.
        /// </summary>
        private void DeviceManager_BLERM310_StartReaderUpdate(
            TS19 SuggestedLocalFirmwareUpdate)
        {
            try
            {
                // PS gets an entry only when logger info is readable and the app code matches the
                // single case below. Otherwise the update dialog receives an empty
                // present-firmware list.
                var PS = new List<tPresentFirmwareListItem>();
                if (Settings_BLELogger != null &&
                    Settings_BLELogger.LoggerInformation.AppCode != 0 &&
                    Settings_BLELogger.LoggerInformation.FirmwareVersionAvailable)
                {
                    switch (Settings_BLELogger.LoggerInformation.AppCode)
                    {
                        case 6230:

                            // Describes the present firmware by decoding the version string from
                            // the app code and the three version numbers, along with the
                            // up-to-date flag set by the newer-firmware check.
                            PS.Add(new tPresentFirmwareListItem
                            {
                                Firmware = TS19.TApplication
                                    .DecodeVersionStr(Settings_BLELogger.LoggerInformation
                                            .AppCode,
                                        Settings_BLELogger.LoggerInformation
                                            .FirmwareVersionMajor,
                                        Settings_BLELogger.LoggerInformation
                                            .FirmwareVersionMinor,
                                        Settings_BLELogger.LoggerInformation
                                            .FirmwareVersionBuild),
                                UpToDate = Settings_BLELogger.LoggerInformation
                                    .FirmwareUpToDate
                            });

                            break;
                        default:
                            // For any other app code, No is the default button, and declining ends
                            // the update before any dialog opens.
                            if (MessageBox.Show(
                                    "Connected device type is different from the selected one in Device Manager.\r\nDo you want to continue and try to update logger firmware?",
                                    "Firmware Update",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Asterisk,
                                    MessageBoxDefaultButton.Button2) !=
                                DialogResult.Yes)

                                return;

                            break;
                    }
                }
                else
                {
                    // Reached when there are no settings, the app code is zero, or the version is
                    // unknown. Again No is the default, and declining aborts.
                    if (MessageBox.Show(
                            "Device Managed was unable to read information from currently connected BLE Data Logger.\r\nDo you want to continue and try to update logger firmware?",
                            "Firmware Update",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button2) !=
                        DialogResult.Yes)

                        return;
                }

                // The chooser is offered the paths of all compatible update files, not only the
                // newer ones.
                var CurrentFileList = DeviceManager_BLERM310_GetCompatibleUpdates()
                    .Select(x => x.Application.ApplicationPath).ToList();
                // Preselection order: the suggested file's path, then the first compatible path,
                // then an empty string when the list is empty.
                var CurrentFile = "";
                if (SuggestedLocalFirmwareUpdate != null)
                {
                    CurrentFile = SuggestedLocalFirmwareUpdate.Application
                        .ApplicationPath;
                }
                else
                {
                    if (CurrentFileList.Count > 0) CurrentFile = CurrentFileList[0];
                }

                var F = new FFirmwareUpdate(PS, CurrentFileList, CurrentFile,
                    ".s19 files (*.s19)|*.s19");

                // LoadFromFile's result is treated as success when it has length zero. The
                // description is the file's version string on success and null otherwise.
                F.FormatUpdateDescription +=
                    delegate(string AFileName)
                    {
                        var S = new TS19();
                        var ALoadResult = S.LoadFromFile(AFileName);
                        if (ALoadResult.Length == 0) return S.Application.VersionStr;
                        return null;
                    };

                // Hands the dialog the raw LoadFromFile result, so an empty string marks the file
                // as valid.
                F.ValidateFirmwareFile +=
                    delegate(string AFileName)
                    {
                        var S = new TS19();
                        return S.LoadFromFile(AFileName);
                    };

                // continue shows the chooser again after an invalid file or a declined warning.
                // Every break ends the whole update.
                while (true)
                {
                    var Result = F.ShowDialog();
                    if (Result == DialogResult.OK)
                    {
                        var S = new TS19();
                        // The selected file is loaded again here, separately from the dialog's
                        // validation, so S holds the parsed image that is passed to programming.
                        if (F.SelectedFilePath != null && F.SelectedFilePath.Length > 0 && S
                                .LoadFromFile(F.SelectedFilePath)
                                .Length == 0)
                        {
                            // The compatibility and downgrade warnings run only when logger info
                            // is known. Otherwise the file is programmed without either check.
                            if (Settings_BLELogger != null &&
                                Settings_BLELogger.LoggerInformation.AppCode != 0 &&
                                Settings_BLELogger.LoggerInformation
                                    .FirmwareVersionAvailable)
                            {
                                // A file for a different app code can still be programmed if the
                                // user confirms. No returns to the chooser.
                                if (S.Application.AppCode !=
                                    Settings_BLELogger.LoggerInformation.AppCode)
                                {
                                    if (MessageBox.Show(
                                            "Selected firmware is not compatible with the connected logger type.\r\nAre you sure you want to program this firmware?",
                                            "Firmware Update",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Asterisk,
                                            MessageBoxDefaultButton.Button2) !=
                                        DialogResult.Yes) continue;
                                }

                                // An older joined version asks for confirmation. An equal version
                                // passes silently.
                                if (S.Application.JoinedVersion <
                                    Settings_BLELogger.LoggerInformation.JoinedVersion)
                                {
                                    if (MessageBox.Show(
                                            "Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?",
                                            "Firmware Update",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Asterisk,
                                            MessageBoxDefaultButton.Button2) !=
                                        DialogResult.Yes) continue;
                                }
                            }

                            // The programming form uses the current port and speed strings, asks
                            // this form for connection state, and sends its data through
                            // _doSendArray.
                            var f = new FormAppProg();
                            f.S19 = S;
                            f.CommPortSettings.ComPort = CurrentCommunicationPortStr;
                            f.CommPortSettings.ComSpeed = CurrentCommunicationSpeedStr;
                            f.IsConnectedEvent += () => IsConnected;
                            f.DataSendEvent += delegate(byte[] AData, int ALen)
                            {
                                _doSendArray(AData, ALen);
                            };
                            // Received data is routed to the programming form only while its
                            // dialog is open. The handler is removed right after, so later data
                            // does not reach the closed form.
                            ApplicationProgrammingDataReceivedEvent +=
                                f.DataReceivedEvent;
                            var FR = f.ShowDialog(this);
                            ApplicationProgrammingDataReceivedEvent -=
                                f.DataReceivedEvent;

                            // A reconnect request from the programming form stops communication
                            // and ends the flow before the dialog result is examined.
                            if (f.F_ReconnectReq)
                            {
                                DoStop();
                                break;
                            }

                            if (FR != DialogResult.OK) break;

                            if (IsConnected)
                            {
                                // Waits until two seconds after the programming end time. For
                                // example, if programming ended at time T, the wait lasts until T
                                // plus 2 s.
                                DoWaitWithProcessForm("Firmware Update",
                                    "Waiting for BLE Data Logger to finish restarting ...",
                                    f.ProgrammingEndTime.AddSeconds(2));
                                // After the restart, settings are discarded and the controls are
                                // refreshed without warnings. Settings are then requested again,
                                // so values from the old firmware are not shown.
                                Settings_BLELogger = new SettingsManager_BLE.tSettings();
                                DeviceManager_BLERM310_BLE_UpdateParamsEvent?.Invoke(false);
                                DeviceManager_BLERM310_BLELogger_GetSettingsAsync();
                            }
                            else
                            {
                                DeviceManager_BLERM310_DoUponDisconnection();
                            }

                            break;
                        }

                        // Reached when the path is empty or the file fails to load. The chooser is
                        // then shown again.
                        MessageBox.Show(DeviceManager_InvalidFirmwareMessage,
                            "Firmware Update",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                        continue;
                    }

                    // Any chooser result other than OK ends the loop without programming.
                    break;
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(
                    "Error updating firmware:\r\n" + E.Message,
                    "Firmware Update",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only places the FS2001 panel in the given container. The other FS2001 hooks below have
        /// empty bodies.
        /// </summary>
        private void DeviceManager_FS2001_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(panelDeviceControlFS2001);
            }
            catch
            {
            }
        }

        private void DeviceManager_FS2001_AccordionCheckBoxCheckedChanged(object sender,
            EventArgs e)
        {
        }

        private void DeviceManager_FS2001_SystemTimerTick()
        {
        }

        private void DeviceManager_FS2001_DoUponConnection()
        {
        }

        private void DeviceManager_FS2001_DoUponDisconnection()
        {
        }

        private void DeviceManager_FS2001_DoUponEnteringDMTab()
        {
        }

        private void DeviceManager_FS2001_DoUponLeavingDMTab()
        {
        }

        private void DeviceManager_FS2001_ProcessReceived(string AString)
        {
        }

        private void DeviceManager_FS2001_RefreshSettings()
        {
        }

        /// <summary>
        /// Only places the FS2020 panel. The other FS2020 hooks below have empty bodies.
        /// </summary>
        private void DeviceManager_FS2020_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(panelDeviceControlFS2020);
            }
            catch
            {
            }
        }

        private void DeviceManager_FS2020_AccordionCheckBoxCheckedChanged(object sender,
            EventArgs e)
        {
        }

        private void DeviceManager_FS2020_SystemTimerTick()
        {
        }

        private void DeviceManager_FS2020_DoUponConnection()
        {
        }

        private void DeviceManager_FS2020_DoUponDisconnection()
        {
        }

        private void DeviceManager_FS2020_DoUponEnteringDMTab()
        {
        }

        private void DeviceManager_FS2020_DoUponLeavingDMTab()
        {
        }

        private void DeviceManager_FS2020_ProcessReceived(string AString)
        {
        }

        private void DeviceManager_FS2020_RefreshSettings()
        {
        }

        /// <summary>
        /// Only places the Generic panel. The other Generic hooks below have empty bodies.
        /// </summary>
        private void DeviceManager_Generic_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(panelDeviceControlGeneric);
            }
            catch
            {
            }
        }

        private void DeviceManager_Generic_AccordionCheckBoxCheckedChanged(object sender,
            EventArgs e)
        {
        }

        private void DeviceManager_Generic_SystemTimerTick()
        {
        }

        private void DeviceManager_Generic_DoUponConnection()
        {
        }

        private void DeviceManager_Generic_DoUponDisconnection()
        {
        }

        private void DeviceManager_Generic_DoUponEnteringDMTab()
        {
        }

        private void DeviceManager_Generic_DoUponLeavingDMTab()
        {
        }

        private void DeviceManager_Generic_ProcessReceived(string AString)
        {
        }

        private void DeviceManager_Generic_RefreshSettings()
        {
        }

        /// <summary>
        /// Adds the GPR Plus accordion, then turns each Panel found on the tab pages of
        /// tabControlDeviceControlGPRPlus into an accordion section titled with its tab's text.
        /// Panels are identified by name. Those named Reader, Comm, Memory and Reports receive
        /// their settings controls, and any other panel gets a section with no added controls.
        /// Exceptions are swallowed.
        /// </summary>
        private void DeviceManager_GPRPlus_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(DeviceControlAccordion_GPRPlus);
                foreach (TabPage TabPage in tabControlDeviceControlGPRPlus.TabPages)
                {
                    foreach (Control Control in TabPage.Controls)
                    {
                        if (Control is Panel)
                        {
                            var P = Control as Panel;
                            // Layout is suspended while controls are added in bulk, then resumed
                            // once the panel has its accordion section.
                            P.SuspendLayout();
                            // Each settings array is reversed before AddRange, so the panel's
                            // control collection holds the controls in the opposite order of the
                            // array.
                            if (P.Name.Equals(panelDeviceControlGPRPlusReader.Name))
                                P.Controls.AddRange(Enumerable.Reverse(
                                        DeviceManager_GPRPlusReader_InitializeSettings())
                                    .ToArray());
                            else if (P.Name.Equals(panelDeviceControlGPRPlusComm.Name))
                                P.Controls.AddRange(Enumerable.Reverse(
                                    DeviceManager_GPRPlusComm_InitializeSettings()).ToArray());
                            else if (P.Name.Equals(panelDeviceControlGPRPlusMemory.Name))
                                P.Controls.AddRange(Enumerable.Reverse(
                                        DeviceManager_GPRPlusMemory_InitializeSettings())
                                    .ToArray());
                            else if (P.Name.Equals(panelDeviceControlGPRPlusReports.Name))
                                P.Controls.AddRange(Enumerable.Reverse(
                                    DeviceManager_GPRPlusReports_InitializeSettings()).ToArray());

                            // The returned checkbox is tagged with the panel name.
                            // DeviceManager_GPRPlus_AccordionCheckBoxCheckedChanged reads that
                            // tag, and the disconnect and tab handlers below uncheck the
                            // checkboxes kept in this list.
                            var AccordionCheckBox =
                                DeviceManager_AddDeviceAccordionPanel(
                                    DeviceControlAccordion_GPRPlus,
                                    P, TabPage.Text);
                            DeviceControlAccordionControls_GPRPlus.Add(AccordionCheckBox);
                            AccordionCheckBox.Tag = P.Name;
                            AccordionCheckBox.CheckedChanged +=
                                DeviceManager_AccordionCheckBoxCheckedChanged;
                            P.ResumeLayout();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only checking the Reader, Comm or Memory section triggers a settings read, and only
        /// while Settings_GPRPlus is not AllValid. Unchecking, or checking the Reports section,
        /// does nothing.
        /// </summary>
        private void DeviceManager_GPRPlus_AccordionCheckBoxCheckedChanged(object sender,
            EventArgs e)
        {
            try
            {
                if (sender is CheckBox)
                {
                    var CB = sender as CheckBox;
                    if (CB != null && CB.Tag is string)
                    {
                        var TagStr = CB.Tag as string;
                        if (TagStr != null)
                        {
                            if (TagStr.Equals(panelDeviceControlGPRPlusReader.Name) ||
                                TagStr.Equals(panelDeviceControlGPRPlusComm.Name) ||
                                TagStr.Equals(panelDeviceControlGPRPlusMemory.Name))
                            {
                                if (CB.Checked && !Settings_GPRPlus.AllValid)
                                    DeviceManager_GPRPlusReader_GetSettingsAsync();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void DeviceManager_GPRPlus_SystemTimerTick()
        {
        }

        /// <summary>
        /// On connection, fresh settings replace the old ones and the controls are refreshed
        /// without warnings before the reader's settings are requested.
        /// </summary>
        private void DeviceManager_GPRPlus_DoUponConnection()
        {
            Settings_GPRPlus = new SettingsManager_GPRPlus.tSettings();
            DeviceManager_GPRPlus_UpdateParamsEvent?.Invoke(false);
            DeviceManager_GPRPlusReader_GetSettingsAsync();
        }

        /// <summary>
        /// Unchecks every section checkbox (null entries are skipped), discards settings, and
        /// refreshes the controls without warnings.
        /// </summary>
        private void DeviceManager_GPRPlus_DoUponDisconnection()
        {
            foreach (var DeviceControlCheckBox in DeviceControlAccordionControls_GPRPlus)
            {
                if (DeviceControlCheckBox != null) DeviceControlCheckBox.Checked = false;
            }

            Settings_GPRPlus = new SettingsManager_GPRPlus.tSettings();
            DeviceManager_GPRPlus_UpdateParamsEvent?.Invoke(false);
        }

        /// <summary>
        /// Entering the tab starts with all GPR Plus sections unchecked.
        /// </summary>
        private void DeviceManager_GPRPlus_DoUponEnteringDMTab()
        {
            foreach (var DeviceControlCheckBox in DeviceControlAccordionControls_GPRPlus)
            {
                if (DeviceControlCheckBox != null) DeviceControlCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Leaving the tab also unchecks all sections.
        /// </summary>
        private void DeviceManager_GPRPlus_DoUponLeavingDMTab()
        {
            foreach (var DeviceControlCheckBox in DeviceControlAccordionControls_GPRPlus)
            {
                if (DeviceControlCheckBox != null) DeviceControlCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Passes each received string to any subscribers. Nothing is parsed here.
        /// </summary>
        private void DeviceManager_GPRPlus_ProcessReceived(string AString)
        {
            DeviceManager_GPRPlus_DataReceivedEvent?.Invoke(AString);
        }

        /// <summary>
        /// Replaces the settings and requests them again. Unlike the connection hook, it does not
        /// raise the update event first.
        /// </summary>
        private void DeviceManager_GPRPlus_RefreshSettings()
        {
            Settings_GPRPlus = new SettingsManager_GPRPlus.tSettings();
            DeviceManager_GPRPlusReader_GetSettingsAsync();
        }

        /// <summary>
        /// Builds the Reader section controls. Each editable control sends the command its
        /// parameter builds for the new value. A handler added to
        /// DeviceManager_GPRPlus_UpdateParamsEvent later rebinds the controls to the current
        /// Settings_GPRPlus, because that object is replaced on connection, disconnection and
        /// refresh.
        /// </summary>
        private Control[] DeviceManager_GPRPlusReader_InitializeSettings()
        {
            // C++ gives the controls consecutive indexes in creation order. For example,
            // SingleButtonCommand gets 0, ReaderIDParam 1, and FactoryReset 10.
            var C = 0;
            var SingleButtonCommand = new
                SettingsManager_Layouts.SingleButtonCommand(C++,
                    "Set GPR Plus Reader Date/Time From Computer Clock",
                    delegate { DeviceManager_GPRPlusReader_SetDateTimeAsync(); });
            var ReaderIDParam = new NumericParameter(C++,
                Settings_GPRPlus.ReaderID,
                delegate(SettingsManager_BaseParam SettingsParam, decimal SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var UnitNameParam =
                new TextParameter(C++, "", Settings_GPRPlus.UnitName,
                    delegate(SettingsManager_BaseParam SettingsParam, string SetValue)
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    });

            var TagDisplayFormatParam = new ComboBoxParameter(C++,
                Settings_GPRPlus.TagDisplayFormat,
                delegate(SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var TemperatureFormatParam = new ComboBoxParameter(C++,
                Settings_GPRPlus.TemperatureFormat,
                delegate(SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var DateFormatParam = new ComboBoxParameter(C++,
                Settings_GPRPlus.DateFormat,
                delegate(SettingsManager_ChoiceParam SettingsParam, int SetValue)
                {
                    // Unlike the other handlers, this one also stores the chosen value in the
                    // current settings before sending, so the in-memory DateFormat holds it at
                    // once.
                    Settings_GPRPlus.DateFormat.ParamValue = SetValue;
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var ReaderBeeperParam = new ToggleSwitchParameter(C++,
                Settings_GPRPlus.ReaderBeeper,
                delegate(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var AutoShutdownTimeParam = new NumericParameter(C++,
                Settings_GPRPlus.AutoShutdownTime,
                delegate(SettingsManager_BaseParam SettingsParam, decimal SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            var BacklightTimeParam = new NumericParameter(C++,
                Settings_GPRPlus.BacklightTime,
                delegate(SettingsManager_BaseParam SettingsParam, decimal SetValue)
                {
                    DoSendString(SettingsParam.Command(SetValue));
                });

            // Passes null, so the update flow preselects the first compatible file.
            var FirmwareUpdateParam = new SettingsManager_Layouts.SingleButtonParameter(C++,
                "Firmware Update:",
                "Update",
                delegate(string AButtonText) { DeviceManager_GPRPlus_StartReaderUpdate(null); });

            var FactoryReset = new
                SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Reset To Factory Default Parameters:", "Reset",
                    delegate(string AButtonText)
                    {
                        DeviceManager_GPRPlusReader_ResetFactoryDefaults();
                    });

            // This handler stays subscribed. Each raise of the event refreshes these eight
            // editable controls from the current settings, and the flag decides whether
            // UpdateValue may show warnings.
            DeviceManager_GPRPlus_UpdateParamsEvent +=
                delegate(bool F_ShowWarnings)
                {
                    ReaderIDParam.UpdateValue(Settings_GPRPlus.ReaderID,
                        F_ShowWarnings);
                    UnitNameParam.UpdateValue(Settings_GPRPlus.UnitName,
                        F_ShowWarnings);
                    TagDisplayFormatParam.UpdateValue(Settings_GPRPlus.TagDisplayFormat,
                        F_ShowWarnings);
                    TemperatureFormatParam.UpdateValue(Settings_GPRPlus.TemperatureFormat,
                        F_ShowWarnings);
                    DateFormatParam.UpdateValue(Settings_GPRPlus.DateFormat,
                        F_ShowWarnings);
                    ReaderBeeperParam.UpdateValue(Settings_GPRPlus.ReaderBeeper,
                        F_ShowWarnings);
                    AutoShutdownTimeParam.UpdateValue(Settings_GPRPlus.AutoShutdownTime,
                        F_ShowWarnings);
                    BacklightTimeParam.UpdateValue(Settings_GPRPlus.BacklightTime,
                        F_ShowWarnings);
                };
            // The array follows creation order, which InitializeGUI reverses before adding it to
            // the panel.
            return new Control[]
            {
                SingleButtonCommand, ReaderIDParam, UnitNameParam, TagDisplayFormatParam,
                TemperatureFormatParam,
                DateFormatParam, ReaderBeeperParam,
                AutoShutdownTimeParam, BacklightTimeParam, FirmwareUpdateParam,
                FactoryReset
            };
        }

        /// <summary>
        /// Builds the four Comm section controls, indexed 0 to 3. Each sends its parameter's
        /// command on change and is refreshed through the update event.
        /// </summary>
        private Control[] DeviceManager_GPRPlusComm_InitializeSettings()
        {
            var C = 0;
            var BluetoothEnabledParam = new ToggleSwitchParameter(C++,
                Settings_GPRPlus.BluetoothEnabled,
                delegate(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });
            var BluetoothAuthenticationParam = new ToggleSwitchParameter(C++,
                Settings_GPRPlus.BluetoothAuthentication,
                delegate(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });
            var BluetoothModeParam = new ComboBoxParameter(C++,
                Settings_GPRPlus.BluetoothMode,
                delegate(SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command(SetValue)); });
            var BluetoothPinCodeParam =
                new TextParameter(C++, "", Settings_GPRPlus.BluetoothPinCode,
                    delegate(SettingsManager_BaseParam SettingsParam, string SetValue)
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    });

            DeviceManager_GPRPlus_UpdateParamsEvent +=
                delegate(bool F_ShowWarnings)
                {
                    BluetoothEnabledParam.UpdateValue(Settings_GPRPlus.BluetoothEnabled,
                        F_ShowWarnings);
                    BluetoothAuthenticationParam.UpdateValue(
                        Settings_GPRPlus.BluetoothAuthentication, F_ShowWarnings);
                    BluetoothModeParam.UpdateValue(Settings_GPRPlus.BluetoothMode,
                        F_ShowWarnings);
                    BluetoothPinCodeParam.UpdateValue(Settings_GPRPlus.BluetoothPinCode,
                        F_ShowWarnings);
                };

            return new Control[]
            {
                BluetoothEnabledParam, BluetoothAuthenticationParam, BluetoothModeParam,
                BluetoothPinCodeParam
            };
        }

        /// <summary>
        /// Builds the Memory section: a toggle bound to MemoryEnabled and two buttons that send
        /// fixed strings. Only the toggle is refreshed by the update event.
        /// </summary>
        private Control[] DeviceManager_GPRPlusMemory_InitializeSettings()
        {
            var C = 0;
            var MemoryEnabledParam = new ToggleSwitchParameter(C++,
                Settings_GPRPlus.MemoryEnabled,
                delegate(SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });
            // Sends its fixed string immediately, without confirmation.
            var DownloadAllParam =
                new SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Download Entire Memory",
                    "Start", delegate { DoSendString("fda\r"); });
            var EraseAllParam =
                new SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Erase Entire Memory",
                    "Start",
                    delegate(string Str)
                    {
                        // The erase string is sent only after Yes. No is the default button.
                        if (MessageBox.Show("Do you want to erase entire reader memory?",
                                "Erase Reader Memory", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) ==
                            DialogResult.Yes) DoSendString("fea\ry");
                    });

            DeviceManager_GPRPlus_UpdateParamsEvent +=
                delegate(bool F_ShowWarnings)
                {
                    MemoryEnabledParam.UpdateValue(Settings_GPRPlus.MemoryEnabled,
                        F_ShowWarnings);
                };

            return new Control[] {MemoryEnabledParam, DownloadAllParam, EraseAllParam};
        }

        /// <summary>
        /// Builds the Reports section: five buttons, each sending one fixed string. None is bound
        /// to a setting, so there is nothing to refresh.
        /// </summary>
        private Control[] DeviceManager_GPRPlusReports_InitializeSettings()
        {
            var C = 0;
            var ReportSettings =
                new SettingsManager_Layouts.SingleButtonParameter(C++, "Settings Report",
                    "Send",
                    delegate { DoSendString("sla\r"); });
            var ReportFWVersion = new
                SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Firmware Version Report",
                    "Send", delegate { DoSendString("rfv\r"); });
            var ReportHWVersion = new
                SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Hardware Version Report",
                    "Send", delegate { DoSendString("rhv\r"); });
            var ReportDateTime = new
                SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Reader Date/Time Report",
                    "Send", delegate { DoSendString("rdt\r"); });
            var ReportPower = new
                SettingsManager_Layouts.SingleButtonParameter(C++,
                    "Power Information Report",
                    "Send", delegate { DoSendString("pow\r"); });

            // The empty handler still subscribes, matching the other sections, but does nothing
            // when the event is raised.
            DeviceManager_GPRPlus_UpdateParamsEvent +=
                delegate(bool F_ShowWarnings)
                {
                };
            return new Control[]
                {ReportSettings, ReportFWVersion, ReportHWVersion, ReportDateTime, ReportPower};
        }
    }
}
