/*
 * Reads settings from a tag reader and erases its stored files, using a text command protocol.
 * Each nested parameter class pairs a title and a value range with a Command that builds an "s
 * <field> <value>\r" set command. Where needed, a parameter class also overrides ParseValue to
 * recognise its own line in the reader's settings listing. tSettings owns one instance of every
 * parameter, offers each received line to all of them, and derives an error message from which
 * ones were detected. The two static Start methods run background tasks that talk to the reader
 * through caller-supplied send callbacks. Each returns a handler that the caller must wire to
 * incoming data; the handler queues received strings for its task.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CylaVan
{
    /// <summary>
    /// Groups the reader's parameter types, the settings container and the two background routines;
    /// the class itself holds no instance state.
    /// </summary>
    public class SettingsManager_HPRPlus
    {
        #region Params

        /// <summary>
        /// Reader identifier sent as two hex digits. No ParseValue is overridden here, so reading
        /// it relies on the inherited parser, which is given the listing prefix below.
        /// </summary>
        public class tReaderID : SettingsManager_HexParam
        {
            public override string Title => "Reader ID:";
            public override decimal MinimumValue => 1;
            public override decimal MaximumValue => 0xFF;
            public override decimal DefaultValue => 1;
            /// <summary>
            /// The value is cast to int before formatting, so 26 becomes "s 1 1A\r". The 1 to 0xFF
            /// range keeps the result within two hex digits.
            /// </summary>
            public override string Command(decimal AValue) => $"s 1 {((int) AValue).ToString("X2")}\r";
            public override string[] ParsingStrings => new[] {"1. Reader ID = "};
        }
        /// <summary>
        /// Time zone offset from -15 to 15 in half-hour steps, shown with one decimal place.
        /// </summary>
        public class tTimeZone : SettingsManager_IntParam
        {
            public override string Title => "Time Zone:";
            public override decimal MinimumValue => -15;
            public override decimal MaximumValue => 15;
            public override decimal DefaultValue => -7;
            public override decimal IncrementValue => 0.5M;
            public override int DecimalPlaces => 1;
            /// <summary>
            /// Invariant culture forces a dot as the decimal separator whatever the PC locale, so
            /// -7 becomes "s 2 -7.0\r" and 5.5 becomes "s 2 5.5\r".
            /// </summary>
            public override string Command(decimal AValue) => $"s 2 {AValue.ToString("f1", CultureInfo.InvariantCulture)}\r";
            /// <summary>
            /// Parsed here because the value may be fractional. "2. Timezone = -7.0 hours" loses
            /// its prefix and unit, leaving "-7.0", which parses invariantly to -7.0. A line
            /// lacking the prefix or the word hours, or holding an unparsable number, leaves
            /// ParamValue unchanged, and any exception is swallowed.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("2. Timezone = ") && AString.Contains("hours"))
                    {
                        if (decimal.TryParse(AString.Replace("2. Timezone = ", "").Replace("hours", "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal val))
                            ParamValue = val;
                    }
                }
                catch { }
            }
            public override string[] ParsingUnits => new[] {"hours"};
            public override string[] ParsingStrings => new[] {"2. Timezone = "};
        }
        /// <summary>
        /// Percentage from 0 to 100 on field 5. Reading is inherited and uses the "%" unit text.
        /// </summary>
        public class tBacklightBrightness : SettingsManager_IntParam
        {
            public override string Title => "Backlight Brightness:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 100;
            public override decimal DefaultValue => 50;
            /// <summary>
            /// The decimal is interpolated as is, so a whole value of 50 gives "s 5 50\r".
            /// </summary>
            public override string Command(decimal AValue) => $"s 5 {AValue}\r";
            public override string[] ParsingUnits => new[] {"%"};
            public override string[] ParsingStrings => new[] {"5. Backlight Brightness = "};
        }
        /// <summary>
        /// Beeper volume percentage on field 6, built the same way as the backlight brightness.
        /// </summary>
        public class tBeeperVolume : SettingsManager_IntParam
        {
            public override string Title => "Beeper Volume:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 100;
            public override decimal DefaultValue => 50;
            public override string Command(decimal AValue) => $"s 6 {AValue}\r";
            public override string[] ParsingUnits => new[] {"%"};
            public override string[] ParsingStrings => new[] {"6. Beep Volume ="};
        }
        /// <summary>
        /// Choice parameter whose ParamValue is an index into Values. The same index is sent in the
        /// set command, so HEX, DEC and NUM go out as 0, 1 and 2.
        /// </summary>
        public class tTagDisplayFormat : SettingsManager_ChoiceParam
        {
            public override string Title => "Tag ID Display Format:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"HEX", "DEC", "NUM"};
            public override string Command(decimal AValue) => $"s 8 {AValue}\r";
            /// <summary>
            /// Once the prefix is present, the format name is matched anywhere on the line, testing
            /// HEX, then DEC, then NUM. A line naming none of them leaves the value unchanged, and
            /// exceptions are swallowed.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("8. Tag Format = "))
                    {
                        if (AString.Contains("HEX")) ParamValue = 0;
                        else if (AString.Contains("DEC")) ParamValue = 1;
                        else if (AString.Contains("NUM")) ParamValue = 2;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// On/off parameter sent as 1 or 0 on field 19.
        /// </summary>
        public class tGeotag : SettingsManager_ToggleSwitchParam
        {
            public override string Title => "Geotag:";
            public override string[] Values => new[] {"Disabled", "Enabled"};
            public override string Command(bool AValue) => $"s 19 {(AValue ? 1 : 0)}\r";
            /// <summary>
            /// Turns the reader's Yes/No text into a bool, testing No first. The prefix itself
            /// contains neither word, so only the value part decides the result.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("19. Geotag Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Timestamp format index; the default of 1 selects MMDDYY.
        /// </summary>
        public class tDateFormat : SettingsManager_ChoiceParam
        {
            public override string Title => "Date/Time Format:";
            public override decimal DefaultValue => 1;
            public override string[] Values => new[] {"DDMMYY", "MMDDYY", "ISO 8601"};
            public override string Command(decimal AValue) => $"s 7 {AValue}\r";
            /// <summary>
            /// The reader labels formats in parentheses as (DMY), (MDY) or (ISO 8601). These map to
            /// indexes 0, 1 and 2, in the order of Values.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("7. Timestamp Format = "))
                    {
                        if (AString.Contains("(DMY)")) ParamValue = 0;
                        else if (AString.Contains("(MDY)")) ParamValue = 1;
                        else if (AString.Contains("(ISO 8601)")) ParamValue = 2;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Indicator choice whose Values follow a bit pattern: 1 is audible and 2 is visual, so 3
        /// is both and 0 is none. The default of 3 enables both.
        /// </summary>
        public class tReadIndicator : SettingsManager_ChoiceParam
        {
            public override string Title => "Read Indicator:";
            public override decimal DefaultValue => 3;
            public override string[] Values => new[] {"None", "Audible", "Visual", "Audible, Visual"};
            public override string Command(decimal AValue) => $"s 16 {AValue}\r";
            /// <summary>
            /// Reads the number the reader prints before its parenthesised label. "16. Read
            /// Indicator = 3 (Audible, Visual)" first becomes "3 (Audible, Visual)". TakeWhile then
            /// stops at '(', giving "3 ", and Trim leaves 3, which is stored as the index.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("16. Read Indicator = "))
                        if (int.TryParse((new string(
                                            AString
                                                .Replace("16. Read Indicator = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray())).Trim(), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Same indicator encoding and number-before-label parsing as tReadIndicator, on field 30.
        /// </summary>
        public class tAlarmIndicator : SettingsManager_ChoiceParam
        {
            public override string Title => "Alarm Indicator:";
            public override decimal DefaultValue => 3;
            public override string[] Values => new[] {"None", "Audible", "Visual", "Audible, Visual"};
            public override string Command(decimal AValue) => $"s 30 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("30. Alarm Indicator = "))
                        if (int.TryParse((new string(
                                            AString
                                                .Replace("30. Alarm Indicator = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray())).Trim(), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Minutes from 0 to 1440, at most one day, on field 44. Reading is inherited and uses the
        /// "minutes" unit text.
        /// </summary>
        public class tAutoDimTime : SettingsManager_IntParam
        {
            public override string Title => "Auto Dim Time in Minutes:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 1440;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 44 {AValue}\r";
            public override string[] ParsingUnits => new[] {"minutes"};
            public override string[] ParsingStrings => new[] {"44. Auto Dim Time = "};
        }
        /// <summary>
        /// Same range and unit as the dim time, on field 3.
        /// </summary>
        public class tAutoSleepTime : SettingsManager_IntParam
        {
            public override string Title => "Auto Sleep Time in Minutes:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 1440;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 3 {AValue}\r";
            public override string[] ParsingUnits => new[] {"minutes"};
            public override string[] ParsingStrings => new[] {"3. Auto Sleep Time = "};
        }
        /// <summary>
        /// Hours from 0 to 168, at most one week, on field 4. Reading uses the "hours" unit text.
        /// </summary>
        public class tAutoShutdownTime : SettingsManager_IntParam
        {
            public override string Title => "Auto Shutdown Time in Hours:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 168;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 4 {AValue}\r";
            public override string[] ParsingUnits => new[] {"hours"};
            public override string[] ParsingStrings => new[] {"4. Auto Shutdown Time = "};
        }
        /// <summary>
        /// A Yes/No setting stored as a choice index (0 or 1) rather than a bool, which is why it
        /// derives from the choice base class.
        /// </summary>
        public class tPowerSaveInStandby : SettingsManager_ChoiceParam
        {
            public override string Title => "Power Save In Standby Only:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"No", "Yes"};
            public override string Command(decimal AValue) => $"s 42 {AValue}\r";
            /// <summary>
            /// No is checked before Yes. The prefix's own words contain neither, so the value text
            /// decides.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("42. Power-save in Standby only ="))
                    {
                        if (AString.Contains("No")) ParamValue = 0;
                        else if (AString.Contains("Yes")) ParamValue = 1;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Read mode index: 0 is Continuous and 1 is Unique, the default.
        /// </summary>
        public class tReadMode : SettingsManager_ChoiceParam // (Continuous, Unique)
        {
            public override string Title => "Read Mode:";
            public override decimal DefaultValue => 1;
            public override string[] Values => new[] {"Continuous", "Unique"};
            public override string Command(decimal AValue) => $"s 21 {AValue}\r";
            /// <summary>
            /// Only the parenthesised label is matched; a line with neither label leaves the value
            /// unchanged.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("21. Read Mode = "))
                    {
                        if (AString.Contains("(Continuous)")) ParamValue = 0;
                        else if (AString.Contains("(Unique)")) ParamValue = 1;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Tuning value from 0 to 127 on field 24. The inherited reading code is given both (Auto)
        /// and (Manual) as unit texts.
        /// </summary>
        public class tTuning : SettingsManager_IntParam
        {
            public override string Title => "Tuning:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 127;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 24 {AValue}\r";
            public override string[] ParsingUnits => new[] {"(Auto)", "(Manual)"};
            public override string[] ParsingStrings => new[] {"24. Tuning = "};
        }
        /// <summary>
        /// Detection choice indexed from 0 in Values, while the set command counts from 1.
        /// </summary>
        public class tTagDetection : SettingsManager_ChoiceParam
        {
            public override string Title => "Tag Detection:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"FDX", "HDX", "FDX + HDX"};
            /// <summary>
            /// Adds 1 to the index, so FDX (0) is sent as "s 23 1\r" and FDX + HDX (2) as "s 23
            /// 3\r".
            /// </summary>
            public override string Command(decimal AValue) => $"s 23 {AValue + 1}\r";
            /// <summary>
            /// Maps labels back to zero-based indexes, so the +1 of Command is not undone
            /// arithmetically. Both (FDX) and (FDX-B) count as FDX. "(FDX, HDX)" does not contain
            /// "(FDX)", so the first test cannot capture the combined case.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("23. Tag Type = "))
                    {
                        if (AString.Contains("(FDX)") || AString.Contains("(FDX-B)")) ParamValue = 0;
                        else if (AString.Contains("(HDX)")) ParamValue = 1;
                        else if (AString.Contains("(FDX, HDX)") || AString.Contains("(FDX-B, HDX)")) ParamValue = 2;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Fastag toggle on field 45. Its listing line is also the one StartReadingSettingsAsync
        /// treats as the end of the settings dump.
        /// </summary>
        public class tFastagDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title => "Fastag Detection:";
            public override string[] Values => new[] {"Disabled", "Enabled"};
            public override string Command(bool AValue) => $"s 45 {(AValue ? "1" : "0")}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("45. Fastag Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// BioTherm detection toggle on field 40.
        /// </summary>
        public class tBioThermDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title => "BioTherm Detection:";
            public override string[] Values => new[] {"Disabled", "Enabled"};
            public override string Command(bool AValue) => $"s 40 {(AValue ? "1" : "0")}\r";
            /// <summary>
            /// Accepts either prefix spelling, BioThermo or BioTherm, before reading No or Yes.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("40. BioThermo Enable = ") || AString.Contains("40. BioTherm Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Timeout choice with 16 entries, indexes 0 to 15; the default of 1 is 20 Sec.
        /// </summary>
        public class tUniqueTimeout : SettingsManager_ChoiceParam
        {
            public override string Title => "Unique Mode Timeout:";
            public override decimal DefaultValue => 1;
            public override string[] Values => new[]
                {"10 Sec", "20 Sec", "30 Sec", "1 Min", "2 Min", "3 Min", "5 Min", "10 Min", "15 Min", "30 Min", "1 Hour", "2 Hours", "3 Hours", "6 Hours", "12 Hours", "24 Hours"};
            public override string Command(decimal AValue) => $"s 22 {AValue}\r";
            /// <summary>
            /// Reads the number before '(' as the index, like the indicator parsers but without an
            /// explicit Trim. int.TryParse with default styles still accepts surrounding spaces, so
            /// "3 " yields 3, which is 1 Min.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("22. Unique Mode Timeout = "))
                        if (int.TryParse(new string(
                                            AString
                                                .Replace("22. Unique Mode Timeout = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray()), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Yes/No choice index on field 20.
        /// </summary>
        public class tSingleTagRead : SettingsManager_ChoiceParam
        {
            public override string Title => "Single Tag Read:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"No", "Yes"};
            public override string Command(decimal AValue) => $"s 20 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("20. Single Tag Read = "))
                    {
                        if (AString.Contains("No")) ParamValue = 0;
                        else if (AString.Contains("Yes")) ParamValue = 1;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Output power percentage on field 26, defaulting to the full 100.
        /// </summary>
        public class tPower : SettingsManager_IntParam
        {
            public override string Title => "Power:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 100;
            public override decimal DefaultValue => 100;
            public override string Command(decimal AValue) => $"s 26 {AValue}\r";
            public override string[] ParsingUnits => new[] {"%"};
            public override string[] ParsingStrings => new[] {"26. Power = "};
        }
        /// <summary>
        /// Yes/No choice on field 39, defaulting to Yes.
        /// </summary>
        public class tReadErrorRejection : SettingsManager_ChoiceParam
        {
            public override string Title => "Read Error Rejection :";
            public override decimal DefaultValue => 1;
            public override string[] Values => new[] {"No", "Yes"};
            public override string Command(decimal AValue) => $"s 39 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("39. Read Error Rejection = "))
                    {
                        if (AString.Contains("No")) ParamValue = 0;
                        else if (AString.Contains("Yes")) ParamValue = 1;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Bluetooth on/off toggle on field 17.
        /// </summary>
        public class tBluetoothEnabled : SettingsManager_ToggleSwitchParam
        {
            public override string Title => "Bluetooth:";
            public override string[] Values => new[] {"Disabled", "Enabled"};
            public override string Command(bool AValue) => $"s 17 {(AValue ? "1" : "0")}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("17. Bluetooth Enable = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Free-text PIN sent verbatim after "s 18 ". Reading is inherited and keyed on the
        /// listing's password prefix.
        /// </summary>
        public class tBluetoothPinCode : SettingsManager_TextParam
        {
            public override string Title => "Bluetooth PIN Code:";
            public override string Command(string AValue) => $"s 18 {AValue}\r";
            public override string[] ParsingStrings => new[] {"18. Bluetooth Password = "};
        }
        /// <summary>
        /// Output destination choice. Values are ordered so that the index is the sum of 1 for
        /// USB-PC, 2 for USB-Drive and 4 for Bluetooth. For example, 5 is USB-PC plus Bluetooth,
        /// and the default of 7 is all three.
        /// </summary>
        public class tSendTagsTo : SettingsManager_ChoiceParam
        {
            public override string Title => "Send Tags To:";
            public override decimal DefaultValue => 7;
            public override string[] Values => new[] {"None", "USB-PC", "USB-Drive", "USB-PC, USB-Drive", "Bluetooth", "USB-PC, Bluetooth", "USB-Drive, Bluetooth", "USB-PC, USB-Drive, Bluetooth"};
            public override string Command(decimal AValue) => $"s 15 {AValue}\r";
            /// <summary>
            /// Takes the trimmed number before '(' on the Send Tags line as the index; a
            /// non-numeric part leaves the value unchanged.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("15. Send Tags = "))
                        if (int.TryParse((new string(
                                            AString
                                                .Replace("15. Send Tags = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray())).Trim(), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Same 1/2/4 destination encoding and parsing as tSendTagsTo, for communications on field
        /// 29.
        /// </summary>
        public class tSendCommsTo : SettingsManager_ChoiceParam
        {
            public override string Title => "Send Comms To:";
            public override decimal DefaultValue => 7;
            public override string[] Values => new[] {"None", "USB-PC", "USB-Drive", "USB-PC, USB-Drive", "Bluetooth", "USB-PC, Bluetooth", "USB-Drive, Bluetooth", "USB-PC, USB-Drive, Bluetooth"};
            public override string Command(decimal AValue) => $"s 29 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("29. Send Communications = "))
                        if (int.TryParse((new string(
                                            AString
                                                .Replace("29. Send Communications = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray())).Trim(), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Record format index: 0 is Full and 1 is Tag Only, matched from the parenthesised label.
        /// </summary>
        public class tTagRecordFormat : SettingsManager_ChoiceParam
        {
            public override string Title => "Tag Record Format:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"Full", "Tag Only"};
            public override string Command(decimal AValue) => $"s 43 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("43. Tag Record Format = "))
                    {
                        if (AString.Contains("(Full)")) ParamValue = 0;
                        else if (AString.Contains("(Tag Only)")) ParamValue = 1;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Store-tags toggle on field 9, parsed from No or Yes like the other toggles.
        /// </summary>
        public class tStoreTags : SettingsManager_ToggleSwitchParam
        {
            public override string Title => "Store Tags:";
            public override string[] Values => new[] {"Disabled", "Enabled"};
            public override string Command(bool AValue) => $"s 9 {(AValue ? "1" : "0")}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("9. Store Tags = "))
                    {
                        if (AString.Contains("No")) ParamValue = false;
                        else if (AString.Contains("Yes")) ParamValue = true;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// File number from 0 to 99 on field 10, default 1. Reading is inherited and uses no unit
        /// text.
        /// </summary>
        public class tFileNumber : SettingsManager_IntParam
        {
            public override string Title => "File Number:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 99;
            public override decimal DefaultValue => 1;
            public override string Command(decimal AValue) => $"s 10 {AValue}\r";
            public override string[] ParsingStrings => new[] {"10. File Number = "};
        }
        /// <summary>
        /// Search mode index matched from its label. "(No Match)" does not contain "(Match)", so
        /// the order of the tests does not change the result.
        /// </summary>
        public class tSearchMode : SettingsManager_ChoiceParam
        {
            public override string Title => "Search Mode:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"Disabled", "Match", "No Match"};
            public override string Command(decimal AValue) => $"s 11 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("11. Search Mode = "))
                    {
                        if (AString.Contains("(Disabled)")) ParamValue = 0;
                        else if (AString.Contains("(Match)")) ParamValue = 1;
                        else if (AString.Contains("(No Match)")) ParamValue = 2;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Search file number with the same range as FileNumber, on field 12.
        /// </summary>
        public class tSearchFileNumber : SettingsManager_IntParam
        {
            public override string Title => "Search File Number:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 99;
            public override decimal DefaultValue => 1;
            public override string Command(decimal AValue) => $"s 12 {AValue}\r";
            public override string[] ParsingStrings => new[] {"12. Search File Number = "};
        }
        /// <summary>
        /// Uses the same bit-style Values as the read indicator, but here the value is read from
        /// the label rather than from a number.
        /// </summary>
        public class tSearchIndicator : SettingsManager_ChoiceParam
        {
            public override string Title => "Search Indicator:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new[] {"None", "Audible", "Visual", "Audible, Visual"};
            public override string Command(decimal AValue) => $"s 13 {AValue}\r";
            /// <summary>
            /// An empty pair of parentheses maps to 0 (None). "(Audible, Visual)" contains neither
            /// "(Audible)" nor "(Visual)" as written, so each label reaches exactly one branch.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("13. Search Indicator = "))
                    {
                        if (AString.Contains("()")) ParamValue = 0;
                        else if (AString.Contains("(Audible)")) ParamValue = 1;
                        else if (AString.Contains("(Visual)")) ParamValue = 2;
                        else if (AString.Contains("(Audible, Visual)")) ParamValue = 3;
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Search result destination with the same 1/2/4 index encoding as tSendTagsTo, on field
        /// 14.
        /// </summary>
        public class tSendSearchTo : SettingsManager_ChoiceParam
        {
            public override string Title => "Send Search To:";
            public override decimal DefaultValue => 7;
            public override string[] Values => new[] {"None", "USB-PC", "USB-Drive", "USB-PC, USB-Drive", "Bluetooth", "USB-PC, Bluetooth", "USB-Drive, Bluetooth", "USB-PC, USB-Drive, Bluetooth"};
            public override string Command(decimal AValue) => $"s 14 {AValue}\r";
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("14. Send Search Results = "))
                        if (int.TryParse((new string(
                                            AString
                                                .Replace("14. Send Search Results = ", "")
                                                .TakeWhile(x => x != '(')
                                                .ToArray())).Trim(), out var val))
                            ParamValue = val;
                }
                catch { }
            }
        }
        /// <summary>
        /// Minutes from 0 to 1440 on field 31, read with the "minutes" unit text.
        /// </summary>
        public class tStatusReportInterval : SettingsManager_IntParam
        {
            public override string Title => "Status Report Interval In Minutes:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 1440;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 31 {AValue}\r";
            public override string[] ParsingUnits => new[] {"minutes"};
            public override string[] ParsingStrings => new[] {"31. Status Report Interval = "};
        }
        /// <summary>
        /// Same range and unit as the status interval, on field 32.
        /// </summary>
        public class tNoiseReportInterval : SettingsManager_IntParam
        {
            public override string Title => "Noise Report Interval In Minutes:";
            public override decimal MinimumValue => 0;
            public override decimal MaximumValue => 1440;
            public override decimal DefaultValue => 0;
            public override string Command(decimal AValue) => $"s 32 {AValue}\r";
            public override string[] ParsingUnits => new[] {"minutes"};
            public override string[] ParsingStrings => new[] {"32. Noise Report Interval = "};
        }

        #endregion

        #region Settings

        /// <summary>
        /// Holds one instance of each parameter plus the reader version information. ParamsList
        /// drives both parsing and the detection checks, so a parameter added as a field but left
        /// out of the list is neither parsed nor counted.
        /// </summary>
        public class tSettings
        {
            /// <summary>
            /// Built in the constructor from the public fields. ReaderInformation is not in it, so
            /// version data does not affect AllDetected, AnyDetected or AllValid.
            /// </summary>
            private           List<SettingsManager_BaseParam> ParamsList;
            /// <summary>
            /// Explicit error text; whenever it is non-empty, it takes precedence over every
            /// derived message.
            /// </summary>
            private           string                          errorMessage = string.Empty;
            public            tReaderID                       ReaderID                   = new tReaderID();
            public            tTimeZone                       TimeZone                   = new tTimeZone();
            public            tBacklightBrightness            BacklightBrightness        = new tBacklightBrightness();
            public            tBeeperVolume                   BeeperVolume               = new tBeeperVolume();
            public            tTagDisplayFormat               TagDisplayFormat           = new tTagDisplayFormat();
            public            tGeotag                         Geotag                     = new tGeotag();
            public            tDateFormat                     DateFormat                 = new tDateFormat();
            public            tReadIndicator                  ReadIndicator              = new tReadIndicator();
            public            tAlarmIndicator                 AlarmIndicator             = new tAlarmIndicator();
            public            tAutoDimTime                    AutoDimTime                = new tAutoDimTime();
            public            tAutoSleepTime                  AutoSleepTime              = new tAutoSleepTime();
            public            tAutoShutdownTime               AutoShutdownTime           = new tAutoShutdownTime();
            public            tPowerSaveInStandby             PowerSaveInStandby         = new tPowerSaveInStandby();
            public            tReadMode                       ReadMode                   = new tReadMode();
            public            tTuning                         Tuning                     = new tTuning();
            public            tTagDetection                   TagDetection               = new tTagDetection();
            public            tFastagDetection                FastagDetection            = new tFastagDetection();
            public            tBioThermDetection              BioThermDetection          = new tBioThermDetection();
            public            tUniqueTimeout                  UniqueTimeout              = new tUniqueTimeout();
            public            tSingleTagRead                  SingleTagRead              = new tSingleTagRead();
            public            tPower                          Power                      = new tPower();
            public            tReadErrorRejection             ReadErrorRejection         = new tReadErrorRejection();
            public            tBluetoothEnabled               BluetoothEnabled           = new tBluetoothEnabled();
            public            tBluetoothPinCode               BluetoothPinCode           = new tBluetoothPinCode();
            public            tSendTagsTo                     SendTagsTo                 = new tSendTagsTo();
            public            tSendCommsTo                    SendCommsTo                = new tSendCommsTo();
            public            tTagRecordFormat                TagRecordFormat            = new tTagRecordFormat();
            public            tStoreTags                      StoreTags                  = new tStoreTags();
            public            tFileNumber                     FileNumber                 = new tFileNumber();
            public            tSearchMode                     SearchMode                 = new tSearchMode();
            public            tSearchFileNumber               SearchFileNumber           = new tSearchFileNumber();
            public            tSearchIndicator                SearchIndicator            = new tSearchIndicator();
            public            tSendSearchTo                   SendSearchTo               = new tSendSearchTo();
            public            tStatusReportInterval           StatusReportInterval       = new tStatusReportInterval();
            public            tNoiseReportInterval            NoiseReportInterval        = new tNoiseReportInterval();
            /// <summary>
            /// Filled by StartReadingSettingsAsync from the software version reply, not by
            /// ParseValue.
            /// </summary>
            public            tValbelioReaderInformation       ReaderInformation          = new tValbelioReaderInformation();

            /// <summary>
            /// These three checks evaluate the ParamDetected and ParamValid flags of every listed
            /// parameter. AllDetected needs every one of the 35 entries to have seen its line.
            /// </summary>
            public bool   AllDetected => ParamsList.All(x => x.ParamDetected);
            public bool   AnyDetected => ParamsList.Any(x => x.ParamDetected);
            public bool   AllValid    => ParamsList.All(x => x.ParamValid);
            /// <summary>
            /// Returns the first case that applies. A stored message comes first. Next is no
            /// parameter detected, meaning the reader is silent, then only some detected, meaning
            /// another reader type or unsupported firmware. After that comes some parameter
            /// invalid, and otherwise a generic text. With everything detected, valid and no stored
            /// message, this still returns "Unknown error.", so callers should read it only after a
            /// failure.
            /// </summary>
            public string ErrorMessage {
                get {
                    if (errorMessage.Length > 0)
                        return errorMessage;
                    else if (!AnyDetected)
                        return "HPR Plus reader not responding.";
                    else if (!AllDetected)
                        return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";
                    else if (!AllValid)
                        return "Some HPR Plus reader settings were reported not available.";
                    else
                        return "Unknown error.";
                }
                // Assigning an empty string brings back the derived messages.
                set => errorMessage = value;
            }

            #region Private & Public Methods

            /// <summary>
            /// Field initialisers run before this body, so every entry added here is an already
            /// constructed parameter. The list order matches the field declarations.
            /// </summary>
            public tSettings()
            {
                ParamsList = new List<SettingsManager_BaseParam>
                {
                    ReaderID,
                    TimeZone,
                    BacklightBrightness,
                    BeeperVolume,
                    TagDisplayFormat,
                    Geotag,
                    DateFormat,
                    ReadIndicator,
                    AlarmIndicator,
                    AutoDimTime,
                    AutoSleepTime,
                    AutoShutdownTime,
                    PowerSaveInStandby,
                    ReadMode,
                    Tuning,
                    TagDetection,
                    FastagDetection,
                    BioThermDetection,
                    UniqueTimeout,
                    SingleTagRead,
                    Power,
                    ReadErrorRejection,
                    BluetoothEnabled,
                    BluetoothPinCode,
                    SendTagsTo,
                    SendCommsTo,
                    TagRecordFormat,
                    StoreTags,
                    FileNumber,
                    SearchMode,
                    SearchFileNumber,
                    SearchIndicator,
                    SendSearchTo,
                    StatusReportInterval,
                    NoiseReportInterval
                };
            }
            /// <summary>
            /// Offers one received line to every parameter in turn. Each override shown here
            /// ignores lines without its own prefix, so a listing line normally updates only its
            /// own parameter.
            /// </summary>
            public void ParseValue(string AString)
            {
                foreach (var P in ParamsList)
                    P.ParseValue(AString);
            }

            #endregion
        }

        #endregion

        #region Start Commands

        /// <summary>
        /// Starts reading all settings on a background task and returns at once with a handler that
        /// must be subscribed to incoming reader data. The task first waits for the input to go
        /// quiet, then requests the settings listing, then the software version. It finally calls
        /// OnActiveChanged(false) and OnComplete with the success flag and the filled tSettings.
        /// Success needs both the listing end marker and a parsable version.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, tSettings> OnComplete)
        {
            // Captured by the task; OnComplete receives this same instance, including any partial
            // values parsed before a failure.
            var                                            ASettings = new tSettings();
            // Shared by both phases: the listing sets it, it is cleared, and then only a parsable
            // version reply sets it again.
            var                                            F_Success = false;
            // Lets the data handler and the background task pass strings between threads without
            // locking.
            var                                            RecQueue  = new ConcurrentQueue<string>();
            // Returned to the caller. It does nothing but enqueue, so it never blocks the code
            // that raises the data event.
            MainForm.DeviceManager_DataReceivedEventHandler Result   = AString => { RecQueue.Enqueue(AString); };
            Task.Factory
                .StartNew(() =>
                      {
                          try
                          {
                              OnActiveChanged?.Invoke(true);

                              #region receive rest data

                              {
                                  // Discards leftover data. Each 10 ms poll that finds nothing
                                  // increments the count, and any dequeued string resets it to 0.
                                  // The loop therefore ends after about 100 ms with no incoming
                                  // data.
                                  var Retry = 0;
                                  while (Retry < 10)
                                  {
                                      Retry++;
                                      Thread.Sleep(10);
                                      // Returning here still runs finally, which reports failure
                                      // together with the cancel message.
                                      if (ct.IsCancellationRequested) return;
                                      if (RecQueue.TryDequeue(out var RecString))
                                          Retry = 0;
                                  }
                              }

                              #endregion

                              #region Read Settings

                              {
                                  var StartTime = DateTime.Now;
                                  // Allows up to two attempts of "sla\r", each with its own 1500
                                  // ms window.
                                  var Retry     = 2;
                                  while (!F_Success && Retry > 0)
                                  {
                                      Retry--;
                                      // The window is restarted at each send, so a slow first
                                      // attempt does not shorten the second.
                                      StartTime = DateTime.Now;
                                      OnSendString?.Invoke("sla\r");
                                      while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(1500) > DateTime.Now)
                                      {
                                          if (ct.IsCancellationRequested)
                                              break;
                                          // Sleeps 50 ms only when the queue is empty, so a burst
                                          // of listing lines is consumed without delay.
                                          if (!RecQueue.TryDequeue(out var RecString)) Thread.Sleep(50);
                                          else
                                          {
                                              // Parsed before the end check, so the Fastag line
                                              // itself is recorded.
                                              ASettings.ParseValue(RecString);
                                              // The Fastag line is taken as the end of the
                                              // listing. Lines arriving after it stay queued and
                                              // are skipped by the version phase unless they
                                              // contain the version text.
                                              if (RecString.Contains("45. Fastag Enable ="))
                                              {
                                                  F_Success = true;
                                                  break;
                                              }
                                          }
                                      }
                                  }

                                  #endregion

                                  #region Read hardware/firmware versions

                                  // Versions are requested only after a complete listing.
                                  // F_Success is cleared so that the final result also depends on
                                  // the version reply.
                                  if (F_Success)
                                  {
                                      F_Success = false;

                                      StartTime = DateTime.Now;
                                      // A carriage return is sent before the command, and the
                                      // reply is awaited for up to 5000 ms.
                                      OnSendString?.Invoke("\rRFV\r");
                                      while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                                      {
                                          // Cancellation returns instead of breaking; in both
                                          // cases finally reports the outcome.
                                          if (ct.IsCancellationRequested)
                                              return;
                                          if (!RecQueue.TryDequeue(out var RecString)) Thread.Sleep(50);
                                          else if (RecString.Contains("Software version:"))
                                          {
                                              // For example, "Software version: 3.12" becomes
                                              // "3.12" and splits into "3" and "12".
                                              RecString = RecString.Replace("Software version:", "").Trim();
                                              var Parts = RecString.Split('.');
                                              // Two parts give major and minor with build 0, so
                                              // 3.12 becomes 3, 12, 0. If either part fails to
                                              // parse, continue skips this reply and the loop
                                              // keeps waiting.
                                              if (Parts.Length == 2)
                                              {
                                                  if (!int.TryParse(Parts[0], out var V1) || !int.TryParse(Parts[1], out var V2))
                                                      continue;
                                                  ASettings.ReaderInformation.FirmwareVersionMajor = V1;
                                                  ASettings.ReaderInformation.FirmwareVersionMinor = V2;
                                                  ASettings.ReaderInformation.FirmwareVersionBuild = 0;
                                                  F_Success                                        = true;
                                                  break;
                                              }

                                              // Three numeric parts, as in 3.12.4, fill all three
                                              // fields. Any other shape is skipped and the loop
                                              // keeps waiting until the 5000 ms run out.
                                              if (Parts.Length == 3 &&
                                                  int.TryParse(Parts[0], out var V) && int.TryParse(Parts[1], out var SV) && int.TryParse(Parts[2], out var BV))
                                              {
                                                  ASettings.ReaderInformation.FirmwareVersionMajor = V;
                                                  ASettings.ReaderInformation.FirmwareVersionMinor = SV;
                                                  ASettings.ReaderInformation.FirmwareVersionBuild = BV;
                                                  F_Success                                        = true;
                                                  break;
                                              }
                                          }
                                      }
                                  }

                                  #endregion
                              }
                          }
                          catch (Exception E)
                          {
                              // The exception text becomes the error message, and OnComplete still
                              // runs from finally.
                              ASettings.ErrorMessage = "Exception while reading HPR Plus reader settings:\r\n" + E.Message;
                          }
                          finally
                          {
                              // Cancellation overrides any earlier message, including the
                              // exception text.
                              if (ct.IsCancellationRequested)
                                  ASettings.ErrorMessage = "Operation canceled.";

                              // Activity is switched off before completion is reported, so
                              // OnComplete sees the routine as idle.
                              OnActiveChanged?.Invoke(false);
                              OnComplete?.Invoke(F_Success, ASettings);
                          }
                      });
            return Result;
        }
        /// <summary>
        /// Erases the reader's stored files on a background task. It clears pending input, sends
        /// "fea\r", answers the confirmation prompt with "y", then waits for an Erased reply. Like
        /// the read routine, it returns a handler that only queues incoming strings and must be
        /// wired to the data event. OnComplete receives the success flag and a message.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
        {
            var                                            IsSuccess  = false;
            // Replaced by one of the outcome texts below, or by the exception or cancel text.
            string                                         MessageStr = "Unknown error.";
            var                                            RecQueue   = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler Result     = AString => { RecQueue.Enqueue(AString); };
            Task.Factory
                .StartNew(() =>
                      {
                          try
                          {
                              string   RecString;
                              var      StartTime    = DateTime.Now;
                              // Progress flags: 0x0001 is set once the prompt has been answered
                              // and 0x0002 once Erased has been seen, so 0x0003 means both.
                              ushort   B_HaveResult = 0;
                              const    int FirstCommandTimeout  = 5000;
                              const    int SecondCommandTimeout = 5000;

                              OnActiveChanged?.Invoke(true);

                              if (!ct.IsCancellationRequested)
                              {
                                  // Sends a bare carriage return, then empties the queue
                                  // repeatedly until a 100 ms pause brings nothing new. This loop
                                  // has no time limit, so only a quiet line or cancellation ends
                                  // it.
                                  OnSendString?.Invoke("\r");
                                  while (!ct.IsCancellationRequested)
                                  {
                                      while (RecQueue.TryDequeue(out RecString)) ;
                                      Thread.Sleep(100);
                                      if (RecQueue.IsEmpty) break;
                                  }
                              }

                              if (!ct.IsCancellationRequested)
                              {
                                  StartTime = DateTime.Now;
                                  OnSendString?.Invoke("fea\r");
                                  // Waits up to 5000 ms for the prompt. Once it is answered, the
                                  // loop ends only when the queue is empty, so lines already
                                  // queued are still examined first.
                                  while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(FirstCommandTimeout) > DateTime.Now)
                                  {
                                      if (RecQueue.TryDequeue(out RecString))
                                      {
                                          if (RecString.Contains("Erase these files? y/n"))
                                          {
                                              // The answer is sent without a carriage return.
                                              OnSendString?.Invoke("y");
                                              B_HaveResult |= 0x0001;
                                          }
                                      }
                                      else
                                      {
                                          if (B_HaveResult == 0x0001) break;
                                          Thread.Sleep(50);
                                      }
                                  }
                              }

                              // Runs only when the prompt was answered, waiting up to another 5000
                              // ms for the Erased line.
                              if (B_HaveResult == 0x0001 && !ct.IsCancellationRequested)
                              {
                                  StartTime = DateTime.Now;
                                  while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(SecondCommandTimeout) > DateTime.Now)
                                  {
                                      if (RecQueue.TryDequeue(out RecString))
                                      {
                                          // Any line containing Erased sets the second flag; the
                                          // loop then ends as soon as the queue runs dry.
                                          if (RecString.Contains("Erased"))
                                              B_HaveResult |= 0x0002;
                                      }
                                      else
                                      {
                                          if (B_HaveResult == (0x0001 | 0x0002)) break;
                                          Thread.Sleep(50);
                                      }
                                  }
                              }

                              // Both flags mean success. No flag means the prompt never arrived.
                              // Only the first flag means the erase was confirmed but no Erased
                              // line came in time.
                              if (B_HaveResult == (0x0001 | 0x0002))
                              {
                                  MessageStr = "HPR Plus reader memory erased.";
                                  IsSuccess  = true;
                              }
                              else if (B_HaveResult == 0)
                                  MessageStr = "HPR Plus reader not responding.";
                              else
                                  MessageStr = "HPR Plus reader stopped responding";
                          }
                          catch (Exception E)
                          {
                              // The exception text replaces the outcome message; IsSuccess keeps
                              // the value it had.
                              MessageStr = "Exception while erasing reader memory:\r\n" + E.Message;
                          }
                          finally
                          {
                              // Cancellation replaces any other message, while IsSuccess is left
                              // as it was.
                              if (ct.IsCancellationRequested)
                                  MessageStr = "Operation canceled";

                              // Activity is switched off before the result callback, matching the
                              // read routine's order.
                              OnActiveChanged?.Invoke(false);
                              OnComplete?.Invoke(IsSuccess, MessageStr);
                          }
                      });
            return Result;
        }

        #endregion
    }
}
