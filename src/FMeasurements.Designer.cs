namespace CylaVan
{
    partial class FMeasurements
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

        private void InitializeComponent()
        {
            this.panelMain = new System.Windows.Forms.Panel();
            this.labelHexTagID = new System.Windows.Forms.Label();
            this.textBoxHexTagID = new System.Windows.Forms.TextBox();
            this.labelDecTagID = new System.Windows.Forms.Label();
            this.textBoxDecTagID = new System.Windows.Forms.TextBox();
            this.labelSiteID = new System.Windows.Forms.Label();
            this.comboBoxSiteID = new System.Windows.Forms.ComboBox();
            this.labelSpecies = new System.Windows.Forms.Label();
            this.comboBoxSpecies = new System.Windows.Forms.ComboBox();
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelMain.SuspendLayout();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.Controls.Add(this.labelHexTagID);
            this.panelMain.Controls.Add(this.textBoxHexTagID);
            this.panelMain.Controls.Add(this.labelDecTagID);
            this.panelMain.Controls.Add(this.textBoxDecTagID);
            this.panelMain.Controls.Add(this.labelSiteID);
            this.panelMain.Controls.Add(this.comboBoxSiteID);
            this.panelMain.Controls.Add(this.labelSpecies);
            this.panelMain.Controls.Add(this.comboBoxSpecies);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(424, 130);
            this.panelMain.TabIndex = 0;
            // 
            // labelHexTagID
            // 
            this.labelHexTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHexTagID.Location = new System.Drawing.Point(12, 15);
            this.labelHexTagID.Name = "labelHexTagID";
            this.labelHexTagID.Size = new System.Drawing.Size(130, 16);
            this.labelHexTagID.Text = "Tag ID (HEX):";
            // 
            // textBoxHexTagID
            // 
            this.textBoxHexTagID.Location = new System.Drawing.Point(148, 12);
            this.textBoxHexTagID.Name = "textBoxHexTagID";
            this.textBoxHexTagID.ReadOnly = true;
            this.textBoxHexTagID.Size = new System.Drawing.Size(260, 20);
            this.textBoxHexTagID.TabStop = false;
            // 
            // labelDecTagID
            // 
            this.labelDecTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecTagID.Location = new System.Drawing.Point(12, 43);
            this.labelDecTagID.Name = "labelDecTagID";
            this.labelDecTagID.Size = new System.Drawing.Size(130, 16);
            this.labelDecTagID.Text = "Tag ID (DEC):";
            // 
            // textBoxDecTagID
            // 
            this.textBoxDecTagID.Location = new System.Drawing.Point(148, 40);
            this.textBoxDecTagID.Name = "textBoxDecTagID";
            this.textBoxDecTagID.ReadOnly = true;
            this.textBoxDecTagID.Size = new System.Drawing.Size(260, 20);
            this.textBoxDecTagID.TabStop = false;
            // 
            // labelSiteID
            // 
            this.labelSiteID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSiteID.Location = new System.Drawing.Point(12, 71);
            this.labelSiteID.Name = "labelSiteID";
            this.labelSiteID.Size = new System.Drawing.Size(130, 16);
            this.labelSiteID.Text = "Site ID:";
            // 
            // comboBoxSiteID
            // 
            this.comboBoxSiteID.Location = new System.Drawing.Point(148, 68);
            this.comboBoxSiteID.Name = "comboBoxSiteID";
            this.comboBoxSiteID.Size = new System.Drawing.Size(260, 21);
            this.comboBoxSiteID.TabIndex = 0;
            // 
            // labelSpecies
            // 
            this.labelSpecies.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSpecies.Location = new System.Drawing.Point(12, 99);
            this.labelSpecies.Name = "labelSpecies";
            this.labelSpecies.Size = new System.Drawing.Size(130, 16);
            this.labelSpecies.Text = "Species:";
            // 
            // comboBoxSpecies
            // 
            this.comboBoxSpecies.Location = new System.Drawing.Point(148, 96);
            this.comboBoxSpecies.Name = "comboBoxSpecies";
            this.comboBoxSpecies.Size = new System.Drawing.Size(260, 21);
            this.comboBoxSpecies.TabIndex = 1;
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOk);
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl.Location = new System.Drawing.Point(0, 130);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(424, 66);
            this.panelControl.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.Image = global::CylaVan.Properties.Resources.save_32;
            this.buttonOk.Location = new System.Drawing.Point(12, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(120, 42);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "  Save";
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonCancel.Location = new System.Drawing.Point(282, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 42);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FMeasurements
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 196);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMeasurements";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMeasurements";
            this.Load += new System.EventHandler(this.FMeasurements_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Label labelHexTagID;
        private System.Windows.Forms.TextBox textBoxHexTagID;
        private System.Windows.Forms.Label labelDecTagID;
        private System.Windows.Forms.TextBox textBoxDecTagID;
        private System.Windows.Forms.Label labelSiteID;
        private System.Windows.Forms.ComboBox comboBoxSiteID;
        private System.Windows.Forms.Label labelSpecies;
        private System.Windows.Forms.ComboBox comboBoxSpecies;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
