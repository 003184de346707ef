namespace CylaVan
{
    partial class FFirmwareUpdate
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelMain = new System.Windows.Forms.Panel();
            this.groupBoxPresentFirmware = new System.Windows.Forms.GroupBox();
            this.dataGridViewPresentFirmware = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxSelectFirmware = new System.Windows.Forms.GroupBox();
            this.radioButtonFromUpdates = new System.Windows.Forms.RadioButton();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboBoxAvailableUpdates = new System.Windows.Forms.ComboBox();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.radioButtonFromDisk = new System.Windows.Forms.RadioButton();
            this.panelOk = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.labelPresentVersion = new System.Windows.Forms.Label();
            this.panelMain.SuspendLayout();
            this.groupBoxPresentFirmware.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresentFirmware)).BeginInit();
            this.groupBoxSelectFirmware.SuspendLayout();
            this.panelOk.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.groupBoxPresentFirmware);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Controls.Add(this.groupBoxSelectFirmware);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Margin = new System.Windows.Forms.Padding(16);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(14, 4, 14, 4);
            this.panelMain.Size = new System.Drawing.Size(624, 135);
            this.panelMain.TabIndex = 0;
            // 
            // groupBoxPresentFirmware
            // 
            this.groupBoxPresentFirmware.Controls.Add(this.labelPresentVersion);
            this.groupBoxPresentFirmware.Controls.Add(this.dataGridViewPresentFirmware);
            this.groupBoxPresentFirmware.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPresentFirmware.Location = new System.Drawing.Point(14, 4);
            this.groupBoxPresentFirmware.Name = "groupBoxPresentFirmware";
            this.groupBoxPresentFirmware.Padding = new System.Windows.Forms.Padding(14, 4, 14, 4);
            this.groupBoxPresentFirmware.Size = new System.Drawing.Size(596, 31);
            this.groupBoxPresentFirmware.TabIndex = 0;
            this.groupBoxPresentFirmware.TabStop = false;
            this.groupBoxPresentFirmware.Text = "  Present Firmware Version:  ";
            // 
            // dataGridViewPresentFirmware
            // 
            this.dataGridViewPresentFirmware.AllowUserToAddRows = false;
            this.dataGridViewPresentFirmware.AllowUserToDeleteRows = false;
            this.dataGridViewPresentFirmware.AllowUserToResizeColumns = false;
            this.dataGridViewPresentFirmware.AllowUserToResizeRows = false;
            this.dataGridViewPresentFirmware.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewPresentFirmware.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewPresentFirmware.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewPresentFirmware.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewPresentFirmware.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewPresentFirmware.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPresentFirmware.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPresentFirmware.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewPresentFirmware.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPresentFirmware.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewPresentFirmware.GridColor = System.Drawing.Color.White;
            this.dataGridViewPresentFirmware.Location = new System.Drawing.Point(14, 17);
            this.dataGridViewPresentFirmware.Name = "dataGridViewPresentFirmware";
            this.dataGridViewPresentFirmware.ReadOnly = true;
            this.dataGridViewPresentFirmware.RowHeadersVisible = false;
            this.dataGridViewPresentFirmware.RowHeadersWidth = 62;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewPresentFirmware.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewPresentFirmware.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dataGridViewPresentFirmware.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewPresentFirmware.RowTemplate.Height = 20;
            this.dataGridViewPresentFirmware.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPresentFirmware.ShowCellErrors = false;
            this.dataGridViewPresentFirmware.ShowCellToolTips = false;
            this.dataGridViewPresentFirmware.ShowEditingIcon = false;
            this.dataGridViewPresentFirmware.ShowRowErrors = false;
            this.dataGridViewPresentFirmware.Size = new System.Drawing.Size(568, 10);
            this.dataGridViewPresentFirmware.TabIndex = 0;
            this.dataGridViewPresentFirmware.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewPresentFirmware_CellFormatting);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(14, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(596, 8);
            this.panel1.TabIndex = 1;
            // 
            // groupBoxSelectFirmware
            // 
            this.groupBoxSelectFirmware.Controls.Add(this.radioButtonFromUpdates);
            this.groupBoxSelectFirmware.Controls.Add(this.buttonBrowse);
            this.groupBoxSelectFirmware.Controls.Add(this.comboBoxAvailableUpdates);
            this.groupBoxSelectFirmware.Controls.Add(this.textBoxFilePath);
            this.groupBoxSelectFirmware.Controls.Add(this.radioButtonFromDisk);
            this.groupBoxSelectFirmware.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxSelectFirmware.Location = new System.Drawing.Point(14, 43);
            this.groupBoxSelectFirmware.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxSelectFirmware.Name = "groupBoxSelectFirmware";
            this.groupBoxSelectFirmware.Padding = new System.Windows.Forms.Padding(2);
            this.groupBoxSelectFirmware.Size = new System.Drawing.Size(596, 88);
            this.groupBoxSelectFirmware.TabIndex = 2;
            this.groupBoxSelectFirmware.TabStop = false;
            this.groupBoxSelectFirmware.Text = "  Select Firmware To Update:  ";
            // 
            // radioButtonFromUpdates
            // 
            this.radioButtonFromUpdates.AutoSize = true;
            this.radioButtonFromUpdates.Location = new System.Drawing.Point(16, 22);
            this.radioButtonFromUpdates.Name = "radioButtonFromUpdates";
            this.radioButtonFromUpdates.Size = new System.Drawing.Size(138, 17);
            this.radioButtonFromUpdates.TabIndex = 1;
            this.radioButtonFromUpdates.TabStop = true;
            this.radioButtonFromUpdates.Text = "Available From Velnoria:";
            this.radioButtonFromUpdates.UseVisualStyleBackColor = true;
            this.radioButtonFromUpdates.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(485, 55);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 22);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // comboBoxAvailableUpdates
            // 
            this.comboBoxAvailableUpdates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAvailableUpdates.FormattingEnabled = true;
            this.comboBoxAvailableUpdates.Location = new System.Drawing.Point(155, 21);
            this.comboBoxAvailableUpdates.Name = "comboBoxAvailableUpdates";
            this.comboBoxAvailableUpdates.Size = new System.Drawing.Size(324, 21);
            this.comboBoxAvailableUpdates.TabIndex = 2;
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(155, 56);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.ReadOnly = true;
            this.textBoxFilePath.Size = new System.Drawing.Size(324, 20);
            this.textBoxFilePath.TabIndex = 4;
            // 
            // radioButtonFromDisk
            // 
            this.radioButtonFromDisk.AutoSize = true;
            this.radioButtonFromDisk.Location = new System.Drawing.Point(16, 57);
            this.radioButtonFromDisk.Name = "radioButtonFromDisk";
            this.radioButtonFromDisk.Size = new System.Drawing.Size(106, 17);
            this.radioButtonFromDisk.TabIndex = 3;
            this.radioButtonFromDisk.TabStop = true;
            this.radioButtonFromDisk.Text = "Select Local File:";
            this.radioButtonFromDisk.UseVisualStyleBackColor = true;
            this.radioButtonFromDisk.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // panelOk
            // 
            this.panelOk.Controls.Add(this.buttonCancel);
            this.panelOk.Controls.Add(this.buttonStart);
            this.panelOk.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOk.Location = new System.Drawing.Point(0, 135);
            this.panelOk.Name = "panelOk";
            this.panelOk.Size = new System.Drawing.Size(624, 66);
            this.panelOk.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonCancel.Location = new System.Drawing.Point(482, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 42);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonStart
            // 
            this.buttonStart.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonStart.Image = global::CylaVan.Properties.Resources.save_32;
            this.buttonStart.Location = new System.Drawing.Point(12, 12);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(156, 42);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "  Start Update";
            this.buttonStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // labelPresentVersion
            // 
            this.labelPresentVersion.AutoSize = true;
            this.labelPresentVersion.Location = new System.Drawing.Point(13, 17);
            this.labelPresentVersion.Name = "labelPresentVersion";
            this.labelPresentVersion.Size = new System.Drawing.Size(100, 13);
            this.labelPresentVersion.TabIndex = 1;
            this.labelPresentVersion.Text = "labelPresentVersion";
            this.labelPresentVersion.Visible = false;
            // 
            // FFirmwareUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(624, 201);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FFirmwareUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Reader Firmware Update";
            this.Load += new System.EventHandler(this.FFirmwareUpdate_Load);
            this.panelMain.ResumeLayout(false);
            this.groupBoxPresentFirmware.ResumeLayout(false);
            this.groupBoxPresentFirmware.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresentFirmware)).EndInit();
            this.groupBoxSelectFirmware.ResumeLayout(false);
            this.groupBoxSelectFirmware.PerformLayout();
            this.panelOk.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.RadioButton radioButtonFromDisk;
        private System.Windows.Forms.ComboBox comboBoxAvailableUpdates;
        private System.Windows.Forms.RadioButton radioButtonFromUpdates;
        private System.Windows.Forms.Panel panelOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.GroupBox groupBoxSelectFirmware;
        private System.Windows.Forms.GroupBox groupBoxPresentFirmware;
        private System.Windows.Forms.DataGridView dataGridViewPresentFirmware;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelPresentVersion;
    }
}
