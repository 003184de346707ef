/*
 * Shows a small modal text-input window built entirely in code, with fixed positions and sizes,
 * and hands the entered text back through a ref parameter.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    public static class tCustomDialogs
    {
        /// <summary>
        /// Modal one-line text prompt. AValue gives the initial text and receives the entered text
        /// when the result is OK.
        /// </summary>
        public static DialogResult InputBox(string ATitle, string APrompt, string AOkText, ref string AValue)
        {
            using (Form AForm = new Form())
            {
                Label ALabel = new Label() { Text = APrompt, AutoSize = true, Location = new Point(9, 12) };
                TextBox ATextBox = new TextBox() { Text = AValue, Location = new Point(12, 32), Size = new Size(296, 20), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
                // A button's DialogResult closes the modal form with that result when clicked, so
                // no click handlers are needed.
                Button AButtonOk = new Button() { Text = AOkText, DialogResult = DialogResult.OK, Location = new Point(152, 66), Size = new Size(75, 23) };
                Button AButtonCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 66), Size = new Size(75, 23) };

                AForm.Text = ATitle;
                AForm.ClientSize = new Size(320, 101);
                AForm.Controls.AddRange(new Control[] { ALabel, ATextBox, AButtonOk, AButtonCancel });
                AForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                AForm.StartPosition = FormStartPosition.CenterParent;
                AForm.MinimizeBox = false;
                AForm.MaximizeBox = false;
                AForm.ShowInTaskbar = false;
                // Enter presses OK and Esc presses Cancel.
                AForm.AcceptButton = AButtonOk;
                AForm.CancelButton = AButtonCancel;

                // Without an owner argument, the currently active window becomes the owner, which
                // CenterParent centres the prompt on.
                DialogResult AResult = AForm.ShowDialog();
                // Closing with the title-bar button also returns Cancel, so only OK changes
                // AValue; the text box can still be read here because the form is disposed only
                // when the using block ends.
                if (AResult == DialogResult.OK)
                {
                    AValue = ATextBox.Text;
                }
                return AResult;
            }
        }
    }
}
