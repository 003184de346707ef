namespace CylaVan
{
    partial class FormAppProg
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAppProg));
            this.groupBoxApplication = new System.Windows.Forms.GroupBox();
            this.labelAppMinVerValue = new System.Windows.Forms.Label();
            this.labelAppBootVerValue = new System.Windows.Forms.Label();
            this.labelAppBootValue = new System.Windows.Forms.Label();
            this.labelAppVerValue = new System.Windows.Forms.Label();
            this.labelAppNameValue = new System.Windows.Forms.Label();
            this.labelAppCRCValue = new System.Windows.Forms.Label();
            this.labelAppSizeValue = new System.Windows.Forms.Label();
            this.labelAppCodeValue = new System.Windows.Forms.Label();
            this.labelAppCRC = new System.Windows.Forms.Label();
            this.labelAppMinVer = new System.Windows.Forms.Label();
            this.labelAppBootVer = new System.Windows.Forms.Label();
            this.labelAppBoot = new System.Windows.Forms.Label();
            this.labelAppVer = new System.Windows.Forms.Label();
            this.labelAppSize = new System.Windows.Forms.Label();
            this.labelAppName = new System.Windows.Forms.Label();
            this.labelAppCode = new System.Windows.Forms.Label();
            this.groupBoxProgress = new System.Windows.Forms.GroupBox();
            this.labelPercent = new System.Windows.Forms.Label();
            this.richTextBoxProgress = new System.Windows.Forms.RichTextBox();
            this.progressBarProgress = new System.Windows.Forms.ProgressBar();
            this.buttonProg = new System.Windows.Forms.Button();
            this.panelControls = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxProtocol = new System.Windows.Forms.GroupBox();
            this.labelComSpeedValue = new System.Windows.Forms.Label();
            this.labelComPortValue = new System.Windows.Forms.Label();
            this.labelComSpeed = new System.Windows.Forms.Label();
            this.labelComPort = new System.Windows.Forms.Label();
            this.labelFlashMaxSizeValue = new System.Windows.Forms.Label();
            this.labelFlashMaxSize = new System.Windows.Forms.Label();
            this.labelCPUValue = new System.Windows.Forms.Label();
            this.labelCPU = new System.Windows.Forms.Label();
            this.timerProg = new System.Windows.Forms.Timer(this.components);
            this.groupBoxApplication.SuspendLayout();
            this.groupBoxProgress.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.groupBoxProtocol.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxApplication
            // 
            this.groupBoxApplication.Controls.Add(this.labelAppMinVerValue);
            this.groupBoxApplication.Controls.Add(this.labelAppBootVerValue);
            this.groupBoxApplication.Controls.Add(this.labelAppBootValue);
            this.groupBoxApplication.Controls.Add(this.labelAppVerValue);
            this.groupBoxApplication.Controls.Add(this.labelAppNameValue);
            this.groupBoxApplication.Controls.Add(this.labelAppCRCValue);
            this.groupBoxApplication.Controls.Add(this.labelAppSizeValue);
            this.groupBoxApplication.Controls.Add(this.labelAppCodeValue);
            this.groupBoxApplication.Controls.Add(this.labelAppCRC);
            this.groupBoxApplication.Controls.Add(this.labelAppMinVer);
            this.groupBoxApplication.Controls.Add(this.labelAppBootVer);
            this.groupBoxApplication.Controls.Add(this.labelAppBoot);
            this.groupBoxApplication.Controls.Add(this.labelAppVer);
            this.groupBoxApplication.Controls.Add(this.labelAppSize);
            this.groupBoxApplication.Controls.Add(this.labelAppName);
            this.groupBoxApplication.Controls.Add(this.labelAppCode);
            this.groupBoxApplication.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxApplication.Location = new System.Drawing.Point(9, 56);
            this.groupBoxApplication.Name = "groupBoxApplication";
            this.groupBoxApplication.Padding = new System.Windows.Forms.Padding(9, 5, 3, 6);
            this.groupBoxApplication.Size = new System.Drawing.Size(612, 90);
            this.groupBoxApplication.TabIndex = 7;
            this.groupBoxApplication.TabStop = false;
            this.groupBoxApplication.Text = "  Application Firmware:  ";
            // 
            // labelAppMinVerValue
            // 
            this.labelAppMinVerValue.AutoSize = true;
            this.labelAppMinVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppMinVerValue.Location = new System.Drawing.Point(501, 44);
            this.labelAppMinVerValue.Name = "labelAppMinVerValue";
            this.labelAppMinVerValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppMinVerValue.TabIndex = 17;
            this.labelAppMinVerValue.Text = "-";
            // 
            // labelAppBootVerValue
            // 
            this.labelAppBootVerValue.AutoSize = true;
            this.labelAppBootVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppBootVerValue.Location = new System.Drawing.Point(501, 31);
            this.labelAppBootVerValue.Name = "labelAppBootVerValue";
            this.labelAppBootVerValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppBootVerValue.TabIndex = 16;
            this.labelAppBootVerValue.Text = "-";
            // 
            // labelAppBootValue
            // 
            this.labelAppBootValue.AutoSize = true;
            this.labelAppBootValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppBootValue.Location = new System.Drawing.Point(501, 18);
            this.labelAppBootValue.Name = "labelAppBootValue";
            this.labelAppBootValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppBootValue.TabIndex = 15;
            this.labelAppBootValue.Text = "-";
            // 
            // labelAppVerValue
            // 
            this.labelAppVerValue.AutoSize = true;
            this.labelAppVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppVerValue.Location = new System.Drawing.Point(122, 31);
            this.labelAppVerValue.Name = "labelAppVerValue";
            this.labelAppVerValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppVerValue.TabIndex = 14;
            this.labelAppVerValue.Text = "-";
            // 
            // labelAppNameValue
            // 
            this.labelAppNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppNameValue.Location = new System.Drawing.Point(122, 18);
            this.labelAppNameValue.Name = "labelAppNameValue";
            this.labelAppNameValue.Size = new System.Drawing.Size(246, 13);
            this.labelAppNameValue.TabIndex = 13;
            this.labelAppNameValue.Text = "-";
            // 
            // labelAppCRCValue
            // 
            this.labelAppCRCValue.AutoSize = true;
            this.labelAppCRCValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppCRCValue.Location = new System.Drawing.Point(122, 70);
            this.labelAppCRCValue.Name = "labelAppCRCValue";
            this.labelAppCRCValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppCRCValue.TabIndex = 12;
            this.labelAppCRCValue.Text = "-";
            // 
            // labelAppSizeValue
            // 
            this.labelAppSizeValue.AutoSize = true;
            this.labelAppSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppSizeValue.Location = new System.Drawing.Point(122, 57);
            this.labelAppSizeValue.Name = "labelAppSizeValue";
            this.labelAppSizeValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppSizeValue.TabIndex = 11;
            this.labelAppSizeValue.Text = "-";
            // 
            // labelAppCodeValue
            // 
            this.labelAppCodeValue.AutoSize = true;
            this.labelAppCodeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppCodeValue.Location = new System.Drawing.Point(122, 44);
            this.labelAppCodeValue.Name = "labelAppCodeValue";
            this.labelAppCodeValue.Size = new System.Drawing.Size(11, 13);
            this.labelAppCodeValue.TabIndex = 10;
            this.labelAppCodeValue.Text = "-";
            // 
            // labelAppCRC
            // 
            this.labelAppCRC.AutoSize = true;
            this.labelAppCRC.Location = new System.Drawing.Point(12, 70);
            this.labelAppCRC.Name = "labelAppCRC";
            this.labelAppCRC.Size = new System.Drawing.Size(87, 13);
            this.labelAppCRC.TabIndex = 8;
            this.labelAppCRC.Text = "Application CRC:";
            // 
            // labelAppMinVer
            // 
            this.labelAppMinVer.AutoSize = true;
            this.labelAppMinVer.Location = new System.Drawing.Point(373, 44);
            this.labelAppMinVer.Name = "labelAppMinVer";
            this.labelAppMinVer.Size = new System.Drawing.Size(114, 13);
            this.labelAppMinVer.TabIndex = 7;
            this.labelAppMinVer.Text = "Minimum App. Version:";
            // 
            // labelAppBootVer
            // 
            this.labelAppBootVer.AutoSize = true;
            this.labelAppBootVer.Location = new System.Drawing.Point(373, 31);
            this.labelAppBootVer.Name = "labelAppBootVer";
            this.labelAppBootVer.Size = new System.Drawing.Size(99, 13);
            this.labelAppBootVer.TabIndex = 6;
            this.labelAppBootVer.Text = "Bootloader Version:";
            // 
            // labelAppBoot
            // 
            this.labelAppBoot.AutoSize = true;
            this.labelAppBoot.Location = new System.Drawing.Point(373, 18);
            this.labelAppBoot.Name = "labelAppBoot";
            this.labelAppBoot.Size = new System.Drawing.Size(61, 13);
            this.labelAppBoot.TabIndex = 5;
            this.labelAppBoot.Text = "Bootloader:";
            // 
            // labelAppVer
            // 
            this.labelAppVer.AutoSize = true;
            this.labelAppVer.Location = new System.Drawing.Point(12, 31);
            this.labelAppVer.Name = "labelAppVer";
            this.labelAppVer.Size = new System.Drawing.Size(100, 13);
            this.labelAppVer.TabIndex = 4;
            this.labelAppVer.Text = "Application Version:";
            // 
            // labelAppSize
            // 
            this.labelAppSize.AutoSize = true;
            this.labelAppSize.Location = new System.Drawing.Point(12, 57);
            this.labelAppSize.Name = "labelAppSize";
            this.labelAppSize.Size = new System.Drawing.Size(82, 13);
            this.labelAppSize.TabIndex = 3;
            this.labelAppSize.Text = "Application Size";
            // 
            // labelAppName
            // 
            this.labelAppName.AutoSize = true;
            this.labelAppName.Location = new System.Drawing.Point(12, 18);
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Size = new System.Drawing.Size(93, 13);
            this.labelAppName.TabIndex = 2;
            this.labelAppName.Text = "Application Name:";
            // 
            // labelAppCode
            // 
            this.labelAppCode.AutoSize = true;
            this.labelAppCode.Location = new System.Drawing.Point(12, 44);
            this.labelAppCode.Name = "labelAppCode";
            this.labelAppCode.Size = new System.Drawing.Size(90, 13);
            this.labelAppCode.TabIndex = 1;
            this.labelAppCode.Text = "Application Code:";
            // 
            // groupBoxProgress
            // 
            this.groupBoxProgress.Controls.Add(this.labelPercent);
            this.groupBoxProgress.Controls.Add(this.richTextBoxProgress);
            this.groupBoxProgress.Controls.Add(this.progressBarProgress);
            this.groupBoxProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxProgress.Location = new System.Drawing.Point(9, 210);
            this.groupBoxProgress.Name = "groupBoxProgress";
            this.groupBoxProgress.Padding = new System.Windows.Forms.Padding(9, 5, 9, 9);
            this.groupBoxProgress.Size = new System.Drawing.Size(612, 146);
            this.groupBoxProgress.TabIndex = 8;
            this.groupBoxProgress.TabStop = false;
            this.groupBoxProgress.Text = "  Progress:  ";
            // 
            // labelPercent
            // 
            this.labelPercent.AutoSize = true;
            this.labelPercent.ForeColor = System.Drawing.Color.Black;
            this.labelPercent.Location = new System.Drawing.Point(557, 118);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(21, 13);
            this.labelPercent.TabIndex = 8;
            this.labelPercent.Text = "0%";
            // 
            // richTextBoxProgress
            // 
            this.richTextBoxProgress.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.richTextBoxProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBoxProgress.Location = new System.Drawing.Point(9, 18);
            this.richTextBoxProgress.Name = "richTextBoxProgress";
            this.richTextBoxProgress.ReadOnly = true;
            this.richTextBoxProgress.Size = new System.Drawing.Size(594, 88);
            this.richTextBoxProgress.TabIndex = 7;
            this.richTextBoxProgress.Text = "";
            // 
            // progressBarProgress
            // 
            this.progressBarProgress.Location = new System.Drawing.Point(9, 112);
            this.progressBarProgress.Name = "progressBarProgress";
            this.progressBarProgress.Size = new System.Drawing.Size(542, 23);
            this.progressBarProgress.TabIndex = 6;
            // 
            // buttonProg
            // 
            this.buttonProg.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProg.ForeColor = System.Drawing.Color.DarkGreen;
            this.buttonProg.Location = new System.Drawing.Point(9, 152);
            this.buttonProg.Name = "buttonProg";
            this.buttonProg.Size = new System.Drawing.Size(612, 52);
            this.buttonProg.TabIndex = 4;
            this.buttonProg.Text = "Start Programming";
            this.buttonProg.UseVisualStyleBackColor = true;
            this.buttonProg.Click += new System.EventHandler(this.buttonProg_Click);
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.buttonClose);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(9, 356);
            this.panelControls.Name = "panelControls";
            this.panelControls.Padding = new System.Windows.Forms.Padding(0, 9, 0, 9);
            this.panelControls.Size = new System.Drawing.Size(612, 36);
            this.panelControls.TabIndex = 9;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.ForeColor = System.Drawing.Color.Maroon;
            this.buttonClose.Location = new System.Drawing.Point(268, 9);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // groupBoxProtocol
            // 
            this.groupBoxProtocol.Controls.Add(this.labelComSpeedValue);
            this.groupBoxProtocol.Controls.Add(this.labelComPortValue);
            this.groupBoxProtocol.Controls.Add(this.labelComSpeed);
            this.groupBoxProtocol.Controls.Add(this.labelComPort);
            this.groupBoxProtocol.Controls.Add(this.labelFlashMaxSizeValue);
            this.groupBoxProtocol.Controls.Add(this.labelFlashMaxSize);
            this.groupBoxProtocol.Controls.Add(this.labelCPUValue);
            this.groupBoxProtocol.Controls.Add(this.labelCPU);
            this.groupBoxProtocol.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxProtocol.Location = new System.Drawing.Point(9, 3);
            this.groupBoxProtocol.Name = "groupBoxProtocol";
            this.groupBoxProtocol.Padding = new System.Windows.Forms.Padding(9, 5, 3, 3);
            this.groupBoxProtocol.Size = new System.Drawing.Size(612, 53);
            this.groupBoxProtocol.TabIndex = 10;
            this.groupBoxProtocol.TabStop = false;
            this.groupBoxProtocol.Text = "  Protocol:  ";
            // 
            // labelComSpeedValue
            // 
            this.labelComSpeedValue.AutoSize = true;
            this.labelComSpeedValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComSpeedValue.Location = new System.Drawing.Point(122, 31);
            this.labelComSpeedValue.Name = "labelComSpeedValue";
            this.labelComSpeedValue.Size = new System.Drawing.Size(11, 13);
            this.labelComSpeedValue.TabIndex = 7;
            this.labelComSpeedValue.Text = "-";
            // 
            // labelComPortValue
            // 
            this.labelComPortValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComPortValue.Location = new System.Drawing.Point(122, 18);
            this.labelComPortValue.Name = "labelComPortValue";
            this.labelComPortValue.Size = new System.Drawing.Size(246, 13);
            this.labelComPortValue.TabIndex = 6;
            this.labelComPortValue.Text = "-";
            // 
            // labelComSpeed
            // 
            this.labelComSpeed.AutoSize = true;
            this.labelComSpeed.Location = new System.Drawing.Point(12, 31);
            this.labelComSpeed.Name = "labelComSpeed";
            this.labelComSpeed.Size = new System.Drawing.Size(41, 13);
            this.labelComSpeed.TabIndex = 5;
            this.labelComSpeed.Text = "Speed:";
            // 
            // labelComPort
            // 
            this.labelComPort.AutoSize = true;
            this.labelComPort.Location = new System.Drawing.Point(12, 18);
            this.labelComPort.Name = "labelComPort";
            this.labelComPort.Size = new System.Drawing.Size(60, 13);
            this.labelComPort.TabIndex = 4;
            this.labelComPort.Text = "Comm port:";
            // 
            // labelFlashMaxSizeValue
            // 
            this.labelFlashMaxSizeValue.AutoSize = true;
            this.labelFlashMaxSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFlashMaxSizeValue.Location = new System.Drawing.Point(501, 31);
            this.labelFlashMaxSizeValue.Name = "labelFlashMaxSizeValue";
            this.labelFlashMaxSizeValue.Size = new System.Drawing.Size(11, 13);
            this.labelFlashMaxSizeValue.TabIndex = 3;
            this.labelFlashMaxSizeValue.Text = "-";
            // 
            // labelFlashMaxSize
            // 
            this.labelFlashMaxSize.AutoSize = true;
            this.labelFlashMaxSize.Location = new System.Drawing.Point(373, 31);
            this.labelFlashMaxSize.Name = "labelFlashMaxSize";
            this.labelFlashMaxSize.Size = new System.Drawing.Size(111, 13);
            this.labelFlashMaxSize.TabIndex = 2;
            this.labelFlashMaxSize.Text = "Max. Application Size:";
            // 
            // labelCPUValue
            // 
            this.labelCPUValue.AutoSize = true;
            this.labelCPUValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCPUValue.Location = new System.Drawing.Point(501, 18);
            this.labelCPUValue.Name = "labelCPUValue";
            this.labelCPUValue.Size = new System.Drawing.Size(11, 13);
            this.labelCPUValue.TabIndex = 1;
            this.labelCPUValue.Text = "-";
            // 
            // labelCPU
            // 
            this.labelCPU.AutoSize = true;
            this.labelCPU.Location = new System.Drawing.Point(373, 18);
            this.labelCPU.Name = "labelCPU";
            this.labelCPU.Size = new System.Drawing.Size(82, 13);
            this.labelCPU.TabIndex = 0;
            this.labelCPU.Text = "CPU / Protocol:";
            // 
            // timerProg
            // 
            this.timerProg.Interval = 10;
            this.timerProg.Tick += new System.EventHandler(this.timerProg_Tick);
            // 
            // FormAppProg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(630, 398);
            this.Controls.Add(this.groupBoxProgress);
            this.Controls.Add(this.groupBoxApplication);
            this.Controls.Add(this.groupBoxProtocol);
            this.Controls.Add(this.buttonProg);
            this.Controls.Add(this.panelControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 430);
            this.Name = "FormAppProg";
            this.Padding = new System.Windows.Forms.Padding(9, 3, 9, 6);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Programmer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormAppProg_FormClosing);
            this.Load += new System.EventHandler(this.FormAppProg_Load);
            this.groupBoxApplication.ResumeLayout(false);
            this.groupBoxApplication.PerformLayout();
            this.groupBoxProgress.ResumeLayout(false);
            this.groupBoxProgress.PerformLayout();
            this.panelControls.ResumeLayout(false);
            this.groupBoxProtocol.ResumeLayout(false);
            this.groupBoxProtocol.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxApplication;
        private System.Windows.Forms.Label labelAppCRC;
        private System.Windows.Forms.Label labelAppMinVer;
        private System.Windows.Forms.Label labelAppBootVer;
        private System.Windows.Forms.Label labelAppBoot;
        private System.Windows.Forms.Label labelAppVer;
        private System.Windows.Forms.Label labelAppSize;
        private System.Windows.Forms.Label labelAppName;
        private System.Windows.Forms.Label labelAppCode;
        private System.Windows.Forms.GroupBox groupBoxProgress;
        private System.Windows.Forms.RichTextBox richTextBoxProgress;
        private System.Windows.Forms.ProgressBar progressBarProgress;
        private System.Windows.Forms.Button buttonProg;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxProtocol;
        private System.Windows.Forms.Label labelComSpeed;
        private System.Windows.Forms.Label labelComPort;
        private System.Windows.Forms.Label labelFlashMaxSizeValue;
        private System.Windows.Forms.Label labelFlashMaxSize;
        private System.Windows.Forms.Label labelCPUValue;
        private System.Windows.Forms.Label labelCPU;
        private System.Windows.Forms.Label labelAppMinVerValue;
        private System.Windows.Forms.Label labelAppBootVerValue;
        private System.Windows.Forms.Label labelAppBootValue;
        private System.Windows.Forms.Label labelAppVerValue;
        private System.Windows.Forms.Label labelAppNameValue;
        private System.Windows.Forms.Label labelAppCRCValue;
        private System.Windows.Forms.Label labelAppSizeValue;
        private System.Windows.Forms.Label labelAppCodeValue;
        private System.Windows.Forms.Label labelComSpeedValue;
        private System.Windows.Forms.Label labelComPortValue;
        private System.Windows.Forms.Timer timerProg;
        private System.Windows.Forms.Label labelPercent;
    }
}
