using System;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Modal wait dialog shown while a background exchange runs. The caller closes it when the
    /// work ends; Cancel only asks OnCancel, which returns true to close the dialog at once.
    /// </summary>
    public partial class FProcess : Form
    {
        public delegate bool OnCancelDelegate();

        public OnCancelDelegate OnCancel;

        public FProcess(string ATitle)
        {
            InitializeComponent();

            Text = ATitle;
        }

        public string Message
        {
            get { return labelMessage.Text; }
            set { labelMessage.Text = value; }
        }

        public void SetMessage(string AMessage)
        {
            labelMessage.Text = AMessage;
        }

        public void AnimationVisible(bool AVisible)
        {
            progressBarAnimation.Visible = AVisible;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if ((OnCancel == null) || OnCancel())
            {
                Close();
            }
        }
    }
}
