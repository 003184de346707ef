using System;
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
  /// <summary>
  /// Summary description for FTagConverter.
  /// </summary>
  public partial class FTagConverter : Form
  {
    private System.ComponentModel.IContainer components;  
    
    #region - Windows Generated Designer code -
        private System.Windows.Forms.Panel panelMain;
    private System.Windows.Forms.Label labelConvert;
    private System.Windows.Forms.Label labelDecCorrect;
    private System.Windows.Forms.TextBox textBoxDec;
    private System.Windows.Forms.Label labelDec;
    private System.Windows.Forms.Label labelHexCorrect;
    private System.Windows.Forms.TextBox textBoxHex;
    private System.Windows.Forms.Label labelInfo;
    private System.Windows.Forms.Label labelHex;
    private System.Windows.Forms.Panel panelOk;
    private System.Windows.Forms.Button buttonClose;
    private Label labelHexFormat;
    private Label labelDecimalFormat;

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
        if( components != null )
          components.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>
    /// Start The Designer 
    /// </summary>
    private void InitializeComponent()
    {
            this.panelMain = new System.Windows.Forms.Panel();
            this.labelHexFormat = new System.Windows.Forms.Label();
            this.labelDecimalFormat = new System.Windows.Forms.Label();
            this.labelConvert = new System.Windows.Forms.Label();
            this.labelDecCorrect = new System.Windows.Forms.Label();
            this.textBoxDec = new System.Windows.Forms.TextBox();
            this.labelDec = new System.Windows.Forms.Label();
            this.labelHexCorrect = new System.Windows.Forms.Label();
            this.textBoxHex = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.labelHex = new System.Windows.Forms.Label();
            this.panelOk = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelMain.SuspendLayout();
            this.panelOk.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.labelHexFormat);
            this.panelMain.Controls.Add(this.labelDecimalFormat);
            this.panelMain.Controls.Add(this.labelConvert);
            this.panelMain.Controls.Add(this.labelDecCorrect);
            this.panelMain.Controls.Add(this.textBoxDec);
            this.panelMain.Controls.Add(this.labelDec);
            this.panelMain.Controls.Add(this.labelHexCorrect);
            this.panelMain.Controls.Add(this.textBoxHex);
            this.panelMain.Controls.Add(this.labelInfo);
            this.panelMain.Controls.Add(this.labelHex);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(418, 125);
            this.panelMain.TabIndex = 0;
            // 
            // labelHexFormat
            // 
            this.labelHexFormat.AutoSize = true;
            this.labelHexFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHexFormat.Location = new System.Drawing.Point(17, 63);
            this.labelHexFormat.Name = "labelHexFormat";
            this.labelHexFormat.Size = new System.Drawing.Size(140, 13);
            this.labelHexFormat.TabIndex = 9;
            this.labelHexFormat.Text = "Example: 3D9.236B43BD15";
            // 
            // labelDecimalFormat
            // 
            this.labelDecimalFormat.AutoSize = true;
            this.labelDecimalFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecimalFormat.Location = new System.Drawing.Point(241, 63);
            this.labelDecimalFormat.Name = "labelDecimalFormat";
            this.labelDecimalFormat.Size = new System.Drawing.Size(146, 13);
            this.labelDecimalFormat.TabIndex = 8;
            this.labelDecimalFormat.Text = "Example: 985.152123456789";
            // 
            // labelConvert
            // 
            this.labelConvert.AutoSize = true;
            this.labelConvert.Location = new System.Drawing.Point(183, 90);
            this.labelConvert.Name = "labelConvert";
            this.labelConvert.Size = new System.Drawing.Size(49, 13);
            this.labelConvert.TabIndex = 7;
            this.labelConvert.Text = "< ==== >";
            // 
            // labelDecCorrect
            // 
            this.labelDecCorrect.AutoSize = true;
            this.labelDecCorrect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDecCorrect.ForeColor = System.Drawing.Color.Red;
            this.labelDecCorrect.Location = new System.Drawing.Point(241, 111);
            this.labelDecCorrect.Name = "labelDecCorrect";
            this.labelDecCorrect.Size = new System.Drawing.Size(124, 13);
            this.labelDecCorrect.TabIndex = 6;
            this.labelDecCorrect.Text = "Incorrect Decimal ID";
            // 
            // textBoxDec
            // 
            this.textBoxDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxDec.Location = new System.Drawing.Point(244, 85);
            this.textBoxDec.Name = "textBoxDec";
            this.textBoxDec.Size = new System.Drawing.Size(152, 23);
            this.textBoxDec.TabIndex = 1;
            this.textBoxDec.Text = "3D9.16635425";
            this.textBoxDec.TextChanged += new System.EventHandler(this.textBoxDec_TextChanged);
            // 
            // labelDec
            // 
            this.labelDec.AutoSize = true;
            this.labelDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDec.Location = new System.Drawing.Point(241, 47);
            this.labelDec.Name = "labelDec";
            this.labelDec.Size = new System.Drawing.Size(73, 13);
            this.labelDec.TabIndex = 4;
            this.labelDec.Text = "Decimal ID:";
            // 
            // labelHexCorrect
            // 
            this.labelHexCorrect.AutoSize = true;
            this.labelHexCorrect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHexCorrect.ForeColor = System.Drawing.Color.Red;
            this.labelHexCorrect.Location = new System.Drawing.Point(17, 111);
            this.labelHexCorrect.Name = "labelHexCorrect";
            this.labelHexCorrect.Size = new System.Drawing.Size(104, 13);
            this.labelHexCorrect.TabIndex = 3;
            this.labelHexCorrect.Text = "Incorrect HEX ID";
            // 
            // textBoxHex
            // 
            this.textBoxHex.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxHex.Location = new System.Drawing.Point(20, 85);
            this.textBoxHex.Name = "textBoxHex";
            this.textBoxHex.Size = new System.Drawing.Size(152, 23);
            this.textBoxHex.TabIndex = 0;
            this.textBoxHex.Text = "3D9.16635425";
            this.textBoxHex.TextChanged += new System.EventHandler(this.textBoxHex_TextChanged);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(17, 19);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(158, 13);
            this.labelInfo.TabIndex = 1;
            this.labelInfo.Text = "Type ID in either field to convert";
            // 
            // labelHex
            // 
            this.labelHex.AutoSize = true;
            this.labelHex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHex.Location = new System.Drawing.Point(17, 47);
            this.labelHex.Name = "labelHex";
            this.labelHex.Size = new System.Drawing.Size(53, 13);
            this.labelHex.TabIndex = 0;
            this.labelHex.Text = "HEX ID:";
            // 
            // panelOk
            // 
            this.panelOk.Controls.Add(this.buttonClose);
            this.panelOk.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOk.Location = new System.Drawing.Point(0, 125);
            this.panelOk.Name = "panelOk";
            this.panelOk.Size = new System.Drawing.Size(418, 66);
            this.panelOk.TabIndex = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonClose.Location = new System.Drawing.Point(276, 12);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(130, 42);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "  Close";
            this.buttonClose.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // FTagConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(418, 191);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FTagConverter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tag ID Converter";
            this.Load += new System.EventHandler(this.FTagConverter_Load);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelOk.ResumeLayout(false);
            this.ResumeLayout(false);

    } // end InitializeComponent
    #endregion
  } // end of FTagConverter class

} // end of namespace
