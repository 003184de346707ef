namespace CylaVan
{
    partial class FSignalASR650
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSignalASR650));
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelChart = new System.Windows.Forms.Panel();
            this.chartSignal = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.labelWaiting = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.comboBoxAntennaNumber = new System.Windows.Forms.ComboBox();
            this.labelPkPk = new System.Windows.Forms.Label();
            this.labelAntennaNumber = new System.Windows.Forms.Label();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.splitContainerControls = new System.Windows.Forms.SplitContainer();
            this.trackBarOffset = new System.Windows.Forms.TrackBar();
            this.labelOffset = new System.Windows.Forms.Label();
            this.labelOffsetValue = new System.Windows.Forms.Label();
            this.trackBarZoom = new System.Windows.Forms.TrackBar();
            this.labelZoom = new System.Windows.Forms.Label();
            this.labelZoomValue = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSerialNumberValue = new System.Windows.Forms.Label();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.panelOk = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.panelMain.SuspendLayout();
            this.panelChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartSignal)).BeginInit();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControls)).BeginInit();
            this.splitContainerControls.Panel1.SuspendLayout();
            this.splitContainerControls.Panel2.SuspendLayout();
            this.splitContainerControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelOk.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.panelChart);
            this.panelMain.Controls.Add(this.panelTop);
            this.panelMain.Controls.Add(this.panelBottom);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.panelMain.Size = new System.Drawing.Size(624, 375);
            this.panelMain.TabIndex = 1;
            // 
            // panelChart
            // 
            this.panelChart.Controls.Add(this.chartSignal);
            this.panelChart.Controls.Add(this.labelWaiting);
            this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChart.Location = new System.Drawing.Point(0, 48);
            this.panelChart.Name = "panelChart";
            this.panelChart.Padding = new System.Windows.Forms.Padding(0, 10, 10, 0);
            this.panelChart.Size = new System.Drawing.Size(614, 293);
            this.panelChart.TabIndex = 2;
            // 
            // chartSignal
            // 
            this.chartSignal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartSignal.Location = new System.Drawing.Point(0, 10);
            this.chartSignal.Name = "chartSignal";
            this.chartSignal.Size = new System.Drawing.Size(604, 283);
            this.chartSignal.TabIndex = 0;
            this.chartSignal.Text = "chartSignal";
            // 
            // labelWaiting
            // 
            this.labelWaiting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelWaiting.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWaiting.ForeColor = System.Drawing.Color.Blue;
            this.labelWaiting.Location = new System.Drawing.Point(0, 10);
            this.labelWaiting.Name = "labelWaiting";
            this.labelWaiting.Size = new System.Drawing.Size(604, 283);
            this.labelWaiting.TabIndex = 1;
            this.labelWaiting.Text = "Waiting For Data ...";
            this.labelWaiting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.comboBoxAntennaNumber);
            this.panelTop.Controls.Add(this.labelPkPk);
            this.panelTop.Controls.Add(this.labelAntennaNumber);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 24);
            this.panelTop.Name = "panelTop";
            this.panelTop.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.panelTop.Size = new System.Drawing.Size(614, 24);
            this.panelTop.TabIndex = 1;
            // 
            // comboBoxAntennaNumber
            // 
            this.comboBoxAntennaNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAntennaNumber.FormattingEnabled = true;
            this.comboBoxAntennaNumber.Location = new System.Drawing.Point(138, 3);
            this.comboBoxAntennaNumber.Name = "comboBoxAntennaNumber";
            this.comboBoxAntennaNumber.Size = new System.Drawing.Size(140, 21);
            this.comboBoxAntennaNumber.TabIndex = 2;
            this.comboBoxAntennaNumber.SelectedIndexChanged += new System.EventHandler(this.comboBoxAntennaNumber_SelectedIndexChanged);
            // 
            // labelPkPk
            // 
            this.labelPkPk.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelPkPk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPkPk.ForeColor = System.Drawing.Color.Red;
            this.labelPkPk.Location = new System.Drawing.Point(340, 0);
            this.labelPkPk.Name = "labelPkPk";
            this.labelPkPk.Size = new System.Drawing.Size(264, 24);
            this.labelPkPk.TabIndex = 3;
            this.labelPkPk.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // labelAntennaNumber
            // 
            this.labelAntennaNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelAntennaNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelAntennaNumber.Location = new System.Drawing.Point(10, 0);
            this.labelAntennaNumber.Name = "labelAntennaNumber";
            this.labelAntennaNumber.Size = new System.Drawing.Size(122, 24);
            this.labelAntennaNumber.TabIndex = 1;
            this.labelAntennaNumber.Text = "Antenna Number:";
            this.labelAntennaNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.splitContainerControls);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 341);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.panelBottom.Size = new System.Drawing.Size(614, 34);
            this.panelBottom.TabIndex = 3;
            // 
            // splitContainerControls
            // 
            this.splitContainerControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControls.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControls.Name = "splitContainerControls";
            // 
            // splitContainerControls.Panel1
            // 
            this.splitContainerControls.Panel1.Controls.Add(this.trackBarOffset);
            this.splitContainerControls.Panel1.Controls.Add(this.labelOffset);
            this.splitContainerControls.Panel1.Controls.Add(this.labelOffsetValue);
            // 
            // splitContainerControls.Panel2
            // 
            this.splitContainerControls.Panel2.Controls.Add(this.trackBarZoom);
            this.splitContainerControls.Panel2.Controls.Add(this.labelZoom);
            this.splitContainerControls.Panel2.Controls.Add(this.labelZoomValue);
            this.splitContainerControls.Size = new System.Drawing.Size(614, 24);
            this.splitContainerControls.SplitterDistance = 307;
            this.splitContainerControls.TabIndex = 0;
            // 
            // trackBarOffset
            // 
            this.trackBarOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarOffset.Location = new System.Drawing.Point(60, 0);
            this.trackBarOffset.Maximum = 65535;
            this.trackBarOffset.Name = "trackBarOffset";
            this.trackBarOffset.Size = new System.Drawing.Size(182, 24);
            this.trackBarOffset.TabIndex = 8;
            this.trackBarOffset.TickFrequency = 4096;
            this.trackBarOffset.Value = 10000;
            this.trackBarOffset.Scroll += new System.EventHandler(this.trackBarOffset_Scroll);
            // 
            // labelOffset
            // 
            this.labelOffset.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOffset.Location = new System.Drawing.Point(0, 0);
            this.labelOffset.Name = "labelOffset";
            this.labelOffset.Size = new System.Drawing.Size(60, 24);
            this.labelOffset.TabIndex = 7;
            this.labelOffset.Text = "Offset:";
            this.labelOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelOffsetValue
            // 
            this.labelOffsetValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelOffsetValue.Location = new System.Drawing.Point(242, 0);
            this.labelOffsetValue.Name = "labelOffsetValue";
            this.labelOffsetValue.Size = new System.Drawing.Size(65, 24);
            this.labelOffsetValue.TabIndex = 9;
            this.labelOffsetValue.Text = "65.535 mS";
            this.labelOffsetValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trackBarZoom
            // 
            this.trackBarZoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarZoom.Location = new System.Drawing.Point(55, 0);
            this.trackBarZoom.Maximum = 255;
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.Size = new System.Drawing.Size(183, 24);
            this.trackBarZoom.TabIndex = 14;
            this.trackBarZoom.TickFrequency = 16;
            this.trackBarZoom.Value = 246;
            this.trackBarZoom.Scroll += new System.EventHandler(this.trackBarZoom_Scroll);
            // 
            // labelZoom
            // 
            this.labelZoom.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelZoom.Location = new System.Drawing.Point(0, 0);
            this.labelZoom.Name = "labelZoom";
            this.labelZoom.Size = new System.Drawing.Size(55, 24);
            this.labelZoom.TabIndex = 13;
            this.labelZoom.Text = "Zoom:";
            this.labelZoom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelZoomValue
            // 
            this.labelZoomValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.labelZoomValue.Location = new System.Drawing.Point(238, 0);
            this.labelZoomValue.Name = "labelZoomValue";
            this.labelZoomValue.Size = new System.Drawing.Size(65, 24);
            this.labelZoomValue.TabIndex = 15;
            this.labelZoomValue.Text = "923.4 kHz";
            this.labelZoomValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelSerialNumberValue);
            this.panel1.Controls.Add(this.labelSerialNumber);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.panel1.Size = new System.Drawing.Size(614, 24);
            this.panel1.TabIndex = 4;
            // 
            // labelSerialNumberValue
            // 
            this.labelSerialNumberValue.AutoSize = true;
            this.labelSerialNumberValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumberValue.Location = new System.Drawing.Point(138, 6);
            this.labelSerialNumberValue.Name = "labelSerialNumberValue";
            this.labelSerialNumberValue.Size = new System.Drawing.Size(139, 13);
            this.labelSerialNumberValue.TabIndex = 4;
            this.labelSerialNumberValue.Text = "                                 ";
            this.labelSerialNumberValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSerialNumber.Location = new System.Drawing.Point(10, 0);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(122, 24);
            this.labelSerialNumber.TabIndex = 1;
            this.labelSerialNumber.Text = "ASR650 S/N:";
            this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOk
            // 
            this.panelOk.Controls.Add(this.buttonCancel);
            this.panelOk.Controls.Add(this.buttonSave);
            this.panelOk.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelOk.Location = new System.Drawing.Point(0, 375);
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
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.Image = global::CylaVan.Properties.Resources.save_32;
            this.buttonSave.Location = new System.Drawing.Point(12, 12);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(120, 42);
            this.buttonSave.TabIndex = 1;
            this.buttonSave.Text = "  Save";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // FSignalASR650
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "FSignalASR650";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ASR650 FDXB Signal Analysis";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FSignalASR650_FormClosing);
            this.Load += new System.EventHandler(this.FSignalASR650_Load);
            this.panelMain.ResumeLayout(false);
            this.panelChart.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chartSignal)).EndInit();
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.splitContainerControls.Panel1.ResumeLayout(false);
            this.splitContainerControls.Panel1.PerformLayout();
            this.splitContainerControls.Panel2.ResumeLayout(false);
            this.splitContainerControls.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControls)).EndInit();
            this.splitContainerControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelOk.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Panel panelChart;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.ComboBox comboBoxAntennaNumber;
        private System.Windows.Forms.Label labelAntennaNumber;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartSignal;
        private System.Windows.Forms.Label labelPkPk;
        private System.Windows.Forms.SplitContainer splitContainerControls;
        private System.Windows.Forms.TrackBar trackBarOffset;
        private System.Windows.Forms.Label labelOffset;
        private System.Windows.Forms.Label labelOffsetValue;
        private System.Windows.Forms.TrackBar trackBarZoom;
        private System.Windows.Forms.Label labelZoom;
        private System.Windows.Forms.Label labelZoomValue;
        private System.Windows.Forms.Label labelWaiting;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelSerialNumberValue;
        private System.Windows.Forms.Label labelSerialNumber;
    }
}
