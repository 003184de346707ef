// Stand-in for HIDProgrammer.MainForm, the form of the separate HID bootloader programmer (HPR Lite / GPR Plus).
// No programmer is here: the form shows the firmware update it was handed and closes with Cancel.
// FirmwareUpdate is typed object because the project's tFirmwareUpdate lives in the main assembly.
using System.Linq;
using System.Windows.Forms;

namespace HIDProgrammer
{
    public class MainForm : Form
    {
        private readonly TextBox F_Details = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public MainForm()
        {
            Text = "HID Programmer";
            Width = 480;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            Button AClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(F_Details);
            Controls.Add(AClose);
            CancelButton = AClose;
        }

        public object FirmwareUpdate
        {
            set
            {
                F_Details.Text = "Firmware handed to the programmer:\r\n" + string.Join("\r\n",
                    value.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + ": " + p.GetValue(value))
                    .Concat(value.GetType().GetFields().Select(f => f.Name + ": " + f.GetValue(value))));
            }
        }
    }
}
