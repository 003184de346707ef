/*
 * Shows the firmware versions currently present in a grid and lets the user pick one update file,
 * either from a list of available paths or by browsing to a local file. The caller passes the
 * present versions, the available paths, a suggested path and a file filter to the constructor,
 * and attaches the events before the form loads. Load builds the grid columns and fills the combo
 * box, and browsing checks each chosen file through ValidateFirmwareFile. Start stores the chosen
 * path in SelectedFilePath and closes with DialogResult.OK, and the caller reads that field
 * afterward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// One grid row: Firmware fills column 0 and UpToDate fills column 2, and CellFormatting always
    /// blanks column 1.
    /// </summary>
    public class tPresentFirmwareListItem
    {
        public string Firmware { get; set; }
        public bool? UpToDate { get; set; }
    }

    public partial class FFirmwareUpdate : Form
    {
        /// <summary>
        /// Handlers return display text for a path; a null or empty result keeps the plain file
        /// name as the combo label.
        /// </summary>
        public delegate string FormatUpdateDescriptionDelegate(string AFilePath);
        /// <summary>
        /// Handlers return an empty string to accept the file and non-empty error text to reject
        /// it; a null result, or no handler at all, gives a generic error. In both reject cases the
        /// file dialog opens again.
        /// </summary>
        public delegate string ValidateFirmwareFileDelegate(string AFileName);
        public event FormatUpdateDescriptionDelegate FormatUpdateDescription;
        public event ValidateFirmwareFileDelegate ValidateFirmwareFile;

        private BindingSource _source = new BindingSource();
        /// <summary>
        /// Row height in pixels, used both for the grid's row template and for sizing the form.
        /// </summary>
        private int ARowHeight = 20;

        /// <summary>
        /// Combo box items are added in this list's order, so a combo index is also an index here;
        /// buttonStart_Click relies on that.
        /// </summary>
        private List<string> AvailableFilePaths;
        private string SuggestedFilePath;
        private string FileFilter;

        /// <summary>
        /// Result read by the caller; an empty string means no file was chosen. Load resets it, and
        /// browsing and Start set it.
        /// </summary>
        public string SelectedFilePath;

        public FFirmwareUpdate(List<tPresentFirmwareListItem> PresentFirmwareVersionsList, List<string> AAvailableFilePaths, string ASuggestedFilePath, string AFileFilter)
        {
            InitializeComponent();

            // The grid is given room for one to three rows: 0 or 1 items give 20, 2 give 40, and 3
            // or more give 60. For example, 5 items make the form 640 by 290.
            int AHeight = ARowHeight;
            if (PresentFirmwareVersionsList.Count > 1)
            {
                AHeight += ARowHeight;
            }
            if (PresentFirmwareVersionsList.Count > 2)
            {
                AHeight += ARowHeight;
            }

            dataGridViewPresentFirmware.RowTemplate.Height = ARowHeight;
            this.Size = new System.Drawing.Size(640, 230 + AHeight);

            _source.DataSource = PresentFirmwareVersionsList;
            dataGridViewPresentFirmware.DataSource = _source;

            AvailableFilePaths = new List<string>();
            // Copying the list means later changes to the caller's list do not shift the
            // combo-to-path mapping.
            AvailableFilePaths.AddRange(AAvailableFilePaths);
            // Must not be null, because Load reads its Length.
            SuggestedFilePath = ASuggestedFilePath;
            FileFilter = AFileFilter;

            SelectedFilePath = "";
        }

        private void FFirmwareUpdate_Load(object sender, EventArgs e)
        {
            DataGridViewTextBoxColumn AFirmwareColumn = new DataGridViewTextBoxColumn();
            AFirmwareColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AFirmwareColumn.DataPropertyName = "Firmware";
            AFirmwareColumn.HeaderText = "Firmware";
            AFirmwareColumn.Name = "Firmware";
            AFirmwareColumn.ReadOnly = true;
            AFirmwareColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            AFirmwareColumn.MinimumWidth = 100;
            AFirmwareColumn.Width = 100;

            DataGridViewTextBoxColumn ASeparatorColumn = new DataGridViewTextBoxColumn();
            ASeparatorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ASeparatorColumn.DataPropertyName = "Separator";
            ASeparatorColumn.HeaderText = "";
            ASeparatorColumn.Name = "Separator";
            ASeparatorColumn.ReadOnly = true;
            ASeparatorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            ASeparatorColumn.Width = 20;

            DataGridViewTextBoxColumn AUpdateNeededColumn = new DataGridViewTextBoxColumn();
            AUpdateNeededColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            AUpdateNeededColumn.DataPropertyName = "UpToDate";
            AUpdateNeededColumn.HeaderText = "UpToDate";
            AUpdateNeededColumn.Name = "UpToDate";
            AUpdateNeededColumn.ReadOnly = true;
            AUpdateNeededColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            AUpdateNeededColumn.Width = 100;

            // Removes the columns the grid generated from the binding, so the column order is
            // exactly 0, 1, 2 as CellFormatting expects. Mono generates them again on Clear unless
            // AutoGenerateColumns is off.
            dataGridViewPresentFirmware.AutoGenerateColumns = false;
            dataGridViewPresentFirmware.Columns.Clear();
            dataGridViewPresentFirmware.Columns.AddRange(new DataGridViewColumn[] {
                AFirmwareColumn,
                ASeparatorColumn,
                AUpdateNeededColumn});

            comboBoxAvailableUpdates.Items.Clear();
            SelectedFilePath = "";
            bool AEnableUpdates = false;
            if (AvailableFilePaths.Count > 0)
            {
                AEnableUpdates = true;
                for (int i = 0; i < AvailableFilePaths.Count; i++)
                {
                    // Falls back to the bare file name when no description handler gives text.
                    string ADescription = Path.GetFileName(AvailableFilePaths[i]);

                    string ADescr = FormatUpdateDescription?.Invoke(AvailableFilePaths[i]);
                    if (ADescr != null && ADescr.Length > 0)
                    {
                        ADescription = ADescr;
                    }

                    comboBoxAvailableUpdates.Items.Add(ADescription);

                    // Exact, case-sensitive match; if several paths match, the last match stays
                    // selected because each match overwrites SelectedIndex.
                    if (SuggestedFilePath.Length > 0 && AvailableFilePaths[i].Equals(SuggestedFilePath))
                    {
                        comboBoxAvailableUpdates.SelectedIndex = comboBoxAvailableUpdates.Items.Count - 1;
                    }
                }

                // With no match, the last item is chosen. For example, three paths and no
                // suggestion select index 2.
                if (comboBoxAvailableUpdates.SelectedIndex < 0)
                {
                    comboBoxAvailableUpdates.SelectedIndex = comboBoxAvailableUpdates.Items.Count - 1;
                }
            }

            if (AEnableUpdates)
            {
                radioButtonFromUpdates.Enabled = true;
                comboBoxAvailableUpdates.Enabled = true;

                // A non-empty suggestion switches to list mode even when it matched no item, in
                // which case the last item is the one selected.
                if (SuggestedFilePath.Length > 0)
                {
                    radioButtonFromUpdates.Checked = true;
                    if (comboBoxAvailableUpdates.CanFocus)
                    {
                        comboBoxAvailableUpdates.Select();
                    }
                }
                else
                {
                    radioButtonFromDisk.Checked = true;
                    if (buttonBrowse.CanFocus)
                    {
                        buttonBrowse.Select();
                    }
                }
            }
            else
            {
                radioButtonFromUpdates.Enabled = false;
                comboBoxAvailableUpdates.Enabled = false;

                radioButtonFromDisk.Checked = true;
                if (buttonBrowse.CanFocus)
                {
                    buttonBrowse.Select();
                }
            }

            // Setting Checked raises CheckedChanged only when the value changes, so this call
            // keeps the enabled states right when it did not.
            radioButton_CheckedChanged(sender, e);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog AOpenFileDialog = new OpenFileDialog();
            AOpenFileDialog.InitialDirectory = "";
            AOpenFileDialog.Filter = FileFilter;
            AOpenFileDialog.FilterIndex = 1;
            AOpenFileDialog.RestoreDirectory = true;
            AOpenFileDialog.Multiselect = false;
            AOpenFileDialog.Title = "Select Firmware File";

            // Keeps reopening the dialog until a file is accepted or the user cancels.
            while (AOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                string error = ValidateFirmwareFile?.Invoke(AOpenFileDialog.FileName);
                if (error != null)
                {
                    if (error.Length == 0)
                    {
                        SelectedFilePath = AOpenFileDialog.FileName;
                        textBoxFilePath.Text = AOpenFileDialog.FileName;
                        if (buttonStart.CanFocus)
                        {
                            buttonStart.Select();
                        }
                        return;
                    }

                    MessageBox.Show(error, "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    continue;
                }

                MessageBox.Show("Unable to verify selected firmware file.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only on Cancel, and it discards any path browsed earlier.
            SelectedFilePath = "";
            textBoxFilePath.Text = "";
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            if (radioButtonFromUpdates.Checked)
            {
                // Cleared first so an out-of-range or missing selection ends as "not selected"
                // instead of keeping an older path.
                SelectedFilePath = "";
                if (comboBoxAvailableUpdates.Items.Count > 0 && comboBoxAvailableUpdates.SelectedIndex >= 0 && AvailableFilePaths.Count > comboBoxAvailableUpdates.SelectedIndex)
                {
                    SelectedFilePath = AvailableFilePaths[comboBoxAvailableUpdates.SelectedIndex];
                }
            }
            else
            {
                // The text box is read-only, so this holds either a path accepted by browsing or
                // an empty string.
                SelectedFilePath = textBoxFilePath.Text;
            }

            if (SelectedFilePath.Length > 0)
            {
                // Setting DialogResult before Close makes ShowDialog return OK to the caller.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("Firmware file not selected.", "Firmware Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxAvailableUpdates.Enabled = radioButtonFromUpdates.Checked;
            textBoxFilePath.Enabled = radioButtonFromDisk.Checked;
            buttonBrowse.Enabled = radioButtonFromDisk.Checked;
        }

        private void dataGridViewPresentFirmware_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // The column indexes match the order that Load adds the columns in: Firmware,
                // Separator, UpToDate.
                switch (e.ColumnIndex)
                {
                    case 0:
                        if (e.Value != null)
                        {
                            e.Value = e.Value.ToString();
                        }
                        else
                        {
                            e.Value = string.Empty;
                        }
                        break;
                    case 1:
                        e.Value = string.Empty;
                        break;
                    case 2:
                        // A boxed bool matches this test; a null value does not and is left as it
                        // is.
                        if (e.Value is bool?)
                        {
                            bool? v = (bool?)e.Value;
                            if (v == true)
                            {
                                e.Value = "Up To Date";
                                // The selection colour is set too, so a selected row keeps the
                                // status colour instead of the designer's white selection text.
                                e.CellStyle.ForeColor = System.Drawing.Color.DarkGreen;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.DarkGreen;
                            }
                            else if (v == false)
                            {
                                e.Value = "Outdated";
                                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                                e.CellStyle.SelectionForeColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                e.Value = string.Empty;
                            }
                        }
                        break;
                }
            }
            catch
            {
                // Any formatting failure shows an empty cell instead of letting the exception
                // escape the paint code.
                e.Value = string.Empty;
            }
        }
    }
}
