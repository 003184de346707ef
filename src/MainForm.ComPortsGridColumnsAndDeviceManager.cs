using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Management;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace CylaVan
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        // structure
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public class SP_DEVINFO_DATA
        {
            public UInt32 cbSize;
            public System.Guid ClassGuid;
            public UInt32 DevInst;
            public UInt64 Reserved;
        };

        /// <summary>
        /// The API returns the number of characters copied, which bounds the substring. A return of
        /// 0 yields an empty string.
        /// </summary>
        private string DoGetWindowsDirName()
        {
            StringBuilder lpBuffer = new StringBuilder(255);
            int Result = (int)GetWindowsDirectory(lpBuffer, 255);
            return lpBuffer.ToString(0, Result);
        }

        private string DoGetComRegistryName(string AComPort)
        {

            string Result = "";

            uint i = 0;
            uint ClassCount = 0;

            Guid[] PortsClassGUID = new System.Guid[1];

            IntPtr handle;
            SP_DEVINFO_DATA devdata = new SP_DEVINFO_DATA();
            StringBuilder comport = new StringBuilder("");

            // This is a two-call size query: the first call passes a buffer size of 0 only to
            // learn how many class GUIDs "Ports" has. It fails when there is at least one, and the
            // array is then resized and the call repeated.
            bool res = SetupDiClassGuidsFromNameA("Ports", ref PortsClassGUID[0], ClassCount, ref ClassCount);
            // No "Ports" setup class means there is nothing to search, and the caller gets an
            // empty string.
            if (ClassCount == 0) return Result;
            if (!res)
            {
                PortsClassGUID = new Guid[ClassCount];
                res = SetupDiClassGuidsFromNameA("Ports", ref PortsClassGUID[0], ClassCount, ref ClassCount);
                if ((!res) || (ClassCount == 0)) return Result;
            }
            // DIGCF_PRESENT = 0x2;
            handle = SetupDiGetClassDevsA(ref PortsClassGUID[0], 0, new IntPtr(0), 0x2);

            //cb dev data
            devdata.cbSize = (uint)(IntPtr.Size == 8 ? 32 : 28);
            // dev instance handle
            devdata.DevInst = 0;
            // class GUID            
            devdata.ClassGuid = System.Guid.Empty;
            // reserved

            devdata.Reserved = 0;

            // cbSize must be set to the native structure size before the first call: 28 bytes with
            // 4-byte pointers, 32 with 8-byte pointers. The index is post-incremented from 0, and
            // the loop ends when the call returns false past the last present device.
            while (SetupDiEnumDeviceInfo(handle, i++, devdata))
            {
                // The same builder is reused for both property reads on every device, so its
                // capacity is restored to MAX_DEV_LEN before each read.
                comport.Capacity = MAX_DEV_LEN;

                if (SetupDiGetDeviceRegistryPropertyA(handle, devdata, SPDRP_FRIENDLYNAME, 0, comport, MAX_DEV_LEN, new IntPtr(0)))
                {
                    // Both tests use the first "(AComPort)" in the name, and together they require
                    // it to be the very end of the string. For "USB Serial Port (COM3)" and "COM3"
                    // the index is 16, the length is 22 and 22 - (4 + 2) = 16, so it matches.
                    // "(COM3)" followed by more text does not match.
                    if ((comport.ToString().IndexOf("(" + AComPort + ")") >= 0) && (comport.ToString().IndexOf("(" + AComPort + ")") == comport.ToString().Length - (AComPort.Length + 2)))
                    {
                        // device description
                        if (SetupDiGetDeviceRegistryPropertyA(handle, devdata, SPDRP_DEVICEDESC, 0, comport, MAX_DEV_LEN, new IntPtr(0)))
                        {
                            // Find device !!!
                            Result = comport.ToString();
                            // The first matching device wins. The returned text is the device
                            // description, not the friendly name that matched, because the second
                            // read overwrote the buffer.
                            break;
                        }
                    }
                }
            }


            // The device list is released on every path that reached SetupDiGetClassDevsA, whether
            // or not a port was found. The early returns above happen before any list exists.
            SetupDiDestroyDeviceInfoList(handle);

            // An empty string means no present port has a friendly name ending in "(AComPort)", or
            // its description could not be read.
            return Result;
        }


        private List<string> ComPortNamesByVIDPID(string VID, string PID)
        {
            List<string> Result = new List<string>();
            // Any exception, such as a missing "Device Parameters" key or denied access, ends the
            // scan. Whatever was collected so far is still returned.
            try
            {
                // VID and PID are placed into the pattern as regex text. The '.' stands for any
                // single separator character, and the match is a case-insensitive prefix, so
                // instance keys with suffixes after the PID also match.
                Regex SearchFor = new Regex(string.Format(@"^VID_{0}.PID_{1}", VID, PID), RegexOptions.IgnoreCase);
                // CurrentControlSet\Enum keeps entries for devices that are not attached now, so
                // ports of unplugged devices can be returned too.
                RegistryKey DevicesKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
                foreach (string DeviceEntry in DevicesKey.GetSubKeyNames())
                {
                    RegistryKey DevicesKey2 = DevicesKey.OpenSubKey(DeviceEntry);
                    foreach (string SubEntry in DevicesKey2.GetSubKeyNames())
                        if (SearchFor.Match(SubEntry).Success)
                        {
                            RegistryKey SubKey = DevicesKey2.OpenSubKey(SubEntry);
                            foreach (string PortEntry in SubKey.GetSubKeyNames())
                            {
                                RegistryKey SubSubKey = SubKey.OpenSubKey(PortEntry).OpenSubKey("Device Parameters");
                                // A missing PortName value adds null. The list is neither
                                // de-duplicated nor sorted.
                                Result.Add((string)SubSubKey.GetValue("PortName"));
                            }
                        }
                }
            }
            catch
            { }
            return Result;
        }




        private void DoScanInInitColumns()
        {
            // Scan date
            DataGridViewTextBoxColumn c0 = new DataGridViewTextBoxColumn();
            // Autosizing is off in every column so the fixed widths below hold. Sorting is off so
            // row order stays as bound.
            c0.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Scan Date and Scan Time are both bound to ScanDateTime and differ only by Name, so
            // the two column names must stay distinct.
            c0.DataPropertyName = "ScanDateTime";
            c0.HeaderText = "Scan Date";
            c0.Name = "ScanDate";
            c0.SortMode = DataGridViewColumnSortMode.NotSortable;
            c0.Width = 72;

            // Scan time
            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            c1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c1.DataPropertyName = "ScanDateTime";
            c1.HeaderText = "Scan Time";
            c1.Name = "ScanTime";
            c1.SortMode = DataGridViewColumnSortMode.NotSortable;
            c1.Width = 80;

            // ReaderID
            DataGridViewTextBoxColumn c2 = new DataGridViewTextBoxColumn();
            c2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c2.DataPropertyName = "ReaderID";
            c2.HeaderText = "Reader ID";
            c2.Name = "ReaderID";
            c2.SortMode = DataGridViewColumnSortMode.NotSortable;
            c2.Width = 80;

            // AntennaID
            DataGridViewTextBoxColumn c3 = new DataGridViewTextBoxColumn();
            c3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c3.DataPropertyName = "AntennaID";
            c3.HeaderText = "Antenna ID";
            c3.Name = "AntennaID";
            c3.SortMode = DataGridViewColumnSortMode.NotSortable;
            c3.Width = 80;

            // HEXTagID
            DataGridViewTextBoxColumn c4 = new DataGridViewTextBoxColumn();
            c4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // HEX and DEC Tag ID both bind TagID; only the column Name tells the two views apart.
            c4.DataPropertyName = "TagID";
            c4.HeaderText = "HEX Tag ID";
            c4.Name = "HEXTagID";
            c4.SortMode = DataGridViewColumnSortMode.NotSortable;
            c4.Width = 110;

            // DECTagID
            DataGridViewTextBoxColumn c5 = new DataGridViewTextBoxColumn();
            c5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c5.DataPropertyName = "TagID";
            c5.HeaderText = "DEC Tag ID";
            c5.Name = "DECTagID";
            c5.SortMode = DataGridViewColumnSortMode.NotSortable;
            c5.Width = 115;

            // Temperature
            DataGridViewTextBoxColumn c6 = new DataGridViewTextBoxColumn();
            c6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c6.DataPropertyName = "NewTemperature";
            c6.HeaderText = "Temperature,C";
            c6.Name = "Temperature";
            c6.SortMode = DataGridViewColumnSortMode.NotSortable;
            c6.Width = 87;

            // SignalLevel
            DataGridViewTextBoxColumn c7 = new DataGridViewTextBoxColumn();
            c7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c7.DataPropertyName = "SignalLevel";
            c7.HeaderText = "Signal,mV";
            c7.Name = "SignalLevel";
            c7.SortMode = DataGridViewColumnSortMode.NotSortable;
            c7.Width = 87;

            // IsDuplicate
            DataGridViewTextBoxColumn c8 = new DataGridViewTextBoxColumn();
            c8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c8.DataPropertyName = "IsDuplicate";
            c8.HeaderText = "Is Duplicate";
            c8.Name = "IsDuplicate";
            c8.SortMode = DataGridViewColumnSortMode.NotSortable;
            c8.Width = 77;

            // SiteID
            DataGridViewTextBoxColumn c9 = new DataGridViewTextBoxColumn();
            c9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c9.DataPropertyName = "SiteID";
            c9.HeaderText = "Site ID";
            c9.Name = "SiteID";
            c9.SortMode = DataGridViewColumnSortMode.NotSortable;
            c9.Width = 100;

            // Species
            DataGridViewTextBoxColumn c10 = new DataGridViewTextBoxColumn();
            c10.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c10.DataPropertyName = "Species";
            c10.HeaderText = "Species";
            c10.Name = "Species";
            c10.SortMode = DataGridViewColumnSortMode.NotSortable;
            c10.Width = 120;

            // GPSLongitude
            DataGridViewTextBoxColumn c11 = new DataGridViewTextBoxColumn();
            c11.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c11.DataPropertyName = "GPS_Longitude";
            c11.HeaderText = "Longitude";
            c11.Name = "GPSLongitude";
            c11.SortMode = DataGridViewColumnSortMode.NotSortable;
            c11.Width = 77;

            // GPSLatitude
            DataGridViewTextBoxColumn c12 = new DataGridViewTextBoxColumn();
            c12.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c12.DataPropertyName = "GPS_Latitude";
            c12.HeaderText = "Latitude";
            c12.Name = "GPSLatitude";
            c12.SortMode = DataGridViewColumnSortMode.NotSortable;
            c12.Width = 77;

            // Clearing first lets this run again without duplicating columns.
            dataGridViewScanIn.Columns.Clear();
            dataGridViewScanIn.Columns.AddRange(new DataGridViewColumn[] { c0, c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, });
        }


        private void DoLookupInitColumns()
        {
            DataGridViewTextBoxColumn c0 = new DataGridViewTextBoxColumn();
            c0.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c0.DataPropertyName = "TagID";
            c0.HeaderText = "HEX Tag ID";
            c0.Name = "HEXTagID";
            c0.SortMode = DataGridViewColumnSortMode.NotSortable;
            c0.Width = 110;

            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            c1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c1.DataPropertyName = "TagID";
            c1.HeaderText = "DEC Tag ID";
            c1.Name = "DECTagID";
            c1.SortMode = DataGridViewColumnSortMode.NotSortable;
            c1.Width = 115;

            DataGridViewTextBoxColumn c2 = new DataGridViewTextBoxColumn();
            c2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c2.DataPropertyName = "Notes";
            c2.HeaderText = "User Data";
            c2.Name = "Notes";
            c2.SortMode = DataGridViewColumnSortMode.NotSortable;
            c2.Width = 320;

            // Clearing first lets the lookup grid be rebuilt without duplicate columns.
            dataGridViewLookup.Columns.Clear();
            dataGridViewLookup.Columns.AddRange(new DataGridViewColumn[] { c0, c1, c2, });
        }

        private void DoDownloadInitColumns()
        {
            // Scan date
            DataGridViewTextBoxColumn c0 = new DataGridViewTextBoxColumn();
            c0.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c0.DataPropertyName = "ScanDateTime";
            c0.HeaderText = "Scan Date";
            c0.Name = "ScanDate";
            c0.SortMode = DataGridViewColumnSortMode.NotSortable;
            c0.Width = 72;

            // Scan time
            DataGridViewTextBoxColumn c1 = new DataGridViewTextBoxColumn();
            c1.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c1.DataPropertyName = "ScanDateTime";
            c1.HeaderText = "Scan Time";
            c1.Name = "ScanTime";
            c1.SortMode = DataGridViewColumnSortMode.NotSortable;
            c1.Width = 80;

            // Download date
            DataGridViewTextBoxColumn c2 = new DataGridViewTextBoxColumn();
            c2.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c2.DataPropertyName = "DownloadDateTime";
            c2.HeaderText = "Download Date";
            c2.Name = "DownloadDate";
            c2.SortMode = DataGridViewColumnSortMode.NotSortable;
            c2.Width = 90;

            // Download time
            DataGridViewTextBoxColumn c3 = new DataGridViewTextBoxColumn();
            c3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c3.DataPropertyName = "DownloadDateTime";
            c3.HeaderText = "Download Time";
            c3.Name = "DownloadTime";
            c3.SortMode = DataGridViewColumnSortMode.NotSortable;
            c3.Width = 90;

            // ReaderID
            DataGridViewTextBoxColumn c4 = new DataGridViewTextBoxColumn();
            c4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c4.DataPropertyName = "ReaderID";
            c4.HeaderText = "Reader ID";
            c4.Name = "ReaderID";
            c4.SortMode = DataGridViewColumnSortMode.NotSortable;
            c4.Width = 80;

            // AntennaID
            DataGridViewTextBoxColumn c5 = new DataGridViewTextBoxColumn();
            c5.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c5.DataPropertyName = "AntennaID";
            c5.HeaderText = "Antenna ID";
            c5.Name = "AntennaID";
            c5.SortMode = DataGridViewColumnSortMode.NotSortable;
            c5.Width = 80;

            // HEXTagID
            DataGridViewTextBoxColumn c6 = new DataGridViewTextBoxColumn();
            c6.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c6.DataPropertyName = "TagID";
            c6.HeaderText = "HEX Tag ID";
            c6.Name = "HEXTagID";
            c6.SortMode = DataGridViewColumnSortMode.NotSortable;
            c6.Width = 110;

            // DECTagID
            DataGridViewTextBoxColumn c7 = new DataGridViewTextBoxColumn();
            c7.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c7.DataPropertyName = "TagID";
            c7.HeaderText = "DEC Tag ID";
            c7.Name = "DECTagID";
            c7.SortMode = DataGridViewColumnSortMode.NotSortable;
            c7.Width = 115;

            // Temperature
            DataGridViewTextBoxColumn c8 = new DataGridViewTextBoxColumn();
            c8.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c8.DataPropertyName = "NewTemperature";
            c8.HeaderText = "Temperature,C";
            c8.Name = "Temperature";
            c8.SortMode = DataGridViewColumnSortMode.NotSortable;
            c8.Width = 87;

            // SignalLevel
            DataGridViewTextBoxColumn c9 = new DataGridViewTextBoxColumn();
            c9.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c9.DataPropertyName = "SignalLevel";
            c9.HeaderText = "Signal,mV";
            c9.Name = "SignalLevel";
            c9.SortMode = DataGridViewColumnSortMode.NotSortable;
            c9.Width = 87;

            // IsDuplicate
            DataGridViewTextBoxColumn c10 = new DataGridViewTextBoxColumn();
            c10.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c10.DataPropertyName = "IsDuplicate";
            c10.HeaderText = "Is Duplicate";
            c10.Name = "IsDuplicate";
            c10.SortMode = DataGridViewColumnSortMode.NotSortable;
            c10.Width = 77;

            // GPSLongitude
            DataGridViewTextBoxColumn c11 = new DataGridViewTextBoxColumn();
            c11.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c11.DataPropertyName = "GPS_Longitude";
            c11.HeaderText = "Longitude";
            c11.Name = "GPSLongitude";
            c11.SortMode = DataGridViewColumnSortMode.NotSortable;
            c11.Width = 77;

            // GPSLatitude
            DataGridViewTextBoxColumn c12 = new DataGridViewTextBoxColumn();
            c12.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c12.DataPropertyName = "GPS_Latitude";
            c12.HeaderText = "Latitude";
            c12.Name = "GPSLatitude";
            c12.SortMode = DataGridViewColumnSortMode.NotSortable;
            c12.Width = 77;

            // FileName
            DataGridViewTextBoxColumn c13 = new DataGridViewTextBoxColumn();
            c13.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            c13.DataPropertyName = "FileName";
            c13.HeaderText = "File Name";
            c13.Name = "FileName";
            c13.SortMode = DataGridViewColumnSortMode.NotSortable;
            c13.Width = 85;

            // Clearing first lets the download grid be rebuilt without duplicate columns.
            dataGridViewDownload.Columns.Clear();
            // Latitude (c12) is added before Longitude (c11) here, so this grid shows Latitude
            // first, unlike the scan-in grid.
            dataGridViewDownload.Columns.AddRange(new DataGridViewColumn[] { c0, c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c12, c11, c13, });
        }

        private void DeviceManager_Initialize()
        {
            // An exception from any device GUI builder stops the remaining panels from being
            // built, and nothing is reported.
            try
            {
                // Add Device selectors
                groupBoxDeviceControl.Controls.Clear();
                // Index i must follow both the order of tReader.ReaderTypeStr and the switch
                // below, or a panel gets the wrong title or the wrong device controls.
                for (int i = 0; i < 16; i++)
                {
                    string ReaderTypeStr = tReader.ReaderTypeStr[i];

                    Panel p0 = new Panel();
                    // The panel carries its reader type string in Tag.
                    p0.Tag = ReaderTypeStr;
                    p0.Dock = DockStyle.Fill;
                    p0.Location = new Point(3, 3);
                    p0.Size = new Size(234, 435);
                    p0.TabIndex = 0;
                    groupBoxDeviceControl.Controls.Add(p0);

                    // The device controls are built into the panel before the header is added.
                    switch (i)
                    {
                        case 0: DeviceManager_HPRPlus_InitializeGUI(p0); break;
                        case 1: DeviceManager_HPRLite_InitializeGUI(p0); break;
                        case 2: DeviceManager_GPRPlus_InitializeGUI(p0); break;
                        case 3: DeviceManager_RS601_InitializeGUI(p0); break;
                        case 4: DeviceManager_IS1001_InitializeGUI(p0); break;
                        case 5: DeviceManager_IS1001MC_InitializeGUI(p0); break;
                        case 6: DeviceManager_Pocket_InitializeGUI(p0); break;
                        case 7: DeviceManager_BLERM310_InitializeGUI(p0); break;
                        case 8: DeviceManager_BLEIS1001_InitializeGUI(p0); break;
                        case 9: DeviceManager_BLEASR650_InitializeGUI(p0); break;
                        case 10: DeviceManager_ML401_InitializeGUI(p0); break;
                        case 11: DeviceManager_AXIZ_InitializeGUI(p0); break;
                        case 12: DeviceManager_FS2020_InitializeGUI(p0); break;
                        case 13: DeviceManager_FS2001_InitializeGUI(p0); break;
                        case 14: DeviceManager_MUX_InitializeGUI(p0); break;
                        case 15: DeviceManager_Generic_InitializeGUI(p0); break;
                    }

                    // Add Header Panel
                    Panel p1 = new Panel();
                    p1.Dock = DockStyle.Top;
                    p1.Location = new Point(0, 0);
                    p1.Padding = new Padding(4);
                    p1.Size = new Size(234, 32);
                    p1.TabIndex = 0;
                    // WinForms lays out docked controls from the last added back. Adding the
                    // header last lets it claim the top strip before the device controls already
                    // in the panel.
                    p0.Controls.Add(p1);

                    // Add Header Label
                    Label l0 = new Label();
                    l0.Text = ReaderTypeStr;
                    l0.BackColor = Color.MistyRose;
                    l0.Dock = DockStyle.Fill;
                    l0.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    l0.Location = new Point(4, 4);
                    l0.Size = new Size(226, 24);
                    l0.TextAlign = ContentAlignment.MiddleCenter;
                    l0.TabIndex = 0;
                    p1.Controls.Add(l0);

                    // Add Refresh Button
                    Button b0 = new Button();
                    b0.BackColor = Color.MistyRose;
                    b0.FlatAppearance.MouseDownBackColor = Color.MistyRose;
                    b0.FlatAppearance.MouseOverBackColor = Color.MistyRose;
                    b0.Dock = DockStyle.Right;
                    b0.FlatAppearance.BorderSize = 0;
                    b0.FlatStyle = FlatStyle.Flat;
                    b0.ForeColor = Color.Transparent;
                    b0.Image = Properties.Resources.Refresh;
                    b0.Location = new Point(276, 0);
                    b0.Size = new Size(32, 32);
                    b0.TabIndex = 1;
                    b0.UseVisualStyleBackColor = true;
                    // Every panel's refresh button calls the same handler, whichever reader the
                    // panel is for.
                    b0.Click += (sender, e) => { DeviceManager_RefreshSettings(); };
                    // It is added after the Fill label, so it takes the right edge first and the
                    // label fills the rest.
                    p1.Controls.Add(b0);
                }

                // Hide Device selectors
                foreach (object o in groupBoxDeviceControl.Controls)
                {
                    ((Control)o).Visible = false;
                }
            }
            catch
            { }

            // This has its own try, so the terminal is still added when selector setup failed.
            try
            {
                // Add Terminal
                groupBoxDeviceTerminal.Controls.Add(TrafBox.panelMain);
            }
            catch
            { }
        }
        private void DeviceManager_UpdatePanelsVisible()
        {
            try
            {
                // Only the BLEASR650 reader has panel visibility to update here; other types do
                // nothing.
                if (CurrentReader == tReader.ReaderType.BLEASR650) DeviceManager_BLEASR650_UpdatePanelsVisible();
            }
            catch { }
        }
        private void DeviceManager_SystemTimerTick()
        {
            string TerminalText;
            try
            {
                // This tick counter paces the capture file writes below.
                CaptureWriteDevider++;

                byte Value;
                // The send queue is drained completely on every tick, one byte at a time. If
                // DoSendByte throws, the rest of this block is skipped, and the bytes still queued
                // wait for the next tick.
                while (TrafBox.SendQueue.TryDequeue(out Value))
                    DoSendByte(Value);

                // Captured text is only buffered in memory here.
                while (TrafBox.CaptureQueue.TryDequeue(out TerminalText))
                    DiskWriter.DoBufferString(TerminalText);
                // The buffer is appended to the capture file on every 8th tick only, which limits
                // disk writes.
                if ((CaptureWriteDevider % 8) == 0) DiskWriter.DoAppendBuffered(string.Format("{0}{1}{2}", CapturePath, Path.DirectorySeparatorChar, CaptureFileName));

                TrafBox.DoProcessTraf();
            }
            catch
            { }

            try
            {
                // This has its own try, so a reader failure does not stop the traffic pump above,
                // and a pump failure does not stop the reader tick.
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR: DeviceManager_HPRPlus_SystemTimerTick(); break;
                    case tReader.ReaderType.HPRLite: DeviceManager_HPRLite_SystemTimerTick(); break;
                    case tReader.ReaderType.GPRPlus: DeviceManager_GPRPlus_SystemTimerTick(); break;
                    case tReader.ReaderType.RS601: DeviceManager_RS601_SystemTimerTick(); break;
                    case tReader.ReaderType.IS1001: DeviceManager_IS1001_SystemTimerTick(); break;
                    case tReader.ReaderType.IS1001MC: DeviceManager_IS1001MC_SystemTimerTick(); break;
                    case tReader.ReaderType.PocketReader: DeviceManager_Pocket_SystemTimerTick(); break;
                    case tReader.ReaderType.BLERM310: DeviceManager_BLERM310_SystemTimerTick(); break;
                    case tReader.ReaderType.BLEIS1001: DeviceManager_BLEIS1001_SystemTimerTick(); break;
                    case tReader.ReaderType.BLEASR650: DeviceManager_BLEASR650_SystemTimerTick(); break;
                    case tReader.ReaderType.ML401: DeviceManager_ML401_SystemTimerTick(); break;
                    case tReader.ReaderType.AXIZ: DeviceManager_AXIZ_SystemTimerTick(); break;
                    case tReader.ReaderType.FS2020: DeviceManager_FS2020_SystemTimerTick(); break;
                    case tReader.ReaderType.FS2001: DeviceManager_FS2001_SystemTimerTick(); break;
                    case tReader.ReaderType.MUX: DeviceManager_MUX_SystemTimerTick(); break;
                    case tReader.ReaderType.Generic: DeviceManager_Generic_SystemTimerTick(); break;
                }
            }
            catch { }

            // Update firmware info from server each 1 hour
            try
            {
                // The check runs once the last check is more than an hour old.
                if (DeviceManager_LastTimeUpdatesCheck.AddHours(1).CompareTo(DateTime.Now) < 0)
                {
                    // The time is stamped before the download starts, so a failed download is not
                    // retried until the next hour.
                    DeviceManager_LastTimeUpdatesCheck = DateTime.Now;
                    DeviceManager_UpdatesDownloader.DownloadFirmwareUpdates((AFirmwareAutoUpdates) =>
                    {
                        // The callback's thread is not fixed here, so the result is stored through
                        // Invoke on the form's thread.
                        this.Invoke((MethodInvoker)(() => { DeviceManager_FirmwareAutoUpdates = AFirmwareAutoUpdates; }));
                    });
                }
            }
            catch { }
        }

        private void DeviceManager_DoUponConnection()
        {
            try
            {
                // HPR maps to the HPRPlus handlers and PocketReader to the Pocket handlers. A
                // reader type not listed does nothing.
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR: DeviceManager_HPRPlus_DoUponConnection(); break;
                    case tReader.ReaderType.HPRLite: DeviceManager_HPRLite_DoUponConnection(); break;
                    case tReader.ReaderType.GPRPlus: DeviceManager_GPRPlus_DoUponConnection(); break;
                    case tReader.ReaderType.RS601: DeviceManager_RS601_DoUponConnection(); break;
                    case tReader.ReaderType.IS1001: DeviceManager_IS1001_DoUponConnection(); break;
                    case tReader.ReaderType.IS1001MC: DeviceManager_IS1001MC_DoUponConnection(); break;
                    case tReader.ReaderType.PocketReader: DeviceManager_Pocket_DoUponConnection(); break;
                    case tReader.ReaderType.BLERM310: DeviceManager_BLERM310_DoUponConnection(); break;
                    case tReader.ReaderType.BLEIS1001: DeviceManager_BLEIS1001_DoUponConnection(); break;
                    case tReader.ReaderType.BLEASR650: DeviceManager_BLEASR650_DoUponConnection(); break;
                    case tReader.ReaderType.ML401: DeviceManager_ML401_DoUponConnection(); break;
                    case tReader.ReaderType.AXIZ: DeviceManager_AXIZ_DoUponConnection(); break;
                    case tReader.ReaderType.FS2020: DeviceManager_FS2020_DoUponConnection(); break;
                    case tReader.ReaderType.FS2001: DeviceManager_FS2001_DoUponConnection(); break;
                    case tReader.ReaderType.MUX: DeviceManager_MUX_DoUponConnection(); break;
                    case tReader.ReaderType.Generic: DeviceManager_Generic_DoUponConnection(); break;
                }
                // Focus moves to the terminal only when the reader-specific setup did not throw.
                TrafBox.SetFocus();
            }
            catch (Exception E)
            {
                // Connection errors are shown to the user, while disconnection errors below are
                // swallowed.
                MessageBox.Show("General error opening connection to device:\r\n" + E.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void DeviceManager_DoUponDisconnection()
        {
            try
            {
                // These cases must stay in step with the connection switch above, so each reader's
                // connect has a matching disconnect.
                switch (CurrentReader)
                {
                    case tReader.ReaderType.HPR: DeviceManager_HPRPlus_DoUponDisconnection(); break;
                    case tReader.ReaderType.HPRLite: DeviceManager_HPRLite_DoUponDisconnection(); break;
                    case tReader.ReaderType.GPRPlus: DeviceManager_GPRPlus_DoUponDisconnection(); break;
                    case tReader.ReaderType.RS601: DeviceManager_RS601_DoUponDisconnection(); break;
                    case tReader.ReaderType.IS1001: DeviceManager_IS1001_DoUponDisconnection(); break;
                    case tReader.ReaderType.IS1001MC: DeviceManager_IS1001MC_DoUponDisconnection(); break;
                    case tReader.ReaderType.PocketReader: DeviceManager_Pocket_DoUponDisconnection(); break;
                    case tReader.ReaderType.BLERM310: DeviceManager_BLERM310_DoUponDisconnection(); break;
                    case tReader.ReaderType.BLEIS1001: DeviceManager_BLEIS1001_DoUponDisconnection(); break;
                    case tReader.ReaderType.BLEASR650: DeviceManager_BLEASR650_DoUponDisconnection(); break;
                    case tReader.ReaderType.ML401: DeviceManager_ML401_DoUponDisconnection(); break;
                    case tReader.ReaderType.AXIZ: DeviceManager_AXIZ_DoUponDisconnection(); break;
                    case tReader.ReaderType.FS2020: DeviceManager_FS2020_DoUponDisconnection(); break;
                    case tReader.ReaderType.FS2001: DeviceManager_FS2001_DoUponDisconnection(); break;
                    case tReader.ReaderType.MUX: DeviceManager_MUX_DoUponDisconnection(); break;
                    case tReader.ReaderType.Generic: DeviceManager_Generic_DoUponDisconnection(); break;
                }
            }
            catch { }
        }
    }
}
