/*
 * Edits a 32-bit serial number as four dot-separated hex bytes. Load formats the incoming
 * SerialNumber for display, and OK parses the text back, storing it and closing with OK only when
 * all four bytes parse.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Asks for the 4-byte serial number of the 3-wire bridge board, shown and typed as four hex
    /// bytes separated by dots (for example 00.12.AB.CD).
    /// </summary>
    public partial class Form3WireSerial : Form
    {
        /// <summary>
        /// Set this before ShowDialog. After OK it holds the parsed value; on Cancel or bad input
        /// it keeps the caller's value.
        /// </summary>
        public uint SerialNumber;

        public Form3WireSerial()
        {
            InitializeComponent();
        }

        public string SerialText1
        {
            set { labelSerialText1.Text = value; }
        }

        public string SerialText2
        {
            set { labelSerialText2.Text = value; }
        }

        private void Form3WireSerial_Load(object sender, EventArgs e)
        {
            textBoxSerialNumber.Text = FormAppProg.SerialNumber4BytesToString(SerialNumber);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Empty pieces are kept, so input like 00..AB.CD gives an empty part that fails to
            // parse.
            string[] ABytes = textBoxSerialNumber.Text.Trim().Split('.');
            uint AValue = 0;
            bool F_Correct = ABytes.Length == 4;
            for (int i = 0; F_Correct && (i < 4); i++)
            {
                byte AByte;
                // Each part must be hex with no 0x prefix and no larger than FF.
                F_Correct = byte.TryParse(ABytes[i], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out AByte);
                // Packs the most significant byte first, so 00.12.AB.CD gives 0x0012ABCD.
                AValue = (AValue << 8) | AByte;
            }

            if (F_Correct)
            {
                SerialNumber = AValue;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Incorrect serial number. Enter four hexadecimal bytes separated by dots, for example 00.12.AB.CD", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
