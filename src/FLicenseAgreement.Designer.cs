namespace CylaVan
{
    partial class FLicenseAgreement
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLicenseAgreement));
            this.richTextBoxAgreement = new System.Windows.Forms.RichTextBox();
            this.contextMenuStripAgreement = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelAcceptance = new System.Windows.Forms.Panel();
            this.buttonDecline = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.contextMenuStripAgreement.SuspendLayout();
            this.panelAcceptance.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBoxAgreement
            // 
            this.richTextBoxAgreement.BackColor = System.Drawing.Color.White;
            this.richTextBoxAgreement.BulletIndent = 2;
            this.richTextBoxAgreement.ContextMenuStrip = this.contextMenuStripAgreement;
            this.richTextBoxAgreement.DetectUrls = false;
            this.richTextBoxAgreement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxAgreement.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxAgreement.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxAgreement.Name = "richTextBoxAgreement";
            this.richTextBoxAgreement.ReadOnly = true;
            this.richTextBoxAgreement.Size = new System.Drawing.Size(675, 495);
            this.richTextBoxAgreement.TabIndex = 0;
            this.richTextBoxAgreement.Text = resources.GetString("richTextBoxAgreement.Text");
            // 
            // contextMenuStripAgreement
            // 
            this.contextMenuStripAgreement.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem,
            this.printToolStripMenuItem});
            this.contextMenuStripAgreement.Name = "contextMenuStripAgreement";
            this.contextMenuStripAgreement.Size = new System.Drawing.Size(174, 48);
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy To Clipboard";
            this.copyToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyToClipboardToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // panelAcceptance
            // 
            this.panelAcceptance.Controls.Add(this.buttonDecline);
            this.panelAcceptance.Controls.Add(this.buttonAccept);
            this.panelAcceptance.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelAcceptance.Location = new System.Drawing.Point(0, 495);
            this.panelAcceptance.Name = "panelAcceptance";
            this.panelAcceptance.Size = new System.Drawing.Size(675, 61);
            this.panelAcceptance.TabIndex = 1;
            // 
            // buttonDecline
            // 
            this.buttonDecline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonDecline.ForeColor = System.Drawing.Color.Red;
            this.buttonDecline.Location = new System.Drawing.Point(536, 6);
            this.buttonDecline.Name = "buttonDecline";
            this.buttonDecline.Size = new System.Drawing.Size(127, 43);
            this.buttonDecline.TabIndex = 1;
            this.buttonDecline.Text = "Decline";
            this.buttonDecline.UseVisualStyleBackColor = true;
            this.buttonDecline.Click += new System.EventHandler(this.buttonDecline_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAccept.ForeColor = System.Drawing.Color.DarkGreen;
            this.buttonAccept.Location = new System.Drawing.Point(269, 6);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(131, 43);
            this.buttonAccept.TabIndex = 0;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // FLicenseAgreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(675, 556);
            this.Controls.Add(this.richTextBoxAgreement);
            this.Controls.Add(this.panelAcceptance);
            this.Name = "FLicenseAgreement";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Standard End User License Agreement";
            this.contextMenuStripAgreement.ResumeLayout(false);
            this.panelAcceptance.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextBoxAgreement;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAgreement;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.Panel panelAcceptance;
        private System.Windows.Forms.Button buttonDecline;
        private System.Windows.Forms.Button buttonAccept;
    }
}
