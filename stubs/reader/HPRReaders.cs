// Stand-in readers of the HPR family: HPR Plus ("s N value" settings, "sla" listing) and HPR Lite / GPR Plus,
// which echo each command line before answering it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ReaderStandIn
{
    internal abstract class tHPRBase : tStandIn
    {
        protected tSettingsTable Settings;
        private readonly string FDateKey, FDateCodes;

        protected tHPRBase(string ADateKey, string ADateCodes)
        {
            FDateKey = ADateKey;
            FDateCodes = ADateCodes;
        }

        /// <summary>The reader's timestamp setting, as the program's date format 0 MM/dd, 1 dd/MM, 2 yyyy/MM.</summary>
        public override int DateFormat
        {
            get => FDateCodes.IndexOf(Settings[FDateKey][0]);
            set => Settings[FDateKey] = FDateCodes[value].ToString();
        }

        protected bool DoSet(string[] AWords)
        {
            if ((AWords.Length < 3) || !Settings.Has(AWords[1]))
                return false;
            Settings[AWords[1]] = string.Join(" ", AWords.Skip(2));
            DoApply();
            return true;
        }

        protected abstract void DoApply();

        protected void DoList()
        {
            foreach (string ALine in Settings.Lines())
                SendLine(ALine);
        }
    }

    internal sealed class tHPRPlus : tHPRBase
    {
        private const string Bits = "0=None;1=USB-PC;2=USB-Drive;3=USB-PC, USB-Drive;4=Bluetooth;5=USB-PC, Bluetooth;6=USB-Drive, Bluetooth;7=USB-PC, USB-Drive, Bluetooth";
        private const string Indicator = "0=None;1=Audible;2=Visual;3=Audible, Visual";
        private const string YesNo = "0=No;1=Yes";

        public tHPRPlus() : base("7", "102")
        {
            Settings = new tSettingsTable(
                "1|1. Reader ID = {v}|01",
                "2|2. Timezone = {v} hours|-7.0",
                "3|3. Auto Sleep Time = {v} minutes|0",
                "4|4. Auto Shutdown Time = {v} hours|0",
                "5|5. Backlight Brightness = {v} %|50",
                "6|6. Beep Volume = {v} %|50",
                "7|7. Timestamp Format = {v} ({c})|1|0=DMY;1=MDY;2=ISO 8601",
                "8|8. Tag Format = {v} ({c})|0|0=HEX;1=DEC;2=NUM",
                "9|9. Store Tags = {c}|1|" + YesNo,
                "10|10. File Number = {v}|1",
                "11|11. Search Mode = {v} ({c})|0|0=Disabled;1=Match;2=No Match",
                "12|12. Search File Number = {v}|1",
                "13|13. Search Indicator = {v} ({c})|0|0=;1=Audible;2=Visual;3=Audible, Visual",
                "14|14. Send Search Results = {v} ({c})|7|" + Bits,
                "15|15. Send Tags = {v} ({c})|7|" + Bits,
                "16|16. Read Indicator = {v} ({c})|3|" + Indicator,
                "17|17. Bluetooth Enable = {c}|1|" + YesNo,
                "18|18. Bluetooth Password = {v}|1234",
                "19|19. Geotag Enable = {c}|0|" + YesNo,
                "20|20. Single Tag Read = {c}|0|" + YesNo,
                "21|21. Read Mode = {v} ({c})|1|0=Continuous;1=Unique",
                "22|22. Unique Mode Timeout = {v} ({c})|1|0=10 Sec;1=20 Sec;2=30 Sec;3=1 Min;4=2 Min;5=3 Min;6=5 Min;7=10 Min;8=15 Min;9=30 Min;10=1 Hour;11=2 Hours;12=3 Hours;13=6 Hours;14=12 Hours;15=24 Hours",
                "23|23. Tag Type = {v} ({c})|3|1=FDX-B;2=HDX;3=FDX-B, HDX",
                "24|24. Tuning = {v}|64 (Auto)",
                "26|26. Power = {v} %|100",
                "29|29. Send Communications = {v} ({c})|7|" + Bits,
                "30|30. Alarm Indicator = {v} ({c})|3|" + Indicator,
                "31|31. Status Report Interval = {v} minutes|0",
                "32|32. Noise Report Interval = {v} minutes|0",
                "39|39. Read Error Rejection = {c}|1|" + YesNo,
                "40|40. BioTherm Enable = {c}|0|" + YesNo,
                "42|42. Power-save in Standby only = {c}|0|" + YesNo,
                "43|43. Tag Record Format = {v} ({c})|0|0=Full;1=Tag Only",
                "44|44. Auto Dim Time = {v} minutes|0",
                "45|45. Fastag Enable = {c}|0|" + YesNo);
        }

        protected override void DoApply()
        {
            ReaderID = Convert.ToByte(Settings["1"], 16);
            DecimalIDs = Settings["8"] != "0";
            StoreTags = Settings["9"] == "1";
        }

        protected internal override void SendScan(tRecord ARecord)
        {
            SendLine((Settings["43"] == "1") ? IDText(ARecord.TagID) : Record(ARecord));
        }

        protected override void OnLine(string ALine)
        {
            string[] AWords = ALine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (AWords.Length == 0)
                return;
            switch (AWords[0].ToLowerInvariant())
            {
                case "sla":
                    DoList();
                    break;
                case "rfv":
                    SendLine("Software version: 3.12.4");
                    break;
                case "rhv":
                    SendLine("Hardware version: 2.1");
                    break;
                case "pow":
                    SendLine("Battery Voltage = 3.95 V");
                    SendLine("Battery Charge = 85 %");
                    break;
                case "s":
                    if ((AWords.Length == 3) && (AWords[1] == "24"))
                        AWords[2] = AWords[2].Equals("auto", StringComparison.OrdinalIgnoreCase) ? "64 (Auto)" : AWords[2] + " (Manual)";
                    SendLine(DoSet(AWords) ? "OK" : "Invalid parameter");
                    break;
                case "fda":
                    SendLine("Memory File: TAGS0001.tag");
                    SendMemory();
                    SendLine("Download Complete");
                    break;
                case "fea":
                    Ask("Erase these files? y/n", AYes =>
                    {
                        if (AYes)
                            Memory.Clear();
                        SendLine(AYes ? "Erased" : "Cancelled");
                    });
                    break;
                default:
                    SendLine("Unknown command");
                    break;
            }
        }
    }

    /// <summary>HPR Lite, or GPR Plus with AGPR: both echo every command line before they answer it.</summary>
    internal sealed class tHPRLite : tHPRBase
    {
        private readonly bool FGPR;
        private readonly Dictionary<string, string> FProgramData = new Dictionary<string, string> { ["10"] = "", ["50"] = "" };

        public tHPRLite(bool AGPR) : base("4", "213")
        {
            FGPR = AGPR;
            FProgramData["10"] = AGPR ? "30005-0A2" : "30012-0A2";
            const string YesNo = "0=No;1=Yes";
            var AEntries = new List<string>
            {
                "1|1. Reader ID = {v}|01",
                "2|2. Unit Name = {v}|" + (AGPR ? "GPR Plus" : "HPR Lite"),
                "4|4. Timestamp Format = {v} ({c})|2|1=DMY;2=MDY;3=ISO 8601",
                "5|5. Tag Format = {v} ({c})|2|1=DEC;2=HEX",
                "6|6. Temperature unit = {v} ({c})|1|1=C;2=F",
            };
            if (AGPR)
                AEntries.AddRange(new[]
                {
                    "7|7. Auto Shutdown Time = {v}|90",
                    "8|8. Backlight Time = {v}|10",
                    "9|9. Memory = {v} ({c})|2|1=Disabled;2=Enabled",
                    "10|10. Beeper Enable = {c}|1|" + YesNo,
                    "11|11. Bluetooth Enable = {c}|1|" + YesNo,
                    "12|12. Bluetooth Authentication = {c}|0|" + YesNo,
                    "13|13. Bluetooth Connection Mode = {v} ({c})|1|1=Slave;2=Master",
                    "15|15. Bluetooth Password = {v}|1234",
                });
            else
                AEntries.AddRange(new[]
                {
                    "7|7. Power Saving Mode = {c}|1|" + YesNo,
                    "8|8. Auto Shutdown Time = {v}|90",
                    "9|9. Backlight Time = {v}|10",
                    "10|10. Memory = {v} ({c})|2|1=Disabled;2=On All;3=On Unique",
                    "11|11. Vibration Enable = {c}|1|" + YesNo,
                    "12|12. Beeper Enable = {c}|1|" + YesNo,
                    "13|13. Bluetooth Enable = {c}|1|" + YesNo,
                    "14|14. Bluetooth Authentication = {c}|0|" + YesNo,
                    "15|15. Bluetooth Connection Mode = {v} ({c})|2|1=Slave;2=Master",
                    "17|17. Bluetooth Password = {v}|1234",
                });
            Settings = new tSettingsTable(AEntries.ToArray());
        }

        protected override void DoApply()
        {
            ReaderID = Convert.ToByte(Settings["1"], 16);
            DecimalIDs = Settings["5"] == "1";
            StoreTags = Settings[FGPR ? "9" : "10"] != "1";
        }

        protected override void OnLine(string ALine)
        {
            string[] AWords = ALine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (AWords.Length == 0)
                return;
            SendLine(ALine);
            switch (AWords[0].ToLowerInvariant())
            {
                case "---":
                case "++":
                case "--":
                    SendLine("OK");
                    break;
                case "rut":
                    SendLine(FGPR ? "GPR Plus" : "HPR Lite");
                    break;
                case ">read_pgm":
                    SendLine((AWords.Length == 2) && FProgramData.TryGetValue(AWords[1], out string AData) ? "OK(" + AData + ")" : "ERROR");
                    break;
                case ">write_pgm":
                    if ((AWords.Length >= 3) && FProgramData.ContainsKey(AWords[1]))
                    {
                        FProgramData[AWords[1]] = string.Join(" ", AWords.Skip(2)).Trim('"');
                        SendLine("OK");
                    }
                    else
                        SendLine("ERROR");
                    break;
                case ">ri":
                    SendLine("FW version:2.10.3,1");
                    break;
                case "rfv":
                    SendLine("2.10.3");
                    break;
                case "rhv":
                    SendLine("1.2");
                    break;
                case "pow":
                    SendLine("Battery: 3.95V 85%");
                    break;
                case "sla":
                    DoList();
                    break;
                case "rdt":
                    SendLine(Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    break;
                case "rds":
                case "rts":
                    string APattern = (AWords[0].ToLowerInvariant() == "rds") ? "MM/dd/yyyy" : "HH:mm:ss";
                    if ((AWords.Length == 2) && DateTime.TryParseExact(AWords[1], APattern, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime AValue))
                    {
                        SetClock(AValue, APattern != "HH:mm:ss");
                        SendLine((APattern == "HH:mm:ss") ? "Time changed" : "Date changed");
                    }
                    else
                        SendLine("ERROR");
                    break;
                case "rdp":
                    Ask("Are you sure? y/n", AYes =>
                    {
                        if (AYes)
                        {
                            Settings.Reset();
                            DoApply();
                            SendLine("Default settings loaded");
                        }
                    });
                    break;
                case "mee":
                    Ask("Erase entire memory? y/n", AYes =>
                    {
                        if (!AYes)
                            return;
                        SendLine("Erasing Entire Memory...");
                        Memory.Clear();
                        Program.Later(500, () => SendLine("Memory Erasing Complete"));
                    });
                    break;
                case "fda":
                    SendMemory();
                    SendLine("Entire memory file downloaded");
                    break;
                case "fea":
                    Ask("Erase entire memory? y/n", AYes =>
                    {
                        if (AYes)
                        {
                            Memory.Clear();
                            SendLine("Entire memory file erased");
                        }
                    });
                    break;
                case "fcd":
                    SendLine("USB drive not found");
                    break;
                case "s":
                    SendLine(DoSet(AWords) ? "OK" : "ERROR");
                    break;
                default:
                    SendLine("Unknown command");
                    break;
            }
        }
    }
}
