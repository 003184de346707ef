/*
 * Edits the application settings in a tabbed dialog that works on its own copy, so the caller's
 * object is untouched until it reads the result. The constructor copies the settings, fills the
 * sound lists and picks the opening tab. Before the form loads, the caller fills ScanInSettings
 * with the available columns and the current choice, because the Load handler reads it into the
 * controls. The OK handler writes every control back into Settings and ScanInSettings and sets the
 * dialog result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Settings dialog. It edits a copy of the given settings; the caller copies Settings back
    /// only when the dialog returns OK. The lookup-data copy target is passed in and out by
    /// column name through ScanInSettings.
    /// </summary>
    public partial class FormSettings : Form
    {
        public enum tSettingsPages
        {
            AppSettings,
            ScanIn,
            ScanIn_WriteToExcel
        }

        public class tScanInSettings
        {
            public List<string> ScanInCustomColumnsList = new List<string>();
            public string ScanInCustomColumn = string.Empty;
            public bool F_CopyLookupDataToScanIn = false;
        }

        public tAppSettings Settings;
        public tScanInSettings ScanInSettings;

        public FormSettings(tAppSettings ASettings, tSettingsPages ADefaultPage)
        {
            InitializeComponent();

            Settings = new tAppSettings();
            Settings.CopyFrom(ASettings);
            ScanInSettings = new tScanInSettings();

            // The sound lists hold the SoundType names in declaration order, so a list position
            // equals the stored sound number.
            string[] ASounds = Enum.GetNames(typeof(tSound.SoundType));
            comboBoxUniqueTagSound.Items.AddRange(ASounds);
            comboBoxTagSound.Items.AddRange(ASounds);
            comboBoxLookupTagSound.Items.AddRange(ASounds);

            switch (ADefaultPage)
            {
                case tSettingsPages.ScanIn:
                    tabControlSettings.SelectedTab = tabPageScanIn;
                    break;
                case tSettingsPages.ScanIn_WriteToExcel:
                    tabControlSettings.SelectedTab = tabPageWriteToExcel;
                    break;
                default:
                    tabControlSettings.SelectedTab = tabPageAppSettings;
                    break;
            }
        }

        /// <summary>
        /// Moves each stored value into its control; a value with no matching list entry leaves its
        /// combo box with no selection, which DoGetIndex later treats as keeping the stored value.
        /// </summary>
        private void FormSettings_Load(object sender, EventArgs e)
        {
            DoSelectIndex(comboBoxDateFormat, Settings.DateFormat);
            DoSelectIndex(comboBoxAntennaIDFormat, Settings.AntennaIDFormat);
            checkBoxDisplayRawCommunication.Checked = Settings.DisplayRawCommunication;
            checkBoxReportDiagnostics.Checked = Settings.ReportDiagnostics;

            DoSelectIndex(comboBoxUniqueTagSound, Settings.ScanInUniqueTagReceivedSound);
            DoSelectIndex(comboBoxTagSound, Settings.ScanInTagReceivedSound);
            DoSelectIndex(comboBoxLookupTagSound, Settings.ScanInLookupTagReceivedSound);
            checkBoxFilterDuplicates.Checked = Settings.ScanInFilterDuplicates_Checked;
            checkBoxPopupLookup.Checked = Settings.ScanInPopupLookup_Checked;
            checkBoxEnterInfo.Checked = Settings.ScanInEnterInfo_Checked;
            checkBoxScrollDown.Checked = Settings.ScanInScrollDown;

            comboBoxCopyLookupDataColumn.Items.AddRange(ScanInSettings.ScanInCustomColumnsList.ToArray());
            // If the saved column is not in the list, nothing is selected, and OK then clears both
            // the column and the copy flag.
            comboBoxCopyLookupDataColumn.SelectedItem = ScanInSettings.ScanInCustomColumn;
            // Copying can only be switched on when there is at least one column to copy into.
            checkBoxCopyLookupData.Enabled = comboBoxCopyLookupDataColumn.Items.Count > 0;
            checkBoxCopyLookupData.Checked = ScanInSettings.F_CopyLookupDataToScanIn;
            // Follows the checkbox's Enabled state, not its Checked state, so a column can be
            // chosen before the box is ticked.
            comboBoxCopyLookupDataColumn.Enabled = checkBoxCopyLookupData.Enabled;

            // Site IDs are kept as one string with ¡ between entries; each entry becomes one text
            // line.
            textBoxSiteIDs.Lines = Settings.ScanIn_SiteIDs.Split('¡');
            // Until a species list has been saved once, the built-in default list is shown instead
            // of the stored text.
            textBoxSpecies.Lines = Settings.ScanIn_Species_F_Custom ? Settings.ScanIn_Species.Split('¡') : tFish.DefaultSpecies;

            // Stored 1 selects hex, 2 selects decimal, and any other value, for example 0 or 5,
            // selects off.
            radioButtonExcelOff.Checked = (Settings.WritingToActiveExcel_Function != 1) && (Settings.WritingToActiveExcel_Function != 2);
            radioButtonExcelHex.Checked = Settings.WritingToActiveExcel_Function == 1;
            radioButtonExcelDec.Checked = Settings.WritingToActiveExcel_Function == 2;
            checkBoxExcelMoveDown.Checked = Settings.WritingToActiveExcel_OptionMoveDown;
        }

        private static void DoSelectIndex(ComboBox ABox, int AIndex)
        {
            if ((AIndex >= 0) && (AIndex < ABox.Items.Count))
            {
                ABox.SelectedIndex = AIndex;
            }
        }

        /// <summary>
        /// The list position is the stored value (the sound lists hold the SoundType names in
        /// order). A stored value with no entry in the list is kept as it is.
        /// </summary>
        private static int DoGetIndex(ComboBox ABox, int AValue)
        {
            return (ABox.SelectedIndex < 0) ? AValue : ABox.SelectedIndex;
        }

        private static string DoJoinLines(string[] ALines)
        {
            // Trims each line and drops blank ones before joining, so {" A1 ", "", "B2"} becomes
            // "A1¡B2" and an empty box becomes an empty string.
            return string.Join("¡", ALines.Select(x => x.Trim()).Where(x => x.Length > 0));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Settings.DateFormat = DoGetIndex(comboBoxDateFormat, Settings.DateFormat);
            Settings.AntennaIDFormat = DoGetIndex(comboBoxAntennaIDFormat, Settings.AntennaIDFormat);
            Settings.DisplayRawCommunication = checkBoxDisplayRawCommunication.Checked;
            Settings.ReportDiagnostics = checkBoxReportDiagnostics.Checked;

            Settings.ScanInUniqueTagReceivedSound = DoGetIndex(comboBoxUniqueTagSound, Settings.ScanInUniqueTagReceivedSound);
            Settings.ScanInTagReceivedSound = DoGetIndex(comboBoxTagSound, Settings.ScanInTagReceivedSound);
            Settings.ScanInLookupTagReceivedSound = DoGetIndex(comboBoxLookupTagSound, Settings.ScanInLookupTagReceivedSound);
            Settings.ScanInFilterDuplicates_Checked = checkBoxFilterDuplicates.Checked;
            Settings.ScanInPopupLookup_Checked = checkBoxPopupLookup.Checked;
            Settings.ScanInEnterInfo_Checked = checkBoxEnterInfo.Checked;
            Settings.ScanInScrollDown = checkBoxScrollDown.Checked;

            ScanInSettings.ScanInCustomColumn = (comboBoxCopyLookupDataColumn.SelectedItem as string) ?? string.Empty;
            // Saved as false when no column is chosen, even if the box was ticked.
            ScanInSettings.F_CopyLookupDataToScanIn = checkBoxCopyLookupData.Checked && (ScanInSettings.ScanInCustomColumn.Length > 0);

            Settings.ScanIn_SiteIDs = DoJoinLines(textBoxSiteIDs.Lines);
            Settings.ScanIn_Species = DoJoinLines(textBoxSpecies.Lines);
            // From now on the stored species text is used instead of the defaults, even when the
            // user left the default list unchanged.
            Settings.ScanIn_Species_F_Custom = true;

            // Off is stored as 0, which matches the Load rule that anything other than 1 and 2
            // means off.
            Settings.WritingToActiveExcel_Function = radioButtonExcelHex.Checked ? 1 : (radioButtonExcelDec.Checked ? 2 : 0);
            Settings.WritingToActiveExcel_OptionMoveDown = checkBoxExcelMoveDown.Checked;

            DialogResult = DialogResult.OK;
        }
    }
}
