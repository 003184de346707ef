/*
 * Builds two hidden settings pages for the ASR650 reader, each a Panel sized to BLEParamsPanel and
 * added to it. Parameter rows are stacked top to bottom, and their labels and controls are aligned
 * in two passes over the panel's controls. Handlers then turn user edits into Base64-decoded
 * command frames sent to the device. Each page ends by filling its rows from
 * Settings_BLEASR650_ASR650Reader, so rows must exist before the alignment, wiring and first read
 * run.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds the general page with identity, mode, scan, RF power and tuning rows, then wires
        /// each editable row to the command that writes its value.
        /// </summary>
        private void BLEASR650ASR650GeneralPanel()
        {
            Panel ParentPanel;
            SettingsManager_Layouts.StatusParameter SerialNumberParam;
            SettingsManager_Layouts.StatusParameter FirmwareVersionParam;
            SettingsManager_Layouts.NumericParameter ReaderIDParam;
            SettingsManager_Layouts.ComboBoxParameter OperationModeParam;
            SettingsManager_Layouts.ComboBoxParameter TagDetectionParam;
            SettingsManager_Layouts.ComboBoxParameter ScanTimeParam;
            SettingsManager_Layouts.SliderParameter ScanSpeedParam;
            SettingsManager_Layouts.ComboBoxParameter RFPowerParam;
            SettingsManager_Layouts.ToggleSwitchParameter PowerOnTuningParam;
            SettingsManager_Layouts.ToggleSwitchParameter BackgroundTuningParam;
            // Running vertical offset; each row is placed at this value and then pushes it down by
            // its own height.
            int ParamsTop = 0;

            // Create New Panel
            ParentPanel = new Panel()
            {
                Name = "BLEASR650ASR650GeneralPanel",
                Location = new System.Drawing.Point(0, 0),
                Visible = false,
                MaximumSize = new System.Drawing.Size(BLEParamsPanel.Width, BLEParamsPanel.Height),
                MinimumSize = new System.Drawing.Size(BLEParamsPanel.Width, BLEParamsPanel.Height),
                Width = BLEParamsPanel.Width,
                Height = BLEParamsPanel.Height,
            };

            // Added hidden with fixed min/max size, so the page always matches the host panel's
            // dimensions.
            BLEParamsPanel.Controls.Add(ParentPanel);

            // Rows stack with no gap: if the serial number row is 30 high, the firmware row lands
            // at y=30 and the next at y=30 plus the firmware row's height.
            SerialNumberParam = new SettingsManager_Layouts.StatusParameter(SettingsManager_BLEASR650.ASR650SerialNumberParam, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += SerialNumberParam.Height;

            FirmwareVersionParam = new SettingsManager_Layouts.StatusParameter(SettingsManager_BLEASR650.ASR650FirmwareVersionParam, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += FirmwareVersionParam.Height;

            ReaderIDParam = new SettingsManager_Layouts.NumericParameter(Settings_BLEASR650_ASR650Reader.ReaderID, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += ReaderIDParam.Height;

            OperationModeParam = new SettingsManager_Layouts.ComboBoxParameter(Settings_BLEASR650_ASR650Reader.OperationMode, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += OperationModeParam.Height;

            TagDetectionParam = new SettingsManager_Layouts.ComboBoxParameter(Settings_BLEASR650_ASR650Reader.TagDetection, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += TagDetectionParam.Height;

            ScanTimeParam = new SettingsManager_Layouts.ComboBoxParameter(Settings_BLEASR650_ASR650Reader.ScanTime, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += ScanTimeParam.Height;

            ScanSpeedParam = new SettingsManager_Layouts.SliderParameter(Settings_BLEASR650_ASR650Reader.ScanSpeed, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += ScanSpeedParam.Height;

            RFPowerParam = new SettingsManager_Layouts.ComboBoxParameter(Settings_BLEASR650_ASR650Reader.RFPower, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += RFPowerParam.Height;

            PowerOnTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter(Settings_BLEASR650_ASR650Reader.PowerOnTuning, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += PowerOnTuningParam.Height;

            BackgroundTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter(Settings_BLEASR650_ASR650Reader.BackgroundTuning, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += BackgroundTuningParam.Height;

            // Called only after every row exists on the panel, and before the layout passes below.
            UpdateASR650ActionBtn(Start_StopbindingSource.Current);

            // First pass finds the widest visible name label, measured with its own font and a
            // 1000-pixel wrap width; hidden labels are ignored so they don't widen the column.
            double LineWidth = 0;
            for (int i = 0; i < ParentPanel.Controls.Count; i++)
            {
                // Get Parameter
                if ((ParentPanel.Controls[i] is SettingsManager_Layouts.GenericParameter Param) && Param.NameLab.Visible)
                {
                    // Get Name Label Width
                    SizeF LineSize = Param.NameLab.CreateGraphics().MeasureString(Param.NameLab.Text, Param.NameLab.Font, 1000);

                    // If bigger, keep it
                    if (LineSize.Width > LineWidth)
                        LineWidth = LineSize.Width;
                }
            }

            // Second pass moves every parameter, visible label or not. If the widest label
            // measured 120.6, each label's Left becomes 135, and its setup control sits 5 pixels
            // past that label's right edge.
            for (int i = 0; i < ParentPanel.Controls.Count; i++)
            {
                // Get Parameter
                if (ParentPanel.Controls[i] is SettingsManager_Layouts.GenericParameter Param)
                {
                    Param.NameLab.Left = (int)LineWidth + 15;
                    Param.SetupControl.Left = Param.NameLab.Left + Param.NameLab.Width + 5;
                    // The optional setup button is right-aligned to the label's right edge, so it
                    // overlaps the label's end rather than taking its own column.
                    if (Param.BSetup != null)
                        Param.BSetup.Left = Param.NameLab.Left + Param.NameLab.Width - Param.BSetup.Width;
                }
            }

            #region Generate Events

            // Sends the command on the calling UI thread with no read-back, so the panel stays
            // enabled and the device configuration is not re-requested.
            void SendCommand(SettingsManager_ChoiceParam SettingsParam, int SetValue)
            {
                DoSendArray(Convert.FromBase64String(SettingsParam.Command(SetValue)));
            }

            // Used for rows whose write should be confirmed. The panel is disabled, and a
            // background task sends the value, waits, asks for the device configuration, then
            // re-enables the panel.
            void SendCommandThread(SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                ParentPanel.Enabled = false;
                Task.Factory.StartNew(() =>
                {
                    DoThreadSendArray(Convert.FromBase64String(SettingsParam.Command(SetValue)));

                    // Gives the device 500 ms to apply the write before the configuration request
                    // is sent.
                    Thread.Sleep(500);

                    DoThreadSendArray(SettingsManager_ASR650.CreateASR650Frame(new byte[] { (byte)ASR650.DeviceConfigGet }));

                    // The task runs off the UI thread, so re-enabling the panel must be marshalled
                    // through Invoke; if the send throws first, this line is not reached and the
                    // panel stays disabled.
                    Invoke(new MethodInvoker(() => { ParentPanel.Enabled = true; }));
                });
            }

           // Refreshes every row from the shared reader settings. Status rows take only the value,
           // while editable rows also get F_ShowWarnings.
           void  ServiceUI_PerformPostSettingRead(bool F_ShowWarnings = false)
           {
                SerialNumberParam.UpdateValue(Settings_BLEASR650_ASR650Reader.SerialNumber);
                FirmwareVersionParam.UpdateValue(Settings_BLEASR650_ASR650Reader.FirmwareVersion);

                // ReaderID is cast to SettingsManager_IntParam here, while it is passed uncast
                // when the row is constructed.
                ReaderIDParam.UpdateValue((SettingsManager_IntParam)Settings_BLEASR650_ASR650Reader.ReaderID, F_ShowWarnings);
                OperationModeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.OperationMode, F_ShowWarnings);
                TagDetectionParam.UpdateValue(Settings_BLEASR650_ASR650Reader.TagDetection, F_ShowWarnings);
                ScanTimeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ScanTime, F_ShowWarnings);
                ScanSpeedParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ScanSpeed, F_ShowWarnings);
                RFPowerParam.UpdateValue(Settings_BLEASR650_ASR650Reader.RFPower, F_ShowWarnings);
                PowerOnTuningParam.UpdateValue(Settings_BLEASR650_ASR650Reader.PowerOnTuning, F_ShowWarnings);
                BackgroundTuningParam.UpdateValue(Settings_BLEASR650_ASR650Reader.BackgroundTuning, F_ShowWarnings);

            }

            // Numeric and slider rows write through the threaded path with a configuration
            // read-back. Combo boxes send on each index change, and toggles send their on/off
            // state directly.
            ReaderIDParam.PerformSettingWrite += delegate { SendCommandThread(ReaderIDParam.GenericParam, ReaderIDParam.ValueNum); };
            // WinForms raises SelectedIndexChanged for programmatic index changes as well as user
            // picks, so any code that sets the index after this point also sends the command.
            OperationModeParam.CB.SelectedIndexChanged += delegate { SendCommand(OperationModeParam.ChoiceParam, OperationModeParam.PosIndex); };
            TagDetectionParam.CB.SelectedIndexChanged += delegate { SendCommand(TagDetectionParam.ChoiceParam, TagDetectionParam.PosIndex); };
            ScanTimeParam.CB.SelectedIndexChanged += delegate { SendCommand(ScanTimeParam.ChoiceParam, ScanTimeParam.PosIndex); };
            ScanSpeedParam.PerformSettingWrite += delegate { SendCommandThread(ScanSpeedParam.GenericParam, ScanSpeedParam.ValueNum); };
            RFPowerParam.CB.SelectedIndexChanged += delegate { SendCommand(RFPowerParam.ChoiceParam, RFPowerParam.PosIndex); };
            // Toggle commands are built from ValueState rather than a numeric value.
            PowerOnTuningParam.PerformSettingWrite += delegate { DoSendArray(Convert.FromBase64String(PowerOnTuningParam.GenericParam.Command(PowerOnTuningParam.ValueState))); };
            BackgroundTuningParam.PerformSettingWrite += delegate { DoSendArray(Convert.FromBase64String(BackgroundTuningParam.GenericParam.Command(BackgroundTuningParam.ValueState))); };

            // Runs once, after all handlers are attached and with warnings off, to show the
            // current settings.
            ServiceUI_PerformPostSettingRead();

            #endregion
        }

        /// <summary>
        /// Builds the multiplexer page: a status row for the MUX type and an antenna selection row
        /// whose write is confirmed by a configuration read-back.
        /// </summary>
        private void BLEASR650ASR650MUXPanel()
        {
            Panel ParentPanel;
            SettingsManager_Layouts.StatusParameter MUXTypeParam;
            SettingsManager_Layouts.ASR650ActiveAntennasParameter ASR650ActiveAntennasParam;
            int ParamsTop = 0;

            // Create New Panel
            ParentPanel = new Panel()
            {
                Name = "BLEASR650ASR650MUXPanel",
                Location = new System.Drawing.Point(0, 0),
                Visible = false,
                MaximumSize = new System.Drawing.Size(BLEParamsPanel.Width, BLEParamsPanel.Height),
                MinimumSize = new System.Drawing.Size(BLEParamsPanel.Width, BLEParamsPanel.Height),
                Width = BLEParamsPanel.Width,
                Height = BLEParamsPanel.Height,
            };

            // Same fixed sizing as the general page, so the two pages line up.
            BLEParamsPanel.Controls.Add(ParentPanel);

            // The MUX type row is read-only, while the antenna row below it is editable.
            MUXTypeParam = new SettingsManager_Layouts.StatusParameter(SettingsManager_BLEASR650.MUXTypeParam, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += MUXTypeParam.Height;

            ASR650ActiveAntennasParam = new SettingsManager_Layouts.ASR650ActiveAntennasParameter(Settings_BLEASR650_ASR650Reader.ActiveAntennas, ParentPanel, new Point(0, ParamsTop));
            ParamsTop += ASR650ActiveAntennasParam.Height;

            UpdateASR650ActionBtn(Start_StopbindingSource.Current);

            double LineWidth = 0;
            // Same two-pass label alignment as the general page, over these two rows.
            for (int i = 0; i < ParentPanel.Controls.Count; i++)
            {
                // Get Parameter
                if ((ParentPanel.Controls[i] is SettingsManager_Layouts.GenericParameter Param) && Param.NameLab.Visible)
                {
                    // Get Name Label Width
                    SizeF LineSize = Param.NameLab.CreateGraphics().MeasureString(Param.NameLab.Text, Param.NameLab.Font, 1000);

                    // If bigger, keep it
                    if (LineSize.Width > LineWidth)
                        LineWidth = LineSize.Width;
                }
            }

            for (int i = 0; i < ParentPanel.Controls.Count; i++)
            {
                // Get Parameter
                if (ParentPanel.Controls[i] is SettingsManager_Layouts.GenericParameter Param)
                {
                    Param.NameLab.Left = (int)LineWidth + 15;
                    Param.SetupControl.Left = Param.NameLab.Left + Param.NameLab.Width + 5;
                    if (Param.BSetup != null)
                        Param.BSetup.Left = Param.NameLab.Left + Param.NameLab.Width - Param.BSetup.Width;
                }
            }

            #region Generate Events

            // The same send, wait 500 ms, request configuration, re-enable sequence as
            // SendCommandThread on the general page. It is local to this method, so it disables
            // only this page's panel.
            void DeviceConfigGetCommand(SettingsManager_BaseParam SettingsParam, decimal SetValue)
            {
                ParentPanel.Enabled = false;
                Task.Factory.StartNew(() =>
                {
                    DoThreadSendArray(Convert.FromBase64String(SettingsParam.Command(SetValue)));

                    Thread.Sleep(500);

                    // The request frame is built from the single DeviceConfigGet byte, independent
                    // of which parameter was written.
                    DoThreadSendArray(SettingsManager_ASR650.CreateASR650Frame(new byte[] { (byte)ASR650.DeviceConfigGet }));

                    Invoke(new MethodInvoker(() => { ParentPanel.Enabled = true; }));
                });
            }

            // Besides refreshing both rows, this recomputes which antenna checkboxes can be
            // changed from the current MUX type.
            void ServiceUI_PerformPostSettingRead(bool F_ShowWarnings = false)
            {
                MUXTypeParam.UpdateValue(Settings_BLEASR650_ASR650Reader.MUXType);
                ASR650ActiveAntennasParam.UpdateValue(Settings_BLEASR650_ASR650Reader.ActiveAntennas, F_ShowWarnings);

                // A MUX type equal to tMUX16Type enables a mask with the low 16 bits set; any
                // other type, including an unread one, enables only the low 8.
                if(Settings_BLEASR650_ASR650Reader.MUXType.paramValue.Equals(SettingsManager_ASR650.tMUX16Type))
                    ASR650ActiveAntennasParam.SetChecksEnabled(0xFFFF);
                else ASR650ActiveAntennasParam.SetChecksEnabled(0xFF);
            }

            // Any change to the antenna selection sends ValueNum as one value and disables the
            // page until the configuration request has been sent.
            ASR650ActiveAntennasParam.PerformSettingWrite += delegate { DeviceConfigGetCommand(ASR650ActiveAntennasParam.GenericParam, ASR650ActiveAntennasParam.ValueNum); };

            // Called once at build time with warnings off. The checkbox mask therefore reflects
            // the MUX type known at that moment and changes only when this function runs again.
            ServiceUI_PerformPostSettingRead();

            #endregion
        }
    }
}
