namespace CylaVan
{
    partial class FormSettings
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
            this.tabControlSettings = new System.Windows.Forms.TabControl();
            this.tabPageAppSettings = new System.Windows.Forms.TabPage();
            this.tabPageScanIn = new System.Windows.Forms.TabPage();
            this.tabPageWriteToExcel = new System.Windows.Forms.TabPage();
            this.labelDateFormat = new System.Windows.Forms.Label();
            this.comboBoxDateFormat = new System.Windows.Forms.ComboBox();
            this.labelAntennaIDFormat = new System.Windows.Forms.Label();
            this.comboBoxAntennaIDFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxDisplayRawCommunication = new System.Windows.Forms.CheckBox();
            this.checkBoxReportDiagnostics = new System.Windows.Forms.CheckBox();
            this.labelUniqueTagSound = new System.Windows.Forms.Label();
            this.comboBoxUniqueTagSound = new System.Windows.Forms.ComboBox();
            this.labelTagSound = new System.Windows.Forms.Label();
            this.comboBoxTagSound = new System.Windows.Forms.ComboBox();
            this.labelLookupTagSound = new System.Windows.Forms.Label();
            this.comboBoxLookupTagSound = new System.Windows.Forms.ComboBox();
            this.checkBoxFilterDuplicates = new System.Windows.Forms.CheckBox();
            this.checkBoxPopupLookup = new System.Windows.Forms.CheckBox();
            this.checkBoxEnterInfo = new System.Windows.Forms.CheckBox();
            this.checkBoxScrollDown = new System.Windows.Forms.CheckBox();
            this.checkBoxCopyLookupData = new System.Windows.Forms.CheckBox();
            this.comboBoxCopyLookupDataColumn = new System.Windows.Forms.ComboBox();
            this.labelSiteIDs = new System.Windows.Forms.Label();
            this.textBoxSiteIDs = new System.Windows.Forms.TextBox();
            this.labelSpecies = new System.Windows.Forms.Label();
            this.textBoxSpecies = new System.Windows.Forms.TextBox();
            this.labelWriteToExcel = new System.Windows.Forms.Label();
            this.radioButtonExcelOff = new System.Windows.Forms.RadioButton();
            this.radioButtonExcelHex = new System.Windows.Forms.RadioButton();
            this.radioButtonExcelDec = new System.Windows.Forms.RadioButton();
            this.checkBoxExcelMoveDown = new System.Windows.Forms.CheckBox();
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlSettings.SuspendLayout();
            this.tabPageAppSettings.SuspendLayout();
            this.tabPageScanIn.SuspendLayout();
            this.tabPageWriteToExcel.SuspendLayout();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlSettings
            // 
            this.tabControlSettings.Controls.Add(this.tabPageAppSettings);
            this.tabControlSettings.Controls.Add(this.tabPageScanIn);
            this.tabControlSettings.Controls.Add(this.tabPageWriteToExcel);
            this.tabControlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSettings.Location = new System.Drawing.Point(0, 0);
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.Size = new System.Drawing.Size(484, 420);
            this.tabControlSettings.TabIndex = 0;
            // 
            // tabPageAppSettings
            // 
            this.tabPageAppSettings.Controls.Add(this.labelDateFormat);
            this.tabPageAppSettings.Controls.Add(this.comboBoxDateFormat);
            this.tabPageAppSettings.Controls.Add(this.labelAntennaIDFormat);
            this.tabPageAppSettings.Controls.Add(this.comboBoxAntennaIDFormat);
            this.tabPageAppSettings.Controls.Add(this.checkBoxDisplayRawCommunication);
            this.tabPageAppSettings.Controls.Add(this.checkBoxReportDiagnostics);
            this.tabPageAppSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageAppSettings.Name = "tabPageAppSettings";
            this.tabPageAppSettings.Size = new System.Drawing.Size(456, 394);
            this.tabPageAppSettings.TabIndex = 0;
            this.tabPageAppSettings.Text = "Application";
            this.tabPageAppSettings.UseVisualStyleBackColor = true;
            // 
            // tabPageScanIn
            // 
            this.tabPageScanIn.Controls.Add(this.labelUniqueTagSound);
            this.tabPageScanIn.Controls.Add(this.comboBoxUniqueTagSound);
            this.tabPageScanIn.Controls.Add(this.labelTagSound);
            this.tabPageScanIn.Controls.Add(this.comboBoxTagSound);
            this.tabPageScanIn.Controls.Add(this.labelLookupTagSound);
            this.tabPageScanIn.Controls.Add(this.comboBoxLookupTagSound);
            this.tabPageScanIn.Controls.Add(this.checkBoxFilterDuplicates);
            this.tabPageScanIn.Controls.Add(this.checkBoxPopupLookup);
            this.tabPageScanIn.Controls.Add(this.checkBoxEnterInfo);
            this.tabPageScanIn.Controls.Add(this.checkBoxScrollDown);
            this.tabPageScanIn.Controls.Add(this.checkBoxCopyLookupData);
            this.tabPageScanIn.Controls.Add(this.comboBoxCopyLookupDataColumn);
            this.tabPageScanIn.Controls.Add(this.labelSiteIDs);
            this.tabPageScanIn.Controls.Add(this.textBoxSiteIDs);
            this.tabPageScanIn.Controls.Add(this.labelSpecies);
            this.tabPageScanIn.Controls.Add(this.textBoxSpecies);
            this.tabPageScanIn.Location = new System.Drawing.Point(4, 22);
            this.tabPageScanIn.Name = "tabPageScanIn";
            this.tabPageScanIn.Size = new System.Drawing.Size(456, 394);
            this.tabPageScanIn.TabIndex = 1;
            this.tabPageScanIn.Text = "Scan In";
            this.tabPageScanIn.UseVisualStyleBackColor = true;
            // 
            // tabPageWriteToExcel
            // 
            this.tabPageWriteToExcel.Controls.Add(this.labelWriteToExcel);
            this.tabPageWriteToExcel.Controls.Add(this.radioButtonExcelOff);
            this.tabPageWriteToExcel.Controls.Add(this.radioButtonExcelHex);
            this.tabPageWriteToExcel.Controls.Add(this.radioButtonExcelDec);
            this.tabPageWriteToExcel.Controls.Add(this.checkBoxExcelMoveDown);
            this.tabPageWriteToExcel.Location = new System.Drawing.Point(4, 22);
            this.tabPageWriteToExcel.Name = "tabPageWriteToExcel";
            this.tabPageWriteToExcel.Size = new System.Drawing.Size(456, 394);
            this.tabPageWriteToExcel.TabIndex = 2;
            this.tabPageWriteToExcel.Text = "Write To Excel";
            this.tabPageWriteToExcel.UseVisualStyleBackColor = true;
            // 
            // labelDateFormat
            // 
            this.labelDateFormat.Location = new System.Drawing.Point(12, 18);
            this.labelDateFormat.Name = "labelDateFormat";
            this.labelDateFormat.Size = new System.Drawing.Size(160, 16);
            this.labelDateFormat.TabIndex = 0;
            this.labelDateFormat.Text = "Date format:";
            // 
            // comboBoxDateFormat
            // 
            this.comboBoxDateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDateFormat.Items.AddRange(new object[] { "MM/dd/yyyy", "dd/MM/yyyy", "yyyy/MM/dd" });
            this.comboBoxDateFormat.Location = new System.Drawing.Point(180, 15);
            this.comboBoxDateFormat.Name = "comboBoxDateFormat";
            this.comboBoxDateFormat.Size = new System.Drawing.Size(160, 21);
            this.comboBoxDateFormat.TabIndex = 1;
            // 
            // labelAntennaIDFormat
            // 
            this.labelAntennaIDFormat.Location = new System.Drawing.Point(12, 48);
            this.labelAntennaIDFormat.Name = "labelAntennaIDFormat";
            this.labelAntennaIDFormat.Size = new System.Drawing.Size(160, 16);
            this.labelAntennaIDFormat.TabIndex = 2;
            this.labelAntennaIDFormat.Text = "Antenna ID format:";
            // 
            // comboBoxAntennaIDFormat
            // 
            this.comboBoxAntennaIDFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAntennaIDFormat.Items.AddRange(new object[] { "Hexadecimal", "Decimal" });
            this.comboBoxAntennaIDFormat.Location = new System.Drawing.Point(180, 45);
            this.comboBoxAntennaIDFormat.Name = "comboBoxAntennaIDFormat";
            this.comboBoxAntennaIDFormat.Size = new System.Drawing.Size(160, 21);
            this.comboBoxAntennaIDFormat.TabIndex = 3;
            // 
            // checkBoxDisplayRawCommunication
            // 
            this.checkBoxDisplayRawCommunication.Location = new System.Drawing.Point(15, 80);
            this.checkBoxDisplayRawCommunication.Name = "checkBoxDisplayRawCommunication";
            this.checkBoxDisplayRawCommunication.Size = new System.Drawing.Size(400, 17);
            this.checkBoxDisplayRawCommunication.TabIndex = 4;
            this.checkBoxDisplayRawCommunication.Text = "Display raw reader communication";
            this.checkBoxDisplayRawCommunication.UseVisualStyleBackColor = true;
            // 
            // checkBoxReportDiagnostics
            // 
            this.checkBoxReportDiagnostics.Location = new System.Drawing.Point(15, 106);
            this.checkBoxReportDiagnostics.Name = "checkBoxReportDiagnostics";
            this.checkBoxReportDiagnostics.Size = new System.Drawing.Size(400, 17);
            this.checkBoxReportDiagnostics.TabIndex = 5;
            this.checkBoxReportDiagnostics.Text = "ASR650: show diagnostics with status reports";
            this.checkBoxReportDiagnostics.UseVisualStyleBackColor = true;
            // 
            // labelUniqueTagSound
            // 
            this.labelUniqueTagSound.Location = new System.Drawing.Point(12, 18);
            this.labelUniqueTagSound.Name = "labelUniqueTagSound";
            this.labelUniqueTagSound.Size = new System.Drawing.Size(160, 16);
            this.labelUniqueTagSound.TabIndex = 0;
            this.labelUniqueTagSound.Text = "New tag sound:";
            // 
            // comboBoxUniqueTagSound
            // 
            this.comboBoxUniqueTagSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUniqueTagSound.Location = new System.Drawing.Point(180, 15);
            this.comboBoxUniqueTagSound.Name = "comboBoxUniqueTagSound";
            this.comboBoxUniqueTagSound.Size = new System.Drawing.Size(160, 21);
            this.comboBoxUniqueTagSound.TabIndex = 1;
            // 
            // labelTagSound
            // 
            this.labelTagSound.Location = new System.Drawing.Point(12, 46);
            this.labelTagSound.Name = "labelTagSound";
            this.labelTagSound.Size = new System.Drawing.Size(160, 16);
            this.labelTagSound.TabIndex = 2;
            this.labelTagSound.Text = "Repeated tag sound:";
            // 
            // comboBoxTagSound
            // 
            this.comboBoxTagSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTagSound.Location = new System.Drawing.Point(180, 43);
            this.comboBoxTagSound.Name = "comboBoxTagSound";
            this.comboBoxTagSound.Size = new System.Drawing.Size(160, 21);
            this.comboBoxTagSound.TabIndex = 3;
            // 
            // labelLookupTagSound
            // 
            this.labelLookupTagSound.Location = new System.Drawing.Point(12, 74);
            this.labelLookupTagSound.Name = "labelLookupTagSound";
            this.labelLookupTagSound.Size = new System.Drawing.Size(160, 16);
            this.labelLookupTagSound.TabIndex = 4;
            this.labelLookupTagSound.Text = "Lookup list tag sound:";
            // 
            // comboBoxLookupTagSound
            // 
            this.comboBoxLookupTagSound.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLookupTagSound.Location = new System.Drawing.Point(180, 71);
            this.comboBoxLookupTagSound.Name = "comboBoxLookupTagSound";
            this.comboBoxLookupTagSound.Size = new System.Drawing.Size(160, 21);
            this.comboBoxLookupTagSound.TabIndex = 5;
            // 
            // checkBoxFilterDuplicates
            // 
            this.checkBoxFilterDuplicates.Location = new System.Drawing.Point(15, 104);
            this.checkBoxFilterDuplicates.Name = "checkBoxFilterDuplicates";
            this.checkBoxFilterDuplicates.Size = new System.Drawing.Size(420, 17);
            this.checkBoxFilterDuplicates.TabIndex = 6;
            this.checkBoxFilterDuplicates.Text = "Do not enter repeated tags";
            this.checkBoxFilterDuplicates.UseVisualStyleBackColor = true;
            // 
            // checkBoxPopupLookup
            // 
            this.checkBoxPopupLookup.Location = new System.Drawing.Point(15, 128);
            this.checkBoxPopupLookup.Name = "checkBoxPopupLookup";
            this.checkBoxPopupLookup.Size = new System.Drawing.Size(420, 17);
            this.checkBoxPopupLookup.TabIndex = 7;
            this.checkBoxPopupLookup.Text = "Show a window when a tag is found in the lookup list";
            this.checkBoxPopupLookup.UseVisualStyleBackColor = true;
            // 
            // checkBoxEnterInfo
            // 
            this.checkBoxEnterInfo.Location = new System.Drawing.Point(15, 152);
            this.checkBoxEnterInfo.Name = "checkBoxEnterInfo";
            this.checkBoxEnterInfo.Size = new System.Drawing.Size(420, 17);
            this.checkBoxEnterInfo.TabIndex = 8;
            this.checkBoxEnterInfo.Text = "Ask for user data for every entered tag";
            this.checkBoxEnterInfo.UseVisualStyleBackColor = true;
            // 
            // checkBoxScrollDown
            // 
            this.checkBoxScrollDown.Location = new System.Drawing.Point(15, 176);
            this.checkBoxScrollDown.Name = "checkBoxScrollDown";
            this.checkBoxScrollDown.Size = new System.Drawing.Size(420, 17);
            this.checkBoxScrollDown.TabIndex = 9;
            this.checkBoxScrollDown.Text = "Scroll down to the last entered tag";
            this.checkBoxScrollDown.UseVisualStyleBackColor = true;
            // 
            // checkBoxCopyLookupData
            // 
            this.checkBoxCopyLookupData.Location = new System.Drawing.Point(15, 204);
            this.checkBoxCopyLookupData.Name = "checkBoxCopyLookupData";
            this.checkBoxCopyLookupData.Size = new System.Drawing.Size(260, 17);
            this.checkBoxCopyLookupData.TabIndex = 10;
            this.checkBoxCopyLookupData.Text = "Copy lookup list user data to column:";
            this.checkBoxCopyLookupData.UseVisualStyleBackColor = true;
            // 
            // comboBoxCopyLookupDataColumn
            // 
            this.comboBoxCopyLookupDataColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCopyLookupDataColumn.Location = new System.Drawing.Point(280, 202);
            this.comboBoxCopyLookupDataColumn.Name = "comboBoxCopyLookupDataColumn";
            this.comboBoxCopyLookupDataColumn.Size = new System.Drawing.Size(160, 21);
            this.comboBoxCopyLookupDataColumn.TabIndex = 11;
            // 
            // labelSiteIDs
            // 
            this.labelSiteIDs.Location = new System.Drawing.Point(12, 236);
            this.labelSiteIDs.Name = "labelSiteIDs";
            this.labelSiteIDs.Size = new System.Drawing.Size(200, 16);
            this.labelSiteIDs.TabIndex = 12;
            this.labelSiteIDs.Text = "Site IDs (one per line):";
            // 
            // textBoxSiteIDs
            // 
            this.textBoxSiteIDs.Multiline = true;
            this.textBoxSiteIDs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSiteIDs.AcceptsReturn = true;
            this.textBoxSiteIDs.Location = new System.Drawing.Point(15, 254);
            this.textBoxSiteIDs.Name = "textBoxSiteIDs";
            this.textBoxSiteIDs.Size = new System.Drawing.Size(205, 130);
            this.textBoxSiteIDs.TabIndex = 13;
            // 
            // labelSpecies
            // 
            this.labelSpecies.Location = new System.Drawing.Point(232, 236);
            this.labelSpecies.Name = "labelSpecies";
            this.labelSpecies.Size = new System.Drawing.Size(200, 16);
            this.labelSpecies.TabIndex = 14;
            this.labelSpecies.Text = "Species (one per line):";
            // 
            // textBoxSpecies
            // 
            this.textBoxSpecies.Multiline = true;
            this.textBoxSpecies.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxSpecies.AcceptsReturn = true;
            this.textBoxSpecies.Location = new System.Drawing.Point(235, 254);
            this.textBoxSpecies.Name = "textBoxSpecies";
            this.textBoxSpecies.Size = new System.Drawing.Size(205, 130);
            this.textBoxSpecies.TabIndex = 15;
            // 
            // labelWriteToExcel
            // 
            this.labelWriteToExcel.Location = new System.Drawing.Point(12, 15);
            this.labelWriteToExcel.Name = "labelWriteToExcel";
            this.labelWriteToExcel.Size = new System.Drawing.Size(430, 30);
            this.labelWriteToExcel.TabIndex = 0;
            this.labelWriteToExcel.Text = "When a tag is entered, write its ID into the selected cell of the running Excel spreadsheet:";
            // 
            // radioButtonExcelOff
            // 
            this.radioButtonExcelOff.Location = new System.Drawing.Point(15, 50);
            this.radioButtonExcelOff.Name = "radioButtonExcelOff";
            this.radioButtonExcelOff.Size = new System.Drawing.Size(400, 17);
            this.radioButtonExcelOff.TabIndex = 1;
            this.radioButtonExcelOff.Text = "Do not write";
            this.radioButtonExcelOff.UseVisualStyleBackColor = true;
            // 
            // radioButtonExcelHex
            // 
            this.radioButtonExcelHex.Location = new System.Drawing.Point(15, 74);
            this.radioButtonExcelHex.Name = "radioButtonExcelHex";
            this.radioButtonExcelHex.Size = new System.Drawing.Size(400, 17);
            this.radioButtonExcelHex.TabIndex = 2;
            this.radioButtonExcelHex.Text = "Write tag ID in HEX format";
            this.radioButtonExcelHex.UseVisualStyleBackColor = true;
            // 
            // radioButtonExcelDec
            // 
            this.radioButtonExcelDec.Location = new System.Drawing.Point(15, 98);
            this.radioButtonExcelDec.Name = "radioButtonExcelDec";
            this.radioButtonExcelDec.Size = new System.Drawing.Size(400, 17);
            this.radioButtonExcelDec.TabIndex = 3;
            this.radioButtonExcelDec.Text = "Write tag ID in DEC format";
            this.radioButtonExcelDec.UseVisualStyleBackColor = true;
            // 
            // checkBoxExcelMoveDown
            // 
            this.checkBoxExcelMoveDown.Location = new System.Drawing.Point(15, 130);
            this.checkBoxExcelMoveDown.Name = "checkBoxExcelMoveDown";
            this.checkBoxExcelMoveDown.Size = new System.Drawing.Size(400, 17);
            this.checkBoxExcelMoveDown.TabIndex = 4;
            this.checkBoxExcelMoveDown.Text = "Move the selection down after writing";
            this.checkBoxExcelMoveDown.UseVisualStyleBackColor = true;
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOk);
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl.Location = new System.Drawing.Point(0, 420);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(484, 66);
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
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(342, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 42);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "  Cancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(484, 486);
            this.Controls.Add(this.tabControlSettings);
            this.Controls.Add(this.panelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.tabControlSettings.ResumeLayout(false);
            this.tabPageAppSettings.ResumeLayout(false);
            this.tabPageAppSettings.PerformLayout();
            this.tabPageScanIn.ResumeLayout(false);
            this.tabPageScanIn.PerformLayout();
            this.tabPageWriteToExcel.ResumeLayout(false);
            this.tabPageWriteToExcel.PerformLayout();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControlSettings;
        private System.Windows.Forms.TabPage tabPageAppSettings;
        private System.Windows.Forms.TabPage tabPageScanIn;
        private System.Windows.Forms.TabPage tabPageWriteToExcel;
        private System.Windows.Forms.Label labelDateFormat;
        private System.Windows.Forms.ComboBox comboBoxDateFormat;
        private System.Windows.Forms.Label labelAntennaIDFormat;
        private System.Windows.Forms.ComboBox comboBoxAntennaIDFormat;
        private System.Windows.Forms.CheckBox checkBoxDisplayRawCommunication;
        private System.Windows.Forms.CheckBox checkBoxReportDiagnostics;
        private System.Windows.Forms.Label labelUniqueTagSound;
        private System.Windows.Forms.ComboBox comboBoxUniqueTagSound;
        private System.Windows.Forms.Label labelTagSound;
        private System.Windows.Forms.ComboBox comboBoxTagSound;
        private System.Windows.Forms.Label labelLookupTagSound;
        private System.Windows.Forms.ComboBox comboBoxLookupTagSound;
        private System.Windows.Forms.CheckBox checkBoxFilterDuplicates;
        private System.Windows.Forms.CheckBox checkBoxPopupLookup;
        private System.Windows.Forms.CheckBox checkBoxEnterInfo;
        private System.Windows.Forms.CheckBox checkBoxScrollDown;
        private System.Windows.Forms.CheckBox checkBoxCopyLookupData;
        private System.Windows.Forms.ComboBox comboBoxCopyLookupDataColumn;
        private System.Windows.Forms.Label labelSiteIDs;
        private System.Windows.Forms.TextBox textBoxSiteIDs;
        private System.Windows.Forms.Label labelSpecies;
        private System.Windows.Forms.TextBox textBoxSpecies;
        private System.Windows.Forms.Label labelWriteToExcel;
        private System.Windows.Forms.RadioButton radioButtonExcelOff;
        private System.Windows.Forms.RadioButton radioButtonExcelHex;
        private System.Windows.Forms.RadioButton radioButtonExcelDec;
        private System.Windows.Forms.CheckBox checkBoxExcelMoveDown;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
