// Stand-in for an RFID tag reader (the device itself): it plays one reader type on its end of a socat pty pair
// and/or on a loopback TCP port for the Bluetooth stand-in, answers the program's connect, settings, download
// and erase commands, and streams tag records typed on its console.
//   mono ReaderStandIn.exe --type <reader> --port <pty path> [--tcp 127.0.0.1:7001]
// Console: "tag <id> [antenna] [temperature]", "scan <count> [interval ms]", "datefmt <0|1|2>", "memory", "quit".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CylaVan;

namespace ReaderStandIn
{
    internal static class Program
    {
        public static readonly object Lock = new object();
        private static readonly List<Stream> Links = new List<Stream>();
        private static readonly Random Rnd = new Random();
        private static tStandIn Reader;

        private static readonly Dictionary<tReader.ReaderType, Func<tStandIn>> Factories = new Dictionary<tReader.ReaderType, Func<tStandIn>>
        {
            [tReader.ReaderType.HPR] = () => new tHPRPlus(),
            [tReader.ReaderType.HPRLite] = () => new tHPRLite(false),
            [tReader.ReaderType.GPRPlus] = () => new tHPRLite(true),
            [tReader.ReaderType.RS601] = () => new tRS601(),
            [tReader.ReaderType.IS1001] = () => new tIS1001(),
            [tReader.ReaderType.IS1001MC] = () => new tIS1001MC(),
            [tReader.ReaderType.FS2020] = () => new tVelnoriaText(),
            [tReader.ReaderType.BLERM310] = () => new tBLELogger("RM310"),
            [tReader.ReaderType.BLEIS1001] = () => new tBLELogger("IS1001"),
            [tReader.ReaderType.BLEASR650] = () => new tBLELogger("ASR650"),
            [tReader.ReaderType.PocketReader] = () => new tPocket(),
            [tReader.ReaderType.ML401] = () => new tML401(),
            [tReader.ReaderType.AXIZ] = () => new tFdA(false),
            [tReader.ReaderType.FS2001] = () => new tFdA(true),
            [tReader.ReaderType.MUX] = () => new tMUX(),
            [tReader.ReaderType.Generic] = () => new tStreamOnly(),
        };

        private static int Main(string[] args)
        {
            var AOptions = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                AOptions[args[i]] = args[i + 1];
            AOptions.TryGetValue("--type", out string AType);
            AOptions.TryGetValue("--port", out string APort);
            AOptions.TryGetValue("--tcp", out string ATcp);
            var AKnown = Factories.Keys.Select(x => tReader.ReaderTypeStr[(int)x] + " (" + x + ")");
            var AMatch = Factories.Keys.Where(x => Norm(x.ToString()) == Norm(AType) || Norm(tReader.ReaderTypeStr[(int)x]) == Norm(AType)).ToList();
            if (AMatch.Count == 0)
                AMatch = Factories.Keys.Where(x => Norm(x.ToString()).StartsWith(Norm(AType)) || Norm(tReader.ReaderTypeStr[(int)x]).StartsWith(Norm(AType))).ToList();
            if ((AMatch.Count != 1) || ((APort == null) && (ATcp == null)))
            {
                Console.Error.WriteLine("usage: ReaderStandIn --type <reader> --port <pty path> [--tcp 127.0.0.1:<port>]");
                Console.Error.WriteLine("readers: " + string.Join(", ", AKnown));
                return 2;
            }
            Reader = Factories[AMatch[0]]();
            if (APort != null)
                DoRun(new FileStream(APort, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1), APort);
            if (ATcp != null)
                DoListen(ATcp);
            Console.WriteLine("Reader stand-in: " + tReader.ReaderTypeStr[(int)AMatch[0]] + " ready. Type 'help' for commands.");
            string ALine;
            while ((ALine = Console.ReadLine()) != null)
            {
                if (!DoConsole(ALine.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
                    return 0;
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static string Norm(string AName)
        {
            return new string((AName ?? "").Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }

        private static bool DoConsole(string[] AWords)
        {
            if (AWords.Length == 0)
                return true;
            try
            {
                switch (AWords[0].ToLowerInvariant())
                {
                    case "tag":
                        tTagClass.DoSearchForTagID(AWords[1], out ulong ATagID, out _, out int ALen, false, tTagClass.tTagDisplayFormat.HEX);
                        if ((ATagID == 0) || (ALen != AWords[1].Length))
                            throw new FormatException("not a tag ID: " + AWords[1]);
                        lock (Lock)
                            Reader.Scan(ATagID, (AWords.Length > 2) ? byte.Parse(AWords[2]) : (byte)1, (AWords.Length > 3) ? double.Parse(AWords[3], System.Globalization.CultureInfo.InvariantCulture) : 0);
                        break;
                    case "scan":
                        int ACount = int.Parse(AWords[1]);
                        int AInterval = (AWords.Length > 2) ? int.Parse(AWords[2]) : 1000;
                        Task.Run(() =>
                        {
                            for (int i = 0; i < ACount; i++)
                            {
                                ulong ACountry = new ulong[] { 985, 982, 900, 250 }[Rnd.Next(4)];
                                ulong ANational = (ulong)(Rnd.NextDouble() * 0x3FFFFFFFFFUL) + 1;
                                lock (Lock)
                                    Reader.Scan((ACountry << 40) | ANational, (byte)(1 + Rnd.Next(4)), 0);
                                Thread.Sleep(AInterval);
                            }
                        });
                        break;
                    case "datefmt":
                        lock (Lock)
                            Reader.DateFormat = int.Parse(AWords[1]);
                        break;
                    case "memory":
                        lock (Lock)
                            Console.WriteLine(Reader.Memory.Count + " records in memory");
                        break;
                    case "quit":
                        return false;
                    default:
                        Console.WriteLine("tag <id> [antenna] [temperature C] | scan <count> [interval ms] | datefmt <0 MM/dd/yyyy|1 dd/MM/yyyy|2 yyyy/MM/dd> | memory | quit");
                        break;
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("error: " + E.Message);
            }
            return true;
        }

        private static void DoListen(string AEndPoint)
        {
            string[] AParts = AEndPoint.Split(':');
            IPAddress AAddress = IPAddress.Parse(AParts[0]);
            if (!IPAddress.IsLoopback(AAddress))
                throw new ArgumentException("only a loopback address is allowed: " + AEndPoint);
            var AListener = new TcpListener(AAddress, int.Parse(AParts[1]));
            AListener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient AClient = AListener.AcceptTcpClient();
                    AClient.NoDelay = true;
                    DoRun(AClient.GetStream(), "tcp " + AClient.Client.RemoteEndPoint);
                }
            }) { IsBackground = true }.Start();
        }

        private static void DoRun(Stream ALink, string AName)
        {
            lock (Lock)
                Links.Add(ALink);
            new Thread(() =>
            {
                byte[] ABuffer = new byte[4096];
                try
                {
                    int ACount;
                    while ((ACount = ALink.Read(ABuffer, 0, ABuffer.Length)) > 0)
                    {
                        lock (Lock)
                        {
                            for (int i = 0; i < ACount; i++)
                                Reader.Feed(ABuffer[i]);
                        }
                    }
                }
                catch (IOException)
                {
                }
                lock (Lock)
                    Links.Remove(ALink);
                Console.WriteLine("link closed: " + AName);
            }) { IsBackground = true }.Start();
        }

        public static void Write(byte[] AData)
        {
            lock (Lock)
            {
                foreach (Stream ALink in Links.ToList())
                {
                    try
                    {
                        ALink.Write(AData, 0, AData.Length);
                        ALink.Flush();
                    }
                    catch (IOException)
                    {
                        Links.Remove(ALink);
                    }
                }
            }
        }

        public static void Later(int AMilliseconds, Action AAction)
        {
            Task.Delay(AMilliseconds).ContinueWith(_ =>
            {
                lock (Lock)
                    AAction();
            });
        }
    }

    internal sealed class tRecord
    {
        public ulong TagID;
        public DateTime Time;
        public byte Antenna;
        public double Temperature;
    }

    /// <summary>
    /// What every reader does: assemble CR-ended command lines, hold y/n prompts, keep its tag memory and
    /// clock, and write tag records as "TAG: rr aa date time id[ t.t C]" in its date format.
    /// </summary>
    internal abstract class tStandIn
    {
        public readonly List<tRecord> Memory = new List<tRecord>();
        public virtual int DateFormat { get; set; }
        public byte ReaderID = 1;
        public bool DecimalIDs;
        public bool StoreTags = true;
        private TimeSpan ClockOffset = TimeSpan.Zero;
        private readonly StringBuilder FLine = new StringBuilder();
        private Action<bool> FPrompt;

        public DateTime Now => DateTime.Now + ClockOffset;

        /// <summary>Sets the clock's date (F_Date) or time of day from AValue and keeps the other part.</summary>
        protected void SetClock(DateTime AValue, bool F_Date)
        {
            DateTime ANow = Now;
            ClockOffset += (F_Date ? AValue.Date + ANow.TimeOfDay : ANow.Date + AValue.TimeOfDay) - ANow;
        }

        public virtual void Feed(byte AByte)
        {
            if ((FPrompt != null) && (AByte != 13) && (AByte != 10))
            {
                Action<bool> AAnswer = FPrompt;
                FPrompt = null;
                Console.WriteLine("< " + (char)AByte);
                AAnswer((AByte == 'y') || (AByte == 'Y'));
            }
            else if (AByte == 13)
            {
                string ALine = FLine.ToString();
                FLine.Clear();
                if (ALine.Length > 0)
                    Console.WriteLine("< " + ALine);
                OnLine(ALine);
            }
            else if ((AByte == 8) && (FLine.Length > 0))
                FLine.Length--;
            else if ((AByte >= 32) && (AByte < 127))
                FLine.Append((char)AByte);
            else if (AByte != 10)
                OnControl(AByte);
        }

        protected virtual void OnLine(string ALine)
        {
        }

        protected virtual void OnControl(byte AByte)
        {
        }

        protected void Ask(string APrompt, Action<bool> AAnswer)
        {
            SendLine(APrompt);
            FPrompt = AAnswer;
        }

        protected void Send(string AText)
        {
            Program.Write(Encoding.ASCII.GetBytes(AText));
        }

        protected void SendLine(string AText)
        {
            Send(AText + "\r\n");
        }

        public void Scan(ulong ATagID, byte AAntenna, double ATemperature)
        {
            var ARecord = new tRecord { TagID = ATagID, Time = Now, Antenna = AAntenna, Temperature = ATemperature };
            if (StoreTags)
                Memory.Add(ARecord);
            SendScan(ARecord);
        }

        protected internal virtual void SendScan(tRecord ARecord)
        {
            SendLine(Record(ARecord));
        }

        /// <summary>The ID as the reader shows it: FDX-B in its hex or decimal form, AVID always as AVID*ddd*ddd*ddd.</summary>
        protected string IDText(ulong ATagID)
        {
            return tTagClass.DoTagIDToStr(ATagID, (DecimalIDs || ((ATagID >> 60) == 2)) ? tTagClass.tTagDisplayFormat.DEC : tTagClass.tTagDisplayFormat.HEX);
        }

        protected string DateText(DateTime ATime)
        {
            string APattern = (DateFormat == 1) ? "dd/MM/yyyy" : (DateFormat == 2) ? "yyyy/MM/dd" : "MM/dd/yyyy";
            return ATime.ToString(APattern + " HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        protected virtual string Record(tRecord ARecord)
        {
            string AText = "TAG: " + ReaderID.ToString("X2") + " " + ARecord.Antenna.ToString("X2") + " " + DateText(ARecord.Time) + " " + IDText(ARecord.TagID);
            if (ARecord.Temperature != 0)
                AText += " " + ARecord.Temperature.ToString("f1", System.Globalization.CultureInfo.InvariantCulture) + " C";
            return AText;
        }

        protected void SendMemory()
        {
            foreach (tRecord ARecord in Memory)
                SendLine(Record(ARecord));
        }
    }

    /// <summary>
    /// A reader's settings as it lists them: each entry has its key (the number or command that sets it), the
    /// line it prints ({v} the value, {0}/{1} its comma-separated parts, {c} the name of the value's code) and
    /// its present value.
    /// </summary>
    internal sealed class tSettingsTable
    {
        private sealed class tEntry
        {
            public string Key, Format, Value, Default;
            public Dictionary<string, string> Names;
        }

        private readonly List<tEntry> FEntries = new List<tEntry>();

        public tSettingsTable(params string[] AEntries)
        {
            foreach (string AText in AEntries)
            {
                string[] AParts = AText.Split('|');
                var AEntry = new tEntry { Key = AParts[0], Format = AParts[1], Value = AParts[2], Default = AParts[2] };
                if (AParts.Length > 3)
                    AEntry.Names = AParts[3].Split(';').Select(x => x.Split(new[] { '=' }, 2)).ToDictionary(x => x[0], x => x[1]);
                FEntries.Add(AEntry);
            }
        }

        public bool Has(string AKey) => FEntries.Any(x => x.Key == AKey);

        public string this[string AKey]
        {
            get => FEntries.First(x => x.Key == AKey).Value;
            set
            {
                tEntry AEntry = FEntries.First(x => x.Key == AKey);
                if ((AEntry.Names == null) || AEntry.Names.ContainsKey(value))
                    AEntry.Value = value;
            }
        }

        public void Reset()
        {
            foreach (tEntry AEntry in FEntries)
                AEntry.Value = AEntry.Default;
        }

        public IEnumerable<string> Lines(string AKey = null)
        {
            foreach (tEntry AEntry in FEntries.Where(x => (AKey == null) || (x.Key == AKey)))
            {
                string AText = AEntry.Format.Replace("{v}", AEntry.Value);
                if (AEntry.Names != null)
                    AText = AText.Replace("{c}", AEntry.Names[AEntry.Value]);
                string[] AValues = AEntry.Value.Split(',');
                for (int i = 0; i < AValues.Length; i++)
                    AText = AText.Replace("{" + i + "}", AValues[i]);
                foreach (string ALine in AText.Split('\n'))
                    yield return ALine;
            }
        }
    }
}
