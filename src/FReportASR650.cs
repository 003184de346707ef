/*
 * Shows an HTML page the caller puts in HTMLPage before showing the form, and saves that same
 * string to a file the user picks, starting from DefaultFileName.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Shows a filled ASR650 status report page and saves it as an HTML file.
    /// </summary>
    public partial class FReportASR650 : Form
    {
        public string DefaultFileName = string.Empty;
        public string HTMLPage = string.Empty;

        public FReportASR650()
        {
            InitializeComponent();
        }

        private void FReportASR650_Load(object sender, EventArgs e)
        {
            // Runs once when the form loads, so a later change to HTMLPage is not shown.
            webBrowserReport.DocumentText = HTMLPage;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog ADialog = new SaveFileDialog())
            {
                ADialog.Title = "Save ASR650 Status Report";
                ADialog.Filter = "HTML Files (*.html)|*.html|All Files (*.*)|*.*";
                ADialog.DefaultExt = "html";
                ADialog.FileName = DefaultFileName;
                if (ADialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // Writes HTMLPage itself, not the browser's current document.
                        File.WriteAllText(ADialog.FileName, HTMLPage);
                    }
                    catch (Exception ex)
                    {
                        // A failed write is shown to the user instead of being thrown, and the
                        // report stays open.
                        MessageBox.Show(ex.Message, "Save ASR650 Status Report", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
