/*
 * Imports tag IDs from a text file into the lookup list, handles a scan-in record received for the
 * lookup list, writes a string into the active cell of a running Excel instance, and starts a
 * Bluetooth connection chosen in a dialog. It also declares static state shared across the form:
 * the scan-in, lookup and download tag sets, serial, Bluetooth and HPR connection flags, receive
 * queues, per-node settings and the paging values of the three list views. The text import reads
 * the whole file first, then searches each line for a tag ID, stores unseen IDs with the
 * surrounding text through DoAddLookupTag, and refreshes the lookup views and status bar whether
 * or not an error occurred. The Excel write retries on failures with short sleeps, then lets the
 * user turn the feature off. The Bluetooth start copies the dialog's opened device, client and
 * stream into static fields before calling DeviceManager_DoUponConnection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;
using System.Deployment.Application;
using InTheHand.Net.Sockets;

namespace CylaVan
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Functions for importing and receiving Lookup List data
        //---------------------------------------------------------------------------
        private void DoLookupImportText(string AFileName)
        {
            // TagsRead counts every line where a tag ID was found, repeats included, while
            // TagsAdded counts only the IDs passed to DoAddLookupTag; both appear in the closing
            // summary.
            int TagsRead = 0;
            int TagsAdded = 0;
            // Set that exists only for this import, queried with the masked tag ID before a line's
            // tag is added.
            tFastUInt64Lookup ImportedTags = new tFastUInt64Lookup();
            try
            {
                // The whole file is read into memory before parsing so Lines.Count is known for
                // the progress display, and the reader is closed before any tag is added.
                List<string> Lines = new List<string>();
                using (StreamReader Reader = new StreamReader(AFileName))
                {
                    string TextLine;
                    while ((TextLine = Reader.ReadLine()) != null)
                    {
                        Lines.Add(TextLine);
                    }
                }

                int LineIdx = 0;
                foreach (string Line in Lines)
                {
                    if ((LineIdx & 0xFF) == 0)
                    {
                        DoProgressShow(LineIdx, Lines.Count, "Reading Text File...");
                    }
                    LineIdx++;

                    ulong TagID;
                    int TagPos;
                    int TagLen;
                    // Empty lines are skipped before searching; TagPos and TagLen give the start
                    // and length of the matched ID within the line and are used below to split off
                    // the text before and after it.
                    if (Line.Length > 0 && tTagClass.DoSearchForTagID(Line, out TagID, out TagPos, out TagLen, false, tTagClass.tTagDisplayFormat.HEX))
                    {
                        TagsRead++;
                        // The tag is added only if it is absent from the main lookup list and from
                        // this import's set; the in-file check clears bits 52 to 59 of the ID with
                        // mask 0xF00FFFFFFFFFFFFF.
                        if (!LookupTag(TagID) && !ImportedTags.LookupValue(TagID & 0xF00FFFFFFFFFFFFFUL, true))
                        {
                            string PrefixText = string.Empty;
                            try
                            {
                                if (TagPos > 0)
                                {
                                    // Text before the tag is trimmed of spaces and runs of spaces
                                    // are collapsed; the loop is needed because one Replace pass
                                    // turns three spaces into two, e.g. "Pen   4" becomes "Pen  4"
                                    // then "Pen 4".
                                    PrefixText = Line.Substring(0, TagPos).Trim(' ');
                                    while (PrefixText.Length > 1 && PrefixText.Contains("  "))
                                    {
                                        PrefixText = PrefixText.Replace("  ", " ");
                                    }
                                }
                            }
                            catch
                            {
                                // A failure while extracting the prefix drops only the prefix; the
                                // tag itself is still added.
                                PrefixText = string.Empty;
                            }

                            string SuffixText = string.Empty;
                            try
                            {
                                // A suffix exists only when the line extends past the tag; e.g. a
                                // 30-character line with TagPos 5 and TagLen 16 gives SuffixLen 9,
                                // taken from index 21 to the end.
                                if (Line.Length > TagPos + TagLen)
                                {
                                    int SuffixLen = Line.Length - (TagPos + TagLen);
                                    if (SuffixLen > 0)
                                    {
                                        SuffixText = Line.Substring(TagPos + TagLen, SuffixLen).Trim(' ');
                                        while (SuffixText.Length > 1 && SuffixText.Contains("  "))
                                        {
                                            SuffixText = SuffixText.Replace("  ", " ");
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                SuffixText = string.Empty;
                            }

                            // The stored description is prefix and suffix joined by one space, so
                            // a line holding only the tag gives a description of a single space.
                            DoAddLookupTag(TagID, PrefixText + " " + SuffixText);
                            TagsAdded++;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure reading the file or handling a line ends the import here and skips
                // the summary; tags added before the failure remain in the list.
                MessageBox.Show("Error: Could not read file from disk.\r\n\r\n" + Ex.Message);
                return;
            }
            finally
            {
                // Runs after success and after an error alike, so the lookup views and status bar
                // show whatever was added before any failure.
                DoUpdateLookups();
                DoUpdateLookupDataSource();
                DoUpdateStatusBar();
            }

            // Reached only when every line was processed without an exception.
            MessageBox.Show(" File: " + AFileName + "\r\n\r\nTag IDs read from file: " + TagsRead.ToString() + "\r\nUnique tag IDs added to Lookup List: " + TagsAdded.ToString(), "Import Tag ID", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Parses one received record using the current reader type and the configured date format;
        /// a nonzero tag ID is passed to ScanIntoLookupEvent and sets F_RedDot, while a zero ID
        /// with a detected date-format error warns the user. Any exception, including one from the
        /// event handler, is swallowed and the record is dropped.
        /// </summary>
        private void DoProcessLookupListReceived(string AString)
        {
            try
            {
                tDecodedTag DecodedTag = tTagClass.DoParseScanInRecord(AString, CurrentReader, AppSettings.DateFormat);
                // A zero tag ID means no tag was decoded from the record.
                if (DecodedTag.TagID > 0UL)
                {
                    ScanIntoLookupEvent.Invoke(DecodedTag.TagID);
                    F_RedDot = true;
                }
                else if (DecodedTag.F_ErrorDateFormatDetected)
                {
                    MessageBox.Show("Incorrect reader Date/Time format detected.\r\nEnsure Date/Time format in application settings matches Date/Time format used in file.", "Error Processing Reader Data", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch
            {
            }
        }
        #endregion Functions for importing and receiving Lookup List data

        #region Functions for writing data into running MS Excel
        //---------------------------------------------------------------------------
        public void DoWriteToRunningExcelCell(string AString)
        {
            // Shown once the retries are used up, on both the missing-active-cell path and the
            // exception path.
            const string ExcelErrorMessage = "Unable to write to MS Excel spreadsheet.\r\n\r\nVelnoria Tag Manager is currently configured to write data into a running instance of MS Excel.\r\nDo you want to disable writing into MS Excel?";
            // Class ID handed to Marshal.GetTypeFromCLSID to start a new Excel instance when none
            // can be obtained.
            Guid ExcelClassID = new Guid("00024500-0000-0000-C000-000000000046");
            Microsoft.Office.Interop.Excel.Application ExcelApp = null;
            // One counter is shared by the missing-active-cell path and the exception path, so
            // together they allow nine retries with 100 ms sleeps, about 0.9 s of waiting, before
            // the user is asked.
            int RetryCount = 0;
            Activate();
            while (true)
            {
                try
                {
                    // GetActiveObject throws when no Excel instance is registered as running,
                    // which sends control to the catch block; the null check covers an object that
                    // is not an Excel Application.
                    ExcelApp = Marshal.GetActiveObject("Excel.Application") as Microsoft.Office.Interop.Excel.Application;
                    if (ExcelApp == null)
                    {
                        ExcelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(ExcelClassID));
                        Activate();
                    }
                    // A workbook is added when none is active, since writing needs an active cell.
                    if (ExcelApp.ActiveWorkbook == null)
                    {
                        ExcelApp.Workbooks.Add(Type.Missing);
                        Activate();
                    }
                    ExcelApp.Visible = true;
                    // ActiveCell can be null while Excel is still starting, so the loop waits and
                    // tries again rather than failing at once.
                    if (ExcelApp.ActiveCell == null)
                    {
                        RetryCount++;
                        if (RetryCount < 10)
                        {
                            Thread.Sleep(100);
                            continue;
                        }
                        // Yes sets WritingToActiveExcel_Function to 0; No and Cancel leave it
                        // unchanged; in every case the string is not written.
                        if (MessageBox.Show(ExcelErrorMessage, "MS Excel COM", System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                        {
                            AppSettings.WritingToActiveExcel_Function = 0;
                        }
                        break;
                    }
                    // Writes the raw value into the current cell without moving the selection;
                    // DoMoveSelectionDown does that separately.
                    ExcelApp.ActiveCell.Value2 = AString;
                    break;
                }
                catch
                {
                    // Exceptions count against the same counter as the missing-active-cell case.
                    RetryCount++;
                    if (RetryCount < 10)
                    {
                        Thread.Sleep(100);
                        // A new Excel instance is created for the retry, and the next pass first
                        // calls GetActiveObject again. Where Excel is not installed this fails too,
                        // and the retries run out into the message below.
                        try
                        {
                            ExcelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(ExcelClassID));
                        }
                        catch
                        {
                        }
                        continue;
                    }
                    if (MessageBox.Show(ExcelErrorMessage, "MS Excel COM", System.Windows.Forms.MessageBoxButtons.YesNoCancel, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
                    {
                        AppSettings.WritingToActiveExcel_Function = 0;
                    }
                    break;
                }
                finally
                {
                    // Runs on every pass, including continue and break, so the next pass obtains
                    // Excel again starting from GetActiveObject.
                    ExcelApp = null;
                }
            }
        }
        //---------------------------------------------------------------------------
        public void DoMoveSelectionDown()
        {
            // Moves the active cell one row down in a running Excel; every failure, including no
            // running instance, is ignored.
            try
            {
                Microsoft.Office.Interop.Excel.Application ExcelApp = Marshal.GetActiveObject("Excel.Application") as Microsoft.Office.Interop.Excel.Application;
                if (ExcelApp != null && ExcelApp.ActiveCell != null)
                {
                    // get_Offset(1, 0) is the cell one row below in the same column.
                    ExcelApp.ActiveCell.get_Offset(1, 0).Select();
                }
            }
            catch
            {
            }
        }
        #endregion Functions for writing data into running MS Excel

        #region Variables for displaying raw communication
        //---------------------------------------------------------------------------
        private static bool F_TrafBoxHideTransmitted = false;
        private static bool F_TrafBoxHideReceived = false;
        private static bool F_DisplayRawCommunication = false;
        #endregion Variables for displaying raw communication

        #region Variables for downloading firmware file
        //---------------------------------------------------------------------------
        #region Strings used in firmware related functions
        //---------------------------------------------------------------------------
        private static string DeviceManager_InvalidFirmwareMessage = "Selected file is not a valid reader firmware file.";
        private static string DeviceManager_IncompatibleFileMessage = "Selected firmware file is not compatible with this reader hardware. Please select the appropriate file.";
        private static string DeviceManager_MissingPartNumberMessage = "Connected reader does not have correct PCBA part number information.";
        private static string DeviceManager_MissingFirmvareVersionMessage = "Connected reader does not have correct firmware version information.";
        #endregion Strings used in firmware related functions

        #region Variables used in firmware related functions
        //---------------------------------------------------------------------------
        private static DateTime DeviceManager_LastTimeUpdatesCheck = DateTime.MinValue;
        //---------------------------------------------------------------------------
        private static tFirmwareUpdatesDownloader DeviceManager_UpdatesDownloader = new tFirmwareUpdatesDownloader();
        private static Velnoria_FirmwareAutoUpdates DeviceManager_FirmwareAutoUpdates = new Velnoria_FirmwareAutoUpdates();
        #endregion Variables used in firmware related functions

        #endregion Variables for downloading firmware file

        #region Variables for Additional Feature Additions for IS1001 and RFR650
        //---------------------------------------------------------------------------
        public class tNodeSettings
        {
            /// <summary>
            /// Every new instance starts with these values, and the NodeSettings array below is
            /// filled only with freshly constructed instances.
            /// </summary>
            public tNodeSettings()
            {
                ExciterVoltage = 1;
                TargetPhase = 390;
                Deviation = 10;
                VTTLevel = 128;
                UniqueDelay = 60;
            }

            public int ExciterVoltage;
            public int TargetPhase;
            public int Deviation;
            public int VTTLevel;
            public int UniqueDelay;
        }

        /// <summary>
        /// Twelve separate objects, so changing the settings of one node leaves the others
        /// untouched.
        /// </summary>
        private static tNodeSettings[] NodeSettings = new tNodeSettings[]
        {
            new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), 
            new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), 
            new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), new tNodeSettings(), 
        };
        #endregion Variables for Additional Feature Additions for IS1001 and RFR650

        #region ActiveDevice
        //---------------------------------------------------------------------------
        public static tReader.ReaderType CurrentReader = tReader.ReaderType.HPR;
        //---------------------------------------------------------------------------
        private static tAssemblyAttributes.tOperationSystem CurrentOperationSystem = tAssemblyAttributes.tOperationSystem.Unknown;
        #endregion ActiveDevice

        #region Variables for managing tag lists
        //---------------------------------------------------------------------------
        public static tFastUInt64Lookup InternalScalInList = new tFastUInt64Lookup();
        //---------------------------------------------------------------------------
        public static tFastUInt64Lookup InternalLookupList = new tFastUInt64Lookup();
        //---------------------------------------------------------------------------
        public static tFastUInt64Lookup InternalDownloadList = new tFastUInt64Lookup();
        //---------------------------------------------------------------------------
        private static tScanInSortItem.SortItem ScanInListSortItem = tScanInSortItem.SortItem.SI_NONE;
        //---------------------------------------------------------------------------
        private static tLookupSortItem.SortItem LookupListSortItem = tLookupSortItem.SortItem.SI_NONE;
        //---------------------------------------------------------------------------
        private static tDownloadSortItem.SortItem DownloadListSortItem = tDownloadSortItem.SortItem.SI_NONE;
        #endregion Variables for managing tag lists

        #region Variables for managing serial ports
        //---------------------------------------------------------------------------
        public static SerialPort ASerialPort = new SerialPort();
        public static bool F_SerialOpened = false;
        private static bool F_ComPortsStopping = false;
        #endregion Variables for managing serial ports

        #region Variables for managing communication
        //---------------------------------------------------------------------------
        public static bool F_CommToAppProg = false;
        //---------------------------------------------------------------------------
        public  static bool F_EnableVelnoriaLowLevelProtocol = false;
        public static bool F_EnableAgridentBytesProtocol = false;
        #endregion Variables for managing communication

        #region HPR Device Connection
        //--------------------------------------------------------------------
        public static HPRDevice AHPRDevice = null;
        //--------------------------------------------------------------------
        public static bool F_HPRConnected = false;
        //--------------------------------------------------------------------

        #endregion HPR Device Connection

        #region Variables for receiving data
        //---------------------------------------------------------------------------
        public  class tCombinedDataReceivedEvent
        {
            /// <summary>
            /// Pairs a handler for decoded text data with a handler for low-level byte data.
            /// </summary>
            public DeviceManager_DataReceivedEventHandler DataReceivedEvent;
            public DeviceManager_LowLevelDataReceivedEventHandler LowLevelDataReceivedEvent;
        }
        #endregion Variables for receiving data

        #region Variables or communication protocol
        //---------------------------------------------------------------------------
        private static string[] ScanIn_CustomColumns = new string[] { "", "", "", "", "", "", "", "", "", "" };
        //---------------------------------------------------------------------------
        private static byte[] SendKeyBuf = new byte[256];
        //---------------------------------------------------------------------------
        public static StringBuilder RecBuilder = new StringBuilder();
        /// <summary>
        /// RecCollection holds received text and LowLevelRecCollection raw byte arrays; concurrent
        /// queues let one thread enqueue while another dequeues without extra locking.
        /// </summary>
        public static ConcurrentQueue<string> RecCollection = new ConcurrentQueue<string>();
        public static ConcurrentQueue<byte[]> LowLevelRecCollection = new ConcurrentQueue<byte[]>();
        //---------------------------------------------------------------------------
        private static tCommProtocolClass CommProtocolClass = new tCommProtocolClass();
        #endregion Variables or communication protocol

        #region Variables for managing Bluetooth device
        //---------------------------------------------------------------------------
        public static bool F_BT_Opened = false;
        //---------------------------------------------------------------------------
        private static string BT_Name = string.Empty;
        private static string BT_FullName = string.Empty;
        public static NetworkStream BT_Stream = null;
        public static BluetoothClient BT_Client = null;
        private static BluetoothDeviceInfo BT_Device = null;
        //---------------------------------------------------------------------------
        private static ConcurrentQueue<string> BT_Messages = new ConcurrentQueue<string>();
        private static List<BluetoothDeviceInfo> BT_DevicesList = new List<BluetoothDeviceInfo>();
        //---------------------------------------------------------------------------
        #endregion Variables for managing Bluetooth device
        #region Functions for starting Bluetooth device
        //---------------------------------------------------------------------------
        private void DoStartBluetooth()
        {
            // Creating a BluetoothClient serves only as a probe: if it throws, no supported
            // adapter is present and the method returns before the dialog is shown.
            try
            {
                BluetoothClient BTClient = new BluetoothClient();
            }
            catch
            {
                MessageBox.Show("No supported Bluetooth device found.", "Connection To Bluetooth Device", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            FBluetooth = new FormBluetooth();

            if (FBluetooth.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The existing connection is stopped through DoStop and the dialog's device,
                    // client and stream are taken over only when the dialog reports an opened
                    // connection with a client.
                    if ((FBluetooth.F_BT_Opened == true) && (FBluetooth.BT_Client != null))
                    {
                        DoStop();
                        BT_Device = FBluetooth.BT_Device;
                        BT_Client = FBluetooth.BT_Client;
                        BT_Stream = BT_Client.GetStream();
                        BT_Name = BT_Device.DeviceName;
                        byte[] DeviceAddressByte = BT_Device.DeviceAddress.ToByteArrayBigEndian();
                        // The full name appends the address bytes in big-endian order as two-digit
                        // uppercase hex separated by dots, e.g. bytes 0x0A and 0xFF give "0A.FF"
                        // inside the brackets.
                        BT_FullName = BT_Name + " [" + string.Join(".", DeviceAddressByte.Select(x => x.ToString("X2")).ToArray()) + "]";
                        // The flag is set before DeviceManager_DoUponConnection runs, so that call
                        // sees the Bluetooth connection marked open.
                        F_BT_Opened = true;
                        DeviceManager_DoUponConnection();
                    }
                }
                catch
                {
                    // Any exception while taking over the connection, such as from GetStream, ends
                    // here.
                    MessageBox.Show("Unable to open communication port to selected Bluetooth device", "Connection To Bluetooth Device", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    // Runs whenever the dialog returned OK, whether the takeover succeeded, failed
                    // or was skipped; a cancelled dialog skips it.
                    DoConnectionControl();
                }
            }
        }
        #endregion Functions for starting Bluetooth device
        /// <summary>
        /// The scan-in list view keeps its own page number, last offset, LastLast value, last sort
        /// item and navigator-suspend flag; the numbers start at -1 and the sort at SI_NONE.
        /// </summary>
        private static int DoUpdateScanInDataSource_PageNumber = -1;
        private static int DoUpdateScanInDataSource_LastOffset = -1;
        private static int DoUpdateScanInDataSource_LastLast = -1;
        private static tScanInSortItem.SortItem DoUpdateScanInDataSource_LastSort = tScanInSortItem.SortItem.SI_NONE;
        private static bool F_SuspendScanInNavigatorEvents = false;
        /// <summary>
        /// The lookup list view has the same set of paging values, kept apart from the scan-in ones
        /// and starting at the same initial values.
        /// </summary>
        private static int DoUpdateLookupDataSource_PageNumber = -1;
        private static int DoUpdateLookupDataSource_LastOffset = -1;
        private static int DoUpdateLookupDataSource_LastLast = -1;
        private static tLookupSortItem.SortItem DoUpdateLookupDataSource_LastSort = tLookupSortItem.SortItem.SI_NONE;
        private static bool F_SuspendLookupNavigatorEvents = false;
        /// <summary>
        /// The download list view has a third, independent set of paging values with the same
        /// initial values.
        /// </summary>
        private static int DoUpdateDownloadDataSource_PageNumber = -1;
        private static int DoUpdateDownloadDataSource_LastOffset = -1;
        private static int DoUpdateDownloadDataSource_LastLast = -1;
        private static tDownloadSortItem.SortItem DoUpdateDownloadDataSource_LastSort = tDownloadSortItem.SortItem.SI_NONE;
        private static bool F_SuspendDownloadNavigatorEvents = false;
    }
}
