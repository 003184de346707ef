namespace CylaVan
  {
    partial class FormBluetooth
      {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
          {
            if (disposing && (components != null))
              {
                components.Dispose();
              }
            base.Dispose(disposing);
          }

        #region Windows Form Designer generated code

        private void InitializeComponent()
          {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBluetooth));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelCentral = new System.Windows.Forms.Panel();
            this.splitContainerDevices = new System.Windows.Forms.SplitContainer();
            this.panelDevices = new System.Windows.Forms.Panel();
            this.listViewDevices = new System.Windows.Forms.ListView();
            this.contextMenuStripDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.pictureBoxSearching = new System.Windows.Forms.PictureBox();
            this.checkBoxOnlyNew = new System.Windows.Forms.CheckBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.panelMessages = new System.Windows.Forms.Panel();
            this.listBoxMessages = new System.Windows.Forms.ListBox();
            this.timerSystem = new System.Windows.Forms.Timer(this.components);
            this.panelMain.SuspendLayout();
            this.panelCentral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDevices)).BeginInit();
            this.splitContainerDevices.Panel1.SuspendLayout();
            this.splitContainerDevices.Panel2.SuspendLayout();
            this.splitContainerDevices.SuspendLayout();
            this.panelDevices.SuspendLayout();
            this.contextMenuStripDevices.SuspendLayout();
            this.panelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearching)).BeginInit();
            this.panelMessages.SuspendLayout();
            this.SuspendLayout();
            //
            // panelMain
            //
            this.panelMain.Controls.Add(this.panelCentral);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(680, 518);
            this.panelMain.TabIndex = 0;
            //
            // panelCentral
            //
            this.panelCentral.Controls.Add(this.splitContainerDevices);
            this.panelCentral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCentral.Location = new System.Drawing.Point(0, 0);
            this.panelCentral.Name = "panelCentral";
            this.panelCentral.Size = new System.Drawing.Size(680, 518);
            this.panelCentral.TabIndex = 1;
            //
            // splitContainerDevices
            //
            this.splitContainerDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerDevices.Location = new System.Drawing.Point(0, 0);
            this.splitContainerDevices.Name = "splitContainerDevices";
            this.splitContainerDevices.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerDevices.Panel1.Controls.Add(this.panelDevices);
            this.splitContainerDevices.Panel2.Controls.Add(this.panelMessages);
            this.splitContainerDevices.Size = new System.Drawing.Size(680, 518);
            this.splitContainerDevices.SplitterDistance = 376;
            this.splitContainerDevices.TabIndex = 0;
            //
            // panelDevices
            //
            this.panelDevices.Controls.Add(this.listViewDevices);
            this.panelDevices.Controls.Add(this.panelStatus);
            this.panelDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDevices.Location = new System.Drawing.Point(0, 0);
            this.panelDevices.Name = "panelDevices";
            this.panelDevices.Padding = new System.Windows.Forms.Padding(8, 8, 8, 2);
            this.panelDevices.Size = new System.Drawing.Size(680, 376);
            this.panelDevices.TabIndex = 0;
            //
            // listViewDevices
            //
            this.listViewDevices.ContextMenuStrip = this.contextMenuStripDevices;
            this.listViewDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDevices.Location = new System.Drawing.Point(8, 29);
            this.listViewDevices.Name = "listViewDevices";
            this.listViewDevices.Size = new System.Drawing.Size(664, 345);
            this.listViewDevices.TabIndex = 0;
            this.listViewDevices.UseCompatibleStateImageBehavior = false;
            this.listViewDevices.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewDevices_MouseDoubleClick);
            //
            // contextMenuStripDevices
            //
            this.contextMenuStripDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.toolStripSeparator1,
            this.propertiesToolStripMenuItem});
            this.contextMenuStripDevices.Name = "contextMenuStripDevices";
            this.contextMenuStripDevices.Size = new System.Drawing.Size(128, 54);
            //
            // connectToolStripMenuItem
            //
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
            //
            // propertiesToolStripMenuItem
            //
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            //
            // panelStatus
            //
            this.panelStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.panelStatus.Controls.Add(this.pictureBoxSearching);
            this.panelStatus.Controls.Add(this.checkBoxOnlyNew);
            this.panelStatus.Controls.Add(this.labelStatus);
            this.panelStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStatus.Location = new System.Drawing.Point(8, 8);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(664, 21);
            this.panelStatus.TabIndex = 1;
            //
            // pictureBoxSearching
            //
            this.pictureBoxSearching.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxSearching.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxSearching.Location = new System.Drawing.Point(232, 0);
            this.pictureBoxSearching.Name = "pictureBoxSearching";
            this.pictureBoxSearching.Size = new System.Drawing.Size(204, 21);
            this.pictureBoxSearching.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxSearching.TabIndex = 2;
            this.pictureBoxSearching.TabStop = false;
            //
            // checkBoxOnlyNew
            //
            this.checkBoxOnlyNew.AutoSize = true;
            this.checkBoxOnlyNew.Checked = true;
            this.checkBoxOnlyNew.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOnlyNew.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkBoxOnlyNew.Location = new System.Drawing.Point(498, 0);
            this.checkBoxOnlyNew.Name = "checkBoxOnlyNew";
            this.checkBoxOnlyNew.Size = new System.Drawing.Size(166, 21);
            this.checkBoxOnlyNew.TabIndex = 1;
            this.checkBoxOnlyNew.Text = "Show In-Range Devices Only";
            this.checkBoxOnlyNew.UseVisualStyleBackColor = true;
            this.checkBoxOnlyNew.CheckedChanged += new System.EventHandler(this.checkBoxOnlyNew_CheckedChanged);
            //
            // labelStatus
            //
            this.labelStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(0, 0);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(232, 21);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "Connection Status";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panelMessages
            //
            this.panelMessages.Controls.Add(this.listBoxMessages);
            this.panelMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMessages.Location = new System.Drawing.Point(0, 0);
            this.panelMessages.Name = "panelMessages";
            this.panelMessages.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.panelMessages.Size = new System.Drawing.Size(680, 138);
            this.panelMessages.TabIndex = 0;
            //
            // listBoxMessages
            //
            this.listBoxMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxMessages.FormattingEnabled = true;
            this.listBoxMessages.Location = new System.Drawing.Point(8, 2);
            this.listBoxMessages.Name = "listBoxMessages";
            this.listBoxMessages.Size = new System.Drawing.Size(664, 134);
            this.listBoxMessages.TabIndex = 0;
            //
            // timerSystem
            //
            this.timerSystem.Tick += new System.EventHandler(this.timerSystem_Tick);
            //
            // FormBluetooth
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 518);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormBluetooth";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CylaVan";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBluetooth_FormClosing);
            this.Load += new System.EventHandler(this.FormBluetooth_Load);
            this.panelMain.ResumeLayout(false);
            this.panelCentral.ResumeLayout(false);
            this.splitContainerDevices.Panel1.ResumeLayout(false);
            this.splitContainerDevices.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerDevices)).EndInit();
            this.splitContainerDevices.ResumeLayout(false);
            this.panelDevices.ResumeLayout(false);
            this.contextMenuStripDevices.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearching)).EndInit();
            this.panelMessages.ResumeLayout(false);
            this.ResumeLayout(false);
          }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelCentral;
        private System.Windows.Forms.Timer timerSystem;
        private System.Windows.Forms.SplitContainer splitContainerDevices;
        private System.Windows.Forms.Panel panelDevices;
        private System.Windows.Forms.Panel panelMessages;
        private System.Windows.Forms.ListBox listBoxMessages;
        private System.Windows.Forms.ListView listViewDevices;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDevices;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxOnlyNew;
        private System.Windows.Forms.PictureBox pictureBoxSearching;
      }
  }
