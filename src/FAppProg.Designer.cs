using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    partial class FAppProg : Form
    {
        private IContainer components = null;

        public delegate void StartDelegate();
        public event StartDelegate StartEvent;
        public delegate void CancelDelegate();
        public event CancelDelegate CancelEvent;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer
        private GroupBox groupBoxApplication;
        private Label labelAppCRC;
        private Label labelAppMinVer;
        private Label labelAppBootVer;
        private Label labelAppBoot;
        private Label labelAppVer;
        private Label labelAppSize;
        private Label labelAppName;
        private Label labelAppCode;
        private GroupBox groupBoxProgress;
        private ProgressBar progressBarProgress;
        private Button buttonProg;
        private Panel panelControls;
        private Button buttonClose;
        private GroupBox groupBoxProtocol;
        private Label labelComSpeed;
        private Label labelComPort;
        private Label labelFlashMaxSizeValue;
        private Label labelFlashMaxSize;
        private Label labelCPUValue;
        private Label labelCPU;
        private Label labelAppMinVerValue;
        private Label labelAppBootVerValue;
        private Label labelAppBootValue;
        private Label labelAppVerValue;
        private Label labelAppNameValue;
        private Label labelAppCRCValue;
        private Label labelAppSizeValue;
        private Label labelAppCodeValue;
        private Label labelComSpeedValue;
        private Label labelComPortValue;
        private Timer timerProg;
        private Label labelPercent;
        private ListBox listBoxProgress;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FAppProg));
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
            this.listBoxProgress = new System.Windows.Forms.ListBox();
            this.labelPercent = new System.Windows.Forms.Label();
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
            this.groupBoxApplication.Location = new System.Drawing.Point(14, 87);
            this.groupBoxApplication.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxApplication.Name = "groupBoxApplication";
            this.groupBoxApplication.Padding = new System.Windows.Forms.Padding(14, 8, 4, 9);
            this.groupBoxApplication.Size = new System.Drawing.Size(917, 138);
            this.groupBoxApplication.TabIndex = 7;
            this.groupBoxApplication.TabStop = false;
            this.groupBoxApplication.Text = "  Application Firmware:  ";
            // 
            // labelAppMinVerValue
            // 
            this.labelAppMinVerValue.AutoSize = true;
            this.labelAppMinVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppMinVerValue.Location = new System.Drawing.Point(752, 68);
            this.labelAppMinVerValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppMinVerValue.Name = "labelAppMinVerValue";
            this.labelAppMinVerValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppMinVerValue.TabIndex = 17;
            this.labelAppMinVerValue.Text = "-";
            // 
            // labelAppBootVerValue
            // 
            this.labelAppBootVerValue.AutoSize = true;
            this.labelAppBootVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppBootVerValue.Location = new System.Drawing.Point(752, 48);
            this.labelAppBootVerValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppBootVerValue.Name = "labelAppBootVerValue";
            this.labelAppBootVerValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppBootVerValue.TabIndex = 16;
            this.labelAppBootVerValue.Text = "-";
            // 
            // labelAppBootValue
            // 
            this.labelAppBootValue.AutoSize = true;
            this.labelAppBootValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppBootValue.Location = new System.Drawing.Point(752, 28);
            this.labelAppBootValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppBootValue.Name = "labelAppBootValue";
            this.labelAppBootValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppBootValue.TabIndex = 15;
            this.labelAppBootValue.Text = "-";
            // 
            // labelAppVerValue
            // 
            this.labelAppVerValue.AutoSize = true;
            this.labelAppVerValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppVerValue.Location = new System.Drawing.Point(183, 48);
            this.labelAppVerValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppVerValue.Name = "labelAppVerValue";
            this.labelAppVerValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppVerValue.TabIndex = 14;
            this.labelAppVerValue.Text = "-";
            // 
            // labelAppNameValue
            // 
            this.labelAppNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppNameValue.Location = new System.Drawing.Point(183, 28);
            this.labelAppNameValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppNameValue.Name = "labelAppNameValue";
            this.labelAppNameValue.Size = new System.Drawing.Size(369, 20);
            this.labelAppNameValue.TabIndex = 13;
            this.labelAppNameValue.Text = "-";
            // 
            // labelAppCRCValue
            // 
            this.labelAppCRCValue.AutoSize = true;
            this.labelAppCRCValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppCRCValue.Location = new System.Drawing.Point(183, 108);
            this.labelAppCRCValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppCRCValue.Name = "labelAppCRCValue";
            this.labelAppCRCValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppCRCValue.TabIndex = 12;
            this.labelAppCRCValue.Text = "-";
            // 
            // labelAppSizeValue
            // 
            this.labelAppSizeValue.AutoSize = true;
            this.labelAppSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppSizeValue.Location = new System.Drawing.Point(183, 88);
            this.labelAppSizeValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppSizeValue.Name = "labelAppSizeValue";
            this.labelAppSizeValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppSizeValue.TabIndex = 11;
            this.labelAppSizeValue.Text = "-";
            // 
            // labelAppCodeValue
            // 
            this.labelAppCodeValue.AutoSize = true;
            this.labelAppCodeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAppCodeValue.Location = new System.Drawing.Point(183, 68);
            this.labelAppCodeValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppCodeValue.Name = "labelAppCodeValue";
            this.labelAppCodeValue.Size = new System.Drawing.Size(16, 20);
            this.labelAppCodeValue.TabIndex = 10;
            this.labelAppCodeValue.Text = "-";
            // 
            // labelAppCRC
            // 
            this.labelAppCRC.AutoSize = true;
            this.labelAppCRC.Location = new System.Drawing.Point(18, 108);
            this.labelAppCRC.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppCRC.Name = "labelAppCRC";
            this.labelAppCRC.Size = new System.Drawing.Size(129, 20);
            this.labelAppCRC.TabIndex = 8;
            this.labelAppCRC.Text = "Application CRC:";
            // 
            // labelAppMinVer
            // 
            this.labelAppMinVer.AutoSize = true;
            this.labelAppMinVer.Location = new System.Drawing.Point(560, 68);
            this.labelAppMinVer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppMinVer.Name = "labelAppMinVer";
            this.labelAppMinVer.Size = new System.Drawing.Size(171, 20);
            this.labelAppMinVer.TabIndex = 7;
            this.labelAppMinVer.Text = "Minimum App. Version:";
            // 
            // labelAppBootVer
            // 
            this.labelAppBootVer.AutoSize = true;
            this.labelAppBootVer.Location = new System.Drawing.Point(560, 48);
            this.labelAppBootVer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppBootVer.Name = "labelAppBootVer";
            this.labelAppBootVer.Size = new System.Drawing.Size(149, 20);
            this.labelAppBootVer.TabIndex = 6;
            this.labelAppBootVer.Text = "Bootloader Version:";
            // 
            // labelAppBoot
            // 
            this.labelAppBoot.AutoSize = true;
            this.labelAppBoot.Location = new System.Drawing.Point(560, 28);
            this.labelAppBoot.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppBoot.Name = "labelAppBoot";
            this.labelAppBoot.Size = new System.Drawing.Size(91, 20);
            this.labelAppBoot.TabIndex = 5;
            this.labelAppBoot.Text = "Bootloader:";
            // 
            // labelAppVer
            // 
            this.labelAppVer.AutoSize = true;
            this.labelAppVer.Location = new System.Drawing.Point(18, 48);
            this.labelAppVer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppVer.Name = "labelAppVer";
            this.labelAppVer.Size = new System.Drawing.Size(149, 20);
            this.labelAppVer.TabIndex = 4;
            this.labelAppVer.Text = "Application Version:";
            // 
            // labelAppSize
            // 
            this.labelAppSize.AutoSize = true;
            this.labelAppSize.Location = new System.Drawing.Point(18, 88);
            this.labelAppSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppSize.Name = "labelAppSize";
            this.labelAppSize.Size = new System.Drawing.Size(122, 20);
            this.labelAppSize.TabIndex = 3;
            this.labelAppSize.Text = "Application Size";
            // 
            // labelAppName
            // 
            this.labelAppName.AutoSize = true;
            this.labelAppName.Location = new System.Drawing.Point(18, 28);
            this.labelAppName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Size = new System.Drawing.Size(137, 20);
            this.labelAppName.TabIndex = 2;
            this.labelAppName.Text = "Application Name:";
            // 
            // labelAppCode
            // 
            this.labelAppCode.AutoSize = true;
            this.labelAppCode.Location = new System.Drawing.Point(18, 68);
            this.labelAppCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelAppCode.Name = "labelAppCode";
            this.labelAppCode.Size = new System.Drawing.Size(133, 20);
            this.labelAppCode.TabIndex = 1;
            this.labelAppCode.Text = "Application Code:";
            // 
            // groupBoxProgress
            // 
            this.groupBoxProgress.Controls.Add(this.listBoxProgress);
            this.groupBoxProgress.Controls.Add(this.labelPercent);
            this.groupBoxProgress.Controls.Add(this.progressBarProgress);
            this.groupBoxProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxProgress.Location = new System.Drawing.Point(14, 321);
            this.groupBoxProgress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxProgress.Name = "groupBoxProgress";
            this.groupBoxProgress.Padding = new System.Windows.Forms.Padding(14, 8, 14, 14);
            this.groupBoxProgress.Size = new System.Drawing.Size(917, 235);
            this.groupBoxProgress.TabIndex = 8;
            this.groupBoxProgress.TabStop = false;
            this.groupBoxProgress.Text = "  Progress:  ";
            // 
            // listBoxProgress
            // 
            this.listBoxProgress.BackColor = System.Drawing.Color.White;
            this.listBoxProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.listBoxProgress.ForeColor = System.Drawing.Color.Black;
            this.listBoxProgress.FormattingEnabled = true;
            this.listBoxProgress.ItemHeight = 20;
            this.listBoxProgress.Location = new System.Drawing.Point(14, 27);
            this.listBoxProgress.Name = "listBoxProgress";
            this.listBoxProgress.Size = new System.Drawing.Size(889, 144);
            this.listBoxProgress.TabIndex = 9;
            // 
            // labelPercent
            // 
            this.labelPercent.AutoSize = true;
            this.labelPercent.ForeColor = System.Drawing.Color.Black;
            this.labelPercent.Location = new System.Drawing.Point(836, 192);
            this.labelPercent.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelPercent.Name = "labelPercent";
            this.labelPercent.Size = new System.Drawing.Size(32, 20);
            this.labelPercent.TabIndex = 8;
            this.labelPercent.Text = "0%";
            // 
            // progressBarProgress
            // 
            this.progressBarProgress.Location = new System.Drawing.Point(14, 184);
            this.progressBarProgress.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.progressBarProgress.Name = "progressBarProgress";
            this.progressBarProgress.Size = new System.Drawing.Size(813, 35);
            this.progressBarProgress.TabIndex = 6;
            // 
            // buttonProg
            // 
            this.buttonProg.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonProg.ForeColor = System.Drawing.Color.DarkGreen;
            this.buttonProg.Location = new System.Drawing.Point(14, 234);
            this.buttonProg.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonProg.Name = "buttonProg";
            this.buttonProg.Size = new System.Drawing.Size(918, 80);
            this.buttonProg.TabIndex = 4;
            this.buttonProg.Text = "Start Programming";
            this.buttonProg.UseVisualStyleBackColor = true;
            this.buttonProg.Click += buttonProg_Click;
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.buttonClose);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControls.Location = new System.Drawing.Point(14, 556);
            this.panelControls.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.panelControls.Name = "panelControls";
            this.panelControls.Padding = new System.Windows.Forms.Padding(0, 14, 0, 14);
            this.panelControls.Size = new System.Drawing.Size(917, 55);
            this.panelControls.TabIndex = 9;
            // 
            // buttonClose
            // 
            this.buttonClose.ForeColor = System.Drawing.Color.Maroon;
            this.buttonClose.Location = new System.Drawing.Point(402, 14);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(112, 35);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += buttonClose_Click;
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
            this.groupBoxProtocol.Location = new System.Drawing.Point(14, 5);
            this.groupBoxProtocol.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.groupBoxProtocol.Name = "groupBoxProtocol";
            this.groupBoxProtocol.Padding = new System.Windows.Forms.Padding(14, 8, 4, 5);
            this.groupBoxProtocol.Size = new System.Drawing.Size(917, 82);
            this.groupBoxProtocol.TabIndex = 10;
            this.groupBoxProtocol.TabStop = false;
            this.groupBoxProtocol.Text = "  Protocol:  ";
            // 
            // labelComSpeedValue
            // 
            this.labelComSpeedValue.AutoSize = true;
            this.labelComSpeedValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComSpeedValue.Location = new System.Drawing.Point(183, 48);
            this.labelComSpeedValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelComSpeedValue.Name = "labelComSpeedValue";
            this.labelComSpeedValue.Size = new System.Drawing.Size(16, 20);
            this.labelComSpeedValue.TabIndex = 7;
            this.labelComSpeedValue.Text = "-";
            // 
            // labelComPortValue
            // 
            this.labelComPortValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelComPortValue.Location = new System.Drawing.Point(183, 28);
            this.labelComPortValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelComPortValue.Name = "labelComPortValue";
            this.labelComPortValue.Size = new System.Drawing.Size(369, 20);
            this.labelComPortValue.TabIndex = 6;
            this.labelComPortValue.Text = "-";
            // 
            // labelComSpeed
            // 
            this.labelComSpeed.AutoSize = true;
            this.labelComSpeed.Location = new System.Drawing.Point(18, 48);
            this.labelComSpeed.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelComSpeed.Name = "labelComSpeed";
            this.labelComSpeed.Size = new System.Drawing.Size(60, 20);
            this.labelComSpeed.TabIndex = 5;
            this.labelComSpeed.Text = "Speed:";
            // 
            // labelComPort
            // 
            this.labelComPort.AutoSize = true;
            this.labelComPort.Location = new System.Drawing.Point(18, 28);
            this.labelComPort.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelComPort.Name = "labelComPort";
            this.labelComPort.Size = new System.Drawing.Size(91, 20);
            this.labelComPort.TabIndex = 4;
            this.labelComPort.Text = "Comm port:";
            // 
            // labelFlashMaxSizeValue
            // 
            this.labelFlashMaxSizeValue.AutoSize = true;
            this.labelFlashMaxSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFlashMaxSizeValue.Location = new System.Drawing.Point(752, 48);
            this.labelFlashMaxSizeValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFlashMaxSizeValue.Name = "labelFlashMaxSizeValue";
            this.labelFlashMaxSizeValue.Size = new System.Drawing.Size(16, 20);
            this.labelFlashMaxSizeValue.TabIndex = 3;
            this.labelFlashMaxSizeValue.Text = "-";
            // 
            // labelFlashMaxSize
            // 
            this.labelFlashMaxSize.AutoSize = true;
            this.labelFlashMaxSize.Location = new System.Drawing.Point(560, 48);
            this.labelFlashMaxSize.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelFlashMaxSize.Name = "labelFlashMaxSize";
            this.labelFlashMaxSize.Size = new System.Drawing.Size(163, 20);
            this.labelFlashMaxSize.TabIndex = 2;
            this.labelFlashMaxSize.Text = "Max. Application Size:";
            // 
            // labelCPUValue
            // 
            this.labelCPUValue.AutoSize = true;
            this.labelCPUValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCPUValue.Location = new System.Drawing.Point(752, 28);
            this.labelCPUValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCPUValue.Name = "labelCPUValue";
            this.labelCPUValue.Size = new System.Drawing.Size(16, 20);
            this.labelCPUValue.TabIndex = 1;
            this.labelCPUValue.Text = "-";
            // 
            // labelCPU
            // 
            this.labelCPU.AutoSize = true;
            this.labelCPU.Location = new System.Drawing.Point(560, 28);
            this.labelCPU.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCPU.Name = "labelCPU";
            this.labelCPU.Size = new System.Drawing.Size(116, 20);
            this.labelCPU.TabIndex = 0;
            this.labelCPU.Text = "CPU / Protocol:";
            // 
            // timerProg
            // 
            this.timerProg.Interval = 10;
            // 
            // FAppProg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 620);
            this.Controls.Add(this.groupBoxProgress);
            this.Controls.Add(this.groupBoxApplication);
            this.Controls.Add(this.groupBoxProtocol);
            this.Controls.Add(this.buttonProg);
            this.Controls.Add(this.panelControls);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(947, 629);
            this.Name = "FAppProg";
            this.Padding = new System.Windows.Forms.Padding(14, 5, 14, 9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Application Programmer";
            this.FormClosing += FAppProg_FormClosing;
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
    }
}
