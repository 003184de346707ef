// Stand-in readers with their own small command sets: RS601 (letter commands answered "*X-value"), the Pocket
// reader (single-key console), ML401, MUX, AXIZ / FS2001 ("FdA" / "FEA") and the Generic stream-only reader.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ReaderStandIn
{
    /// <summary>
    /// RS601 and the RM310 panel reader: "P" lists the settings, "GV" (or "G" alone) downloads, "C" erases, ESC "u"
    /// reports *U, "l" / "f" report the used / free record count as *L- / *M-; a letter with a hex value and CR
    /// (A, Z, O, I, Y, S, B, W, D, T, ESC U) sets and echoes it as "*letter-value".
    /// </summary>
    internal sealed class tRS601 : tStandIn
    {
        private readonly Dictionary<char, string> FValues;
        private readonly string FHeader, FListed;
        private readonly StringBuilder FCommand = new StringBuilder();
        private bool FEscape;

        public tRS601(bool ARM310 = false)
        {
            FHeader = ARM310 ? "*Valbelio Panel Reader" : "*Valbelio Portable Reader";
            FListed = ARM310 ? "WB" : "AZOIYSBF";
            FValues = ARM310 ? new Dictionary<char, string> { ['W'] = "01", ['B'] = "8103CC", ['U'] = "3C", ['Z'] = "10" }
                : new Dictionary<char, string> { ['A'] = "3", ['Z'] = "10", ['O'] = "1E", ['I'] = "0000", ['Y'] = "01", ['S'] = "04", ['B'] = "0100CC", ['F'] = "0105", ['U'] = "01" };
        }

        public override int DateFormat
        {
            get => Math.Max(0, "102".IndexOf(FValues['Z'][0]));
            set => FValues['Z'] = "102"[value] + FValues['Z'].Substring(1);
        }

        public override void Feed(byte AByte)
        {
            char AChar = char.ToUpperInvariant((char)AByte);
            if (FEscape)
            {
                FEscape = false;
                if (AByte == 'u')
                    SendLine("*U-" + FValues['U']);
                else if (AByte == 'U')
                    FCommand.Append('U');
            }
            else if (AByte == 0x1B)
                FEscape = true;
            else if (FCommand.Length == 0)
            {
                if ("PC".IndexOf(AChar) >= 0)
                    Console.WriteLine("< " + AChar);
                if (AChar == 'P')
                {
                    SendLine(FHeader);
                    foreach (char AKey in FListed)
                        SendLine("*" + AKey + "-" + FValues[AKey]);
                }
                else if (AChar == 'C')
                {
                    Memory.Clear();
                    SendLine("*C-00");
                }
                else if (AChar == 'G')
                {
                    FCommand.Append(AChar);
                    Program.Later(300, () =>
                    {
                        if (FCommand.ToString() == "G")
                            DoDownload("G");
                    });
                }
                else if ((AByte == 'l') || (AByte == 'f'))
                {
                    Console.WriteLine("< " + (char)AByte);
                    SendLine((AByte == 'l') ? "*L-" + Memory.Count.ToString("X4") : "*M-" + (4000 - Memory.Count).ToString("X4"));
                }
                else if ((FValues.ContainsKey(AChar) && (AChar != 'F') && (AChar != 'U')) || (AChar == 'D') || (AChar == 'T'))
                    FCommand.Append(AChar);
            }
            else if ((FCommand[0] == 'G') && (AChar == 'V'))
                DoDownload("GV");
            else if (AByte == 13)
            {
                char AKey = FCommand[0];
                string AValue = FCommand.ToString(1, FCommand.Length - 1);
                FCommand.Clear();
                Console.WriteLine("< " + AKey + AValue);
                if ((AKey == 'D') || (AKey == 'T'))
                    DoSetClock(AKey, AValue);
                else if (FValues.ContainsKey(AKey) && (AValue.Length == FValues[AKey].Length))
                    FValues[AKey] = AValue;
                if (FValues.ContainsKey(AKey))
                    SendLine("*" + AKey + "-" + FValues[AKey]);
                DecimalIDs = (Convert.ToUInt32(FValues['B'], 16) & 0x10000) == 0;
            }
            else if (AByte >= 32)
                FCommand.Append(AChar);
        }

        private void DoDownload(string ACommand)
        {
            FCommand.Clear();
            Console.WriteLine("< " + ACommand);
            SendMemory();
            SendLine("*PR-" + Memory.Count.ToString("X4"));
        }

        private void DoSetClock(char AKey, string AValue)
        {
            if ((AKey == 'D') && DateTime.TryParseExact(AValue, "MMddyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime ADate))
                SetClock(ADate, true);
            else if ((AKey == 'T') && DateTime.TryParseExact(AValue.ToUpperInvariant(), "hhmmsst", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime ATime))
                SetClock(ATime, false);
            SendLine("*D-" + Now.ToString("MMddyy", CultureInfo.InvariantCulture));
            SendLine("*T-" + Now.ToString("hhmmsst", CultureInfo.InvariantCulture).ToLowerInvariant());
        }
    }

    /// <summary>
    /// The Pocket reader: ESC opens its console, where single keys act: s status, t BIO-THERMO, m memory,
    /// r store temperature, d download, e erase (y confirms), x back to the main screen.
    /// </summary>
    internal sealed class tPocket : tStandIn
    {
        private bool FConsole, FBioTherm = true, FStoreTemperature;

        private static string OnOff(bool AValue) => AValue ? "enabled" : "disabled";

        public override void Feed(byte AByte)
        {
            if (AByte == 0x1B)
            {
                FConsole = true;
                SendLine("Pocket Reader Console");
                SendLine("  s-status t-biotherm m-memory r-store temperature d-download e-erase x-exit");
                return;
            }
            if (!FConsole)
                return;
            Console.WriteLine("< " + (char)AByte);
            switch ((char)AByte)
            {
                case 'x':
                    FConsole = false;
                    SendLine("Bye");
                    break;
                case 's':
                    SendLine("  Serial number: 0012345");
                    SendLine("  Firmware: 1.3.2");
                    SendLine("  BIO-THERMO: " + OnOff(FBioTherm));
                    SendLine("  Memory: " + OnOff(StoreTags));
                    SendLine("  Store temperature in memory: " + OnOff(FStoreTemperature));
                    SendLine("  Tags in memory: " + Memory.Count);
                    SendLine("  Language: English");
                    break;
                case 't':
                    FBioTherm = !FBioTherm;
                    SendLine("  BIO-THERMO: " + OnOff(FBioTherm));
                    break;
                case 'm':
                    StoreTags = !StoreTags;
                    SendLine("  Memory: " + OnOff(StoreTags));
                    break;
                case 'r':
                    if (!StoreTags)
                        SendLine("  Memory: disabled");
                    else if (!FBioTherm)
                        SendLine("  BIO-THERMO: disabled");
                    else
                    {
                        FStoreTemperature = !FStoreTemperature;
                        SendLine("  Store temperature in memory: " + OnOff(FStoreTemperature));
                    }
                    break;
                case 'd':
                    if (!StoreTags)
                        SendLine("  Memory: disabled");
                    else
                    {
                        SendMemory();
                        SendLine("Done");
                    }
                    break;
                case 'e':
                    if (!StoreTags)
                        SendLine("  Memory: disabled");
                    else
                        Ask("  Erase all tags? y/n", AYes =>
                        {
                            if (AYes)
                            {
                                Memory.Clear();
                                SendLine("  DELETING...    Done");
                            }
                        });
                    break;
                case 'y':
                case 'n':
                    base.Feed(AByte);
                    break;
            }
        }
    }

    /// <summary>ML401: "G0000" lists its data file and records, "E0000" erases after an "e".</summary>
    internal sealed class tML401 : tStandIn
    {
        private bool FEraseAsked;

        protected override void OnLine(string ALine)
        {
            string ACommand = ALine.Trim();
            if (ACommand == "G0000")
            {
                SendLine("Data0001.txt");
                SendMemory();
            }
            else if (ACommand == "E0000")
            {
                FEraseAsked = true;
                SendLine("Enter e to erase");
            }
            else if (FEraseAsked && (ACommand == "e"))
            {
                FEraseAsked = false;
                Memory.Clear();
                SendLine("Memory erased!");
            }
        }
    }

    /// <summary>MUX: "BD" downloads its buffer, "BE" erases it after "Y".</summary>
    internal sealed class tMUX : tStandIn
    {
        protected override void OnLine(string ALine)
        {
            string ACommand = ALine.Trim().ToUpperInvariant();
            if (ACommand == "BD")
            {
                SendMemory();
                SendLine("Download complete");
            }
            else if (ACommand == "BE")
                Ask("Erase buffer? (Y/N)", AYes =>
                {
                    if (AYes)
                    {
                        Memory.Clear();
                        SendLine("Buffer erased");
                    }
                });
        }
    }

    /// <summary>AXIZ, or FS2001 with AFS2001: "FdA" downloads the memory file, "FEA" erases it.</summary>
    internal sealed class tFdA : tStandIn
    {
        private readonly bool FFS2001;

        public tFdA(bool AFS2001)
        {
            FFS2001 = AFS2001;
        }

        protected override void OnLine(string ALine)
        {
            string ACommand = ALine.Trim().ToUpperInvariant();
            if (ACommand == "FDA")
            {
                SendLine("File# 001");
                SendMemory();
                SendLine("Done!");
            }
            else if (ACommand == "FEA")
            {
                Memory.Clear();
                SendLine(FFS2001 ? "File #-1" : "Memory erased!");
            }
        }
    }

    /// <summary>The Generic reader only streams tag records.</summary>
    internal sealed class tStreamOnly : tStandIn
    {    }
}
