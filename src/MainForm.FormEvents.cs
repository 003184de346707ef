/*
 * Main form event wiring for a tag-reader tool, plus the form-wide state that the other partial
 * files of MainForm share. Windows device-change messages and the USB device-list callback decide
 * whether to refresh the port list or stop the current link, depending on the F_SerialOpened and
 * F_HPRConnected flags. HPR text arrives through HPR_OnReceive, which turns it into bytes for the
 * shared receive path. The remaining handlers are mostly thin: they check selection or
 * confirmation, then call the matching Do* routine. The Scan In custom-column helpers map a
 * zero-based column number onto the ten typed CustColumn fields of a row.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Threading;

namespace CylaVan {
    public partial class MainForm : Form {

        #region Fields

        /// <summary>
        /// Default capture folder is the current user's desktop, read once when the form is built.
        /// </summary>
        string CapturePath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        /// <summary>
        /// Spaces are stripped from the product name before ".txt" is added, so a product named
        /// "Tag Reader Pro" gives "TagReaderPro.txt".
        /// </summary>
        string CaptureFileName = tAssemblyAttributes.AssemblyProduct.Replace(" ", "") + ".txt";
        tDiskWriter DiskWriter = new tDiskWriter();
        TrafficBoxClass TrafBox = new TrafficBoxClass(true, true, 10000);

        /// <summary>
        /// Command lists and accordion groups are kept per device family; families that use buttons
        /// get a tDeviceControlCommand list, and the others get a checkbox list, an accordion and a
        /// settings object.
        /// </summary>
        List<tDeviceControlCommand> DeviceControlCommandsList_AXIZButtons = new List<tDeviceControlCommand>();

        /// <summary>
        /// The checkbox list, the accordion and the settings instance for each device family are
        /// declared side by side so the three stay paired by name.
        /// </summary>
        List<CheckBox> DeviceControlAccordionControls_BLEASR650 = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_BLEASR650 = new tDeviceControlAccordion();
        /// <summary>
        /// Created ready to use, so a diagnostics run started before any reset still has a token to
        /// observe.
        /// </summary>
        CancellationTokenSource DeviceManager_BLEASR650_ASR650_DiagsCancellationToken = new CancellationTokenSource();
        SettingsManager_ASR650.tSettings Settings_BLEASR650_ASR650Reader = new SettingsManager_ASR650.tSettings();
        /// <summary>
        /// Starts empty until a mux type is read into it.
        /// </summary>
        string Settings_BLEASR650_ASR650Reader_InstalledMuxType = "";
        /// <summary>
        /// Has no initializer, so it starts at the byte default of 0.
        /// </summary>
        byte Settings_BLEASR650_ASR650ReaderSelectedID;

        List<CheckBox> DeviceControlAccordionControls_BLEIS1001 = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_BLEIS1001 = new tDeviceControlAccordion();
        SettingsManager_BLE.tSettings Settings_BLELogger = new SettingsManager_BLE.tSettings();
        SettingsManager_IS1001.tSettings Settings_BLEIS1001_IS1001 = new SettingsManager_IS1001.tSettings();

        List<CheckBox> DeviceControlAccordionControls_BLERM310 = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_BLERM310 = new tDeviceControlAccordion();
        SettingsManager_RM310.tSettings Settings_BLERM310_RM310Reader = new SettingsManager_RM310.tSettings();

        List<tDeviceControlCommand> DeviceControlCommandsList_FS2001Buttons = new List<tDeviceControlCommand>();

        List<tDeviceControlCommand> DeviceControlCommandsList_FS2020Buttons = new List<tDeviceControlCommand>();

        List<tDeviceControlCommand> DeviceControlCommandsList_GenericButtons = new List<tDeviceControlCommand>();

        List<CheckBox> DeviceControlAccordionControls_GPRPlus = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_GPRPlus = new tDeviceControlAccordion();
        SettingsManager_GPRPlus.tSettings Settings_GPRPlus = new SettingsManager_GPRPlus.tSettings();

        List<CheckBox> DeviceControlAccordionControls_HPRLite = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_HPRLite = new tDeviceControlAccordion();
        SettingsManager_HPRLite.tSettings Settings_HPRLite = new SettingsManager_HPRLite.tSettings();

        List<CheckBox> DeviceControlAccordionControls_HPRPlus = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_HPRPlus = new tDeviceControlAccordion();
        SettingsManager_HPRPlus.tSettings Settings_HPRPlus = new SettingsManager_HPRPlus.tSettings();

        List<CheckBox> DeviceControlAccordionControls_IS1001 = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_IS1001 = new tDeviceControlAccordion();
        SettingsManager_IS1001.tSettings Settings_IS1001 = new SettingsManager_IS1001.tSettings();

        tDeviceControlAccordion DeviceControlAccordion_IS1001MC = new tDeviceControlAccordion();
        List<CheckBox> DeviceControlAccordionControls_IS1001MC = new List<CheckBox>();
        SettingsManager_IS1001MC.tSettings Settings_IS1001MC = new SettingsManager_IS1001MC.tSettings();

        List<tDeviceControlCommand> DeviceControlCommandsList_ML401Buttons = new List<tDeviceControlCommand>();

        List<tDeviceControlCommand> DeviceControlCommandsList_MUXButtons = new List<tDeviceControlCommand>();

        List<CheckBox> DeviceControlAccordionControls_Pocket = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_Pocket = new tDeviceControlAccordion();
        SettingsManager_Pocket.tSettings Settings_Pocket = new SettingsManager_Pocket.tSettings();

        List<CheckBox> DeviceControlAccordionControls_RS601 = new List<CheckBox>();
        tDeviceControlAccordion DeviceControlAccordion_RS601 = new tDeviceControlAccordion();
        SettingsManager_RS601.tSettings Settings_RS601 = new SettingsManager_RS601.tSettings();

        /// <summary>
        /// Application-wide settings; the Scan In cell formatter reads its DateFormat and
        /// AntennaIDFormat on every cell it paints.
        /// </summary>
        tAppSettings AppSettings = new tAppSettings();

        // License and registration
        tLicense ALicense = new tLicense();

        // General
        readonly object LockingObject = new object();
        /// <summary>
        /// One shared player instance, reused for every sound the form plays.
        /// </summary>
        System.Media.SoundPlayer ASoundPlayer = new System.Media.SoundPlayer();
        /// <summary>
        /// DateTime.MinValue is earlier than any real time, so the first comparison against this
        /// field sees a sound played long ago.
        /// </summary>
        DateTime LastSoundPlayTime = DateTime.MinValue;

        // Scan
        DateTime LastLookupSoundPlayTime = DateTime.MinValue;

        // Comm
        tCommSpeed.CommSpeed CurrentSerialSpeed = tCommSpeed.CommSpeed.CS_115200;
        /// <summary>
        /// AComPorts and AComPortNames are lists of port entries; buttonComOpen reads AComPorts at
        /// the serial combo's selected index, so its order has to match the combo items.
        /// </summary>
        List<string> AComPorts = new List<string>();
        List<string> AComPortNames = new List<string>();
        /// <summary>
        /// Serial framing defaults: 8 data bits and one stop bit.
        /// </summary>
        int AComDataBits = 8;
        StopBits AComStopBits = StopBits.One;
        #endregion

        #region HPR Section

        #region Device Detection
        // HPR-Specific
        const string devHPRListName = "This is a native HPR Port";
        /// <summary>
        /// Starts as a null handle until a device notification is registered.
        /// </summary>
        IntPtr devNotifyHandle = System.IntPtr.Zero;
        /// <summary>
        /// HPR USB devices from the last USBDevice_AvailableDevices callback; buttonComOpen takes
        /// its entry at the serial combo's selected index.
        /// </summary>
        List<HPRDeviceInfo> usbs = new List<HPRDeviceInfo>();

        // Status and download
        string CommStatus = string.Empty;
        /// <summary>
        /// Seeded with the construction time in ticks, so time since the last autosave is measured
        /// from when the form was created.
        /// </summary>
        long LastAutosaveTick = DateTime.Now.Ticks;
        string DownloadErrorString = string.Empty;
        /// <summary>
        /// Defaults to true and is then carried into and out of the FStartDownload dialog on each
        /// download.
        /// </summary>
        bool F_DownloadTestTags = true;
        string DownloadFileName = "";
        BackgroundWorker backgroundWorkerReceiver = new BackgroundWorker();


        /// <summary>
        /// Handles only WM_DEVICECHANGE here; every message, this one included, still reaches
        /// base.WndProc at the end.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0219) // WM_DEVICECHANGE
            {
                IntPtr lParam = m.LParam;
                IntPtr wParam = m.WParam;
                // Every device-change message reaches USBDevice first, before the arrival and
                // removal cases below are examined.
                USBDevice.DeviceChange(lParam, wParam);
                switch (m.WParam.ToInt32())
                {
                    case 0x8000: //device arrival
                        // On arrival the port list is rebuilt only while nothing is open, so an
                        // active serial or HPR session keeps its list and selection.
                        Invoke(new MethodInvoker(delegate
                        {
                            if (!F_SerialOpened && !F_HPRConnected)
                            {
                                DoComRefresh();
                            }
                        }));
                        break;
                    case 0x8004://device removal
                        Invoke(new MethodInvoker(delegate
                        {
                            // On removal with a serial port open, the code first tries to
                            // recognise the removed device by name and then falls back to probing
                            // the link.
                            if (F_SerialOpened)
                            {
                                bool removed = false;
                                try
                                {
                                    // Reads a string at a fixed 12-byte offset past lParam; any
                                    // marshalling failure is swallowed by the empty catch below
                                    // and leaves removed false.
                                    string dbcc_name = Marshal.PtrToStringAuto(new IntPtr(lParam.ToInt64() + 12));
                                    if(dbcc_name != null)
                                    {
                                        // The name has to be longer than 10 characters before the
                                        // two vendor/product ID pairs are searched for.
                                        if(dbcc_name.Length > 10)
                                        {
                                            // A match on either ID pair stops the session right
                                            // away, without probing the link.
                                            if(dbcc_name.Contains("VID_25E5&PID_0139") || dbcc_name.Contains("VID_25E5&PID_0110"))
                                            {
                                                DoStop();
                                                removed = true;
                                            }
                                        }
                                    }
                                }
                                catch { }
                                // When the name gave no match or could not be read, DoCheckComm
                                // decides: a false result stops the session, and a true result
                                // leaves it open.
                                if (!removed)
                                {
                                    //check if the real device is still there
                                    if (!DoCheckComm())
                                    {
                                        DoStop();
                                    }
                                }
                            }
                            else if (!F_HPRConnected)
                            {
                                DoComRefresh();
                            }
                        }));
                        break;
                }
            }
            base.WndProc(ref m);
        }

        // This event fires when we detect a change in USB status.  
        private void USBDevice_AvailableDevices(HPRDeviceInfo[] devices)
        {
            // The callback can arrive off the UI thread, so it posts itself back with BeginInvoke
            // and returns; the work below then runs on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new HPRAvailableDevices(USBDevice_AvailableDevices), new object[] { devices });
                return;
            }

            // The list is replaced as a whole, not merged, so devices that were unplugged drop
            // out.
            usbs.Clear();
            usbs.AddRange(devices);

            // Any change in the device set stops an active HPR session, whichever device changed.
            if (F_HPRConnected)
            {
                DoStop();
            }
            // The flags are read again after any DoStop above, so the port list is refreshed here
            // only if both flags are now clear.
            if (!F_SerialOpened && !F_HPRConnected)
            {
                DoComRefresh();
            }
        }
        #endregion

        #region Serial Event Handler
        void HPR_OnReceive(string rx)
        {
            // Takes the shared lock so this receive path does not overlap other code that locks
            // LockingObject.
            lock (LockingObject)
            {
                // Text that arrives while no HPR session is active, or that is empty, is dropped.
                if (F_HPRConnected)
                {
                    if (rx.Length > 0)
                    {
                        // Encodes as UTF-8 and passes the encoded byte length, not the character
                        // count: "AB" gives 2 bytes, while a single "é" also gives 2.
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(rx);
                        DoRecBytes(bytes, bytes.Length);
                    }
                }
            }
        }
        #endregion
        #endregion
        #region System

        public MainForm() {
            InitializeComponent();
            // Each grid's columns are rebound whenever its binding source gets a new data source,
            // so a swapped table keeps its column setup.
            dataTableScanInBindingSource.DataSourceChanged += (s, e) => DoBindGridColumns(dataGridViewScanIn, dataTableScanInBindingSource);
            dataTableLookupBindingSource.DataSourceChanged += (s, e) => DoBindGridColumns(dataGridViewLookup, dataTableLookupBindingSource);
            dataTableDownloadBindingSource.DataSourceChanged += (s, e) => DoBindGridColumns(dataGridViewDownload, dataTableDownloadBindingSource);
            // Records the starting tab so the first SelectedIndexChanged can tell whether the
            // Device tab is being entered or left.
            CurrentlySelectedTabPage = tabControl.SelectedTab;
            // The x64 marker needs both a 64-bit OS and a 64-bit process; a 32-bit process on a
            // 64-bit OS is recorded as Win_x32.
            if (Environment.Is64BitOperatingSystem && Environment.Is64BitProcess) {
                CurrentOperationSystem = tAssemblyAttributes.tOperationSystem.Win_x64;
            } else {
                CurrentOperationSystem = tAssemblyAttributes.tOperationSystem.Win_x32;
            }
        }

        private void MainForm_Load(object sender, EventArgs e) {
            // Only the x64 build gets an architecture tag in the title.
            string arch = (CurrentOperationSystem == tAssemblyAttributes.tOperationSystem.Win_x64) ? " [x64]" : "";
            // The update-check menu item's enabled state decides whether the title carries the " -
            // Standalone Version" suffix.
            if (toolStripMenuItemCheckUpdates.Enabled)
            {
                this.Text = tAssemblyAttributes.AssemblyDescription + arch + " v." + tAssemblyAttributes.AssemblyVersion;
            }
            else
            {
                this.Text = tAssemblyAttributes.AssemblyDescription + arch + " v." + tAssemblyAttributes.AssemblyVersion + " - Standalone Version";
            }
            
            DoStartupBeforeLicense();

            // Calls the three selection handlers by hand so the context-menu items start enabled
            // or disabled to match the empty grids.
            dataGridViewScanIn_SelectionChanged(sender, e);
            dataGridViewLookup_SelectionChanged(sender, e);
            dataGridViewDownload_SelectionChanged(sender, e);
        }
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Column visibility is applied in Shown, which runs after Load.
            DoUpdateScanInAllColumnsVisible();
            DoUpdateDownloadAllColumnsVisible();
        }
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            DoFormClosing();
        }
        private void timerChk_Tick(object sender, EventArgs e) {
            DoChkTimerTick();
        }
        private void timerSystem_Tick(object sender, EventArgs e) {
            DoSystemTimerTick();
        }

        #endregion

        #region Communication

        private void comboBoxReader_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // The combo index is cast straight to ReaderType, so the combo items must stay in
                // enum order; the index also picks the default speed from
                // tReader.DefaultSerialSpeed.
                CurrentReader = (tReader.ReaderType)comboBoxReader.SelectedIndex;
                CurrentSerialSpeed = tReader.DefaultSerialSpeed[(int)CurrentReader];
                // The port list is rebuilt before the HPR search below, so the search runs over
                // fresh items.
                DoComRefresh();

                // Preselect the HPR USB port after refreshing the port list
                if (comboBoxReader.SelectedIndex == (int)tReader.ReaderType.HPR && comboBoxSerial.Items.Count > 0)
                {
                    // Selects the first item whose text contains "HPR USB #"; if none matches, the
                    // selection left by the refresh stays.
                    for (int i = 0; i < comboBoxSerial.Items.Count; i++)
                    {
                        string cBoxItem = comboBoxSerial.Items[i].ToString();
                        if (cBoxItem != null && cBoxItem.Contains("HPR USB #"))
                        {
                            comboBoxSerial.SelectedIndex = i;
                            break;
                        }
                    }
                }

                DoConnectionControl();
                DeviceManager_SetCurrentReader();
            } catch {
            }
        }
        private void comboBoxComPort_SelectedIndexChanged(object sender, EventArgs e) {
            // Index changes while the combo is disabled are ignored.
            if (comboBoxSerial.Enabled) {
                DoConnectionControl();
            }
        }
        private void buttonComRefresh_Click(object sender, EventArgs e) {
            DoComRefresh();
        }
        private void comboBoxComSpeed_SelectedIndexChanged(object sender, EventArgs e) {
            if (comboBoxComSpeed.Enabled) {
                // The combo index is cast to CommSpeed, so the speed items must follow the enum
                // order.
                CurrentSerialSpeed = (tCommSpeed.CommSpeed)comboBoxComSpeed.SelectedIndex;
            }
        }
        private void buttonBluetooth_Click(object sender, EventArgs e) {
            DoStartBluetooth();
        }
        private void buttonComOpen_Click(object sender, EventArgs e) {
            // The button caption works as the mode: "Open" connects, and any other caption stops
            // the current session.
            if (buttonComOpen.Text.Equals("Open")) {
                if (comboBoxSerial.SelectedIndex >= 0) {
                    // The HPR check runs before the speed check, so an HPR entry opens with no
                    // speed selected.
                    if (AComPorts[comboBoxSerial.SelectedIndex].Equals(devHPRListName)) {
                        // Uses the same selected index into usbs as into AComPorts.
                        DoHPRStart(usbs[comboBoxSerial.SelectedIndex]);
                        DoConnectionControl();
                        return;
                    }
                    if (comboBoxComSpeed.SelectedIndex >= 0) {
                        DoSerialStart();
                        DoConnectionControl();
                        return;
                    }
                    MessageBox.Show("Serial port speed not selected", "Open Serial Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show("Serial port not selected", "Open Serial Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only when the caption is not "Open".
            DoStop();
        }

        #endregion

        #region Menu

        private void toolStripMenuItemExit_Click(object sender, EventArgs e) {
            // Close raises FormClosing, which routes shutdown through DoFormClosing.
            Close();
        }
        private void toolStripMenuItemSettings_Click(object sender, EventArgs e) {
            DoOpenSettings(FormSettings.tSettingsPages.AppSettings);
        }

        private void toolStripMenuItemTagConverter_Click(object sender, EventArgs e) {
            FTagConverter ATagConverter = new FTagConverter();
            ATagConverter.ShowDialog();
        }
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e) {
            FAbout AAbout = new FAbout();
            // Shown with this form as owner; the tag converter and license dialogs above and below
            // are shown without one.
            AAbout.ShowDialog(this);
        }
        private void toolStripMenuItemCheckUpdates_Click(object sender, EventArgs e) {
            DoCheckUpdates();
        }
        private void toolStripMenuItemLicenseAgreement_Click(object sender, EventArgs e) {
            FLicenseAgreement ALicenseAgreement = new FLicenseAgreement(false);
            ALicenseAgreement.ShowDialog();
        }
        #endregion

        #region Tab Pages

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e) {
            // Enter and leave actions run only on a transition to or from the Device tab; moving
            // between two other tabs triggers neither.
            if (CurrentlySelectedTabPage != tabPageDevice && tabControl.SelectedTab == tabPageDevice) {
                DeviceManager_DoUponEnteringDMTab();
            }

            if (CurrentlySelectedTabPage == tabPageDevice && tabControl.SelectedTab != tabPageDevice) {
                DeviceManager_DoUponLeavingDMTab();
            }

            // The stored tab is updated only after both checks, because they compare against the
            // previous tab.
            CurrentlySelectedTabPage = tabControl.SelectedTab;
            DoUpdateStatusBar();
        }
        #endregion

        #region Scan In

        private void buttonScanInSettings_Click(object sender, EventArgs e) {
            DoOpenSettings(FormSettings.tSettingsPages.ScanIn);
        }
        private void buttonConfigureWritingToExcel_Click(object sender, EventArgs e) {
            DoOpenSettings(FormSettings.tSettingsPages.ScanIn_WriteToExcel);
        }
        private void dataTableScanInBindingSource_ListChanged(object sender, ListChangedEventArgs e) {
            DoUpdateStatusBar();
        }
        private void buttonScanInRemoveDuplicates_Click(object sender, EventArgs e) {
            // Above 10000 rows the prompt adds a note that every page of the table is affected;
            // either way No is the default button and only Yes goes on.
            if(dataSetTags.DataTableScanIn.Count > 10000)
            {
                if (MessageBox.Show("Do you want to remove all duplicate tag IDs in the Scan In list?\r\nThis will remove all duplicate tag IDs in all pages in the Scan In database table.", "Remove Duplicates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            } else {
                if (MessageBox.Show("Do you want to remove all duplicate tag IDs in the Scan In list?", "Remove Duplicates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                    return;
                }
            }
            // Reached only after the user confirms with Yes.
            DoRemoveScanInDuplicates();
        }
        private void buttonScanInExportExcel_Click(object sender, EventArgs e) {
            DoExportExcel(dataGridViewScanIn, dataSetTags.DataTableScanIn, false, false, "", "Scanned Tag IDs", 1.0);
        }
        private void buttonScanInExportAccess_Click(object sender, EventArgs e) {
            DoExportMSAccess(dataGridViewScanIn, dataSetTags.DataTableScanIn, "ScanIn", false);
        }
        private void buttonScanInExportText_Click(object sender, EventArgs e) {
            DoExportText(dataGridViewScanIn, dataSetTags.DataTableScanIn, false);
        }

        private void buttonScanInClearList_Click(object sender, EventArgs e) {
            // Same two-level confirmation as duplicate removal: above 10000 rows the warning names
            // all pages, and No is the default.
            if (dataSetTags.DataTableScanIn.Count > 10000)
            {
                if (MessageBox.Show("Do you want to erase all tag IDs in the Scan In list?\r\nThis will erase all tag IDs in all pages in the Scan In database table.", "Erase Table", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            } else {
                if (MessageBox.Show("Do you want to erase all tag IDs in the Scan In list?", "Erase Table", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                    return;
                }
            }
            DoEraseScanIn();
        }

        private void buttonScanInColumnsFilterCustomColumns_Click(object sender, EventArgs e) {
            DoManageScanInCustomColumns();
        }

        private void buttonScanInManualEnter_Click(object sender, EventArgs e) {
            try {
                FEnterID AManualEnterID = new FEnterID(true, false, false);
                AManualEnterID.Text = "Enter Tag ID Manually";
                // The ID starts at 0, and a tag is added only when the dialog returns OK with an
                // ID above 0, so leaving 0 adds nothing.
                AManualEnterID.ATagID = 0;
                AManualEnterID.ATagDisplayFormat = tTagClass.tTagDisplayFormat.HEX;
                AManualEnterID.ANote = string.Empty;
                AManualEnterID.AFieldToFocus = 0;
                if (AManualEnterID.ShowDialog() == DialogResult.OK && AManualEnterID.ATagID > 0) {
                    tDecodedTag ATag = new tDecodedTag();
                    // A manual entry is stamped with the local time it was confirmed; only the
                    // time and the ID are set before it is added.
                    ATag.ScanDateTime = DateTime.Now;
                    ATag.TagID = AManualEnterID.ATagID;
                    DoAddNewScanInTag(ATag);
                }
            }
            catch { }
        }

        
        #region Scan In DataGrid

        private void toolStripMenuItemScanInSelectAll_Click(object sender, EventArgs e) {
            dataGridViewScanIn.SelectAll();
        }
        private void toolStripMenuItemScanInSortNone_Click(object sender, EventArgs e) {
            // Each sort item stores its key and then rebuilds the grid's data source so the new
            // order takes effect.
            ScanInListSortItem = tScanInSortItem.SortItem.SI_NONE;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortID_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_ID;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortScanTime_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_ScanDateTime;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortLookupPresent_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_LookupPresent;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortIsDuplicate_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_IsDuplicate;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortSiteID_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_SiteID;
            DoUpdateScanInDataSource();
        }
        private void toolStripMenuItemScanInSortSpecies_Click(object sender, EventArgs e) {
            ScanInListSortItem = tScanInSortItem.SortItem.SI_Species;
            DoUpdateScanInDataSource();
        }

        private void toolStripMenuItemScanInEdit_Click(object sender, EventArgs e) {
            DoEditScanInSelected();
        }
        private void toolStripMenuItemScanInExportExcel_Click(object sender, EventArgs e) {
            // The true argument, unlike the button version, limits the export to the selected
            // rows.
            DoExportExcel(dataGridViewScanIn, dataSetTags.DataTableScanIn, true, false, "", "Scanned Tag IDs", 1.0);
        }
        private void toolStripMenuItemScanInExportAccess_Click(object sender, EventArgs e) {
            DoExportMSAccess(dataGridViewScanIn, dataSetTags.DataTableScanIn, "ScanIn_Selected", true);
        }
        private void toolStripMenuItemScanInExportText_Click(object sender, EventArgs e) {
            DoExportText(dataGridViewScanIn, dataSetTags.DataTableScanIn, true);
        }
        private void toolStripMenuItemScanInDeleteSelected_Click(object sender, EventArgs e) {
            if (MessageBox.Show("Do you want to remove selected tag ID?", "Remove Selected ID", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                // The routine returns how many rows were removed; the status bar is refreshed only
                // when that count is above zero.
                int count = DoEraseScanInSelected();
                if (count > 0) {
                    DoUpdateStatusBar();
                    MessageBox.Show("Removed " + count.ToString() + " tag ID.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
                    MessageBox.Show("No tag ID removed.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Indexes the binding source, so ATagNum follows the grid's current sorted view, not the
        /// table's storage order; a bad index or a wrong row type returns null instead of throwing.
        /// </summary>
        DataSetTags.DataTableScanInRow DataBaseManager_GetScanInRow(int ATagNum) {
            try {
                return ((DataSetTags.DataTableScanInRow)((DataRowView)dataTableScanInBindingSource[ATagNum]).Row);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Maps zero-based column numbers 0 to 9 onto CustColumn01 to CustColumn10, so 2 reads
        /// CustColumn03. A DB-null field or a number outside 0 to 9 gives string.Empty, so callers
        /// never get null.
        /// </summary>
        static string DataBaseManager_GetCustomColumn(DataSetTags.DataTableScanInRow ATagsRow, int AColumnNum) {
            switch (AColumnNum) {
                case 0:
                    if (!ATagsRow.IsCustColumn01Null()) {
                        return ATagsRow.CustColumn01;
                    }
                    break;
                case 1:
                    if (!ATagsRow.IsCustColumn02Null()) {
                        return ATagsRow.CustColumn02;
                    }
                    break;
                case 2:
                    if (!ATagsRow.IsCustColumn03Null()) {
                        return ATagsRow.CustColumn03;
                    }
                    break;
                case 3:
                    if (!ATagsRow.IsCustColumn04Null()) {
                        return ATagsRow.CustColumn04;
                    }
                    break;
                case 4:
                    if (!ATagsRow.IsCustColumn05Null()) {
                        return ATagsRow.CustColumn05;
                    }
                    break;
                case 5:
                    if (!ATagsRow.IsCustColumn06Null()) {
                        return ATagsRow.CustColumn06;
                    }
                    break;
                case 6:
                    if (!ATagsRow.IsCustColumn07Null()) {
                        return ATagsRow.CustColumn07;
                    }
                    break;
                case 7:
                    if (!ATagsRow.IsCustColumn08Null()) {
                        return ATagsRow.CustColumn08;
                    }
                    break;
                case 8:
                    if (!ATagsRow.IsCustColumn09Null()) {
                        return ATagsRow.CustColumn09;
                    }
                    break;
                case 9:
                    if (!ATagsRow.IsCustColumn10Null()) {
                        return ATagsRow.CustColumn10;
                    }
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same 0 to 9 mapping as DataBaseManager_GetCustomColumn, storing null as an
        /// empty string; a column number outside that range writes nothing.
        /// </summary>
        static void DataBaseManager_WriteToCustomColumn(DataSetTags.DataTableScanInRow ATagsRow, int AColumnNum, string AData) {
            switch (AColumnNum) {
                case 0:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn01 = AData;
                    break;
                case 1:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn02 = AData;
                    break;
                case 2:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn03 = AData;
                    break;
                case 3:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn04 = AData;
                    break;
                case 4:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn05 = AData;
                    break;
                case 5:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn06 = AData;
                    break;
                case 6:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn07 = AData;
                    break;
                case 7:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn08 = AData;
                    break;
                case 8:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn09 = AData;
                    break;
                case 9:
                    if (AData == null) {
                        AData = string.Empty;
                    }
                    ATagsRow.CustColumn10 = AData;
                    break;
            }
        }

        private void checkedListBoxScanInColumnsFilter_ItemCheck(object sender, ItemCheckEventArgs e) {
            // Special case for GPS_Lat / GPS_Long
            // If Lat is unchecked, manually set to check
            if (e.Index == 3 && e.NewValue != CheckState.Checked) {
                checkedListBoxScanInColumnsFilter.SetItemCheckState(4, CheckState.Checked);
            }
            // If Long is unchecked, manually set Lat to check
            if (e.Index == 4 && e.NewValue != CheckState.Checked) {
                checkedListBoxScanInColumnsFilter.SetItemCheckState(3, CheckState.Checked);
            }
            // ItemCheck fires before the item's state changes, so the new state is taken from
            // e.NewValue, not from the list.
            DoUpdateScanInColumnVisible(e.Index, e.NewValue);
        }

        private void dataGridViewScanIn_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // A negative row index means a header was double-clicked, which has no data row behind
            // it.
            if (e.RowIndex < 0) {
                return;
            }
            try {
                DataGridViewRow gridRow = dataGridViewScanIn.Rows[e.RowIndex];
                // Selection is narrowed to the double-clicked row before its tag is looked up.
                dataGridViewScanIn.ClearSelection();
                gridRow.Selected = true;
                // The bound item may be the typed row itself or a DataRowView that wraps it; both
                // forms are accepted, and anything else throws into the empty catch.
                DataSetTags.DataTableScanInRow row = gridRow.DataBoundItem as DataSetTags.DataTableScanInRow;
                if (row == null) {
                    row = (DataSetTags.DataTableScanInRow)((DataRowView)gridRow.DataBoundItem).Row;
                }
                if (row != null) {
                    DoProgressShow(0, 1, "Searching In Lookup List...");
                    DoFindLookupRow(row.TagID);
                }
            }
            catch { }
            // The status bar is refreshed even when the lookup above failed.
            DoUpdateStatusBar();
        }

        private void dataGridViewScanIn_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            tCellFormatting.FormatCell_ScanIn(dataGridViewScanIn, e, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
        }
        private void dataGridViewScanIn_SelectionChanged(object sender, EventArgs e) {
            int count;
            // Rows.Count and SelectedRows.Count are read inside try blocks, and a failed read
            // counts as 0.
            try {
                count = dataGridViewScanIn.Rows.Count;
            } catch {
                count = 0;
            }
            int selected;
            try {
                selected = dataGridViewScanIn.SelectedRows.Count;
            } catch {
                selected = 0;
            }
            toolStripMenuItemScanInSelectAll.Enabled = count > 0;
            toolStripMenuItemScanInSort.Enabled = count > 0;

            // Editing and opening the map need exactly one selected row, while export and delete
            // need at least one; with three rows selected, export and delete are enabled but edit
            // and map are not.
            toolStripMenuItemScanInEditSelected.Enabled = selected == 1;
            toolStripMenuItemScanInOpenMap.Enabled = selected == 1;

            toolStripMenuItemScanInExportSelectedExcel.Enabled = selected > 0;
            toolStripMenuItemScanInExportSelectedAccess.Enabled = selected > 0;
            toolStripMenuItemScanInExportSelectedText.Enabled = selected > 0;

            toolStripMenuItemScanInDeleteSelected.Enabled = selected > 0;
        }
        private void toolStripMenuItemScanInOpenMap_Click(object sender, EventArgs e) {
            try {
                // The unconditional break at the end of the loop means only the first selected row
                // is handled.
                foreach (DataGridViewRow r in dataGridViewScanIn.SelectedRows) {
                    DataSetTags.DataTableScanInRow row;
                    if (r.DataBoundItem is DataSetTags.DataTableScanInRow) {
                        row = (DataSetTags.DataTableScanInRow)r.DataBoundItem;
                    } else {
                        row = (DataSetTags.DataTableScanInRow)((DataRowView)r.DataBoundItem).Row;
                    }
                    if(row != null)
                    {
                        // Both coordinates must be present; note that DoOpenGPSOnMap takes
                        // longitude first, then latitude.
                        if(!row.IsGPS_LatitudeNull() && !row.IsGPS_LongitudeNull()) {
                            DoOpenGPSOnMap(row.GPS_Longitude, row.GPS_Latitude);
                        } else {
                            MessageBox.Show("Missing GPS coordinates", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    break;
                }
            }
            catch { }
        }
        #endregion
        #endregion

        #region Download

        private void dataTableDownloadBindingSource_ListChanged(object sender, ListChangedEventArgs e) {
            DoUpdateStatusBar();
        }

        private void buttonsDownloadDownload_Click(object sender, EventArgs e) {
            FStartDownload AForm = new FStartDownload();
            // The dialog opens with the current duplicate and test-tag choices, which are saved
            // back only when it returns OK, right before downloading starts.
            AForm.F_DownloadDuplicates = F_DownloadDuplicates;
            AForm.F_DownloadTestTags = F_DownloadTestTags;
            if (AForm.ShowDialog() == DialogResult.OK) {
                F_DownloadDuplicates = AForm.F_DownloadDuplicates;
                F_DownloadTestTags = AForm.F_DownloadTestTags;
                DoStartDownloading();
            }
        }
        private void buttonDownloadStop_Click(object sender, EventArgs e) {
            DoCancelDownload();
        }
        private void buttonDownloadErase_Click(object sender, EventArgs e) {
            DoEraseReaderMemory();
        }
        private void buttonDownloadRemoveDuplicates_Click(object sender, EventArgs e) {
            // Same two-level confirmation as the Scan In version, applied to the Download table.
            if (dataSetTags.DataTableDownload.Count > 10000) {
                if (MessageBox.Show("Do you want to remove all duplicate tag IDs in the Download list?\r\nThis will remove all duplicate tag IDs in all pages in the Download database table.", "Remove Duplicates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                    return;
                }
            } else {
                if (MessageBox.Show("Do you want to remove all duplicate tag IDs in the Download list?", "Remove Duplicates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) {
                    return;
                }
            }
            DoRemoveDownloadDuplicates();
        }
        #endregion

        #region Lookup Form
        /// <summary>
        /// Declared private, so only code inside MainForm can subscribe to or raise this event.
        /// </summary>
        private event ApplicationProgrammingDataReceivedDelegate ApplicationProgrammingDataReceivedEvent;

        private event FEnterID.ScanIntoLookupEventHandler ScanIntoLookupEvent;

        #endregion
    }
}
