/*
 * Declares the main window's state and no behavior. It holds the Win32 interop signatures for
 * listing devices through SetupAPI, reading the Windows directory, and finding, switching to and
 * showing windows. It also declares the delegate types that carry device text, raw bytes,
 * parameter refreshes and diagnostics, with handler fields grouped by reader family. Flags and
 * counters track erase, download, scan-in, lookup and export activity, alongside the designer's
 * control fields and static worker-thread slots. Because none of these fields is set anywhere in
 * this text beyond its initializer, each starts at its declared or default value: 0, false or
 * null.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using System.Media;
using System.Resources;

namespace CylaVan
{
    //*************************************************************************
    public partial class MainForm : Form
    {
        // Usb Device Delegate/Event
        public delegate void MainFormDeviceConnectionDelegate(IntPtr DevData, IntPtr DevMessage);

        // Events/Delegates -- DeviceManager
        public delegate void DeviceManager_DataReceivedEventHandler(string AString);
        /// <summary>
        /// Delivers received data as a byte array rather than as the decoded string of
        /// DeviceManager_DataReceivedEventHandler. The array's own Length is the only length
        /// information, unlike ApplicationProgrammingDataReceivedDelegate, which passes a separate
        /// ALength beside its buffer.
        /// </summary>
        public delegate void DeviceManager_LowLevelDataReceivedEventHandler(byte[] ABuffer);
        /// <summary>
        /// Carries no payload beyond the bool F_ShowWarnings, so any parameter values a handler
        /// needs are not passed through this delegate and must be read from elsewhere.
        /// </summary>
        public delegate void DeviceManager_UpdateParamsEventHandler(bool F_ShowWarnings);
        /// <summary>
        /// Passes diagnostics as an untyped object, so each handler must cast it to the concrete
        /// type the raiser sends. An explicit cast to the wrong type throws InvalidCastException at
        /// run time rather than failing at compile time.
        /// </summary>
        public delegate void DeviceManager_UpdateDiagsEventHandler(object AObject);

        // Events/Delegates -- Application Programming
        public delegate void ApplicationProgrammingDataReceivedDelegate(byte[] RecBytes, int ALength);
        //*************************************************************************
        // Device Setup structures for accessing the SetupDi API
        public const int SPDRP_DEVICEDESC = 0;
        /// <summary>
        /// Win32 SetupAPI property codes: 0 selects the device description and 12 the friendly name
        /// in SetupDiGetDeviceRegistryPropertyA. Not every device sets a friendly name, and for
        /// such a device the call returns false, so a caller that wants a label for every device
        /// needs property 0 as a fallback.
        /// </summary>
        public const int SPDRP_FRIENDLYNAME = 12;
        /// <summary>
        /// Flag for SetupDiGetClassDevsA that limits the returned set to devices present in the
        /// system now, so devices that were installed but are unplugged are left out.
        /// </summary>
        public const int DIGCF_PRESENT = 2;
        /// <summary>
        /// A length bound for device property text. SetupDiGetDeviceRegistryPropertyA writes up to
        /// PropertyBufferSize bytes into PropertyBuffer, so any StringBuilder passed with this size
        /// needs at least that much capacity or the API can write past it.
        /// </summary>
        public const int MAX_DEV_LEN = 1000;

        /// <summary>
        /// The A suffix binds the ANSI entry point, and with no CharSet given the marshaler
        /// converts ClassN to ANSI, so a class name must be representable in the system code page.
        /// The third argument is how many GUIDs the buffer holds; because guids is a single Guid by
        /// ref, it must be 1. If the class maps to more GUIDs, the call returns false and ReqSize
        /// reports how many exist.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiClassGuidsFromNameA")]
        public static extern bool SetupDiClassGuidsFromNameA(string ClassN, ref Guid guids, UInt32 ClassNameSize, ref UInt32 ReqSize);

        /// <summary>
        /// Returns a handle to a device information set for the class GUID. On failure the handle
        /// is INVALID_HANDLE_VALUE, which as an IntPtr is -1 rather than IntPtr.Zero, so a check
        /// against zero alone misses it. A handle that did succeed must later be released with
        /// SetupDiDestroyDeviceInfoList.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevsA")]
        public static extern IntPtr SetupDiGetClassDevsA(ref Guid ClassGuid, UInt32 Enumerator, IntPtr hwndParent, UInt32 Flags);

        /// <summary>
        /// Fetches the device at MemberIndex in the set into DeviceInfoData. Enumeration proceeds
        /// by calling it with indexes 0, 1, 2 and so on until it returns false, which happens once
        /// the index passes the last device. Win32 requires the cbSize member of SP_DEVINFO_DATA to
        /// be set before the call, or the structure is rejected.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo")]
        public static extern Boolean SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, UInt32 MemberIndex, SP_DEVINFO_DATA DeviceInfoData);

        /// <summary>
        /// Frees a set returned by SetupDiGetClassDevsA. It belongs after the last enumeration or
        /// property read on that set, because the handle is invalid afterwards, and a set that is
        /// never destroyed stays allocated.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList")]
        public static extern Boolean SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// Reads one registry property of the device in DeviceInfoData, chosen by Property (for
        /// example SPDRP_FRIENDLYNAME, 12), into PropertyBuffer. PropertyRegDataType and
        /// RequiredSize take native pointers, so passing 0 and IntPtr.Zero means the data type and
        /// the needed size are not reported. With a buffer that is too small, the call returns
        /// false.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDeviceRegistryPropertyA")]
        public static extern Boolean SetupDiGetDeviceRegistryPropertyA(IntPtr DeviceInfoSet, SP_DEVINFO_DATA DeviceInfoData, UInt32 Property,
            UInt32 PropertyRegDataType, StringBuilder PropertyBuffer, UInt32 PropertyBufferSize, IntPtr RequiredSize);

        /// <summary>
        /// CharSet.Auto picks the Unicode export on current Windows, and uSize counts characters,
        /// not bytes, so it should match the StringBuilder's capacity. The result is the number of
        /// characters copied without the terminating null. If the buffer is too small, it is the
        /// size needed instead, and 0 means failure; because SetLastError is true,
        /// Marshal.GetLastWin32Error gives the error code.
        /// </summary>
        [DllImport("kernel32.DLL", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt32 GetWindowsDirectory(System.Text.StringBuilder lpBuffer, uint uSize);
        //*************************************************************************
        // Communication
        private FProcess AProcessForm;
        //*************************************************************************
        // Device Control
        //*************************************************************************
        // Device Control (Global)
        private uint CaptureWriteDevider = 0;
        //*************************************************************************
        // DorleLor BLE ASR650
        private bool Settings_BLEASR650_DirectConnectionOpened = false;
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_BLEASR650_DataReceivedEvent;
        /// <summary>
        /// Byte-level counterpart of DeviceManager_BLEASR650_DataReceivedEvent, so data for the
        /// ASR650 family can be handed to this form either as text or as a raw buffer.
        /// </summary>
        private DeviceManager_LowLevelDataReceivedEventHandler DeviceManager_BLEASR650_LowLevelDataReceivedEvent;
        /// <summary>
        /// Two refresh handlers of the same delegate type, one named for the BLE layer and one for
        /// the ASR650 reader. They are separate fields, so assigning one leaves the other as it
        /// was.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLEASR650_BLE_UpdateParamsEvent;
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLEASR650_ASR650_UpdateParamsEvent;
        /// <summary>
        /// Starts false, so a newly created form treats ASR650 diagnostics as inactive until
        /// something sets it.
        /// </summary>
        private bool DeviceManager_BLEASR650_ASR650_DiagsActive = false;
        /// <summary>
        /// Diagnostics have two handler slots: this one takes an untyped object, while
        /// DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent below takes a string.
        /// </summary>
        private DeviceManager_UpdateDiagsEventHandler DeviceManager_BLEASR650_ASR650_UpdateDiagsEvent;
        /// <summary>
        /// Declared without an access modifier, which for a class member in C# means private, so it
        /// has the same visibility as the neighbouring handler fields.
        /// </summary>
        DeviceManager_DataReceivedEventHandler DeviceManager_BLEASR650_ASR650_DiagsReceivedEvent;
        //*************************************************************************
        // DorleLor BLE IS1001
        private bool Settings_BLEIS1001_DirectConnectionOpened = false;
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_BLEIS1001_DataReceivedEvent;
        /// <summary>
        /// Raw-buffer handler for the BLE IS1001 family, paired with the string handler above, as
        /// in the ASR650 block.
        /// </summary>
        private DeviceManager_LowLevelDataReceivedEventHandler DeviceManager_BLEIS1001_LowLevelDataReceivedEvent;
        /// <summary>
        /// Like the ASR650 block, the BLE layer and the IS1001 reader get separate refresh handler
        /// fields.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLEIS1001_BLE_UpdateParamsEvent;
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLEIS1001_IS1001_UpdateParamsEvent;
        /// <summary>
        /// Starts false, so antenna tuning counts as not initiated when the form is created.
        /// </summary>
        private bool Settings_BLEIS1001_AntennaTuningInitiated = false;
        //*************************************************************************
        // DorleLor BLE RM310
        private bool Settings_BLERM310_DirectConnectionOpened = false;
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_BLERM310_DataReceivedEvent;
        /// <summary>
        /// Raw-buffer handler for the BLE RM310 family; its BLE and RM310 refresh handlers below
        /// are likewise split into two fields.
        /// </summary>
        private DeviceManager_LowLevelDataReceivedEventHandler DeviceManager_BLERM310_LowLevelDataReceivedEvent;
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLERM310_BLE_UpdateParamsEvent;
        private DeviceManager_UpdateParamsEventHandler DeviceManager_BLERM310_RM310_UpdateParamsEvent;
        //*************************************************************************
        // GPR Plus
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_GPRPlus_DataReceivedEvent;
        /// <summary>
        /// GPR Plus has only a text handler and this refresh handler. Unlike the BLE families and
        /// IS1001MC, it has no byte-array handler field.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_GPRPlus_UpdateParamsEvent;
        //*************************************************************************
        // HPR Lite
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_HPRLite_DataReceivedEvent;
        /// <summary>
        /// HPR Lite, like GPR Plus, has text and refresh handlers only.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_HPRLite_UpdateParamsEvent;
        // КОПИИРОВАНИЕ СОДЕРЖИМОГО ПАМЯТИ
        SettingsManager_Layouts.SingleButtonParameter CopyEntireMemoryCommand;
        //*************************************************************************
        // HPR Plus
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_HPRPlus_DataReceivedEvent;
        /// <summary>
        /// HPR Plus follows the same two-handler pattern, with no raw-buffer field.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_HPRPlus_UpdateParamsEvent;
        //*************************************************************************
        // IS1001MC
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_IS1001MC_DataReceivedEvent;
        /// <summary>
        /// IS1001MC is the only family outside the BLE group with a byte-array handler field.
        /// </summary>
        private DeviceManager_LowLevelDataReceivedEventHandler DeviceManager_IS1001MC_LowLevelDataReceivedEvent;
        /// <summary>
        /// A single refresh handler, unlike the BLE families, which split theirs into one per
        /// layer.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_IS1001MC_UpdateParamsEvent;
        // НАСТРОЙКА ПАРАМЕТРОВ УСТРОЙСТВА В СПИСКЕ УСТРОЙСТВ
        private int Settings_IS1001MC_CurrentNodeIndex = 0;
        //*************************************************************************
        // Pocket
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_Pocket_DataReceivedEvent;
        /// <summary>
        /// Pocket has text and refresh handlers only.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_Pocket_UpdateParamsEvent;
        //*************************************************************************
        // RS601
        // НАСТРОЙКА ОБРАБОТЧИКОВ СОБЫТИЙ
        private DeviceManager_DataReceivedEventHandler DeviceManager_RS601_DataReceivedEvent;
        /// <summary>
        /// RS601 likewise has text and refresh handlers only.
        /// </summary>
        private DeviceManager_UpdateParamsEventHandler DeviceManager_RS601_UpdateParamsEvent;
        //*************************************************************************
        // Scan-In list variables
        //*************************************************************************
        private const Int32 ScanInListPageSize = 10000;
        //*************************************************************************
        // Lookup list variables
        //*************************************************************************
        private const Int32 LookupListPageSize = 10000;
        //*************************************************************************
        // Download list variables
        //*************************************************************************
        private const Int32 DownloadListPageSize = 10000;
        /// <summary>
        /// Parity.None sends no parity bit, so a frame is start, data and stop bits only. If these
        /// values are applied to a SerialPort, the device must use the same setting or received
        /// bytes are misread.
        /// </summary>
        private System.IO.Ports.Parity AComParity = System.IO.Ports.Parity.None;
        /// <summary>
        /// Handshake.None turns off both RTS/CTS and XON/XOFF flow control, so nothing pauses the
        /// sender when the receive side falls behind. With these settings, bytes arriving faster
        /// than they are read can overflow the driver buffer.
        /// </summary>
        private System.IO.Ports.Handshake AComHandshake = System.IO.Ports.Handshake.None;
        //*************************************************************************
        private Int32 CommBufferUsed = 0;
        //*************************************************************************
        private Int32 EraseTimer = 0;
        /// <summary>
        /// Starts at 0, like EraseTimer above. Both are plain Int32 values, not Timer objects.
        /// </summary>
        private Int32 DownloadTimer = 0;
        //*************************************************************************
        private bool F_EraseActive = false;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool F_FastDownload = false;
        /// <summary>
        /// F_EraseCanceled and F_EraseFinished are separate flags, so a cancelled erase and a
        /// completed one can be told apart; both start false.
        /// </summary>
        private bool F_EraseCanceled = false;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool F_EraseFinished = false;
        //*************************************************************************
        private bool F_DownloadActive = false;
        /// <summary>
        /// F_DownloadActive and F_DownloadFinished are independent bools that both start false. The
        /// pair can therefore hold four combinations, and code that tests them has to treat each
        /// combination it relies on explicitly.
        /// </summary>
        private bool F_DownloadFinished = false;
        //*************************************************************************
        private bool F_ExportingToExcel = false;
        //*************************************************************************
        private bool F_RedDot;
        //*************************************************************************
        private bool F_ScanIn;
        /// <summary>
        /// No initializer, so it starts at 0, as every Int32 field does. In the same way, F_ScanIn
        /// and F_RedDot start false, since bool fields default to false.
        /// </summary>
        private Int32 ScanInDuplicates;
        //*************************************************************************
        private bool F_ScanIntoLookup = false;
        /// <summary>
        /// F_ScanIntoLookup and F_ScanIntoLookupActive are separate fields, and both start false.
        /// </summary>
        private bool F_ScanIntoLookupActive = false;
        //*************************************************************************
        private Int32 DownloadDuplicates;
        /// <summary>
        /// Tallies with no initializers, so each starts at 0. They come in pairs, one plain and one
        /// AddedToList, for tags, test tags and duplicates, giving six Int32 counters in all beside
        /// DownloadDuplicates above.
        /// </summary>
        private Int32 DownloadedTagsCount;
        private Int32 DownloadedTestTagsCount; // hpr lite uses test tags | MUX
        private Int32 DownloadedDuplictesCount;
        private Int32 DownloadedAddedToListTagsCount;
        private Int32 DownloadedAddedToListTestTagsCount; // hpr lite uses test tags | MUX
        private Int32 DownloadedAddedToListDuplicatesCount;
        /// <summary>
        /// Starts false and is independent of the DownloadDuplicates count above, so setting one
        /// does not change the other.
        /// </summary>
        private bool F_DownloadDuplicates = false;
        //*************************************************************************
        public static FormBluetooth FBluetooth;
        //*************************************************************************
        private System.Windows.Forms.TabPage CurrentlySelectedTabPage;
        /// <summary>
        /// No initializer, so it starts false when the form is created.
        /// </summary>
        private bool F_ErrorDateFormatDetectedMessageShown;
        //*************************************************************************
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// IContainer extends IDisposable, and disposing a Container disposes every component added
        /// to it, so components registered here are released together with it.
        /// </summary>
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel panelCommunication;
        private System.Windows.Forms.GroupBox groupBoxCommunication;
        private System.Windows.Forms.Label labelSerial;
        private System.Windows.Forms.ComboBox comboBoxComSpeed;
        private System.Windows.Forms.Button buttonComOpen;
        private System.Windows.Forms.Button buttonComRefresh;
        private System.Windows.Forms.ComboBox comboBoxSerial;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStatus;
        private System.Windows.Forms.ComboBox comboBoxReader;
        private System.Windows.Forms.Label labelReader;
        /// <summary>
        /// A Windows Forms Timer raises Tick on the UI thread through the message loop, so its
        /// handler may touch controls directly without Invoke. A long-running handler, however,
        /// freezes the window and delays the next tick.
        /// </summary>
        private System.Windows.Forms.Timer timerSystem;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTagConverter;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageDownload;
        private System.Windows.Forms.Panel panelDownload;
        private System.Windows.Forms.Panel panelDownloadList;
        private DataSetTags dataSetTags;
        private System.Windows.Forms.Panel panelDownloadControl;
        private System.Windows.Forms.TabPage tabPageScanIn;
        private System.Windows.Forms.Panel panelScanIn;
        private System.Windows.Forms.Panel panelScanInList;
        private System.Windows.Forms.Panel panelScanInListControl;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAbout;
        private System.Windows.Forms.DataGridView dataGridViewDownload;
        private System.Windows.Forms.DataGridView dataGridViewScanIn;
        private System.Windows.Forms.Panel panelScanInControl;
        /// <summary>
        /// A BindingSource sits between a control and its data and keeps the current position, sort
        /// and filter. Changing its Filter or Sort changes what a bound grid shows without altering
        /// the underlying rows.
        /// </summary>
        private System.Windows.Forms.BindingSource dataTableScanInBindingSource;
        private System.Windows.Forms.BindingSource dataTableDownloadBindingSource;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDownload;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadExportSelectedExcel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadExportSelectedText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadDeleteSelected;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripScanIn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInExportSelectedExcel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInExportSelectedText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInDeleteSelected;
        private System.Windows.Forms.Panel panelScanInListControlCenter;
        private System.Windows.Forms.Panel panelScanInListControlButtom;
        private System.Windows.Forms.Button buttonScanInClearList;
        private System.Windows.Forms.Button buttonScanInExportText;
        private System.Windows.Forms.Button buttonScanInExportExcel;
        private System.Windows.Forms.Panel panelScanInListControlTop;
        private System.Windows.Forms.Button buttonScanInRemoveDuplicates;
        private System.Windows.Forms.Panel panelDownloadListControl;
        private System.Windows.Forms.Panel panelDownloadListControlCenter;
        private System.Windows.Forms.Panel panelDownloadListControlBottom;
        private System.Windows.Forms.Button buttonDownloadClear;
        private System.Windows.Forms.Button buttonDownloadExportText;
        private System.Windows.Forms.Panel panelDownloadListControlTop;
        private System.Windows.Forms.Button buttonDownloadRemoveDuplicates;
        private System.Windows.Forms.TabPage tabPageLookup;
        private System.Windows.Forms.Panel panelLookup;
        private System.Windows.Forms.Panel panelLookupList;
        private System.Windows.Forms.DataGridView dataGridViewLookup;
        private System.Windows.Forms.Panel panelLookupListControl;
        private System.Windows.Forms.Panel panelLookupListControlCenter;
        private System.Windows.Forms.Panel panelLookupListControlBottom;
        private System.Windows.Forms.Button buttonLookupClearList;
        private System.Windows.Forms.Panel panelLookupListControlTop;
        private System.Windows.Forms.Button buttonLookupImportText;
        private System.Windows.Forms.Button buttonLookupImportEcxel;
        private System.Windows.Forms.Button buttonLookupManualEnter;
        private System.Windows.Forms.Panel panelLookupControl;
        private System.Windows.Forms.BindingSource dataTableLookupBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn indexTagDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCheckUpdates;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLookup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupExportSelectedExcel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupExportSelectedText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupDeleteSelected;
        private System.Windows.Forms.Button buttonLookupExportXML;
        private System.Windows.Forms.Button buttonLookupReadXML;
        private System.Windows.Forms.Button buttonLookupExportExcel;
        private System.Windows.Forms.StatusStrip statusStripDownload;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDownloadSpring;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDownloadListStatus;
        private System.Windows.Forms.StatusStrip statusStripScanIn;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScanInSpring;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScanInListStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelComBuffer;
        private System.Windows.Forms.StatusStrip statusStripLookup;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLookupSpring;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLookupListStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelActivity;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRedDot;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelActivityStatus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSpring;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelScanInTip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLookupTip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelDownloadTip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInEditSelected;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupEditSelected;
        /// <summary>
        /// A second Windows Forms Timer, independent of timerSystem, with its own Interval and
        /// Enabled state. Both raise Tick on the UI thread, so their handlers never run at the same
        /// time.
        /// </summary>
        private System.Windows.Forms.Timer timerChk;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLicenseAgreement;
        private System.Windows.Forms.Panel panelLogo;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Panel panelDownloadErase;
        private System.Windows.Forms.Button buttonDownloadErase;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadOpenMap;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInOpenMap;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.GroupBox groupBoxScanInColumnsFilter;
        private System.Windows.Forms.CheckedListBox checkedListBoxScanInColumnsFilter;
        private System.Windows.Forms.GroupBox groupBoxDownloadColumnsFilter;
        private System.Windows.Forms.CheckedListBox checkedListBoxDownloadColumnsFilter;
        private System.Windows.Forms.Panel panelDownloadExportExcel;
        private System.Windows.Forms.CheckBox checkBoxDownloadExportExcelSeparateFiles;
        private System.Windows.Forms.Button buttonDownloadExportExcel;
        private System.Windows.Forms.Button buttonScanInColumnsFilterCustomColumns;
        private System.Windows.Forms.Button buttonBluetooth;
        private System.Windows.Forms.Panel panelDownloadNavigator;
        private System.Windows.Forms.BindingNavigator bindingNavigatorDownloadDisplayed;
        /// <summary>
        /// A BindingNavigator count item shows the bound source's Count through CountItemFormat,
        /// whose default is "of {0}"; with 250 rows, for example, it reads "of 250".
        /// </summary>
        private System.Windows.Forms.ToolStripLabel bindingDownloadNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingDownloadNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingDownloadNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        /// <summary>
        /// The navigator's position box shows a 1-based position, while BindingSource.Position is
        /// 0-based. A Position of 0 therefore displays as 1, and typing 5 moves to Position 4.
        /// </summary>
        private System.Windows.Forms.ToolStripTextBox bindingDownloadNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingDownloadNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingDownloadNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.ToolStripLabel bindingDownloadNavigatorDisplayedItem;
        /// <summary>
        /// A second BindingSource for the download tab, separate from
        /// dataTableDownloadBindingSource. The two keep independent positions, so moving one does
        /// not move the other.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceDownloadNavigator;
        private System.Windows.Forms.ToolStripLabel bindingDownloadNavigatorPagesItem;
        private System.Windows.Forms.Panel panelScanInNavigator;
        private System.Windows.Forms.BindingNavigator bindingNavigatorScanIn;
        private System.Windows.Forms.ToolStripLabel bindingScanInNavigatorCountItem;
        private System.Windows.Forms.ToolStripLabel bindingScanInNavigatorPagesItem;
        private System.Windows.Forms.ToolStripButton bindingScanInNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingScanInNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripTextBox bindingScanInNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton bindingScanInNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingScanInNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripLabel bindingScanInNavigatorDisplayedItem;
        private System.Windows.Forms.Panel panelLookupNavigator;
        private System.Windows.Forms.BindingNavigator bindingNavigatorLookup;
        /// <summary>
        /// Lookup-tab counterpart of bindingSourceDownloadNavigator; it is a separate object from
        /// dataTableLookupBindingSource, with its own position.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceLookupNavigator;
        private System.Windows.Forms.ToolStripLabel bindingLookupNavigatorCountItem;
        private System.Windows.Forms.ToolStripLabel bindingLookupNavigatorPagesItem;
        private System.Windows.Forms.ToolStripButton bindingLookupNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingLookupNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripTextBox bindingLookupNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton bindingLookupNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingLookupNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripLabel bindingLookupNavigatorDisplayedItem;
        /// <summary>
        /// Scan-in counterpart, again separate from dataTableScanInBindingSource.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSourceScanInNavigator;
        private System.Windows.Forms.Button buttonScanInManualEnter;
        private System.Windows.Forms.Button buttonScanInExportAccess;
        private System.Windows.Forms.Button buttonDownloadExportAccess;
        private System.Windows.Forms.Button buttonLookupExportAccess;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInExportSelectedAccess;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadExportSelectedAccess;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupExportSelectedAccess;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupSort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupSortID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemLookupSortNote;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortScanTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortSiteID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortSpecies;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSort;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortID;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortScanTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortDownloadTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortFileName;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortIsDuplicate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortIsDuplicate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortLookupPresent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortLookupPresent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemScanInSortNone;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownloadSortNone;
        private System.Windows.Forms.TabPage tabPageDevice;
        private System.Windows.Forms.Panel panelDeviceTerminal;
        private System.Windows.Forms.GroupBox groupBoxDeviceTerminal;
        private System.Windows.Forms.Panel panelDeviceControl;
        private System.Windows.Forms.GroupBox groupBoxDeviceControl;
        private System.Windows.Forms.TabControl tabControlDeviceControl;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlus;
        private System.Windows.Forms.TabPage tabPageDeviceControlRS601;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MC;
        private System.Windows.Forms.TabControl tabControlDeviceControlIS1001MC;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCMC;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCMC;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCAllNodes;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCAllNodes;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCNodes;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodes;
        private System.Windows.Forms.TabPage tabPageDeviceControlPocket;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLERM310;
        private System.Windows.Forms.TabPage tabPageDeviceControlAXIZ;
        private System.Windows.Forms.Panel panelDeviceControlAXIZ;
        private System.Windows.Forms.TabPage tabPageDeviceControlFS2020;
        private System.Windows.Forms.Panel panelDeviceControlFS2020;
        private System.Windows.Forms.TabPage tabPageDeviceControlFS2001;
        private System.Windows.Forms.Panel panelDeviceControlFS2001;
        private System.Windows.Forms.TabPage tabPageDeviceControlMUX;
        private System.Windows.Forms.Panel panelDeviceControlMUX;
        private System.Windows.Forms.TabPage tabPageDeviceControlGeneric;
        private System.Windows.Forms.Panel panelDeviceControlGeneric;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCReports;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCReports;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCComm;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCComm;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001MCMemory;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCMemory;
        private System.Windows.Forms.TabControl tabControlDeviceControlIS1001;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001Reader;
        private System.Windows.Forms.Panel panelDeviceControlIS1001Reader;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001Antenna;
        private System.Windows.Forms.Panel panelDeviceControlIS1001Antenna;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001Comm;
        private System.Windows.Forms.Panel panelDeviceControlIS1001Comm;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001Memory;
        private System.Windows.Forms.Panel panelDeviceControlIS1001Memory;
        private System.Windows.Forms.TabPage tabPageDeviceControlIS1001Reports;
        private System.Windows.Forms.Panel panelDeviceControlIS1001Reports;
        private System.Windows.Forms.TabControl tabControlDeviceControlBLERM310;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLERM310BLELogger;
        private System.Windows.Forms.Panel panelDeviceControlBLERM310BLELogger;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLERM310RM310Reader;
        private System.Windows.Forms.Panel panelDeviceControlBLERM310RM310Reader;
        private System.Windows.Forms.TabControl tabControlDeviceControlPocket;
        private System.Windows.Forms.TabPage tabPageDeviceControlPocketReader;
        private System.Windows.Forms.Panel panelDeviceControlPocketReader;
        private System.Windows.Forms.TabControl tabControlDeviceControlHPRPlus;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlusReader;
        private System.Windows.Forms.Panel panelDeviceControlHPRPlusReader;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlusAntenna;
        private System.Windows.Forms.Panel panelDeviceControlHPRPlusAntenna;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlusComm;
        private System.Windows.Forms.Panel panelDeviceControlHPRPlusComm;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlusMemory;
        private System.Windows.Forms.Panel panelDeviceControlHPRPlusMemory;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRPlusReports;
        private System.Windows.Forms.Panel panelDeviceControlHPRPlusReports;
        private System.Windows.Forms.TabPage tabPageDeviceControlML401;
        private System.Windows.Forms.Panel panelDeviceControlML401;
        private System.Windows.Forms.TabControl tabControlDeviceControlRS601;
        private System.Windows.Forms.TabPage tabPageDeviceControlRS601Display;
        private System.Windows.Forms.TabPage tabPageDeviceControlRS601Comm;
        private System.Windows.Forms.Panel panelDeviceControlRS601Comm;
        private System.Windows.Forms.Panel panelDeviceControlRS601Display;
        private System.Windows.Forms.TabPage tabPageDeviceControlRS601Reader;
        private System.Windows.Forms.Panel panelDeviceControlRS601Reader;
        private System.Windows.Forms.TabPage tabPageDeviceControlRS601Memory;
        private System.Windows.Forms.Panel panelDeviceControlRS601Memory;
        private System.Windows.Forms.Panel panelScanInWritingToExcel;
        private System.Windows.Forms.Button buttonConfigureWritingToExcel;
        private System.Windows.Forms.Panel panelScanInSettings;
        private System.Windows.Forms.Button buttonScanInSettings;
        private System.Windows.Forms.Panel panelScanInSpecies;
        private System.Windows.Forms.ComboBox comboBoxScanInSpecies;
        private System.Windows.Forms.Label labelScanInSpecies;
        private System.Windows.Forms.Label labelScanInSiteId;
        private System.Windows.Forms.ComboBox comboBoxScanInSiteID;
        private System.Windows.Forms.Panel panelDownloadStop;
        private System.Windows.Forms.Button buttonDownloadStop;
        private System.Windows.Forms.Panel panelDownloadDownload;
        private System.Windows.Forms.Button buttonsDownloadDownload;
        private System.Windows.Forms.DataGridViewTextBoxColumn indexTagDataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn scanDateTimeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagIDDataGridViewTextBoxColumn2;
        /// <summary>
        /// A DataGridViewCheckBoxColumn displays a bool value as a check box. A click in its cell
        /// changes the value only in the edit session until the cell leaves edit mode or CommitEdit
        /// is called, so CellValueChanged fires after that commit, not on the click itself.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn isDuplicateDataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn siteIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn speciesDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn weightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn notesDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gPSLongitudeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn gPSLatitudeDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn01DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn02DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn03DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn04DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn05DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn06DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn07DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn08DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn09DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn custColumn10DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn antennaIDDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn temperatureDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn signalLevelDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn readerIDDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn indexTagDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn scanDateTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn downloadDateTimeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tagIDDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isDuplicateDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gPSLongitudeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gPSLatitudeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fileNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn antennaIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn temperatureDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn signalLevelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn readerIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRLite;
        private System.Windows.Forms.TabControl tabControlDeviceControlHPRLite;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRLiteReader;
        private System.Windows.Forms.Panel panelDeviceControlHPRLiteReader;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRLiteComm;
        private System.Windows.Forms.Panel panelDeviceControlHPRLiteComm;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRLiteMemory;
        private System.Windows.Forms.Panel panelDeviceControlHPRLiteMemory;
        private System.Windows.Forms.TabPage tabPageDeviceControlHPRLiteReports;
        private System.Windows.Forms.Panel panelDeviceControlHPRLiteReports;
        private System.Windows.Forms.TabPage tabPageDeviceControlGPRPlus;
        private System.Windows.Forms.TabControl tabControlDeviceControlGPRPlus;
        private System.Windows.Forms.TabPage tabPageDeviceControlGPRPlusReader;
        private System.Windows.Forms.Panel panelDeviceControlGPRPlusReader;
        private System.Windows.Forms.TabPage tabPageDeviceControlPocketMemory;
        private System.Windows.Forms.TabPage tabPageDeviceControlGPRPlusComm;
        private System.Windows.Forms.Panel panelDeviceControlPocketMemory;
        private System.Windows.Forms.TabPage tabPageDeviceControlGPRPlusMemory;
        private System.Windows.Forms.Panel panelDeviceControlGPRPlusComm;
        private System.Windows.Forms.Panel panelDeviceControlGPRPlusMemory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettings;
        private System.Windows.Forms.Button buttonDownloadRemoveTestTags;
        /// <summary>
        /// Typed as a TabPage despite its panel prefix, so it is a page of a TabControl rather than
        /// a Panel.
        /// </summary>
        private System.Windows.Forms.TabPage panelDeviceControlBLEIS1001;
        private System.Windows.Forms.TabControl tabControlDeviceControlBLEIS1001;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001BLELogger;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001BLELogger;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001IS1001Reader;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001IS1001Reader;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001IS1001Antenna;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001IS1001Communication;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001IS1001Memory;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEIS1001IS1001Reports;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001IS1001Antenna;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001IS1001Comm;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001IS1001Memory;
        private System.Windows.Forms.Panel panelDeviceControlBLEIS1001IS1001Reports;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesParamsParent;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesParamsChild;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesConnectedParent;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesConnectedChild;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesNavigatorParent;
        private System.Windows.Forms.Panel panelDeviceControlIS1001MCNodesNavigatorChild;
        private System.Windows.Forms.TabPage tabPageDeviceControlGPRPlusReports;
        private System.Windows.Forms.Panel panelDeviceControlGPRPlusReports;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650;
        private System.Windows.Forms.TabControl tabControlDeviceControlBLEASR650;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650BLELogger;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650BLELogger;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650ASR650Reader;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650ASR650Reader;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650ASR650Antennas;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650ASR650Antennas;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650ASR650Diags2;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650ASR650Diags2;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650ASR650Reports2;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650ASR650Reports2;
        private System.Windows.Forms.TabPage tabPageDeviceControlBLEASR650ASR650Diags1;
        private System.Windows.Forms.Panel panelDeviceControlBLEASR650ASR650Diags1;
        //*************************************************************************

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int FindWindow(String lpClassName, String lpWindowName);
        /// <summary>
        /// SwitchToThisWindow is exposed under the lowercase name switchToThisWindow. Its handle
        /// parameter is an int, matching FindWindow's int return above, so a handle found there can
        /// be passed straight in; a FindWindow result of 0 means no window matched.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SwitchToThisWindow")]
        private static extern void switchToThisWindow(int _hwnd, bool _altTab);

        //*************************************************************************

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(int hWnd, int nCmdShow);

        //*************************************************************************
        // для мультиплексора
        public static System.Threading.Thread threadStartDownloadMUX;
        /// <summary>
        /// Public static, so these thread slots are shared by every MainForm instance and reachable
        /// from other classes. A slot is null until assigned, so reading IsAlive on it before any
        /// assignment throws NullReferenceException.
        /// </summary>
        public static System.Threading.Thread threadStartEraseMUX;
        //*************************************************************************
        // для покет ридера
        public static System.Threading.Thread threadStartDownloadPocket;
        /// <summary>
        /// A Thread can be started only once; calling Start again on the same object throws
        /// ThreadStateException. Each new Pocket download or erase run therefore needs a new Thread
        /// stored in its slot.
        /// </summary>
        public static System.Threading.Thread threadStartErasePocket;
        //*************************************************************************
        // для установки времени в ридерах из компьютера
        public static System.Threading.Thread threadSetReaderDateTime;
        //*************************************************************************
        //*************************************************************************
        // конец класса
        //*************************************************************************
        //*************************************************************************
    }
    //*************************************************************************
    //*************************************************************************
}
