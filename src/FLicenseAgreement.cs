/*
 * Shows the license text, optionally with Accept and Decline buttons, and lets the user copy or
 * print it. The print menu item snapshots the rich text box's lines into PrinterText and then
 * calls document.Print. document_PrintPage runs once per page. On its first call it wraps every
 * source line into PrinterWrappedText, and on each call it draws up to one page of wrapped lines,
 * until that list is empty. The print fields are state shared by these two handlers and must be
 * set before Print is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FLicenseAgreement : Form
    {
        /// <summary>
        /// Print state, rebuilt on each print request. PrintPage consumes both lists by removing
        /// items from the front.
        /// </summary>
        Font PrinterFont;
        List<String> PrinterText;
        List<String> PrinterWrappedText;

        PrintDialog printDialog;
        PrintDocument document;

        /// <summary>
        /// When F_RequireAccept is false, the accept panel is hidden and the form only displays the
        /// text.
        /// </summary>
        public FLicenseAgreement(bool F_RequireAccept)
        {
            InitializeComponent();

            printDialog = new PrintDialog();
            document = new PrintDocument();

            document.DocumentName = "End User License Agreement";
            document.PrintPage += document_PrintPage;
            printDialog.Document = document;
            printDialog.UseEXDialog = true;

            panelAcceptance.Visible = F_RequireAccept;
        }

        private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            richTextBoxAgreement.SelectAll();
            richTextBoxAgreement.Copy();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult res;

            try
            {
                res = printDialog.ShowDialog();
                // Printing goes ahead only when the user confirms and the chosen printer settings
                // are valid. The font and lists are rebuilt here because PrintPage empties them.
                if (res == DialogResult.OK && document.PrinterSettings.IsValid)
                {
                    PrinterFont = new Font("Arial", 11);
                    PrinterText = new List<String>(richTextBoxAgreement.Lines);
                    PrinterWrappedText = new List<String>();

                    // Print raises PrintPage repeatedly until it sets HasMorePages to false.
                    // Exceptions from the dialog or from printing are shown in a message box.
                    document.Print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            return;
        }

        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            int lineCount;
            float yPos, leftMargin, linesPerPage;
            SizeF stringLength;
            String wrapBuffer;
            String outBuffer;
            String[] buffer;
            int i;

            // Only the first call finds lines here. Every source line is wrapped and removed, so
            // on later pages this loop is skipped.
            while (PrinterText.Count > 0)
            {
                i = 0;
                wrapBuffer = PrinterText[0];
                outBuffer = String.Empty;
                // Words are split on single spaces, so consecutive spaces produce empty entries
                // that are measured and joined like words.
                buffer = wrapBuffer.Split(new char[] { ' ' });
                while (i < buffer.Length)
                {
                    stringLength = new SizeF();
                    // Measures the current line plus the next word, without the separating space,
                    // against the printable width.
                    stringLength = e.Graphics.MeasureString(outBuffer + buffer[i], PrinterFont);

                    if (stringLength.Width < e.MarginBounds.Width)
                    {
                        if (outBuffer.Length > 0)
                        {
                            outBuffer += " ";
                        }
                        outBuffer += buffer[i++];
                    }
                    else
                    {
                        // When the word does not fit, the built line is flushed and the word is
                        // retried on a fresh line. If the line is already empty, the word alone is
                        // too wide, so it is emitted on its own line and i advances. For example,
                        // with "aaa bbb" too wide as one line, "aaa" is flushed and "bbb" starts
                        // the next line.
                        if (outBuffer.Length > 0)
                        {
                            PrinterWrappedText.Add(outBuffer);
                        }
                        else
                        {
                            PrinterWrappedText.Add(buffer[i++]);
                        }
                        outBuffer = String.Empty;
                    }
                }

                // Flushes the last partial line. An empty source line splits into one empty word,
                // so it yields one empty wrapped line and blank lines are kept.
                PrinterWrappedText.Add(outBuffer);
                PrinterText.RemoveAt(0);
            }

            lineCount = 0;
            yPos = e.MarginBounds.Top;
            leftMargin = e.MarginBounds.Left;
            // This is a fractional count, and lineCount is compared to it with <. For example, a
            // height of 1000 with a line height of 18.5 gives 54.05, so 55 lines are drawn.
            linesPerPage = e.MarginBounds.Height / PrinterFont.GetHeight(e.Graphics);
            while ((lineCount < linesPerPage) && (PrinterWrappedText.Count > 0))
            {
                wrapBuffer = PrinterWrappedText[0];
                e.Graphics.DrawString(wrapBuffer, PrinterFont, Brushes.Black,
                    leftMargin, yPos + (lineCount * PrinterFont.GetHeight(e.Graphics)), new StringFormat());
                PrinterWrappedText.RemoveAt(0);
                lineCount++;
            }

            // Requests another PrintPage call while wrapped lines remain.
            if (PrinterWrappedText.Count > 0)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets Abort, which closes a modal dialog and lets callers tell an explicit Decline apart
        /// from Accept's OK.
        /// </summary>
        private void buttonDecline_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }
    }
}
