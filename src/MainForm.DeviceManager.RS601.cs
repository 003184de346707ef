/*
 * Runs Pocket reader and RS601 reader configuration commands from the main form, and builds the
 * RS601 settings panels. Each Pocket operation and the RS601 date/time sync open a modal progress
 * dialog with a cancellation token. They start an async operation that returns a data-received
 * handler, and that handler stays subscribed to the device's receive event only while the dialog
 * is open. The RS601 panels hold controls whose setters send a one-letter command followed by a
 * hex-encoded value and a carriage return. An update event copies the Settings_RS601 values back
 * into those controls. Connection, disconnection, tab changes and accordion checks reset settings,
 * collapse panels or start a fresh settings read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        //--------------------------------------------------------------------------
        private void DeviceManager_PocketReader_EraseEntireMemory()
        {
            string ATitle = "Pocket Reader Memory Erase";
            // Nothing happens unless the user answers Yes; the confirmation defaults to the Yes
            // button.
            if (MessageBox.Show("Erase entire Pocket reader memory?", ATitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // The token is cancelled only from the dialog's Cancel callback, and the running
                // erase operation receives it.
                var cts = new CancellationTokenSource();
                // AProcessForm is a form field shared by every operation in this file. The
                // callbacks below read the field at the moment they run, so each of them acts on
                // whichever dialog is stored there then.
                AProcessForm = new FProcess(ATitle)
                {
                    Message = "Erasing memory...",
                    OnCancel = new FProcess.OnCancelDelegate(() =>
                    {
                        AProcessForm.SetMessage("Cancelling...");
                        cts.Cancel();
                        return false;
                    })
                };
                // The operation gets the token and four callbacks: send a byte, send a string,
                // show or hide the animation, and finish with a success flag and a message. UI
                // work is wrapped in Invoke so it runs on the form's thread. The returned handler
                // is what consumes the Pocket reader's replies.
                DeviceManager_DataReceivedEventHandler LastEventHandler = SettingsManager_Pocket.StartErasingEntireMemoryAsync(cts.Token,
                    AByte => DoThreadSendByte(AByte),
                    AString => DoThreadSendString(AString),
                    IsActive => this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })),
                    (IsSuccess, MessageStr) =>
                    {
                        // Closing the dialog makes ShowDialog below return, which unsubscribes the
                        // handler. The result box is shown in a separate Invoke after the close.
                        this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                        }));
                    });
                // The handler is subscribed before the dialog opens, so replies that arrive while
                // the operation runs reach it. ShowDialog then blocks this method until a callback
                // closes the dialog.
                DeviceManager_Pocket_DataReceivedEvent += LastEventHandler;
                AProcessForm.ShowDialog();
                // Removing the handler after the dialog closes stops later Pocket data from going
                // to a finished operation.
                DeviceManager_Pocket_DataReceivedEvent -= LastEventHandler;
            }
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_PocketReader_SetBioThermParam(bool F_Enabled)
        {
            // Follows the same pattern as the erase above, but with no confirmation prompt.
            // F_Enabled is passed straight to the operation, and the cached Pocket settings are
            // not re-read afterwards.
            string ATitle = "Pocket Reader Settings";
            var cts = new CancellationTokenSource();
            AProcessForm = new FProcess(ATitle)
            {
                Message = "Setting parameter...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                })
            };
            DeviceManager_DataReceivedEventHandler LastEventHandler = SettingsManager_Pocket.StartSetingBioThermParamAsync(cts.Token, F_Enabled,
                AByte => DoThreadSendByte(AByte),
                AString => DoThreadSendString(AString),
                IsActive => this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })),
                (IsSuccess, MessageStr) =>
                {
                    // The dialog is closed first, so ShowDialog returns and the handler is removed
                    // before the user reads the result.
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                });
            DeviceManager_Pocket_DataReceivedEvent += LastEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_Pocket_DataReceivedEvent -= LastEventHandler;
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_PocketReader_SetMemoryParam(bool F_Enabled)
        {
            // Follows the same pattern as the BioTherm setter, but after the result is
            // acknowledged the cached Pocket settings are discarded and read again.
            string ATitle = "Pocket Reader Settings";
            var cts = new CancellationTokenSource();
            AProcessForm = new FProcess(ATitle)
            {
                Message = "Setting parameter...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                })
            };
            DeviceManager_DataReceivedEventHandler LastEventHandler = SettingsManager_Pocket.StartSetingMemoryParamAsync(cts.Token, F_Enabled,
                AByte => DoThreadSendByte(AByte),
                AString => DoThreadSendString(AString),
                IsActive => this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })),
                (IsSuccess, MessageStr) =>
                {
                    // These three Invoke calls run in order and each one waits. The Invoke that
                    // shows the modal message box does not return until the user dismisses it, so
                    // the settings re-read starts only after that.
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // A new tSettings replaces the cached values before the read, so controls
                        // no longer hold the values from before the change.
                        Settings_Pocket = new SettingsManager_Pocket.tSettings();
                        DeviceManager_PocketReader_GetSettingsAsync();
                    }));
                });
            DeviceManager_Pocket_DataReceivedEvent += LastEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_Pocket_DataReceivedEvent -= LastEventHandler;
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_PocketReader_SetStoreTempToMemoryEnabledParam(bool F_Enabled)
        {
            // Same flow as SetMemoryParam, but it starts the store-temperature-in-memory operation
            // instead.
            string ATitle = "Pocket Reader Settings";
            var cts = new CancellationTokenSource();
            AProcessForm = new FProcess(ATitle)
            {
                Message = "Setting parameter...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                })
            };
            DeviceManager_DataReceivedEventHandler LastEventHandler = SettingsManager_Pocket.StartSetingStoreTemperatureInMemoryParamAsync(cts.Token, F_Enabled,
                AByte => DoThreadSendByte(AByte),
                AString => DoThreadSendString(AString),
                IsActive => this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })),
                (IsSuccess, MessageStr) =>
                {
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(MessageStr, ATitle, MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                    // The re-read runs only after the result message is dismissed, because the
                    // previous Invoke blocks until then.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        Settings_Pocket = new SettingsManager_Pocket.tSettings();
                        DeviceManager_PocketReader_GetSettingsAsync();
                    }));
                });
            DeviceManager_Pocket_DataReceivedEvent += LastEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_Pocket_DataReceivedEvent -= LastEventHandler;
        }
    }

    #region Class: MainForm
    public partial class MainForm : Form
    {
        #region 
        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_InitializeGUI(Panel APanel)
        {
            try
            {
                // The accordion is placed in the caller's panel first. Each RS601 tab panel is
                // then attached to it as a collapsible section.
                APanel.Controls.Add(DeviceControlAccordion_RS601);
                // Every Panel directly on each tab page gets an accordion section captioned with
                // the tab's text. A Panel whose name matches none of the four settings panels
                // still gets a section, but no settings controls.
                foreach (TabPage ATabPage in tabControlDeviceControlRS601.TabPages)
                {
                    foreach (Control AControl in ATabPage.Controls)
                    {
                        if (AControl is Panel)
                        {
                            Panel APanel2 = AControl as Panel;
                            // Layout is suspended while a whole array of controls is added, then
                            // resumed once the panel is attached to the accordion.
                            APanel2.SuspendLayout();
                            if (APanel2.Name.Equals(panelDeviceControlRS601Reader.Name))
                            {
                                // Each settings array is reversed before AddRange, so the control
                                // built first is added to the panel last.
                                APanel2.Controls.AddRange(DeviceManager_RS601Reader_InitializeSettings().Reverse().ToArray());
                            }
                            else if (APanel2.Name.Equals(panelDeviceControlRS601Display.Name))
                            {
                                APanel2.Controls.AddRange(DeviceManager_RS601Display_InitializeSettings().Reverse().ToArray());
                            }
                            else if (APanel2.Name.Equals(panelDeviceControlRS601Comm.Name))
                            {
                                APanel2.Controls.AddRange(DeviceManager_RS601Comm_InitializeSettings().Reverse().ToArray());
                            }
                            else if (APanel2.Name.Equals(panelDeviceControlRS601Memory.Name))
                            {
                                APanel2.Controls.AddRange(DeviceManager_RS601Memory_InitializeSettings().Reverse().ToArray());
                            }
                            // The returned check box opens and closes the section. Its Tag holds
                            // the panel name so a CheckedChanged handler can tell which section
                            // changed.
                            CheckBox ACheckBox = DeviceManager_AddDeviceAccordionPanel(DeviceControlAccordion_RS601, APanel2, ATabPage.Text);
                            // DeviceControlAccordionControls_RS601 is the list that the
                            // disconnection and tab handlers walk to collapse every section.
                            DeviceControlAccordionControls_RS601.Add(ACheckBox);
                            ACheckBox.Tag = APanel2.Name;
                            ACheckBox.CheckedChanged += new EventHandler(DeviceManager_AccordionCheckBoxCheckedChanged);
                            APanel2.ResumeLayout();
                        }
                    }
                }
            }
            catch { }
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_AccordionCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The casts and null checks mean only a CheckBox whose Tag is a string is
                // considered.
                if (sender is CheckBox)
                {
                    CheckBox ACheckBox = sender as CheckBox;
                    if (ACheckBox != null && ACheckBox.Tag is string)
                    {
                        string PanelTag;
                        if ((PanelTag = ACheckBox.Tag as string) != null)
                        {
                            // Only the four RS601 settings panels qualify; any other tag is
                            // ignored.
                            if (PanelTag.Equals(panelDeviceControlRS601Reader.Name) ||
                                PanelTag.Equals(panelDeviceControlRS601Display.Name) ||
                                PanelTag.Equals(panelDeviceControlRS601Comm.Name) ||
                                PanelTag.Equals(panelDeviceControlRS601Memory.Name))
                            {
                                // Only checking a box starts a read, and only while Settings_RS601
                                // is not fully valid. Unchecking does nothing. Whichever of the
                                // four panels is opened, the same full reader settings read is
                                // started.
                                if (ACheckBox.Checked == true && !Settings_RS601.AllValid)
                                {
                                    DeviceManager_RS601Reader_GetSettingsAsync();
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_SystemTimerTick()
        {
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_DoUponConnection()
        {
            // A fresh tSettings replaces values left from a previous device. The update event,
            // raised without warnings, pushes that blank state into the controls before the read
            // starts.
            Settings_RS601 = new SettingsManager_RS601.tSettings();
            DeviceManager_RS601_UpdateParamsEvent?.Invoke(false);
            DeviceManager_RS601Reader_GetSettingsAsync();
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_DoUponDisconnection()
        {
            // Setting Checked to false raises CheckedChanged for each box that was open. Null
            // entries in the list are skipped.
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_RS601)
            {
                if (ACheckBox != null)
                    ACheckBox.Checked = false;
            }
            // The cached settings are reset and pushed to the controls so they stop showing the
            // disconnected reader's values.
            Settings_RS601 = new SettingsManager_RS601.tSettings();
            DeviceManager_RS601_UpdateParamsEvent?.Invoke(false);
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_DoUponEnteringDMTab()
        {
            // Every section is collapsed on entering the tab, so a section is reopened, and its
            // read check runs again, only by the user.
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_RS601)
            {
                if (ACheckBox != null)
                    ACheckBox.Checked = false;
            }
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_DoUponLeavingDMTab()
        {
            // Leaving the tab collapses every section in the same way as entering it.
            foreach (CheckBox ACheckBox in DeviceControlAccordionControls_RS601)
            {
                if (ACheckBox != null)
                    ACheckBox.Checked = false;
            }
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_ProcessReceived(string AString)
        {
            // The received text goes to every handler subscribed to the RS601 data event, for
            // example the date/time handler while its dialog is open. With no subscriber, the
            // null-conditional call drops the text.
            DeviceManager_RS601_DataReceivedEvent?.Invoke(AString);
        }

        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_RefreshSettings()
        {
            // Unlike the connection path, this does not raise the update event before starting the
            // read.
            Settings_RS601 = new SettingsManager_RS601.tSettings();
            DeviceManager_RS601Reader_GetSettingsAsync();
        }
        #endregion

        #region Devices: RS601: Reader Settings
        //--------------------------------------------------------------------------
        private Control[] DeviceManager_RS601Reader_InitializeSettings()
        {
            // i gives each control its position index, 0 through 10, in the same order as the
            // array returned at the end.
            int i = 0;

            SettingsManager_Layouts.SingleButtonCommand DRFDateTimeControl = new SettingsManager_Layouts.SingleButtonCommand(i++, "Set Reader Date/Time From Computer Clock", new Action(() =>
            {
                // The button runs the modal date/time sync defined below.
                DeviceManager_RS601_SetDateTimeAsync();
            }));
            // The numeric value is sent as decimal text, so 5 becomes "A5\r". Unlike the choice
            // handlers, this setter does not store the value in Settings_RS601.
            SettingsManager_Layouts.NumericParameter ReadTimeParam = new SettingsManager_Layouts.NumericParameter(i++, Settings_RS601.ReadTime,
                new Action<SettingsManager_BaseParam, decimal>((SettingsManager_BaseParam SettingsParam, decimal SetValue) =>
                {
                    DoSendString('A' + SetValue.ToString() + "\r");
                }));

            SettingsManager_Layouts.ComboBoxParameter DateFormatParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.DateFormat,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    // Date format and separator both send 'Z' with GetDateTimeParamValue. The
                    // field is stored first so that value reflects the new choice. A value of 10
                    // is sent as "Z0A\r", because X2 pads to two uppercase hex digits.
                    Settings_RS601.DateFormat.ParamValue = SetValue;
                    DoSendString('Z' + Settings_RS601.GetDateTimeParamValue().ToString("X2") + '\r');
                }));
            SettingsManager_Layouts.ComboBoxParameter DateSeparatorParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.DateSeparator,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    // The separator shares the 'Z' command with date format; storing the field
                    // before sending keeps the other setting's current value in the same command.
                    Settings_RS601.DateSeparator.ParamValue = SetValue;
                    DoSendString('Z' + Settings_RS601.GetDateTimeParamValue().ToString("X2") + '\r');
                }));

            SettingsManager_Layouts.NumericParameter PowerOffTimeParam = new SettingsManager_Layouts.NumericParameter(i++, Settings_RS601.PowerOffTime,
                new Action<SettingsManager_BaseParam, decimal>((SettingsManager_BaseParam SettingsParam, decimal SetValue) =>
                {
                    // The decimal is cast to int, which truncates toward zero. For example, 30.7
                    // becomes 30 and is sent as "O1E\r". The value is not stored in
                    // Settings_RS601.
                    DoSendString('O' + ((int)SetValue).ToString("X2") + '\r');
                }));

            SettingsManager_Layouts.ComboBoxParameter BeeperModeParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.BeeperMode,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    // Beeper mode, read mode, date/time format, wireless sync, power-on read state
                    // and power serial message all send 'I' with GetIParamValue as four hex
                    // digits. A value of 0x0123 goes out as "I0123\r". Each setter stores its
                    // field first, so the combined value includes the change.
                    Settings_RS601.BeeperMode.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));
            SettingsManager_Layouts.ComboBoxParameter ReadModeParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.ReadMode,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    Settings_RS601.ReadMode.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));
            SettingsManager_Layouts.ComboBoxParameter DateTimeFormatParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.DateTimeFormat,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    Settings_RS601.DateTimeFormat.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));
            SettingsManager_Layouts.ToggleSwitchParameter WirelessSyncParam = new SettingsManager_Layouts.ToggleSwitchParameter(i++, Settings_RS601.WirelessSync,
                new Action<SettingsManager_ToggleSwitchParam, bool>((SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    // A toggle sets a bool field and then resends the same 'I' value that the
                    // choice settings use.
                    Settings_RS601.WirelessSync.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));
            SettingsManager_Layouts.ComboBoxParameter PowerOnReadStateParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.PowerOnReadState,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    Settings_RS601.PowerOnReadState.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));
            SettingsManager_Layouts.ToggleSwitchParameter PowerSerialMessageParam = new SettingsManager_Layouts.ToggleSwitchParameter(i++, Settings_RS601.PowerSerialMessage,
                new Action<SettingsManager_ToggleSwitchParam, bool>((SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    Settings_RS601.PowerSerialMessage.ParamValue = SetValue;
                    DoSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                }));

            //-----------------------
            DeviceManager_RS601_UpdateParamsEvent += new DeviceManager_UpdateParamsEventHandler((F_ShowWarnings) =>
            {
                // Numeric parameters are cast to SettingsManager_IntParam for UpdateValue.
                // F_ShowWarnings is passed through unchanged to every control.
                ReadTimeParam.UpdateValue((SettingsManager_IntParam)Settings_RS601.ReadTime, F_ShowWarnings);
                DateFormatParam.UpdateValue(Settings_RS601.DateFormat, F_ShowWarnings);
                DateSeparatorParam.UpdateValue(Settings_RS601.DateSeparator, F_ShowWarnings);
                PowerOffTimeParam.UpdateValue((SettingsManager_IntParam)Settings_RS601.PowerOffTime, F_ShowWarnings);
                BeeperModeParam.UpdateValue(Settings_RS601.BeeperMode, F_ShowWarnings);
                ReadModeParam.UpdateValue(Settings_RS601.ReadMode, F_ShowWarnings);
                DateTimeFormatParam.UpdateValue(Settings_RS601.DateTimeFormat, F_ShowWarnings);
                WirelessSyncParam.UpdateValue(Settings_RS601.WirelessSync, F_ShowWarnings);
                PowerOnReadStateParam.UpdateValue(Settings_RS601.PowerOnReadState, F_ShowWarnings);
                PowerSerialMessageParam.UpdateValue(Settings_RS601.PowerSerialMessage, F_ShowWarnings);
            });

            // The array order matches the index order set by i; InitializeGUI reverses it when
            // adding the controls to the panel.
            return new Control[] { DRFDateTimeControl, ReadTimeParam, DateFormatParam, DateSeparatorParam, PowerOffTimeParam,
                                                       BeeperModeParam, ReadModeParam, DateTimeFormatParam, WirelessSyncParam,
                                                       PowerOnReadStateParam, PowerSerialMessageParam};
        }
        #endregion

        #region Devices: RS601: Reader Settings: Date/Time
        //--------------------------------------------------------------------------
        private void DeviceManager_RS601_SetDateTimeAsync()
        {
            // The token is cancelled from the dialog's Cancel callback. The time sent is
            // DateTime.Now, taken once when the operation starts.
            var cts = new CancellationTokenSource();
            AProcessForm = new FProcess("Reader Date/Time")
            {
                Message = "Syncronizing reader date/time...",
                OnCancel = new FProcess.OnCancelDelegate(() =>
                {
                    AProcessForm.SetMessage("Cancelling...");
                    cts.Cancel();
                    return false;
                })
            };
            // This operation gets a message callback in addition to the send, animation and
            // completion callbacks. It returns the handler that consumes RS601 replies.
            DeviceManager_DataReceivedEventHandler LastEventHandler = SettingsManager_RS601.StartSettingDateTimeAsync(cts.Token, DateTime.Now,
                AString => DoThreadSendString(AString),
                IsActive => this.Invoke(new MethodInvoker(() => { AProcessForm?.AnimationVisible(IsActive); })),
                AMessage => this.Invoke(new MethodInvoker(() => { AProcessForm?.SetMessage(AMessage); })),
                (IsSuccess, MessageStr) =>
                {
                    // The finishing step runs whatever the success flag is. It first puts the
                    // dialog back into a busy state for the follow-up commands.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        AProcessForm?.AnimationVisible(true);
                        AProcessForm?.SetMessage("Returning configured reader parameters...");
                    }));
                    // The 'Z' and 'I' values are resent from Settings_RS601 after the date/time
                    // operation, so the reader gets the format and mode values the application
                    // holds.
                    DoThreadSendString('Z' + Settings_RS601.GetDateTimeParamValue().ToString("X2") + '\r');
                    // Each sleep blocks the thread running the completion callback for 200 ms.
                    // This spaces the 'Z' command, the 'I' command and the closing of the dialog.
                    Thread.Sleep(200);
                    DoThreadSendString('I' + Settings_RS601.GetIParamValue().ToString("X4") + '\r');
                    Thread.Sleep(200);
                    // The dialog closes only after both follow-up commands are sent. ShowDialog
                    // then returns and the handler is removed.
                    this.Invoke(new MethodInvoker(() => { AProcessForm?.Close(); }));
                    this.Invoke(new MethodInvoker(() =>
                    {
                        MessageBox.Show(MessageStr, "Reader Date/Time", MessageBoxButtons.OK, IsSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                    }));
                });
            // The handler is subscribed to the RS601 data event only while the dialog is shown, so
            // it receives just the replies to this sync.
            DeviceManager_RS601_DataReceivedEvent += LastEventHandler;
            AProcessForm.ShowDialog();
            DeviceManager_RS601_DataReceivedEvent -= LastEventHandler;
        }

        #endregion

        #region Devices: RS601: Reader Display
        //--------------------------------------------------------------------------
        private Control[] DeviceManager_RS601Display_InitializeSettings()
        {
            // i gives the five display controls indices 0 through 4, in the order of the returned
            // array.
            int i = 0;

            SettingsManager_Layouts.ComboBoxParameter LCDFormatParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.LCDFormat,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    // All five display settings send 'Y' with GetYParamValue as two hex digits; a
                    // value of 0x12 goes out as "Y12\r". Each setter stores its field first, so
                    // the combined value carries the change.
                    Settings_RS601.LCDFormat.ParamValue = SetValue;
                    DoSendString('Y' + Settings_RS601.GetYParamValue().ToString("X2") + '\r');
                }));
            SettingsManager_Layouts.ToggleSwitchParameter LastTagParam = new SettingsManager_Layouts.ToggleSwitchParameter(i++, Settings_RS601.LastTag,
                new Action<SettingsManager_ToggleSwitchParam, bool>((SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    // A toggle stores its bool and resends the same 'Y' value that the display
                    // choices use.
                    Settings_RS601.LastTag.ParamValue = SetValue;
                    DoSendString('Y' + Settings_RS601.GetYParamValue().ToString("X2") + '\r');
                }));
            SettingsManager_Layouts.ComboBoxParameter CountryCodeParam = new SettingsManager_Layouts.ComboBoxParameter(i++, Settings_RS601.LCDCountryCode,
                new Action<SettingsManager_ChoiceParam, int>((SettingsManager_ChoiceParam SettingsParam, int SetValue) =>
                {
                    Settings_RS601.LCDCountryCode.ParamValue = SetValue;
                    DoSendString('Y' + Settings_RS601.GetYParamValue().ToString("X2") + '\r');
                }));
            SettingsManager_Layouts.ToggleSwitchParameter LeadingZerosParam = new SettingsManager_Layouts.ToggleSwitchParameter(i++, Settings_RS601.LCDLeadingZeros,
                new Action<SettingsManager_ToggleSwitchParam, bool>((SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    Settings_RS601.LCDLeadingZeros.ParamValue = SetValue;
                    DoSendString('Y' + Settings_RS601.GetYParamValue().ToString("X2") + '\r');
                }));
            SettingsManager_Layouts.ToggleSwitchParameter FHADisplayParam = new SettingsManager_Layouts.ToggleSwitchParameter(i++, Settings_RS601.FHADisplay,
                new Action<SettingsManager_ToggleSwitchParam, bool>((SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) =>
                {
                    Settings_RS601.FHADisplay.ParamValue = SetValue;
                    DoSendString('Y' + Settings_RS601.GetYParamValue().ToString("X2") + '\r');
                }));

            //-----------------------
            DeviceManager_RS601_UpdateParamsEvent += new DeviceManager_UpdateParamsEventHandler((F_ShowWarnings) =>
            {
                LCDFormatParam.UpdateValue(Settings_RS601.LCDFormat, F_ShowWarnings);
                LastTagParam.UpdateValue(Settings_RS601.LastTag, F_ShowWarnings);
                CountryCodeParam.UpdateValue(Settings_RS601.LCDCountryCode, F_ShowWarnings);
                LeadingZerosParam.UpdateValue(Settings_RS601.LCDLeadingZeros, F_ShowWarnings);
                FHADisplayParam.UpdateValue(Settings_RS601.FHADisplay, F_ShowWarnings);
            });

            // InitializeGUI reverses this array before adding it to the display panel.
            return new Control[] { LCDFormatParam, LastTagParam, CountryCodeParam, LeadingZerosParam, FHADisplayParam };
        }
        #endregion
    }
    #endregion
}
