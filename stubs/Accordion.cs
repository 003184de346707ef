// Stand-in for the third-party WinForms Accordion control: sections stacked top-down, each a header check box
// that shows or hides its content control; open sections share the free height by their fill weights.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    public class Accordion : Panel
    {
        private class tSection
        {
            public CheckBox Header;
            public Control Content;
            public double FillWeight;
        }

        private readonly List<tSection> Sections = new List<tSection>();

        public Padding ContentPadding { get; set; }
        public Padding ContentMargin { get; set; }
        public Padding CheckBoxMargin { get; set; }
        public bool OpenOneOnly { get; set; }
        public Padding Insets { get; set; }

        public Accordion()
        {
            Dock = DockStyle.Fill;
            AutoScroll = true;
        }

        public CheckBox Add(Control AControl, string AText, Font AFont, string AToolTip, double AFillWeight, bool AOpen,
            Padding? ACheckBoxMargin, Padding? AContentMargin, Color? AContentBackColor, Padding? AContentPadding)
        {
            CheckBox AHeader = new CheckBox
            {
                Text = AText,
                Appearance = Appearance.Button,
                FlatStyle = FlatStyle.Flat,
                TextAlign = ContentAlignment.MiddleLeft,
                AutoSize = false,
                Margin = ACheckBoxMargin ?? CheckBoxMargin,
            };
            if (AFont != null)
                AHeader.Font = AFont;
            AHeader.Height = AHeader.Font.Height + 10;

            AControl.Dock = DockStyle.None;
            AControl.Margin = AContentMargin ?? ContentMargin;
            AControl.Padding = AContentPadding ?? ContentPadding;
            if (AContentBackColor.HasValue)
                AControl.BackColor = AContentBackColor.Value;
            AControl.Visible = false;

            tSection ASection = new tSection { Header = AHeader, Content = AControl, FillWeight = AFillWeight };
            Sections.Add(ASection);
            AHeader.CheckedChanged += (s, e) => DoHeaderChanged(ASection);
            Controls.Add(AHeader);
            Controls.Add(AControl);
            AHeader.Checked = AOpen;
            PerformLayout();
            return AHeader;
        }

        private void DoHeaderChanged(tSection ASection)
        {
            if (OpenOneOnly && ASection.Header.Checked)
                foreach (tSection AOther in Sections)
                    if (AOther != ASection)
                        AOther.Header.Checked = false;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int AWidth = ClientSize.Width - Insets.Horizontal;
            int AUsed = Insets.Vertical;
            double AWeights = 0;
            foreach (tSection ASection in Sections)
            {
                AUsed += ASection.Header.Height + ASection.Header.Margin.Vertical;
                if (ASection.Header.Checked)
                {
                    AUsed += ASection.Content.Margin.Vertical;
                    AWeights += ASection.FillWeight;
                }
            }
            int AFree = Math.Max(ClientSize.Height - AUsed, 0);

            int y = Insets.Top + AutoScrollPosition.Y;
            foreach (tSection ASection in Sections)
            {
                Padding AMargin = ASection.Header.Margin;
                ASection.Header.SetBounds(Insets.Left + AMargin.Left, y + AMargin.Top, AWidth - AMargin.Horizontal, ASection.Header.Height);
                y += ASection.Header.Height + AMargin.Vertical;

                ASection.Content.Visible = ASection.Header.Checked;
                if (ASection.Header.Checked)
                {
                    AMargin = ASection.Content.Margin;
                    int AHeight = Math.Max((int)(AFree * ASection.FillWeight / AWeights), 100);
                    ASection.Content.SetBounds(Insets.Left + AMargin.Left, y + AMargin.Top, AWidth - AMargin.Horizontal, AHeight);
                    y += AHeight + AMargin.Vertical;
                }
            }

            Size AMinSize = new Size(0, y - AutoScrollPosition.Y + Insets.Bottom);
            if (AutoScrollMinSize != AMinSize)
                AutoScrollMinSize = AMinSize;
        }
    }
}
