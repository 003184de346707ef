// Stand-in readers that speak three-letter commands and the low-level A4/A5 frames: IS1001, IS1001-MC, FS2020
// and the BLE data loggers (with their attached reader behind the "cdc" direct channel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CylaVan;

namespace ReaderStandIn
{
    /// <summary>
    /// Text commands are upper-cased lines; bytes from 0xA5 on are a PC-to-reader frame "A5 L access cmd ... 0D" of L
    /// bytes. Replies to frames go out as "A4 L payload CRChi CRClo 0D", the CRC-16 chained from 0 over A4, L, payload.
    /// </summary>
    internal class tVelnoriaText : tStandIn
    {
        private List<byte> FFrame;
        protected tSettingsTable Settings = new tSettingsTable();
        protected string ModelLine = "FS2020";
        protected string FirmwareVersion = "1.0.0";
        protected bool F_Series2000 = true;

        protected bool InFrame => FFrame != null;

        public override void Feed(byte AByte)
        {
            if (FFrame != null)
            {
                FFrame.Add(AByte);
                if ((FFrame.Count == 2) && (AByte < 5))
                    FFrame = null;
                else if ((FFrame.Count >= 2) && (FFrame.Count >= FFrame[1]))
                {
                    byte[] AFrame = FFrame.ToArray();
                    FFrame = null;
                    Console.WriteLine("< frame " + BitConverter.ToString(AFrame, 0, Math.Min(AFrame.Length, 16)));
                    OnFrame(AFrame);
                }
            }
            else if (AByte == 0xA5)
                FFrame = new List<byte> { AByte };
            else
                base.Feed(AByte);
        }

        /// <summary>
        /// A4 70 asks for the identity; A4 80/81/90/91 start the bootloader, which then answers connect (2B xx),
        /// access (17 54), erase (7C 14), 128-byte writes (63 1E/2E with CRC-16), start (DF B4) and exit (E7 F8)
        /// with "5A L reply 0D" frames.
        /// </summary>
        protected virtual void OnFrame(byte[] AFrame)
        {
            int ACommand = (AFrame.Length > 3) ? (AFrame[2] << 8) | AFrame[3] : 0;
            if ((AFrame.Length == 5) && (AFrame[2] == 0xA4))
            {
                if ((AFrame[3] == 0x70) && !F_Boot && (Identity() != null))
                    SendFrame(Identity());
                F_Boot |= new byte[] { 0x80, 0x81, 0x90, 0x91 }.Contains(AFrame[3]);
            }
            else if (!F_Boot)
                return;
            else if ((AFrame[2] == 0x2B) && (AFrame.Length == 5))
                SendBoot(0x15, 0xF4);
            else if (ACommand == 0x7C14)
                SendBoot(0x4E, 0xFA);
            else if (ACommand == 0x1754)
                SendBoot(0x51, 0xAC);
            else if (((ACommand == 0x632E) || (ACommand == 0x631E)) && (AFrame.Length == 139)
                && (tCRC16.CalcArray(AFrame, 4, 132) == ((AFrame[136] << 8) | AFrame[137])))
                SendBoot(0x24, 0x12, AFrame[4], AFrame[5], AFrame[6], AFrame[7]);
            else if (ACommand == 0xE7F8)
            {
                F_Boot = false;
                SendBoot(0xE7, 0xF9);
            }
            else if (ACommand == 0xDFB4)
            {
                SendBoot(0x12, 0x93);
                Program.Later(1000, () =>
                {
                    F_Boot = false;
                    SendBoot(0x3B, 0x08);
                });
            }
        }

        private bool F_Boot;

        private static void SendBoot(params byte[] AReply)
        {
            Program.Write(new byte[] { 0x5A, (byte)(AReply.Length + 3) }.Concat(AReply).Concat(new byte[] { 0x0D }).ToArray());
        }

        protected virtual byte[] Identity() => null;

        protected static byte[] IdentityPayload(int ALength, byte AType, ushort AAppCode, string AVersion)
        {
            byte[] APayload = new byte[ALength];
            APayload[0] = AType;
            APayload[1] = (byte)(AAppCode >> 8);
            APayload[2] = (byte)AAppCode;
            byte[] AParts = AVersion.Split('.').Select(byte.Parse).ToArray();
            Array.Copy(AParts, 0, APayload, 3, Math.Min(AParts.Length, ALength - 3));
            return APayload;
        }

        protected void SendFrame(byte[] APayload)
        {
            byte[] AFrame = new byte[] { 0xA4, (byte)(APayload.Length + 2) }.Concat(APayload).Concat(new byte[3]).ToArray();
            ushort ACRC = tCRC16.CalcArray(AFrame, 0, AFrame.Length - 3);
            AFrame[AFrame.Length - 3] = (byte)(ACRC >> 8);
            AFrame[AFrame.Length - 2] = (byte)ACRC;
            AFrame[AFrame.Length - 1] = 0x0D;
            Program.Write(AFrame);
        }

        protected override void OnLine(string ALine)
        {
            string ACommand = ALine.Trim().ToUpperInvariant();
            if ((ACommand.Length > 0) && !OnCommand(ACommand))
                SendLine("ERR: Unknown Command");
        }

        /// <summary>The commands all these readers share: download, erase, date/time, reports, settings.</summary>
        protected virtual bool OnCommand(string ACommand)
        {
            string AKey = ACommand.Substring(0, Math.Min(3, ACommand.Length));
            string AValue = ACommand.Substring(AKey.Length).Trim();
            switch (ACommand)
            {
                case "MED":
                case "MTD":
                case "MFD":
                    if ((ACommand == "MFD") != F_Series2000)
                        return false;
                    SendLine("INF: Memory Download Start");
                    SendMemory();
                    SendLine("INF: Memory Download Complete");
                    return true;
                case "MEE":
                case "MFE":
                    if ((ACommand == "MFE") != F_Series2000)
                        return false;
                    Ask("Erase Entire Memory? Y/N", AYes =>
                    {
                        if (!AYes)
                        {
                            SendLine("INF: Memory Erasing Canceled");
                            return;
                        }
                        SendLine("INF: Erasing Entire Memory...");
                        SendLine("INF: Erasing 50%");
                        Memory.Clear();
                        Program.Later(500, () => SendLine(EraseComplete));
                    });
                    return true;
                case "RDT":
                    SendLine("  Date: " + Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                    SendLine("  Time: " + Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
                    return true;
                case "RFV":
                    SendLine("INF: Firmware Report");
                    SendLine("  Application Firmware Version: " + FirmwareVersion);
                    SendLine("INF: End Of Firmware Report");
                    return true;
                case "RFS":
                    SendLine("INF: Full Status Report");
                    SendLine("  Model: " + ModelLine);
                    SendLine("  Application Firmware Version: " + FirmwareVersion);
                    foreach (string ALine in StatusLines())
                        SendLine(ALine);
                    SendLine("INF: End Of Full Status Report");
                    return true;
            }
            if (DoSetClock(AKey, AValue))
                return true;
            if (Settings.Has(AKey) && (AValue.Length > 0))
            {
                Settings[AKey] = AValue;
                if (Settings[AKey] != AValue)
                    SendLine("ERR: Invalid Parameter");
                else
                {
                    DoApply();
                    foreach (string ALine in Settings.Lines(AKey))
                        SendLine("INF:" + ALine);
                }
                return true;
            }
            return false;
        }

        protected virtual string EraseComplete => "INF: Memory Erasing Complete";

        protected virtual IEnumerable<string> StatusLines() => Settings.Lines();

        protected virtual void DoApply()
        {
        }

        /// <summary>The settings report with VTT (DVT) shown on the Operation Mode line, not on a line of its own.</summary>
        protected IEnumerable<string> LinesWithVTT()
        {
            bool F_VTT = Settings["DVT"] == "1";
            return Settings.Lines().Where(x => !x.StartsWith("  VTT:")).Select(x => (F_VTT && x.StartsWith("  Operation Mode: Scan")) ? x + ", VTT Enabled" : x);
        }

        /// <summary>xDS MM.dd.yyyy / xTS HH:mm:ss (x = R reader, L logger, C controller) set the clock.</summary>
        protected bool DoSetClock(string AKey, string AValue)
        {
            bool F_Date = AKey.EndsWith("DS");
            if (!"RDS RTS LDS LTS CDS CTS".Contains(AKey) || (AKey.Length != 3) || (AValue.Length == 0))
                return false;
            if (!DateTime.TryParseExact(AValue, F_Date ? "MM.dd.yyyy" : "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime ASet))
            {
                SendLine("ERR: Invalid Parameter");
                return true;
            }
            SetClock(ASet, F_Date);
            string AWho = (AKey[0] == 'C') ? "Controller Date/Time: " + Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)
                : ((AKey[0] == 'L') ? "Logger " : "Reader ") + (F_Date ? "Date: " + Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) : "Time: " + Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            SendLine("INF: New " + AWho);
            return true;
        }
    }

    internal class tIS1001 : tVelnoriaText
    {
        private const string Enabled = "0=Disabled;1=Enabled";

        public tIS1001()
        {
            F_Series2000 = false;
            ModelLine = "IS1001-24V";
            FirmwareVersion = "2.3.1";
            Settings = new tSettingsTable(
                "RIS|  Reader ID: {v}|01",
                "RBS|  Beeper: {c}|1|" + Enabled,
                "RDF|  Tag ID Display Format: {c}|H|H=HEX;D=DEC",
                "ROM|  Operation Mode: {c}|1|1=Scan;0=Standby",
                "DVT|  VTT: {c}|0|0=Off;1=On",
                "RSM|  Exciter Sync. Mode: {c}|0|0=Standalone;1=Master;2=Sec. Master;3=Slave",
                "RIT|  Idling Time: {v} ms|0",
                "RSV|  Auto Standby Voltages: {0}V, {1}V|16,18",
                "RPS|  Periodic Standby Start Time: {0}:00\n  Periodic Standby Duration: {1} Hrs|00,00",
                "AVE|  Exciter Voltage Level: {v}|3",
                "ADT|  Dynamic Tuning: {c}|1|" + Enabled,
                "ATC|  Tuning Capacitors: {v}|512",
                "ATP|  Tuning Target Phase: {v}|390",
                "ATS|  Tuning Target Phase Deviation Threshold: {v}|10",
                "DHT|  HDX Tag Detection: {c}|1|" + Enabled,
                "DFH|  Fastag Detection: {c}|0|" + Enabled,
                "DTT|  BioTherm Tag Temperature Detection: {c}|1|" + Enabled,
                "DTS|  FDXB Tag Signal Level Detection: {c}|0|" + Enabled,
                "DCS|  Detection Counter Enabled: {c}|1|0=No;1=Yes",
                "DFT|  FDXB Detection Scan Time: {v} ms|120",
                "DUM|  Unique Mode: {c}|0|5=5 Tags;1=1 Tag;0=Disabled;D=Delay",
                "DUD|  Unique Delay: {v} sec|60",
                "DVL|  VTT Level: {v}|128",
                "DTD|  Auto VTT Delay: {v} min|60",
                "CTL|  Tags To Local Port: {c}|1|" + Enabled,
                "CAL|  Alarms To Local Port: {c}|1|" + Enabled,
                "CML|  Messages To Local Port: {c}|1|" + Enabled,
                "MTG|  Store Tags To Memory: {c}|1|" + Enabled,
                "MVT|  Store VTT To Memory: {c}|0|" + Enabled,
                "MSR|  Store Stat. Reports To Memory: {c}|1|" + Enabled,
                "RND|  Auto Noise Report Delay: {v} min|0",
                "RSD|  Auto Status Report Delay: {v} min|60",
                "RNM|  Network Mode: {c}|S|M=MTS Node;S=Standalone");
        }

        protected override byte[] Identity() => IdentityPayload(43, 0x02, 0x1830, FirmwareVersion);

        protected override IEnumerable<string> StatusLines() => LinesWithVTT();

        protected override void DoApply()
        {
            ReaderID = Convert.ToByte(Settings["RIS"], 16);
            DecimalIDs = Settings["RDF"] == "D";
            StoreTags = Settings["MTG"] == "1";
        }

        protected override bool OnCommand(string ACommand)
        {
            switch (ACommand)
            {
                case "RDP":
                case "ROMR":
                    if (ACommand == "ROMR")
                        DoRestart();
                    else
                        Ask("Load Factory Default Parameters? Y/N", AYes =>
                        {
                            if (!AYes)
                                return;
                            Settings.Reset();
                            DoApply();
                            DoRestart();
                        });
                    return true;
                case "AFT":
                    SendLine("INF: Antenna Full Tuning...");
                    Program.Later(1000, () => SendLine("INF: Antenna Tuned: TPh = " + Settings["ATP"] + ", TC = " + Settings["ATC"]));
                    return true;
                case "DCSR":
                    SendLine("INF: Detection Counter Reset");
                    return true;
                case "DVTS":
                    Scan((999UL << 40) | 1, 1, 0);
                    return true;
                case "DET0":
                case "DET1":
                    SendLine("INF: Detection Efficiency Test " + ((ACommand == "DET1") ? "Started" : "Stopped"));
                    return true;
                case "MSD":
                    SendLine("INF: Status Reports Download Complete");
                    return true;
                case "RNS":
                    SendLine("INF: Noise Level: 12 mV");
                    return true;
                case "RDD":
                    SendLine("INF: Diagnostic Data: Supply Voltage 24.1 V, Temperature 31 C, Antenna Current 1.20 A");
                    return true;
            }
            return base.OnCommand(ACommand);
        }

        private void DoRestart()
        {
            SendLine("INF: Restarting Reader...");
            Program.Later(1000, () =>
            {
                SendLine("INF: " + ModelLine.Split('-')[0] + " Reader Restart");
                SendLine("INF: Reader Operation Mode: Scan");
            });
        }
    }

    /// <summary>The IS1001-MC master controller with reader nodes 01-03 connected and 04 reported absent.</summary>
    internal sealed class tIS1001MC : tVelnoriaText
    {
        private const string Enabled = "0=Disabled;1=Enabled";
        private static readonly string[] NodeCommands = { "NVE", "NTP", "NTS", "NUM", "NUD", "NVL", "NBS" };
        private readonly tSettingsTable[] FNodes;

        public tIS1001MC()
        {
            F_Series2000 = false;
            ModelLine = "IS1001-MC";
            FirmwareVersion = "1.4.2";
            Settings = new tSettingsTable(
                "CIS|  ID: {v}|01",
                "CIP|  Input Power Mode: {v} V|24|24=24;12=12",
                "CBS|  Beeper: {c}|1|" + Enabled,
                "CDF|  Tag ID Display Format: {c}|H|H=HEX;D=DEC",
                "COM|  Operation Mode: {c}|1|1=Scan;0=Standby",
                "DCS|  Detection Counter Enabled:   {c}|1|0=No;1=Yes",
                "DHT|  HDX Tag Detection: {c}|1|" + Enabled,
                "DFH|  FDXB Fastag Detection: {c}|0|" + Enabled,
                "DTT|  BioTherm Tag Temperature Detection: {c}|1|" + Enabled,
                "DTS|  FDXB Tag Signal Level Detection: {c}|0|" + Enabled,
                "DFT|  FDXB Detection Scan Time: {v} ms|120",
                "DTD|  Automatic VTT Delay: {v} Min|60",
                "DVT|  VTT: {c}|0|0=Off;1=On",
                "CTL|  Tags Communication To Local Port: {c}|1|" + Enabled,
                "CAL|  Alarms Communication To Local Port: {c}|1|" + Enabled,
                "CML|  Messages Comm. To Local Port: {c}|1|" + Enabled,
                "MVT|  Store Virtual Tags To Memory: {c}|0|" + Enabled,
                "MFT|  External Storage File Duration: {v} Hrs|24",
                "MFN|  External Storage Present File: MTS_{v}.log|00001",
                "RND|  Automatic Noise Report Delay: {v} Min|0",
                "RSD|  Automatic Status Report Delay: {v} Min|60");
            FNodes = Enumerable.Range(1, 3).Select(n => new tSettingsTable(
                "SN|  S/N: {v}|" + (20240 + n),
                "NVE|  Exciter Voltage Level: {v}|3",
                "NTP|  Tuning Target Phase: {v}|390",
                "NTS|  Tuning Target Phase Deviation Threshold: {v}|10",
                "NUM|  Detection Unique Mode: {c}|0|5=5 Tags;1=1 Tag;0=Disabled;D=Delay",
                "NUD|  Detection Unique Delay: {v} Sec|60",
                "NVL|  VTT Level: {v}|128",
                "NBS|  Beeper: {c}|1|" + Enabled)).ToArray();
        }

        protected override byte[] Identity() => IdentityPayload(154, 0x03, 0x1820, FirmwareVersion);

        private List<byte> FGatewayFrame;
        private readonly byte[] FGatewayImage = Enumerable.Repeat((byte)0xFF, 0x80000).ToArray();

        /// <summary>
        /// The CBG gateway's bootloader behind the controller: "AA L payload CRChi CRClo" frames (CRC-16 from 0 over
        /// AA, L, payload), answered "AB L reply CRChi CRClo": 02 connect, 03 write 64 bytes at 0x80000000 + offset,
        /// 04 check the image size and its CRC-16 from offset 0x2040, 01 reset.
        /// </summary>
        public override void Feed(byte AByte)
        {
            if ((FGatewayFrame == null) && ((AByte != 0xAA) || InFrame))
            {
                base.Feed(AByte);
                return;
            }
            FGatewayFrame = FGatewayFrame ?? new List<byte>();
            FGatewayFrame.Add(AByte);
            if ((FGatewayFrame.Count < 2) || (FGatewayFrame.Count < FGatewayFrame[1] + 4))
                return;
            byte[] AFrame = FGatewayFrame.ToArray();
            FGatewayFrame = null;
            Console.WriteLine("< gateway frame " + BitConverter.ToString(AFrame, 0, Math.Min(AFrame.Length, 16)));
            int ALength = AFrame[1];
            if (tCRC16.CalcArray(AFrame, 0, ALength + 2) != ((AFrame[ALength + 2] << 8) | AFrame[ALength + 3]))
                return;
            if ((ALength == 1) && (AFrame[2] == 0x02))
                SendGateway(0x02);
            else if ((ALength == 0x45) && (AFrame[2] == 0x03))
            {
                int AOffset = (int)(((uint)AFrame[3] << 24 | (uint)AFrame[4] << 16 | (uint)AFrame[5] << 8 | AFrame[6]) - 0x80000000);
                Array.Copy(AFrame, 7, FGatewayImage, AOffset, 64);
                SendGateway(0x03, 0x00);
            }
            else if ((ALength == 7) && (AFrame[2] == 0x04))
            {
                int ASize = (AFrame[3] << 24) | (AFrame[4] << 16) | (AFrame[5] << 8) | AFrame[6];
                bool F_Valid = (ASize > 0x2040) && (ASize <= FGatewayImage.Length)
                    && (tCRC16.CalcArray(FGatewayImage, 0x2040, ASize - 0x2040) == ((AFrame[7] << 8) | AFrame[8]));
                SendGateway(0x04, (byte)(F_Valid ? 0x00 : 0x01));
            }
            else if ((ALength == 1) && (AFrame[2] == 0x01))
                Console.WriteLine("< gateway reset");
        }

        private static void SendGateway(params byte[] AReply)
        {
            byte[] AFrame = new byte[] { 0xAB, (byte)AReply.Length }.Concat(AReply).Concat(new byte[2]).ToArray();
            ushort ACRC = tCRC16.CalcArray(AFrame, 0, AFrame.Length - 2);
            AFrame[AFrame.Length - 2] = (byte)(ACRC >> 8);
            AFrame[AFrame.Length - 1] = (byte)ACRC;
            Program.Write(AFrame);
        }

        protected override string EraseComplete => "INF: Erase Entire Memory Complete";

        protected override IEnumerable<string> StatusLines()
        {
            foreach (string ALine in LinesWithVTT())
                yield return ALine;
            for (int i = 0; i <= FNodes.Length; i++)
            {
                yield return "Reader Node " + (i + 1).ToString("X2") + ":";
                yield return "  Connected: " + ((i < FNodes.Length) ? "Yes" : "No");
                if (i < FNodes.Length)
                    foreach (string ALine in FNodes[i].Lines())
                        yield return ALine;
            }
        }

        protected override void DoApply()
        {
            ReaderID = Convert.ToByte(Settings["CIS"], 16);
            DecimalIDs = Settings["CDF"] == "D";
        }

        protected override bool OnCommand(string ACommand)
        {
            if ((ACommand.Length > 4) && Uri.IsHexDigit(ACommand[0]) && NodeCommands.Contains(ACommand.Substring(1, 3)))
                ACommand = ACommand.Substring(1);
            string AKey = ACommand.Substring(0, Math.Min(3, ACommand.Length));
            string[] AArgs = ACommand.Substring(AKey.Length).Split(',');
            if (NodeCommands.Contains(AKey) && (AArgs.Length == 2))
            {
                int ANode = Convert.ToInt32(AArgs[0], 16);
                if ((ANode < 1) || (ANode > FNodes.Length))
                    SendLine("ERR: Node Not Connected");
                else
                {
                    FNodes[ANode - 1][AKey] = AArgs[1];
                    SendLine((FNodes[ANode - 1][AKey] == AArgs[1]) ? "INF: Node " + AArgs[0] + " Parameter Set" : "ERR: Invalid Parameter");
                }
                return true;
            }
            switch (ACommand)
            {
                case "RFV":
                    SendLine("INF: Firmware Report");
                    SendLine("  Controller Appl. Firmware Version: " + FirmwareVersion);
                    SendLine("  Gateway Firmware Version: 1.1.0");
                    for (int i = 1; i <= FNodes.Length; i++)
                        SendLine("  Reader Node " + i.ToString("X2") + " Appl. Firmware Version: 2.3.1");
                    SendLine("INF: End Of Firmware Report");
                    return true;
                case "RDP":
                    Ask("Reset Parameters To Factory Default? Y/N", AYes =>
                    {
                        if (!AYes)
                            return;
                        Settings.Reset();
                        foreach (tSettingsTable ANode in FNodes)
                            ANode.Reset();
                        DoApply();
                        DoRestart();
                    });
                    return true;
                case "COMR":
                    DoRestart();
                    return true;
                case "MBE":
                    Ask("Erase Backup Tags Memory? Y/N", AYes =>
                    {
                        if (AYes)
                        {
                            SendLine("INF: Erasing Backup Tags Memory...");
                            Program.Later(500, () => SendLine("INF: Erase Backup Tags Memory Complete"));
                        }
                    });
                    return true;
                case "NRS":
                    SendLine("INF: Network Reset");
                    return true;
                case "NFTA":
                    SendLine("INF: All Nodes Full Tuning...");
                    return true;
                case "MAD":
                case "MMD":
                case "MSD":
                case "MND":
                case "MBD":
                    SendLine("INF: Memory Download Complete");
                    return true;
                case "MEW":
                    SendLine("INF: Entire Memory Written To External Storage");
                    return true;
                case "RNA":
                    for (int i = 1; i <= FNodes.Length; i++)
                        SendLine("  Reader Node " + i.ToString("X2") + ": S/N " + FNodes[i - 1]["SN"]);
                    return true;
                case "RSS":
                    SendLine("  Nodes Switching Sequence: " + string.Join(", ", Enumerable.Range(1, FNodes.Length).Select(x => x.ToString("X2"))));
                    return true;
                case "RNS":
                case "RMS":
                case "RDD":
                case "RCS":
                case "RDS":
                    SendLine("INF: " + ACommand + " Report: OK");
                    return true;
            }
            if (ACommand.EndsWith("FT") && int.TryParse(ACommand.Substring(0, ACommand.Length - 2), NumberStyles.HexNumber, null, out int ATuned))
            {
                SendLine("INF: Node " + ATuned.ToString("X2") + " Full Tuning...");
                return true;
            }
            return base.OnCommand(ACommand);
        }

        private void DoRestart()
        {
            SendLine("INF: Restarting Controller...");
            Program.Later(1000, () =>
            {
                SendLine("INF: Master Controller Reset");
                SendLine("INF: Controller Operation Mode: Scan");
            });
        }
    }

    /// <summary>
    /// A BLE data logger with its attached reader (IS1001, RM310 or ASR650). "cdc" opens the direct channel: from
    /// then on bytes go to the attached reader until the QUIT bytes 11 15 09 14.
    /// </summary>
    internal sealed class tBLELogger : tVelnoriaText
    {
        private static readonly byte[] Quit = { 0x11, 0x15, 0x09, 0x14 };
        private readonly tStandIn FAttached;
        private int FQuitMatched;
        private bool FDirect;

        public tBLELogger(string AAttached)
        {
            F_Series2000 = false;
            ModelLine = "BLE Data Logger";
            FirmwareVersion = "1.6.0";
            Settings = new tSettingsTable(
                "LDF|  Tag ID Display Format: {c}|H|H=HEX;D=DEC;N=NUM",
                "LOF|  Tag Record Display Format: {c}|F|F=Full;S=Short",
                "CTL|  Tag Comm. To Local Port: {c}|1|0=Disabled;1=Enabled",
                "DUM|  Unique Mode: {c}|0|5=5 Tags;1=1 Tag;0=Disabled;D=Delay",
                "DUD|  Unique Delay: {v} sec|60",
                "RAT|  Attached Reader Type: {c}|" + (1 + Array.IndexOf(new[] { "IS1001", "RM310", "FS1001A", "ASR650" }, AAttached)) + "|1=IS1001;2=RM310;3=FS1001A;4=ASR650");
            FAttached = (AAttached == "IS1001") ? new tIS1001() : (AAttached == "RM310") ? new tRS601(true) : (tStandIn)new tASR650();
        }

        private uint FSerial = 4660;

        /// <summary>"A5 L A4 A7 serial cmd ... CRC 0D" talks to the logger's loader: F8 find, FC assign serial, F9 erase,
        /// FA write a block, FB confirm a row, FF restart; replies are A7 frames from the logger's serial.</summary>
        protected override void OnFrame(byte[] AFrame)
        {
            if ((AFrame.Length < 12) || (AFrame[2] != 0xA4) || (AFrame[3] != 0xA7))
            {
                base.OnFrame(AFrame);
                return;
            }
            uint ATarget = (uint)((AFrame[4] << 24) | (AFrame[5] << 16) | (AFrame[6] << 8) | AFrame[7]);
            byte ACommand = AFrame[8];
            if ((tCRC16.CalcArray(AFrame, 4, AFrame.Length - 7) != ((AFrame[AFrame.Length - 3] << 8) | AFrame[AFrame.Length - 2]))
                || ((ATarget != FSerial) && !((ATarget == 0) && (ACommand == 0xF8))))
                return;
            if ((ACommand == 0xFC) && (AFrame.Length >= 18))
                FSerial = (uint)((AFrame[11] << 24) | (AFrame[12] << 16) | (AFrame[13] << 8) | AFrame[14]);
            if (ACommand != 0xFF)
                SendFrame(new byte[] { 0xA7, (byte)(FSerial >> 24), (byte)(FSerial >> 16), (byte)(FSerial >> 8), (byte)FSerial, ACommand, 0 }.Take((ACommand == 0xF8) ? 6 : 7).ToArray());
        }

        protected internal override void SendScan(tRecord ARecord)
        {
            if (FDirect)
                FAttached.SendScan(ARecord);
            else
                base.SendScan(ARecord);
        }

        protected override byte[] Identity() => IdentityPayload(7, 0x08, 0x1856, FirmwareVersion);

        protected override IEnumerable<string> StatusLines()
        {
            foreach (string ALine in Settings.Lines())
                yield return ALine;
            yield return "  Date: " + Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            yield return "  Time: " + Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
        }

        protected override void DoApply()
        {
            DecimalIDs = Settings["LDF"] != "H";
        }

        public override void Feed(byte AByte)
        {
            if (!FDirect)
                base.Feed(AByte);
            else if (AByte == Quit[FQuitMatched])
            {
                FDirect = ++FQuitMatched < Quit.Length;
                if (!FDirect)
                {
                    FQuitMatched = 0;
                    Console.WriteLine("< direct channel closed");
                }
            }
            else
            {
                for (int i = 0; i < FQuitMatched; i++)
                    FAttached.Feed(Quit[i]);
                FQuitMatched = (AByte == Quit[0]) ? 1 : 0;
                if (FQuitMatched == 0)
                    FAttached.Feed(AByte);
            }
        }

        protected override bool OnCommand(string ACommand)
        {
            if (ACommand == "CDC")
            {
                SendLine("INF: Direct Connection To Attached Reader Open");
                FDirect = true;
                return true;
            }
            return base.OnCommand(ACommand);
        }
    }

    /// <summary>
    /// The ASR650 behind a BLE logger's direct channel: Agrident frames "02 FF F0 data CRC8 03" (DLE 10 escapes
    /// 02/03/10) in, "02 F0 id 06 cmd values CRC8 03" out. 29/28 read/write a parameter, 97/96 the operation mode,
    /// C4/C3 scans per antenna, C2/C1 the active antennas, C5 the MUX type, 8F/85 antenna diagnostics, A0 a signal trace.
    /// </summary>
    internal sealed class tASR650 : tStandIn
    {
        private readonly Dictionary<byte, byte> FParams = new Dictionary<byte, byte> { [0x36] = 1, [0x33] = 0x06, [0x39] = 0x03, [0x45] = 0x46, [0x40] = 1, [0x3F] = 0 };
        private readonly List<byte> FFrame = new List<byte>();
        private byte FOperationMode = 1, FScanSpeed = 2;
        private ushort FActiveAntennas = 0x0007;
        private bool FInFrame, FEscape;

        public override void Feed(byte AByte)
        {
            if (FEscape)
            {
                FEscape = false;
                FFrame.Add(AByte);
            }
            else if (AByte == 0x02)
            {
                FInFrame = true;
                FFrame.Clear();
            }
            else if (!FInFrame)
                base.Feed(AByte);
            else if (AByte == 0x10)
                FEscape = true;
            else if (AByte != 0x03)
                FFrame.Add(AByte);
            else
            {
                FInFrame = false;
                if (FFrame.Count >= 4)
                    OnCommand(FFrame.Skip(2).Take(FFrame.Count - 3).ToArray());
            }
        }

        private void OnCommand(byte[] AData)
        {
            Console.WriteLine("< agrident " + BitConverter.ToString(AData));
            byte AArg = (AData.Length > 1) ? AData[1] : (byte)0;
            switch (AData[0])
            {
                case 0x08:
                    Reply(0x08, 0, 0, 0, 0, 0x00, 0xBC, 0x61, 0x4E);
                    break;
                case 0x09:
                    Reply(new byte[] { 0x09 }.Concat(System.Text.Encoding.ASCII.GetBytes("2.04.1")).ToArray());
                    break;
                case 0x29:
                    Reply(0x29, FParams.TryGetValue(AArg, out byte AValue) ? AValue : (byte)0);
                    break;
                case 0x28:
                    if (AData.Length > 2)
                        FParams[AArg] = AData[2];
                    Reply(0x28);
                    break;
                case 0x97:
                    Reply(0x97, FOperationMode);
                    break;
                case 0x96:
                    FOperationMode = AArg;
                    Reply(0x96);
                    break;
                case 0xC4:
                    Reply(0xC4, FScanSpeed);
                    break;
                case 0xC3:
                    FScanSpeed = AArg;
                    Reply(0xC3);
                    break;
                case 0xC5:
                    Reply(0xC5, 16);
                    break;
                case 0xC2:
                    Reply(0xC2, (byte)FActiveAntennas, (byte)(FActiveAntennas >> 8));
                    break;
                case 0xC1:
                    if (AData.Length > 2)
                        FActiveAntennas = (ushort)(AArg | (AData[2] << 8));
                    Reply(0xC1);
                    break;
                case 0x8F:
                    bool F_Active = (FActiveAntennas & (1 << (AArg - 1))) != 0;
                    Reply(0x8F, 0x04, 0xB0, 5, 40, 0, (byte)(F_Active ? 0 : 210), (byte)(AArg - 1), 0, 50);
                    break;
                case 0x85:
                    Reply(0x85, (byte)(20 + 10 * AArg));
                    break;
                case 0xA0:
                    Reply(new byte[] { 0xA0 }.Concat(Enumerable.Range(0, 512).Select(i => (byte)(128 + 100 * Math.Sin(i * Math.PI / 8) * (((i / 32) % 2 == 0) ? 1 : 0.4)))).ToArray());
                    break;
            }
        }

        private void Reply(params byte[] AData)
        {
            SendAgrident(new byte[] { FParams[0x36], 0x06 }.Concat(AData).ToArray());
        }

        private static void SendAgrident(byte[] AData)
        {
            var AFrame = new List<byte> { 0x02, 0xF0 };
            foreach (byte AByte in AData)
            {
                if ((AByte == 0x02) || (AByte == 0x03) || (AByte == 0x10))
                    AFrame.Add(0x10);
                AFrame.Add(AByte);
            }
            byte ACRC = 0;
            foreach (byte AByte in AFrame)
                ACRC = tCRC8.DoCRC8_CCITT(ACRC, AByte);
            if ((ACRC == 0x02) || (ACRC == 0x03) || (ACRC == 0x10))
            {
                AFrame.Add(0x10);
                ACRC = tCRC8.DoCRC8_CCITT(ACRC, 0x10);
            }
            AFrame.Add(ACRC);
            AFrame.Add(0x03);
            Program.Write(AFrame.ToArray());
        }

        /// <summary>A tag read goes out as the 19-byte Agrident tag frame: PAN '#' 0E, the 6-byte ISO code, the
        /// temperature flag and tenths above 20.0 C at 13-14, 02, the antenna in the high nibble of byte 17.</summary>
        protected internal override void SendScan(tRecord ARecord)
        {
            ulong ACode = (((ARecord.TagID >> 40) & 0x3FF) << 38) | (ARecord.TagID & 0x3FFFFFFFFFUL);
            byte[] ATag = new byte[19];
            ATag[0] = FParams[0x36];
            ATag[1] = (byte)'#';
            ATag[2] = 0x0E;
            for (int i = 0; i < 6; i++)
                ATag[3 + i] = (byte)(ACode >> (8 * (5 - i)));
            if (ARecord.Temperature != 0)
            {
                ATag[13] = 1;
                ATag[14] = (byte)Math.Max(0, Math.Min(255, Math.Round(ARecord.Temperature * 10) - 200));
            }
            ATag[16] = 0x02;
            ATag[17] = (byte)((ARecord.Antenna & 0x0F) << 4);
            SendAgrident(ATag);
        }
    }
}
