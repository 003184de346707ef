namespace CylaVan
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            panelMain = new System.Windows.Forms.Panel();
            tabControl = new System.Windows.Forms.TabControl();
            tabPageScanIn = new System.Windows.Forms.TabPage();
            panelScanIn = new System.Windows.Forms.Panel();
            panelScanInList = new System.Windows.Forms.Panel();
            dataGridViewScanIn = new System.Windows.Forms.DataGridView();
            indexTagDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            scanDateTimeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tagIDDataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            isDuplicateDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            siteIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            speciesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            weightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            notesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            gPSLongitudeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            gPSLatitudeDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn01DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn02DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn03DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn04DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn05DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn06DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn07DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn08DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn09DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            custColumn10DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            antennaIDDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            temperatureDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            signalLevelDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            readerIDDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            contextMenuStripScanIn = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItemScanInSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemScanInSort = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortNone = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortID = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortScanTime = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortLookupPresent = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortIsDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortSiteID = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInSortSpecies = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemScanInEditSelected = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemScanInOpenMap = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemScanInExportSelectedExcel = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInExportSelectedAccess = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemScanInExportSelectedText = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemScanInDeleteSelected = new System.Windows.Forms.ToolStripMenuItem();
            dataTableScanInBindingSource = new System.Windows.Forms.BindingSource(components);
            dataSetTags = new DataSetTags();
            statusStripScanIn = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelScanInTip = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelScanInSpring = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelScanInListStatus = new System.Windows.Forms.ToolStripStatusLabel();
            panelScanInNavigator = new System.Windows.Forms.Panel();
            bindingNavigatorScanIn = new System.Windows.Forms.BindingNavigator(components);
            bindingSourceScanInNavigator = new System.Windows.Forms.BindingSource(components);
            bindingScanInNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            bindingScanInNavigatorPagesItem = new System.Windows.Forms.ToolStripLabel();
            bindingScanInNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            bindingScanInNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            bindingScanInNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            bindingScanInNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            bindingScanInNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            bindingScanInNavigatorDisplayedItem = new System.Windows.Forms.ToolStripLabel();
            panelScanInListControl = new System.Windows.Forms.Panel();
            panelScanInListControlCenter = new System.Windows.Forms.Panel();
            groupBoxScanInColumnsFilter = new System.Windows.Forms.GroupBox();
            checkedListBoxScanInColumnsFilter = new System.Windows.Forms.CheckedListBox();
            buttonScanInColumnsFilterCustomColumns = new System.Windows.Forms.Button();
            panelScanInListControlButtom = new System.Windows.Forms.Panel();
            buttonScanInExportAccess = new System.Windows.Forms.Button();
            buttonScanInClearList = new System.Windows.Forms.Button();
            buttonScanInExportText = new System.Windows.Forms.Button();
            buttonScanInExportExcel = new System.Windows.Forms.Button();
            panelScanInListControlTop = new System.Windows.Forms.Panel();
            buttonScanInManualEnter = new System.Windows.Forms.Button();
            buttonScanInRemoveDuplicates = new System.Windows.Forms.Button();
            panelScanInControl = new System.Windows.Forms.Panel();
            panelScanInWritingToExcel = new System.Windows.Forms.Panel();
            buttonConfigureWritingToExcel = new System.Windows.Forms.Button();
            panelScanInSettings = new System.Windows.Forms.Panel();
            buttonScanInSettings = new System.Windows.Forms.Button();
            panelScanInSpecies = new System.Windows.Forms.Panel();
            comboBoxScanInSpecies = new System.Windows.Forms.ComboBox();
            labelScanInSpecies = new System.Windows.Forms.Label();
            labelScanInSiteId = new System.Windows.Forms.Label();
            comboBoxScanInSiteID = new System.Windows.Forms.ComboBox();
            tabPageLookup = new System.Windows.Forms.TabPage();
            panelLookup = new System.Windows.Forms.Panel();
            panelLookupList = new System.Windows.Forms.Panel();
            dataGridViewLookup = new System.Windows.Forms.DataGridView();
            indexTagDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tagIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            contextMenuStripLookup = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItemLookupSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemLookupSort = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLookupSortID = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLookupSortNote = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemLookupEditSelected = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemLookupExportSelectedExcel = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLookupExportSelectedAccess = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLookupExportSelectedText = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemLookupDeleteSelected = new System.Windows.Forms.ToolStripMenuItem();
            dataTableLookupBindingSource = new System.Windows.Forms.BindingSource(components);
            statusStripLookup = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelLookupTip = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelLookupSpring = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelLookupListStatus = new System.Windows.Forms.ToolStripStatusLabel();
            panelLookupNavigator = new System.Windows.Forms.Panel();
            bindingNavigatorLookup = new System.Windows.Forms.BindingNavigator(components);
            bindingSourceLookupNavigator = new System.Windows.Forms.BindingSource(components);
            bindingLookupNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            bindingLookupNavigatorPagesItem = new System.Windows.Forms.ToolStripLabel();
            bindingLookupNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            bindingLookupNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            bindingLookupNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            bindingLookupNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            bindingLookupNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            bindingLookupNavigatorDisplayedItem = new System.Windows.Forms.ToolStripLabel();
            panelLookupListControl = new System.Windows.Forms.Panel();
            panelLookupListControlCenter = new System.Windows.Forms.Panel();
            panelLookupListControlBottom = new System.Windows.Forms.Panel();
            buttonLookupExportAccess = new System.Windows.Forms.Button();
            buttonLookupExportExcel = new System.Windows.Forms.Button();
            buttonLookupExportXML = new System.Windows.Forms.Button();
            buttonLookupClearList = new System.Windows.Forms.Button();
            panelLookupListControlTop = new System.Windows.Forms.Panel();
            buttonLookupReadXML = new System.Windows.Forms.Button();
            buttonLookupImportText = new System.Windows.Forms.Button();
            buttonLookupImportEcxel = new System.Windows.Forms.Button();
            buttonLookupManualEnter = new System.Windows.Forms.Button();
            panelLookupControl = new System.Windows.Forms.Panel();
            tabPageDownload = new System.Windows.Forms.TabPage();
            panelDownload = new System.Windows.Forms.Panel();
            panelDownloadList = new System.Windows.Forms.Panel();
            dataGridViewDownload = new System.Windows.Forms.DataGridView();
            indexTagDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            scanDateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            downloadDateTimeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            tagIDDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            isDuplicateDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            gPSLongitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            gPSLatitudeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            fileNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            antennaIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            temperatureDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            signalLevelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            readerIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            contextMenuStripDownload = new System.Windows.Forms.ContextMenuStrip(components);
            toolStripMenuItemDownloadSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemDownloadSort = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortNone = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortID = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortScanTime = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortDownloadTime = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortLookupPresent = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortIsDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadSortFileName = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemDownloadOpenMap = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemDownloadExportSelectedExcel = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadExportSelectedAccess = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemDownloadExportSelectedText = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemDownloadDeleteSelected = new System.Windows.Forms.ToolStripMenuItem();
            dataTableDownloadBindingSource = new System.Windows.Forms.BindingSource(components);
            statusStripDownload = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelDownloadTip = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelDownloadSpring = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelDownloadListStatus = new System.Windows.Forms.ToolStripStatusLabel();
            panelDownloadNavigator = new System.Windows.Forms.Panel();
            bindingNavigatorDownloadDisplayed = new System.Windows.Forms.BindingNavigator(components);
            bindingSourceDownloadNavigator = new System.Windows.Forms.BindingSource(components);
            bindingDownloadNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            bindingDownloadNavigatorPagesItem = new System.Windows.Forms.ToolStripLabel();
            bindingDownloadNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            bindingDownloadNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            bindingDownloadNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            bindingDownloadNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            bindingDownloadNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            bindingDownloadNavigatorDisplayedItem = new System.Windows.Forms.ToolStripLabel();
            panelDownloadListControl = new System.Windows.Forms.Panel();
            panelDownloadListControlCenter = new System.Windows.Forms.Panel();
            groupBoxDownloadColumnsFilter = new System.Windows.Forms.GroupBox();
            checkedListBoxDownloadColumnsFilter = new System.Windows.Forms.CheckedListBox();
            panelDownloadListControlBottom = new System.Windows.Forms.Panel();
            buttonDownloadExportAccess = new System.Windows.Forms.Button();
            panelDownloadExportExcel = new System.Windows.Forms.Panel();
            checkBoxDownloadExportExcelSeparateFiles = new System.Windows.Forms.CheckBox();
            buttonDownloadExportExcel = new System.Windows.Forms.Button();
            buttonDownloadClear = new System.Windows.Forms.Button();
            buttonDownloadExportText = new System.Windows.Forms.Button();
            panelDownloadListControlTop = new System.Windows.Forms.Panel();
            buttonDownloadRemoveTestTags = new System.Windows.Forms.Button();
            buttonDownloadRemoveDuplicates = new System.Windows.Forms.Button();
            panelDownloadControl = new System.Windows.Forms.Panel();
            panelDownloadErase = new System.Windows.Forms.Panel();
            buttonDownloadErase = new System.Windows.Forms.Button();
            panelDownloadStop = new System.Windows.Forms.Panel();
            buttonDownloadStop = new System.Windows.Forms.Button();
            panelDownloadDownload = new System.Windows.Forms.Panel();
            buttonsDownloadDownload = new System.Windows.Forms.Button();
            tabPageDevice = new System.Windows.Forms.TabPage();
            panelDeviceTerminal = new System.Windows.Forms.Panel();
            groupBoxDeviceTerminal = new System.Windows.Forms.GroupBox();
            panelDeviceControl = new System.Windows.Forms.Panel();
            groupBoxDeviceControl = new System.Windows.Forms.GroupBox();
            tabControlDeviceControl = new System.Windows.Forms.TabControl();
            tabPageDeviceControlHPRPlus = new System.Windows.Forms.TabPage();
            tabControlDeviceControlHPRPlus = new System.Windows.Forms.TabControl();
            tabPageDeviceControlHPRPlusReader = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRPlusReader = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRPlusAntenna = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRPlusAntenna = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRPlusComm = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRPlusComm = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRPlusMemory = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRPlusMemory = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRPlusReports = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRPlusReports = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRLite = new System.Windows.Forms.TabPage();
            tabControlDeviceControlHPRLite = new System.Windows.Forms.TabControl();
            tabPageDeviceControlHPRLiteReader = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRLiteReader = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRLiteComm = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRLiteComm = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRLiteMemory = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRLiteMemory = new System.Windows.Forms.Panel();
            tabPageDeviceControlHPRLiteReports = new System.Windows.Forms.TabPage();
            panelDeviceControlHPRLiteReports = new System.Windows.Forms.Panel();
            tabPageDeviceControlGPRPlus = new System.Windows.Forms.TabPage();
            tabControlDeviceControlGPRPlus = new System.Windows.Forms.TabControl();
            tabPageDeviceControlGPRPlusReader = new System.Windows.Forms.TabPage();
            panelDeviceControlGPRPlusReader = new System.Windows.Forms.Panel();
            tabPageDeviceControlGPRPlusComm = new System.Windows.Forms.TabPage();
            panelDeviceControlGPRPlusComm = new System.Windows.Forms.Panel();
            tabPageDeviceControlGPRPlusMemory = new System.Windows.Forms.TabPage();
            panelDeviceControlGPRPlusMemory = new System.Windows.Forms.Panel();
            tabPageDeviceControlGPRPlusReports = new System.Windows.Forms.TabPage();
            panelDeviceControlGPRPlusReports = new System.Windows.Forms.Panel();
            tabPageDeviceControlRS601 = new System.Windows.Forms.TabPage();
            tabControlDeviceControlRS601 = new System.Windows.Forms.TabControl();
            tabPageDeviceControlRS601Reader = new System.Windows.Forms.TabPage();
            panelDeviceControlRS601Reader = new System.Windows.Forms.Panel();
            tabPageDeviceControlRS601Display = new System.Windows.Forms.TabPage();
            panelDeviceControlRS601Display = new System.Windows.Forms.Panel();
            tabPageDeviceControlRS601Comm = new System.Windows.Forms.TabPage();
            panelDeviceControlRS601Comm = new System.Windows.Forms.Panel();
            tabPageDeviceControlRS601Memory = new System.Windows.Forms.TabPage();
            panelDeviceControlRS601Memory = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001 = new System.Windows.Forms.TabPage();
            tabControlDeviceControlIS1001 = new System.Windows.Forms.TabControl();
            tabPageDeviceControlIS1001Reader = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001Reader = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001Antenna = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001Antenna = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001Comm = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001Comm = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001Memory = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001Memory = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001Reports = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001Reports = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MC = new System.Windows.Forms.TabPage();
            tabControlDeviceControlIS1001MC = new System.Windows.Forms.TabControl();
            tabPageDeviceControlIS1001MCMC = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCMC = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MCAllNodes = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCAllNodes = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MCNodes = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCNodes = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesParamsParent = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesParamsChild = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesConnectedParent = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesConnectedChild = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesNavigatorParent = new System.Windows.Forms.Panel();
            panelDeviceControlIS1001MCNodesNavigatorChild = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MCComm = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCComm = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MCMemory = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCMemory = new System.Windows.Forms.Panel();
            tabPageDeviceControlIS1001MCReports = new System.Windows.Forms.TabPage();
            panelDeviceControlIS1001MCReports = new System.Windows.Forms.Panel();
            tabPageDeviceControlPocket = new System.Windows.Forms.TabPage();
            tabControlDeviceControlPocket = new System.Windows.Forms.TabControl();
            tabPageDeviceControlPocketReader = new System.Windows.Forms.TabPage();
            panelDeviceControlPocketReader = new System.Windows.Forms.Panel();
            tabPageDeviceControlPocketMemory = new System.Windows.Forms.TabPage();
            panelDeviceControlPocketMemory = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650 = new System.Windows.Forms.TabPage();
            tabControlDeviceControlBLEASR650 = new System.Windows.Forms.TabControl();
            tabPageDeviceControlBLEASR650BLELogger = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650BLELogger = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650ASR650Reader = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650ASR650Reader = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650ASR650Antennas = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650ASR650Antennas = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650ASR650Diags1 = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650ASR650Diags1 = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650ASR650Diags2 = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650ASR650Diags2 = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEASR650ASR650Reports2 = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEASR650ASR650Reports2 = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLERM310 = new System.Windows.Forms.TabPage();
            tabControlDeviceControlBLERM310 = new System.Windows.Forms.TabControl();
            tabPageDeviceControlBLERM310BLELogger = new System.Windows.Forms.TabPage();
            panelDeviceControlBLERM310BLELogger = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLERM310RM310Reader = new System.Windows.Forms.TabPage();
            panelDeviceControlBLERM310RM310Reader = new System.Windows.Forms.Panel();
            panelDeviceControlBLEIS1001 = new System.Windows.Forms.TabPage();
            tabControlDeviceControlBLEIS1001 = new System.Windows.Forms.TabControl();
            tabPageDeviceControlBLEIS1001BLELogger = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001BLELogger = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEIS1001IS1001Reader = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001IS1001Reader = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEIS1001IS1001Antenna = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001IS1001Antenna = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEIS1001IS1001Communication = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001IS1001Comm = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEIS1001IS1001Memory = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001IS1001Memory = new System.Windows.Forms.Panel();
            tabPageDeviceControlBLEIS1001IS1001Reports = new System.Windows.Forms.TabPage();
            panelDeviceControlBLEIS1001IS1001Reports = new System.Windows.Forms.Panel();
            tabPageDeviceControlML401 = new System.Windows.Forms.TabPage();
            panelDeviceControlML401 = new System.Windows.Forms.Panel();
            tabPageDeviceControlAXIZ = new System.Windows.Forms.TabPage();
            panelDeviceControlAXIZ = new System.Windows.Forms.Panel();
            tabPageDeviceControlFS2020 = new System.Windows.Forms.TabPage();
            panelDeviceControlFS2020 = new System.Windows.Forms.Panel();
            tabPageDeviceControlFS2001 = new System.Windows.Forms.TabPage();
            panelDeviceControlFS2001 = new System.Windows.Forms.Panel();
            tabPageDeviceControlMUX = new System.Windows.Forms.TabPage();
            panelDeviceControlMUX = new System.Windows.Forms.Panel();
            tabPageDeviceControlGeneric = new System.Windows.Forms.TabPage();
            panelDeviceControlGeneric = new System.Windows.Forms.Panel();
            statusStrip = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabelStatus = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelComBuffer = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelActivity = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelRedDot = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelActivityStatus = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabelSpring = new System.Windows.Forms.ToolStripStatusLabel();
            panelCommunication = new System.Windows.Forms.Panel();
            panelLogo = new System.Windows.Forms.Panel();
            pictureBoxLogo = new System.Windows.Forms.PictureBox();
            groupBoxCommunication = new System.Windows.Forms.GroupBox();
            buttonBluetooth = new System.Windows.Forms.Button();
            comboBoxReader = new System.Windows.Forms.ComboBox();
            labelReader = new System.Windows.Forms.Label();
            labelSerial = new System.Windows.Forms.Label();
            comboBoxComSpeed = new System.Windows.Forms.ComboBox();
            buttonComOpen = new System.Windows.Forms.Button();
            buttonComRefresh = new System.Windows.Forms.Button();
            comboBoxSerial = new System.Windows.Forms.ComboBox();
            timerSystem = new System.Windows.Forms.Timer(components);
            menuStrip = new System.Windows.Forms.MenuStrip();
            fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemTagConverter = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemCheckUpdates = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLicenseAgreement = new System.Windows.Forms.ToolStripMenuItem();
            timerChk = new System.Windows.Forms.Timer(components);
            panelMain.SuspendLayout();
            tabControl.SuspendLayout();
            tabPageScanIn.SuspendLayout();
            panelScanIn.SuspendLayout();
            panelScanInList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewScanIn).BeginInit();
            contextMenuStripScanIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataTableScanInBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataSetTags).BeginInit();
            statusStripScanIn.SuspendLayout();
            panelScanInNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingNavigatorScanIn).BeginInit();
            bindingNavigatorScanIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSourceScanInNavigator).BeginInit();
            panelScanInListControl.SuspendLayout();
            panelScanInListControlCenter.SuspendLayout();
            groupBoxScanInColumnsFilter.SuspendLayout();
            panelScanInListControlButtom.SuspendLayout();
            panelScanInListControlTop.SuspendLayout();
            panelScanInControl.SuspendLayout();
            panelScanInWritingToExcel.SuspendLayout();
            panelScanInSettings.SuspendLayout();
            panelScanInSpecies.SuspendLayout();
            tabPageLookup.SuspendLayout();
            panelLookup.SuspendLayout();
            panelLookupList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewLookup).BeginInit();
            contextMenuStripLookup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataTableLookupBindingSource).BeginInit();
            statusStripLookup.SuspendLayout();
            panelLookupNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingNavigatorLookup).BeginInit();
            bindingNavigatorLookup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSourceLookupNavigator).BeginInit();
            panelLookupListControl.SuspendLayout();
            panelLookupListControlBottom.SuspendLayout();
            panelLookupListControlTop.SuspendLayout();
            tabPageDownload.SuspendLayout();
            panelDownload.SuspendLayout();
            panelDownloadList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewDownload).BeginInit();
            contextMenuStripDownload.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataTableDownloadBindingSource).BeginInit();
            statusStripDownload.SuspendLayout();
            panelDownloadNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingNavigatorDownloadDisplayed).BeginInit();
            bindingNavigatorDownloadDisplayed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSourceDownloadNavigator).BeginInit();
            panelDownloadListControl.SuspendLayout();
            panelDownloadListControlCenter.SuspendLayout();
            groupBoxDownloadColumnsFilter.SuspendLayout();
            panelDownloadListControlBottom.SuspendLayout();
            panelDownloadExportExcel.SuspendLayout();
            panelDownloadListControlTop.SuspendLayout();
            panelDownloadControl.SuspendLayout();
            panelDownloadErase.SuspendLayout();
            panelDownloadStop.SuspendLayout();
            panelDownloadDownload.SuspendLayout();
            tabPageDevice.SuspendLayout();
            panelDeviceTerminal.SuspendLayout();
            panelDeviceControl.SuspendLayout();
            groupBoxDeviceControl.SuspendLayout();
            tabControlDeviceControl.SuspendLayout();
            tabPageDeviceControlHPRPlus.SuspendLayout();
            tabControlDeviceControlHPRPlus.SuspendLayout();
            tabPageDeviceControlHPRPlusReader.SuspendLayout();
            tabPageDeviceControlHPRPlusAntenna.SuspendLayout();
            tabPageDeviceControlHPRPlusComm.SuspendLayout();
            tabPageDeviceControlHPRPlusMemory.SuspendLayout();
            tabPageDeviceControlHPRPlusReports.SuspendLayout();
            tabPageDeviceControlHPRLite.SuspendLayout();
            tabControlDeviceControlHPRLite.SuspendLayout();
            tabPageDeviceControlHPRLiteReader.SuspendLayout();
            tabPageDeviceControlHPRLiteComm.SuspendLayout();
            tabPageDeviceControlHPRLiteMemory.SuspendLayout();
            tabPageDeviceControlHPRLiteReports.SuspendLayout();
            tabPageDeviceControlGPRPlus.SuspendLayout();
            tabControlDeviceControlGPRPlus.SuspendLayout();
            tabPageDeviceControlGPRPlusReader.SuspendLayout();
            tabPageDeviceControlGPRPlusComm.SuspendLayout();
            tabPageDeviceControlGPRPlusMemory.SuspendLayout();
            tabPageDeviceControlGPRPlusReports.SuspendLayout();
            tabPageDeviceControlRS601.SuspendLayout();
            tabControlDeviceControlRS601.SuspendLayout();
            tabPageDeviceControlRS601Reader.SuspendLayout();
            tabPageDeviceControlRS601Display.SuspendLayout();
            tabPageDeviceControlRS601Comm.SuspendLayout();
            tabPageDeviceControlRS601Memory.SuspendLayout();
            tabPageDeviceControlIS1001.SuspendLayout();
            tabControlDeviceControlIS1001.SuspendLayout();
            tabPageDeviceControlIS1001Reader.SuspendLayout();
            tabPageDeviceControlIS1001Antenna.SuspendLayout();
            tabPageDeviceControlIS1001Comm.SuspendLayout();
            tabPageDeviceControlIS1001Memory.SuspendLayout();
            tabPageDeviceControlIS1001Reports.SuspendLayout();
            tabPageDeviceControlIS1001MC.SuspendLayout();
            tabControlDeviceControlIS1001MC.SuspendLayout();
            tabPageDeviceControlIS1001MCMC.SuspendLayout();
            tabPageDeviceControlIS1001MCAllNodes.SuspendLayout();
            tabPageDeviceControlIS1001MCNodes.SuspendLayout();
            panelDeviceControlIS1001MCNodes.SuspendLayout();
            panelDeviceControlIS1001MCNodesParamsParent.SuspendLayout();
            panelDeviceControlIS1001MCNodesConnectedParent.SuspendLayout();
            panelDeviceControlIS1001MCNodesNavigatorParent.SuspendLayout();
            tabPageDeviceControlIS1001MCComm.SuspendLayout();
            tabPageDeviceControlIS1001MCMemory.SuspendLayout();
            tabPageDeviceControlIS1001MCReports.SuspendLayout();
            tabPageDeviceControlPocket.SuspendLayout();
            tabControlDeviceControlPocket.SuspendLayout();
            tabPageDeviceControlPocketReader.SuspendLayout();
            tabPageDeviceControlPocketMemory.SuspendLayout();
            tabPageDeviceControlBLEASR650.SuspendLayout();
            tabControlDeviceControlBLEASR650.SuspendLayout();
            tabPageDeviceControlBLEASR650BLELogger.SuspendLayout();
            tabPageDeviceControlBLEASR650ASR650Reader.SuspendLayout();
            tabPageDeviceControlBLEASR650ASR650Antennas.SuspendLayout();
            tabPageDeviceControlBLEASR650ASR650Diags1.SuspendLayout();
            tabPageDeviceControlBLEASR650ASR650Diags2.SuspendLayout();
            tabPageDeviceControlBLEASR650ASR650Reports2.SuspendLayout();
            tabPageDeviceControlBLERM310.SuspendLayout();
            tabControlDeviceControlBLERM310.SuspendLayout();
            tabPageDeviceControlBLERM310BLELogger.SuspendLayout();
            tabPageDeviceControlBLERM310RM310Reader.SuspendLayout();
            panelDeviceControlBLEIS1001.SuspendLayout();
            tabControlDeviceControlBLEIS1001.SuspendLayout();
            tabPageDeviceControlBLEIS1001BLELogger.SuspendLayout();
            tabPageDeviceControlBLEIS1001IS1001Reader.SuspendLayout();
            tabPageDeviceControlBLEIS1001IS1001Antenna.SuspendLayout();
            tabPageDeviceControlBLEIS1001IS1001Communication.SuspendLayout();
            tabPageDeviceControlBLEIS1001IS1001Memory.SuspendLayout();
            tabPageDeviceControlBLEIS1001IS1001Reports.SuspendLayout();
            tabPageDeviceControlML401.SuspendLayout();
            tabPageDeviceControlAXIZ.SuspendLayout();
            tabPageDeviceControlFS2020.SuspendLayout();
            tabPageDeviceControlFS2001.SuspendLayout();
            tabPageDeviceControlMUX.SuspendLayout();
            tabPageDeviceControlGeneric.SuspendLayout();
            statusStrip.SuspendLayout();
            panelCommunication.SuspendLayout();
            panelLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxLogo).BeginInit();
            groupBoxCommunication.SuspendLayout();
            menuStrip.SuspendLayout();
            this.SuspendLayout();

            // 
            // panelMain
            // 
            panelMain.Controls.Add(tabControl);
            panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            panelMain.Location = new System.Drawing.Point(0, 109);
            panelMain.Name = "panelMain";
            panelMain.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            panelMain.Size = new System.Drawing.Size(944, 520);
            panelMain.TabIndex = 2;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageScanIn);
            tabControl.Controls.Add(tabPageLookup);
            tabControl.Controls.Add(tabPageDownload);
            tabControl.Controls.Add(tabPageDevice);
            tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            tabControl.ItemSize = new System.Drawing.Size(72, 24);
            tabControl.Location = new System.Drawing.Point(6, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(932, 514);
            tabControl.TabIndex = 0;
            tabControl.SelectedIndexChanged += new System.EventHandler(tabControl_SelectedIndexChanged);
            // 
            // tabPageScanIn
            // 
            tabPageScanIn.Controls.Add(panelScanIn);
            tabPageScanIn.ForeColor = System.Drawing.Color.DarkBlue;
            tabPageScanIn.Location = new System.Drawing.Point(4, 28);
            tabPageScanIn.Name = "tabPageScanIn";
            tabPageScanIn.Padding = new System.Windows.Forms.Padding(3);
            tabPageScanIn.Size = new System.Drawing.Size(924, 482);
            tabPageScanIn.TabIndex = 1;
            tabPageScanIn.Text = "  Scan In  ";
            tabPageScanIn.UseVisualStyleBackColor = true;
            // 
            // panelScanIn
            // 
            panelScanIn.Controls.Add(panelScanInList);
            panelScanIn.Controls.Add(panelScanInListControl);
            panelScanIn.Controls.Add(panelScanInControl);
            panelScanIn.Dock = System.Windows.Forms.DockStyle.Fill;
            panelScanIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            panelScanIn.Location = new System.Drawing.Point(3, 3);
            panelScanIn.Name = "panelScanIn";
            panelScanIn.Size = new System.Drawing.Size(918, 476);
            panelScanIn.TabIndex = 1;
            // 
            // panelScanInList
            // 
            panelScanInList.Controls.Add(dataGridViewScanIn);
            panelScanInList.Controls.Add(statusStripScanIn);
            panelScanInList.Controls.Add(panelScanInNavigator);
            panelScanInList.Dock = System.Windows.Forms.DockStyle.Fill;
            panelScanInList.Location = new System.Drawing.Point(0, 54);
            panelScanInList.Name = "panelScanInList";
            panelScanInList.Padding = new System.Windows.Forms.Padding(1, 2, 0, 1);
            panelScanInList.Size = new System.Drawing.Size(728, 422);
            panelScanInList.TabIndex = 1;
            // 
            // dataGridViewScanIn
            // 
            dataGridViewScanIn.AllowUserToAddRows = false;
            dataGridViewScanIn.AllowUserToDeleteRows = false;
            dataGridViewScanIn.AllowUserToResizeRows = false;
            dataGridViewScanIn.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dataGridViewScanIn.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewScanIn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewScanIn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { indexTagDataGridViewTextBoxColumn2, scanDateTimeDataGridViewTextBoxColumn1, tagIDDataGridViewTextBoxColumn2, isDuplicateDataGridViewCheckBoxColumn1, siteIDDataGridViewTextBoxColumn, speciesDataGridViewTextBoxColumn, lengthDataGridViewTextBoxColumn, weightDataGridViewTextBoxColumn, notesDataGridViewTextBoxColumn, gPSLongitudeDataGridViewTextBoxColumn1, gPSLatitudeDataGridViewTextBoxColumn1, custColumn01DataGridViewTextBoxColumn, custColumn02DataGridViewTextBoxColumn, custColumn03DataGridViewTextBoxColumn, custColumn04DataGridViewTextBoxColumn, custColumn05DataGridViewTextBoxColumn, custColumn06DataGridViewTextBoxColumn, custColumn07DataGridViewTextBoxColumn, custColumn08DataGridViewTextBoxColumn, custColumn09DataGridViewTextBoxColumn, custColumn10DataGridViewTextBoxColumn, antennaIDDataGridViewTextBoxColumn1, temperatureDataGridViewTextBoxColumn1, signalLevelDataGridViewTextBoxColumn1, readerIDDataGridViewTextBoxColumn1 });
            dataGridViewScanIn.ContextMenuStrip = contextMenuStripScanIn;
            dataGridViewScanIn.DataSource = dataTableScanInBindingSource;
            dataGridViewScanIn.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridViewScanIn.Location = new System.Drawing.Point(1, 28);
            dataGridViewScanIn.Name = "dataGridViewScanIn";
            dataGridViewScanIn.ReadOnly = true;
            dataGridViewScanIn.RowHeadersVisible = false;
            dataGridViewScanIn.RowHeadersWidth = 62;
            dataGridViewScanIn.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewScanIn.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewScanIn.ShowCellErrors = false;
            dataGridViewScanIn.ShowCellToolTips = false;
            dataGridViewScanIn.ShowEditingIcon = false;
            dataGridViewScanIn.ShowRowErrors = false;
            dataGridViewScanIn.Size = new System.Drawing.Size(727, 371);
            dataGridViewScanIn.TabIndex = 0;
            dataGridViewScanIn.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridViewScanIn_CellDoubleClick);
            dataGridViewScanIn.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dataGridViewScanIn_CellFormatting);
            dataGridViewScanIn.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(dataGridViewScanIn_DataError);
            dataGridViewScanIn.SelectionChanged += new System.EventHandler(dataGridViewScanIn_SelectionChanged);
            // 
            // indexTagDataGridViewTextBoxColumn2
            // 
            indexTagDataGridViewTextBoxColumn2.DataPropertyName = "Index_Tag";
            indexTagDataGridViewTextBoxColumn2.HeaderText = "Index_Tag";
            indexTagDataGridViewTextBoxColumn2.MinimumWidth = 8;
            indexTagDataGridViewTextBoxColumn2.Name = "indexTagDataGridViewTextBoxColumn2";
            indexTagDataGridViewTextBoxColumn2.ReadOnly = true;
            indexTagDataGridViewTextBoxColumn2.Width = 150;
            // 
            // scanDateTimeDataGridViewTextBoxColumn1
            // 
            scanDateTimeDataGridViewTextBoxColumn1.DataPropertyName = "ScanDateTime";
            scanDateTimeDataGridViewTextBoxColumn1.HeaderText = "ScanDateTime";
            scanDateTimeDataGridViewTextBoxColumn1.MinimumWidth = 8;
            scanDateTimeDataGridViewTextBoxColumn1.Name = "scanDateTimeDataGridViewTextBoxColumn1";
            scanDateTimeDataGridViewTextBoxColumn1.ReadOnly = true;
            scanDateTimeDataGridViewTextBoxColumn1.Width = 150;
            // 
            // tagIDDataGridViewTextBoxColumn2
            // 
            tagIDDataGridViewTextBoxColumn2.DataPropertyName = "TagID";
            tagIDDataGridViewTextBoxColumn2.HeaderText = "TagID";
            tagIDDataGridViewTextBoxColumn2.MinimumWidth = 8;
            tagIDDataGridViewTextBoxColumn2.Name = "tagIDDataGridViewTextBoxColumn2";
            tagIDDataGridViewTextBoxColumn2.ReadOnly = true;
            tagIDDataGridViewTextBoxColumn2.Width = 150;
            // 
            // isDuplicateDataGridViewCheckBoxColumn1
            // 
            isDuplicateDataGridViewCheckBoxColumn1.DataPropertyName = "IsDuplicate";
            isDuplicateDataGridViewCheckBoxColumn1.HeaderText = "IsDuplicate";
            isDuplicateDataGridViewCheckBoxColumn1.MinimumWidth = 8;
            isDuplicateDataGridViewCheckBoxColumn1.Name = "isDuplicateDataGridViewCheckBoxColumn1";
            isDuplicateDataGridViewCheckBoxColumn1.ReadOnly = true;
            isDuplicateDataGridViewCheckBoxColumn1.Width = 150;
            // 
            // siteIDDataGridViewTextBoxColumn
            // 
            siteIDDataGridViewTextBoxColumn.DataPropertyName = "SiteID";
            siteIDDataGridViewTextBoxColumn.HeaderText = "SiteID";
            siteIDDataGridViewTextBoxColumn.MinimumWidth = 8;
            siteIDDataGridViewTextBoxColumn.Name = "siteIDDataGridViewTextBoxColumn";
            siteIDDataGridViewTextBoxColumn.ReadOnly = true;
            siteIDDataGridViewTextBoxColumn.Width = 150;
            // 
            // speciesDataGridViewTextBoxColumn
            // 
            speciesDataGridViewTextBoxColumn.DataPropertyName = "Species";
            speciesDataGridViewTextBoxColumn.HeaderText = "Species";
            speciesDataGridViewTextBoxColumn.MinimumWidth = 8;
            speciesDataGridViewTextBoxColumn.Name = "speciesDataGridViewTextBoxColumn";
            speciesDataGridViewTextBoxColumn.ReadOnly = true;
            speciesDataGridViewTextBoxColumn.Width = 150;
            // 
            // lengthDataGridViewTextBoxColumn
            // 
            lengthDataGridViewTextBoxColumn.DataPropertyName = "Length";
            lengthDataGridViewTextBoxColumn.HeaderText = "Length";
            lengthDataGridViewTextBoxColumn.MinimumWidth = 8;
            lengthDataGridViewTextBoxColumn.Name = "lengthDataGridViewTextBoxColumn";
            lengthDataGridViewTextBoxColumn.ReadOnly = true;
            lengthDataGridViewTextBoxColumn.Width = 150;
            // 
            // weightDataGridViewTextBoxColumn
            // 
            weightDataGridViewTextBoxColumn.DataPropertyName = "Weight";
            weightDataGridViewTextBoxColumn.HeaderText = "Weight";
            weightDataGridViewTextBoxColumn.MinimumWidth = 8;
            weightDataGridViewTextBoxColumn.Name = "weightDataGridViewTextBoxColumn";
            weightDataGridViewTextBoxColumn.ReadOnly = true;
            weightDataGridViewTextBoxColumn.Width = 150;
            // 
            // notesDataGridViewTextBoxColumn
            // 
            notesDataGridViewTextBoxColumn.DataPropertyName = "Notes";
            notesDataGridViewTextBoxColumn.HeaderText = "Notes";
            notesDataGridViewTextBoxColumn.MinimumWidth = 8;
            notesDataGridViewTextBoxColumn.Name = "notesDataGridViewTextBoxColumn";
            notesDataGridViewTextBoxColumn.ReadOnly = true;
            notesDataGridViewTextBoxColumn.Width = 150;
            // 
            // gPSLongitudeDataGridViewTextBoxColumn1
            // 
            gPSLongitudeDataGridViewTextBoxColumn1.DataPropertyName = "GPS_Longitude";
            gPSLongitudeDataGridViewTextBoxColumn1.HeaderText = "GPS_Longitude";
            gPSLongitudeDataGridViewTextBoxColumn1.MinimumWidth = 8;
            gPSLongitudeDataGridViewTextBoxColumn1.Name = "gPSLongitudeDataGridViewTextBoxColumn1";
            gPSLongitudeDataGridViewTextBoxColumn1.ReadOnly = true;
            gPSLongitudeDataGridViewTextBoxColumn1.Width = 150;
            // 
            // gPSLatitudeDataGridViewTextBoxColumn1
            // 
            gPSLatitudeDataGridViewTextBoxColumn1.DataPropertyName = "GPS_Latitude";
            gPSLatitudeDataGridViewTextBoxColumn1.HeaderText = "GPS_Latitude";
            gPSLatitudeDataGridViewTextBoxColumn1.MinimumWidth = 8;
            gPSLatitudeDataGridViewTextBoxColumn1.Name = "gPSLatitudeDataGridViewTextBoxColumn1";
            gPSLatitudeDataGridViewTextBoxColumn1.ReadOnly = true;
            gPSLatitudeDataGridViewTextBoxColumn1.Width = 150;
            // 
            // custColumn01DataGridViewTextBoxColumn
            // 
            custColumn01DataGridViewTextBoxColumn.DataPropertyName = "CustColumn01";
            custColumn01DataGridViewTextBoxColumn.HeaderText = "CustColumn01";
            custColumn01DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn01DataGridViewTextBoxColumn.Name = "custColumn01DataGridViewTextBoxColumn";
            custColumn01DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn01DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn02DataGridViewTextBoxColumn
            // 
            custColumn02DataGridViewTextBoxColumn.DataPropertyName = "CustColumn02";
            custColumn02DataGridViewTextBoxColumn.HeaderText = "CustColumn02";
            custColumn02DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn02DataGridViewTextBoxColumn.Name = "custColumn02DataGridViewTextBoxColumn";
            custColumn02DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn02DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn03DataGridViewTextBoxColumn
            // 
            custColumn03DataGridViewTextBoxColumn.DataPropertyName = "CustColumn03";
            custColumn03DataGridViewTextBoxColumn.HeaderText = "CustColumn03";
            custColumn03DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn03DataGridViewTextBoxColumn.Name = "custColumn03DataGridViewTextBoxColumn";
            custColumn03DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn03DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn04DataGridViewTextBoxColumn
            // 
            custColumn04DataGridViewTextBoxColumn.DataPropertyName = "CustColumn04";
            custColumn04DataGridViewTextBoxColumn.HeaderText = "CustColumn04";
            custColumn04DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn04DataGridViewTextBoxColumn.Name = "custColumn04DataGridViewTextBoxColumn";
            custColumn04DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn04DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn05DataGridViewTextBoxColumn
            // 
            custColumn05DataGridViewTextBoxColumn.DataPropertyName = "CustColumn05";
            custColumn05DataGridViewTextBoxColumn.HeaderText = "CustColumn05";
            custColumn05DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn05DataGridViewTextBoxColumn.Name = "custColumn05DataGridViewTextBoxColumn";
            custColumn05DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn05DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn06DataGridViewTextBoxColumn
            // 
            custColumn06DataGridViewTextBoxColumn.DataPropertyName = "CustColumn06";
            custColumn06DataGridViewTextBoxColumn.HeaderText = "CustColumn06";
            custColumn06DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn06DataGridViewTextBoxColumn.Name = "custColumn06DataGridViewTextBoxColumn";
            custColumn06DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn06DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn07DataGridViewTextBoxColumn
            // 
            custColumn07DataGridViewTextBoxColumn.DataPropertyName = "CustColumn07";
            custColumn07DataGridViewTextBoxColumn.HeaderText = "CustColumn07";
            custColumn07DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn07DataGridViewTextBoxColumn.Name = "custColumn07DataGridViewTextBoxColumn";
            custColumn07DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn07DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn08DataGridViewTextBoxColumn
            // 
            custColumn08DataGridViewTextBoxColumn.DataPropertyName = "CustColumn08";
            custColumn08DataGridViewTextBoxColumn.HeaderText = "CustColumn08";
            custColumn08DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn08DataGridViewTextBoxColumn.Name = "custColumn08DataGridViewTextBoxColumn";
            custColumn08DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn08DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn09DataGridViewTextBoxColumn
            // 
            custColumn09DataGridViewTextBoxColumn.DataPropertyName = "CustColumn09";
            custColumn09DataGridViewTextBoxColumn.HeaderText = "CustColumn09";
            custColumn09DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn09DataGridViewTextBoxColumn.Name = "custColumn09DataGridViewTextBoxColumn";
            custColumn09DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn09DataGridViewTextBoxColumn.Width = 150;
            // 
            // custColumn10DataGridViewTextBoxColumn
            // 
            custColumn10DataGridViewTextBoxColumn.DataPropertyName = "CustColumn10";
            custColumn10DataGridViewTextBoxColumn.HeaderText = "CustColumn10";
            custColumn10DataGridViewTextBoxColumn.MinimumWidth = 8;
            custColumn10DataGridViewTextBoxColumn.Name = "custColumn10DataGridViewTextBoxColumn";
            custColumn10DataGridViewTextBoxColumn.ReadOnly = true;
            custColumn10DataGridViewTextBoxColumn.Width = 150;
            // 
            // antennaIDDataGridViewTextBoxColumn1
            // 
            antennaIDDataGridViewTextBoxColumn1.DataPropertyName = "AntennaID";
            antennaIDDataGridViewTextBoxColumn1.HeaderText = "AntennaID";
            antennaIDDataGridViewTextBoxColumn1.MinimumWidth = 8;
            antennaIDDataGridViewTextBoxColumn1.Name = "antennaIDDataGridViewTextBoxColumn1";
            antennaIDDataGridViewTextBoxColumn1.ReadOnly = true;
            antennaIDDataGridViewTextBoxColumn1.Width = 150;
            // 
            // temperatureDataGridViewTextBoxColumn1
            // 
            temperatureDataGridViewTextBoxColumn1.DataPropertyName = "Temperature";
            temperatureDataGridViewTextBoxColumn1.HeaderText = "Temperature";
            temperatureDataGridViewTextBoxColumn1.MinimumWidth = 8;
            temperatureDataGridViewTextBoxColumn1.Name = "temperatureDataGridViewTextBoxColumn1";
            temperatureDataGridViewTextBoxColumn1.ReadOnly = true;
            temperatureDataGridViewTextBoxColumn1.Width = 150;
            // 
            // signalLevelDataGridViewTextBoxColumn1
            // 
            signalLevelDataGridViewTextBoxColumn1.DataPropertyName = "SignalLevel";
            signalLevelDataGridViewTextBoxColumn1.HeaderText = "Signal Level";
            signalLevelDataGridViewTextBoxColumn1.MinimumWidth = 8;
            signalLevelDataGridViewTextBoxColumn1.Name = "signalLevelDataGridViewTextBoxColumn1";
            signalLevelDataGridViewTextBoxColumn1.ReadOnly = true;
            signalLevelDataGridViewTextBoxColumn1.Width = 150;
            // 
            // readerIDDataGridViewTextBoxColumn1
            // 
            readerIDDataGridViewTextBoxColumn1.DataPropertyName = "ReaderID";
            readerIDDataGridViewTextBoxColumn1.HeaderText = "ReaderID";
            readerIDDataGridViewTextBoxColumn1.MinimumWidth = 8;
            readerIDDataGridViewTextBoxColumn1.Name = "readerIDDataGridViewTextBoxColumn1";
            readerIDDataGridViewTextBoxColumn1.ReadOnly = true;
            readerIDDataGridViewTextBoxColumn1.Width = 150;
            // 
            // contextMenuStripScanIn
            // 
            contextMenuStripScanIn.ImageScalingSize = new System.Drawing.Size(24, 24);
            contextMenuStripScanIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItemScanInSelectAll, toolStripSeparator8, toolStripMenuItemScanInSort, toolStripSeparator21, toolStripMenuItemScanInEditSelected, toolStripSeparator1, toolStripMenuItemScanInOpenMap, toolStripSeparator11, toolStripMenuItemScanInExportSelectedExcel, toolStripMenuItemScanInExportSelectedAccess, toolStripMenuItemScanInExportSelectedText, toolStripSeparator2, toolStripMenuItemScanInDeleteSelected });
            contextMenuStripScanIn.Name = "contextMenuStripScanIn";
            contextMenuStripScanIn.Size = new System.Drawing.Size(311, 210);
            // 
            // toolStripMenuItemScanInSelectAll
            // 
            toolStripMenuItemScanInSelectAll.Name = "toolStripMenuItemScanInSelectAll";
            toolStripMenuItemScanInSelectAll.Size = new System.Drawing.Size(310, 22);
            toolStripMenuItemScanInSelectAll.Text = "Select All";
            toolStripMenuItemScanInSelectAll.Click += new System.EventHandler(toolStripMenuItemScanInSelectAll_Click);
            // 
            // toolStripSeparator8
            // 
            toolStripSeparator8.Name = "toolStripSeparator8";
            toolStripSeparator8.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemScanInSort
            // 
            toolStripMenuItemScanInSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripMenuItemScanInSortNone, toolStripMenuItemScanInSortID, toolStripMenuItemScanInSortScanTime, toolStripMenuItemScanInSortLookupPresent, toolStripMenuItemScanInSortIsDuplicate, toolStripMenuItemScanInSortSiteID, toolStripMenuItemScanInSortSpecies });
            toolStripMenuItemScanInSort.Name = "toolStripMenuItemScanInSort";
            toolStripMenuItemScanInSort.Size = new System.Drawing.Size(310, 22);
            toolStripMenuItemScanInSort.Text = "Sort List";
            // 
            // toolStripMenuItemScanInSortNone
            // 
            toolStripMenuItemScanInSortNone.Name = "toolStripMenuItemScanInSortNone";
            toolStripMenuItemScanInSortNone.Size = new System.Drawing.Size(212, 22);
            toolStripMenuItemScanInSortNone.Text = "None";
            toolStripMenuItemScanInSortNone.Click += new System.EventHandler(toolStripMenuItemScanInSortNone_Click);
            // 
            // toolStripMenuItemScanInSortID
            // 
            toolStripMenuItemScanInSortID.Name = "toolStripMenuItemScanInSortID";
            toolStripMenuItemScanInSortID.Size = new System.Drawing.Size(212, 22);
            toolStripMenuItemScanInSortID.Text = "Sort By Tag ID";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
