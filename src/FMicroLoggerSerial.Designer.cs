namespace CylaVan
{
    partial class FMicroLoggerSerial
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
            this.radioButtonExistingBoard = new System.Windows.Forms.RadioButton();
            this.radioButtonNewBoard = new System.Windows.Forms.RadioButton();
            this.labelDateCode = new System.Windows.Forms.Label();
            this.textBoxDateCode = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioButtonExistingBoard
            // 
            this.radioButtonExistingBoard.AutoSize = true;
            this.radioButtonExistingBoard.Checked = true;
            this.radioButtonExistingBoard.Location = new System.Drawing.Point(12, 12);
            this.radioButtonExistingBoard.Name = "radioButtonExistingBoard";
            this.radioButtonExistingBoard.Size = new System.Drawing.Size(220, 17);
            this.radioButtonExistingBoard.TabIndex = 0;
            this.radioButtonExistingBoard.TabStop = true;
            this.radioButtonExistingBoard.Text = "Board already has a serial number";
            this.radioButtonExistingBoard.UseVisualStyleBackColor = true;
            // 
            // radioButtonNewBoard
            // 
            this.radioButtonNewBoard.AutoSize = true;
            this.radioButtonNewBoard.Location = new System.Drawing.Point(12, 35);
            this.radioButtonNewBoard.Name = "radioButtonNewBoard";
            this.radioButtonNewBoard.Size = new System.Drawing.Size(260, 17);
            this.radioButtonNewBoard.TabIndex = 1;
            this.radioButtonNewBoard.Text = "New board: program date code and serial number";
            this.radioButtonNewBoard.UseVisualStyleBackColor = true;
            this.radioButtonNewBoard.CheckedChanged += new System.EventHandler(this.radioButtonNewBoard_CheckedChanged);
            // 
            // labelDateCode
            // 
            this.labelDateCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDateCode.Location = new System.Drawing.Point(12, 71);
            this.labelDateCode.Name = "labelDateCode";
            this.labelDateCode.Size = new System.Drawing.Size(130, 16);
            this.labelDateCode.TabIndex = 6;
            this.labelDateCode.Text = "Date Code (YYWW):";
            // 
            // textBoxDateCode
            // 
            this.textBoxDateCode.Enabled = false;
            this.textBoxDateCode.Location = new System.Drawing.Point(148, 68);
            this.textBoxDateCode.MaxLength = 4;
            this.textBoxDateCode.Name = "textBoxDateCode";
            this.textBoxDateCode.Size = new System.Drawing.Size(154, 20);
            this.textBoxDateCode.TabIndex = 2;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumber.Location = new System.Drawing.Point(12, 103);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(130, 16);
            this.labelSerialNumber.TabIndex = 7;
            this.labelSerialNumber.Text = "Serial Number:";
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Enabled = false;
            this.textBoxSerialNumber.Location = new System.Drawing.Point(148, 100);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.Size = new System.Drawing.Size(154, 20);
            this.textBoxSerialNumber.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.Image = global::CylaVan.Properties.Resources.save_32;
            this.buttonOk.Location = new System.Drawing.Point(12, 142);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(120, 42);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "  OK";
            this.buttonOk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonCancel.Location = new System.Drawing.Point(172, 142);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 42);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FMicroLoggerSerial
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(314, 196);
            this.Controls.Add(this.radioButtonExistingBoard);
            this.Controls.Add(this.radioButtonNewBoard);
            this.Controls.Add(this.labelDateCode);
            this.Controls.Add(this.textBoxDateCode);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.textBoxSerialNumber);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMicroLoggerSerial";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BLE Data Logger Serial Number";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonExistingBoard;
        private System.Windows.Forms.RadioButton radioButtonNewBoard;
        private System.Windows.Forms.Label labelDateCode;
        private System.Windows.Forms.TextBox textBoxDateCode;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
