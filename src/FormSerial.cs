/*
 * Shows SerialNumber zero-padded in a text box when loaded; OK keeps the trimmed entry only if it
 * parses as a ushort, storing it and closing with OK, otherwise it reports an error and stays
 * open.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Asks for the decimal serial number of the local-bus board to address.
    /// </summary>
    public partial class FormSerial : Form
    {
        /// <summary>
        /// Set before showing; holds the parsed value after OK.
        /// </summary>
        public ushort SerialNumber;

        public FormSerial()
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

        private void FormSerial_Load(object sender, EventArgs e)
        {
            // For example, 42 appears as "0042".
            textBoxSerialNumber.Text = SerialNumber.ToString("D4");
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            ushort ASerialNumber;
            // Empty text, negatives and values above 65535 fail here.
            if (ushort.TryParse(textBoxSerialNumber.Text.Trim(), out ASerialNumber))
            {
                SerialNumber = ASerialNumber;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Incorrect serial number", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
