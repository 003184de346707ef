/*
 * Shows a tag's hex and decimal IDs read-only, lets the user pick or type Site and Species, and
 * adds controls for custom columns at run time. The caller sets the public A* fields and
 * CustColumnValues after construction and before showing the form. Load copies those fields into
 * the controls, and Save copies the controls back and returns OK, while Cancel leaves the fields
 * as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// User data entry for one scanned tag: Site, Species and one box per named custom column.
    /// CustColumnValues has one slot per custom column, named or not, so slot i is always
    /// CustColumn(i+1); the slots of unnamed columns are shown nowhere and come back unchanged.
    /// </summary>
    public partial class FMeasurements : Form
    {
        public string AHexTagIDStr = string.Empty;
        public string ADecTagIDStr = string.Empty;
        public string ASiteID = string.Empty;
        public string[] ASiteIDList = new string[0];
        public string ASpecies = string.Empty;
        public string[] ASpeciesList = new string[0];
        /// <summary>
        /// Change the contents of the slots, not the array itself, because Load and Save index it
        /// by the length of the text-box array.
        /// </summary>
        public string[] CustColumnValues;

        private const int CustColumnsTop = 124;
        private TextBox[] CustColumnTextBoxes;

        public FMeasurements(string[] ACustomColumns)
        {
            InitializeComponent();

            // Every entry must be non-null because its Length is read; an empty name gets a value
            // slot but no controls.
            CustColumnValues = new string[ACustomColumns.Length];
            CustColumnTextBoxes = new TextBox[ACustomColumns.Length];

            int ATop = CustColumnsTop;
            for (int i = 0; i < ACustomColumns.Length; i++)
            {
                CustColumnValues[i] = string.Empty;
                if (ACustomColumns[i].Length > 0)
                {
                    Label ALabel = new Label();
                    ALabel.AutoEllipsis = true;
                    ALabel.Font = labelSiteID.Font;
                    ALabel.Location = new Point(labelSiteID.Left, ATop + 3);
                    // The label width is the gap to the text-box column less 6 pixels, 148 - 12 -
                    // 6 = 130, which matches the designer's labels.
                    ALabel.Size = new Size(textBoxHexTagID.Left - labelSiteID.Left - 6, 16);
                    ALabel.Text = ACustomColumns[i] + ":";

                    TextBox ATextBox = new TextBox();
                    ATextBox.Location = new Point(textBoxHexTagID.Left, ATop);
                    ATextBox.Name = "textBoxCustColumn" + (i + 1).ToString("D2");
                    ATextBox.Size = new Size(comboBoxSiteID.Width, 20);
                    ATextBox.TabIndex = 4 + i;

                    panelMain.Controls.Add(ALabel);
                    panelMain.Controls.Add(ATextBox);
                    CustColumnTextBoxes[i] = ATextBox;
                    ATop += 28;
                }
            }
            // The form grows by the space the new rows used: for names {"Depth", "", "Tag"} ATop
            // goes 124, 152, 180, so the height rises by 56.
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + ATop - CustColumnsTop);
        }

        private void FMeasurements_Load(object sender, EventArgs e)
        {
            textBoxHexTagID.Text = AHexTagIDStr;
            textBoxDecTagID.Text = ADecTagIDStr;
            comboBoxSiteID.Items.AddRange(ASiteIDList);
            comboBoxSiteID.Text = ASiteID;
            comboBoxSpecies.Items.AddRange(ASpeciesList);
            comboBoxSpecies.Text = ASpecies;

            for (int i = 0; i < CustColumnTextBoxes.Length; i++)
            {
                if (CustColumnTextBoxes[i] != null)
                {
                    CustColumnTextBoxes[i].Text = CustColumnValues[i];
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ASiteID = comboBoxSiteID.Text;
            ASpecies = comboBoxSpecies.Text;

            for (int i = 0; i < CustColumnTextBoxes.Length; i++)
            {
                if (CustColumnTextBoxes[i] != null)
                {
                    CustColumnValues[i] = CustColumnTextBoxes[i].Text;
                }
            }

            // Setting DialogResult closes the modal dialog, and it happens only after the
            // controls' values have been copied back.
            DialogResult = DialogResult.OK;
        }
    }
}
