using System;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Download options asked before a reader memory download starts. The caller copies the
    /// options in and reads them back only when the dialog returns OK.
    /// </summary>
    public partial class FStartDownload : Form
    {
        public FStartDownload()
        {
            InitializeComponent();
        }

        public bool F_DownloadDuplicates
        {
            get { return checkBoxDownloadDuplicates.Checked; }
            set { checkBoxDownloadDuplicates.Checked = value; }
        }

        public bool F_DownloadTestTags
        {
            get { return checkBoxDownloadTestTags.Checked; }
            set { checkBoxDownloadTestTags.Checked = value; }
        }
    }
}
