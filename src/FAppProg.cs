/*
 * Runs a firmware programming dialog that does no programming itself. The Start button raises
 * StartEvent and any close attempt raises CancelEvent, so the work stays with the subscribers.
 * They report back through DoUpdateLog, which adds a log line or rewrites the last one, and
 * DoShowPercent, which updates the bar and the percentage label. CanCloseProg decides whether the
 * window may close.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FAppProg : Form
    {
        /// <summary>
        /// While this is false, FormClosing refuses every close, the Close button's included, so
        /// the owner must set it true before the dialog can shut.
        /// </summary>
        public bool CanCloseProg;
        public FAppProg()
        {
            InitializeComponent();
            listBoxProgress.Items.Clear();
            listBoxProgress.DrawMode = DrawMode.OwnerDrawFixed;
            listBoxProgress.DrawItem += ListBoxProgress_DrawItem;
            // This replaces the designer's item height of 20 now that rows are owner-drawn.
            listBoxProgress.ItemHeight = 15;
        }

        private void ListBoxProgress_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index >= 0)
            {
                ListBox Senderobj = sender as ListBox;
                Color LinkBackColorSel = Color.White;
                Color LinkForeColorSel = Color.Black;
                string buttonItemsText = Senderobj.GetItemText(Senderobj.Items[e.Index]);
                // Selected rows get the same white background and black text, so the last line,
                // auto-selected by DoUpdateLog, shows no highlight.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    LinkBackColorSel = Color.White;
                    LinkForeColorSel = Color.Black;
                }

                using (SolidBrush brush = new SolidBrush(LinkBackColorSel))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                TextRenderer.DrawText(e.Graphics, buttonItemsText, Senderobj.Font, e.Bounds,
                    LinkForeColorSel, TextFormatFlags.VerticalCenter);
            }
        }

        public bool ProgButtonEnabled
        {
            set { buttonProg.Enabled = value; }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void FAppProg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CanCloseProg is read again after the event, so a CancelEvent handler that sets it
            // true lets this same close go through.
            if (!CanCloseProg)
                CancelEvent?.Invoke();
            if (!CanCloseProg)
                e.Cancel = true;
        }

        private void buttonProg_Click(object sender, System.EventArgs e)
        {
            StartEvent?.Invoke();
        }

        private string LastStr = "";
        public void DoUpdateLog(bool F_NewLine, string ALogStr)
        {
            // A new line is appended and selected so the list scrolls to it. Otherwise the last
            // row is overwritten in place, which is skipped when the list is empty or the text
            // equals LastStr.
            if (F_NewLine)
            { 
                LastStr = ALogStr;
                listBoxProgress.Items.Add(ALogStr);
                listBoxProgress.SelectedIndex = listBoxProgress.Items.Count - 1;
            }
            else
            if ((listBoxProgress.Items.Count > 0) && (!LastStr.Equals(ALogStr)))
            {
                LastStr = ALogStr;
                listBoxProgress.Items[listBoxProgress.Items.Count - 1] = ALogStr;
            }
        }

        public void DoShowPercent(bool F_Waiting, long ACurrent, long ATotal, Color AColor)
        {
            if (F_Waiting)
            {
                progressBarProgress.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                progressBarProgress.Style = ProgressBarStyle.Blocks;
            }

            // A total of 0 or less changes only the bar style. For 512 of 2048 the label reads
            // 25.0%, and overshoot is capped at 100%.
            if (ATotal > 0)
            {
                decimal YourValue, Fixed;
                YourValue = (decimal)ACurrent;
                Fixed = (YourValue * 100) / (decimal)ATotal;
                if (Fixed > 100)
                    Fixed = 100;
                labelPercent.Text = Fixed.ToString("F1") + "%";

                int MaxVal = (int)ATotal;
                int LocalVal = (int)ACurrent;
                // Value is zeroed before Maximum changes so it never exceeds the new maximum, and
                // it is clamped to MaxVal when current reaches the total.
                if (progressBarProgress.Maximum != MaxVal)
                {
                    progressBarProgress.Value = 0;
                    progressBarProgress.Maximum = MaxVal;
                }
                if (LocalVal < MaxVal)
                {
                    progressBarProgress.Value = LocalVal;
                }
                else
                {
                    progressBarProgress.Value = MaxVal;
                }
                labelPercent.ForeColor = AColor;

            }
        }
    }
}
