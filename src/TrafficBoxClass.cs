/*
 * Builds a terminal-like traffic view: a panel holding a list box that shows text line by line
 * with a cursor character on the current line, plus checkboxes for auto-scroll and capture. It
 * does no I/O of its own: keystrokes in the list box become bytes in SendQueue (with optional LF
 * after CR and optional local echo into TrafQueue), and bytes placed in TrafQueue are drawn only
 * when DoProcessTraf runs. DoProcessTraf keeps the current line in ip_sb with cursor column
 * ip_sp_pos, renders it with the cursor into ip_tsb, and writes that into the list box's last
 * item. It touches controls, so it has to run on the UI thread; completed lines are also queued in
 * CaptureQueue while capture is on.
 */
using System;
using System.Text;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace CylaVan
{
    internal class TrafficBoxClass
    {
        public readonly Panel panelMain;
        /// <summary>
        /// Preset to DoProcessTraf so the renderer can be called through a delegate.
        /// </summary>
        public TrafficBoxClassDelegate TrafficBoxClassDelegateReaderClass;
        public delegate void TrafficBoxClassDelegate();

        /// <summary>
        /// When set, each typed carriage return is followed by a line feed in SendQueue.
        /// </summary>
        public bool F_SendLE;
        /// <summary>
        /// Shows typed bytes by feeding them into TrafQueue; a carriage return also echoes a line
        /// feed so the echoed line is committed.
        /// </summary>
        public bool F_LocalEcho;
        public bool F_AutoScroll;
        public bool F_CaptureToFile;
        /// <summary>
        /// Zero or less turns off list trimming in DoProcessTraf.
        /// </summary>
        public int MaxListBoxItemsCount;
        /// <summary>
        /// Drawn at the cursor column of the current line, taking the place of the character there;
        /// removed again when copying.
        /// </summary>
        public char TrafCursor = '▄';
        
        /// <summary>
        /// Raw bytes to display, drained by DoProcessTraf.
        /// </summary>
        public ConcurrentQueue<byte> TrafQueue;
        /// <summary>
        /// Typed bytes to transmit; nothing in this class drains it.
        /// </summary>
        public ConcurrentQueue<byte> SendQueue;
        /// <summary>
        /// One string per completed line while capture is on; nothing in this class drains it.
        /// </summary>
        public ConcurrentQueue<string> CaptureQueue;

        /// <summary>
        /// Cursor column in ip_sb; after a carriage return it can be below ip_sb.Length, so later
        /// characters overwrite.
        /// </summary>
        private int ip_sp_pos;
        private StringBuilder ip_sb;
        /// <summary>
        /// Display copy of ip_sb with the cursor character put in; rebuilt on each refresh.
        /// </summary>
        private StringBuilder ip_tsb;

        private Panel panelTop;
        private ListBox listBoxTraffic;
        private CheckBox checkBoxScroll;
        private CheckBox checkBoxCapture;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem copySelectedToClipboardToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem clearListToolStripMenuItem;

        public TrafficBoxClass(bool F_AutoScrollCheckBoxVisible, bool F_CaptureCheckBoxVisible, int MaxLineCount)
        {
            TrafficBoxClassDelegateReaderClass = DoProcessTraf;

            F_SendLE = false;
            F_LocalEcho = false;
            F_AutoScroll = true;
            F_CaptureToFile = false;

            MaxListBoxItemsCount = MaxLineCount;

            TrafQueue = new ConcurrentQueue<byte>();
            SendQueue = new ConcurrentQueue<byte>();
            CaptureQueue = new ConcurrentQueue<string>();

            ip_sp_pos = 0;
            ip_sb = new StringBuilder(1024);
            ip_tsb = new StringBuilder(1024);

            panelMain = new Panel();
            panelMain.SuspendLayout();

            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(100, 100);
            panelMain.TabIndex = 0;

            panelTop = new Panel();
            panelTop.Dock = DockStyle.Top;
            panelTop.Location = new Point(0, 0);
            panelTop.Name = "panelMain";
            panelTop.Size = new Size(20, 20);
            panelTop.TabIndex = 0;

            checkBoxScroll = new CheckBox();
            checkBoxScroll.Dock = DockStyle.Right;
            checkBoxScroll.AutoSize = true;
            checkBoxScroll.Location = new Point(0, 0);
            checkBoxScroll.Name = "checkBoxScroll";
            checkBoxScroll.Size = new Size(80, 17);
            checkBoxScroll.TabIndex = 0;
            checkBoxScroll.Text = "Scroll Down";
            checkBoxScroll.Checked = F_AutoScroll;
            checkBoxScroll.UseVisualStyleBackColor = true;
            checkBoxScroll.Visible = F_AutoScrollCheckBoxVisible;
            checkBoxScroll.CheckedChanged += new System.EventHandler(this.checkBoxScroll_CheckedChanged);

            checkBoxCapture = new CheckBox();
            checkBoxCapture.Dock = DockStyle.Right;
            checkBoxCapture.AutoSize = true;
            checkBoxCapture.Location = new Point(0, 0);
            checkBoxCapture.Name = "checkBoxCapture";
            checkBoxCapture.Size = new Size(90, 17);
            checkBoxCapture.TabIndex = 1;
            checkBoxCapture.Text = "Capture To File";
            checkBoxCapture.Checked = F_CaptureToFile;
            checkBoxCapture.UseVisualStyleBackColor = true;
            checkBoxCapture.Visible = F_CaptureCheckBoxVisible;
            checkBoxCapture.CheckedChanged += new System.EventHandler(this.checkBoxCapture_CheckedChanged);

            selectAllToolStripMenuItem = new ToolStripMenuItem();
            selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            selectAllToolStripMenuItem.Size = new Size(221, 22);
            selectAllToolStripMenuItem.Text = "Select All";
            selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            copySelectedToClipboardToolStripMenuItem = new ToolStripMenuItem();
            copySelectedToClipboardToolStripMenuItem.Name = "copySelectedToClipboardToolStripMenuItem";
            copySelectedToClipboardToolStripMenuItem.Size = new Size(221, 22);
            copySelectedToClipboardToolStripMenuItem.Text = "Copy Selected To Clipboard";
            copySelectedToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copySelectedToClipboardToolStripMenuItem_Click);
            toolStripSeparator = new ToolStripSeparator();
            toolStripSeparator.Name = "toolStripSeparator";
            toolStripSeparator.Size = new Size(218, 6);
            clearListToolStripMenuItem = new ToolStripMenuItem();
            clearListToolStripMenuItem.Name = "clearListToolStripMenuItem";
            clearListToolStripMenuItem.Size = new Size(221, 22);
            clearListToolStripMenuItem.Text = "Clear List";
            clearListToolStripMenuItem.Click += new System.EventHandler(this.clearListToolStripMenuItem_Click);
            contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            selectAllToolStripMenuItem,
            copySelectedToClipboardToolStripMenuItem,
            toolStripSeparator,
            clearListToolStripMenuItem});
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(222, 76);

            listBoxTraffic = new ListBox();
            listBoxTraffic.Items.Clear();
            listBoxTraffic.BorderStyle = BorderStyle.None;
            listBoxTraffic.Dock = DockStyle.Fill;
            listBoxTraffic.HorizontalScrollbar = true;
            listBoxTraffic.Location = new Point(0, 0);
            listBoxTraffic.Name = "listBoxTraffic";
            listBoxTraffic.SelectionMode = SelectionMode.MultiExtended;
            listBoxTraffic.Size = new Size(100, 100);
            listBoxTraffic.TabIndex = 1;
            listBoxTraffic.UseTabStops = false;
            listBoxTraffic.KeyDown += new KeyEventHandler(this.listBoxTraffic_KeyDown);
            listBoxTraffic.KeyPress += new KeyPressEventHandler(this.listBoxTraffic_KeyPress);
            listBoxTraffic.Enter += new EventHandler(this.listBoxTraffic_Enter);
            listBoxTraffic.Leave += new EventHandler(this.listBoxTraffic_Leave);
            listBoxTraffic.Font = new Font("Courier New", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            listBoxTraffic.ContextMenuStrip = contextMenuStrip;

            // Controls added later dock first, so panelTop takes the top strip before the list box
            // fills the rest, and checkBoxCapture sits right of checkBoxScroll.
            this.panelTop.Controls.Add(this.checkBoxScroll);
            this.panelTop.Controls.Add(this.checkBoxCapture);
            this.panelMain.Controls.Add(this.listBoxTraffic);
            this.panelMain.Controls.Add(this.panelTop);

            this.panelMain.ResumeLayout();

            // Starts the list with one item holding only the cursor.
            this.DoClearList();
        }

        public void SetFocus()
        {
            if (this.listBoxTraffic.CanFocus)
                this.listBoxTraffic.Select();
        }

        /// <summary>
        /// Only arrow, page and Home/End keys keep the list box's own navigation; Ctrl+C or
        /// Ctrl+Insert copies the selected lines.
        /// </summary>
        private void listBoxTraffic_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode != Keys.Up) && (e.KeyCode != Keys.Down) && (e.KeyCode != Keys.PageUp) && (e.KeyCode != Keys.PageDown) && (e.KeyCode != Keys.Home) && (e.KeyCode != Keys.End))
                e.Handled = true;

            if ((e.Control && (e.KeyCode == Keys.C)) || (e.Control && (e.KeyCode == Keys.Insert)))
                this.DoCopyToClipboard();
        }

        /// <summary>
        /// Each typed character is sent as one byte; the cast keeps only its low 8 bits. Marking it
        /// handled keeps the list box from using it to jump between items. Example: Enter gives 13,
        /// and with F_SendLE the queue gets 13 then 10.
        /// </summary>
        private void listBoxTraffic_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;

            byte AByte = (byte)e.KeyChar;
            // Send to transceiver
            SendQueue.Enqueue(AByte);
            if (F_SendLE && AByte == (byte)13)
                SendQueue.Enqueue(10);
            // Local Echo
            if (F_LocalEcho)
            {
                TrafQueue.Enqueue(AByte);
                if (AByte == (byte)13)
                    TrafQueue.Enqueue(10);
            }
        }

        private void checkBoxScroll_CheckedChanged(object sender, EventArgs e)
        {
            F_AutoScroll = checkBoxScroll.Checked;
        }

        private void checkBoxCapture_CheckedChanged(object sender, EventArgs e)
        {
            F_CaptureToFile = checkBoxCapture.Checked;
        }

        /// <summary>
        /// Tints the view while it has focus, so it is clear where keystrokes go.
        /// </summary>
        private void listBoxTraffic_Enter(object sender, EventArgs e)
        {
            this.listBoxTraffic.BackColor = Color.LightYellow;
            this.panelTop.BackColor = Color.LightYellow;
        }

        private void listBoxTraffic_Leave(object sender, EventArgs e)
        {
            this.listBoxTraffic.BackColor = Color.White;
            this.panelTop.BackColor = Color.White;
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listBoxTraffic.Items.Count > 0)
            {
                for (int i = 0; i < this.listBoxTraffic.Items.Count; i++)
                    this.listBoxTraffic.SetSelected(i, true);
            }

        }
        private void copySelectedToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DoCopyToClipboard();
        }

        private void clearListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoClearList();
        }

        /// <summary>
        /// Joins the selected items, each followed by a newline, and strips the cursor character
        /// only from the last selected item; with no selection the clipboard is left unchanged.
        /// </summary>
        private void DoCopyToClipboard()
        {
            ListBox.SelectedObjectCollection selected = new ListBox.SelectedObjectCollection(listBoxTraffic);
            selected = listBoxTraffic.SelectedItems;
            var seltext = "";
            if (selected.Count > 0)
            {
                ulong prc = 0;
                for (int i = 0; i < selected.Count; i++)
                {
                    if (selected.Count > 100)
                    {
                        ulong prcnow = (ulong)((i * 100) / selected.Count);
                        if ((prcnow - prc) >= 1)
                        {
                            prc = prcnow;
                        }
                    }

                    var ss = selected[i].ToString();
                    if (i == selected.Count - 1)
                        ss = ss.Replace(TrafCursor.ToString(), "");
                    seltext = seltext + ss + Environment.NewLine;
                }
            }
            if (seltext.Length > 0)
                Clipboard.SetText(seltext);        
        }

        /// <summary>
        /// Resets the line state and the list to a single cursor-only item; the queues are left as
        /// they are.
        /// </summary>
        private void DoClearList()
        {
            ip_sp_pos = 0;
            ip_sb.Clear();
            ip_tsb.Clear();
            ip_tsb.Append(TrafCursor);
            this.listBoxTraffic.Items.Clear();
            this.listBoxTraffic.Items.Add(ip_tsb.ToString());
        }

        /// <summary>
        /// Drains TrafQueue and treats bytes like a simple terminal: printable bytes write at the
        /// cursor (overwrite or append), CR moves the cursor to column 0, LF commits the line and
        /// opens a new empty one, BS deletes left of the cursor, DEL deletes at it, and other bytes
        /// are ignored. Example: "abc", 13, "X", 10 commits the line "Xbc".
        /// </summary>
        public void DoProcessTraf()
        {
            byte readbyte;
            bool f_refresh = false;
            bool f_eol = false;

            while (this.TrafQueue.TryDequeue(out readbyte))
            {
                if ((readbyte >= 32) && (readbyte < 127))
                {
                    f_refresh = true;
                    if (ip_sp_pos < ip_sb.Length)
                        ip_sb[ip_sp_pos] = (char)readbyte;
                    else
                        ip_sb.Append((char)readbyte);
                    ip_sp_pos++;
                }
                else if (readbyte == 13)
                {
                    f_refresh = true;
                    ip_sp_pos = 0;
                }
                else if (readbyte == 10)
                {
                    f_refresh = true;
                    f_eol = true;
                    // The last item showed the line with its cursor; it is replaced by the plain
                    // text before a new empty item is added for the next line.
                    if (this.listBoxTraffic.Items.Count == 0)
                        this.listBoxTraffic.Items.Add(ip_sb.ToString());
                    else
                        this.listBoxTraffic.Items[this.listBoxTraffic.Items.Count - 1] = ip_sb.ToString();
                    if (F_CaptureToFile)
                        CaptureQueue.Enqueue(ip_sb.ToString());
                    this.listBoxTraffic.Items.Add("");
                    ip_sb.Clear();
                    ip_sp_pos = 0;
                }
                else if (readbyte == 8)
                {
                    // Backspace at column 0 does nothing; otherwise the character left of the
                    // cursor is removed and the rest shifts left.
                    if (ip_sp_pos > 0)
                    {
                        f_refresh = true;
                        ip_sp_pos--;
                        if (ip_sp_pos < ip_sb.Length)
                            ip_sb.Remove(ip_sp_pos, 1);
                    }
                }
                else if (readbyte == 127)
                {
                    // Delete at or past the end of the line does nothing.
                    if (ip_sp_pos < ip_sb.Length)
                    {
                        f_refresh = true;
                        ip_sb.Remove(ip_sp_pos, 1);
                    }
                }
            }

            // Rebuilds the displayed line: the cursor replaces the character at ip_sp_pos, or is
            // appended when the cursor is at the end. Example: ip_sb "Xbc" with cursor 1 shows X,
            // cursor, c; an empty line shows the cursor alone.
            if (f_refresh)
            {
                ip_tsb.Clear();
                if (ip_sb.Length > 0)
                {
                    for (int i = 0; i < ip_sb.Length; i++)
                    {
                        if (i == ip_sp_pos)
                            ip_tsb.Append(TrafCursor);
                        else
                            ip_tsb.Append(ip_sb[i]);
                    }
                }
                // The loop wrote ip_sb.Length characters, so equality here means the cursor sits
                // just past the last character.
                if (ip_tsb.Length == ip_sp_pos)
                    ip_tsb.Append(TrafCursor);

                if (this.listBoxTraffic.Items.Count > 0)
                {
                    // Trimming clears the whole list and keeps only the current line once the
                    // count exceeds the limit. Example: with a limit of 1000, the list drops from
                    // 1001 items to 1.
                    if ((MaxListBoxItemsCount > 0) && (this.listBoxTraffic.Items.Count > MaxListBoxItemsCount))
                    {
                        this.listBoxTraffic.Items.Clear();
                        this.listBoxTraffic.Items.Add(ip_tsb.ToString());
                    }
                    else
                        this.listBoxTraffic.Items[this.listBoxTraffic.Items.Count - 1] = ip_tsb.ToString();
                }
                else
                    this.listBoxTraffic.Items.Add(ip_tsb.ToString());
            }

            // Scrolls only when a line ended; setting -1 first clears any multi-selection before
            // the last item is selected.
            if (f_eol && F_AutoScroll)
            {
                this.listBoxTraffic.SelectedIndex = -1;
                if (this.listBoxTraffic.Items.Count != 0)
                    this.listBoxTraffic.SelectedIndex = this.listBoxTraffic.Items.Count - 1;
            }
        }
    }
}
