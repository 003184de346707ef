namespace CylaVan
{
    partial class FFoundID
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
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonKeep = new System.Windows.Forms.Button();
            this.textBoxHexTagID = new System.Windows.Forms.TextBox();
            this.labelHexTagIDTitle = new System.Windows.Forms.Label();
            this.textBoxUserData = new System.Windows.Forms.TextBox();
            this.labelAction = new System.Windows.Forms.Label();
            this.textBoxDecTagID = new System.Windows.Forms.TextBox();
            this.labelDecTagIDTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonRemove.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemove.Image = global::CylaVan.Properties.Resources.window_app_list_close_32;
            this.buttonRemove.Location = new System.Drawing.Point(312, 304);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(229, 42);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "  Remove From Lookup List";
            this.buttonRemove.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonKeep
            // 
            this.buttonKeep.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonKeep.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonKeep.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonKeep.Image = global::CylaVan.Properties.Resources.window_app_list_error_32;
            this.buttonKeep.Location = new System.Drawing.Point(45, 304);
            this.buttonKeep.Name = "buttonKeep";
            this.buttonKeep.Size = new System.Drawing.Size(203, 42);
            this.buttonKeep.TabIndex = 6;
            this.buttonKeep.Text = "  Keep In Lookup List";
            this.buttonKeep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonKeep.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonKeep.UseVisualStyleBackColor = true;
            this.buttonKeep.Click += new System.EventHandler(this.buttonKeep_Click);
            // 
            // textBoxHexTagID
            // 
            this.textBoxHexTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHexTagID.Location = new System.Drawing.Point(127, 31);
            this.textBoxHexTagID.Name = "textBoxHexTagID";
            this.textBoxHexTagID.ReadOnly = true;
            this.textBoxHexTagID.Size = new System.Drawing.Size(257, 29);
            this.textBoxHexTagID.TabIndex = 1;
            // 
            // labelHexTagIDTitle
            // 
            this.labelHexTagIDTitle.AutoSize = true;
            this.labelHexTagIDTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHexTagIDTitle.Location = new System.Drawing.Point(42, 42);
            this.labelHexTagIDTitle.Name = "labelHexTagIDTitle";
            this.labelHexTagIDTitle.Size = new System.Drawing.Size(79, 13);
            this.labelHexTagIDTitle.TabIndex = 0;
            this.labelHexTagIDTitle.Text = "HEX Tag ID:";
            // 
            // textBoxUserData
            // 
            this.textBoxUserData.BackColor = System.Drawing.Color.LightYellow;
            this.textBoxUserData.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxUserData.Location = new System.Drawing.Point(45, 110);
            this.textBoxUserData.Multiline = true;
            this.textBoxUserData.Name = "textBoxUserData";
            this.textBoxUserData.ReadOnly = true;
            this.textBoxUserData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxUserData.Size = new System.Drawing.Size(496, 135);
            this.textBoxUserData.TabIndex = 4;
            // 
            // labelAction
            // 
            this.labelAction.AutoSize = true;
            this.labelAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAction.Location = new System.Drawing.Point(42, 272);
            this.labelAction.Name = "labelAction";
            this.labelAction.Size = new System.Drawing.Size(116, 13);
            this.labelAction.TabIndex = 5;
            this.labelAction.Text = "Lookup List action:";
            // 
            // textBoxDecTagID
            // 
            this.textBoxDecTagID.BackColor = System.Drawing.Color.Red;
            this.textBoxDecTagID.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDecTagID.Location = new System.Drawing.Point(127, 66);
            this.textBoxDecTagID.Name = "textBoxDecTagID";
            this.textBoxDecTagID.ReadOnly = true;
            this.textBoxDecTagID.Size = new System.Drawing.Size(257, 29);
            this.textBoxDecTagID.TabIndex = 3;
            // 
            // labelDecTagIDTitle
            // 
            this.labelDecTagIDTitle.AutoSize = true;
            this.labelDecTagIDTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecTagIDTitle.Location = new System.Drawing.Point(42, 77);
            this.labelDecTagIDTitle.Name = "labelDecTagIDTitle";
            this.labelDecTagIDTitle.Size = new System.Drawing.Size(79, 13);
            this.labelDecTagIDTitle.TabIndex = 2;
            this.labelDecTagIDTitle.Text = "DEC Tag ID:";
            // 
            // FFoundID
            // 
            this.AcceptButton = this.buttonKeep;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonKeep;
            this.ClientSize = new System.Drawing.Size(588, 360);
            this.Controls.Add(this.textBoxDecTagID);
            this.Controls.Add(this.labelDecTagIDTitle);
            this.Controls.Add(this.labelAction);
            this.Controls.Add(this.textBoxUserData);
            this.Controls.Add(this.textBoxHexTagID);
            this.Controls.Add(this.labelHexTagIDTitle);
            this.Controls.Add(this.buttonKeep);
            this.Controls.Add(this.buttonRemove);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FFoundID";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FFoundID";
            this.Load += new System.EventHandler(this.FFoundID_Load);
            this.Shown += new System.EventHandler(this.FFoundID_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Button buttonKeep;
        private System.Windows.Forms.TextBox textBoxHexTagID;
        private System.Windows.Forms.Label labelHexTagIDTitle;
        private System.Windows.Forms.TextBox textBoxUserData;
        private System.Windows.Forms.Label labelAction;
        private System.Windows.Forms.TextBox textBoxDecTagID;
        private System.Windows.Forms.Label labelDecTagIDTitle;
    }
}
