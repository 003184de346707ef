/*
 * Models a reader's settings as parameter objects and runs the serial exchanges that read those
 * settings, set the reader clock, restore factory defaults and erase memory. Each nested parameter
 * class supplies a title, a value range or choice list, a builder for the command that sets it,
 * and the labels of the status-report lines it reads. tSettings holds one object of each class and
 * passes every received status line to all of them. Each Start...Async method creates a receive
 * queue and returns a handler that fills it. A background task polls that queue and sends text
 * through the caller's callbacks. The caller must attach the returned handler to its data-received
 * path, because the task sees replies only through it; the result arrives through OnComplete, just
 * after OnActiveChanged(false).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CylaVan
{
  /// <summary>
  /// Groups the parameter definitions as nested classes with static workflow methods; the outer
  /// class keeps no instance state.
  /// </summary>
  public class SettingsManager_IS1001
  {
    /// <summary>
    /// Read-only model text. Command returns an empty string, so this parameter has no set command.
    /// After reading settings, the parsed value is checked for "12V".
    /// </summary>
    public class tReaderModel : SettingsManager_TextParam
    {
      public override string Title => "Model:";

      public override string Command(string AValue) => "";

      public override string[] ParsingStrings => new string[] { "  Model:" };
    }

    /// <summary>
    /// The reader address is limited to 1..255 so that it fits the two hex digits of its command.
    /// </summary>
    public class tReaderID : SettingsManager_HexParam
    {
      public override string Title => "Reader ID:";

      public override decimal MinimumValue => 1;

      public override decimal MaximumValue => 255;

      public override decimal DefaultValue => 1;

      /// <summary>
      /// The value is cast to int, which drops any fraction, and formatted with X2: 10 becomes
      /// "RIS0A\r" and 255 becomes "RISFF\r".
      /// </summary>
      public override string Command(decimal AValue) => $"RIS{((int)AValue).ToString("X2")}\r";

      /// <summary>
      /// Two alternative labels for the same line, so either wording of the report is listed.
      /// </summary>
      public override string[] ParsingStrings => new string[] { "  Reader ID:",
                                                                "  ID:" };
    }

    public class tReaderBeeper : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Reader Beeper:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      /// <summary>
      /// true gives "RBS1\r" and false gives "RBS0\r"; the other toggle classes below build their
      /// commands the same way.
      /// </summary>
      public override string Command(bool AValue) => $"RBS{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Beeper:" };
    }

    public class tTagDisplayFormat : SettingsManager_ChoiceParam
    {
      public override string Title => "Reader Tag ID Display Format:";

      public override decimal DefaultValue => 0;

      public override string[] Values => new string[] { "HEX", "DEC" };

      /// <summary>
      /// Index 0 (HEX) sends "RDFH\r". Every other index, including out-of-range ones, sends the
      /// DEC command.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "RDFH\r";
        return "RDFD\r";
      }

      public override string[] ParsingStrings => new string[] { "  Tag Display Format:",
                                                                "  Tag ID Display Format:" };
    }

    public class tOperationMode : SettingsManager_ChoiceParam
    {
      public override string Title => "Reader Operation Mode:";

      public override decimal DefaultValue => 1;

      public override string[] Values => new string[] { "Scan", "Standby", "Reset" };

      /// <summary>
      /// Choice indexes do not match the command digits. Index 0 (Scan) sends ROM1, index 1
      /// (Standby) sends ROM0, and any other value sends ROMR for Reset.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "ROM1\r";
        if (AValue == 1)
          return "ROM0\r";
        return "ROMR\r";
      }

      public override string[] ParsingStrings => new string[] { "  Operation Mode:" };

      /// <summary>
      /// Parsing is overridden because the report shows a mode word instead of a number. Text that
      /// matches neither branch leaves ParamValue unassigned, so Reset is never read back.
      /// Exceptions, for example from a null line, are swallowed.
      /// </summary>
      public override void ParseValue(string AString)
      {
        try
        {
          if (AString.Contains(ParsingStrings[0]))
          {
            // A mode line that mentions Tuning is read as Scan, index 0.
            if (AString.Contains("Scan") || AString.Contains("Tuning"))
              ParamValue = 0;
            else if (AString.Contains("Standby"))
              ParamValue = 1;
          }
        }
        catch
        {
        }
      }
    }

    public class tSyncMode : SettingsManager_ChoiceParam
    {
      public override string Title => "Exciter Sync. Mode:";

      public override decimal DefaultValue => 2;

      public override string[] Values => new string[] { "Standalone", "Master", "Sec. Master", "Slave" };

      /// <summary>
      /// Here the index maps straight to the digit: 0, 1 and 2 send RSM0, RSM1 and RSM2, and any
      /// other value sends RSM3.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "RSM0\r";
        if (AValue == 1)
          return "RSM1\r";
        if (AValue == 2)
          return "RSM2\r";
        return "RSM3\r";
      }

      public override string[] ParsingStrings => new string[] { "  Exciter Sync. Mode:" };

      public override void ParseValue(string AString)
      {
        try
        {
          if (AString.Contains(ParsingStrings[0]))
          {
            // "Sec. Master" must be tested before "Master" because it contains that word. In the
            // other order, a secondary master line would be read as index 1.
            if (AString.Contains("Standalone"))
              ParamValue = 0;
            else if (AString.Contains("Sec. Master"))
              ParamValue = 2;
            else if (AString.Contains("Master"))
              ParamValue = 1;
            else if (AString.Contains("Slave"))
              ParamValue = 3;
          }
        }
        catch
        {
        }
      }
    }

    public class tIdlingTime : SettingsManager_IntParam
    {
      public override string Title => "Idling Time in Milliseconds:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 10000;

      public override decimal DefaultValue => 0;

      /// <summary>
      /// The decimal is written with ToString, so 250 gives "RIT250\r".
      /// </summary>
      public override string Command(decimal AValue) => $"RIT{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "ms" };

      public override string[] ParsingStrings => new string[] { "  Idling Time:" };
    }

    /// <summary>
    /// Reads the first of two voltages from the shared "Auto Standby Voltages" line.
    /// tAutoStandbyVoltageHigh reads the second voltage from that same line. No Command override is
    /// present, so the base class builds the command.
    /// </summary>
    public class tAutoStandbyVoltageLow : SettingsManager_IntParam
    {
      public override string Title => "Off:";

      public override decimal MinimumValue => 16;

      public override decimal MaximumValue => 24;

      public override decimal DefaultValue => 16;

      public override string[] ParsingUnits => new string[] { "V" };

      public override string[] ParsingStrings => new string[] { "  Auto Standby Voltages:" };

      /// <summary>
      /// Custom parsing, because one report line holds two comma-separated voltages. For "  Auto
      /// Standby Voltages: 16V, 18V", the label is removed and the rest splits into " 16V" and "
      /// 18V". The first piece loses its "V" and is trimmed to "16", and 16 is stored.
      /// </summary>
      public override void ParseValue(string AString)
      {
        try
        {
          // Null or empty input is rejected before matching; anything thrown later is swallowed by
          // the catch.
          if (AString != null && AString.Length > 0 && ParsingStrings != null)
          {
            foreach (string APrefix in ParsingStrings)
              if (APrefix != null && APrefix.Length > 0 && AString.Contains(APrefix))
              {
                AString = AString.Replace(APrefix, "");
                string[] ASplit = AString.Split(',');
                // Exactly two pieces are required. A line with no comma, or with more than one
                // comma, stores nothing.
                if (ASplit.Length == 2)
                {
                  AString = ASplit[0];
                  if (ParsingUnits != null)
                    foreach (string AUnit in ParsingUnits)
                    {
                      // Only the first unit found in the piece is removed, and Replace removes
                      // every occurrence of it.
                      if (AUnit.Length > 0 && AString.Contains(AUnit))
                      {
                        AString = AString.Replace(AUnit, "");
                        break;
                      }
                    }
                  AString = AString.Trim();
                  // A piece that is not a plain integer after trimming, such as "16.5", is ignored
                  // and ParamValue is not assigned.
                  if (AString.Length > 0 && int.TryParse(AString, out int AValue))
                    ParamValue = AValue;
                }
              }
          }
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Second voltage of the pair, read from the same report line as tAutoStandbyVoltageLow.
    /// </summary>
    public class tAutoStandbyVoltageHigh : SettingsManager_IntParam
    {
      public override string Title => "On:";

      public override decimal MinimumValue => 17;

      public override decimal MaximumValue => 25;

      public override decimal DefaultValue => 18;

      public override string[] ParsingUnits => new string[] { "V" };

      public override string[] ParsingStrings => new string[] { "  Auto Standby Voltages:" };

      public override void ParseValue(string AString)
      {
        try
        {
          if (AString != null && AString.Length > 0 && ParsingStrings != null)
          {
            foreach (string APrefix in ParsingStrings)
              if (APrefix != null && APrefix.Length > 0 && AString.Contains(APrefix))
              {
                AString = AString.Replace(APrefix, "");
                string[] ASplit = AString.Split(',');
                if (ASplit.Length == 2)
                {
                  // This is the only difference from the low-voltage parser: index 1 takes the
                  // second piece, so the example line yields 18.
                  AString = ASplit[1];
                  if (ParsingUnits != null)
                    foreach (string AUnit in ParsingUnits)
                    {
                      if (AUnit.Length > 0 && AString.Contains(AUnit))
                      {
                        AString = AString.Replace(AUnit, "");
                        break;
                      }
                    }
                  AString = AString.Trim();
                  if (AString.Length > 0 && int.TryParse(AString, out int AValue))
                    ParamValue = AValue;
                }
              }
          }
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Hour value 0..23. No Command override is present, so the base class builds the command.
    /// </summary>
    public class tStandbyStartTime : SettingsManager_IntParam
    {
      public override string Title => "Periodic Standby Start Time:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 23;

      public override decimal DefaultValue => 0;

      public override string[] ParsingUnits => new string[] { ":00" };

      public override string[] ParsingStrings => new string[] { "  Periodic Standby Start Time:" };
    }

    /// <summary>
    /// Hours 0..23. Like the start time, it relies on the base Command.
    /// </summary>
    public class tStandbyDuration : SettingsManager_IntParam
    {
      public override string Title => "Periodic Standby Duration:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 23;

      public override decimal DefaultValue => 0;

      public override string[] ParsingUnits => new string[] { "Hrs" };

      public override string[] ParsingStrings => new string[] { "  Periodic Standby Duration:" };
    }

    public class tExciterLevel : SettingsManager_IntParam
    {
      public override string Title => "Exciter Voltage Level:";

      public override decimal MinimumValue => 1;

      public override decimal MaximumValue => 5;

      public override decimal DefaultValue => 1;

      /// <summary>
      /// Level 1..5 written as a plain number, so 3 gives "AVE3\r". After reading, a model text
      /// containing "12V" gives this level an override of 1.
      /// </summary>
      public override string Command(decimal AValue) => $"AVE{AValue.ToString()}\r";

      public override string[] ParsingStrings => new string[] { "  Exciter Voltage Level:" };
    }

    public class tDynamicTuning : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Dynamic Tuning:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"ADT{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Dynamic Tuning:" };
    }

    public class tTuningCapacitors : SettingsManager_IntParam
    {
      public override string Title => "Antenna Tuning Capacitors:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 1023;

      public override decimal DefaultValue => 0;

      /// <summary>
      /// Full 0..1023 range written in decimal, so 512 gives "ATC512\r".
      /// </summary>
      public override string Command(decimal AValue) => $"ATC{AValue.ToString()}\r";

      public override string[] ParsingStrings => new string[] { "  Tuning Capacitors:" };
    }

    public class tTargetPhase : SettingsManager_IntParam
    {
      public override string Title => "Dynamic Tuning Target Phase:";

      public override decimal MinimumValue => 300;

      public override decimal MaximumValue => 500;

      public override decimal DefaultValue => 390;

      /// <summary>
      /// Range 300..500; the default of 390 is sent as "ATP390\r".
      /// </summary>
      public override string Command(decimal AValue) => $"ATP{AValue.ToString()}\r";

      public override string[] ParsingStrings => new string[] { "  Tuning Target Phase:" };
    }

    public class tDeviation : SettingsManager_IntParam
    {
      public override string Title => "Dynamic Tuning Target Phase Deviation Threshold:";

      public override decimal MinimumValue => 2;

      public override decimal MaximumValue => 63;

      public override decimal DefaultValue => 10;

      /// <summary>
      /// Threshold 2..63; the default of 10 is sent as "ATS10\r".
      /// </summary>
      public override string Command(decimal AValue) => $"ATS{AValue.ToString()}\r";

      public override string[] ParsingStrings => new string[] { "  Tuning Target Phase Deviation Threshold:" };
    }

    /// <summary>
    /// The HDX, Fastag, BioTherm and signal-level toggles that follow share this Disabled/Enabled
    /// pattern. Each has its own three-letter command prefix and report label.
    /// </summary>
    public class tHDXDetection : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "HDX Tag Detection:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"DHT{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  HDX Tag Detection:" };
    }

    public class tFastagDetection : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "FDXB Fastag Tag Detection:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"DFH{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Fastag Detection:" };
    }

    public class tBioThermDetection : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "BioTherm Tag Temperature Detection:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"DTT{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  BioTherm Tag Temperature Detection:" };
    }

    public class tTagSignalDetection : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "FDXB Tag Signal Level Detection:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"DTS{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  FDXB Tag Signal Level Detection:" };
    }

    public class tDetectionEfficyTest : SettingsManager_ChoiceParam
    {
      public override string Title => "Detection Efficiency Test:";

      public override decimal DefaultValue => 0;

      public override string[] Values => new string[] { "Stop", "Start" };

      /// <summary>
      /// The index goes straight into the command: 0 (Stop) gives "DET0\r" and 1 (Start) gives
      /// "DET1\r".
      /// </summary>
      public override string Command(decimal AValue) => $"DET{AValue.ToString()}\r";

      /// <summary>
      /// Every line passed in sets the value to 0 (Stop), whatever its content, so after any status
      /// line is parsed the test shows Stop. There is no ParsingStrings override.
      /// </summary>
      public override void ParseValue(string AString) => ParamValue = 0;
    }

    public class tDetectionCounter : SettingsManager_ChoiceParam
    {
      public override string Title => "Detection Counter:";

      public override decimal DefaultValue => 1;

      public override string[] Values => new string[] { "Disabled", "Enabled", "Reset" };

      /// <summary>
      /// 0 and 1 send DCS0 and DCS1. Any other index sends DCSR, the Reset choice.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "DCS0\r";
        if (AValue == 1)
          return "DCS1\r";
        return "DCSR\r";
      }

      public override string[] ParsingStrings => new string[] { "  Detection Counter Enabled:" };

      /// <summary>
      /// The report shows No or Yes after the "Detection Counter Enabled:" label; these map to
      /// indexes 0 and 1. Index 2 is never assigned here.
      /// </summary>
      public override void ParseValue(string AString)
      {
        try
        {
          if (AString.Contains(ParsingStrings[0]))
          {
            if (AString.Contains("No"))
              ParamValue = 0;
            else if (AString.Contains("Yes"))
              ParamValue = 1;
          }
        }
        catch
        {
        }
      }
    }

    public class tFDXBScanTime : SettingsManager_IntParam
    {
      public override string Title => "FDXB Detection Scan Time in Milliseconds:";

      public override decimal MinimumValue => 45;

      public override decimal MaximumValue => 500;

      public override decimal DefaultValue => 120;

      public override decimal IncrementValue => 5;

      /// <summary>
      /// Range 45..500 in steps of 5; the default of 120 is sent as "DFT120\r".
      /// </summary>
      public override string Command(decimal AValue) => $"DFT{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "ms" };

      public override string[] ParsingStrings => new string[] { "  FDXB Detection Scan Time:" };
    }

    public class tUniqueMode : SettingsManager_ChoiceParam
    {
      public override string Title => "Detection Unique Mode:";

      public override decimal DefaultValue => 2;

      public override string[] Values => new string[] { "5 Tags", "1 Tag", "Disabled", "Delay" };

      /// <summary>
      /// Indexes follow the choice list, not the command codes. 0 (5 Tags) sends DUM5, 1 (1 Tag)
      /// sends DUM1, 2 (Disabled) sends DUM0, and any other index sends DUMD for Delay.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "DUM5\r";
        if (AValue == 1)
          return "DUM1\r";
        if (AValue == 2)
          return "DUM0\r";
        return "DUMD\r";
      }

      public override string[] ParsingStrings => new string[] { "  Unique Mode:" };
    }

    public class tUniqueDelay : SettingsManager_IntParam
    {
      public override string Title => "Detection Unique Delay in Seconds:";

      public override decimal MinimumValue => 1;

      public override decimal MaximumValue => 43200;

      public override decimal DefaultValue => 60;

      /// <summary>
      /// Seconds 1..43200, which is up to 12 hours; the default of 60 is sent as "DUD60\r".
      /// </summary>
      public override string Command(decimal AValue) => $"DUD{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "sec" };

      public override string[] ParsingStrings => new string[] { "  Unique Delay:" };
    }

    public class tVTT : SettingsManager_ChoiceParam
    {
      public override string Title => "Virtual Test Tag:";

      public override decimal DefaultValue => 1;

      public override string[] Values => new string[] { "On", "Off", "Single Shot" };

      /// <summary>
      /// 0 (On) sends DVT1, 1 (Off) sends DVT0, and any other value sends DVTS for a single shot.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "DVT1\r";
        if (AValue == 1)
          return "DVT0\r";
        return "DVTS\r";
      }

      /// <summary>
      /// This parameter has no label of its own; its state is taken from the operation mode line,
      /// which tOperationMode also parses. If that line mentions "VTT" the value becomes 0 (On),
      /// otherwise 1 (Off). Single Shot is never read back.
      /// </summary>
      public override void ParseValue(string AString)
      {
        try
        {
          if (AString.Contains("  Operation Mode:"))
            ParamValue = AString.Contains("VTT") ? 0 : 1;
        }
        catch
        {
        }
      }
    }

    public class tVTTLevel : SettingsManager_IntParam
    {
      public override string Title => "Virtual Test Tag Level:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 255;

      public override decimal DefaultValue => 128;

      /// <summary>
      /// Range 0..255; the default of 128 is sent as "DVL128\r".
      /// </summary>
      public override string Command(decimal AValue) => $"DVL{AValue.ToString()}\r";

      public override string[] ParsingStrings => new string[] { "  VTT Level:" };
    }

    public class tVTTDelay : SettingsManager_IntParam
    {
      public override string Title => "Automatic Virtual Test Tag Single Shot Delay in Minutes:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 1440;

      public override decimal DefaultValue => 60;

      /// <summary>
      /// Minutes 0..1440, up to one day; the default of 60 gives "DTD60\r".
      /// </summary>
      public override string Command(decimal AValue) => $"DTD{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "min" };

      public override string[] ParsingStrings => new string[] { "  Auto VTT Delay:" };
    }

    /// <summary>
    /// The three local-port toggles use commands CTL, CAL and CML, each followed by 1 or 0.
    /// </summary>
    public class tTagsToLocalPort : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Tags Communication To Local Port:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"CTL{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Tags To Local Port:" };
    }

    public class tAlarmsToLocalPort : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Alarms Communication To Local Port:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"CAL{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Alarms To Local Port:" };
    }

    public class tMessagesToLocalPort : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Messages Communication To Local Port:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"CML{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Messages To Local Port:" };
    }

    public class tStoreTagsToMemory : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Store Tags To Memory:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"MTG{(AValue ? "1" : "0")}\r";

      /// <summary>
      /// The memory toggles list both a "Save" label and a "Store" label for the same report line.
      /// </summary>
      public override string[] ParsingStrings => new string[] { "  Save Tags To Memory:", "  Store Tags To Memory:" };
    }

    public class tStoreVTTToMemory : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Store Virtual Test Tags To Memory:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"MVT{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Save VTT To Memory:", "  Store VTT To Memory:" };
    }

    public class tStoreStatRepMemory : SettingsManager_ToggleSwitchParam
    {
      public override string Title => "Store Status Reports To Memory:";

      public override string[] Values => new string[] { "Disabled", "Enabled" };

      public override string Command(bool AValue) => $"MSR{(AValue ? "1" : "0")}\r";

      public override string[] ParsingStrings => new string[] { "  Save Stat. Reports To Memory:",
                                                                "  Store Stat. Reports To Memory:" };
    }

    public class tNoiseReportsDelay : SettingsManager_IntParam
    {
      public override string Title => "Automatic Noise Report Delay in Minutes:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 1440;

      public override decimal DefaultValue => 0;

      /// <summary>
      /// Minutes 0..1440; the default of 0 gives "RND0\r".
      /// </summary>
      public override string Command(decimal AValue) => $"RND{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "min" };

      public override string[] ParsingStrings => new string[] { "  Auto Noise Report Delay:" };
    }

    public class tStatusReportsDelay : SettingsManager_IntParam
    {
      public override string Title => "Automatic Status Report Delay in Minutes:";

      public override decimal MinimumValue => 0;

      public override decimal MaximumValue => 1440;

      public override decimal DefaultValue => 60;

      /// <summary>
      /// Same range as the noise report delay, but the default of 60 gives "RSD60\r".
      /// </summary>
      public override string Command(decimal AValue) => $"RSD{AValue.ToString()}\r";

      public override string[] ParsingUnits => new string[] { "min" };

      public override string[] ParsingStrings => new string[] { "  Auto Status Report Delay:" };
    }

    public class tNetworkMode : SettingsManager_ChoiceParam
    {
      public override string Title => "Network Mode:";

      public override decimal DefaultValue => 1;

      public override string[] Values => new string[] { "MTS Node", "Standalone" };

      /// <summary>
      /// Index 0 sends RNMM. Any other index, including the default 1 (Standalone), sends RNMS.
      /// </summary>
      public override string Command(decimal AValue)
      {
        if (AValue == 0)
          return "RNMM\r";
        return "RNMS\r";
      }

      public override string[] ParsingStrings => new string[] { "  Network Mode:" };
    }

    /// <summary>
    /// Holds one object of every parameter class plus the reader information. The private list
    /// drives bulk parsing and the detection and validity checks.
    /// </summary>
    public class tSettings
    {
      /// <summary>
      /// ReaderInformation is not in this list, so ParseValue never offers it status lines and the
      /// AllDetected, AnyDetected and AllValid checks do not count it.
      /// </summary>
      private List<SettingsManager_BaseParam> ParamsList;
      public tReaderModel ReaderModel = new tReaderModel();
      public tReaderID ReaderID = new tReaderID();
      public tReaderBeeper ReaderBeeper = new tReaderBeeper();
      public tTagDisplayFormat TagDisplayFormat = new tTagDisplayFormat();
      public tOperationMode OperationMode = new tOperationMode();
      public tSyncMode SyncMode = new tSyncMode();
      public tIdlingTime IdlingTime = new tIdlingTime();
      public tAutoStandbyVoltageLow AutoStandbyVoltageLow = new tAutoStandbyVoltageLow();
      public tAutoStandbyVoltageHigh AutoStandbyVoltageHigh = new tAutoStandbyVoltageHigh();
      public tStandbyStartTime StandbyStartTime = new tStandbyStartTime();
      public tStandbyDuration StandbyDuration = new tStandbyDuration();
      public tExciterLevel ExciterLevel = new tExciterLevel();
      public tDynamicTuning DynamicTuning = new tDynamicTuning();
      public tTuningCapacitors TuningCapacitors = new tTuningCapacitors();
      public tTargetPhase TargetPhase = new tTargetPhase();
      public tDeviation Deviation = new tDeviation();
      public tHDXDetection HDXDetection = new tHDXDetection();
      public tFastagDetection FastagDetection = new tFastagDetection();
      public tBioThermDetection BioThermDetection = new tBioThermDetection();
      public tTagSignalDetection TagSignalDetection = new tTagSignalDetection();
      public tDetectionEfficyTest DetectionEfficyTest = new tDetectionEfficyTest();
      public tDetectionCounter DetectionCounter = new tDetectionCounter();
      public tFDXBScanTime FDXBScanTime = new tFDXBScanTime();
      public tUniqueMode UniqueMode = new tUniqueMode();
      public tUniqueDelay UniqueDelay = new tUniqueDelay();
      public tVTT VTT = new tVTT();
      public tVTTLevel VTTLevel = new tVTTLevel();
      public tVTTDelay VTTDelay = new tVTTDelay();
      public tTagsToLocalPort TagsToLocalPort = new tTagsToLocalPort();
      public tAlarmsToLocalPort AlarmsToLocalPort = new tAlarmsToLocalPort();
      public tMessagesToLocalPort MessagesToLocalPort = new tMessagesToLocalPort();
      public tStoreTagsToMemory StoreTagsToMemory = new tStoreTagsToMemory();
      public tStoreVTTToMemory StoreVTTToMemory = new tStoreVTTToMemory();
      public tStoreStatRepMemory StoreStatRepMemory = new tStoreStatRepMemory();
      public tNoiseReportsDelay NoiseReportsDelay = new tNoiseReportsDelay();
      public tStatusReportsDelay StatusReportsDelay = new tStatusReportsDelay();
      public tNetworkMode NetworkMode = new tNetworkMode();
      /// <summary>
      /// Filled directly by the reading workflow: the firmware line, the application code and the
      /// present date and time.
      /// </summary>
      public tVelnoriaReaderInformation ReaderInformation = new tVelnoriaReaderInformation();
      /// <summary>
      /// A message set here takes precedence over every message that ErrorMessage derives.
      /// </summary>
      private string errorMessage = string.Empty;

      public tSettings()
      {
        // The list holds the same objects as the public fields, so values parsed through the list
        // can be read through the fields.
        ParamsList = new List<SettingsManager_BaseParam>()
        {
          ReaderModel,
          ReaderID,
          ReaderBeeper,
          TagDisplayFormat,
          OperationMode,
          SyncMode,
          IdlingTime,
          AutoStandbyVoltageLow,
          AutoStandbyVoltageHigh,
          StandbyStartTime,
          StandbyDuration,
          ExciterLevel,
          DynamicTuning,
          TuningCapacitors,
          TargetPhase,
          Deviation,
          HDXDetection,
          FastagDetection,
          BioThermDetection,
          TagSignalDetection,
          DetectionEfficyTest,
          DetectionCounter,
          FDXBScanTime,
          UniqueMode,
          UniqueDelay,
          VTT,
          VTTLevel,
          VTTDelay,
          TagsToLocalPort,
          AlarmsToLocalPort,
          MessagesToLocalPort,
          StoreTagsToMemory,
          StoreVTTToMemory,
          StoreStatRepMemory,
          NoiseReportsDelay,
          StatusReportsDelay,
          NetworkMode
        };
      }

      /// <summary>
      /// AllDetected and AllValid need every listed parameter to report the flag; AnyDetected needs
      /// only one. These checks choose which message ErrorMessage returns.
      /// </summary>
      public bool AllDetected => ParamsList.All(x => x.ParamDetected);
      public bool AnyDetected => ParamsList.Any(x => x.ParamDetected);
      public bool AllValid => ParamsList.All(x => x.ParamValid);

      /// <summary>
      /// Offers one received line to every listed parameter, and each decides from its own labels
      /// whether to take it. One line can therefore set several parameters: the operation mode line
      /// sets both OperationMode and VTT.
      /// </summary>
      public void ParseValue(string AString)
      {
        foreach (SettingsManager_BaseParam AParam in ParamsList)
          AParam.ParseValue(AString);
      }

      /// <summary>
      /// Order of precedence: an explicitly set message, then no parameter detected (the reader is
      /// not responding), then some not detected (firmware not supported), then some reported
      /// invalid. If none of these applies, a generic message is returned.
      /// </summary>
      public string ErrorMessage
      {
        get
        {
          if (errorMessage.Length > 0)
            return errorMessage;
          if (!AnyDetected)
            return "Attached IS1001 reader not responding.";
          if (!AllDetected)
            return "Connected IS1001 reader firmware version is outdated or not supported by Velnoria Device Manager.";
          if (!AllValid)
            return "Some IS1001 reader settings were reported not available.";
          return "Unknown error.";
        }
        set
        {
          errorMessage = value;
        }
      }
    }

    /// <summary>
    /// Returns at once with a handler pair that queues text lines and raw byte buffers. The task
    /// then waits for the line to go quiet, sends a raw probe, requests the full status report and
    /// reads the reader's date and time. OnComplete receives the success flag and the tSettings
    /// object, whose ErrorMessage explains a failure.
    /// </summary>
    public static MainForm.tCombinedDataReceivedEvent StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged,
      Action<bool, tSettings> OnComplete)
    {
      tSettings _Settings = new tSettings();
      bool IsSuccess = false;
      // Two queues are needed because the probe reply is checked as a raw buffer while the report
      // arrives as text lines. ConcurrentQueue lets the receiving thread enqueue while the task
      // dequeues.
      ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
      ConcurrentQueue<byte[]> LowLevelRecQueue = new ConcurrentQueue<byte[]>();
      MainForm.tCombinedDataReceivedEvent ACombinedEvent = new MainForm.tCombinedDataReceivedEvent();
      ACombinedEvent.DataReceivedEvent = (AString) => { RecQueue.Enqueue(AString); };
      ACombinedEvent.LowLevelDataReceivedEvent = (ABuffer) => { LowLevelRecQueue.Enqueue(ABuffer); };
      // The token is not passed to StartNew, so the task starts even if already canceled and
      // checks ct itself.
      Task.Factory.StartNew(() =>
      {
        try
        {
          OnActiveChanged?.Invoke(true);
          // Quiet wait: any 10 ms poll that finds lines resets the counter, and those lines are
          // discarded. The loop ends only after 10 empty polls in a row, about 100 ms without
          // text.
          int TryCounter = 0;
          string AString;
          while (TryCounter < 10)
          {
            TryCounter++;
            Thread.Sleep(10);
            // Cancelling returns from inside try, so the finally block still reports a result,
            // with IsSuccess still false.
            if (ct.IsCancellationRequested)
              return;
            while (RecQueue.TryDequeue(out AString))
            {
              TryCounter = 0;
            }
          }
          DateTime CommStart = DateTime.Now;
          // A raw probe framed by carriage returns (13); OnSendByte sends the bytes one at a time.
          OnSendByte?.Invoke(13);
          OnSendByte?.Invoke(0xa5);
          OnSendByte?.Invoke(0x05);
          OnSendByte?.Invoke(0xa4);
          OnSendByte?.Invoke(0x70);
          OnSendByte?.Invoke(13);
          // Waits up to 2000 ms for a raw buffer of exactly 43 bytes whose first byte is 2. Other
          // buffers are dropped and the wait continues.
          while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(2000) > DateTime.Now)
          {
            if (LowLevelRecQueue.TryDequeue(out byte[] ABuffer))
            {
              if (ABuffer.Length == 43 && ABuffer[0] == 2)
              {
                // A matching reply sets the application code to a fixed value and lets the text
                // phase proceed.
                _Settings.ReaderInformation.AppCode = 6192;
                IsSuccess = true;
                break;
              }
            }
            else
              Thread.Sleep(50);
          }
          // The text phase runs only after the raw reply. IsSuccess is cleared so that it now
          // records whether the report's end marker arrived within 5000 ms.
          if (IsSuccess)
          {
            IsSuccess = false;
            CommStart = DateTime.Now;
            OnSendString?.Invoke("\rRFS\r");
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(5000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                // The end marker is compared with Equals, so only an exact line matches. Other
                // lines go to the firmware parser if they carry the version label, and otherwise
                // to every parameter.
                if (AString.Equals("INF: End Of Full Status Report"))
                {
                  IsSuccess = true;
                  break;
                }
                else if (AString.Contains("Application Firmware Version:"))
                  _Settings.ReaderInformation.ParseFirmwareVersionLine(AString);
                else
                  _Settings.ParseValue(AString);
              }
              else
                Thread.Sleep(50);
            }
            // Runs even if the report timed out, because it needs only a valid ReaderModel. When
            // the model text contains "12V", it sets overrides of 1, 10 and 11 on the exciter
            // level and the two standby voltages.
            if (_Settings.ReaderModel.ParamValid && _Settings.ReaderModel.ParamValue.Contains("12V"))
            {
              _Settings.ExciterLevel.ParamValueOverride = 1;
              _Settings.AutoStandbyVoltageLow.ParamValueOverride = 10;
              _Settings.AutoStandbyVoltageHigh.ParamValueOverride = 11;
            }
          }
          // Runs only after a complete report and does not change IsSuccess. A missing or
          // unreadable reply only leaves PresentDateTime unassigned.
          if (IsSuccess)
          {
            string ADateString = "";
            string ATimeString = "";
            CommStart = DateTime.Now;
            OnSendString?.Invoke("rdt\r");
            System.Globalization.CultureInfo ACulture = System.Globalization.CultureInfo.InvariantCulture;
            // Date and time may arrive as separate lines, so each is kept until both are present.
            // The pair is parsed as MM/dd/yyyy HH:mm:ss in the invariant culture; if parsing
            // fails, the loop keeps waiting until the 2000 ms run out.
            while (CommStart.AddMilliseconds(2000) > DateTime.Now)
            {
              if (ct.IsCancellationRequested)
                return;
              if (!RecQueue.TryDequeue(out AString))
                Thread.Sleep(50);
              else
              {
                if (AString.Contains("Date:"))
                  ADateString = AString.Replace("Date:", "").Trim();
                if (AString.Contains("Time:"))
                  ATimeString = AString.Replace("Time:", "").Trim();
                if (ADateString.Length > 0 && ATimeString.Length > 0)
                {
                  if (DateTime.TryParseExact(ADateString + " " + ATimeString, "MM/dd/yyyy HH:mm:ss", ACulture, System.Globalization.DateTimeStyles.None, out DateTime ADateTime))
                  {
                    _Settings.ReaderInformation.PresentDateTime = ADateTime;
                    break;
                  }
                }
              }
            }
          }
        }
        catch (Exception AException)
        {
          // Any exception ends the workflow, and its message becomes the explicit error message.
          _Settings.ErrorMessage = "Exception while reading IS1001 reader settings:\r\n" + AException.Message;
        }
        finally
        {
          // Cancellation replaces any earlier message. OnActiveChanged(false) is raised before
          // OnComplete, once per call.
          if (ct.IsCancellationRequested)
            _Settings.ErrorMessage = "Operation canceled.";
          OnActiveChanged?.Invoke(false);
          OnComplete?.Invoke(IsSuccess, _Settings);
        }
      });
      return ACombinedEvent;
    }

    /// <summary>
    /// Sets the reader's date and then its time, each confirmed by a reply line, and reports the
    /// outcome as a message. CommState collects bit 0 for the date reply and bit 1 for the time
    /// reply, so 3 means both were confirmed.
    /// </summary>
    public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged,
      Action<bool, string> OnComplete)
    {
      bool IsSuccess = false;
      string MessageStr = "Unknown error.";
      ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
      MainForm.DeviceManager_DataReceivedEventHandler ADataReceivedEvent = (AString) => { RecQueue.Enqueue(AString); };
      Task.Factory.StartNew(() =>
      {
        try
        {
          string AString;
          DateTime CommStart;
          ushort CommState = 0;
          OnActiveChanged?.Invoke(true);
          if (!ct.IsCancellationRequested)
          {
            // Sends a bare carriage return, then drains replies until 100 ms pass with nothing new
            // queued, so that stale lines cannot be taken for confirmations.
            OnSendString?.Invoke("\r");
            while (!ct.IsCancellationRequested)
            {
              while (RecQueue.TryDequeue(out AString))
              { }
              Thread.Sleep(100);
              if (RecQueue.IsEmpty)
                break;
            }
          }
          if (!ct.IsCancellationRequested)
          {
            CommStart = DateTime.Now;
            // The date is written as month, day and four-digit year separated by dots, ending in a
            // carriage return. The time step runs only if this date is confirmed.
            OnSendString?.Invoke("RDS" + ADateTime.ToString("MM.dd.yyyy\r"));
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(5000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("New Reader Date:"))
                  CommState |= 0b0000_0001;
              }
              else
              {
                // Leaves early only once the queue is empty and the confirmation has arrived, so
                // leftover reply lines are consumed before the next command. Otherwise the loop
                // runs for the full 5000 ms.
                if (CommState == 0b0000_0001)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          if (CommState == 0b0000_0001 && !ct.IsCancellationRequested)
          {
            CommStart = DateTime.Now;
            // The invariant culture keeps each ':' in HH:mm:ss a literal colon.
            OnSendString?.Invoke("RTS" + ADateTime.ToString("HH:mm:ss\r", System.Globalization.CultureInfo.InvariantCulture));
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(5000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("New Reader Time:"))
                  CommState |= 0b0000_0010;
              }
              else
              {
                if (CommState == 0b0000_0011)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          // A state of 0 means no confirmation arrived at all. A state of 1 means the date was set
          // but the time was not confirmed in time.
          if (CommState == 0b0000_0011)
          {
            MessageStr = "IS1001 reader date/time updated successfully.\r\nNew date/time: " + ADateTime.ToString("MM/dd/yyyy HH:mm:ss");
            IsSuccess = true;
          }
          else
          {
            if (CommState == 0b0000)
              MessageStr = "Attached IS1001 reader not responding.";
            else
              MessageStr = "Attached IS1001 reader stopped responding";
          }
        }
        catch (Exception AException)
        {
          MessageStr = "Exception while setting IS1001 reader date/time:\r\n" + AException.Message;
        }
        finally
        {
          // Cancellation replaces the message but leaves IsSuccess unchanged.
          if (ct.IsCancellationRequested)
            MessageStr = "Operation canceled";
          OnActiveChanged?.Invoke(false);
          OnComplete?.Invoke(IsSuccess, MessageStr);
        }
      });
      return ADataReceivedEvent;
    }

    /// <summary>
    /// Restores factory defaults, answers the reader's confirmation prompt and waits for the
    /// reboot. Bits 0 and 1 mark the prompt and the restart notice; bits 2 and 3 mark the restart
    /// banner and the operation mode line after the reboot. Only all four bits set (15) counts as
    /// success.
    /// </summary>
    public static MainForm.DeviceManager_DataReceivedEventHandler StartResettingParametersToDefaultAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged,
      Action<string> OnStatusString, Action<bool, string> OnComplete)
    {
      bool IsSuccess = false;
      string MessageStr = "Unknown error.";
      ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
      MainForm.DeviceManager_DataReceivedEventHandler ADataReceivedEvent = (AString) => { RecQueue.Enqueue(AString); };
      Task.Factory.StartNew(() =>
      {
        try
        {
          string AString;
          DateTime CommStart;
          ushort CommState = 0;
          OnActiveChanged?.Invoke(true);
          if (!ct.IsCancellationRequested)
          {
            // Same drain as the date/time workflow: a bare carriage return, then waiting for a 100
            // ms pause with nothing queued.
            OnSendString?.Invoke("\r");
            while (!ct.IsCancellationRequested)
            {
              while (RecQueue.TryDequeue(out AString))
              { }
              Thread.Sleep(100);
              if (RecQueue.IsEmpty)
                break;
            }
          }
          if (!ct.IsCancellationRequested)
          {
            // OnStatusString reports progress here and again while waiting for the reboot.
            OnStatusString?.Invoke("Resetting parameters...");
            CommStart = DateTime.Now;
            OnSendString?.Invoke("RDP\r");
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(5000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("Load Factory Default Parameters? Y/N"))
                {
                  // The answer to the prompt is sent without a carriage return.
                  OnSendString?.Invoke("Y");
                  CommState |= 0b0000_0001;
                }
                if (AString.Contains("Restarting Reader..."))
                  CommState |= 0b0000_0010;
              }
              else
              {
                if (CommState == 0b0000_0011)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          if (CommState == 0b0000_0011 && !ct.IsCancellationRequested)
          {
            OnStatusString?.Invoke("Waiting for reader to reboot...");
            CommStart = DateTime.Now;
            // The reboot gets up to 20000 ms. Two lines must appear: a banner containing the model
            // name and "Reader Restart", and a line containing "Reader Operation Mode: ".
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(20000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("IS1001") && AString.Contains("Reader Restart"))
                  CommState |= 0b0000_0100;
                if (AString.Contains("Reader Operation Mode: "))
                  CommState |= 0b0000_1000;
              }
              else
              {
                if (CommState == 0b0000_1111)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          if (CommState == 0b0000_1111)
          {
            IsSuccess = true;
            MessageStr = "Reset parameters successfully completed.";
          }
          else
          {
            // Any partial state gives the stopped-responding message, for example 3 when the
            // reader announced its restart but the banner never came.
            if (CommState == 0b0_0000)
              MessageStr = "Attached IS1001 Reader not responding.";
            else
              MessageStr = "Attached IS1001 Reader stopped responding";
          }
        }
        catch (Exception AException)
        {
          MessageStr = "Exception while resetting attached IS1001 Reader parameters:\r\n" + AException.Message;
        }
        finally
        {
          if (ct.IsCancellationRequested)
            MessageStr = "Operation canceled";
          OnActiveChanged?.Invoke(false);
          OnComplete?.Invoke(IsSuccess, MessageStr);
        }
      });
      return ADataReceivedEvent;
    }

    /// <summary>
    /// Erases the reader's memory. Bit 0 marks the erase-start line within 5000 ms, bit 1 marks the
    /// completion line within a further 25000 ms, and only 3 counts as success.
    /// </summary>
    public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged,
      Action<bool, string> OnComplete)
    {
      bool IsSuccess = false;
      string MessageStr = "Unknown error.";
      ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
      MainForm.DeviceManager_DataReceivedEventHandler ADataReceivedEvent = (AString) => { RecQueue.Enqueue(AString); };
      Task.Factory.StartNew(() =>
      {
        try
        {
          string AString;
          DateTime CommStart;
          ushort CommState = 0;
          OnActiveChanged?.Invoke(true);
          if (!ct.IsCancellationRequested)
          {
            OnSendString?.Invoke("\r");
            while (!ct.IsCancellationRequested)
            {
              while (RecQueue.TryDequeue(out AString))
              { }
              Thread.Sleep(100);
              if (RecQueue.IsEmpty)
                break;
            }
          }
          if (!ct.IsCancellationRequested)
          {
            CommStart = DateTime.Now;
            // The command and its lowercase y confirmation go out in one string, so the task waits
            // for no prompt.
            OnSendString?.Invoke("MEE\ry");
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(5000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("Erasing Entire Memory..."))
                  CommState |= 0b0000_0001;
              }
              else
              {
                if (CommState == 0b0000_0001)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          if (CommState == 0b0000_0001 && !ct.IsCancellationRequested)
          {
            CommStart = DateTime.Now;
            // This second wait sends no command; it only watches for the completion line, and only
            // after the start line was seen.
            while (!ct.IsCancellationRequested && CommStart.AddMilliseconds(25000) > DateTime.Now)
            {
              if (RecQueue.TryDequeue(out AString))
              {
                if (AString.Contains("Memory Erasing Complete"))
                  CommState |= 0b0000_0010;
              }
              else
              {
                if (CommState == 0b0000_0011)
                  break;
                Thread.Sleep(50);
              }
            }
          }
          if (CommState == 0b0000_0011)
          {
            MessageStr = "Attached IS1001 reader memory erased.";
            IsSuccess = true;
          }
          else
          {
            // A state of 0 means the erase never started. A state of 1 means it started but did
            // not report completion within 25000 ms.
            if (CommState == 0b0000)
              MessageStr = "Attached IS1001 reader not responding.";
            else
              MessageStr = "Attached IS1001 reader stopped responding";
          }
        }
        catch (Exception AException)
        {
          MessageStr = "Exception while erasing IS1001 reader memory:\r\n" + AException.Message;
        }
        finally
        {
          if (ct.IsCancellationRequested)
            MessageStr = "Operation canceled";
          OnActiveChanged?.Invoke(false);
          OnComplete?.Invoke(IsSuccess, MessageStr);
        }
      });
      return ADataReceivedEvent;
    }
  }
}
