namespace CylaVan
{
    partial class FStartDownload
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
            this.checkBoxDownloadDuplicates = new System.Windows.Forms.CheckBox();
            this.checkBoxDownloadTestTags = new System.Windows.Forms.CheckBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // checkBoxDownloadDuplicates
            // 
            this.checkBoxDownloadDuplicates.AutoSize = true;
            this.checkBoxDownloadDuplicates.Location = new System.Drawing.Point(24, 20);
            this.checkBoxDownloadDuplicates.Name = "checkBoxDownloadDuplicates";
            this.checkBoxDownloadDuplicates.Size = new System.Drawing.Size(126, 17);
            this.checkBoxDownloadDuplicates.TabIndex = 0;
            this.checkBoxDownloadDuplicates.Text = "Download duplicates";
            this.checkBoxDownloadDuplicates.UseVisualStyleBackColor = true;
            // 
            // checkBoxDownloadTestTags
            // 
            this.checkBoxDownloadTestTags.AutoSize = true;
            this.checkBoxDownloadTestTags.Location = new System.Drawing.Point(24, 46);
            this.checkBoxDownloadTestTags.Name = "checkBoxDownloadTestTags";
            this.checkBoxDownloadTestTags.Size = new System.Drawing.Size(120, 17);
            this.checkBoxDownloadTestTags.TabIndex = 1;
            this.checkBoxDownloadTestTags.Text = "Download test tags";
            this.checkBoxDownloadTestTags.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.Image = global::CylaVan.Properties.Resources.save_download_32;
            this.buttonOk.Location = new System.Drawing.Point(12, 80);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(130, 42);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "  Download";
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonCancel.Location = new System.Drawing.Point(172, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 42);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FStartDownload
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(314, 134);
            this.Controls.Add(this.checkBoxDownloadDuplicates);
            this.Controls.Add(this.checkBoxDownloadTestTags);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FStartDownload";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Start Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox checkBoxDownloadDuplicates;
        private System.Windows.Forms.CheckBox checkBoxDownloadTestTags;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
