/*
 * Runs the form's connection and data-flow side: startup loading and saving of the database and
 * settings, the periodic timer, port discovery, opening and closing the serial, HID and Bluetooth
 * links, and sending and receiving bytes. Startup first restores settings and records and starts
 * the receiver worker, then a one-shot timer runs the license check and, on success, starts the
 * system timer. Received bytes go through DoRecBytes, which either hands them to a byte-level
 * protocol or builds text lines into RecCollection. The system timer then drains RecCollection and
 * the device queues into DoProcessReceived, which routes each line by the current mode. The flags
 * F_SerialOpened, F_HPRConnected and F_BT_Opened pick which link every send method writes to, and
 * DoStop clears them and closes the ports.
 */
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using DataColumn = System.Data.DataColumn;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using System.Text;
using System.Threading.Tasks;
using System.IO.Ports;
using System.Threading;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Loads settings, records and the port lists behind a splash window, starts the receiver
        /// worker and arms timerChk, which does the license check later. It must finish before
        /// DoChkTimerTick runs.
        /// </summary>
        private void DoStartupBeforeLicense()
        {
            // Done before the splash window is created, so any database move happens before
            // settings or records are read.
            DataBaseManager_CommonToUserTransition();

            // The second argument is true only when the running system was detected as 64-bit
            // Windows.
            FStart F = new FStart(tAssemblyAttributes.AssemblyDescription, (CurrentOperationSystem == tAssemblyAttributes.tOperationSystem.Win_x64));
            F.Show();
            // Update paints the splash window right away, and the short sleep gives it time to
            // show before the long loading steps block the UI thread.
            F.Update();
            Thread.Sleep(100);
            comboBoxReader.Enabled = false;
            comboBoxComSpeed.Enabled = false;
            comboBoxReader.Items.AddRange(tReader.ReaderTypeStr);
            comboBoxComSpeed.Items.AddRange(tCommSpeed.CommSpeedStr);
            
            try
            {
                try
                {
                    F.DoStatus("Loading settings...");
                    // A failure while loading settings is ignored, so startup goes on with
                    // whatever values AppSettings already holds.
                    AppSettings_Load();
                } catch { };

                F_DisplayRawCommunication = AppSettings.DisplayRawCommunication;

                try
                {
                    // The binding sources are detached before the tables are reloaded, so the
                    // grids do not react to each row while the database is being filled.
                    dataTableScanInBindingSource.DataSource = null;
                    dataTableLookupBindingSource.DataSource = null;
                    dataTableDownloadBindingSource.DataSource = null;

                    DoLoadScanInColumnsAndFilters();
                    DoLoadDownloadColumnsAndFilters();

                    F.DoStatus("Loading records...");
                    DataBaseManager_DoLoadDatabase();

                    F.DoStatus("Loading downloaded records...");
                    // A download row is kept only if it has both a scan time and a download time.
                    // A row missing either one is deleted here.
                    foreach (DataSetTags.DataTableDownloadRow row in dataSetTags.DataTableDownload.Rows)
                    {
                        if (row.IsScanDateTimeNull())
                        {
                            row.Delete();
                        }
                        else if (row.IsDownloadDateTimeNull())
                        {
                            row.Delete();
                        }
                    }
                }
                catch
                {
                    // If anything in the loading block throws, every table in the dataset is
                    // emptied, so the form starts with no records instead of partly loaded ones.
                    dataSetTags.Clear();
                }

                DoWriteCustomColumnsToSettings();

                // Registers the form's window handle for USB device notifications, then subscribes
                // to the device list event before GetDevices fills it.
                devNotifyHandle = USBDevice.RegisterDeviceNotification(this.Handle);
                USBDevice.AvailableDevices += new HPRAvailableDevices(USBDevice_AvailableDevices);
                USBDevice.GetDevices();
                DeviceManager_Initialize();

                int AIndex;

                // Reader combobox
                AIndex = AppSettings.Reader_Index;
                // A saved index is used only if it falls within the list. Otherwise CurrentReader
                // keeps its current value, so a corrupt or out-of-range setting cannot select a
                // missing entry.
                if (AIndex >= 0 && comboBoxReader.Items.Count > 0 && comboBoxReader.Items.Count > AIndex)
                {
                    CurrentReader = (tReader.ReaderType)AIndex;
                }
                comboBoxReader.SelectedIndex = (int)CurrentReader;

                // COM PORT combobox
                string APort = AppSettings.ComPort_Name;
                // The saved port name is applied only if it matches an item exactly. The text set
                // here is what DoComRefresh later reads as the previous selection when DoStop
                // rebuilds the list.
                foreach (string AString in comboBoxSerial.Items)
                {
                    if (AString.Equals(APort))
                    {
                        comboBoxSerial.Text = APort;
                        break;
                    }
                }

                // COM SPEED combobox
                AIndex = AppSettings.ComSpeed_Index;
                if (AIndex >= 0 && comboBoxComSpeed.Items.Count > 0 && comboBoxComSpeed.Items.Count > AIndex)
                {
                    CurrentSerialSpeed = (tCommSpeed.CommSpeed)AIndex;
                }
                comboBoxComSpeed.SelectedIndex = (int)CurrentSerialSpeed;

                // SCAN IN Site ID combobox
                comboBoxScanInSiteID.Items.Clear();
                // The site IDs are stored as one string joined with '¡', the same separator
                // DoFormClosing uses when saving them.
                comboBoxScanInSiteID.Items.AddRange(AppSettings.ScanIn_SiteIDs.Split('¡'));
                AIndex = AppSettings.ScanIn_SiteID_Index;
                if (AIndex >= 0  && comboBoxScanInSiteID.Items.Count>0 && comboBoxScanInSiteID.Items.Count > AIndex)
                {
                    comboBoxScanInSiteID.SelectedIndex = AIndex;
                }

                // SCAN IN Species combobox
                comboBoxScanInSpecies.Items.Clear();
                // Until a custom species list has been saved, the built-in default list is shown
                // with its first entry selected. DoFormClosing always sets the custom flag, so
                // after the first close the saved list is used.
                if (AppSettings.ScanIn_Species_F_Custom)
                {
                    comboBoxScanInSpecies.Items.AddRange(AppSettings.ScanIn_Species.Split('¡'));
                    AIndex = AppSettings.ScanIn_Species_Index;
                    if (AIndex >= 0 && comboBoxScanInSpecies.Items.Count > 0 && comboBoxScanInSpecies.Items.Count > AIndex)
                    {
                        comboBoxScanInSpecies.SelectedIndex = AIndex;
                    }
                }
                else
                {
                    comboBoxScanInSpecies.Items.AddRange(tFish.DefaultSpecies);
                    comboBoxScanInSpecies.SelectedIndex = 0;
                }

                DoLookupInitColumns();

                backgroundWorkerReceiver.WorkerReportsProgress = true;
                backgroundWorkerReceiver.WorkerSupportsCancellation = true;
                // The handlers are attached before RunWorkerAsync, so the worker's progress and
                // completion events are already wired when it starts.
                backgroundWorkerReceiver.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerReceiver_DoWork);
                backgroundWorkerReceiver.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerReceiver_ProgressChanged);
                backgroundWorkerReceiver.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerReceiver_RunWorkerCompleted);
                backgroundWorkerReceiver.RunWorkerAsync();

                F.DoStatus("Updating lookup list...");
                DoUpdateLookups();

                F.DoStatus("Checking for duplicates...");
                DoUpdateScanInDuplicates();
                DoUpdateDownloadDuplicates();

                DoUpdateScanInDataSource();
                DoUpdateLookupDataSource();
                DoUpdateDownloadDataSource();

                // Ends startup in the disconnected state: it updates the connection controls and
                // the status bar and rebuilds the port list.
                DoStop();

                toolStripStatusLabelStatus.Text = "Validating License...";
                // The license check does not run here. It runs on the first tick of timerChk, in
                // DoChkTimerTick.
                timerChk.Enabled = true;
            }
            finally
            {
                // The splash window is closed even if a startup step throws, unless it has already
                // been disposed.
                if (!F.IsDisposed)
                {
                    F.Close();
                }
            }
        }

        /// <summary>
        /// Reached only after a passed license check. Starting timerSystem begins the periodic
        /// receive processing, autosave and status work.
        /// </summary>
        private void DoStartupAfterLicense()
        {
            toolStripStatusLabelStatus.Text = "Ready";

            timerSystem.Enabled = true;
        }

        /// <summary>
        /// Runs the shutdown sequence: close the connection, ask the receiver worker to stop, save
        /// the database, and write the control values back into the settings.
        /// </summary>
        private void DoFormClosing()
        {
            DoStop();

            if (backgroundWorkerReceiver.IsBusy)
            {
                // CancelAsync only sets a cancellation request. The worker has to notice it, so it
                // may still be running while the rest of this method executes.
                backgroundWorkerReceiver.CancelAsync();
            }

            dataGridViewScanIn.DataSource = null;
            dataGridViewLookup.DataSource = null;
            dataGridViewDownload.DataSource = null;
            
            DataBaseManager_DoSaveDatabase();

            AppSettings.Reader_Index = comboBoxReader.SelectedIndex;

            // The stored port is the combobox's display text, for example "COM3  Unknown Device".
            // DoComRefresh compares against that same display form when it restores the selection.
            AppSettings.ComPort_Name = comboBoxSerial.Text;
            AppSettings.ComSpeed_Index = comboBoxComSpeed.SelectedIndex;

            string[] EQList;

            EQList = new string[comboBoxScanInSiteID.Items.Count];
            comboBoxScanInSiteID.Items.CopyTo(EQList, 0);
            // Both lists are joined with '¡', so an item that itself contains '¡' would split into
            // two items when the settings are loaded again.
            AppSettings.ScanIn_SiteIDs = string.Join("¡", EQList);
            AppSettings.ScanIn_SiteID_Index = comboBoxScanInSiteID.SelectedIndex;

            EQList = new string[comboBoxScanInSpecies.Items.Count];
            comboBoxScanInSpecies.Items.CopyTo(EQList, 0);
            AppSettings.ScanIn_Species = string.Join("¡", EQList);
            AppSettings.ScanIn_Species_Index = comboBoxScanInSpecies.SelectedIndex;
            AppSettings.ScanIn_Species_F_Custom = true;

            DoWriteCustomColumnsToSettings();

            DoWriteScanInFiltersToSettings();
            DoWriteDownloadFiltersToSettings();

            AppSettings.DownloadExportExcelSeparateFiles = checkBoxDownloadExportExcelSeparateFiles.Checked;

            AppSettings_Store();
        }

        private void DoChkTimerTick()
        {
            // Stopping the timer first makes the license check one-shot. On failure the form
            // closes, and on success the system timer takes over.
            timerChk.Stop();            
            if (!ALicense.DoProcessStartup())
            {
                Close();
            }
            else
            {
                DoStartupAfterLicense();
            }
        }

        /// <summary>
        /// One pass of the periodic work: drain the receive queues for up to 100 ms, autosave,
        /// update the status bar, track download and erase completion, then tick the device manager
        /// and protocol. The timer is stopped at the start and restarted at the end, so a long pass
        /// never overlaps the next tick.
        /// </summary>
        private void DoSystemTimerTick()
        {
            timerSystem.Stop();

            long AEndTimeOut;
            DateTime ANow;

            try
            {
                // F_RedDot is cleared at the start of every tick.
                F_RedDot = false;
                ANow = DateTime.Now;
                AEndTimeOut = ANow.Ticks + TimeSpan.FromMilliseconds(100).Ticks;
                // Each pass takes at most 21 lines from each line queue, because the counter is
                // pre-incremented and the break fires at 22. It also takes at most MAX_DEV_LEN + 1
                // raw bytes. This keeps one busy queue from starving the other inside the 100 ms
                // window.
                while (DateTime.Now.Ticks < AEndTimeOut)
                {
                    int k0 = 0;
                    int k1 = 0;
                    if (F_HPRConnected && AHPRDevice != null)
                    {
                        string recItem;
 
                        while (HPRDevice.RecQueue.TryDequeue(out recItem))
                        {
                            DoProcessReceived(recItem);
                            if (++k0 > 20)
                            {
                                break;
                            }
                        }
                        byte b;
                        while (HPRDevice.ByteQueue.TryDequeue(out b))
                        {
                            // Raw bytes from the device queue are only forwarded to the traffic
                            // display here. They are not parsed into lines.
                            TrafBox.TrafQueue.Enqueue(b);
                            if (++k1 > MAX_DEV_LEN)
                            {
                                break;
                            }
                        }
                    }
                    string recItem2;

                    int k2 = 0;
                    while (RecCollection.TryDequeue(out recItem2))
                    {
                        DoProcessReceived(recItem2);
                        if (++k2 > 20)
                        {
                            break;
                        }
                    }
                    
                    // If a pass took nothing from any queue, the loop ends early instead of
                    // spinning for the rest of the 100 ms. The empty string passed to
                    // DoProcessReceived is ignored there, because that method only acts on
                    // non-empty text.
                    if (k1 <= 0 && k0 <= 0 && k2 <= 0)
                    {
                        DoProcessReceived(string.Empty);
                        break;
                    }
                }

                // CommBufferUsed is the number of lines still waiting after this tick's draining,
                // from RecCollection plus the device queue when that link is connected.
                CommBufferUsed = RecCollection.Count;
                if (F_HPRConnected && AHPRDevice != null)
                {
                    CommBufferUsed += HPRDevice.RecQueue.Count;
                }



            }
            catch
            {
            }


            try
            {
                // Autosave is skipped while a download or an erase is running. Otherwise the
                // database is saved at most once every 10 minutes of wall-clock time, measured
                // from LastAutosaveTick.
                if (!F_DownloadActive && !F_EraseActive)
                {
                    if (DateTime.Now.Ticks > (LastAutosaveTick+TimeSpan.FromMinutes(10).Ticks))
                    {
                        DataBaseManager_DoSaveDatabase();
                        LastAutosaveTick = DateTime.Now.Ticks;
                    }
                }
            }
            catch
            {
            }
            
            DoUpdateStatusBar();

            try
            {
                // The summary is shown on the tick after F_DownloadFinished is set.
                // DoStopEraseDownload runs first, so the download has ended before the modal box
                // blocks the UI thread.
                if (F_DownloadActive && F_DownloadFinished)
                {
                    DoStopEraseDownload();
                    if (DownloadErrorString.Length > 0)
                    {
                        MessageBox.Show("Download error.\r\n" + DownloadErrorString, "Memory Download", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(
                            "Download complete.                                \r\n" +
                            "\r\n" +
                            "Downloaded tag IDs:\r\n" +
                            "    Total: " + DownloadedTagsCount.ToString() + "\r\n" +
                            "    Test Tags: " + DownloadedTestTagsCount.ToString() + "\r\n" +
                            "    Duplicates: " + DownloadedDuplictesCount.ToString() + "\r\n" +
                            "\r\n" +
                            "Added to the list:\r\n" +
                            "    Total: " + DownloadedAddedToListTagsCount.ToString() + "\r\n" +
                            "    Test Tags: " + DownloadedAddedToListTestTagsCount.ToString() + "\r\n" +
                            "    Duplicates: " + DownloadedAddedToListDuplicatesCount.ToString(), "Memory Download", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // DownloadTimer counts down once per tick, and reaching zero marks the download
                // finished. For example, a value of 3 ends the download on the third tick from
                // now, and the summary appears on the tick after that.
                if (DownloadTimer != 0)
                {
                    if (--DownloadTimer == 0)
                    {
                        F_DownloadFinished = true;
                    }
                }
                
                if (F_EraseActive)
                {
                    if (F_EraseFinished)
                    {
                        DoStopEraseDownload();
                        if (F_EraseCanceled)
                        {
                            // The logger-type readers listed here get "Logger" wording and the
                            // others get "Reader" wording. The same split is used for the success
                            // message below.
                            switch (CurrentReader)
                            {
                                case tReader.ReaderType.ML401:
                                case tReader.ReaderType.BLERM310:
                                case tReader.ReaderType.HPR_1_8_PLUS2_ldp:
                                case tReader.ReaderType.HPR_2_8_plus_LDP:
                                    MessageBox.Show("Logger memory erase cancelled.", "Erase Logger Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                default:
                                    MessageBox.Show("Reader memory erase cancelled.", "Erase Reader Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                            }
                        }
                        else
                        {
                            switch (CurrentReader)
                            {
                                case tReader.ReaderType.ML401:
                                case tReader.ReaderType.BLERM310:
                                case tReader.ReaderType.HPR_1_8_PLUS2_ldp:
                                case tReader.ReaderType.HPR_2_8_plus_LDP:
                                    MessageBox.Show("Logger memory erased.", "Erase Logger Memory", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                default:
                                    MessageBox.Show("Reader memory erased.", "Erase Reader Memory", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // While the erase has not finished, EraseTimer counts ticks down. When it
                        // reaches zero the erase is stopped and reported as no response. Unlike
                        // the message lists above, this one gives logger wording only to ML401 and
                        // BLERM310.
                        if (EraseTimer == 0)
                        {
                            DoStopEraseDownload();
                            switch (CurrentReader)
                            {
                                case tReader.ReaderType.ML401:
                                case tReader.ReaderType.BLERM310:
                                    MessageBox.Show("Logger not responding.\r\nPlease restart your device and repeat the process.", "Erase Logger Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                default:
                                    MessageBox.Show("Reader not responding.\r\nPlease restart your reader and repeat the process.", "Erase Reader Memory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                            }
                        }
                        else
                        {
                            EraseTimer--;
                        }
                    }
                }
            }
            catch
            {
            }

            DeviceManager_SystemTimerTick();

            // Both ticks run after the receive and status work, and before the timer is restarted.
            CommProtocolClass.TimerTick();

            timerSystem.Start();
        }

        /// <summary>
        /// Rebuilds two lists that share indexes: AComPorts holds the name used to open the port,
        /// and AComPortNames holds the text shown in comboBoxSerial. It then restores the previous
        /// selection if that text is still offered, or else selects the first entry.
        /// </summary>
        private void DoComRefresh()
        {
            int APortNum;

            string APrevPort;

            APrevPort = comboBoxSerial.Text;

            AComPorts.Clear();
            AComPortNames.Clear();
            comboBoxSerial.Items.Clear();

            // HID devices
            try
            {
                // HID devices are listed first, and only when the current reader type allows HID.
                // Every HID device gets the same open name, devHPRListName, and is told apart only
                // by its display text.
                if (tReader.HIDPortsAllowed[(int)CurrentReader])
                {
                    if (usbs.Count > 0)
                    {
                        foreach (HPRDeviceInfo i in usbs)
                        {
                            AComPorts.Add(devHPRListName);
                            AComPortNames.Add(i.ToString());
                        }
                    }
                }
            }
            catch
            {
            }

            List<string> L10, L11;

            // L10 is the list of serial ports which belong to the HPR
            // if ComPortNamesByVIDPID() fails, the list is left empty
            try
            {
                // Keeps only names of the form "COM" plus a number. For example, "COM12" passes,
                // while "COM" or "COMx" is dropped. Any failure leaves the list empty, so no port
                // is treated as belonging to this reader.
                L10 = ComPortNamesByVIDPID("25E5", "0139").Where(x => (x != null) && (x.Length > 3) && (x.Substring(0, 3).Equals("COM")) && (int.TryParse(x.Substring(3, x.Length - 3), out APortNum))).ToList<string>();
            }
            catch
            {
                L10 = new List<string>();
            }


            // we gather available serial port
            try
            {
                L11 = System.IO.Ports.SerialPort.GetPortNames().ToList<string>();
            }
            catch
            {
                L11 = new List<string>();
            }

            if (L11.Count > 0)
            {

                string L12;

                // Makes three passes over the same port names, so the combobox lists them in this
                // order: matching reader ports, then other ports with a registry name, then ports
                // with no registry name. The reader-type tables decide which groups are allowed.
                for (int i = 0; i < 3; i++)
                {
                    foreach (string L13 in L11)
                    {
                        if (L13.Length > 0)
                        {
                            try
                            {
                                // The regex pulls "COMn" (or a Mono "/dev/tty..." name) out of names that
                                // carry extra characters, and the Contains check below stops a port being
                                // listed twice across the passes.
                                Match match = Regex.Match(L13, @"\bCOM\d+\b|^/dev/tty\w+$");
                                if (match.Success)
                                {
                                    L12 = match.Value;

                                    if (L12.Length > 0)
                                    {
                                        // we skip serial ports which are already in the list
                                        if (!AComPorts.Contains(L12))
                                        {
                                            // making a friendly name for this serial port
                                            string L14 = "";
                                            // If the registry lookup fails, L14 stays empty, and
                                            // the port can then appear only in the third pass as
                                            // "Unknown Device".
                                            try { L14 = DoGetComRegistryName(L12); } catch { }

                                            switch (i)
                                            {
                                                case 0:
                                                    // Velnoria HPR Lite Readers add
                                                    if ((L14.Length > 0) && (L10.Contains(L12)) && tReader.HPRLiteAllowed[(int)CurrentReader])
                                                    {
                                                        AComPorts.Add(L12);
                                                        // The display text is the port name, two spaces,
                                                        // then a fixed label, for example "COM5  " followed
                                                        // by the label.
                                                        AComPortNames.Add(L12 + "  "+ "Velnoria HPR Lite Reader");
                                                    }
                                                    break;
                                                case 1:
                                                    if ((L14.Length > 0) && (!L10.Contains(L12)) && tReader.RegularSerialPortAllowed[(int)CurrentReader])
                                                    {
                                                        AComPorts.Add(L12);
                                                        AComPortNames.Add(L12 + "  " + L14);
                                                    }
                                                    break;
                                                case 2:
                                                    if ((L14.Length == 0) && (!L10.Contains(L12)) && tReader.RegularSerialPortAllowed[(int)CurrentReader])
                                                    {
                                                        AComPorts.Add(L12);
                                                        AComPortNames.Add(L12 + "  Unknown Device");
                                                    }
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                }
            }

            // The previous selection is matched against the full display text, so if a port's
            // registry name changed, the match fails and the first entry is selected.
            if (AComPortNames.Count > 0)
            {
                bool LComboIndexChanged = false;
                foreach (string ISrings in AComPortNames)
                {
                    comboBoxSerial.Items.Add(ISrings);
                    if (!LComboIndexChanged)
                    {
                        if (ISrings == APrevPort)
                        {
                            comboBoxSerial.SelectedIndex = comboBoxSerial.Items.Count - 1;
                            LComboIndexChanged = true;
                        }
                    }
                }
                if (!LComboIndexChanged)
                {
                    if (comboBoxSerial.Items.Count > 0)
                    {
                        comboBoxSerial.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only if the name of the configured serial port is still in the system's
        /// current port list. It returns false if enumeration fails.
        /// </summary>
        private bool DoCheckComm()
        {
            List<string> ACommPortsList;
            try
            {
                ACommPortsList = System.IO.Ports.SerialPort.GetPortNames().ToList<string>();
            }
            catch
            {
                ACommPortsList = new List<string>();
            }

            if (ACommPortsList.Count > 0)
            {
                foreach (string AString in ACommPortsList)
                {
                    if (AString.Equals(ASerialPort.PortName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool DoCheckHPR()
        {
            return true;
        }

        /// <summary>
        /// Closes any open connection, then opens the given device. Only the USB_HID type creates a
        /// device here, and the COM_PORT case leaves nothing connected.
        /// </summary>
        private void DoHPRStart(HPRDeviceInfo ADeviceInfo)
        {
            DoStop();
            try
            {
                switch (ADeviceInfo.Type)
                {
                    case HPRDeviceInfo.HPRConnType.USB_HID:
                        AHPRDevice = new USBDevice(ADeviceInfo);
                        if (AHPRDevice.Connected)
                        {
                            // The connected flag is set before DeviceManager_DoUponConnection,
                            // because that code and the send methods choose their target link by
                            // these flags.
                            F_HPRConnected = true;
                            DeviceManager_DoUponConnection();
                        }
                        else
                        {
                            // A failed open calls DoStop again, which resets the UI and refreshes
                            // the port list before the error is shown.
                            DoStop();
                            MessageBox.Show("Unable to open HID port.\r\nUse REFRESH button to update the list of available ports.", "HID Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                    case HPRDeviceInfo.HPRConnType.COM_PORT:
                        break;
                }
            }
            catch
            {
                DoStop();
                MessageBox.Show("Unable to open HID port", "HID Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Opens the serial port selected in comboBoxSerial at the speed selected in
        /// comboBoxComSpeed. Any failure closes everything again and shows an error.
        /// </summary>
        private void DoSerialStart()
        {
            DoStop();

            int APortNum;
            string APortName;
            string AFriendlyName;

            try
            {
                // The three checks each throw into the catch below, so a missing selection, or a
                // selection past either of the two index-matched lists, ends with the same "not
                // selected" message. A speed index of -1 throws from the table lookup and gives
                // that same message.
                if (comboBoxSerial.SelectedIndex < 0)
                {
                    throw new System.Exception();
                }

                if (AComPorts.Count <= comboBoxSerial.SelectedIndex)
                {
                    throw new System.Exception();
                }

                if (AComPortNames.Count <= comboBoxSerial.SelectedIndex)
                {
                    throw new System.Exception();
                }

                // Despite the variable's name, this is the baud rate, taken from the speed table
                // at the selected index.
                APortNum = tCommSpeed.CommSpeedValue[comboBoxComSpeed.SelectedIndex];
                AFriendlyName = AComPortNames[comboBoxSerial.SelectedIndex];

                APortName = AComPorts[comboBoxSerial.SelectedIndex];

            }
            catch
            {
                MessageBox.Show("Serial port not selected", "Serial Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                ASerialPort.PortName = APortName;
                ASerialPort.BaudRate = APortNum;

                // Every reader type currently falls to default, so all of them use the shared
                // parity, data bits, stop bits and handshake values.
                switch (CurrentReader)
                {
                    default:
                        ASerialPort.Parity = AComParity;
                        ASerialPort.DataBits = AComDataBits;
                        ASerialPort.StopBits = AComStopBits;
                        ASerialPort.Handshake = AComHandshake;
                        break;
                }

                ASerialPort.DtrEnable = false;
                // DTR is always off. RTS is on or off depending on the reader type's entry in
                // SerialRTSEnabled.
                ASerialPort.RtsEnable = tReader.SerialRTSEnabled[(int)CurrentReader];

                ASerialPort.ReadTimeout = 500;
                ASerialPort.WriteTimeout = 500;

                // A 1 MiB read buffer and a 64 KiB write buffer give room for large memory
                // downloads. Reads and writes time out after 500 ms.
                ASerialPort.ReadBufferSize = 1048576;
                ASerialPort.WriteBufferSize = 65536;

                ASerialPort.Open();
                if (!ASerialPort.IsOpen)
                {
                    throw new System.Exception();
                }
                // Bytes left over from before the open are thrown away, and only then is
                // F_SerialOpened set, so the device manager starts from an empty input buffer.
                ASerialPort.DiscardInBuffer();
                F_SerialOpened = true;

                DeviceManager_DoUponConnection();
            }
            catch
            {
                DoStop();
                MessageBox.Show("Unable to open serial port:\r\n" + AFriendlyName, "Serial Port", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// True when any of the three links is flagged as open. A Bluetooth link also needs a
        /// non-null client.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                if (F_HPRConnected)
                {
                    return true;
                }
                if (F_SerialOpened)
                {
                    return true;
                }
                if (F_BT_Opened && BT_Client != null)
                {
                    return true;
                }
                return false;
            }
        }

        private bool IsSerialConnected()
        {
            return F_SerialOpened;
        }

        /// <summary>
        /// Tears down every link and returns the UI to the disconnected state. The
        /// F_ComPortsStopping guard makes a nested call made while teardown is running return at
        /// once, and the finally block always clears it.
        /// </summary>
        private void DoStop()
        {

            if (F_ComPortsStopping)
            {
                return;
            }
            F_ComPortsStopping = true;
            try
            {
                try
                {
                    // The device manager is told about the disconnection and the threads are
                    // stopped before the links close, so nothing is still using a port while it is
                    // closed. A failure in these two steps does not stop the teardown.
                    DeviceManager_DoUponDisconnection();
                    DoStopThreads();
                }
                catch
                {
                }

                CommStatus = string.Empty;
                if (F_HPRConnected)
                {
                    try
                    {
                        // Each flag is cleared before its link is closed, so send methods stop
                        // choosing that link even if Close or Dispose throws.
                        F_HPRConnected = false;
                        if (AHPRDevice != null)
                        {
                            AHPRDevice.Dispose();
                            AHPRDevice = null;
                        }
                    }
                    catch
                    {
                    }
                }

                if (F_SerialOpened)
                {
                    try
                    {
                        F_SerialOpened = false;
                        ASerialPort.Close();
                    }
                    catch
                    {
                    }
                }

                if (F_BT_Opened)
                {
                    try
                    {
                        F_BT_Opened = false;
                        BT_Client.Close();
                        BT_Stream.Close();
                    }
                    catch
                    {
                    }
                }

                // DoComRefresh reads the reader type's port rules, so after disconnecting, the
                // list matches the current reader selection.
                DoConnectionControl();

                DoUpdateStatusBar();
                DoComRefresh();

            }
            catch
            {
            }
            finally
            {
                F_ComPortsStopping = false;
            }
        }

        // writes the whole byte array to the port
        private void _doSendArray(byte[] AByteArray)
        {
            // Writes to exactly one link, in this order of priority: serial, then HID, then
            // Bluetooth. If the serial port is open but its stream cannot write, the data is
            // dropped and nothing is tried on the other links. Any exception calls DoStop, which
            // closes every link.
            try
            {
                if (F_SerialOpened)
                {
                    if (ASerialPort.BaseStream.CanWrite)
                    {
                        ASerialPort.BaseStream.Write(AByteArray, 0, AByteArray.Length);
                    }
                    return;
                }
                if (F_HPRConnected && AHPRDevice != null)
                {
                    AHPRDevice.Send(AByteArray);
                    return;
                }
                if (F_BT_Opened && BT_Client != null && BT_Client.Connected && BT_Stream.CanWrite)
                {
                    BT_Stream.Write(AByteArray, 0, AByteArray.Length);
                }
            }
            catch
            {
                DoStop();
            }
        }

        // writes specified amount of bytes from the beginning of the byte array to the port

        private void _doSendArray(byte[] AByteArray, int ALength)
        {
            try
            {
                if (F_SerialOpened)
                {
                    if (ASerialPort.BaseStream.CanWrite)
                    {
                        ASerialPort.BaseStream.Write(AByteArray, 0, ALength);
                    }
                    return;
                }
                if (F_HPRConnected && AHPRDevice != null)
                {
                    AHPRDevice.Send(tUtils.SubArray<byte>(AByteArray, 0, ALength));
                    return;
                }
                if (F_BT_Opened && BT_Client != null && BT_Client.Connected && BT_Stream.CanWrite)
                {
                    BT_Stream.Write(AByteArray, 0, ALength);
                }
            }
            catch
            {
                DoStop();
            }
        }

        /// <summary>
        /// Neither this method nor DoSendString echoes to the traffic display. Only DoSendArray
        /// does that.
        /// </summary>
        private void DoSendByte(byte AByte)
        {
            byte[] AArray = new byte[1];
            AArray[0] = AByte;
            _doSendArray(AArray);
        }

        /// <summary>
        /// The text is encoded as UTF-8 with no terminator added. Null or empty text sends nothing.
        /// </summary>
        private void DoSendString(string AString)
        {
            if (AString != null && AString.Length > 0)
            {
                var AArray = System.Text.Encoding.UTF8.GetBytes(AString);
                if (AArray != null && AArray.Length > 0)
                {
                    _doSendArray(AArray);
                }
            }
        }

        /// <summary>
        /// Sends the array, then, when transmitted traffic is shown and raw display is on, echoes
        /// it as hex. For example, { 0x1A, 0x05 } appears as "&gt; 1A 05" followed by CR LF.
        /// </summary>
        private void DoSendArray(byte[] AArray)
        {
            if (AArray != null && AArray.Length > 0)
            {
                _doSendArray(AArray);
                if (!F_TrafBoxHideTransmitted)
                {
                    if (F_DisplayRawCommunication)
                    {
                        // we send data starting from 0 position up to the end of the array
                        for (int i = 0; i < AArray.Length; i++)
                        {
                            if (i == 0)
                            {
                                TrafBox.TrafQueue.Enqueue((byte)0x3E);
                            }
                            TrafBox.TrafQueue.Enqueue((byte)0x20);
                            var S = AArray[i].ToString("X2");
                            TrafBox.TrafQueue.Enqueue((byte)S[0]);
                            TrafBox.TrafQueue.Enqueue((byte)S[1]);
                        }
                        TrafBox.TrafQueue.Enqueue((byte)0x0D);
                        TrafBox.TrafQueue.Enqueue((byte)0x0A);
                    }
                }
            }
        }

        /// <summary>
        /// Sends four fixed control bytes as four separate writes. On the serial link each one is
        /// its own stream write.
        /// </summary>
        private void DoSendQUIT()
        {
            DoSendByte(0x11);
            DoSendByte(0x15);
            DoSendByte(0x09);
            DoSendByte(0x14);
        }

        /// <summary>
        /// These static versions are for use off the UI thread. They write with SerialPort.Write
        /// instead of the stream, and a failure is swallowed without calling DoStop, so the link
        /// flags stay as they were.
        /// </summary>
        public static void DoThreadSendByte(byte AByte)
        {
            _doThreadSendArray(new byte[] { AByte });
        }

        private static void _doThreadSendArray(byte[] AArray)
        {
            try
            {
                if (F_SerialOpened)
                {
                    ASerialPort.Write(AArray, 0, AArray.Length);
                    return;
                }
                if (F_HPRConnected && AHPRDevice != null)
                {
                    AHPRDevice.Send(AArray);
                    return;
                }
                if (F_BT_Opened && BT_Client != null && BT_Client.Connected && BT_Stream.CanWrite)
                {
                    BT_Stream.Write(AArray, 0, AArray.Length);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Behaves like DoSendArray, with the same hex echo, but sends through the static thread
        /// path.
        /// </summary>
        public void DoThreadSendArray(byte[] AArray)
        {
            if (AArray != null && AArray.Length > 0)
            {
                _doThreadSendArray(AArray);
                if (!F_TrafBoxHideTransmitted)
                {
                    if (F_DisplayRawCommunication)
                    {
                        // we send data starting from 0 position up to the end of the array
                        for (int i = 0; i < AArray.Length; i++)
                        {
                            if (i == 0)
                            {
                                TrafBox.TrafQueue.Enqueue((byte)0x3E);
                            }
                            TrafBox.TrafQueue.Enqueue((byte)0x20);
                            var S = AArray[i].ToString("X2");
                            TrafBox.TrafQueue.Enqueue((byte)S[0]);
                            TrafBox.TrafQueue.Enqueue((byte)S[1]);
                        }
                        TrafBox.TrafQueue.Enqueue((byte)0x0D);
                        TrafBox.TrafQueue.Enqueue((byte)0x0A);
                    }
                }
            }
        }
        /// <summary>
        /// A null string is not checked here. UTF8.GetBytes is called on it directly.
        /// </summary>
        public static void DoThreadSendString(string AString)
        {
            _doThreadSendArray(System.Text.Encoding.UTF8.GetBytes(AString));
        }

        public static void DoThreadSendQUIT()
        {
            DoThreadSendByte(0x11);
            DoThreadSendByte(0x15);
            DoThreadSendByte(0x09);
            DoThreadSendByte(0x14);
        }

        /// <summary>
        /// Handles the first ACount bytes of a received buffer. When an enabled byte-level protocol
        /// consumes a byte, that byte skips the text handling. Otherwise CR ends a line, LF and BS
        /// are only echoed, printable ASCII 32 to 126 is echoed and added to the line, and every
        /// other byte is dropped.
        /// </summary>
        private void DoRecBytes(byte[] ABuffer, int ACount)
        {
            if (ACount > 0)
            {
                byte B;
                for (int i = 0; i < ACount; i++)
                {
                    B = ABuffer[i];
                    if (F_EnableVelnoriaLowLevelProtocol)
                    {
                        // When the protocol reports a complete frame, the frame is queued and a
                        // task marshals a drain of the queue onto the UI thread with Invoke. One
                        // drain can handle frames queued by several callbacks, so a later drain
                        // may find the queue empty.
                        if (CommProtocolClass.VelnoriaLowLevelProtocol(B, (byteArr) => {
                            LowLevelRecCollection.Enqueue(byteArr);
                            Task.Factory.StartNew(()=> {
                                return this.Invoke((MethodInvoker)(() => {
                                    byte[] recItem;
                                    while (LowLevelRecCollection.TryDequeue(out recItem))
                                    {
                                        DeviceManager_ProcessLowLevelReceived(recItem);
                                    }
                                }));
                            });
                        }))
                        {
                            continue;
                        }
                    }
                    else if (F_EnableAgridentBytesProtocol)
                    {
                        // Only one byte-level protocol applies, because the first one takes
                        // precedence when both flags are set.
                        if (CommProtocolClass.AgridentProtocol(B, (byteArr, rawArr) => {
                            DoProcessAgridentFrame(byteArr, rawArr);
                            }))
                        {
                            continue;
                        }
                    }
                    // For example, the bytes 'A', 'B', 13, 10 queue the line "AB". The CR and LF
                    // are echoed but never added to the line text.
                    if (B == 13)
                    {
                        string L1 = RecBuilder.ToString();

                        if (!F_TrafBoxHideReceived)
                        {
                            TrafBox.TrafQueue.Enqueue(B);
                        }
                        // Completed lines wait in RecCollection until the system timer drains them
                        // on the UI thread.
                        RecCollection.Enqueue(L1);

                        RecBuilder.Clear();
                    }
                    else if (B == 10)
                    {
                        // 0x0A - NL   10
                        if (!F_TrafBoxHideReceived)
                        {
                            TrafBox.TrafQueue.Enqueue(B);
                        }
                    }
                    else if ((B == 8))
                    {
                        // 0x08 - BS  8
                        if (!F_TrafBoxHideReceived)
                        {
                            TrafBox.TrafQueue.Enqueue(B);
                        }
                    }
                    else if (B >= 32 && B < 127)
                    {
                        // 32...126
                        if (!F_TrafBoxHideReceived)
                        {
                            TrafBox.TrafQueue.Enqueue(B);
                        }
                        RecBuilder.Append((char)B);
                    }
                }
            }
        }

        /// <summary>
        /// Accepts a frame only if the raw bytes are longer than 4 and start with 2 and 240 and end
        /// with 3. The decoded payload is queued as Base64 text, so it reaches DoProcessReceived
        /// through the same line queue as text lines.
        /// </summary>
        private void DoProcessAgridentFrame(byte[] ABuffer, byte[] ARawBuffer)
        {

            try
            {
                // we shall verify whether ABuffer and ARawBuffer are not null
                // to avoid an exception when calling AByteBuffer[i] to create a string to display it in TrafBox
                if (ABuffer != null && ARawBuffer != null)
                {
                    int ABufferLen;
                    ABufferLen = ABuffer.Length;
                    int ARawBufferLen;
                    ARawBufferLen = ARawBuffer.Length;

                    if (ABufferLen > 0)
                    {
                        if ((ARawBufferLen > 4) && (ARawBuffer[0] == 2) && (ARawBuffer[1] == 240) && (ARawBuffer[ARawBufferLen - 1] == 3))
                        {
                            RecCollection.Enqueue(Convert.ToBase64String(ABuffer, 0, ABufferLen));
                            if (!F_TrafBoxHideTransmitted)
                            {
                                if (F_DisplayRawCommunication)
                                {
                                    // we send data starting from 0 position up to the end of the array
                                    for (int i = 0; i < ARawBufferLen; i++)
                                    {
                                        if (i == 0)
                                        {
                                            // Received frames are echoed with '<' in front, while
                                            // transmitted data uses '>', so the traffic display
                                            // can tell the two directions apart.
                                            TrafBox.TrafQueue.Enqueue((byte)0x3C);
                                        }
                                        TrafBox.TrafQueue.Enqueue((byte)0x20);
                                        var S = ARawBuffer[i].ToString("X2");
                                        TrafBox.TrafQueue.Enqueue((byte)S[0]);
                                        TrafBox.TrafQueue.Enqueue((byte)S[1]);
                                    }
                                    TrafBox.TrafQueue.Enqueue((byte)0x0D);
                                    TrafBox.TrafQueue.Enqueue((byte)0x0A);
                                }
                            }
                        }
                    }

                }
            }
            catch
            {
                // Any failure while checking or echoing a frame just drops that frame.
                return;
            }
        }
        /// <summary>
        /// Routes a non-empty line to one mode handler in this order of priority: download, erase,
        /// scan-in, then lookup scanning, which is used only when lookup scanning is active. Every
        /// non-empty line also goes to DeviceManager_ProcessReceived, whichever mode is active.
        /// </summary>
        private void DoProcessReceived(string AString)
        {
            if (AString.Length > 0)
            {
                if (F_DownloadActive)
                {
                    DoProcessDownloadReceived(AString);
                    // The status text is rebuilt after each downloaded line, so it always shows
                    // the current counters.
                    CommStatus = "Downloaded Tags: " + DownloadedTagsCount.ToString() + ", Duplicates: " + DownloadedDuplictesCount.ToString() + ", Test Tags: " + DownloadedTestTagsCount.ToString();
                }
                else if (F_EraseActive)
                {
                    DoProcessEraseReceived(AString);
                }
                else if (F_ScanIn)
                {
                    DoProcessScanInReceived(AString);
                }
                else if (F_ScanIntoLookup)
                {
                    if (F_ScanIntoLookupActive)
                    {
                        DoProcessLookupListReceived(AString);
                    }
                }

                DeviceManager_ProcessReceived(AString);

            }
        }

        /// <summary>
        /// Shows a progress message in red on the status strip and adds a percentage. For example,
        /// 45 of 60 gives 4500 / 60 = 75, so " 75%" is added. 1 of 200 gives 0 by integer division,
        /// so no percentage is shown. Values above 100 are capped at 100.
        /// </summary>
        private void DoProgressShow(int AComplete, int ATotal, string AMessage)
        {
            int l_percent = AComplete * 100 / ATotal;
            if (l_percent > 100)
            {
                l_percent = 100;
            }
            if (l_percent != 0)
            {
                AMessage = AMessage + " " + Convert.ToString(l_percent) + "%";
            }

            toolStripStatusLabelActivityStatus.ForeColor = Color.Red;
            toolStripStatusLabelActivityStatus.Text = AMessage;
            // The strip is repainted right away and the thread yields, so the progress stays
            // visible while the caller keeps the UI thread busy.
            statusStrip.Update();

            Thread.Sleep(0);
        }

    }
}
