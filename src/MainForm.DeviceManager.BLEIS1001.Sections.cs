/*
 * Builds the controls for five settings sections of an IS1001 reader: reader, antenna,
 * communication, memory and reports. Each method numbers its widgets in creation order with a
 * local counter and gives editable widgets callbacks that send a command string through
 * DoSendString, usually the one built by the setting's own Command method. Each method also adds a
 * handler to DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent that copies values from
 * Settings_BLEIS1001_IS1001 back into its widgets. A method must run before that event is raised
 * for its widgets to be refreshed, and each call adds one more handler.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

using static System.Windows.Forms.VisualStyles.VisualStyleElement.Header;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds the reader section: clock sync, mode and ID settings, auto standby voltages and
        /// schedule, idling time, firmware update and factory reset, in that order.
        /// </summary>
        Control[] DeviceManager_BLEIS1001_IS1001Reader_InitializeSettings()
        {
            // Widget index passed to each constructor; post-increment gives 0 to the first widget,
            // 1 to the next and so on, matching the order of the returned array.
            int Widget = 0;
            // Button with no stored value; a click runs the date/time setter and nothing else, so
            // no command string is built here.
            SettingsManager_Layouts.SingleButtonCommand TimeUpdateFromPC = new SettingsManager_Layouts.SingleButtonCommand(Widget++, "Set IS1001 Reader Date/Time From Computer Clock", () =>
            {
                DeviceManager_BLEIS1001_IS1001Reader_SetDateTimeAsync();
            });
            // The callback gets the setting and the selected index, and sends whatever command the
            // setting builds for that index.
            SettingsManager_Layouts.ComboBoxParameter OperationModeParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.OperationMode, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Numeric edits are turned into a command by the setting itself, so any limits or
            // formatting live in the setting, not here.
            SettingsManager_Layouts.NumericParameter ReaderIDParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.ReaderID, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // The toggle's new state is turned into a command by the setting and sent as is.
            SettingsManager_Layouts.ToggleSwitchParameter ReaderBeeperParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.ReaderBeeper, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter TagDisplayFormatParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.TagDisplayFormat, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter SyncModeParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.SyncMode, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Edits two linked values at once; the callback validates them here and builds the
            // command by hand instead of calling Command.
            SettingsManager_Layouts.DoubleNumericParameter AutoStandbyVoltagesParam = new SettingsManager_Layouts.DoubleNumericParameter(Widget++, "Auto Standby Voltages:", Settings_BLEIS1001_IS1001.AutoStandbyVoltageLow, Settings_BLEIS1001_IS1001.AutoStandbyVoltageHigh, (SettingsManager_BaseParam SettingsParam1, decimal SetValue1, SettingsManager_BaseParam SettingsParam2, decimal SetValue2) => {
                // Low must be in 16 to 24 and high in 17 to 25; anything outside either range only
                // shows an error and sends nothing.
                if ((SetValue1 >= 16) && (SetValue1 <= 24) && (SetValue2 >= 17) && (SetValue2 <= 25))
                {
                    // Low must be strictly below high; equal values such as 20 and 20 fall to the
                    // deactivation error.
                    if (SetValue1 < SetValue2)
                    {
                        // High may be at most 5 above low. With 18 and 23, 18 + 5 = 23 passes;
                        // with 18 and 24, 23 is below 24 and the activation error is shown.
                        if ((SetValue1 + 5) >= SetValue2)
                        {
                            // Sends both values in one command, low first, ending with a carriage
                            // return; 18 and 23 give "RSV18,23\r".
                            DoSendString("RSV" + SetValue1.ToString() + "," + SetValue2.ToString() + "\r");
                        }
                        else
                        {
                            // Shown when the gap between the two values is more than 5.
                            MessageBox.Show("Auto Standby Activation Setting Is Too Low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    } else
                    {
                        // Shown when low is not below high.
                        MessageBox.Show("Auto Standby Deactivation Setting Is Too Low", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                } else
                {
                    // Shown when either value is outside its range; the text lists both ranges.
                    MessageBox.Show("Incorrect Parameter, Use 16 - 24, 17 - 25", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }) { ParamWidth = 80 };
            // The "HH:00:00" format shows only the hour, so the picker holds a whole number of
            // hours.
            SettingsManager_Layouts.DateTimeParameter StandbyStartTimeParam = new SettingsManager_Layouts.DateTimeParameter(Widget++, "HH:00:00", Settings_BLEIS1001_IS1001.StandbyStartTime, (SettingsManager_BaseParam SettingsParam, DateTime SetValue) => {
                // Stores the picked time as hours since DateTimePicker.MinimumDateTime; picking
                // 06:00 on that day stores 6. This write must come before the send below, which
                // reads the stored value.
                Settings_BLEIS1001_IS1001.StandbyStartTime.ParamValue = (decimal)(SetValue - DateTimePicker.MinimumDateTime).TotalHours;
                // Start and duration go out together, so this callback also resends the stored
                // duration; the int cast drops any fraction and D2 pads to two digits, so start 6
                // and duration 8 give "RPS06,08\r".
                DoSendString("RPS" + ((int)Settings_BLEIS1001_IS1001.StandbyStartTime.ParamValue).ToString("D2") + "," + ((int)Settings_BLEIS1001_IS1001.StandbyDuration.ParamValue).ToString("D2") + "\r");
            }) { ParamWidth = 100 };
            // Same hour-only picker as the start time, feeding the same command.
            SettingsManager_Layouts.DateTimeParameter StandbyDurationParam = new SettingsManager_Layouts.DateTimeParameter(Widget++, "HH:00:00", Settings_BLEIS1001_IS1001.StandbyDuration, (SettingsManager_BaseParam SettingsParam, DateTime SetValue) => {
                // Converts the picked time to hours the same way as the start time and stores it
                // before the send reads it back.
                Settings_BLEIS1001_IS1001.StandbyDuration.ParamValue = (decimal)(SetValue - DateTimePicker.MinimumDateTime).TotalHours;
                // Sends the same two-value command as the start time callback, so changing either
                // picker sends both current values.
                DoSendString("RPS" + ((int)Settings_BLEIS1001_IS1001.StandbyStartTime.ParamValue).ToString("D2") + "," + ((int)Settings_BLEIS1001_IS1001.StandbyDuration.ParamValue).ToString("D2") + "\r");
            }) { ParamWidth = 100 };
            // Plain numeric setting; the setting builds the command.
            SettingsManager_Layouts.NumericParameter IdlingTimeParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.IdlingTime, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // The button text passed to the callback is not used; the update is started with a
            // null argument.
            SettingsManager_Layouts.SingleButtonParameter FirmwareUpdate = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Firmware Update:", "Update", (string AButtonText) => {
                DeviceManager_BLEIS1001_IS1001Reader_StartReaderUpdate(null);
            });
            // Factory reset goes through its own method rather than a fixed command string here.
            SettingsManager_Layouts.SingleButtonParameter FactoryDefault = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Reset To Factory Default Parameters:", "Reset", (string AButtonText) => {
                DeviceManager_BLEIS1001_IS1001Reader_ResetFactoryDefaults();
            });
            // Runs whenever the update event is raised; F_ShowWarnings is passed through to every
            // widget update unchanged.
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                OperationModeParam.UpdateValue(Settings_BLEIS1001_IS1001.OperationMode, F_ShowWarnings);
                ReaderIDParam.UpdateValue(Settings_BLEIS1001_IS1001.ReaderID, F_ShowWarnings);
                ReaderBeeperParam.UpdateValue(Settings_BLEIS1001_IS1001.ReaderBeeper, F_ShowWarnings);
                TagDisplayFormatParam.UpdateValue(Settings_BLEIS1001_IS1001.TagDisplayFormat, F_ShowWarnings);
                SyncModeParam.UpdateValue(Settings_BLEIS1001_IS1001.SyncMode, F_ShowWarnings);
                // A model name containing "12V" pins both voltage limits to single values, 10 for
                // low and 11 for high. ParamValid is checked first so ParamValue is only read when
                // marked valid.
                if (Settings_BLEIS1001_IS1001.ReaderModel.ParamValid && Settings_BLEIS1001_IS1001.ReaderModel.ParamValue.Contains("12V"))
                {
                    // Minimum and maximum of the first value both set to 10, leaving one allowed
                    // value.
                    AutoStandbyVoltagesParam.OverrideMinMax1(10, 10);
                    // Both limits of the second value set to 11.
                    AutoStandbyVoltagesParam.OverrideMinMax2(11, 11);
                }
                // Runs after any override so the new limits are already set when the stored values
                // are loaded.
                AutoStandbyVoltagesParam.UpdateValues(Settings_BLEIS1001_IS1001.AutoStandbyVoltageLow, Settings_BLEIS1001_IS1001.AutoStandbyVoltageHigh, F_ShowWarnings);
                // The voltage widget is editable only when the model is known and not a 12V one;
                // an unknown model also leaves it disabled.
                AutoStandbyVoltagesParam.Enabled = Settings_BLEIS1001_IS1001.ReaderModel.ParamValid && !Settings_BLEIS1001_IS1001.ReaderModel.ParamValue.Contains("12V");
                // Turns stored hours back into a time on DateTimePicker.MinimumDateTime, the
                // reverse of the conversion in the callback; 6 becomes 06:00.
                StandbyStartTimeParam.UpdateValue(Settings_BLEIS1001_IS1001.StandbyStartTime, F_ShowWarnings, (decimal x) => DateTimePicker.MinimumDateTime.AddHours((double)x));
                // Uses the same hours-to-time conversion as the start time.
                StandbyDurationParam.UpdateValue(Settings_BLEIS1001_IS1001.StandbyDuration, F_ShowWarnings, (decimal x) => DateTimePicker.MinimumDateTime.AddHours((double)x));
                IdlingTimeParam.UpdateValue(Settings_BLEIS1001_IS1001.IdlingTime, F_ShowWarnings);
            };
            // The array lists every widget created above, in the same order as their Widget
            // indexes.
            Control[] Controls = new Control[]
            {
                TimeUpdateFromPC,
                OperationModeParam,
                ReaderIDParam,
                ReaderBeeperParam,
                TagDisplayFormatParam,
                SyncModeParam,
                AutoStandbyVoltagesParam,
                StandbyStartTimeParam,
                StandbyDurationParam,
                IdlingTimeParam,
                FirmwareUpdate,
                FactoryDefault,
            };
            return Controls;
        }
        /// <summary>
        /// Builds the antenna section: a full tune command, exciter and tuning settings, tag type
        /// detection switches, counters, scan and unique timing, and VTT settings.
        /// </summary>
        Control[] DeviceManager_BLEIS1001_IS1001Antenna_InitializeSettings()
        {
            // Restarts numbering at 0 for this section.
            int Widget = 0;
            SettingsManager_Layouts.SingleButtonCommand PerformAntennaFullTuneCommand = new SettingsManager_Layouts.SingleButtonCommand(Widget++, "Perform Antenna Full Tune", () =>
            {
                // The flag is set before AFT is sent and is not cleared anywhere in this file.
                Settings_BLEIS1001_AntennaTuningInitiated = true;
                DoSendString("AFT\r");
            });
            // Exciter level; its enabled state is set in the update handler below.
            SettingsManager_Layouts.NumericParameter ExciterLevelParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.ExciterLevel, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter DynamicTuningParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.DynamicTuning, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter TuningCapacitorsParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.TuningCapacitors, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter TargetPhaseParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.TargetPhase, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter DeviationParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.Deviation, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter HDXDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.HDXDetection, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter FastagDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.FastagDetection, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter BioThermDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.BioThermDetection, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter TagSignalDetectionParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.TagSignalDetection, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Combo setting whose selected index is turned into a command by the setting.
            SettingsManager_Layouts.ComboBoxParameter DetectionEfficyTestParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.DetectionEfficyTest, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter DetectionCounterParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.DetectionCounter, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter FDXBScanTimeParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.FDXBScanTime, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter UniqueModeParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.UniqueMode, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter UniqueDelayParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.UniqueDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ComboBoxParameter VTTParam = new SettingsManager_Layouts.ComboBoxParameter(Widget++, Settings_BLEIS1001_IS1001.VTT, (SettingsManager_ChoiceParam SettingsParam, int SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter VTTLevelParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.VTTLevel, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter VTTDelayParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.VTTDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Handler that refreshes every antenna widget from the stored settings on each raise
            // of the update event.
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                ExciterLevelParam.UpdateValue(Settings_BLEIS1001_IS1001.ExciterLevel, F_ShowWarnings);
                // Same rule as the reader voltages: editable only for a known model without "12V"
                // in its name, set after the value is loaded.
                ExciterLevelParam.Enabled = Settings_BLEIS1001_IS1001.ReaderModel.ParamValid && !Settings_BLEIS1001_IS1001.ReaderModel.ParamValue.Contains("12V");
                DynamicTuningParam.UpdateValue(Settings_BLEIS1001_IS1001.DynamicTuning, F_ShowWarnings);
                TuningCapacitorsParam.UpdateValue(Settings_BLEIS1001_IS1001.TuningCapacitors, F_ShowWarnings);
                TargetPhaseParam.UpdateValue(Settings_BLEIS1001_IS1001.TargetPhase, F_ShowWarnings);
                DeviationParam.UpdateValue(Settings_BLEIS1001_IS1001.Deviation, F_ShowWarnings);
                HDXDetectionParam.UpdateValue(Settings_BLEIS1001_IS1001.HDXDetection, F_ShowWarnings);
                FastagDetectionParam.UpdateValue(Settings_BLEIS1001_IS1001.FastagDetection, F_ShowWarnings);
                BioThermDetectionParam.UpdateValue(Settings_BLEIS1001_IS1001.BioThermDetection, F_ShowWarnings);
                TagSignalDetectionParam.UpdateValue(Settings_BLEIS1001_IS1001.TagSignalDetection, F_ShowWarnings);
                DetectionEfficyTestParam.UpdateValue(Settings_BLEIS1001_IS1001.DetectionEfficyTest, F_ShowWarnings);
                DetectionCounterParam.UpdateValue(Settings_BLEIS1001_IS1001.DetectionCounter, F_ShowWarnings);
                FDXBScanTimeParam.UpdateValue(Settings_BLEIS1001_IS1001.FDXBScanTime, F_ShowWarnings);
                UniqueModeParam.UpdateValue(Settings_BLEIS1001_IS1001.UniqueMode, F_ShowWarnings);
                UniqueDelayParam.UpdateValue(Settings_BLEIS1001_IS1001.UniqueDelay, F_ShowWarnings);
                VTTParam.UpdateValue(Settings_BLEIS1001_IS1001.VTT, F_ShowWarnings);
                VTTLevelParam.UpdateValue(Settings_BLEIS1001_IS1001.VTTLevel, F_ShowWarnings);
                VTTDelayParam.UpdateValue(Settings_BLEIS1001_IS1001.VTTDelay, F_ShowWarnings);
            };
            // Widget order in the array follows the Widget indexes assigned above.
            Control[] Controls = new Control[]
            {
                PerformAntennaFullTuneCommand,
                ExciterLevelParam,
                DynamicTuningParam,
                TuningCapacitorsParam,
                TargetPhaseParam,
                DeviationParam,
                HDXDetectionParam,
                FastagDetectionParam,
                BioThermDetectionParam,
                TagSignalDetectionParam,
                DetectionEfficyTestParam,
                DetectionCounterParam,
                FDXBScanTimeParam,
                UniqueModeParam,
                UniqueDelayParam,
                VTTParam,
                VTTLevelParam,
                VTTDelayParam,
        };
            return Controls;
        }
        /// <summary>
        /// Builds the communication section: three switches choosing which output types go to the
        /// local port.
        /// </summary>
        Control[] DeviceManager_BLEIS1001_IS1001Comm_InitializeSettings()
        {
            int Widget = 0;
            // Each switch sends its setting's command for the new on or off state.
            SettingsManager_Layouts.ToggleSwitchParameter TagsDisplayParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.TagsToLocalPort, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter AlarmsToUSBParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.AlarmsToLocalPort, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter MessagesToUSBParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.MessagesToLocalPort, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Refreshes the three switches from the stored settings on each update event.
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                TagsDisplayParam.UpdateValue(Settings_BLEIS1001_IS1001.TagsToLocalPort, F_ShowWarnings);
                AlarmsToUSBParam.UpdateValue(Settings_BLEIS1001_IS1001.AlarmsToLocalPort, F_ShowWarnings);
                MessagesToUSBParam.UpdateValue(Settings_BLEIS1001_IS1001.MessagesToLocalPort, F_ShowWarnings);
            };
            Control[] Controls = new Control[]
            {
                TagsDisplayParam,
                AlarmsToUSBParam,
                MessagesToUSBParam,
            };
            return Controls;
        }
        /// <summary>
        /// Builds the memory section: three download buttons, an erase button and three switches
        /// that choose what gets stored.
        /// </summary>
        Control[] DeviceManager_BLEIS1001_IS1001Memory_InitializeSettings()
        {
            int Widget = 0;
            // Download buttons send fixed commands with a carriage return and keep no state here;
            // the replies are handled elsewhere.
            SettingsManager_Layouts.SingleButtonParameter DownloadEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Download Entire Memory", "Start", (string AButtonText) => {
                DoSendString("MED\r");
            });
            SettingsManager_Layouts.SingleButtonParameter DownloadTagsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Download Tags Memory", "Start", (string AButtonText) => {
                DoSendString("MTD\r");
            });
            SettingsManager_Layouts.SingleButtonParameter DownloadStatusReportsMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Download Status Reports Memory", "Start", (string AButtonText) => {
                DoSendString("MSD\r");
            });
            // Unlike the downloads, erase goes through a separate method instead of sending a
            // fixed string here.
            SettingsManager_Layouts.SingleButtonParameter EraseEntireMemoryParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Erase Entire Memory", "Start", (string AButtonText) => {
                DeviceManager_BLEIS1001_IS1001Reader_EraseEntireMemory();
            });
            // Store switches send their setting's command and are refreshed by the handler below.
            SettingsManager_Layouts.ToggleSwitchParameter StoreTagsToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.StoreTagsToMemory, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter StoreVTTToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.StoreVTTToMemory, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.ToggleSwitchParameter StoreStatRepsToMemoryParam = new SettingsManager_Layouts.ToggleSwitchParameter(Widget++, Settings_BLEIS1001_IS1001.StoreStatRepMemory, (SettingsManager_ToggleSwitchParam SettingsParam, bool SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Only the three switches are refreshed; the buttons have no stored value.
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                StoreTagsToMemoryParam.UpdateValue(Settings_BLEIS1001_IS1001.StoreTagsToMemory, F_ShowWarnings);
                StoreVTTToMemoryParam.UpdateValue(Settings_BLEIS1001_IS1001.StoreVTTToMemory, F_ShowWarnings);
                StoreStatRepsToMemoryParam.UpdateValue(Settings_BLEIS1001_IS1001.StoreStatRepMemory, F_ShowWarnings);
            };
            Control[] Controls = new Control[]
            {
                DownloadEntireMemoryParam,
                DownloadTagsMemoryParam,
                DownloadStatusReportsMemoryParam,
                EraseEntireMemoryParam,
                StoreTagsToMemoryParam,
                StoreVTTToMemoryParam,
                StoreStatRepsToMemoryParam,
            };
            return Controls;
        }
        /// <summary>
        /// Builds the reports section: five buttons that send fixed report requests and two numeric
        /// report delays.
        /// </summary>
        Control[] DeviceManager_BLEIS1001_IS1001Reports_InitializeSettings()
        {
            int Widget = 0;
            // Each report button sends a three-letter command ending in a carriage return; the
            // button text passed in is not used.
            SettingsManager_Layouts.SingleButtonParameter FullStatusParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Report Full Status", "Send", (string AButtonText) => {
                DoSendString("RFS\r");
            });
            SettingsManager_Layouts.SingleButtonParameter FirmwareVersionParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Report Firmware Version", "Send", (string AButtonText) => {
                DoSendString("RFV\r");
            });
            SettingsManager_Layouts.SingleButtonParameter RTCTimeDateParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Report Reader Date And Time", "Send", (string AButtonText) => {
                DoSendString("RDT\r");
            });
            SettingsManager_Layouts.SingleButtonParameter NoiseStatusParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Report Noise Status", "Send", (string AButtonText) => {
                DoSendString("RNS\r");
            });
            SettingsManager_Layouts.SingleButtonParameter DiagnosticDataParam = new SettingsManager_Layouts.SingleButtonParameter(Widget++, "Report Diagnostic Data", "Send", (string AButtonText) => {
                DoSendString("RDD\r");
            });
            // Delay values go through the setting's Command method, like the other numeric
            // settings.
            SettingsManager_Layouts.NumericParameter NoiseReportDelayParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.NoiseReportsDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            SettingsManager_Layouts.NumericParameter StatusReportDelayParam = new SettingsManager_Layouts.NumericParameter(Widget++, Settings_BLEIS1001_IS1001.StatusReportsDelay, (SettingsManager_BaseParam SettingsParam, decimal SetValue) => { DoSendString(SettingsParam.Command(SetValue)); });
            // Only the two delay widgets have stored values to refresh on the update event.
            DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent += (F_ShowWarnings) =>
            {
                NoiseReportDelayParam.UpdateValue(Settings_BLEIS1001_IS1001.NoiseReportsDelay, F_ShowWarnings);
                StatusReportDelayParam.UpdateValue(Settings_BLEIS1001_IS1001.StatusReportsDelay, F_ShowWarnings);
            };
            Control[] Controls = new Control[]
            {
                FullStatusParam,
                FirmwareVersionParam,
                RTCTimeDateParam,
                NoiseStatusParam,
                DiagnosticDataParam,
                NoiseReportDelayParam,
                StatusReportDelayParam,
            };
            return Controls;
        }
    }
}
