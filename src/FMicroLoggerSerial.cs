using System;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Asks whether the BLE data logger is a new board and, for a new board, the date code
    /// (YYWW) and serial number to program. The caller keeps one instance and sets DateCode and
    /// SerialNumber before each ShowDialog.
    /// </summary>
    public partial class FMicroLoggerSerial : Form
    {
        private ushort FDateCode;
        private uint FSerialNumber;

        public FMicroLoggerSerial()
        {
            InitializeComponent();
        }

        public ushort DateCode
        {
            get { return FDateCode; }
            set
            {
                FDateCode = value;
                textBoxDateCode.Text = value.ToString("D4");
            }
        }

        public uint SerialNumber
        {
            get { return FSerialNumber; }
            set
            {
                FSerialNumber = value;
                textBoxSerialNumber.Text = (value == 0) ? string.Empty : value.ToString("D4");
            }
        }

        public bool F_NewBoard
        {
            get { return radioButtonNewBoard.Checked; }
        }

        private void radioButtonNewBoard_CheckedChanged(object sender, EventArgs e)
        {
            textBoxDateCode.Enabled = radioButtonNewBoard.Checked;
            textBoxSerialNumber.Enabled = radioButtonNewBoard.Checked;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (radioButtonNewBoard.Checked)
            {
                // Serial 0 addresses any board and 0xFFFFFFFF marks a board with no serial, so
                // neither can be programmed.
                ushort ADateCode;
                uint ASerialNumber;
                if (!ushort.TryParse(textBoxDateCode.Text.Trim(), out ADateCode) || (ADateCode > 9999))
                {
                    MessageBox.Show("Incorrect date code. Enter four digits YYWW: year and week.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (!uint.TryParse(textBoxSerialNumber.Text.Trim(), out ASerialNumber) || (ASerialNumber == 0) || (ASerialNumber == 0xFFFFFFFF))
                {
                    MessageBox.Show("Incorrect serial number", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                FDateCode = ADateCode;
                FSerialNumber = ASerialNumber;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
