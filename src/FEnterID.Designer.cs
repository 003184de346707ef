namespace CylaVan
{
	partial class FEnterID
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
			this.labelTagID = new System.Windows.Forms.Label();
			this.textBoxTagID = new System.Windows.Forms.TextBox();
			this.panelMain = new System.Windows.Forms.Panel();
			this.labelScanIntoLookup = new System.Windows.Forms.Label();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.labelNote = new System.Windows.Forms.Label();
			this.textBoxNote = new System.Windows.Forms.TextBox();
			this.labelCorrect = new System.Windows.Forms.Label();
			this.panelControl = new System.Windows.Forms.Panel();
			this.panelOk = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.panelMain.SuspendLayout();
			this.panelControl.SuspendLayout();
			this.panelOk.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelTagID
			// 
			this.labelTagID.AutoSize = true;
			this.labelTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.labelTagID.Location = new System.Drawing.Point(22, 30);
			this.labelTagID.Name = "labelTagID";
			this.labelTagID.Size = new System.Drawing.Size(50, 13);
			this.labelTagID.TabIndex = 10;
			this.labelTagID.Text = "Tag ID:";
			// 
			// textBoxTagID
			// 
			this.textBoxTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.textBoxTagID.Location = new System.Drawing.Point(96, 22);
			this.textBoxTagID.Name = "textBoxTagID";
			this.textBoxTagID.Size = new System.Drawing.Size(225, 26);
			this.textBoxTagID.TabIndex = 0;
			this.textBoxTagID.TextChanged += new System.EventHandler(this.textBoxTagID_TextChanged);
			this.textBoxTagID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxTagID_KeyPress);
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add(this.labelScanIntoLookup);
			this.panelMain.Controls.Add(this.buttonHelp);
			this.panelMain.Controls.Add(this.labelNote);
			this.panelMain.Controls.Add(this.textBoxNote);
			this.panelMain.Controls.Add(this.labelCorrect);
			this.panelMain.Controls.Add(this.labelTagID);
			this.panelMain.Controls.Add(this.textBoxTagID);
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point(0, 0);
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size(552, 107);
			this.panelMain.TabIndex = 0;
			// 
			// labelScanIntoLookup
			// 
			this.labelScanIntoLookup.AutoSize = true;
			this.labelScanIntoLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.labelScanIntoLookup.Location = new System.Drawing.Point(93, 51);
			this.labelScanIntoLookup.Name = "labelScanIntoLookup";
			this.labelScanIntoLookup.Size = new System.Drawing.Size(313, 13);
			this.labelScanIntoLookup.TabIndex = 15;
			this.labelScanIntoLookup.Text = "You can either type or use your reader to scan a tag into this field";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(503, 25);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(23, 23);
			this.buttonHelp.TabIndex = 14;
			this.buttonHelp.Text = "?";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// labelNote
			// 
			this.labelNote.AutoSize = true;
			this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.labelNote.Location = new System.Drawing.Point(22, 82);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(68, 13);
			this.labelNote.TabIndex = 13;
			this.labelNote.Text = "User Data:";
			// 
			// textBoxNote
			// 
			this.textBoxNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.textBoxNote.Location = new System.Drawing.Point(96, 74);
			this.textBoxNote.Name = "textBoxNote";
			this.textBoxNote.Size = new System.Drawing.Size(430, 26);
			this.textBoxNote.TabIndex = 1;
			this.textBoxNote.TextChanged += new System.EventHandler(this.textBoxNote_TextChanged);
			this.textBoxNote.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxNote_KeyPress);
			// 
			// labelCorrect
			// 
			this.labelCorrect.AutoSize = true;
			this.labelCorrect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.labelCorrect.Location = new System.Drawing.Point(327, 30);
			this.labelCorrect.Name = "labelCorrect";
			this.labelCorrect.Size = new System.Drawing.Size(154, 13);
			this.labelCorrect.TabIndex = 11;
			this.labelCorrect.Text = "Correct FDX-B Decimal ID";
			// 
			// panelControl
			// 
			this.panelControl.Controls.Add(this.panelOk);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl.Location = new System.Drawing.Point(0, 107);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(552, 66);
			this.panelControl.TabIndex = 4;
			// 
			// panelOk
			// 
			this.panelOk.Controls.Add(this.buttonCancel);
			this.panelOk.Controls.Add(this.buttonOk);
			this.panelOk.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelOk.Location = new System.Drawing.Point(0, 0);
			this.panelOk.Name = "panelOk";
			this.panelOk.Size = new System.Drawing.Size(552, 66);
			this.panelOk.TabIndex = 1;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
			this.buttonCancel.Location = new System.Drawing.Point(410, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(130, 42);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "  Cancel";
			this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.buttonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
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
			// FEnterID
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(552, 173);
			this.Controls.Add(this.panelMain);
			this.Controls.Add(this.panelControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FEnterID";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FEnterID";
			this.Load += new System.EventHandler(this.FEnterID_Load);
			this.Shown += new System.EventHandler(this.FEnterID_Shown);
			this.panelMain.ResumeLayout(false);
			this.panelMain.PerformLayout();
			this.panelControl.ResumeLayout(false);
			this.panelOk.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Label labelTagID;
		private System.Windows.Forms.TextBox textBoxTagID;
		private System.Windows.Forms.Panel panelMain;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Panel panelOk;
		private System.Windows.Forms.Label labelCorrect;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.TextBox textBoxNote;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Label labelScanIntoLookup;
	}
}
