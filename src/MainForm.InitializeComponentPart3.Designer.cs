#pragma warning disable 1591

namespace CylaVan
{

    public partial class MainForm
    {
        #region Windows Form Designer generated code

      

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyleDownload = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelDownload.Controls.Add(this.panelDownloadListControl);
            this.panelDownload.Controls.Add(this.panelDownloadControl);
            this.panelDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.panelDownload.Location = new System.Drawing.Point(3, 3);
            this.panelDownload.Name = "panelDownload";
            this.panelDownload.Size = new System.Drawing.Size(918, 476);
            this.panelDownload.TabIndex = 1;
            // 
            // panelDownloadList
            // 
            this.panelDownloadList.Controls.Add(this.dataGridViewDownload);
            this.panelDownloadList.Controls.Add(this.statusStripDownload);
            this.panelDownloadList.Controls.Add(this.panelDownloadNavigator);
            this.panelDownloadList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDownloadList.Location = new System.Drawing.Point(0, 54);
            this.panelDownloadList.Name = "panelDownloadList";
            this.panelDownloadList.Padding = new System.Windows.Forms.Padding(1, 2, 0, 1);
            this.panelDownloadList.Size = new System.Drawing.Size(728, 422);
            this.panelDownloadList.TabIndex = 1;
            // 
            // dataGridViewDownload
            // 
            this.dataGridViewDownload.AllowUserToAddRows = false;
            this.dataGridViewDownload.AllowUserToDeleteRows = false;
            this.dataGridViewDownload.AllowUserToResizeRows = false;
            this.dataGridViewDownload.AutoGenerateColumns = false;
            dataGridViewCellStyleDownload.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyleDownload.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyleDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyleDownload.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyleDownload.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyleDownload.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyleDownload.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewDownload.ColumnHeadersDefaultCellStyle = dataGridViewCellStyleDownload;
            this.dataGridViewDownload.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDownload.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.indexTagDataGridViewTextBoxColumn1,
            this.scanDateTimeDataGridViewTextBoxColumn,
            this.downloadDateTimeDataGridViewTextBoxColumn,
            this.tagIDDataGridViewTextBoxColumn1,
            this.isDuplicateDataGridViewCheckBoxColumn,
            this.gPSLongitudeDataGridViewTextBoxColumn,
            this.gPSLatitudeDataGridViewTextBoxColumn,
            this.fileNameDataGridViewTextBoxColumn,
            this.antennaIDDataGridViewTextBoxColumn,
            this.temperatureDataGridViewTextBoxColumn,
            this.signalLevelDataGridViewTextBoxColumn,
            this.readerIDDataGridViewTextBoxColumn});
            this.dataGridViewDownload.ContextMenuStrip = this.contextMenuStripDownload;
            this.dataGridViewDownload.DataSource = this.dataTableDownloadBindingSource;
            this.dataGridViewDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewDownload.Location = new System.Drawing.Point(1, 28);
            this.dataGridViewDownload.Name = "dataGridViewDownload";
            this.dataGridViewDownload.ReadOnly = true;
            this.dataGridViewDownload.RowHeadersVisible = false;
            this.dataGridViewDownload.RowHeadersWidth = 62;
            this.dataGridViewDownload.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewDownload.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewDownload.ShowCellErrors = false;
            this.dataGridViewDownload.ShowCellToolTips = false;
            this.dataGridViewDownload.ShowEditingIcon = false;
            this.dataGridViewDownload.ShowRowErrors = false;
            this.dataGridViewDownload.Size = new System.Drawing.Size(727, 371);
            this.dataGridViewDownload.TabIndex = 3;
            this.dataGridViewDownload.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDownload_CellDoubleClick);
            this.dataGridViewDownload.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewDownload_CellFormatting);
            this.dataGridViewDownload.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewDownload_DataError);
            this.dataGridViewDownload.SelectionChanged += new System.EventHandler(this.dataGridViewDownload_SelectionChanged);
            // 
            // indexTagDataGridViewTextBoxColumn1
            // 
            this.indexTagDataGridViewTextBoxColumn1.DataPropertyName = "Index_Tag";
            this.indexTagDataGridViewTextBoxColumn1.HeaderText = "Index_Tag";
            this.indexTagDataGridViewTextBoxColumn1.MinimumWidth = 8;
            this.indexTagDataGridViewTextBoxColumn1.Name = "indexTagDataGridViewTextBoxColumn1";
            this.indexTagDataGridViewTextBoxColumn1.ReadOnly = true;
            this.indexTagDataGridViewTextBoxColumn1.Width = 150;
            // 
            // scanDateTimeDataGridViewTextBoxColumn
            // 
            this.scanDateTimeDataGridViewTextBoxColumn.DataPropertyName = "ScanDateTime";
            this.scanDateTimeDataGridViewTextBoxColumn.HeaderText = "ScanDateTime";
            this.scanDateTimeDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.scanDateTimeDataGridViewTextBoxColumn.Name = "scanDateTimeDataGridViewTextBoxColumn";
            this.scanDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.scanDateTimeDataGridViewTextBoxColumn.Width = 150;
            // 
            // downloadDateTimeDataGridViewTextBoxColumn
            // 
            this.downloadDateTimeDataGridViewTextBoxColumn.DataPropertyName = "DownloadDateTime";
            this.downloadDateTimeDataGridViewTextBoxColumn.HeaderText = "DownloadDateTime";
            this.downloadDateTimeDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.downloadDateTimeDataGridViewTextBoxColumn.Name = "downloadDateTimeDataGridViewTextBoxColumn";
            this.downloadDateTimeDataGridViewTextBoxColumn.ReadOnly = true;
            this.downloadDateTimeDataGridViewTextBoxColumn.Width = 150;
            // 
            // tagIDDataGridViewTextBoxColumn1
            // 
            this.tagIDDataGridViewTextBoxColumn1.DataPropertyName = "TagID";
            this.tagIDDataGridViewTextBoxColumn1.HeaderText = "TagID";
            this.tagIDDataGridViewTextBoxColumn1.MinimumWidth = 8;
            this.tagIDDataGridViewTextBoxColumn1.Name = "tagIDDataGridViewTextBoxColumn1";
            this.tagIDDataGridViewTextBoxColumn1.ReadOnly = true;
            this.tagIDDataGridViewTextBoxColumn1.Width = 150;
            // 
            // isDuplicateDataGridViewCheckBoxColumn
            // 
            this.isDuplicateDataGridViewCheckBoxColumn.DataPropertyName = "IsDuplicate";
            this.isDuplicateDataGridViewCheckBoxColumn.HeaderText = "IsDuplicate";
            this.isDuplicateDataGridViewCheckBoxColumn.MinimumWidth = 8;
            this.isDuplicateDataGridViewCheckBoxColumn.Name = "isDuplicateDataGridViewCheckBoxColumn";
            this.isDuplicateDataGridViewCheckBoxColumn.ReadOnly = true;
            this.isDuplicateDataGridViewCheckBoxColumn.Width = 150;
            // 
            // gPSLongitudeDataGridViewTextBoxColumn
            // 
            this.gPSLongitudeDataGridViewTextBoxColumn.DataPropertyName = "GPS_Longitude";
            this.gPSLongitudeDataGridViewTextBoxColumn.HeaderText = "GPS_Longitude";
            this.gPSLongitudeDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.gPSLongitudeDataGridViewTextBoxColumn.Name = "gPSLongitudeDataGridViewTextBoxColumn";
            this.gPSLongitudeDataGridViewTextBoxColumn.ReadOnly = true;
            this.gPSLongitudeDataGridViewTextBoxColumn.Width = 150;
            // 
            // gPSLatitudeDataGridViewTextBoxColumn
            // 
            this.gPSLatitudeDataGridViewTextBoxColumn.DataPropertyName = "GPS_Latitude";
            this.gPSLatitudeDataGridViewTextBoxColumn.HeaderText = "GPS_Latitude";
            this.gPSLatitudeDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.gPSLatitudeDataGridViewTextBoxColumn.Name = "gPSLatitudeDataGridViewTextBoxColumn";
            this.gPSLatitudeDataGridViewTextBoxColumn.ReadOnly = true;
            this.gPSLatitudeDataGridViewTextBoxColumn.Width = 150;
            // 
            // fileNameDataGridViewTextBoxColumn
            // 
            this.fileNameDataGridViewTextBoxColumn.DataPropertyName = "FileName";
            this.fileNameDataGridViewTextBoxColumn.HeaderText = "FileName";
            this.fileNameDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.fileNameDataGridViewTextBoxColumn.Name = "fileNameDataGridViewTextBoxColumn";
            this.fileNameDataGridViewTextBoxColumn.ReadOnly = true;
            this.fileNameDataGridViewTextBoxColumn.Width = 150;
            // 
            // antennaIDDataGridViewTextBoxColumn
            // 
            this.antennaIDDataGridViewTextBoxColumn.DataPropertyName = "AntennaID";
            this.antennaIDDataGridViewTextBoxColumn.HeaderText = "AntennaID";
            this.antennaIDDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.antennaIDDataGridViewTextBoxColumn.Name = "antennaIDDataGridViewTextBoxColumn";
            this.antennaIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.antennaIDDataGridViewTextBoxColumn.Width = 150;
            // 
            // temperatureDataGridViewTextBoxColumn
            // 
            this.temperatureDataGridViewTextBoxColumn.DataPropertyName = "Temperature";
            this.temperatureDataGridViewTextBoxColumn.HeaderText = "Temperature";
            this.temperatureDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.temperatureDataGridViewTextBoxColumn.Name = "temperatureDataGridViewTextBoxColumn";
            this.temperatureDataGridViewTextBoxColumn.ReadOnly = true;
            this.temperatureDataGridViewTextBoxColumn.Width = 150;
            // 
            // signalLevelDataGridViewTextBoxColumn
            // 
            this.signalLevelDataGridViewTextBoxColumn.DataPropertyName = "SignalLevel";
            this.signalLevelDataGridViewTextBoxColumn.HeaderText = "Signal Level";
            this.signalLevelDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.signalLevelDataGridViewTextBoxColumn.Name = "signalLevelDataGridViewTextBoxColumn";
            this.signalLevelDataGridViewTextBoxColumn.ReadOnly = true;
            this.signalLevelDataGridViewTextBoxColumn.Width = 150;
            // 
            // readerIDDataGridViewTextBoxColumn
            // 
            this.readerIDDataGridViewTextBoxColumn.DataPropertyName = "ReaderID";
            this.readerIDDataGridViewTextBoxColumn.HeaderText = "ReaderID";
            this.readerIDDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.readerIDDataGridViewTextBoxColumn.Name = "readerIDDataGridViewTextBoxColumn";
            this.readerIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.readerIDDataGridViewTextBoxColumn.Width = 150;
            // 
            // contextMenuStripDownload
            // 
            this.contextMenuStripDownload.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDownloadSelectAll,
            this.toolStripSeparator22,
            this.toolStripMenuItemDownloadSort,
            this.toolStripSeparator3,
            this.toolStripMenuItemDownloadOpenMap,
            this.toolStripSeparator10,
            this.toolStripMenuItemDownloadExportSelectedExcel,
            this.toolStripMenuItemDownloadExportSelectedAccess,
            this.toolStripMenuItemDownloadExportSelectedText,
            this.toolStripSeparator4,
            this.toolStripMenuItemDownloadDeleteSelected});
            this.contextMenuStripDownload.Name = "contextMenuStripScanIn";
            this.contextMenuStripDownload.Size = new System.Drawing.Size(311, 182);
            // 
            // toolStripMenuItemDownloadSelectAll
            // 
            this.toolStripMenuItemDownloadSelectAll.Name = "toolStripMenuItemDownloadSelectAll";
            this.toolStripMenuItemDownloadSelectAll.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadSelectAll.Text = "Select All";
            this.toolStripMenuItemDownloadSelectAll.Click += new System.EventHandler(this.toolStripMenuItemDownloadSelectAll_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemDownloadSort
            // 
            this.toolStripMenuItemDownloadSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDownloadSortNone,
            this.toolStripMenuItemDownloadSortID,
            this.toolStripMenuItemDownloadSortScanTime,
            this.toolStripMenuItemDownloadSortDownloadTime,
            this.toolStripMenuItemDownloadSortLookupPresent,
            this.toolStripMenuItemDownloadSortIsDuplicate,
            this.toolStripMenuItemDownloadSortFileName});
            this.toolStripMenuItemDownloadSort.Name = "toolStripMenuItemDownloadSort";
            this.toolStripMenuItemDownloadSort.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadSort.Text = "Sort List";
            // 
            // toolStripMenuItemDownloadSortNone
            // 
            this.toolStripMenuItemDownloadSortNone.Name = "toolStripMenuItemDownloadSortNone";
            this.toolStripMenuItemDownloadSortNone.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortNone.Text = "None";
            this.toolStripMenuItemDownloadSortNone.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortNone_Click);
            // 
            // toolStripMenuItemDownloadSortID
            // 
            this.toolStripMenuItemDownloadSortID.Name = "toolStripMenuItemDownloadSortID";
            this.toolStripMenuItemDownloadSortID.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortID.Text = "Sort By Tag ID";
            this.toolStripMenuItemDownloadSortID.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortID_Click);
            // 
            // toolStripMenuItemDownloadSortScanTime
            // 
            this.toolStripMenuItemDownloadSortScanTime.Name = "toolStripMenuItemDownloadSortScanTime";
            this.toolStripMenuItemDownloadSortScanTime.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortScanTime.Text = "Sort By Scan Date/Time";
            this.toolStripMenuItemDownloadSortScanTime.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortScanTime_Click);
            // 
            // toolStripMenuItemDownloadSortDownloadTime
            // 
            this.toolStripMenuItemDownloadSortDownloadTime.Name = "toolStripMenuItemDownloadSortDownloadTime";
            this.toolStripMenuItemDownloadSortDownloadTime.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortDownloadTime.Text = "Sort By Download Date/Time";
            this.toolStripMenuItemDownloadSortDownloadTime.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortDownloadTime_Click);
            // 
            // toolStripMenuItemDownloadSortLookupPresent
            // 
            this.toolStripMenuItemDownloadSortLookupPresent.Name = "toolStripMenuItemDownloadSortLookupPresent";
            this.toolStripMenuItemDownloadSortLookupPresent.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortLookupPresent.Text = "Present In Lookup List";
            this.toolStripMenuItemDownloadSortLookupPresent.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortLookupPresent_Click);
            // 
            // toolStripMenuItemDownloadSortIsDuplicate
            // 
            this.toolStripMenuItemDownloadSortIsDuplicate.Name = "toolStripMenuItemDownloadSortIsDuplicate";
            this.toolStripMenuItemDownloadSortIsDuplicate.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortIsDuplicate.Text = "Non-Duplicates First";
            this.toolStripMenuItemDownloadSortIsDuplicate.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortIsDuplicate_Click);
            // 
            // toolStripMenuItemDownloadSortFileName
            // 
            this.toolStripMenuItemDownloadSortFileName.Name = "toolStripMenuItemDownloadSortFileName";
            this.toolStripMenuItemDownloadSortFileName.Size = new System.Drawing.Size(244, 22);
            this.toolStripMenuItemDownloadSortFileName.Text = "Sort By File Name";
            this.toolStripMenuItemDownloadSortFileName.Click += new System.EventHandler(this.toolStripMenuItemDownloadSortFileName_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemDownloadOpenMap
            // 
            this.toolStripMenuItemDownloadOpenMap.Name = "toolStripMenuItemDownloadOpenMap";
            this.toolStripMenuItemDownloadOpenMap.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadOpenMap.Text = "Open GPS Coordinates";
            this.toolStripMenuItemDownloadOpenMap.Click += new System.EventHandler(this.toolStripMenuItemDownloadOpenMap_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemDownloadExportSelectedExcel
            // 
            this.toolStripMenuItemDownloadExportSelectedExcel.Name = "toolStripMenuItemDownloadExportSelectedExcel";
            this.toolStripMenuItemDownloadExportSelectedExcel.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadExportSelectedExcel.Text = "Export Selected To MS Excel File";
            this.toolStripMenuItemDownloadExportSelectedExcel.Click += new System.EventHandler(this.toolStripMenuItemDownloadExportExcel_Click);
            // 
            // toolStripMenuItemDownloadExportSelectedAccess
            // 
            this.toolStripMenuItemDownloadExportSelectedAccess.Name = "toolStripMenuItemDownloadExportSelectedAccess";
            this.toolStripMenuItemDownloadExportSelectedAccess.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadExportSelectedAccess.Text = "Export Selected To MS Access Database";
            this.toolStripMenuItemDownloadExportSelectedAccess.Click += new System.EventHandler(this.toolStripMenuItemDownloadExportAccess_Click);
            // 
            // toolStripMenuItemDownloadExportSelectedText
            // 
            this.toolStripMenuItemDownloadExportSelectedText.Name = "toolStripMenuItemDownloadExportSelectedText";
            this.toolStripMenuItemDownloadExportSelectedText.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadExportSelectedText.Text = "Export Selected To Text File";
            this.toolStripMenuItemDownloadExportSelectedText.Click += new System.EventHandler(this.toolStripMenuItemDownloadExportText_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemDownloadDeleteSelected
            // 
            this.toolStripMenuItemDownloadDeleteSelected.Name = "toolStripMenuItemDownloadDeleteSelected";
            this.toolStripMenuItemDownloadDeleteSelected.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemDownloadDeleteSelected.Text = "Delete Selected";
            this.toolStripMenuItemDownloadDeleteSelected.Click += new System.EventHandler(this.toolStripMenuItemDownloadDeleteSelected_Click);
            // 
            // dataTableDownloadBindingSource
            // 
            this.dataTableDownloadBindingSource.DataMember = "DataTableDownload";
            this.dataTableDownloadBindingSource.DataSource = this.dataSetTags;
            this.dataTableDownloadBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.dataTableDownloadBindingSource_ListChanged);
            // 
            // statusStripDownload
            // 
            this.statusStripDownload.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStripDownload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDownloadTip,
            this.toolStripStatusLabelDownloadSpring,
            this.toolStripStatusLabelDownloadListStatus});
            this.statusStripDownload.Location = new System.Drawing.Point(1, 399);
            this.statusStripDownload.Name = "statusStripDownload";
            this.statusStripDownload.Size = new System.Drawing.Size(727, 22);
            this.statusStripDownload.TabIndex = 4;
            this.statusStripDownload.Text = "List Status";
            // 
            // toolStripStatusLabelDownloadTip
            // 
            this.toolStripStatusLabelDownloadTip.Name = "toolStripStatusLabelDownloadTip";
            this.toolStripStatusLabelDownloadTip.Size = new System.Drawing.Size(89, 17);
            this.toolStripStatusLabelDownloadTip.Text = "Download Tip";
            // 
            // toolStripStatusLabelDownloadSpring
            // 
            this.toolStripStatusLabelDownloadSpring.Name = "toolStripStatusLabelDownloadSpring";
            this.toolStripStatusLabelDownloadSpring.Size = new System.Drawing.Size(502, 17);
            this.toolStripStatusLabelDownloadSpring.Spring = true;
            // 
            // toolStripStatusLabelDownloadListStatus
            // 
            this.toolStripStatusLabelDownloadListStatus.Name = "toolStripStatusLabelDownloadListStatus";
            this.toolStripStatusLabelDownloadListStatus.Size = new System.Drawing.Size(121, 17);
            this.toolStripStatusLabelDownloadListStatus.Text = "DownloadListStatus";
            // 
            // panelDownloadNavigator
            // 
            this.panelDownloadNavigator.Controls.Add(this.bindingNavigatorDownloadDisplayed);
            this.panelDownloadNavigator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDownloadNavigator.Location = new System.Drawing.Point(1, 2);
            this.panelDownloadNavigator.Name = "panelDownloadNavigator";
            this.panelDownloadNavigator.Size = new System.Drawing.Size(727, 26);
            this.panelDownloadNavigator.TabIndex = 5;
            // 
            // bindingNavigatorDownloadDisplayed
            // 
            this.bindingNavigatorDownloadDisplayed.AddNewItem = null;
            this.bindingNavigatorDownloadDisplayed.AllowMerge = false;
            this.bindingNavigatorDownloadDisplayed.BindingSource = this.bindingSourceDownloadNavigator;
            this.bindingNavigatorDownloadDisplayed.CountItem = this.bindingDownloadNavigatorCountItem;
            this.bindingNavigatorDownloadDisplayed.DeleteItem = null;
            this.bindingNavigatorDownloadDisplayed.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.bindingNavigatorDownloadDisplayed.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingDownloadNavigatorPagesItem,
            this.bindingDownloadNavigatorMoveFirstItem,
            this.bindingDownloadNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingDownloadNavigatorPositionItem,
            this.bindingDownloadNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingDownloadNavigatorMoveNextItem,
            this.bindingDownloadNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.bindingDownloadNavigatorDisplayedItem});
            this.bindingNavigatorDownloadDisplayed.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorDownloadDisplayed.MoveFirstItem = this.bindingDownloadNavigatorMoveFirstItem;
            this.bindingNavigatorDownloadDisplayed.MoveLastItem = this.bindingDownloadNavigatorMoveLastItem;
            this.bindingNavigatorDownloadDisplayed.MoveNextItem = this.bindingDownloadNavigatorMoveNextItem;
            this.bindingNavigatorDownloadDisplayed.MovePreviousItem = this.bindingDownloadNavigatorMovePreviousItem;
            this.bindingNavigatorDownloadDisplayed.Name = "bindingNavigatorDownloadDisplayed";
            this.bindingNavigatorDownloadDisplayed.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.bindingNavigatorDownloadDisplayed.PositionItem = this.bindingDownloadNavigatorPositionItem;
            this.bindingNavigatorDownloadDisplayed.Size = new System.Drawing.Size(727, 31);
            this.bindingNavigatorDownloadDisplayed.TabIndex = 0;
            this.bindingNavigatorDownloadDisplayed.Text = "Download List Navigator";
            // 
            // bindingSourceDownloadNavigator
            // 
            this.bindingSourceDownloadNavigator.CurrentChanged += new System.EventHandler(this.bindingSourceDownloadNavigator_CurrentChanged);
            // 
            // bindingDownloadNavigatorCountItem
            // 
            this.bindingDownloadNavigatorCountItem.Name = "bindingDownloadNavigatorCountItem";
            this.bindingDownloadNavigatorCountItem.Size = new System.Drawing.Size(39, 28);
            this.bindingDownloadNavigatorCountItem.Text = "of {0}";
            this.bindingDownloadNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingDownloadNavigatorPagesItem
            // 
            this.bindingDownloadNavigatorPagesItem.Name = "bindingDownloadNavigatorPagesItem";
            this.bindingDownloadNavigatorPagesItem.Size = new System.Drawing.Size(50, 28);
            this.bindingDownloadNavigatorPagesItem.Text = "Pages: ";
            // 
            // bindingDownloadNavigatorMoveFirstItem
            // 
            this.bindingDownloadNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingDownloadNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingDownloadNavigatorMoveFirstItem.Image")));
            this.bindingDownloadNavigatorMoveFirstItem.Name = "bindingDownloadNavigatorMoveFirstItem";
            this.bindingDownloadNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingDownloadNavigatorMoveFirstItem.Size = new System.Drawing.Size(28, 28);
            this.bindingDownloadNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingDownloadNavigatorMovePreviousItem
            // 
            this.bindingDownloadNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingDownloadNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingDownloadNavigatorMovePreviousItem.Image")));
            this.bindingDownloadNavigatorMovePreviousItem.Name = "bindingDownloadNavigatorMovePreviousItem";
            this.bindingDownloadNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingDownloadNavigatorMovePreviousItem.Size = new System.Drawing.Size(28, 28);
            this.bindingDownloadNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingDownloadNavigatorPositionItem
            // 
            this.bindingDownloadNavigatorPositionItem.AccessibleName = "Position";
            this.bindingDownloadNavigatorPositionItem.AutoSize = false;
            this.bindingDownloadNavigatorPositionItem.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.bindingDownloadNavigatorPositionItem.Name = "bindingDownloadNavigatorPositionItem";
            this.bindingDownloadNavigatorPositionItem.ReadOnly = true;
            this.bindingDownloadNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingDownloadNavigatorPositionItem.Text = "0";
            this.bindingDownloadNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingDownloadNavigatorMoveNextItem
            // 
            this.bindingDownloadNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingDownloadNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingDownloadNavigatorMoveNextItem.Image")));
            this.bindingDownloadNavigatorMoveNextItem.Name = "bindingDownloadNavigatorMoveNextItem";
            this.bindingDownloadNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingDownloadNavigatorMoveNextItem.Size = new System.Drawing.Size(28, 28);
            this.bindingDownloadNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingDownloadNavigatorMoveLastItem
            // 
            this.bindingDownloadNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingDownloadNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingDownloadNavigatorMoveLastItem.Image")));
            this.bindingDownloadNavigatorMoveLastItem.Name = "bindingDownloadNavigatorMoveLastItem";
            this.bindingDownloadNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingDownloadNavigatorMoveLastItem.Size = new System.Drawing.Size(28, 28);
            this.bindingDownloadNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingDownloadNavigatorDisplayedItem
            // 
            this.bindingDownloadNavigatorDisplayedItem.Name = "bindingDownloadNavigatorDisplayedItem";
            this.bindingDownloadNavigatorDisplayedItem.Size = new System.Drawing.Size(117, 28);
            this.bindingDownloadNavigatorDisplayedItem.Text = "Displayed Records";
            // 
            // panelDownloadListControl
            // 
            this.panelDownloadListControl.Controls.Add(this.panelDownloadListControlCenter);
            this.panelDownloadListControl.Controls.Add(this.panelDownloadListControlBottom);
            this.panelDownloadListControl.Controls.Add(this.panelDownloadListControlTop);
            this.panelDownloadListControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDownloadListControl.Location = new System.Drawing.Point(728, 54);
            this.panelDownloadListControl.Name = "panelDownloadListControl";
            this.panelDownloadListControl.Size = new System.Drawing.Size(190, 422);
            this.panelDownloadListControl.TabIndex = 3;
            // 
            // panelDownloadListControlCenter
            // 
            this.panelDownloadListControlCenter.Controls.Add(this.groupBoxDownloadColumnsFilter);
            this.panelDownloadListControlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDownloadListControlCenter.Location = new System.Drawing.Point(0, 97);
            this.panelDownloadListControlCenter.Name = "panelDownloadListControlCenter";
            this.panelDownloadListControlCenter.Size = new System.Drawing.Size(190, 94);
            this.panelDownloadListControlCenter.TabIndex = 1;
            // 
            // groupBoxDownloadColumnsFilter
            // 
            this.groupBoxDownloadColumnsFilter.Controls.Add(this.checkedListBoxDownloadColumnsFilter);
            this.groupBoxDownloadColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDownloadColumnsFilter.Location = new System.Drawing.Point(0, 0);
            this.groupBoxDownloadColumnsFilter.Name = "groupBoxDownloadColumnsFilter";
            this.groupBoxDownloadColumnsFilter.Padding = new System.Windows.Forms.Padding(6, 4, 3, 3);
            this.groupBoxDownloadColumnsFilter.Size = new System.Drawing.Size(190, 94);
            this.groupBoxDownloadColumnsFilter.TabIndex = 1;
            this.groupBoxDownloadColumnsFilter.TabStop = false;
            this.groupBoxDownloadColumnsFilter.Text = "  Columns Filter:  ";
            // 
            // checkedListBoxDownloadColumnsFilter
            // 
            this.checkedListBoxDownloadColumnsFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxDownloadColumnsFilter.CheckOnClick = true;
            this.checkedListBoxDownloadColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxDownloadColumnsFilter.FormattingEnabled = true;
            this.checkedListBoxDownloadColumnsFilter.Location = new System.Drawing.Point(6, 17);
            this.checkedListBoxDownloadColumnsFilter.Name = "checkedListBoxDownloadColumnsFilter";
            this.checkedListBoxDownloadColumnsFilter.ScrollAlwaysVisible = true;
            this.checkedListBoxDownloadColumnsFilter.Size = new System.Drawing.Size(181, 74);
            this.checkedListBoxDownloadColumnsFilter.TabIndex = 0;
            this.checkedListBoxDownloadColumnsFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxDownloadColumnsFilter_ItemCheck);
            // 
            // panelDownloadListControlBottom
            // 
            this.panelDownloadListControlBottom.Controls.Add(this.buttonDownloadExportAccess);
            this.panelDownloadListControlBottom.Controls.Add(this.panelDownloadExportExcel);
            this.panelDownloadListControlBottom.Controls.Add(this.buttonDownloadClear);
            this.panelDownloadListControlBottom.Controls.Add(this.buttonDownloadExportText);
            this.panelDownloadListControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelDownloadListControlBottom.Location = new System.Drawing.Point(0, 191);
            this.panelDownloadListControlBottom.Name = "panelDownloadListControlBottom";
            this.panelDownloadListControlBottom.Padding = new System.Windows.Forms.Padding(6, 6, 3, 6);
            this.panelDownloadListControlBottom.Size = new System.Drawing.Size(190, 231);
            this.panelDownloadListControlBottom.TabIndex = 2;
            // 
            // buttonDownloadExportAccess
            // 
            this.buttonDownloadExportAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadExportAccess.Image = global::CylaVan.Properties.Resources.accdb_icon_32;
            this.buttonDownloadExportAccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportAccess.Location = new System.Drawing.Point(6, 87);
            this.buttonDownloadExportAccess.Name = "buttonDownloadExportAccess";
            this.buttonDownloadExportAccess.Size = new System.Drawing.Size(182, 42);
            this.buttonDownloadExportAccess.TabIndex = 1;
            this.buttonDownloadExportAccess.Text = "Export To MS Access";
            this.buttonDownloadExportAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportAccess.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadExportAccess.UseVisualStyleBackColor = true;
            this.buttonDownloadExportAccess.Click += new System.EventHandler(this.buttonDownloadExportAccess_Click);
            // 
            // panelDownloadExportExcel
            // 
            this.panelDownloadExportExcel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDownloadExportExcel.Controls.Add(this.checkBoxDownloadExportExcelSeparateFiles);
            this.panelDownloadExportExcel.Controls.Add(this.buttonDownloadExportExcel);
            this.panelDownloadExportExcel.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDownloadExportExcel.Location = new System.Drawing.Point(6, 6);
            this.panelDownloadExportExcel.Margin = new System.Windows.Forms.Padding(2);
            this.panelDownloadExportExcel.Name = "panelDownloadExportExcel";
            this.panelDownloadExportExcel.Padding = new System.Windows.Forms.Padding(2);
            this.panelDownloadExportExcel.Size = new System.Drawing.Size(181, 76);
            this.panelDownloadExportExcel.TabIndex = 0;
            // 
            // checkBoxDownloadExportExcelSeparateFiles
            // 
            this.checkBoxDownloadExportExcelSeparateFiles.AutoSize = true;
            this.checkBoxDownloadExportExcelSeparateFiles.Location = new System.Drawing.Point(6, 53);
            this.checkBoxDownloadExportExcelSeparateFiles.Name = "checkBoxDownloadExportExcelSeparateFiles";
            this.checkBoxDownloadExportExcelSeparateFiles.Size = new System.Drawing.Size(168, 17);
            this.checkBoxDownloadExportExcelSeparateFiles.TabIndex = 2;
            this.checkBoxDownloadExportExcelSeparateFiles.Text = "New Worksheet For Each File";
            this.checkBoxDownloadExportExcelSeparateFiles.UseVisualStyleBackColor = true;
            // 
            // buttonDownloadExportExcel
            // 
            this.buttonDownloadExportExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadExportExcel.Image = global::CylaVan.Properties.Resources.xlsx_win_icon_32;
            this.buttonDownloadExportExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportExcel.Location = new System.Drawing.Point(5, 5);
            this.buttonDownloadExportExcel.Name = "buttonDownloadExportExcel";
            this.buttonDownloadExportExcel.Size = new System.Drawing.Size(169, 42);
            this.buttonDownloadExportExcel.TabIndex = 1;
            this.buttonDownloadExportExcel.Text = "Export To MS Excel";
            this.buttonDownloadExportExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadExportExcel.UseVisualStyleBackColor = true;
            this.buttonDownloadExportExcel.Click += new System.EventHandler(this.buttonDownloadExportExcel_Click);
            // 
            // buttonDownloadClear
            // 
            this.buttonDownloadClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadClear.Image = global::CylaVan.Properties.Resources.window_app_list_close_32;
            this.buttonDownloadClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadClear.Location = new System.Drawing.Point(6, 183);
            this.buttonDownloadClear.Name = "buttonDownloadClear";
            this.buttonDownloadClear.Size = new System.Drawing.Size(182, 42);
            this.buttonDownloadClear.TabIndex = 3;
            this.buttonDownloadClear.Text = "Erase All Tag IDs";
            this.buttonDownloadClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadClear.UseVisualStyleBackColor = true;
            this.buttonDownloadClear.Click += new System.EventHandler(this.buttonDownloadClear_Click);
            // 
            // buttonDownloadExportText
            // 
            this.buttonDownloadExportText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadExportText.Image = global::CylaVan.Properties.Resources.text_icon_32;
            this.buttonDownloadExportText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportText.Location = new System.Drawing.Point(6, 135);
            this.buttonDownloadExportText.Name = "buttonDownloadExportText";
            this.buttonDownloadExportText.Size = new System.Drawing.Size(182, 42);
            this.buttonDownloadExportText.TabIndex = 2;
            this.buttonDownloadExportText.Text = "Export To Text File";
            this.buttonDownloadExportText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadExportText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadExportText.UseVisualStyleBackColor = true;
            this.buttonDownloadExportText.Click += new System.EventHandler(this.buttonDownloadExportText_Click);
            // 
            // panelDownloadListControlTop
            // 
            this.panelDownloadListControlTop.Controls.Add(this.buttonDownloadRemoveTestTags);
            this.panelDownloadListControlTop.Controls.Add(this.buttonDownloadRemoveDuplicates);
            this.panelDownloadListControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDownloadListControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelDownloadListControlTop.Name = "panelDownloadListControlTop";
            this.panelDownloadListControlTop.Size = new System.Drawing.Size(190, 97);
            this.panelDownloadListControlTop.TabIndex = 0;
            // 
            // buttonDownloadRemoveTestTags
            // 
            this.buttonDownloadRemoveTestTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadRemoveTestTags.Image = global::CylaVan.Properties.Resources.window_app_list_error_32;
            this.buttonDownloadRemoveTestTags.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadRemoveTestTags.Location = new System.Drawing.Point(6, 49);
            this.buttonDownloadRemoveTestTags.Name = "buttonDownloadRemoveTestTags";
            this.buttonDownloadRemoveTestTags.Size = new System.Drawing.Size(182, 42);
            this.buttonDownloadRemoveTestTags.TabIndex = 1;
            this.buttonDownloadRemoveTestTags.Text = "Remove Test Tags";
            this.buttonDownloadRemoveTestTags.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadRemoveTestTags.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadRemoveTestTags.UseVisualStyleBackColor = true;
            this.buttonDownloadRemoveTestTags.Click += new System.EventHandler(this.buttonDownloadRemoveTestTags_Click);
            // 
            // buttonDownloadRemoveDuplicates
            // 
            this.buttonDownloadRemoveDuplicates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadRemoveDuplicates.Image = global::CylaVan.Properties.Resources.window_app_list_error_32;
            this.buttonDownloadRemoveDuplicates.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadRemoveDuplicates.Location = new System.Drawing.Point(6, 1);
            this.buttonDownloadRemoveDuplicates.Name = "buttonDownloadRemoveDuplicates";
            this.buttonDownloadRemoveDuplicates.Size = new System.Drawing.Size(182, 42);
            this.buttonDownloadRemoveDuplicates.TabIndex = 0;
            this.buttonDownloadRemoveDuplicates.Text = "Remove Duplicates";
            this.buttonDownloadRemoveDuplicates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDownloadRemoveDuplicates.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadRemoveDuplicates.UseVisualStyleBackColor = true;
            this.buttonDownloadRemoveDuplicates.Click += new System.EventHandler(this.buttonDownloadRemoveDuplicates_Click);
            // 
            // panelDownloadControl
            // 
            this.panelDownloadControl.Controls.Add(this.panelDownloadErase);
            this.panelDownloadControl.Controls.Add(this.panelDownloadStop);
            this.panelDownloadControl.Controls.Add(this.panelDownloadDownload);
            this.panelDownloadControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDownloadControl.Location = new System.Drawing.Point(0, 0);
            this.panelDownloadControl.Name = "panelDownloadControl";
            this.panelDownloadControl.Padding = new System.Windows.Forms.Padding(2);
            this.panelDownloadControl.Size = new System.Drawing.Size(918, 54);
            this.panelDownloadControl.TabIndex = 0;
            // 
            // panelDownloadErase
            // 
            this.panelDownloadErase.Controls.Add(this.buttonDownloadErase);
            this.panelDownloadErase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDownloadErase.Location = new System.Drawing.Point(382, 2);
            this.panelDownloadErase.Name = "panelDownloadErase";
            this.panelDownloadErase.Padding = new System.Windows.Forms.Padding(4);
            this.panelDownloadErase.Size = new System.Drawing.Size(534, 50);
            this.panelDownloadErase.TabIndex = 3;
            // 
            // buttonDownloadErase
            // 
            this.buttonDownloadErase.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonDownloadErase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadErase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.buttonDownloadErase.Image = global::CylaVan.Properties.Resources.warning_32;
            this.buttonDownloadErase.Location = new System.Drawing.Point(310, 4);
            this.buttonDownloadErase.MaximumSize = new System.Drawing.Size(220, 0);
            this.buttonDownloadErase.Name = "buttonDownloadErase";
            this.buttonDownloadErase.Size = new System.Drawing.Size(220, 42);
            this.buttonDownloadErase.TabIndex = 4;
            this.buttonDownloadErase.Text = "  Erase Device Memory";
            this.buttonDownloadErase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDownloadErase.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadErase.UseVisualStyleBackColor = true;
            this.buttonDownloadErase.Click += new System.EventHandler(this.buttonDownloadErase_Click);
            // 
            // panelDownloadStop
            // 
            this.panelDownloadStop.Controls.Add(this.buttonDownloadStop);
            this.panelDownloadStop.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDownloadStop.Location = new System.Drawing.Point(182, 2);
            this.panelDownloadStop.Name = "panelDownloadStop";
            this.panelDownloadStop.Padding = new System.Windows.Forms.Padding(4);
            this.panelDownloadStop.Size = new System.Drawing.Size(200, 50);
            this.panelDownloadStop.TabIndex = 1;
            // 
            // buttonDownloadStop
            // 
            this.buttonDownloadStop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonDownloadStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDownloadStop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonDownloadStop.Image = global::CylaVan.Properties.Resources.close_32;
            this.buttonDownloadStop.Location = new System.Drawing.Point(4, 4);
            this.buttonDownloadStop.Name = "buttonDownloadStop";
            this.buttonDownloadStop.Size = new System.Drawing.Size(192, 42);
            this.buttonDownloadStop.TabIndex = 2;
            this.buttonDownloadStop.Text = "  Stop Downloading";
            this.buttonDownloadStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDownloadStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonDownloadStop.UseVisualStyleBackColor = true;
            this.buttonDownloadStop.Click += new System.EventHandler(this.buttonDownloadStop_Click);
            // 
            // panelDownloadDownload
            // 
            this.panelDownloadDownload.Controls.Add(this.buttonsDownloadDownload);
            this.panelDownloadDownload.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDownloadDownload.Location = new System.Drawing.Point(2, 2);
            this.panelDownloadDownload.Name = "panelDownloadDownload";
            this.panelDownloadDownload.Padding = new System.Windows.Forms.Padding(4);
            this.panelDownloadDownload.Size = new System.Drawing.Size(180, 50);
            this.panelDownloadDownload.TabIndex = 0;
            // 
            // buttonsDownloadDownload
            // 
            this.buttonsDownloadDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsDownloadDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonsDownloadDownload.Image = global::CylaVan.Properties.Resources.arrow_down_32;
            this.buttonsDownloadDownload.Location = new System.Drawing.Point(4, 4);
            this.buttonsDownloadDownload.Name = "buttonsDownloadDownload";
            this.buttonsDownloadDownload.Size = new System.Drawing.Size(172, 42);
            this.buttonsDownloadDownload.TabIndex = 1;
            this.buttonsDownloadDownload.Text = "  Download Tags";
            this.buttonsDownloadDownload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonsDownloadDownload.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonsDownloadDownload.UseVisualStyleBackColor = true;
            this.buttonsDownloadDownload.Click += new System.EventHandler(this.buttonsDownloadDownload_Click);
            // 
            // tabPageDevice
            // 
            this.tabPageDevice.Controls.Add(this.panelDeviceTerminal);
            this.tabPageDevice.Controls.Add(this.panelDeviceControl);
            this.tabPageDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tabPageDevice.ForeColor = System.Drawing.Color.Maroon;
            this.tabPageDevice.Location = new System.Drawing.Point(4, 28);
            this.tabPageDevice.Name = "tabPageDevice";
            this.tabPageDevice.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDevice.Size = new System.Drawing.Size(924, 482);
            this.tabPageDevice.TabIndex = 3;
            this.tabPageDevice.Text = "  Device Manager  ";
            this.tabPageDevice.UseVisualStyleBackColor = true;
            // 
            // panelDeviceTerminal
            // 
            this.panelDeviceTerminal.Controls.Add(this.groupBoxDeviceTerminal);
            this.panelDeviceTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceTerminal.Location = new System.Drawing.Point(353, 3);
            this.panelDeviceTerminal.Name = "panelDeviceTerminal";
            this.panelDeviceTerminal.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceTerminal.Size = new System.Drawing.Size(568, 476);
            this.panelDeviceTerminal.TabIndex = 1;
            // 
            // groupBoxDeviceTerminal
            // 
            this.groupBoxDeviceTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDeviceTerminal.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDeviceTerminal.Name = "groupBoxDeviceTerminal";
            this.groupBoxDeviceTerminal.Size = new System.Drawing.Size(564, 472);
            this.groupBoxDeviceTerminal.TabIndex = 0;
            this.groupBoxDeviceTerminal.TabStop = false;
            this.groupBoxDeviceTerminal.Text = "  Terminal:  ";
            // 
            // panelDeviceControl
            // 
            this.panelDeviceControl.Controls.Add(this.groupBoxDeviceControl);
            this.panelDeviceControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDeviceControl.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControl.Name = "panelDeviceControl";
            this.panelDeviceControl.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControl.Size = new System.Drawing.Size(350, 476);
            this.panelDeviceControl.TabIndex = 0;
            // 
            // groupBoxDeviceControl
            // 
            this.groupBoxDeviceControl.Controls.Add(this.tabControlDeviceControl);
            this.groupBoxDeviceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxDeviceControl.Location = new System.Drawing.Point(2, 2);
            this.groupBoxDeviceControl.Name = "groupBoxDeviceControl";
            this.groupBoxDeviceControl.Size = new System.Drawing.Size(346, 472);
            this.groupBoxDeviceControl.TabIndex = 0;
            this.groupBoxDeviceControl.TabStop = false;
            this.groupBoxDeviceControl.Text = "  Controls:  ";
            // 
            // tabControlDeviceControl
            // 
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlHPRPlus);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlHPRLite);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlGPRPlus);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlRS601);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlIS1001);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlIS1001MC);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlPocket);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlBLEASR650);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlBLERM310);
            this.tabControlDeviceControl.Controls.Add(this.panelDeviceControlBLEIS1001);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlML401);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlAXIZ);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlFS2020);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlFS2001);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlMUX);
            this.tabControlDeviceControl.Controls.Add(this.tabPageDeviceControlGeneric);
            this.tabControlDeviceControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControl.Location = new System.Drawing.Point(3, 16);
            this.tabControlDeviceControl.Name = "tabControlDeviceControl";
            this.tabControlDeviceControl.SelectedIndex = 0;
            this.tabControlDeviceControl.Size = new System.Drawing.Size(340, 453);
            this.tabControlDeviceControl.TabIndex = 0;
            // 
            // tabPageDeviceControlHPRPlus
            // 
            this.tabPageDeviceControlHPRPlus.Controls.Add(this.tabControlDeviceControlHPRPlus);
            this.tabPageDeviceControlHPRPlus.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlus.Name = "tabPageDeviceControlHPRPlus";
            this.tabPageDeviceControlHPRPlus.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlus.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlHPRPlus.TabIndex = 5;
            this.tabPageDeviceControlHPRPlus.Text = "HPR";
            this.tabPageDeviceControlHPRPlus.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlHPRPlus
            // 
            this.tabControlDeviceControlHPRPlus.Controls.Add(this.tabPageDeviceControlHPRPlusReader);
            this.tabControlDeviceControlHPRPlus.Controls.Add(this.tabPageDeviceControlHPRPlusAntenna);
            this.tabControlDeviceControlHPRPlus.Controls.Add(this.tabPageDeviceControlHPRPlusComm);
            this.tabControlDeviceControlHPRPlus.Controls.Add(this.tabPageDeviceControlHPRPlusMemory);
            this.tabControlDeviceControlHPRPlus.Controls.Add(this.tabPageDeviceControlHPRPlusReports);
            this.tabControlDeviceControlHPRPlus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlHPRPlus.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlHPRPlus.Name = "tabControlDeviceControlHPRPlus";
            this.tabControlDeviceControlHPRPlus.SelectedIndex = 0;
            this.tabControlDeviceControlHPRPlus.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlHPRPlus.TabIndex = 2;
            // 
            // tabPageDeviceControlHPRPlusReader
            // 
            this.tabPageDeviceControlHPRPlusReader.Controls.Add(this.panelDeviceControlHPRPlusReader);
            this.tabPageDeviceControlHPRPlusReader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlusReader.Name = "tabPageDeviceControlHPRPlusReader";
            this.tabPageDeviceControlHPRPlusReader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlusReader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRPlusReader.TabIndex = 0;
            this.tabPageDeviceControlHPRPlusReader.Text = "Reader Settings";
            this.tabPageDeviceControlHPRPlusReader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRPlusReader
            // 
            this.panelDeviceControlHPRPlusReader.AutoScroll = true;
            this.panelDeviceControlHPRPlusReader.AutoSize = true;
            this.panelDeviceControlHPRPlusReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRPlusReader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRPlusReader.Name = "panelDeviceControlHPRPlusReader";
            this.panelDeviceControlHPRPlusReader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRPlusReader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRPlusReader.TabIndex = 1;
            // 
            // tabPageDeviceControlHPRPlusAntenna
            // 
            this.tabPageDeviceControlHPRPlusAntenna.Controls.Add(this.panelDeviceControlHPRPlusAntenna);
            this.tabPageDeviceControlHPRPlusAntenna.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlusAntenna.Name = "tabPageDeviceControlHPRPlusAntenna";
            this.tabPageDeviceControlHPRPlusAntenna.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlusAntenna.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRPlusAntenna.TabIndex = 1;
            this.tabPageDeviceControlHPRPlusAntenna.Text = "Antenna/Detection Settings";
            this.tabPageDeviceControlHPRPlusAntenna.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRPlusAntenna
            // 
            this.panelDeviceControlHPRPlusAntenna.AutoScroll = true;
            this.panelDeviceControlHPRPlusAntenna.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRPlusAntenna.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRPlusAntenna.Name = "panelDeviceControlHPRPlusAntenna";
            this.panelDeviceControlHPRPlusAntenna.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRPlusAntenna.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRPlusAntenna.TabIndex = 14;
            this.panelDeviceControlHPRPlusAntenna.Tag = "";
            // 
            // tabPageDeviceControlHPRPlusComm
            // 
            this.tabPageDeviceControlHPRPlusComm.Controls.Add(this.panelDeviceControlHPRPlusComm);
            this.tabPageDeviceControlHPRPlusComm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlusComm.Name = "tabPageDeviceControlHPRPlusComm";
            this.tabPageDeviceControlHPRPlusComm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlusComm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRPlusComm.TabIndex = 4;
            this.tabPageDeviceControlHPRPlusComm.Text = "Communication Settings";
            this.tabPageDeviceControlHPRPlusComm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRPlusComm
            // 
            this.panelDeviceControlHPRPlusComm.AutoScroll = true;
            this.panelDeviceControlHPRPlusComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRPlusComm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRPlusComm.Name = "panelDeviceControlHPRPlusComm";
            this.panelDeviceControlHPRPlusComm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRPlusComm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRPlusComm.TabIndex = 16;
            this.panelDeviceControlHPRPlusComm.Tag = "";
            // 
            // tabPageDeviceControlHPRPlusMemory
            // 
            this.tabPageDeviceControlHPRPlusMemory.Controls.Add(this.panelDeviceControlHPRPlusMemory);
            this.tabPageDeviceControlHPRPlusMemory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlusMemory.Name = "tabPageDeviceControlHPRPlusMemory";
            this.tabPageDeviceControlHPRPlusMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlusMemory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRPlusMemory.TabIndex = 5;
            this.tabPageDeviceControlHPRPlusMemory.Text = "Memory Settings";
            this.tabPageDeviceControlHPRPlusMemory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRPlusMemory
            // 
            this.panelDeviceControlHPRPlusMemory.AutoScroll = true;
            this.panelDeviceControlHPRPlusMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRPlusMemory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRPlusMemory.Name = "panelDeviceControlHPRPlusMemory";
            this.panelDeviceControlHPRPlusMemory.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRPlusMemory.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRPlusMemory.TabIndex = 16;
            this.panelDeviceControlHPRPlusMemory.Tag = "";
            // 
            // tabPageDeviceControlHPRPlusReports
            // 
            this.tabPageDeviceControlHPRPlusReports.Controls.Add(this.panelDeviceControlHPRPlusReports);
            this.tabPageDeviceControlHPRPlusReports.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRPlusReports.Name = "tabPageDeviceControlHPRPlusReports";
            this.tabPageDeviceControlHPRPlusReports.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRPlusReports.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRPlusReports.TabIndex = 3;
            this.tabPageDeviceControlHPRPlusReports.Text = "Reports";
            this.tabPageDeviceControlHPRPlusReports.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRPlusReports
            // 
            this.panelDeviceControlHPRPlusReports.AutoScroll = true;
            this.panelDeviceControlHPRPlusReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRPlusReports.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRPlusReports.Name = "panelDeviceControlHPRPlusReports";
            this.panelDeviceControlHPRPlusReports.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRPlusReports.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRPlusReports.TabIndex = 16;
            this.panelDeviceControlHPRPlusReports.Tag = "";
            // 
            // tabPageDeviceControlHPRLite
            // 
            this.tabPageDeviceControlHPRLite.Controls.Add(this.tabControlDeviceControlHPRLite);
            this.tabPageDeviceControlHPRLite.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRLite.Name = "tabPageDeviceControlHPRLite";
            this.tabPageDeviceControlHPRLite.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRLite.Size = new System.Drawing.Size(332, 427);
            this.tabPageDeviceControlHPRLite.TabIndex = 13;
            this.tabPageDeviceControlHPRLite.Text = "HPR Lite";
            this.tabPageDeviceControlHPRLite.UseVisualStyleBackColor = true;
            // 
            // tabControlDeviceControlHPRLite
            // 
            this.tabControlDeviceControlHPRLite.Controls.Add(this.tabPageDeviceControlHPRLiteReader);
            this.tabControlDeviceControlHPRLite.Controls.Add(this.tabPageDeviceControlHPRLiteComm);
            this.tabControlDeviceControlHPRLite.Controls.Add(this.tabPageDeviceControlHPRLiteMemory);
            this.tabControlDeviceControlHPRLite.Controls.Add(this.tabPageDeviceControlHPRLiteReports);
            this.tabControlDeviceControlHPRLite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlDeviceControlHPRLite.Location = new System.Drawing.Point(3, 3);
            this.tabControlDeviceControlHPRLite.Name = "tabControlDeviceControlHPRLite";
            this.tabControlDeviceControlHPRLite.SelectedIndex = 0;
            this.tabControlDeviceControlHPRLite.Size = new System.Drawing.Size(326, 421);
            this.tabControlDeviceControlHPRLite.TabIndex = 3;
            // 
            // tabPageDeviceControlHPRLiteReader
            // 
            this.tabPageDeviceControlHPRLiteReader.Controls.Add(this.panelDeviceControlHPRLiteReader);
            this.tabPageDeviceControlHPRLiteReader.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRLiteReader.Name = "tabPageDeviceControlHPRLiteReader";
            this.tabPageDeviceControlHPRLiteReader.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRLiteReader.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRLiteReader.TabIndex = 0;
            this.tabPageDeviceControlHPRLiteReader.Text = "Reader Settings";
            this.tabPageDeviceControlHPRLiteReader.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRLiteReader
            // 
            this.panelDeviceControlHPRLiteReader.AutoScroll = true;
            this.panelDeviceControlHPRLiteReader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRLiteReader.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRLiteReader.Name = "panelDeviceControlHPRLiteReader";
            this.panelDeviceControlHPRLiteReader.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRLiteReader.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRLiteReader.TabIndex = 1;
            // 
            // tabPageDeviceControlHPRLiteComm
            // 
            this.tabPageDeviceControlHPRLiteComm.Controls.Add(this.panelDeviceControlHPRLiteComm);
            this.tabPageDeviceControlHPRLiteComm.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRLiteComm.Name = "tabPageDeviceControlHPRLiteComm";
            this.tabPageDeviceControlHPRLiteComm.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRLiteComm.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRLiteComm.TabIndex = 4;
            this.tabPageDeviceControlHPRLiteComm.Text = "Communication Settings";
            this.tabPageDeviceControlHPRLiteComm.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRLiteComm
            // 
            this.panelDeviceControlHPRLiteComm.AutoScroll = true;
            this.panelDeviceControlHPRLiteComm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRLiteComm.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRLiteComm.Name = "panelDeviceControlHPRLiteComm";
            this.panelDeviceControlHPRLiteComm.Padding = new System.Windows.Forms.Padding(2);
            this.panelDeviceControlHPRLiteComm.Size = new System.Drawing.Size(312, 389);
            this.panelDeviceControlHPRLiteComm.TabIndex = 16;
            this.panelDeviceControlHPRLiteComm.Tag = "";
            // 
            // tabPageDeviceControlHPRLiteMemory
            // 
            this.tabPageDeviceControlHPRLiteMemory.Controls.Add(this.panelDeviceControlHPRLiteMemory);
            this.tabPageDeviceControlHPRLiteMemory.Location = new System.Drawing.Point(4, 22);
            this.tabPageDeviceControlHPRLiteMemory.Name = "tabPageDeviceControlHPRLiteMemory";
            this.tabPageDeviceControlHPRLiteMemory.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDeviceControlHPRLiteMemory.Size = new System.Drawing.Size(318, 395);
            this.tabPageDeviceControlHPRLiteMemory.TabIndex = 5;
            this.tabPageDeviceControlHPRLiteMemory.Text = "Memory Settings";
            this.tabPageDeviceControlHPRLiteMemory.UseVisualStyleBackColor = true;
            // 
            // panelDeviceControlHPRLiteMemory
            // 
            this.panelDeviceControlHPRLiteMemory.AutoScroll = true;
            this.panelDeviceControlHPRLiteMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDeviceControlHPRLiteMemory.Location = new System.Drawing.Point(3, 3);
            this.panelDeviceControlHPRLiteMemory.Name = "panelDeviceControlHPRLiteMemory";
        }

        #endregion
    }
}

#pragma warning restore 1591
