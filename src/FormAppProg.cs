/*
 * Runs a firmware update dialog. It loads the parsed application image from S19, shows its header
 * fields and, once the start button is pressed, drives a per-device programming state machine from
 * a 10 ms timer. Bytes from the link arrive through DataReceivedEvent into a concurrent queue.
 * Each tick drains that queue into the reply parser chosen by the application code, then calls the
 * matching CodeXXXXProg step, which may fill ConnectionControl.SendCommand and raise
 * F_SendCommandReady. The tick hands that frame to DataSendEvent and re-arms itself, or closes the
 * form when the step returns false. AAutomate (current state), AIterations (retries left) and
 * ProgTime (start of the current wait) are shared by every device's state machine, and
 * MainForm.F_CommToAppProg is raised while a run is active and lowered when it stops.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Only builds the controls. S19 and CommPortSettings are read by FormAppProg_Load, so the
        /// caller fills them before the form is shown for the labels and the chosen state machine
        /// to match the image.
        /// </summary>
        public FormAppProg()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Raised by timerProg_Tick with the shared ConnectionControl.SendCommand array and the
        /// count of valid bytes in it. The next sending step overwrites that same array, so a
        /// handler that needs the bytes after returning must keep its own copy.
        /// </summary>
        public delegate void DataSendDelegate(byte[] ABuffer, int ALength);
        public event DataSendDelegate DataSendEvent;
        /// <summary>
        /// Queried at the start of every tick and again before each send. With no handler attached,
        /// the null-conditional call yields null, which counts as not connected, so the first tick
        /// reports a failed connection and closes the form.
        /// </summary>
        public delegate bool IsConnectedDelegate();
        public event IsConnectedDelegate IsConnectedEvent;

        #region V I E W   M E T H O D S

        /// <summary>
        /// Cleared on load and set only at the end of a successful BLE logger run while
        /// MainForm.F_BT_Opened is true. The caller can read it after the dialog closes to learn
        /// whether the link has to be reopened.
        /// </summary>
        public bool F_ReconnectReq;

        #endregion

        #region P R I V A T E   F I E L D S

        /// <summary>
        /// Used in the window caption and in every message box title built by this form.
        /// </summary>
        private static string ApdateFirmwareTitle = "Update Device Firmware";

        /// <summary>
        /// Application codes read from S19.Application.AppCode. They select both the reply parser
        /// and the state machine in timerProg_Tick. FormAppProg_Load also accepts further codes
        /// written as plain numbers, which have no case in the tick switches.
        /// </summary>
        enum EDeviceFirmware : ushort
        {
            ftMTS_MCcs7 = 0x1820,
            ftFS2020cs7 = 0x1821,
            ftIS1001 = 0x1830,
            ftFS3001 = 0x1831,
            ftIS1001NPS = 0x1832,
            ftMTS_GatewayGprs = 0x1840,
            ftDataLoggerHwRev2 = 0x1841,
            ftMicroLoggerBle = 0x1856
        }

        /// <summary>
        /// Fixed command frames passed unchanged to SendCmd. The ToProg and Connect frames are
        /// picked per application code in Code1820Prog and Code1830Prog. The Access, Prog, Erase,
        /// Exit and ToCANBusProg frames are shared by all codes of their group.
        /// </summary>
        private static byte[] ACmd1820_ToProg = new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x80, 0x0D };
        private static byte[] ACmd1820_Connect = new byte[] { 0xA5, 0x05, 0x2B, 0x91, 0x0D };
        private static byte[] ACmd1821_ToProg = new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x81, 0x0D };
        private static byte[] ACmd1821_Connect = new byte[] { 0xA5, 0x05, 0x2B, 0x94, 0x0D };
        private static byte[] ACmd1820_Access = new byte[] { 0xA5, 0x05, 0x17, 0x54, 0x0D };
        private static byte[] ACmd1820_Prog = new byte[] { 0xA5, 0x05, 0xDF, 0xB4, 0x0D };
        private static byte[] ACmd1830_ToProg = new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x90, 0x0D };
        private static byte[] ACmd1830_Connect = new byte[] { 0xA5, 0x05, 0x2B, 0x92, 0x0D };
        private static byte[] ACmd1831_ToProg = new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0xA0, 0x0D };
        private static byte[] ACmd1831_Connect = new byte[] { 0xA5, 0x05, 0x2B, 0x93, 0x0D };
        private static byte[] ACmd1832_ToProg = new byte[] { 0x0D, 0xA5, 0x05, 0xA4, 0x91, 0x0D };
        private static byte[] ACmd1832_Connect = new byte[] { 0xA5, 0x05, 0x2B, 0x95, 0x0D };
        private static byte[] ACmd1830_Erase = new byte[] { 0xA5, 0x05, 0x7C, 0x14, 0x0D };
        private static byte[] ACmd1830_Exit = new byte[] { 0xA5, 0x05, 0xE7, 0xF8, 0x0D };
        private static byte[] ACmd1830_ToCANBusProg = new byte[] { 0xA5, 0x05, 0xA4, 0xA0, 0x0D };
        /// <summary>
        /// Receive-parser state for Code1830ParseReply. Being static, a partly received frame
        /// survives between ticks and also between instances of the form. The 20-byte buffer only
        /// ever holds payload bytes: at most 13 for the largest accepted length byte of 16.
        /// </summary>
        private static int Prog1830_MessageIndex = 0;
        private static int Prog1830_MessageLength = 0;
        private static byte[] Prog1830_MessageBuffer = new byte[0x14];
        /// <summary>
        /// Connect request in the layout Send1840Cmd expects: the first byte is the payload length
        /// (1) and the rest is the payload.
        /// </summary>
        private static byte[] ACmd1840_Connect = new byte[] { 0x01, 0x02 };
        /// <summary>
        /// Receive-parser state for Code1840ParseReply, static like the 1830 set. The 4-byte buffer
        /// holds a payload of at most 2 bytes followed by its 2 CRC bytes.
        /// </summary>
        private static byte Prog1840_MessageIndex = 0;
        private static byte Prog1840_MessageLength = 0;
        private static byte[] Prog1840_MessageBuffer = new byte[0x04];

        /// <summary>
        /// Added to every flash offset in Send1840DataLine to form the device address, so offset
        /// 0x2000 is sent as 0x80002000.
        /// </summary>
        public const uint BOOTLOADER_184x_FLASHSTART = 0x80000000;
        /// <summary>
        /// First offset Code1840Prog writes. Offsets below it are never sent, but the progress bar
        /// still counts from 0.
        /// </summary>
        public const uint BOOTLOADER_184x_BOOTSIZE = 0x2000;
        public const uint BOOTLOADER_184x_APPHEADERSIZE = 64;

        /// <summary>
        /// Receive-parser state for Code1856ParseReply: the running CRC, the CRC bytes as they
        /// arrive, the byte position, the length field, the sender serial of the last decoded
        /// reply, and the type byte that follows the length.
        /// </summary>
        private static ushort Prog1856_MessageCRC;
        private static ushort Prog1856_MessageReceivedCRC;
        private static int Prog1856_MessageIndex;
        private static int Prog1856_MessageLength;
        private static uint Prog1856_MessageSerial;
        private static byte Prog1856_LowLevelMessageCode;
        private static byte[] Prog1856_MessageBuffer = new byte[250];
        
        /// <summary>
        /// Date code and serial taken from the serial dialog. Prog1856_SerialNumber is later
        /// replaced by the serial of whichever device answers the connect probe in state 12.
        /// </summary>
        private static ushort Prog1856_DateCode;
        private static uint Prog1856_SerialNumber;
        /// <summary>
        /// Rewrites of the current row left when the board refuses the row's address confirmation.
        /// </summary>
        private int Prog1856_RowRetries;

        /// <summary>
        /// Parsed image: Application supplies header fields (code, size, CRC, versions) and Data
        /// the image bytes indexed by flash offset. Every state machine reads both.
        /// </summary>
        public TS19 S19 = new TS19();
        public TCommPortSettings CommPortSettings = new TCommPortSettings();

        /// <summary>
        /// AAutomate is the state number of whichever state machine runs. buttonProg_Click resets
        /// it to 0, and each state advances it, jumps to another state, or steps it back by one to
        /// resend. AIterations counts the tries left in the current wait.
        /// </summary>
        private uint AAutomate = 0;
        private uint AIterations = 0;
        /// <summary>
        /// ProgAddress is the flash offset of the next line to send. ProgBlockNumber is the
        /// sub-block within a 128-byte line on the CAN and 3-wire paths.
        /// </summary>
        private uint ProgAddress;
        private byte ProgBlockNumber;
        /// <summary>
        /// Line assembler for Code1820ParseReply. AppProgLineLen is the number of bytes currently
        /// held in the 16-byte buffer.
        /// </summary>
        private uint AppProgLineLen = 0;
        private byte[] AppProgLineBuffer = new byte[0x10];
        /// <summary>
        /// Array most recently taken from RecQueue. The parsers index it directly and receive its
        /// Length as ALen.
        /// </summary>
        private byte[] CommRecBuf;
        private ConcurrentQueue<byte[]> RecQueue = new ConcurrentQueue<byte[]>();
        private TLocalBusPacket LocalBusPacket = new TLocalBusPacket();
        /// <summary>
        /// Holds the outgoing frame (SendCommand, F_SendCommandLen, F_SendCommandReady) and the
        /// reply flags the parsers set. ResetCommControl replaces it with a new object, so flags
        /// from an earlier run do not carry into the next.
        /// </summary>
        private TConnectionControl ConnectionControl = new TConnectionControl();
        /// <summary>
        /// Date code offered to the serial dialog: (year - 2000) * 100 + week of year, or 0 when
        /// either part is out of range. It is set on load and replaced by whatever the dialog
        /// returns.
        /// </summary>
        private ushort ProgDateCode = 0;
        /// <summary>
        /// ProgrammingEndTime is moved forward on every received chunk, so after a run it holds the
        /// time of the last reply.
        /// </summary>
        public DateTime ProgrammingStartTime = DateTime.Now;
        public DateTime ProgrammingEndTime = DateTime.Now;
        DateTime ProgTime = DateTime.Now;
        /// <summary>
        /// One dialog instance serves every run of this form. Code1856Prog sets its DateCode and
        /// SerialNumber before each ShowDialog.
        /// </summary>
        private FMicroLoggerSerial MLSerialForm = new FMicroLoggerSerial();

        /// <summary>
        /// Marks the start of a wait. States call it right after queuing a request, so
        /// ProgTimePassed measures from the send.
        /// </summary>
        private void ProgTimeSet()
        {
            ProgTime = DateTime.Now;
        }

        /// <summary>
        /// True once more than msec milliseconds have passed since ProgTimeSet. The check runs once
        /// per tick, so a timeout is noticed on the first tick after it expires, not exactly on
        /// time.
        /// </summary>
        private bool ProgTimePassed(uint msec)
        {
            return ProgTime.AddMilliseconds(msec).CompareTo(DateTime.Now) < 0;
        }

        /// <summary>
        /// Milliseconds since ProgTimeSet, truncated to uint. Code1820Prog uses it to move the
        /// progress bar while the device writes on its own.
        /// </summary>
        private uint GetProgTimePassed()
        {
            TimeSpan timeSpan = DateTime.Now - ProgTime;
            return (uint)timeSpan.TotalMilliseconds;
        }

        #endregion

        #region P U B L I C   M E T H O D S

        /// <summary>
        /// Queues the first ALength bytes, taken through tUtils.SubArray, for the next tick to
        /// parse. ConcurrentQueue lets this be called from a thread other than the UI thread that
        /// dequeues in timerProg_Tick.
        /// </summary>
        public void DataReceivedEvent(byte[] AData, int ALength)
        {
            RecQueue.Enqueue(tUtils.SubArray(AData, 0, ALength));
        }

        #endregion

        #region P R I V A T E   M E T H O D S

        /// <summary>
        /// Fills the protocol and application labels from CommPortSettings and the image header,
        /// computes the date code, then picks the device description by AppCode. A code with no
        /// case shows an error and closes the form before programming can start.
        /// </summary>
        private void FormAppProg_Load(object sender, EventArgs e)
        {
            F_ReconnectReq = false;
            Text = string.Format("{0} - {1}", tAssemblyAttributes.AssemblyTitle, ApdateFirmwareTitle);
            labelComPortValue.Text = CommPortSettings.ComPort;
            labelComSpeedValue.Text = CommPortSettings.ComSpeed;
            // Code and sub code are shown as two 4-digit hex numbers, e.g. 1856.0000. The device
            // name is appended in the switch below.
            labelAppCodeValue.Text = S19.Application.AppCode.ToString("X4") + "." + S19.Application.AppSubCode.ToString("X4");

            DateTime CurrentDate = DateTime.Now;
            System.Globalization.DateTimeFormatInfo CurrentDateInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            // The week number follows the current culture's calendar, week rule and first day of
            // week, so it can differ between machines on the same day.
            int CurrentWeek = CurrentDateInfo.Calendar.GetWeekOfYear(CurrentDate, CurrentDateInfo.CalendarWeekRule, CurrentDateInfo.FirstDayOfWeek);
            // Out-of-range years or weeks give date code 0 instead of a value that does not fit
            // the year-week layout. The range check keeps the year part within 0..99 and the week
            // within 1..99.
            if (CurrentDate.Year < 2000 || CurrentDate.Year > 2099 || CurrentWeek == 0 || CurrentWeek > 99)
            {
                ProgDateCode = 0;
            }
            else
            {
                // Built in three steps on a ushort: a year offset of 24 gives 24, then 2400, then
                // 2415 with week 15.
                ProgDateCode = (byte)(CurrentDate.Year - 2000);
                ProgDateCode *= 100;
                ProgDateCode += (byte)CurrentWeek;
            }

            // Cases differ only in the CPU text, the flash size text and the device suffix
            // appended to the code label. 0x1852 additionally picks its suffix by AppSubCode.
            switch (S19.Application.AppCode)
            {
                case (ushort)EDeviceFirmware.ftMTS_MCcs7:
                    labelCPUValue.Text = "H8S";
                    labelFlashMaxSizeValue.Text = "262144 Bytes";
                    labelAppCodeValue.Text += " (MTS-MC)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    break;
                case (ushort)EDeviceFirmware.ftFS2020cs7:
                    labelCPUValue.Text = "H8S";
                    labelFlashMaxSizeValue.Text = "262144 Bytes";
                    labelAppCodeValue.Text += " (FS2020)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    break;
                case (ushort)EDeviceFirmware.ftIS1001:
                    labelCPUValue.Text = "H8SX/1664";
                    labelFlashMaxSizeValue.Text = "524288 Bytes";
                    labelAppCodeValue.Text += " (IS1001)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case (ushort)EDeviceFirmware.ftFS3001:
                    labelCPUValue.Text = "H8SX/1664";
                    labelFlashMaxSizeValue.Text = "524288 Bytes";
                    labelAppCodeValue.Text += " (FS3001)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case (ushort)EDeviceFirmware.ftIS1001NPS:
                    labelCPUValue.Text = "H8SX/1664";
                    labelFlashMaxSizeValue.Text = "524288 Bytes";
                    labelAppCodeValue.Text += " (IS1001-NPS)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                // Codes written here only as numbers (0x1860 and 0x1850-0x1859 except 0x1856) have
                // no case in timerProg_Tick. For them the first tick finds no state machine,
                // F_TimerOn stays false, and the form closes.
                case 0x1860:
                    labelCPUValue.Text = "PIC32MZ";
                    labelFlashMaxSizeValue.Text = "2048K Bytes";
                    labelAppCodeValue.Text += " (E2CAN)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case (ushort)EDeviceFirmware.ftMTS_GatewayGprs:
                    labelCPUValue.Text = "AT32UC3B0";
                    labelFlashMaxSizeValue.Text = "64K-512K Bytes";
                    labelAppCodeValue.Text += " (MTS-GATEWAY)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1841:
                    labelCPUValue.Text = "AT32UC3B0";
                    labelFlashMaxSizeValue.Text = "64K-512K Bytes";
                    labelAppCodeValue.Text += " (DATA LOGGER)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1850:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "64K Bytes";
                    labelAppCodeValue.Text += " (FS3001 EXCITER BOARD)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1851:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "64K Bytes";
                    labelAppCodeValue.Text += " (CSI PROBE READER)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1852:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";

                    // Sub codes 0 to 3 each have their own suffix; any other sub code gets the
                    // unknown suffix, but the image can still be shown.
                    switch (S19.Application.AppSubCode)
                    {
                        case 0:
                            labelAppCodeValue.Text += " (QUBE-BASIC)";
                            break;
                        case 1:
                            labelAppCodeValue.Text += " (QUBE-IS1001)";
                            break;
                        case 2:
                            labelAppCodeValue.Text += " (QUBE-HDX)";
                            break;
                        case 3:
                            labelAppCodeValue.Text += " (QUBE-DATA)";
                            break;
                        default:
                            labelAppCodeValue.Text += " (QUBE UNKNOWN)";
                            break;
                    }

                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1853:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "64K-512K Bytes";
                    labelAppCodeValue.Text += " (QBRIDGE-IS1001)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1854:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "64K Bytes";
                    labelAppCodeValue.Text += " (DOP)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1855:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";
                    labelAppCodeValue.Text += " (DOP)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case (ushort)EDeviceFirmware.ftMicroLoggerBle:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";
                    labelAppCodeValue.Text += " (BLE DATA LOGGER)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1857:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";
                    labelAppCodeValue.Text += " (CSI PROBE READER)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1858:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";
                    labelAppCodeValue.Text += " (CSI PROBE READER / MUX)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;
                case 0x1859:
                    labelCPUValue.Text = "PIC32MX";
                    labelFlashMaxSizeValue.Text = "512K Bytes";
                    labelAppCodeValue.Text += " (MEASURING BOARD)";
                    labelAppSizeValue.Text = S19.Application.AppCodeSize.ToString() + " Bytes";
                    labelAppCRCValue.Text = S19.Application.AppCRC.ToString("X4");
                    labelAppNameValue.Text = S19.Application.ApplicationName;
                    labelAppVerValue.Text = S19.Application.AppMajVersion.ToString() + "." + S19.Application.AppMinVersion.ToString() + "." + S19.Application.AppBuildNumber.ToString();
                    labelAppBootValue.Text = "Integrated";
                    labelAppBootVerValue.Text = S19.Application.BootMajVersion.ToString() + "." + S19.Application.BootMinVersion.ToString();
                    labelAppMinVerValue.Text = S19.Application.BootAppMinMajVersion.ToString() + "." + S19.Application.BootAppMinMinVersion.ToString();
                    buttonProg.Enabled = true;
                    break;

                // Unknown code: F_CommToAppProg is lowered before Close, as on every other exit,
                // and FormAppProg_FormClosing lowers it again because the timer is not running.
                default:
                    MessageBox.Show("This firmware format is not supported." + Environment.NewLine + "Please, check updates by clicking Help -> Check updates", tAssemblyAttributes.AssemblyTitle + " - " + ApdateFirmwareTitle + " - Unsupported file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MainForm.F_CommToAppProg = false;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// timerProg being enabled means a run is in progress. Answering No sets e.Cancel, and the
        /// run continues. Answering Yes stops the timer first, so no further tick runs.
        /// timerProg_Tick disables the timer for its whole body, so a Close it calls itself skips
        /// this prompt.
        /// </summary>
        private void FormAppProg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (timerProg.Enabled)
            {
                if (MessageBox.Show("Updating is in progress. Cancel?", tAssemblyAttributes.AssemblyTitle + " - " + ApdateFirmwareTitle + " - Cancelling", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    timerProg.Enabled = false;
                    MainForm.F_CommToAppProg = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                MainForm.F_CommToAppProg = false;
            }
        }

        /// <summary>
        /// Records start and end times, raises F_CommToAppProg, restarts the state machine at 0 and
        /// starts the timer. The button stays disabled until a state re-enables it on exit; the
        /// 1856 failure states return to state 0 without re-enabling it.
        /// </summary>
        private void buttonProg_Click(object sender, EventArgs e)
        {
            ProgrammingStartTime = DateTime.Now;
            ProgrammingEndTime = DateTime.Now;
            MainForm.F_CommToAppProg = true;
            AAutomate = 0;
            buttonProg.Enabled = false;
            timerProg.Enabled = true;
        }

        /// <summary>
        /// New ConnectionControl and LocalBusPacket objects drop any flags or pending frame left
        /// from a previous run. Each state machine calls this in its state 0. The bar is reset to a
        /// 1000 scale and the percent label is blanked until the first ShowPercent.
        /// </summary>
        private void ResetCommControl()
        {
            ConnectionControl = new TConnectionControl();
            LocalBusPacket = new TLocalBusPacket();
            progressBarProgress.Maximum = 1000;
            progressBarProgress.Value = 0;
            labelPercent.Text = "";
        }

        /// <summary>
        /// Copies a fixed frame into SendCommand and marks it ready. The tick sends it after the
        /// current state returns, so a state may queue only one frame per tick. An empty array
        /// leaves any frame already marked ready untouched.
        /// </summary>
        private void SendCmd(byte[] ACmd)
        {
            if (ACmd.Length != 0)
            {
                for (int i = 0; i < ACmd.Length; i++)
                    ConnectionControl.SendCommand[i] = ACmd[i];
                ConnectionControl.F_SendCommandLen = (byte)ACmd.Length;
                ConnectionControl.F_SendCommandReady = true;
            }
        }

        /// <summary>
        /// Computes percent in tenths: ACurrent * 1000 / ATotal, capped at 1000. For example, 1234
        /// of 5000 gives 246, shown as 24.6%. The bar's Maximum is reset to ATotal only when it
        /// differs, with Value zeroed first so the bar starts empty on the new scale. F_Red colours
        /// the label red, and false restores black.
        /// </summary>
        private void ShowPercent(long ACurrent, long ATotal, bool F_Red)
        {
            long Percent = ACurrent;
            Percent *= 1000;
            Percent /= ATotal;
            if (Percent > 1000)
                Percent = 1000;
            // Splits tenths into whole and fractional parts: 246 gives 24 and 6, and 1000 gives
            // 100 and 0.
            int i = (int)Percent / 10;
            int j = (int)(Percent - i * 10);
            labelPercent.Text = i.ToString() + "." + j.ToString() + "%";
            int max = (int)ATotal;
            int val = (int)ACurrent;

            if (progressBarProgress.Maximum != max)
            {
                progressBarProgress.Value = 0;
                progressBarProgress.Maximum = max;
            }
            // ACurrent can reach or pass ATotal on the last line (ProgAddress is advanced past the
            // end before it is shown), so Value is clamped to the maximum.
            if (val < max)
                progressBarProgress.Value = val;
            else
                progressBarProgress.Value = max;
            if (F_Red)
                labelPercent.ForeColor = Color.Red;
            else
                labelPercent.ForeColor = Color.Black;
        }

        /// <summary>
        /// Formats a 32-bit serial as four hex bytes, most significant first, joined by dots:
        /// 0x01020A0B gives 01.02.0A.0B.
        /// </summary>
        internal static string SerialNumber4BytesToString(uint ASerialNum)
        {
            return ((ASerialNum >> 24) & 0xFF).ToString("X2") + "." + ((ASerialNum >> 16) & 0xFF).ToString("X2") + "." + ((ASerialNum >> 8) & 0xFF).ToString("X2") + "." + (ASerialNum & 0xFF).ToString("X2");
        }

        /// <summary>
        /// The timer is stopped for the whole tick, so a message box or dialog shown by a state,
        /// which keeps processing window messages, cannot start another tick on top of this one. It
        /// is re-enabled only when the state machine asks to continue.
        /// </summary>
        private void timerProg_Tick(object sender, EventArgs e)
        {
            timerProg.Enabled = false;
            // A missing or failed connection ends the run at once, whatever state the machine was
            // in, without going through the state machine's own error states.
            if (IsConnectedEvent?.Invoke() != true)
            {
                MessageBox.Show("Current connection has failed or was closed." + Environment.NewLine + "Please, reopen current connection or use another type of connection.", tAssemblyAttributes.AssemblyTitle + " - " + ApdateFirmwareTitle + " - Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MainForm.F_CommToAppProg = false;
                Close();
                return;
            }
            // Every queued chunk is parsed before the state machine runs, so flags set by replies
            // received since the last tick are visible to this step.
            while (RecQueue.TryDequeue(out CommRecBuf))
            {
                if (CommRecBuf == null)
                    continue;
                int Len = CommRecBuf.Length;
                if (Len > 0)
                {
                    // Any non-empty chunk counts as activity, whether or not it forms a valid
                    // reply.
                    ProgrammingEndTime = DateTime.Now;
                    // Parser chosen by application code. For codes without a case, chunks are
                    // dequeued and dropped.
                    switch (S19.Application.AppCode)
                    {
                        case (ushort)EDeviceFirmware.ftMTS_MCcs7:
                        case (ushort)EDeviceFirmware.ftFS2020cs7:
                            Code1820ParseReply(Len);
                            break;
                        case (ushort)EDeviceFirmware.ftIS1001:
                        case (ushort)EDeviceFirmware.ftFS3001:
                        case (ushort)EDeviceFirmware.ftIS1001NPS:
                            Code1830ParseReply(Len);
                            break;
                        case (ushort)EDeviceFirmware.ftMTS_GatewayGprs:
                        case (ushort)EDeviceFirmware.ftDataLoggerHwRev2:
                            Code1840ParseReply(Len);
                            break;
                        case (ushort)EDeviceFirmware.ftMicroLoggerBle:
                            Code1856ParseReply(Len);
                            break;
                    }
                }
            }
            // F_TimerOn stays false for any code without a case, which ends such runs on their
            // first tick.
            bool F_TimerOn = false;
            switch (S19.Application.AppCode)
            {
                case (ushort)EDeviceFirmware.ftMTS_MCcs7:
                case (ushort)EDeviceFirmware.ftFS2020cs7:
                    F_TimerOn = Code1820Prog();
                    break;
                case (ushort)EDeviceFirmware.ftIS1001:
                case (ushort)EDeviceFirmware.ftFS3001:
                case (ushort)EDeviceFirmware.ftIS1001NPS:
                    F_TimerOn = Code1830Prog();
                    break;
                case (ushort)EDeviceFirmware.ftMTS_GatewayGprs:
                case (ushort)EDeviceFirmware.ftDataLoggerHwRev2:
                    F_TimerOn = Code1840Prog();
                    break;
                case (ushort)EDeviceFirmware.ftMicroLoggerBle:
                    F_TimerOn = Code1856Prog();
                    break;
            }
            if (F_TimerOn)
            {
                // The frame a state prepared is sent only here, after the step returns, and only
                // while connected and F_CommToAppProg is set. Otherwise the ready flag stays set
                // and the frame goes out on a later tick that meets both conditions.
                if (IsConnectedEvent?.Invoke() == true && MainForm.F_CommToAppProg && ConnectionControl.F_SendCommandReady)
                {
                    DataSendEvent?.Invoke(ConnectionControl.SendCommand, ConnectionControl.F_SendCommandLen);
                    ConnectionControl.F_SendCommandReady = false;
                }
                // Re-armed for the next 10 ms tick only after the send, so one step and at most
                // one frame happen per tick.
                timerProg.Enabled = true;
            }
            else
            {
                // Every false return lands here, whether the run succeeded or failed: a 100 ms
                // pause, then the form closes with DialogResult.OK.
                System.Threading.Thread.Sleep(100);
                MainForm.F_CommToAppProg = false;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion
    }
}
