/*
 * Adds two groups of device-manager logic to the main form: a firmware update flow for the HPR
 * Lite reader and the settings panels for the HPR Plus reader. The HPR Lite flow checks the
 * connection and the stored reader information, lets the user pick a .hex file in a dialog that
 * validates each choice, and then runs a separate programmer dialog from a background task. The
 * HPR Plus part builds one parameter control per setting, and each control sends a command string
 * when the user edits it. Every control also subscribes to
 * DeviceManager_HPRPlus_UpdateParamsEvent, so raising that event repaints all panels from the
 * current Settings_HPRPlus object. Connection, disconnection and tab changes reset the shared
 * settings object, collapse the accordion sections or request fresh settings.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using static CylaVan.SettingsManager_Layouts;


namespace CylaVan
{
    public partial class MainForm : Form
    {
        #region DeviceManager - HPR Lite - Interface

        /// <summary>
        /// Runs the whole HPR Lite firmware update, from the precondition checks to starting the
        /// programmer; SuggestedLocalFirmwareUpdate may be null, and then the first compatible
        /// local update is preselected.
        /// </summary>
        private void DeviceManager_HPRLite_StartReaderUpdate(tFirmwareUpdate SuggestedLocalFirmwareUpdate)
        {
            try
            {
                // Programming needs the serial link, so a reader that is reachable any other way
                // is turned away before any dialog opens.
                if (!IsSerialConnected())
                {
                    MessageBox.Show("USB cable connection required to update firmware in HPR Lite reader.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // Settings_HPRLite holds the identity of the connected reader; without it there is
                // no part number to validate a file against.
                if (Settings_HPRLite == null)
                {
                    MessageBox.Show("Connected reader information not available.\r\nReconnect reader before updating firmware.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // An empty part number blocks the update outright, because every later validation
                // call passes this part number in.
                if (Settings_HPRLite.ReaderInformation.PartNumber.Length == 0)
                {
                    MessageBox.Show(DeviceManager_MissingPartNumberMessage + "\r\nFirmware programming is disabled to prevent reader mulfunction.", 
                        "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // An unknown firmware version is only a warning; No is the default button, so
                // pressing Enter cancels the update.
                if (!Settings_HPRLite.ReaderInformation.FirmwareVersionAvailable)
                {
                    if (MessageBox.Show(DeviceManager_MissingFirmvareVersionMessage + "\r\nDo you want to update firmware?", 
                        "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                        return;
                }


                // The dialog's "present firmware" list always holds one entry, which describes the
                // reader now connected.
                List<tPresentFirmwareListItem> PresentFirmwareList = new List<tPresentFirmwareListItem>();

                PresentFirmwareList.Add(new tPresentFirmwareListItem()
                {
                    Firmware = "HPR Lite, " + Settings_HPRLite.ReaderInformation.PartNumber + 
                    ", v." + Settings_HPRLite.ReaderInformation.VersionStr,
                    UpToDate = Settings_HPRLite.ReaderInformation.FirmwareUpToDate
                });

                // Only file paths are kept from the compatible updates, and they keep the order in
                // which DeviceManager_HPRLite_GetCompatibleUpdates returns them.
                List<string> LocalFirmwareUpdateList = DeviceManager_HPRLite_GetCompatibleUpdates().Select(x => x.UpdateFilePath).ToList();

                string defaultFirmwareFileName = "";

                // Choice of the preselected file: with no suggestion and two compatible paths, the
                // first path becomes the default; with neither, the default stays an empty string.
                if (SuggestedLocalFirmwareUpdate != null)
                    defaultFirmwareFileName = SuggestedLocalFirmwareUpdate.UpdateFilePath;
                else if (LocalFirmwareUpdateList.Count > 0)
                    defaultFirmwareFileName = LocalFirmwareUpdateList[0];


                // Standard file-dialog filter syntax: display text, a pipe, then the pattern,
                // which limits browsing to .hex files.
                string tFileFilter = @".hex files (*.hex)|*.hex";

                // The dialog is created once and can be shown several times by the loop below, so
                // its two callbacks are attached only once.
                FFirmwareUpdate FFirmwareUpdate = new FFirmwareUpdate(PresentFirmwareList, LocalFirmwareUpdateList, defaultFirmwareFileName, tFileFilter);
                // Builds the description line shown for a file; returning null signals that the
                // file did not validate, for example when its part number does not match the
                // reader.
                FFirmwareUpdate.FormatUpdateDescription += new FFirmwareUpdate.FormatUpdateDescriptionDelegate((string AFileName) =>
                {
                    String AUpgradeFileName = AFileName;
                    String PartNumber = Settings_HPRLite.ReaderInformation.PartNumber;

                    tFirmwareUpdate Update;

                    // Validation reports success as an empty error string, and it must also
                    // produce an update object, because the description reads that object's
                    // fields.
                    if (DeviceManager_HPRLite_ValidateFirmwareFile(AUpgradeFileName, PartNumber, out Update).Length == 0 && Update != null)
                    {
                        return "HPR Lite, " + Update.PCBAPartNumber + ", v." + Update.VersionStr + ", Released " + Update.ReleaseDate.ToShortDateString();
                    }

                    return null;
                });
                // Gives the dialog the validation error text for a file; an empty string means the
                // file is acceptable.
                FFirmwareUpdate.ValidateFirmwareFile += new FFirmwareUpdate.ValidateFirmwareFileDelegate((string AFileName) =>
                {
                    String AUpgradeFileName = AFileName;
                    String PartNumber = Settings_HPRLite.ReaderInformation.PartNumber;
                    tFirmwareUpdate dummy;

                    // The parsed update is discarded here; the selected file is validated again
                    // after the dialog closes so that the flow has its own update object.
                    return DeviceManager_HPRLite_ValidateFirmwareFile(AUpgradeFileName, PartNumber, out dummy);
                });

                // Reopens the dialog until a valid file is started or the user leaves with any
                // result other than OK.
                while (true)
                {
                    // Any result other than OK ends the loop at once, without the invalid-firmware
                    // message.
                    if (FFirmwareUpdate.ShowDialog() == DialogResult.OK)
                    {
                        // An OK with an empty or null path falls through to the invalid-firmware
                        // message and the dialog opens again.
                        if (FFirmwareUpdate.SelectedFilePath != null && FFirmwareUpdate.SelectedFilePath.Length > 0)
                        {
                            tFirmwareUpdate AFirmwareUpdate;
                            String PartNumber = Settings_HPRLite.ReaderInformation.PartNumber;

                            // The selected file is checked again on its own, so the flow does not
                            // depend on what the dialog did with its validation callback.
                            if (DeviceManager_HPRLite_ValidateFirmwareFile(FFirmwareUpdate.SelectedFilePath, PartNumber, out AFirmwareUpdate).Length == 0 && AFirmwareUpdate != null)
                            {
                                // Comparing JoinedVersion, a single comparable number, detects a
                                // downgrade; an equal version passes without any prompt.
                                if (AFirmwareUpdate.JoinedVersion < Settings_HPRLite.ReaderInformation.JoinedVersion)
                                {
                                    // Declining the downgrade uses continue, which reopens the
                                    // file dialog and skips the invalid-firmware message.
                                    if (MessageBox.Show("Selected firmware version is older than present version.\r\nAre you sure you want to program an older version?", "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                                        continue;
                                }
                                    

                                // The update object handed to the programmer carries the path that
                                // was chosen in the dialog.
                                AFirmwareUpdate.UpdateFilePath = FFirmwareUpdate.SelectedFilePath;

                                // The programming sequence runs on a task, so this method returns
                                // and its try/catch no longer covers what happens inside the task.
                                Task.Factory.StartNew(() =>
                                {
                                    Application.DoEvents();
                                    // DoStop runs on the UI thread through Invoke before the
                                    // programmer opens, which keeps the two steps in this order.
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        DoStop();
                                    });
                                    Application.DoEvents();

                                    DialogResult AResult = DialogResult.None;
                                    // Invoke blocks the task until the modal programmer dialog
                                    // closes, so AResult holds the dialog result when it is read
                                    // below.
                                    this.Invoke((MethodInvoker)delegate
                                    {
                                        HIDProgrammer.MainForm FHIDProgrammer = new HIDProgrammer.MainForm();
                                        FHIDProgrammer.FirmwareUpdate = AFirmwareUpdate;
                                        AResult = FHIDProgrammer.ShowDialog();
                                    });

                                    // Only OK and Cancel produce a message; any other dialog
                                    // result ends the task silently. Both messages ask the user to
                                    // reconnect the reader.
                                    if (AResult == DialogResult.OK)
                                    {
                                        this.Invoke((MethodInvoker)delegate
                                        {
                                            MessageBox.Show("HPR Lite firmware has been successfully updated.\r\nPlease reconnect the reader.", "Update Finished", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            System.Threading.Thread.Sleep(200);
                                        });
                                    }
                                    else
                                    if (AResult == DialogResult.Cancel)
                                    {
                                        this.Invoke((MethodInvoker)delegate
                                        {
                                            MessageBox.Show("HPR Lite reader firmware update cancelled.\r\nPlease reconnect the reader.", "Update Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        });
                                    }
                                    
                                });

                                // Once programming has started, the loop ends; the
                                // invalid-firmware message is reached only by a failed selection.
                                break;
                            }
                        }
                    }
                    else
                        break;

                    // Reached after an OK whose file was empty or failed validation; the loop then
                    // shows the dialog again.
                    MessageBox.Show(DeviceManager_InvalidFirmwareMessage, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

            }
            catch (Exception ex)
            {
                // Exceptions raised before the background task starts, including in the dialog,
                // appear as one message that includes the exception text.
                MessageBox.Show("Error updating firmware:\r\n" + ex.Message, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }


        #endregion




        #region DeviceManager - HPR Plus - Interface

        /// <summary>
        /// Places the HPR Plus accordion in APanel and moves each designer tab page into it as one
        /// section, filling that section's panel with generated setting controls.
        /// </summary>
        private void DeviceManager_HPRPlus_InitializeGUI(Panel APanel)
        {
            try
            {
                // The accordion control is added first; each section is then appended to it as its
                // panel is found.
                APanel.Controls.Add(DeviceControlAccordion_HPRPlus);


                // Tab pages are walked in designer order, and only direct Panel children of each
                // page become sections, so each page can give several sections.
                foreach (TabPage DeviceManagerSubTab in tabControlDeviceControlHPRPlus.TabPages)
                {
                    foreach (Control DeviceManagerControl in DeviceManagerSubTab.Controls)
                    {
                        // Panels whose names match none of the five known ones still get an
                        // accordion section, but no generated controls.
                        if (DeviceManagerControl is Panel)
                        {
                            Panel DeviceManagerPanel = DeviceManagerControl as Panel;
                            DeviceManagerPanel.SuspendLayout();

                            if (DeviceManagerPanel.Name.Equals(panelDeviceControlHPRPlusReader.Name))
                            {
                                // The builder returns its controls in row order, and the array is
                                // reversed before AddRange adds it to the panel.
                                DeviceManagerPanel.Controls.AddRange(DeviceManager_HPRPlusReader_InitializeSettings().Reverse().ToArray());
                            }
                            else
                            if (DeviceManagerPanel.Name.Equals(panelDeviceControlHPRPlusAntenna.Name))
                            {
                                DeviceManagerPanel.Controls.AddRange(DeviceManager_HPRPlusAntenna_InitializeSettings().Reverse().ToArray());
                            }
                            else
                            if (DeviceManagerPanel.Name.Equals(panelDeviceControlHPRPlusComm.Name))
                            {
                                DeviceManagerPanel.Controls.AddRange(DeviceManager_HPRPlusComm_InitializeSettings().Reverse().ToArray());
                            }
                            else
                            if (DeviceManagerPanel.Name.Equals(panelDeviceControlHPRPlusMemory.Name))
                            {
                                DeviceManagerPanel.Controls.AddRange(DeviceManager_HPRPlusMemory_InitializeSettings().Reverse().ToArray());
                            }
                            else
                            if (DeviceManagerPanel.Name.Equals(panelDeviceControlHPRPlusReports.Name))
                            {
                                DeviceManagerPanel.Controls.AddRange(DeviceManager_HPRPlusReports_InitializeSettings().Reverse().ToArray());
                            }


                            // The tab page's text becomes the section caption, and the returned
                            // checkbox opens and closes that section.
                            CheckBox tAccordionCheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_HPRPlus, DeviceManagerPanel, DeviceManagerSubTab.Text);
                            DeviceControlAccordionControls_HPRPlus.Add(tAccordionCheckBox);
                            // The panel name stored in Tag lets checkbox handlers tell which
                            // section changed without keeping another reference.
                            tAccordionCheckBox.Tag = DeviceManagerPanel.Name;
                            // Each call of this method adds another subscription and another
                            // checkbox to DeviceControlAccordionControls_HPRPlus, so it is meant
                            // to run once per panel.
                            tAccordionCheckBox.CheckedChanged += new EventHandler(DeviceManager_AccordionCheckBoxCheckedChanged);

                            DeviceManagerPanel.ResumeLayout();
                        }
                    }
                }

            } catch { }
        }

        /// <summary>
        /// When a known HPR Plus section is opened, requests settings from the reader unless the
        /// stored set is already complete; closing a section does nothing.
        /// </summary>
        private void DeviceManager_HPRPlus_AccordionCheckBoxCheckedChanged(Object sender, EventArgs e)
        {
            try
            {
                if (sender is CheckBox)
                {
                    CheckBox tCheckbox = sender as CheckBox;

                    if (tCheckbox != null)
                    {
                        // Only checkboxes whose Tag is a panel name, as set when the GUI is built,
                        // are handled; other senders are ignored.
                        if (tCheckbox.Tag is String && (tCheckbox.Tag as String) != null)
                        {
                            String AName = tCheckbox.Tag as String;

                            // A section whose panel is not one of these five never triggers a
                            // request.
                            if (AName.Equals(panelDeviceControlHPRPlusReader.Name) ||
                                AName.Equals(panelDeviceControlHPRPlusAntenna.Name) ||
                                AName.Equals(panelDeviceControlHPRPlusComm.Name) ||
                                AName.Equals(panelDeviceControlHPRPlusMemory.Name) ||
                                AName.Equals(panelDeviceControlHPRPlusReports.Name))
                            {
                                if (tCheckbox.Checked)
                                {
                                    // AllValid guards against repeated requests: once every
                                    // setting has been read, opening further sections sends
                                    // nothing.
                                    if (!Settings_HPRPlus.AllValid)
                                        DeviceManager_HPRPlus_GetSettingsAsync();
                                }
                            }
                        }
                    }
                }
            } catch { }
        }

        private void DeviceManager_HPRPlus_SystemTimerTick()
        {
            
        }

        /// <summary>
        /// Runs after a reader connects: clears stale values, shows them, then asks the reader for
        /// its settings.
        /// </summary>
        private void DeviceManager_HPRPlus_DoUponConnection()
        {
            // A fresh settings object replaces the old one, and the update handlers read the
            // Settings_HPRPlus field each time they run, so they pick up the new object.
            Settings_HPRPlus = new SettingsManager_HPRPlus.tSettings();
            // Passing false refreshes every control without warnings; the null-conditional call
            // skips this when no panel has subscribed yet.
            DeviceManager_HPRPlus_UpdateParamsEvent?.Invoke(false);

            // Requested after the controls are reset, so values from the previous connection are
            // never shown as current.
            DeviceManager_HPRPlus_GetSettingsAsync();
        }

        /// <summary>
        /// Collapses every section and then clears the settings, so the panels stop showing the
        /// disconnected reader's values.
        /// </summary>
        private void DeviceManager_HPRPlus_DoUponDisconnection()
        {
            // Unchecking raises CheckedChanged, but the section handler acts only on Checked, so
            // collapsing sends no request.
            foreach (CheckBox tCheckbox in DeviceControlAccordionControls_HPRPlus)
            {
                if (tCheckbox != null)
                    tCheckbox.Checked = false;
            }


            // Same reset as on connection, without the follow-up request, because no reader is
            // present.
            Settings_HPRPlus = new SettingsManager_HPRPlus.tSettings();
            DeviceManager_HPRPlus_UpdateParamsEvent?.Invoke(false);
        }

        /// <summary>
        /// Entering and leaving the device manager tab both collapse every section, so settings are
        /// fetched only when the user opens one again.
        /// </summary>
        private void DeviceManager_HPRPlus_DoUponEnteringDMTab()
        {
            foreach (CheckBox tCheckbox in DeviceControlAccordionControls_HPRPlus)
            {
                if (tCheckbox != null)
                    tCheckbox.Checked = false;
            }
        }

        private void DeviceManager_HPRPlus_DoUponLeavingDMTab()
        {
            foreach (CheckBox tCheckbox in DeviceControlAccordionControls_HPRPlus)
            {
                if (tCheckbox != null)
                    tCheckbox.Checked = false;
            }
        }

        /// <summary>
        /// Forwards a received line to any subscribers of DeviceManager_HPRPlus_DataReceivedEvent;
        /// with none, the line is dropped.
        /// </summary>
        private void DeviceManager_HPRPlus_ProcessReceived(String AString)
        {
            DeviceManager_HPRPlus_DataReceivedEvent?.Invoke(AString);
        }

        /// <summary>
        /// Discards the stored values and requests a full set again; unlike the connection path, it
        /// does not raise the update event itself.
        /// </summary>
        private void DeviceManager_HPRPlus_RefreshSettings()
        {
            Settings_HPRPlus = new SettingsManager_HPRPlus.tSettings();

            DeviceManager_HPRPlus_GetSettingsAsync();
        }
        
        #endregion

        #region DeviceManager_HPRPlus - Reader Tab

        /// <summary>
        /// Builds the Reader tab rows, each tied to one field of Settings_HPRPlus, and subscribes a
        /// handler that refreshes all of them.
        /// </summary>
        private Control[] DeviceManager_HPRPlusReader_InitializeSettings()
        {
            // y++ passes the current value and then increments it, so the rows get 0 through 12 in
            // declaration order, ReaderID first and PowerSaveInStandby last.
            int y = 0;

            // Each row's delegate sends the string built by SettingsParam.Command for the new
            // value; combo boxes cast their selected index to decimal before building it.
            NumericParameter ReaderIDParam
            = new NumericParameter(y++, Settings_HPRPlus.ReaderID, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) {DoSendString(SettingsParam.Command(SetValue)); });

            NumericParameter TimeZoneParam
            = new NumericParameter(y++, Settings_HPRPlus.TimeZone, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            NumericParameter BacklightBrightnessParam
            = new NumericParameter(y++, Settings_HPRPlus.BacklightBrightness, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            NumericParameter BeeperVolumeParam
            = new NumericParameter(y++, Settings_HPRPlus.BeeperVolume, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ComboBoxParameter TagDisplayFormatParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.TagDisplayFormat, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            ToggleSwitchParameter GeotagParam
            = new ToggleSwitchParameter(y++, Settings_HPRPlus.Geotag, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ComboBoxParameter DateFormatParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.DateFormat, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            ComboBoxParameter ReadIndicatorParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.ReadIndicator, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            ComboBoxParameter AlarmIndicatorParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.AlarmIndicator, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            NumericParameter AutoDimTimeParam
            = new NumericParameter(y++, Settings_HPRPlus.AutoDimTime, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            NumericParameter AutoSleepTimeParam
            = new NumericParameter(y++, Settings_HPRPlus.AutoSleepTime, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            NumericParameter AutoShutdownTimeParam
            = new NumericParameter(y++, Settings_HPRPlus.AutoShutdownTime, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ComboBoxParameter PowerSaveInStandbyParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.PowerSaveInStandby, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });



            // The handler reads Settings_HPRPlus when the event fires, not when this method runs,
            // so it follows the replacement done on connection and refresh.
            DeviceManager_HPRPlus_UpdateParamsEvent +=
                delegate (bool F_ShowWarnings)
                {
                    ReaderIDParam.UpdateValue(Settings_HPRPlus.ReaderID, F_ShowWarnings);
                    TimeZoneParam.UpdateValue(Settings_HPRPlus.TimeZone, F_ShowWarnings);
                    BacklightBrightnessParam.UpdateValue(Settings_HPRPlus.BacklightBrightness, F_ShowWarnings);
                    BeeperVolumeParam.UpdateValue(Settings_HPRPlus.BeeperVolume, F_ShowWarnings);
                    TagDisplayFormatParam.UpdateValue(Settings_HPRPlus.TagDisplayFormat, F_ShowWarnings);
                    GeotagParam.UpdateValue(Settings_HPRPlus.Geotag, F_ShowWarnings);
                    DateFormatParam.UpdateValue(Settings_HPRPlus.DateFormat, F_ShowWarnings);
                    ReadIndicatorParam.UpdateValue(Settings_HPRPlus.ReadIndicator, F_ShowWarnings);
                    AlarmIndicatorParam.UpdateValue(Settings_HPRPlus.AlarmIndicator, F_ShowWarnings);
                    AutoDimTimeParam.UpdateValue(Settings_HPRPlus.AutoDimTime, F_ShowWarnings);
                    AutoSleepTimeParam.UpdateValue(Settings_HPRPlus.AutoSleepTime, F_ShowWarnings);
                    AutoShutdownTimeParam.UpdateValue(Settings_HPRPlus.AutoShutdownTime, F_ShowWarnings);
                    PowerSaveInStandbyParam.UpdateValue(Settings_HPRPlus.PowerSaveInStandby, F_ShowWarnings);
                };


            // The order here matches the row numbers above; the caller reverses this array before
            // adding it to the panel.
            return new Control[] { ReaderIDParam, TimeZoneParam, BacklightBrightnessParam, BeeperVolumeParam, TagDisplayFormatParam, GeotagParam, DateFormatParam, ReadIndicatorParam, AlarmIndicatorParam, AutoDimTimeParam, AutoSleepTimeParam, AutoShutdownTimeParam, PowerSaveInStandbyParam };
        }

        #endregion

        #region DeviceManager_HPRPlus - Antenna Tab
        
        /// <summary>
        /// Builds the Antenna tab rows, numbered 0 through 8, in the same pattern as the Reader
        /// tab.
        /// </summary>
        private Control[] DeviceManager_HPRPlusAntenna_InitializeSettings()
        {
            int y = 0;

            ComboBoxParameter ReadModeParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.ReadMode, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            NumericParameter TuningParam
            = new NumericParameter(y++, Settings_HPRPlus.Tuning, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });
            // The extra Auto command on the tuning row sends a fixed string and ignores the value
            // that is passed in, unlike the row's own delegate.
            TuningParam.AddCommand("Auto", 56, Settings_HPRPlus.Tuning, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString("s 24 auto\r"); });

            ComboBoxParameter TagDetectionParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.TagDetection, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            ToggleSwitchParameter FastagDetectionParam
            = new ToggleSwitchParameter(y++, Settings_HPRPlus.FastagDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ToggleSwitchParameter BioThermDetectionParam
            = new ToggleSwitchParameter(y++, Settings_HPRPlus.BioThermDetection, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ComboBoxParameter UniqueTimeoutParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.UniqueTimeout, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            ComboBoxParameter SingleTagReadParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.SingleTagRead, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });

            NumericParameter PowerParam
            = new NumericParameter(y++, Settings_HPRPlus.Power, delegate (SettingsManager_BaseParam SettingsParam, decimal SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            ComboBoxParameter ReadErrorRejectionParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.ReadErrorRejection, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });



            // Refreshes all nine antenna rows from the current settings object each time the event
            // is raised.
            DeviceManager_HPRPlus_UpdateParamsEvent +=
                delegate (bool F_ShowWarnings)
                {
                    ReadModeParam.UpdateValue(Settings_HPRPlus.ReadMode, F_ShowWarnings);
                    TuningParam.UpdateValue(Settings_HPRPlus.Tuning, F_ShowWarnings);
                    TagDetectionParam.UpdateValue(Settings_HPRPlus.TagDetection, F_ShowWarnings);
                    FastagDetectionParam.UpdateValue(Settings_HPRPlus.FastagDetection, F_ShowWarnings);
                    BioThermDetectionParam.UpdateValue(Settings_HPRPlus.BioThermDetection, F_ShowWarnings);
                    UniqueTimeoutParam.UpdateValue(Settings_HPRPlus.UniqueTimeout, F_ShowWarnings);
                    SingleTagReadParam.UpdateValue(Settings_HPRPlus.SingleTagRead, F_ShowWarnings);
                    PowerParam.UpdateValue(Settings_HPRPlus.Power, F_ShowWarnings);
                    ReadErrorRejectionParam.UpdateValue(Settings_HPRPlus.ReadErrorRejection, F_ShowWarnings);
                };

            

            return new Control[] { ReadModeParam, TuningParam, TagDetectionParam, FastagDetectionParam, BioThermDetectionParam, UniqueTimeoutParam, SingleTagReadParam, PowerParam, ReadErrorRejectionParam };
        }

        #endregion

        #region DeviceManager_HPRPlus - Comm

        /// <summary>
        /// Builds the communication tab rows, numbered 0 through 4, in the same pattern as the
        /// other tabs.
        /// </summary>
        private Control[] DeviceManager_HPRPlusComm_InitializeSettings()
        {
            int y = 0;

            ToggleSwitchParameter BluetoothEnabledParam
            = new ToggleSwitchParameter(y++, Settings_HPRPlus.BluetoothEnabled, delegate (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            // The PIN code is sent as a string through the same Command route as the numeric
            // settings.
            TextParameter BluetoothPinCodeParam
            = new TextParameter(y++, "", Settings_HPRPlus.BluetoothPinCode, delegate (SettingsManager_BaseParam SettingsParam, string SetValue) { DoSendString(SettingsParam.Command(SetValue)); });

            // The two destination combo boxes get a ParamWidth of 200; the other rows keep the
            // width that their controls set.
            ComboBoxParameter SendTagsToParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.SendTagsTo, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); }) { ParamWidth = 200 };

            ComboBoxParameter SendCommsToParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.SendCommsTo, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); }) { ParamWidth = 200 };

            ComboBoxParameter TagRecordFormatParam
            = new ComboBoxParameter(y++, Settings_HPRPlus.TagRecordFormat, delegate (SettingsManager_ChoiceParam SettingsParam, int SetValue) { DoSendString(SettingsParam.Command((decimal)SetValue)); });




            // Like the other tabs, this adds one more subscriber, so raising the event refreshes
            // the Reader, Antenna and Comm rows together.
            DeviceManager_HPRPlus_UpdateParamsEvent +=
                delegate (bool F_ShowWarnings)
                {
                    BluetoothEnabledParam.UpdateValue(Settings_HPRPlus.BluetoothEnabled, F_ShowWarnings);
                    BluetoothPinCodeParam.UpdateValue(Settings_HPRPlus.BluetoothPinCode, F_ShowWarnings);
                    SendTagsToParam.UpdateValue(Settings_HPRPlus.SendTagsTo, F_ShowWarnings);
                    SendCommsToParam.UpdateValue(Settings_HPRPlus.SendCommsTo, F_ShowWarnings);
                    TagRecordFormatParam.UpdateValue(Settings_HPRPlus.TagRecordFormat, F_ShowWarnings);
                };

            // The array order matches the row numbers 0 to 4 assigned above.
            return new Control[] { BluetoothEnabledParam, BluetoothPinCodeParam, SendTagsToParam, SendCommsToParam, TagRecordFormatParam };
        }


        #endregion
    }
}
