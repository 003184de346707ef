/*
 * Builds and runs the Pocket reader section of the Device Manager. Panels on the Pocket tab pages
 * become accordion sections filled with toggle and button parameters. Each parameter is refreshed
 * through DeviceManager_Pocket_UpdateParamsEvent whenever Settings_Pocket is replaced. Reading
 * settings and downloading memory run as asynchronous exchanges from SettingsManager_Pocket.
 * Received text reaches the exchange's handler through DeviceManager_Pocket_DataReceivedEvent
 * while a modal progress form is open, and the completion callbacks close that form on the UI
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static CylaVan.SettingsManager_Layouts;
using System.Linq;
using System.Threading;
using System.IO.Ports;

namespace CylaVan
{
    partial class MainForm
    {
        #region Standard

        /// <summary>
        /// Every Panel on each page of tabControlDeviceControlPocket becomes one accordion section
        /// titled with the page text; panels other than the reader and memory panels become
        /// sections with no parameters added.
        /// </summary>
        void DeviceManager_Pocket_InitializeGUI(Panel APanel)
        {
            try
            {
                APanel.Controls.Add(DeviceControlAccordion_Pocket);

                foreach (TabPage APage in tabControlDeviceControlPocket.TabPages)
                {
                    foreach (Control AControl in APage.Controls)
                    {
                        if (AControl is Panel)
                        {
                            Panel APanel2 = AControl as Panel;
                            // Layout is suspended while the controls are added and is resumed once
                            // the section is registered.
                            APanel2.SuspendLayout();

                            if (APanel2.Name.Equals(panelDeviceControlPocketReader.Name))
                            {
                                // The parameter controls are added in the reverse of the order
                                // they were created in.
                                APanel2.Controls.AddRange(DeviceManager_PocketReader_InitializeSettings().Reverse().ToArray());
                            }
                            else if (APanel2.Name.Equals(panelDeviceControlPocketMemory.Name))
                            {
                                APanel2.Controls.AddRange(DeviceManager_PocketMemory_InitializeSettings().Reverse().ToArray());
                            }

                            CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_Pocket, APanel2, APage.Text);
                            DeviceControlAccordionControls_Pocket.Add(ACheckBox);
                            // The Tag holds the panel name, which the checked-changed handling
                            // uses to tell the sections apart.
                            ACheckBox.Tag = APanel2.Name;
                            ACheckBox.CheckedChanged += DeviceManager_AccordionCheckBoxCheckedChanged;

                            APanel2.ResumeLayout();
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Opening the reader or memory section starts a settings read only when the held settings
        /// are not all valid, so a valid set is not fetched again; unchecking never reads.
        /// </summary>
        void DeviceManager_Pocket_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sender is CheckBox)
                {
                    CheckBox ACheckBox = sender as CheckBox;
                    if (ACheckBox != null && ACheckBox.Tag is string)
                    {
                        string TagStr = ACheckBox.Tag as string;
                        if (TagStr != null && (TagStr.Equals(panelDeviceControlPocketReader.Name) || TagStr.Equals(panelDeviceControlPocketMemory.Name)))
                        {
                            if (ACheckBox.Checked && !Settings_Pocket.AllValid)
                            {
                                DeviceManager_PocketReader_GetSettingsAsync();
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        void DeviceManager_Pocket_SystemTimerTick()
        {
        }

        /// <summary>
        /// Settings are reset and shown without warnings before the read, so values from an earlier
        /// session are not displayed meanwhile.
        /// </summary>
        void DeviceManager_Pocket_DoUponConnection()
        {
            Settings_Pocket = new SettingsManager_Pocket.tSettings();
            DeviceManager_Pocket_UpdateParamsEvent?.Invoke(false);
            DeviceManager_PocketReader_GetSettingsAsync();
        }

        /// <summary>
        /// Unchecking the sections cannot start a read, since the checked-changed path only reads
        /// for a checked box.
        /// </summary>
        void DeviceManager_Pocket_DoUponDisconnection()
        {
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_Pocket)
            {
                if (ACheckBox != null) ACheckBox.Checked = false;
            }

            Settings_Pocket = new SettingsManager_Pocket.tSettings();
            DeviceManager_Pocket_UpdateParamsEvent?.Invoke(false);
        }

        /// <summary>
        /// Entering or leaving the tab collapses every section, so the next opening decides again
        /// whether a read is needed.
        /// </summary>
        void DeviceManager_Pocket_DoUponEnteringDMTab()
        {
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_Pocket)
            {
                if (ACheckBox != null) ACheckBox.Checked = false;
            }
        }

        void DeviceManager_Pocket_DoUponLeavingDMTab()
        {
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_Pocket)
            {
                if (ACheckBox != null) ACheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Forwards each received string to whatever exchange handler is subscribed; with none
        /// subscribed, the string is dropped.
        /// </summary>
        void DeviceManager_Pocket_ProcessReceived(string AString)
        {
            DeviceManager_Pocket_DataReceivedEvent?.Invoke(AString);
        }

        /// <summary>
        /// Unlike the connection handling, this does not refresh the display before the read; the
        /// completion callback updates it.
        /// </summary>
        void DeviceManager_Pocket_RefreshSettings()
        {
            Settings_Pocket = new SettingsManager_Pocket.tSettings();
            DeviceManager_PocketReader_GetSettingsAsync();
        }

        #endregion

        #region Pocket Reader

        Control[] DeviceManager_PocketReader_InitializeSettings()
        {
            int i = 0;

            // Parameters are numbered from zero in creation order, and the toggle sends its new
            // value to the reader through the setter.
            ToggleSwitchParameter BioThermDetectionParam = new ToggleSwitchParameter(i++, Settings_Pocket.BioThermDetection, (SettingsParam, SetValue) =>
            {
                DeviceManager_PocketReader_SetBioThermParam(SetValue);
            });

            // Each call adds another subscriber, which copies BioThermDetection from whatever
            // Settings_Pocket holds when the event fires.
            DeviceManager_Pocket_UpdateParamsEvent += (bool F_ShowWarnings) =>
            {
                BioThermDetectionParam.UpdateValue(Settings_Pocket.BioThermDetection, F_ShowWarnings);
            };

            return new Control[]
            {
                BioThermDetectionParam
            };
        }

        Control[] DeviceManager_PocketMemory_InitializeSettings()
        {
            int i = 0;

            ToggleSwitchParameter MemoryEnabledParam = new ToggleSwitchParameter(i++, Settings_Pocket.MemoryEnabled, (SettingsParam, SetValue) =>
            {
                DeviceManager_PocketReader_SetMemoryParam(SetValue);
            });
            ToggleSwitchParameter StoreTempToMemoryEnabledParam = new ToggleSwitchParameter(i++, Settings_Pocket.StoreTempToMemoryEnabled, (SettingsParam, SetValue) =>
            {
                DeviceManager_PocketReader_SetStoreTempToMemoryEnabledParam(SetValue);
            });
            // The two buttons hold no stored value, so only the two toggles are refreshed by the
            // update event below.
            SingleButtonParameter DownloadMemoryParam = new SingleButtonParameter(i++, "Download Entire Memory", "Start", (string Str) =>
            {
                DeviceManager_PocketReader_DownloadEntireMemory();
            });
            SingleButtonParameter EraseMemoryParam = new SingleButtonParameter(i++, "Erase Entire Memory", "Start", (string Str) =>
            {
                DeviceManager_PocketReader_EraseEntireMemory();
            });

            DeviceManager_Pocket_UpdateParamsEvent += (bool F_ShowWarnings) =>
            {
                MemoryEnabledParam.UpdateValue(Settings_Pocket.MemoryEnabled, F_ShowWarnings);
                StoreTempToMemoryEnabledParam.UpdateValue(Settings_Pocket.StoreTempToMemoryEnabled, F_ShowWarnings);
            };

            return new Control[]
            {
                MemoryEnabledParam,
                StoreTempToMemoryEnabledParam,
                DownloadMemoryParam,
                EraseMemoryParam
            };
        }

        /// <summary>
        /// Runs a modal read: the handler returned by StartReadingSettingsAsync receives data only
        /// while the progress form is shown, and ShowDialog blocks until the completion callback
        /// closes the form.
        /// </summary>
        void DeviceManager_PocketReader_GetSettingsAsync()
        {
            // Create new CancellationToken Source
            var TokenSource = new CancellationTokenSource();

            // Start passing values
            AProcessForm = new FProcess("Pocket Reader Settings");
            AProcessForm.Message = "Reading present Pocket reader settings...";
            // Cancelling only changes the message, signals the token and returns false to the
            // progress form.
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                TokenSource.Cancel();
                return false;
            };

            // Form and settings changes in the callbacks are marshalled to the UI thread with
            // Invoke, while bytes and strings go out through DoThreadSendByte and
            // DoThreadSendString.
            DeviceManager_DataReceivedEventHandler MethodEvent = SettingsManager_Pocket.StartReadingSettingsAsync(TokenSource.Token,
                (byte AByte) => { DoThreadSendByte(AByte); },
                (string AString) => { DoThreadSendString(AString); },
                (bool IsActive) => { this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })); },
                (ASettings) =>
                {
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Settings are replaced before the update event fires with warnings
                        // enabled, so the parameters show the newly read values.
                        Settings_Pocket = ASettings;
                        DeviceManager_Pocket_UpdateParamsEvent?.Invoke(true);

                        // Show Problem Listing Form
                        if (!ASettings.AllValid)
                        {
                            MessageBox.Show(ASettings.ErrorMessage + "\r\n\r\nDisplayed settings may be inaccurate.", "Pocket Reader Settings",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }));
                }
            );
            DeviceManager_Pocket_DataReceivedEvent += MethodEvent;
            AProcessForm.ShowDialog();
            // Unsubscribing after the dialog closes stops later data from reaching a finished
            // exchange.
            DeviceManager_Pocket_DataReceivedEvent -= MethodEvent;

        }

        /// <summary>
        /// Follows the same modal pattern as the settings read, but the completion reports success
        /// or failure in a message box instead of changing Settings_Pocket.
        /// </summary>
        void DeviceManager_PocketReader_DownloadEntireMemory()
        {
            string Title = "Pocket Reader Memory Download";

            // Create new CancellationToken Source
            var TokenSource = new CancellationTokenSource();

            // Start passing values
            AProcessForm = new FProcess(Title);
            AProcessForm.Message = "Downloading memory...";
            AProcessForm.OnCancel = () =>
            {
                AProcessForm.SetMessage("Cancelling...");
                TokenSource.Cancel();
                return false;
            };

            DeviceManager_DataReceivedEventHandler MethodEvent = SettingsManager_Pocket.StartDownloadingMemoryAsync(TokenSource.Token,
                (byte AByte) => { DoThreadSendByte(AByte); },
                (string AString) => { DoThreadSendString(AString); },
                (bool IsActive) => { this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })); },
                (IsSuccess, MessageStr) =>
                {
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The icon follows IsSuccess, and the message text comes from the download
                        // exchange.
                        MessageBox.Show(MessageStr, Title, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                }
            );
            DeviceManager_Pocket_DataReceivedEvent += MethodEvent;
            AProcessForm.ShowDialog();
            DeviceManager_Pocket_DataReceivedEvent -= MethodEvent;
        }

        #endregion
    }
}
