/*
 * Routes device manager events from the form (entering or leaving the tab, received text, received
 * raw bytes, accordion section toggles and settings refresh) to per-reader handler methods, chosen
 * each time by the current value of CurrentReader. The same file shows only the device panel
 * tagged for the current reader and fills in the BLEASR650 accordion, whose sections are driven by
 * header check boxes kept in DeviceControlAccordionControls_BLEASR650. For BLEASR650, expanding a
 * section opens or closes the direct connection and loads settings on demand. Diagnostics polling
 * is driven by a flag and a cancellation source that the timer tick, connection and toggle
 * handlers share. Settings objects are replaced on connect, disconnect and refresh, and the
 * UpdateParams events carry the new values to the controls that InitializeSettings subscribed.
 * InitializeGUI must run before the section list is filled, so that the later handlers have check
 * boxes to walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Called when the device manager tab is entered. It calls the entry handler for the reader
        /// type in CurrentReader. A type with no case here, such as the logger types named in
        /// SetCurrentReader, runs no handler, and only the focus change below takes place.
        /// </summary>
        private void DeviceManager_DoUponEnteringDMTab()
        {
            // Any exception from a reader handler or from SetFocus is caught and discarded, so
            // entering the tab goes on without a message.
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR:
                        DeviceManager_HPRPlus_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.HPRLite:
                        DeviceManager_HPRLite_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.GPRPlus:
                        DeviceManager_GPRPlus_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.RS601:
                        DeviceManager_RS601_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.PocketReader:
                        DeviceManager_Pocket_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.ML401:
                        DeviceManager_ML401_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.AXIZ:
                        DeviceManager_AXIZ_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.FS2020:
                        DeviceManager_FS2020_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.FS2001:
                        DeviceManager_FS2001_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.MUX:
                        DeviceManager_MUX_DoUponEnteringDMTab();
                        break;
                    case tReader.ReaderType.Generic:
                        DeviceManager_Generic_DoUponEnteringDMTab();
                        break;
                }
                // Runs after whichever handler ran, and also when no case matched, so keyboard
                // focus returns to TrafBox on every entry that did not throw.
                TrafBox.SetFocus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The counterpart of the entry dispatcher, for leaving the tab. It moves no focus, and any
        /// exception is caught and discarded.
        /// </summary>
        private void DeviceManager_DoUponLeavingDMTab()
        {
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR:
                        DeviceManager_HPRPlus_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.HPRLite:
                        DeviceManager_HPRLite_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.GPRPlus:
                        DeviceManager_GPRPlus_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.RS601:
                        DeviceManager_RS601_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.PocketReader:
                        DeviceManager_Pocket_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.ML401:
                        DeviceManager_ML401_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.AXIZ:
                        DeviceManager_AXIZ_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.FS2020:
                        DeviceManager_FS2020_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.FS2001:
                        DeviceManager_FS2001_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.MUX:
                        DeviceManager_MUX_DoUponLeavingDMTab();
                        break;
                    case tReader.ReaderType.Generic:
                        DeviceManager_Generic_DoUponLeavingDMTab();
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes each received text string to the parser of the current reader. For BLEASR650 that
        /// parser is where the notice of a closed direct channel is detected and where
        /// DataReceivedEvent subscribers are reached.
        /// </summary>
        private void DeviceManager_ProcessReceived(string AString)
        {
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR:
                        DeviceManager_HPRPlus_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.HPRLite:
                        DeviceManager_HPRLite_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.GPRPlus:
                        DeviceManager_GPRPlus_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.RS601:
                        DeviceManager_RS601_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.PocketReader:
                        DeviceManager_Pocket_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.ML401:
                        DeviceManager_ML401_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.AXIZ:
                        DeviceManager_AXIZ_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.FS2020:
                        DeviceManager_FS2020_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.FS2001:
                        DeviceManager_FS2001_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.MUX:
                        DeviceManager_MUX_ProcessReceived(AString);
                        break;
                    case tReader.ReaderType.Generic:
                        DeviceManager_Generic_ProcessReceived(AString);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raw byte buffers are passed on for five reader types only. For any other CurrentReader
        /// value the buffer is dropped without any action or error.
        /// </summary>
        private void DeviceManager_ProcessLowLevelReceived(byte[] ABuffer)
        {
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_ProcessLowLevelReceived(ABuffer);
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_ProcessLowLevelReceived(ABuffer);
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_ProcessLowLevelReceived(ABuffer);
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_ProcessLowLevelReceived(ABuffer);
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_ProcessLowLevelReceived(ABuffer);
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A shared CheckedChanged handler for accordion header check boxes; the BLEASR650
        /// InitializeGUI attaches it to every section it creates. Unlike the other dispatchers, a
        /// failure here is shown to the user in an error box and is not swallowed.
        /// </summary>
        private void DeviceManager_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR:
                        DeviceManager_HPRPlus_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.HPRLite:
                        DeviceManager_HPRLite_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.GPRPlus:
                        DeviceManager_GPRPlus_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.RS601:
                        DeviceManager_RS601_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.PocketReader:
                        DeviceManager_Pocket_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.ML401:
                        DeviceManager_ML401_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.AXIZ:
                        DeviceManager_AXIZ_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.FS2020:
                        DeviceManager_FS2020_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.FS2001:
                        DeviceManager_FS2001_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.MUX:
                        DeviceManager_MUX_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                    case tReader.ReaderType.Generic:
                        DeviceManager_Generic_AccordionCheckBoxCheckedChanged(sender, e);
                        break;
                }
                // Runs after the section handler, so typing goes back to TrafBox after a section
                // is expanded or collapsed.
                TrafBox.SetFocus();
            }
            catch (Exception ex)
            {
                // The exception message is shown on its own line below a fixed heading. The toggle
                // is not reverted.
                MessageBox.Show("General error handling accordion control change event:" + "\r\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Calls the settings reload for the current reader. Exceptions are caught and discarded,
        /// so a failed reload leaves no trace on screen here.
        /// </summary>
        private void DeviceManager_RefreshSettings()
        {
            try
            {
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR:
                        DeviceManager_HPRPlus_RefreshSettings();
                        break;
                    case tReader.ReaderType.HPRLite:
                        DeviceManager_HPRLite_RefreshSettings();
                        break;
                    case tReader.ReaderType.GPRPlus:
                        DeviceManager_GPRPlus_RefreshSettings();
                        break;
                    case tReader.ReaderType.RS601:
                        DeviceManager_RS601_RefreshSettings();
                        break;
                    case tReader.ReaderType.IS1001:
                        DeviceManager_IS1001_RefreshSettings();
                        break;
                    case tReader.ReaderType.IS1001MC:
                        DeviceManager_IS1001MC_RefreshSettings();
                        break;
                    case tReader.ReaderType.PocketReader:
                        DeviceManager_Pocket_RefreshSettings();
                        break;
                    case tReader.ReaderType.BLERM310:
                        DeviceManager_BLERM310_RefreshSettings();
                        break;
                    case tReader.ReaderType.BLEIS1001:
                        DeviceManager_BLEIS1001_RefreshSettings();
                        break;
                    case tReader.ReaderType.BLEASR650:
                        DeviceManager_BLEASR650_RefreshSettings();
                        break;
                    case tReader.ReaderType.ML401:
                        DeviceManager_ML401_RefreshSettings();
                        break;
                    case tReader.ReaderType.AXIZ:
                        DeviceManager_AXIZ_RefreshSettings();
                        break;
                    case tReader.ReaderType.FS2020:
                        DeviceManager_FS2020_RefreshSettings();
                        break;
                    case tReader.ReaderType.FS2001:
                        DeviceManager_FS2001_RefreshSettings();
                        break;
                    case tReader.ReaderType.MUX:
                        DeviceManager_MUX_RefreshSettings();
                        break;
                    case tReader.ReaderType.Generic:
                        DeviceManager_Generic_RefreshSettings();
                        break;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the device panel that belongs to CurrentReader and hides the other tagged panels.
        /// It then updates section visibility and sets the label of the erase button.
        /// </summary>
        private void DeviceManager_SetCurrentReader()
        {
            // ReaderTypeStr is indexed by the integer value of the enum, so this relies on the
            // array order following the enum order. This line sits outside any try block.
            String ATypeName = tReader.ReaderTypeStr[(int)CurrentReader];

            foreach (Control Ctl in groupBoxDeviceControl.Controls)
            {
                try
                {
                    // Panels with no string Tag, and controls that are not panels, keep whatever
                    // visibility they already had.
                    if ((Ctl is Panel) && (Ctl.Tag != null) && (Ctl.Tag is string))
                    {
                        // The comparison is an exact string match. With a Tag equal to the type
                        // name the panel is shown; every other tagged panel is hidden, so at most
                        // the panels carrying this one name stay visible.
                        Ctl.Visible = ((Ctl.Tag as string).Equals(ATypeName));
                    }
                }
                catch
                {
                }
            }

            DeviceManager_UpdatePanelsVisible();

            // The three logger types get the label for erasing logger memory. Every other value,
            // including types with no device panel, gets the label for reader memory.
            switch (CurrentReader)
            {
                case tReader.ReaderType.ISO11785_Logger:
                case tReader.ReaderType.ISO11784_EMMicro_Logger:
                case tReader.ReaderType.ISO11784_RI_TRP_Logger:
                    buttonDownloadErase.Text = "  Erase Logger Memory";
                    break;
                default:
                    buttonDownloadErase.Text = "  Erase Reader Memory";
                    break;
            }
        }

        /// <summary>
        /// Adds a panel to the given accordion as a collapsible section whose header shows
        /// DeviceName in a bold 10-point font. It returns the header check box, which callers keep
        /// so they can track the section and collapse it in code. The other arguments to acc.Add
        /// are fixed for every section.
        /// </summary>
        private CheckBox DeviceManager_AddDeviceAccordionPanel(tDeviceControlAccordion Aaccordion, Panel APanelControl, String DeviceName)
        {
            return Aaccordion.acc.Add(
                        APanelControl,
                        DeviceName,
                        new Font("Microsoft Sans Serif", 10, FontStyle.Bold),
                        null,
                        1,
                        false,
                        null,
                        new Padding(0),
                        Color.Transparent,
                        new Padding(2));
        }

        /// <summary>
        /// For AXIZ only a fixed panel is placed into the host. All other AXIZ handlers below are
        /// empty, so every event sent here for AXIZ does nothing.
        /// </summary>
        private void DeviceManager_AXIZ_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(panelDeviceControlAXIZ);
            }
            catch { }
        }

        private void DeviceManager_AXIZ_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
        }

        private void DeviceManager_AXIZ_SystemTimerTick()
        {
        }

        private void DeviceManager_AXIZ_DoUponConnection()
        {
        }

        private void DeviceManager_AXIZ_DoUponDisconnection()
        {
        }

        private void DeviceManager_AXIZ_DoUponEnteringDMTab()
        {
        }

        private void DeviceManager_AXIZ_DoUponLeavingDMTab()
        {
        }

        private void DeviceManager_AXIZ_ProcessReceived(String AString)
        {
        }

        private void DeviceManager_AXIZ_RefreshSettings()
        {
        }

        /// <summary>
        /// Builds the BLEASR650 accordion. Each Panel found on a page of
        /// tabControlDeviceControlBLEASR650 gets its generated settings controls and then becomes
        /// an accordion section titled with the text of its tab page. Any failure stops the build
        /// silently, which can leave it half done.
        /// </summary>
        private void DeviceManager_BLEASR650_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(DeviceControlAccordion_BLEASR650);

                foreach (TabPage CurrTabPage in tabControlDeviceControlBLEASR650.TabPages)
                {
                    foreach (Control CurrCtl in CurrTabPage.Controls)
                    {
                        if (CurrCtl is Panel)
                        {
                            Panel CurrPanel = CurrCtl as Panel;

                            // Layout is suspended while controls are added and resumed only after
                            // the section is registered, so each panel lays out once and not once
                            // per control.
                            CurrPanel.SuspendLayout();

                            // Panels are matched by Name, not by reference. A panel that matches
                            // none of the names is still added as a section, but without generated
                            // controls.
                            if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650BLELogger.Name))
                            {
                                // Each builder returns its controls in tab order. The array is
                                // reversed before AddRange, so the controls enter the panel's
                                // collection last first.
                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_BLELogger_InitializeSettings().Reverse().ToArray());
                            }
                            else if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650ASR650Reader.Name))
                            {
                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_ASR650Reader_InitializeSettings(CurrPanel).Reverse().ToArray());
                            }
                            else if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650ASR650Antennas.Name))
                            {
                                // Two muxes are used when the installed mux type equals
                                // tMUX16Type, and one otherwise. That count is passed to the
                                // antennas builder when the panel is built.
                                Int32 NumberOfMuxes = Settings_BLEASR650_ASR650Reader_InstalledMuxType.Equals(SettingsManager_ASR650.tMUX16Type) ? 2 : 1;

                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_ASR650Antennas_InitializeSettings(CurrPanel, NumberOfMuxes).Reverse().ToArray());
                            }
                            else if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650ASR650Diags1.Name))
                            {
                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_ASR650Diags1_InitializeSettings().Reverse().ToArray());
                            }
                            else if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650ASR650Diags2.Name))
                            {
                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_ASR650Diags2_InitializeSettings().Reverse().ToArray());
                            }
                            else if (CurrPanel.Name.Equals(panelDeviceControlBLEASR650ASR650Reports2.Name))
                            {
                                CurrPanel.Controls.AddRange(DeviceManager_BLEASR650_ASR650Reports2_InitializeSettings().Reverse().ToArray());
                            }

                            // The section title comes from the tab page, not from the panel, so
                            // renaming a tab page changes the accordion header.
                            CheckBox CurrCB = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_BLEASR650, CurrPanel, CurrTabPage.Text);

                            // This list is what UpdatePanelsVisible and the connect, disconnect,
                            // tab and close-notice handlers walk to collapse or hide the sections.
                            DeviceControlAccordionControls_BLEASR650.Add(CurrCB);
                            // The panel Name stored in Tag is the key that the toggle handler and
                            // UpdatePanelsVisible compare with to tell sections apart.
                            CurrCB.Tag = CurrPanel.Name;
                            // Routes toggles through the shared dispatcher, which sends them back
                            // to the BLEASR650 handler only while CurrentReader is BLEASR650.
                            CurrCB.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;

                            CurrPanel.ResumeLayout();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// When a section is expanded, this makes sure the right link is in place and its settings
        /// are loaded. The BLELogger section needs the direct connection closed; each ASR650
        /// section needs it open. Settings are requested only while the settings object says not
        /// all values are valid, so expanding again does not fetch them again. Collapsing does
        /// nothing except for Diags1.
        /// </summary>
        private void DeviceManager_BLEASR650_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if ((sender is CheckBox) == true)
                {
                    CheckBox CurrCheckbox = (sender as CheckBox);

                    // The Tag must be a string, which every box made by InitializeGUI has. Other
                    // senders pass through with no effect.
                    if ((CurrCheckbox != null) && (CurrCheckbox.Tag is String))
                    {
                        String SectionName = (CurrCheckbox.Tag as String);

                        if (SectionName != null)
                        {
                            if (SectionName.Equals(panelDeviceControlBLEASR650BLELogger.Name))
                            {
                                if (CurrCheckbox.Checked)
                                {
                                    // Talking to the logger itself needs the direct channel to the
                                    // reader closed first. The true argument is passed as it
                                    // stands.
                                    if (Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_CloseDirectConnection(true);
                                    }

                                    if (!Settings_BLELogger.AllValid)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_GetSettingsAsync();
                                    }
                                }
                            }
                            else if (SectionName.Equals(panelDeviceControlBLEASR650ASR650Reader.Name))
                            {
                                if (CurrCheckbox.Checked)
                                {
                                    // The open flag is checked first, so an already open
                                    // connection is not opened a second time for every ASR650
                                    // section that is expanded.
                                    if (!Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                                    }

                                    if (!Settings_BLEASR650_ASR650Reader.AllValid)
                                    {
                                        DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
                                    }
                                }
                            }
                            else if (SectionName.Equals(panelDeviceControlBLEASR650ASR650Antennas.Name))
                            {
                                if (CurrCheckbox.Checked)
                                {
                                    if (!Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                                    }

                                    if (!Settings_BLEASR650_ASR650Reader.AllValid)
                                    {
                                        DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
                                    }
                                }
                            }
                            else if (SectionName.Equals(panelDeviceControlBLEASR650ASR650Diags1.Name))
                            {
                                // Diags1 is the only section that also acts when collapsed.
                                // Expanding it sets the active flag read by SystemTimerTick and
                                // creates a new cancellation source. Collapsing it clears the
                                // flag, cancels that source and raises the update event again.
                                if (CurrCheckbox.Checked)
                                {
                                    if (!Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                                    }

                                    if (!Settings_BLEASR650_ASR650Reader.AllValid)
                                    {
                                        DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
                                    }

                                    // The update event is raised with a null argument before
                                    // polling is marked active. Subscribers are optional because
                                    // of the null-conditional call.
                                    DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent?.Invoke(null);

                                    DeviceManager_BLEASR650_ASR650_DiagsActive = true;
                                    // A new source is made on every expand, so a cancellation
                                    // issued by an earlier collapse does not carry over to the new
                                    // polling run.
                                    DeviceManager_BLEASR650_ASR650_DiagsCancellationToken = new System.Threading.CancellationTokenSource();
                                }
                                else
                                {
                                    DeviceManager_BLEASR650_ASR650_DiagsActive = false;
                                    // Cancels the source made by the last expand, which signals
                                    // cancellation to any work holding its token.
                                    DeviceManager_BLEASR650_ASR650_DiagsCancellationToken.Cancel();
                                    DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent?.Invoke(null);
                                }
                            }
                            else if (SectionName.Equals(panelDeviceControlBLEASR650ASR650Diags2.Name))
                            {
                                if (CurrCheckbox.Checked)
                                {
                                    if (!Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                                    }

                                    if (!Settings_BLEASR650_ASR650Reader.AllValid)
                                    {
                                        DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
                                    }
                                }
                            }
                            else if (SectionName.Equals(panelDeviceControlBLEASR650ASR650Reports2.Name))
                            {
                                if (CurrCheckbox.Checked)
                                {
                                    if (!Settings_BLEASR650_DirectConnectionOpened)
                                    {
                                        DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                                    }

                                    if (!Settings_BLEASR650_ASR650Reader.AllValid)
                                    {
                                        DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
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

        /// <summary>
        /// Collapses and hides every BLEASR650 section, then shows them again according to
        /// AppSettings.ReportDiagnostics. For example, with ReportDiagnostics true, Diags2 and
        /// Reports2 are shown and Diags1 is hidden; with it false only Diags1 of the three is
        /// shown. All other sections are always shown.
        /// </summary>
        private void DeviceManager_BLEASR650_UpdatePanelsVisible()
        {
            foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
            {
                if (CurrCB != null)
                {
                    if (CurrCB.Checked == true)
                    {
                        // Unchecking raises CheckedChanged. A Diags1 section collapsed here
                        // therefore also stops diagnostics polling and cancels its source.
                        CurrCB.Checked = false;
                    }

                    CurrCB.Visible = false;
                }
            }

            foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
            {
                if (CurrCB != null)
                {
                    // Each Tag holds the Name of its panel, as set in InitializeGUI, so comparing
                    // it with the panel names picks out the section.
                    if (CurrCB.Tag.Equals(panelDeviceControlBLEASR650ASR650Diags1.Name))
                    {
                        CurrCB.Visible = !AppSettings.ReportDiagnostics;
                    }
                    else if (CurrCB.Tag.Equals(panelDeviceControlBLEASR650ASR650Diags2.Name))
                    {
                        CurrCB.Visible = AppSettings.ReportDiagnostics;
                    }
                    else if (CurrCB.Tag.Equals(panelDeviceControlBLEASR650ASR650Reports2.Name))
                    {
                        CurrCB.Visible = AppSettings.ReportDiagnostics;
                    }
                    else
                    {
                        CurrCB.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// While Diags1 polling is active, each tick starts a diagnostics request, but only when
        /// DiagsReceivedEvent has no subscriber. Ticks that come while something is subscribed
        /// start nothing, so requests do not pile up on fast ticks.
        /// </summary>
        private void DeviceManager_BLEASR650_SystemTimerTick()
        {
            if (DeviceManager_BLEASR650_ASR650_DiagsActive && (DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent == null))
            {
                DeviceManager_BLEASR650_ASR650Reader_GetDiags1Async();
            }
        }

        /// <summary>
        /// On connection, any diagnostics polling is cancelled and the direct connection is closed
        /// with the false argument. Both settings objects are then replaced with new ones, the
        /// controls are told, and the BLE logger settings are requested.
        /// </summary>
        private void DeviceManager_BLEASR650_DoUponConnection()
        {
            DeviceManager_BLEASR650_ASR650_DiagsCancellationToken.Cancel();
            DeviceManager_BLEASR650_BLELogger_CloseDirectConnection(false);

            //  Clear Settings
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            // Raising the event with false passes F_ShowWarnings false to each UpdateValue, so the
            // cleared settings are shown without warnings. For the BLE logger, the subscriber is
            // added in BLELogger_InitializeSettings.
            DeviceManager_BLEASR650_BLE_UpdateParamsEvent?.Invoke(false);
            Settings_BLEASR650_ASR650Reader = new SettingsManager_ASR650.tSettings();
            DeviceManager_BLEASR650_ASR650_UpdateParamsEvent?.Invoke(false);

            // Only the logger settings are fetched now. The ASR650 reader settings are loaded
            // later, when an ASR650 section is expanded and finds them not all valid.
            DeviceManager_BLEASR650_BLELogger_GetSettingsAsync();
        }

        /// <summary>
        /// On disconnection the direct connection is closed with the true argument, unlike the
        /// false used on connect. Every section is collapsed, which for Diags1 also clears the
        /// polling flag, and the settings are cleared. No new request is started.
        /// </summary>
        private void DeviceManager_BLEASR650_DoUponDisconnection()
        {
            DeviceManager_BLEASR650_ASR650_DiagsCancellationToken.Cancel();
            DeviceManager_BLEASR650_BLELogger_CloseDirectConnection(true);

            foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
            {
                if (CurrCB != null)
                {
                    CurrCB.Checked = false;
                }
            }

            //  Clear Settings
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            DeviceManager_BLEASR650_BLE_UpdateParamsEvent?.Invoke(false);
            Settings_BLEASR650_ASR650Reader = new SettingsManager_ASR650.tSettings();
            DeviceManager_BLEASR650_ASR650_UpdateParamsEvent?.Invoke(false);
        }

        /// <summary>
        /// Entering the tab collapses every section, so each visit starts closed. Expanding a
        /// section again goes through the toggle handler, which reopens links and reloads settings
        /// as needed.
        /// </summary>
        private void DeviceManager_BLEASR650_DoUponEnteringDMTab()
        {
            foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
            {
                if (CurrCB != null)
                {
                    CurrCB.Checked = false;
                }
            }
        }

        /// <summary>
        /// The direct connection is closed before the sections are collapsed. So when a section
        /// handler runs during the collapse, the open flag may already be cleared, depending on
        /// CloseDirectConnection.
        /// </summary>
        private void DeviceManager_BLEASR650_DoUponLeavingDMTab()
        {
            DeviceManager_BLEASR650_BLELogger_CloseDirectConnection(false);

            foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
            {
                if (CurrCB != null)
                {
                    CurrCB.Checked = false;
                }
            }
        }

        /// <summary>
        /// While the direct connection is marked open, each string is checked for the close notice
        /// and handed to the ASR650 tag processor. Every string, whether the connection is open or
        /// not, then reaches the DataReceivedEvent subscribers.
        /// </summary>
        private void DeviceManager_BLEASR650_ProcessReceived(String AString)
        {
            if (Settings_BLEASR650_DirectConnectionOpened)
            {
                // The close notice is found by a substring match, so it may appear anywhere in the
                // received text, with other data around it.
                if (AString.Contains("Direct Communication Channel To Reader Closed"))
                {
                    foreach (CheckBox CurrCB in DeviceControlAccordionControls_BLEASR650)
                    {
                        if (CurrCB != null)
                        {
                            CurrCB.Checked = false;
                        }
                    }

                    // The two protocol flags are switched back, one off and one on, as soon as the
                    // reader reports that the direct channel has closed.
                    F_EnableAgridentBytesProtocol = false;
                    F_EnableVelnoriaLowLevelProtocol = true;

                    Settings_BLEASR650_DirectConnectionOpened = false;
                }

                // This still runs for the string that carried the close notice, because the open
                // check was made before the flag was cleared.
                DeviceManager_BLEASR650_ASR650Reader_ProcessForTag(AString);
            }

            DeviceManager_BLEASR650_DataReceivedEvent?.Invoke(AString);
        }

        /// <summary>
        /// Raw buffers go straight to the LowLevelDataReceivedEvent subscribers, with no parsing or
        /// state change here.
        /// </summary>
        private void DeviceManager_BLEASR650_ProcessLowLevelReceived(Byte[] ABuffer)
        {
            DeviceManager_BLEASR650_LowLevelDataReceivedEvent?.Invoke(ABuffer);
        }

        /// <summary>
        /// Throws away both settings objects without telling the controls, then picks what to
        /// request from the direct connection state. When it is open, the connection is opened
        /// again with true and the ASR650 reader settings are requested; when it is not, the BLE
        /// logger settings are requested.
        /// </summary>
        private void DeviceManager_BLEASR650_RefreshSettings()
        {
            //  Clear Settings
            Settings_BLELogger = new SettingsManager_BLE.tSettings();
            Settings_BLEASR650_ASR650Reader = new SettingsManager_ASR650.tSettings();

            if (Settings_BLEASR650_DirectConnectionOpened)
            {
                DeviceManager_BLEASR650_BLELogger_OpenDirectConnection(true);
                DeviceManager_BLEASR650_ASR650Reader_GetSettingsAsync();
            }
            else
            {
                DeviceManager_BLEASR650_BLELogger_GetSettingsAsync();
            }
        }

        /// <summary>
        /// Builds the BLE logger section controls in on-screen order. Each LayoutOrder++ hands out
        /// the next tab index, from 0 for the date/time button up to 6 for the firmware update
        /// button.
        /// </summary>
        private Control[] DeviceManager_BLEASR650_BLELogger_InitializeSettings()
        {
            Int32 LayoutOrder = 0;

            SettingsManager_Layouts.SingleButtonCommand SetBLE_RTCButton = new SettingsManager_Layouts.SingleButtonCommand
            (
                ATabIndex: LayoutOrder++,
                ButtonText: "Set BLE Data Logger Date/Time From Computer Clock",
                OnSetClick: () =>
                {
                    // Runs only when the button is clicked, not while the controls are being
                    // built.
                    DeviceManager_BLEASR650_BLELogger_SetDateTimeAsync();
                }
            );

            SettingsManager_Layouts.ComboBoxParameter TagDisplayFormatParam;
            // Each parameter control gets the current settings entry and a callback. When the user
            // sets a value, that entry builds the command string for the value and DoSendString
            // sends it to the device.
            TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter(
                    ATabIndex: LayoutOrder++,
                    SettingsParam: Settings_BLELogger.TagDisplayFormat,
                    SetCommand: (SettingsManager_ChoiceParam SettingsParam, Int32 SetValue) =>
                    {
                        // Only the command is sent. The shown value changes again only when the
                        // BLE UpdateParams event fires with new settings.
                        DoSendString(SettingsParam.Command(SetValue));
                    }
            );

            SettingsManager_Layouts.ComboBoxParameter TagOutputFormatParam;
            TagOutputFormatParam = new SettingsManager_Layouts.ComboBoxParameter(
                    ATabIndex: LayoutOrder++,
                    SettingsParam: Settings_BLELogger.TagOutputFormat,
                    SetCommand: (SettingsManager_ChoiceParam SettingsParam, Int32 SetValue) =>
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    }
            );

            SettingsManager_Layouts.ToggleSwitchParameter TagsToLocalPortParam;
            TagsToLocalPortParam = new SettingsManager_Layouts.ToggleSwitchParameter(
                    ATabIndex: LayoutOrder++,
                    SettingsParam: Settings_BLELogger.TagsToLocalPort,
                    SetCommand: (SettingsManager_ToggleSwitchParam SettingsParam, Boolean SetValue) =>
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    }
            );

            SettingsManager_Layouts.ComboBoxParameter UniqueModeParam;
            UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(
                    ATabIndex: LayoutOrder++,
                    SettingsParam: Settings_BLELogger.UniqueMode,
                    SetCommand: (SettingsManager_ChoiceParam SettingsParam, Int32 SetValue) =>
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    }
            );

            SettingsManager_Layouts.NumericParameter UniqueDelayParam;
            // Numeric values come in as Decimal and are turned into a command through the base
            // parameter type, not a typed one.
            UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(
                    ATabIndex: LayoutOrder++,
                    SettingsParam: Settings_BLELogger.UniqueDelay,
                    SetCommand: (SettingsManager_BaseParam SettingsParam, Decimal SetValue) =>
                    {
                        DoSendString(SettingsParam.Command(SetValue));
                    }
            );

            SettingsManager_Layouts.SingleButtonParameter  UpdateBLELoggerFirmwareButton = new SettingsManager_Layouts.SingleButtonParameter
            (
                ATabIndex: LayoutOrder++,
                AText: "Firmware Update:",
                ButtonText: "Update",
                OnSetClick: (String AButtonText) =>
                {
                    // The update is started with a null argument. The button text passed to the
                    // callback is not used.
                    DeviceManager_BLEASR650_StartReaderUpdate(null);
                }
            );

            // Adds a handler that refreshes the five value controls from Settings_BLELogger. The
            // field is read when the event fires, so a settings object replaced on connect or
            // disconnect is picked up. The two buttons hold no value and are not refreshed. Each
            // call of this method adds one more subscription.
            DeviceManager_BLEASR650_BLE_UpdateParamsEvent += (Boolean F_ShowWarnings) =>
            {
                TagDisplayFormatParam.UpdateValue(Settings_BLELogger.TagDisplayFormat, F_ShowWarnings);
                TagOutputFormatParam.UpdateValue(Settings_BLELogger.TagOutputFormat, F_ShowWarnings);
                TagsToLocalPortParam.UpdateValue(Settings_BLELogger.TagsToLocalPort, F_ShowWarnings);
                UniqueModeParam.UpdateValue(Settings_BLELogger.UniqueMode, F_ShowWarnings);
                UniqueDelayParam.UpdateValue(Settings_BLELogger.UniqueDelay, F_ShowWarnings);
            };

            // The array order matches the tab index order. InitializeGUI reverses it before adding
            // the controls to the panel.
            return new Control[] { SetBLE_RTCButton, TagDisplayFormatParam, TagOutputFormatParam, TagsToLocalPortParam, UniqueModeParam, UniqueDelayParam, UpdateBLELoggerFirmwareButton };
        }
    }
}
