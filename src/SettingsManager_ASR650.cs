/*
 * Encodes and decodes the parameters of an ASR650 reader, and runs five background conversations
 * with it: a full settings read, a one-pass antenna diagnostic, an endless diagnostic sweep, an
 * endless signal capture and an HTML status report. Each writable parameter class turns a setting
 * value into a Base64 request frame built by CreateASR650Frame. Each parameter class also turns a
 * Base64 reply back into ParamValue, ignoring replies whose length or header bytes do not match.
 * Each Start...Async method returns a delegate that only queues incoming strings. The task it
 * starts drains that queue until the line is quiet, then sends one request at a time through
 * OnSendArray and polls the queue every 10 or 50 ms until the matching flag is set or a time limit
 * passes. Results go back through callbacks that each finally block invokes when they are
 * supplied.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Text;
using System.Linq;

namespace CylaVan
{
    /// <summary>
    /// Acts as a container of nested types and static members only, so it holds no instance state;
    /// each reading task keeps its own queue and its own result objects.
    /// </summary>
    public class SettingsManager_ASR650
    {
        /// <summary>
        /// Text stored by tMUXType for a reply byte of 8. The diagnostic and report routines
        /// compare ParamValue against these strings with string equality, so changing one changes
        /// both what is shown and which branch is taken.
        /// </summary>
        public static string tMUX8Type = "MUX-8";
        /// <summary>
        /// Any MUX value other than this string, including "Unknown", makes the diagnostic, signal
        /// and report routines keep only the low 8 antenna bits, and makes StartReadingDiags1Async
        /// probe 8 antennas instead of 16.
        /// </summary>
        public static string tMUX16Type = "MUX-16";

        /// <summary>
        /// Read-only parameter filled from the reply to the single-byte request 0x08 that the
        /// reading loops send.
        /// </summary>
        public class tSerialNumber : SettingsManager_TextParam
        {
            public override string Title
            {
                get
                {
                    return "S/N:";
                }
            }

            /// <summary>
            /// Returns an empty string because no write frame is built for the serial number; it is
            /// only read.
            /// </summary>
            public override string Command(string AValue)
            {
                return "";
            }

            /// <summary>
            /// Accepts only an 11-byte decoded reply whose bytes 1 and 2 are 0x06 and 0x08; byte 0
            /// is not checked. Any other reply leaves ParamValue unchanged, and so do a Base64
            /// format error and a null string, whose Length access throws inside the try and is
            /// swallowed. This lets the same method be offered every queued string.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 11 && BArray[1] == 0x06 && BArray[2] == 0x08)
                        {
                            // Bytes 3 to 10 are folded most significant first, and each shift by 8
                            // makes room for the next byte. For bytes 00 00 00 00 00 01 02 03 the
                            // result is 0x010203 = 66051.
                            UInt64 ParamUInt64 = BArray[3];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[4];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[5];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[6];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[7];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[8];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[9];
                            ParamUInt64 <<= 8;
                            ParamUInt64 += BArray[10];
                            // The number is stored as plain decimal text with no leading zeros or
                            // padding, so 66051 becomes "66051".
                            ParamValue = ParamUInt64.ToString();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Read-only parameter filled from the reply to the single-byte request 0x09.
        /// </summary>
        public class tFirmwareVersion : SettingsManager_TextParam
        {
            public override string Title
            {
                get
                {
                    return "Version:";
                }
            }

            public override string Command(string AValue)
            {
                return "";
            }

            /// <summary>
            /// Needs at least four bytes, with 0x06 and 0x09 in positions 1 and 2. A reply of
            /// exactly three bytes is rejected by the greater-than-3 test, so an empty version text
            /// is never stored.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length > 3 && BArray[1] == 0x06 && BArray[2] == 0x09)
                        {
                            StringBuilder SB = new StringBuilder();
                            // Every byte from index 3 to the end becomes one character, so the
                            // text has Length minus 3 characters. Each byte is cast straight to
                            // char, so values above 0x7F become the characters U+0080 to U+00FF
                            // rather than being decoded as UTF-8.
                            for (int i = 3; i < BArray.Length; i++)
                                SB.Append((char)BArray[i]);
                            ParamValue = SB.ToString();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reader ID is kept as 1 to 239. Three values inside that range travel on the wire as
        /// substitute bytes, so Command and ParseValue have to use the same mapping.
        /// </summary>
        public class tReaderID : SettingsManager_IntParam
        {
            public override string Title
            {
                get
                {
                    return "Reader ID:";
                }
            }

            public override decimal MinimumValue
            {
                get
                {
                    return 1;
                }
            }

            public override decimal MaximumValue
            {
                get
                {
                    return 239;
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// The decimal is cast to a byte, and values within MinimumValue and MaximumValue fit.
            /// IDs 2, 3 and 16 equal the frame's start byte, end byte and 0x10 prefix byte. They
            /// are sent as 0xF1, 0xF2 and 0xF3, which ParseValue maps back. An ID of 0, or of 0xF0
            /// and above, is sent as 1. Example: ID 16 gives data 28 36 F3, and a reply byte F3 is
            /// read back as 16.
            /// </summary>
            public override string Command(decimal AValue)
            {
                Byte ParamByte = (Byte)AValue;
                if (ParamByte == (Byte)0x00)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, 0x01 }));
                else if (ParamByte == (Byte)0x02)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, 0xF1 }));
                else if (ParamByte == (Byte)0x03)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, 0xF2 }));
                else if (ParamByte == (Byte)0x10)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, 0xF3 }));
                else if (ParamByte >= (Byte)0xF0)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, 0x01 }));
                // Every other ID goes out unchanged as the third data byte. CreateASR650Frame adds
                // no prefix to data bytes, which is why the three clashing values are replaced
                // above.
                return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x36, ParamByte }));
            }

            /// <summary>
            /// Accepts a 4-byte reply with 0x06 and 0x29 in bytes 1 and 2 and the ID in byte 3.
            /// tTagDetection, tScanTime, tRFPower, tPowerOnTuning and tBackgroundTuning match the
            /// same header, so a reply only lands in the right parameter when it is offered to the
            /// one whose request it answers.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            // Inverse of the substitution in Command: 0xF1, 0xF2 and 0xF3 become
                            // 2, 3 and 16. Any other byte, including 0 or a value above 239, is
                            // stored as it is.
                            if (BArray[3] == (Byte)0xF1)
                                ParamValue = 2;
                            else if (BArray[3] == (Byte)0xF2)
                                ParamValue = 3;
                            else if (BArray[3] == (Byte)0xF3)
                                ParamValue = 16;
                            else
                                ParamValue = (decimal)BArray[3];
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Formats the ID as three digits for the status report, so 7 becomes "007" and 16
            /// becomes "016". The cast to Int32 drops any fraction of the decimal.
            /// </summary>
            public String ParamValueStr()
            {
                return ((Int32)ParamValue).ToString("D3");
            }
        }

        /// <summary>
        /// Two-choice parameter with index 0 for Scan and 1 for Standby. The wire value is the
        /// inverse of the index.
        /// </summary>
        public class tOperationMode : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Reader Operation Mode:";
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 0;
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "Scan",
                        "Standby"};
                }
            }

            /// <summary>
            /// Choice 0 sends data 96 01, and every other index, including out-of-range ones, sends
            /// 96 00.
            /// </summary>
            public override string Command(decimal AValue)
            {
                if (AValue == (decimal)0)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x96, 0x01 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x96, 0x00 }));
            }

            /// <summary>
            /// Replies are recognised by byte 2 being 151 (0x97), the byte the reading loops send
            /// alone to ask for the mode. Wire value 0x01 maps back to index 0 and 0x00 to index 1;
            /// any other byte leaves ParamValue as it was.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 151)
                        {
                            if (BArray[3] == 0x01)
                                ParamValue = 0;
                            else if (BArray[3] == 0x00)
                                ParamValue = 1;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Three-choice parameter written with 28 33 and read with 29 33. Its reply shares the 0x06
        /// 0x29 header with the other 0x29-answered settings.
        /// </summary>
        public class tTagDetection : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Tag Detection:";
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 2;
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "FDX",
                        "HDX",
                        "FDX + HDX"};
                }
            }

            /// <summary>
            /// Choice 0 needs the wire value 0x02, which equals the frame start byte, so it is
            /// written with a 0x10 prefix as 28 33 10 02. Choice 1 sends 0x04. Any other index,
            /// including out-of-range ones, falls through to 0x06, the third list entry.
            /// </summary>
            public override string Command(decimal AValue)
            {
                if (AValue == (decimal)0)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x33, 0x10, 0x02 }));
                else if (AValue == (decimal)1)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x33, 0x04 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x33, 0x06 }));
            }

            /// <summary>
            /// The 0x06 0x29 header does not say which setting a reply belongs to. Only the byte 3
            /// values 0x02, 0x04 and 0x06 are mapped, back to indexes 0, 1 and 2; other bytes leave
            /// ParamValue untouched.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            if (BArray[3] == 0x02)
                                ParamValue = 0;
                            else if (BArray[3] == 0x04)
                                ParamValue = 1;
                            else if (BArray[3] == 0x06)
                                ParamValue = 2;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Four-choice parameter written with 28 39 and read with 29 39. Its list order does not
        /// follow the wire values.
        /// </summary>
        public class tScanTime : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Scan Time:";
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 3;
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "Fixed 100ms FDX / 20ms HDX",
                        "Fixed 70ms  FDX / 20ms HDX",
                        "Fixed 50ms  FDX / 20ms HDX",
                        "Variable" };
                }
            }

            /// <summary>
            /// The wire values are not in list order: index 0 sends 0x00, 1 sends 0x02, 2 sends
            /// 0x01, and anything else sends 0x03. The values 0x02 and 0x03 equal the frame start
            /// and end bytes, so both are written behind a 0x10 prefix.
            /// </summary>
            public override string Command(decimal AValue)
            {
                if (AValue == (decimal)0)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x39, 0x00 }));
                else if (AValue == (decimal)1)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x39, 0x10, 0x02 }));
                else if (AValue == (decimal)2)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x39, 0x01 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x39, 0x10, 0x03 }));
            }

            /// <summary>
            /// Reverses the same out-of-order mapping: 0x00 gives 0, 0x02 gives 1, 0x01 gives 2 and
            /// 0x03 gives 3. Bytes above 0x03 are ignored.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            if (BArray[3] == 0x00)
                                ParamValue = 0;
                            else if (BArray[3] == 0x02)
                                ParamValue = 1;
                            else if (BArray[3] == 0x01)
                                ParamValue = 2;
                            else if (BArray[3] == 0x03)
                                ParamValue = 3;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Count from 1 to 10, written with c3 and read with c4. Unlike the 0x29 settings, it has
        /// its own reply header.
        /// </summary>
        public class tScanSpeed : SettingsManager_IntParam
        {
            public override string Title
            {
                get
                {
                    return "Scans Per Antenna:";
                }
            }

            public override decimal MinimumValue
            {
                get
                {
                    return 1;
                }
            }

            public override decimal MaximumValue
            {
                get
                {
                    return 10;
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 1;
                }
            }

            public override decimal IncrementValue
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// The count is cast from decimal to byte, so 1 to 10 become 0x01 to 0x0A. The count
            /// always follows a fixed 0x10 byte, as each byte of the tActiveAntennas word does,
            /// rather than only when it clashes with a frame byte.
            /// </summary>
            public override string Command(decimal AValue)
            {
                return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0xc3, 0x10, (byte)AValue }));
            }

            /// <summary>
            /// Reads byte 3 of a 4-byte reply whose byte 2 is 0xc4. No check against the 1 to 10
            /// range is made here, so a reported 0 or 20 is stored as it is.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0xc4)
                        {
                            ParamValue = (decimal)BArray[3];
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Plain decimal text of the count, used for the report's DISP_SCANSPEED slot.
            /// </summary>
            public String ParamValueStr
            {
                get
                {
                    return ParamValue.ToString();
                }
            }
        }

        /// <summary>
        /// Five-level choice written with 28 45 and read with 29 45. Reading maps any reported
        /// strength to the nearest level at or below it.
        /// </summary>
        public class tRFPower : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "RF Power:";
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 3;
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "Level 1, Vex = 3.75V",
                        "Level 2, Vex = 7.5V",
                        "Level 3, Vex = 9.0V",
                        "Level 4, Vex = 10.5V",
                        "Level 5, Vex = 12.0V" };
                }
            }

            /// <summary>
            /// Indexes 0 to 4 send the strengths 0x14, 0x1E, 0x32, 0x46 and 0x64 (20, 30, 50, 70,
            /// 100), each after a fixed 0x10 byte. Any index above 3 goes out as 0x64.
            /// </summary>
            public override string Command(decimal AValue)
            {
                if (AValue == (decimal)0)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x45, 0x10, 0x14 }));
                else if (AValue == (decimal)1)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x45, 0x10, 0x1E }));
                else if (AValue == (decimal)2)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x45, 0x10, 0x32 }));
                else if (AValue == (decimal)3)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x45, 0x10, 0x46 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x45, 0x10, 0x64 }));
            }

            /// <summary>
            /// Maps the reported byte to a level by range rather than by exact match, using the
            /// next level's wire value as the upper bound. For example, 0x3C (60) is at least 0x32
            /// and below 0x46, so it reads as index 2. Anything under 0x1E reads as 0, and any byte
            /// of 0x64 or more reads as 4.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            if (BArray[3] < (Byte)0x1E)
                                ParamValue = 0;
                            else if (BArray[3] < (Byte)0x32)
                                ParamValue = 1;
                            else if (BArray[3] < (Byte)0x46)
                                ParamValue = 2;
                            else if (BArray[3] < (Byte)0x64)
                                ParamValue = 3;
                            else
                                ParamValue = 4;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// On/off setting written with 28 40 and read with 29 40.
        /// </summary>
        public class tPowerOnTuning : SettingsManager_ToggleSwitchParam
        {
            public override string Title
            {
                get
                {
                    return "Power-On Tuning:";
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "Disabled",
                        "Enabled"};
                }
            }

            /// <summary>
            /// True sends 28 40 01 and false sends 28 40 00; neither value clashes with a frame
            /// byte, so no prefix is needed.
            /// </summary>
            public override string Command(bool AValue)
            {
                if (AValue)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x40, 0x01 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x40, 0x00 }));
            }

            /// <summary>
            /// Only 0x01 and 0x00 in byte 3 change ParamValue. Because the 0x06 0x29 header is
            /// shared, this parser cannot tell its own reply from another 0x29-answered setting's.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            if (BArray[3] == 0x01)
                                ParamValue = true;
                            else if (BArray[3] == 0x00)
                                ParamValue = false;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// On/off setting with the same reply layout as tPowerOnTuning, written with 28 3f and read
        /// with 29 3f.
        /// </summary>
        public class tBackgroundTuning : SettingsManager_ToggleSwitchParam
        {
            public override string Title
            {
                get
                {
                    return "Background Tuning:";
                }
            }

            public override string[] Values
            {
                get
                {
                    return new string[] {
                        "Disabled",
                        "Enabled"};
                }
            }

            /// <summary>
            /// True sends 28 3f 01 and false sends 28 3f 00.
            /// </summary>
            public override string Command(bool AValue)
            {
                if (AValue)
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x3f, 0x01 }));
                else
                    return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0x28, 0x3f, 0x00 }));
            }

            /// <summary>
            /// Maps byte 3 values 0x01 and 0x00 to true and false, and ignores any other byte.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x29)
                        {
                            if (BArray[3] == 0x01)
                                ParamValue = true;
                            else if (BArray[3] == 0x00)
                                ParamValue = false;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Read-only parameter filled from the reply to the single-byte request 0xc5. Callers
        /// compare its text with the two static MUX strings.
        /// </summary>
        public class tMUXType : SettingsManager_TextParam
        {
            public override string Title
            {
                get
                {
                    return "MUX Type:";
                }
            }

            public override string Command(string AValue)
            {
                return "";
            }

            /// <summary>
            /// Maps byte 3 of a 4-byte 0xc5 reply to a display string. 8 and 16 become the shared
            /// MUX-8 and MUX-16 constants, and any other number is stored as "Unknown", which the
            /// callers treat like MUX-8 because they only test for the 16 variant.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0xc5)
                        {
                            switch (BArray[3])
                            {
                                case 8:
                                    ParamValue = tMUX8Type;
                                    break;
                                case 16:
                                    ParamValue = tMUX16Type;
                                    break;
                                default:
                                    ParamValue = "Unknown";
                                    break;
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
        /// Holds a 16-bit mask in which bit i set means antenna i + 1 is active. The range 0 to
        /// 0xFFFF covers all 16 bits, and the default 0xffff enables every antenna.
        /// </summary>
        public class tActiveAntennas : SettingsManager_IntParam
        {
            public override string Title
            {
                get
                {
                    return "Active Antennas:";
                }
            }

            public override decimal MinimumValue
            {
                get
                {
                    return 0x0000;
                }
            }

            public override decimal MaximumValue
            {
                get
                {
                    return 0xFFFF;
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 0xffff;
                }
            }

            public override decimal IncrementValue
            {
                get
                {
                    return 1;
                }
            }

            /// <summary>
            /// Casts to Int32 first and then to UInt16 to get the raw word. The word goes out low
            /// byte first, then high byte, each after a 0x10 byte. Example: 0x0105 becomes data c1
            /// 10 05 10 01.
            /// </summary>
            public override string Command(decimal AValue)
            {
                UInt16 ParamWord = (UInt16)(Int32)AValue;
                return System.Convert.ToBase64String(CreateASR650Frame(new byte[] { 0xc1, 0x10, (byte)ParamWord, 0x10, (byte)(ParamWord >> 8) }));
            }

            /// <summary>
            /// Rebuilds the word from a 5-byte 0xc2 reply, with byte 3 as the low half and byte 4
            /// as the high half, the same order Command sends. For bytes 05 01 the mask is 0x0105 =
            /// 261, which means antennas 1, 3 and 9.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        if (BArray.Length == 5 && BArray[1] == 0x06 && BArray[2] == 0xc2)
                        {
                            UInt16 ParamWord = BArray[4];
                            ParamWord <<= 8;
                            ParamWord += BArray[3];
                            ParamValue = (decimal)ParamWord;
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Lists the active antennas as one-based numbers separated by commas, lowest first.
            /// The mask 0x0105 gives "1,3,9" and 0 gives an empty string. Only the low 16 bits are
            /// examined.
            /// </summary>
            public String ValueStr
            {
                get
                {
                    String ResultStr = "";
                    for (int i = 0; i < 16; i++)
                    {
                        if (((Int32)ParamValue & (1 << i)) != 0)
                        {
                            if (ResultStr.Length > 0)
                                ResultStr += ",";
                            ResultStr += (i + 1).ToString();
                        }
                    }
                    return ResultStr;
                }
            }
        }

        /// <summary>
        /// Groups one instance of each settings parameter. The reading loop fills these one at a
        /// time, while ParamsList lets the summary properties and ParseValue treat them together.
        /// </summary>
        public class tSettings
        {
            public tSerialNumber SerialNumber = new tSerialNumber();
            public tFirmwareVersion FirmwareVersion = new tFirmwareVersion();
            public tReaderID ReaderID = new tReaderID();
            public tOperationMode OperationMode = new tOperationMode();
            public tTagDetection TagDetection = new tTagDetection();
            public tScanTime ScanTime = new tScanTime();
            public tScanSpeed ScanSpeed = new tScanSpeed();
            public tRFPower RFPower = new tRFPower();
            public tPowerOnTuning PowerOnTuning = new tPowerOnTuning();
            public tBackgroundTuning BackgroundTuning = new tBackgroundTuning();
            public tMUXType MUXType = new tMUXType();
            public tActiveAntennas ActiveAntennas = new tActiveAntennas();
            private String errorMessage = string.Empty;

            /// <summary>
            /// Holds the same objects as the public fields, in the order of the reading sequence. A
            /// parameter added as a field but left out of this list is ignored by AllDetected,
            /// AnyDetected, AllValid and ParseValue.
            /// </summary>
            private List<SettingsManager_BaseParam> ParamsList;

            public tSettings()
            {
                ParamsList = new List<SettingsManager_BaseParam> { SerialNumber, FirmwareVersion, ReaderID, OperationMode, TagDetection, ScanTime, ScanSpeed, RFPower, PowerOnTuning, BackgroundTuning, MUXType, ActiveAntennas };
            }

            /// <summary>
            /// True only when every one of the twelve listed parameters reports ParamDetected, so a
            /// single missing reply makes it false.
            /// </summary>
            public bool AllDetected
            {
                get
                {
                    return ParamsList.All(x => x.ParamDetected);
                }
            }

            /// <summary>
            /// ErrorMessage uses this to tell a reader that answered nothing apart from one that
            /// answered only some requests.
            /// </summary>
            public bool AnyDetected
            {
                get
                {
                    return ParamsList.Any(x => x.ParamDetected);
                }
            }

            /// <summary>
            /// Combines ParamValid of all twelve parameters. ErrorMessage does not consult it, so
            /// callers check it on their own.
            /// </summary>
            public bool AllValid
            {
                get
                {
                    return ParamsList.All(x => x.ParamValid);
                }
            }

            /// <summary>
            /// Offers the same string to every parameter, and each parser keeps it only if its
            /// length and header match. A 0x06 0x29 reply would therefore be taken by all six
            /// parameters that share that header, which is why the reading loop calls single
            /// parameters instead.
            /// </summary>
            public void ParseValue(string AString)
            {
                foreach (SettingsManager_BaseParam AParam in ParamsList)
                    AParam.ParseValue(AString);
            }

            /// <summary>
            /// A message stored through the setter takes priority. Otherwise the text is derived
            /// from detection state: nothing detected, some detected, or everything detected. The
            /// third text is returned even when every parameter is detected and valid, so this
            /// getter never yields an empty string on its own.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    if (errorMessage.Length > 0)
                        return errorMessage;
                    if (!AnyDetected)
                        return "Attached ASR650 reader not responding.";
                    else if (!AllDetected)
                        return "Some ASR650 reader settings were not properly detected.";
                    else
                        return "Some ASR650 reader settings were reported not available.";
                }
                set
                {
                    errorMessage = value;
                }
            }
        }

        /// <summary>
        /// Holds one antenna's tuning diagnostics and its HDX signal level. Both replies are parsed
        /// by the same ParseValue, and the two Reported flags show which of them has arrived.
        /// </summary>
        public class tAntennaDiags
        {
            public Int32 AntennaIndex;
            public Decimal Amplitude;
            public Decimal Phase;
            public Decimal CP;
            /// <summary>
            /// Starts at -1, so until a diagnostics reply sets a byte value, StatusStr formats it
            /// in hex as "N/A (FFFFFFFF)".
            /// </summary>
            public Int32 Status = -1;
            public Decimal Impedance;
            public Boolean ParamReported;
            public Decimal SignalLevel;
            public Boolean SignalParamReported;

            /// <summary>
            /// Handles two reply shapes and ignores everything else. One is a 12-byte 0x8f
            /// diagnostics reply for the antenna given by AAntennaIndex. The other is a 4-byte 0x85
            /// signal reply, which carries no antenna number and is taken as belonging to whichever
            /// object parses it.
            /// </summary>
            public void ParseValue(int AAntennaIndex, string AString)
            {
                try
                {
                    if (AString.Length > 0)
                    {
                        Byte[] BArray = System.Convert.FromBase64String(AString);
                        // Byte 9 is compared with AAntennaIndex exactly as passed, and the callers
                        // in this class pass their zero-based loop index. A reply whose byte 9
                        // differs is ignored and leaves every field unchanged.
                        if (BArray.Length == 12 && BArray[1] == 0x06 && BArray[2] == 0x8f && BArray[9] == AAntennaIndex)
                        {
                            // Bytes 3 and 4 form the amplitude, most significant byte first; for
                            // example, 01 2C gives 300.
                            UInt16 ParamWord = BArray[3];
                            ParamWord <<= 8;
                            ParamWord += BArray[4];
                            Amplitude = (Decimal)ParamWord;
                            // Byte 5 is a signed phase in two's complement. With the top bit clear
                            // it is used as it is. Otherwise negating the byte gives the
                            // magnitude, so 0xFB becomes 0 - 0xFB = 0x05 and the phase is -5, and
                            // 0x80 gives -128.
                            Byte ParamByte = BArray[5];
                            if ((ParamByte & 0x80) == 0)
                                Phase = (Decimal)ParamByte;
                            else
                            {
                                ParamByte = (Byte)(0 - ParamByte);
                                Phase = -(Decimal)ParamByte;
                            }
                            // Byte 6 fills CP and byte 8 the status code; byte 7 is not read.
                            // Bytes 10 and 11 then form the impedance, most significant byte
                            // first, the same way as the amplitude.
                            CP = (Decimal)BArray[6];
                            Status = BArray[8];
                            ParamWord = BArray[10];
                            ParamWord <<= 8;
                            ParamWord += BArray[11];
                            Impedance = (Decimal)ParamWord;
                            // Set only after every field above has been written. It is the flag
                            // the diagnostic loops wait on before moving to the signal request.
                            ParamReported = true;
                        }
                        else if (BArray.Length == 4 && BArray[1] == 0x06 && BArray[2] == 0x85)
                        {
                            // Scales byte 3 by 3313/256 in integer arithmetic, dropping the
                            // remainder. A byte of 100 gives 331300 >> 8 = 1294, and 255 gives
                            // 3300, the largest possible result. UInt32 holds the product because
                            // 255 × 3313 = 844815 does not fit in 16 bits. The report shows the
                            // result with a " mV" suffix.
                            UInt32 ParamWord = BArray[3];
                            ParamWord *= 3313;
                            ParamWord >>= 8;
                            SignalLevel = (Decimal)ParamWord;
                            SignalParamReported = true;
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Translates the status byte to text. Codes 1, 2 and 232 all read "Out Of Tune", and
            /// any unlisted code is shown in hex, so 0x41 becomes "N/A (41)".
            /// </summary>
            public String StatusStr
            {
                get
                {
                    switch (Status)
                    {
                        case 0:
                            return "Tuned";
                        case 1:
                            return "Out Of Tune";
                        case 2:
                            return "Out Of Tune";
                        case 210:
                            return "Disabled";
                        case 224:
                            return "No Antenna";
                        case 225:
                            return "Amplitude High";
                        case 226:
                            return "Amplitude Low";
                        case 227:
                            return "Phase High";
                        case 228:
                            return "Phase Low";
                        case 229:
                            return "Caps High";
                        case 230:
                            return "Caps Low";
                        case 231:
                            return "Voltage Low";
                        case 232:
                            return "Out Of Tune";
                        default:
                            return "N/A (" + Status.ToString("X2") + ")";
                    }
                }
            }
        }

        /// <summary>
        /// Collects what the diagnostic routines read. The MUX type and the active-antenna mask
        /// decide which of the sixteen AntennaDiags slots are queried, and each slot's index equals
        /// the antenna's bit number, which is the antenna number minus one.
        /// </summary>
        public class tReaderDiags
        {
            public tMUXType MUXType = new tMUXType();
            public tSerialNumber SerialNumber = new tSerialNumber();
            public tActiveAntennas ActiveAntennas = new tActiveAntennas();
            public tAntennaDiags[] AntennaDiags = new tAntennaDiags[16];

            /// <summary>
            /// Creates every slot up front, so the loops can index any bit from 0 to 15 without
            /// null checks, and unqueried slots still show Status -1.
            /// </summary>
            public tReaderDiags()
            {
                for (int i = 0; i < 16; i++)
                    AntennaDiags[i] = new tAntennaDiags();
            }
        }

        /// <summary>
        /// One captured signal trace handed to OnSignalUpdate. It holds the zoom and offset that
        /// were requested, the reader's serial number, and the 512 sample bytes of the reply.
        /// </summary>
        public class tReaderSignal
        {
            public String SerialNumber { get; set; }
            public Byte Zoom { get; set; }
            public UInt16 Offset { get; set; }
            public Byte[] Values { get; set; }
        }

        /// <summary>
        /// Returned by the GetSignalParams callback to shape the next capture request. AntennaID is
        /// zero-based and is sent plus one, and the offset is split into two bytes, high byte
        /// first.
        /// </summary>
        public class tReaderSignalParams
        {
            public Byte AntennaID { get; set; }
            public Byte Zoom { get; set; }
            public UInt16 Offset { get; set; }
        }

        /// <summary>
        /// Builds one request frame: start byte 0x02, the fixed bytes 0xff 0xf0, the caller's data,
        /// a checksum and end byte 0x03. The data is copied as given, so any data byte equal to
        /// 0x02, 0x03 or 0x10 needs its 0x10 prefix from the caller, as the parameter classes add
        /// it; only the checksum is prefixed here. Null or empty data still yields a header,
        /// checksum and end byte.
        /// </summary>
        public static Byte[] CreateASR650Frame(Byte[] AData)
        {
            List<Byte> TempList = new List<Byte>();
            TempList.Add(0x02);
            TempList.Add(0xff);
            TempList.Add(0xf0);
            if (AData != null && AData.Length > 0)
                for (int i = 0; i < AData.Length; i++)
                    TempList.Add(AData[i]);
            // The checksum starts at 0 and is folded through tCRC8.DoCRC8_CCITT over every byte so
            // far. That covers the 0x02 start byte, the header and the data as given, including
            // any prefix bytes the caller put in.
            Byte ChkSum = 0x00;
            for (int i = 0; i < TempList.Count; i++)
                ChkSum = tCRC8.DoCRC8_CCITT(ChkSum, TempList[i]);
            // A checksum equal to the start, end or prefix value gets a 0x10 in front of it. That
            // prefix is not part of the checksum. For data 08 with a checksum of 0x03, the frame
            // is 02 ff f0 08 10 03 03.
            if (ChkSum == 0x02 || ChkSum == 0x03 || ChkSum == 0x10)
                TempList.Add(0x10);
            TempList.Add(ChkSum);
            TempList.Add(0x03);
            return TempList.ToArray();
        }

        /// <summary>
        /// Starts a background read of all twelve settings in ParamsList order and returns the
        /// delegate that has to receive every incoming Base64 string. Because the delegate only
        /// enqueues, it can be called from any thread. OnComplete receives the same tSettings
        /// object, fully or partly filled. Its ErrorMessage is set when retries run out, an
        /// exception occurs or the read is cancelled. OnActiveChanged brackets the run with true
        /// and then false.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(
            CancellationToken ct,
            Action<Byte> OnSendByte,
            Action<Byte[]> OnSendArray,
            Action<Boolean> OnActiveChanged,
            Action<tSettings> OnComplete)
        {
            tSettings ASettings = new tSettings();
            // The ConcurrentQueue is the only state the receive delegate and the polling task
            // share, which lets strings arrive on one thread while the task dequeues on another.
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler AReceivedDelegate = AString =>
            {
                RecQueue.Enqueue(AString);
            };
            // The task starts before the delegate is returned, so it may already be draining while
            // the caller wires the delegate up. The drain step waits for a quiet line before the
            // first request is sent.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // One retry budget covers the whole sequence. Any step that fails restarts
                    // from the drain and the serial number, and the third failure anywhere ends
                    // the read. Example: a missed firmware reply (3 to 2) and a later missed RF
                    // power reply (2 to 1) both restart, and a third miss sets the error and
                    // stops.
                    int Retry = 3;
                    OnActiveChanged?.Invoke(true);
                    while (true)
                    {
                        // Discard current buffer
                        int StableCount = 0;
                        // Waits until the queue stays empty for 10 consecutive 10 ms ticks, about
                        // 100 ms. Any string that arrives resets the count to 0, so leftover
                        // replies to earlier requests are thrown away instead of reaching a
                        // parser.
                        while (StableCount < 10)
                        {
                            StableCount++;
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            while (RecQueue.TryDequeue(out String AString))
                                StableCount = 0;
                        }
                        // Serial Number
                        DateTime StartTime = DateTime.Now;
                        // Each step follows the same pattern. It sends one request, then every 10
                        // ms takes at most one string from the queue and offers it only to the
                        // parameter being read, leaving when that parameter is detected or the
                        // time limit passes. Strings that do not match are consumed and lost.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x08 }));
                        // The serial number gets 3 s, and this loop tests cancellation only inside
                        // its body. Most later steps allow 5 s.
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            // Only one string is taken per tick, so a burst of queued strings
                            // ahead of the reply uses up 10 ms each out of the step's time limit.
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.SerialNumber.ParseValue(AString);
                            if (ASettings.SerialNumber.ParamDetected)
                                break;
                        }
                        // Success is judged by ParamValid after the loop, not by the detection
                        // flag that ended it.
                        if (!ASettings.SerialNumber.ParamValid)
                        {
                            // Continue restarts the outer loop at the drain step. ASettings is
                            // reused and nothing here clears its parameters.
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 serial number.";
                            // Break leaves the outer loop with ErrorMessage set, and the finally
                            // block still hands over the partly filled settings.
                            break;
                        }
                        // Firmware Version
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x09 }));
                        // The 5 s steps test cancellation both in the loop condition and inside.
                        // The inside test is the one that returns, ending the task through
                        // finally.
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.FirmwareVersion.ParseValue(AString);
                            if (ASettings.FirmwareVersion.ParamDetected)
                                break;
                        }
                        if (!ASettings.FirmwareVersion.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 firmware version.";
                            break;
                        }
                        // Reader ID
                        StartTime = DateTime.Now;
                        // Reader ID is queried with 29 36, the read form of the 28 36 write in
                        // tReaderID.Command, and its reply carries the 0x29 header.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x36 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ReaderID.ParseValue(AString);
                            if (ASettings.ReaderID.ParamDetected)
                                break;
                        }
                        if (!ASettings.ReaderID.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 reader ID.";
                            break;
                        }
                        // Operation Mode
                        StartTime = DateTime.Now;
                        // The operation mode is read with the single byte 0x97, the same value
                        // tOperationMode.ParseValue requires in byte 2 of the reply.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x97 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.OperationMode.ParseValue(AString);
                            if (ASettings.OperationMode.ParamDetected)
                                break;
                        }
                        if (!ASettings.OperationMode.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 operation mode.";
                            break;
                        }
                        // Tag Detection
                        StartTime = DateTime.Now;
                        // Each 29 xx query pairs with the 28 xx write of the same setting. All
                        // their replies share the 0x06 0x29 header, so only sending one query at a
                        // time, and parsing only with that setting, keeps them apart.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x33 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.TagDetection.ParseValue(AString);
                            if (ASettings.TagDetection.ParamDetected)
                                break;
                        }
                        if (!ASettings.TagDetection.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 tag detection mode.";
                            break;
                        }
                        // Scan Time
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x39 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ScanTime.ParseValue(AString);
                            if (ASettings.ScanTime.ParamDetected)
                                break;
                        }
                        if (!ASettings.ScanTime.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 scan time.";
                            break;
                        }
                        // Scan Speed
                        StartTime = DateTime.Now;
                        // Scan speed is read with 0xc4 alone, and its reply is matched on 0xc4,
                        // while tScanSpeed.Command writes with 0xc3.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc4 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ScanSpeed.ParseValue(AString);
                            if (ASettings.ScanSpeed.ParamDetected)
                                break;
                        }
                        if (!ASettings.ScanSpeed.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 scan speed.";
                            break;
                        }
                        // RF Power
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x45 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.RFPower.ParseValue(AString);
                            if (ASettings.RFPower.ParamDetected)
                                break;
                        }
                        if (!ASettings.RFPower.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 RF power.";
                            break;
                        }
                        // Power On Tuning
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x40 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.PowerOnTuning.ParseValue(AString);
                            if (ASettings.PowerOnTuning.ParamDetected)
                                break;
                        }
                        if (!ASettings.PowerOnTuning.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 power on tuning.";
                            break;
                        }
                        // Background Tuning
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x3f }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.BackgroundTuning.ParseValue(AString);
                            if (ASettings.BackgroundTuning.ParamDetected)
                                break;
                        }
                        if (!ASettings.BackgroundTuning.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 background tuning.";
                            break;
                        }
                        // MUX Type
                        StartTime = DateTime.Now;
                        // The MUX type and active antenna steps return to 3 s limits and, like the
                        // serial number, test cancellation only inside the loop.
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc5 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.MUXType.ParseValue(AString);
                            if (ASettings.MUXType.ParamDetected)
                                break;
                        }
                        if (!ASettings.MUXType.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 installed MUX type.";
                            break;
                        }
                        // Active Antennas
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc2 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ActiveAntennas.ParseValue(AString);
                            if (ASettings.ActiveAntennas.ParamDetected)
                                break;
                        }
                        // The last step has no break of its own: whether it succeeds or uses up
                        // the retries, the unconditional break below ends the loop.
                        if (!ASettings.ActiveAntennas.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            ASettings.ErrorMessage = "Unable to detect ASR650 active antennas.";
                        }
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // An exception not caught by a parser, for example from a send callback,
                    // becomes ErrorMessage, so OnComplete still runs with what was read.
                    ASettings.ErrorMessage = "Exception while reading ASR650 reader settings:\r\n" + ex.Message;
                }
                finally
                {
                    // Checked last, so the cancellation text replaces any earlier message,
                    // including an exception text.
                    if (ct.IsCancellationRequested)
                        ASettings.ErrorMessage = "Operation canceled.";
                    // OnActiveChanged(false) is raised before OnComplete, so the caller's active
                    // state is already cleared when the results arrive.
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(ASettings);
                }
            }
            );
            return AReceivedDelegate;
        }

        /// <summary>
        /// Runs a single diagnostic pass over the antennas and hands the filled tReaderDiags to
        /// OnComplete. Unlike the other readers it has no retries and no error text, so a missing
        /// reply just leaves the matching Detected or Reported flag false for the caller to
        /// inspect.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingDiags1Async(
            CancellationToken ct,
            Action<Byte> OnSendByte,
            Action<Byte[]> OnSendArray,
            Action<tReaderDiags> OnComplete)
        {
            tReaderDiags AReaderDiags = new tReaderDiags();
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler AReceivedDelegate = AString =>
            {
                RecQueue.Enqueue(AString);
            };
            Task.Factory.StartNew(() =>
            {
                try
                {
                    while (true)
                    {
                        // Discard current buffer
                        if (!ct.IsCancellationRequested)
                        {
                            // Clearing starts by sending a single 0x0d byte. It then discards
                            // queued strings in 100 ms rounds until a round ends with the queue
                            // empty. Cancellation during this goes straight to the finally block.
                            OnSendByte?.Invoke(0x0d);
                            while (!ct.IsCancellationRequested)
                            {
                                while (RecQueue.TryDequeue(out String AString))
                                {
                                }
                                Thread.Sleep(100);
                                if (RecQueue.IsEmpty)
                                    break;
                            }
                        }
                        if (ct.IsCancellationRequested)
                            return;
                        // MUXType
                        DateTime StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc5 }));
                        // This loop drains every queued string before it tests ParamDetected, and
                        // sleeps 50 ms only when the queue is empty. It runs for up to 5 s or
                        // until cancelled.
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out String AString))
                                AReaderDiags.MUXType.ParseValue(AString);
                            else
                            {
                                if (AReaderDiags.MUXType.ParamDetected)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                        if (ct.IsCancellationRequested)
                            return;
                        // Active Antennas
                        if (AReaderDiags.MUXType.ParamDetected)
                        {
                            // The antenna mask is requested only after a MUX reply was detected.
                            // Without one, ActiveAntennas stays undetected and the antenna loop
                            // below is skipped.
                            StartTime = DateTime.Now;
                            OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc2 }));
                            while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                            {
                                if (RecQueue.TryDequeue(out String AString))
                                    AReaderDiags.ActiveAntennas.ParseValue(AString);
                                else
                                {
                                    if (AReaderDiags.ActiveAntennas.ParamDetected)
                                        break;
                                    Thread.Sleep(50);
                                }
                            }
                        }
                        if (ct.IsCancellationRequested)
                            return;
                        // Antenna Diagnostics
                        if (AReaderDiags.MUXType.ParamDetected && AReaderDiags.ActiveAntennas.ParamDetected)
                        {
                            // Probes 8 antennas, or 16 when the MUX reports MUX-16. The mask is
                            // not cut to 8 bits here, because the loop bound already stops at bit
                            // 7. Example: with MUX-8, mask 0x0301 probes only antenna 1, since
                            // bits 8 and 9 lie beyond the bound.
                            int i = 8;
                            if (AReaderDiags.MUXType.ParamValue == tMUX16Type)
                                i = 16;
                            for (int j = 0; j < i; j++)
                            {
                                UInt16 Mask = (UInt16)(Int32)AReaderDiags.ActiveAntennas.ParamValue;
                                UInt16 BitIndex = (UInt16)(1 << j);
                                if (!ct.IsCancellationRequested && (Mask & BitIndex) != 0)
                                {
                                    StartTime = DateTime.Now;
                                    // Antenna numbers 2, 3 and 16 equal the frame's start, end and
                                    // prefix values, so they are sent behind 0x10. Antenna 16 (j =
                                    // 15) goes out as 8f 10 10, and antenna 5 as 8f 05.
                                    if (j + 1 == 2 || j + 1 == 3 || j + 1 == 16)
                                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, 0x10, (Byte)(j + 1) }));
                                    else
                                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, (Byte)(j + 1) }));
                                    // Waits for the 0x8f reply. ParseValue is given the zero-based
                                    // j, which is the value byte 9 of the reply is compared with.
                                    while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                                    {
                                        if (RecQueue.TryDequeue(out String AString))
                                            AReaderDiags.AntennaDiags[j].ParseValue(j, AString);
                                        else
                                        {
                                            if (AReaderDiags.AntennaDiags[j].ParamReported)
                                                break;
                                            Thread.Sleep(50);
                                        }
                                    }
                                    // The 0x85 signal request follows at once with the same
                                    // antenna numbering and prefix rule, and its wait ends on
                                    // SignalParamReported.
                                    StartTime = DateTime.Now;
                                    if (j + 1 == 2 || j + 1 == 3 || j + 1 == 16)
                                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, 0x10, (Byte)(j + 1) }));
                                    else
                                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, (Byte)(j + 1) }));
                                    while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                                    {
                                        if (RecQueue.TryDequeue(out String AString))
                                            AReaderDiags.AntennaDiags[j].ParseValue(j, AString);
                                        else
                                        {
                                            if (AReaderDiags.AntennaDiags[j].SignalParamReported)
                                                break;
                                            Thread.Sleep(50);
                                        }
                                    }
                                }
                            }
                        }
                        // The loop never repeats; this break ends it after one pass.
                        break;
                    }
                }
                catch
                {
                }
                finally
                {
                    // Exceptions are swallowed above, so OnComplete receives whatever was
                    // gathered, even after a failure or cancellation.
                    OnComplete?.Invoke(AReaderDiags);
                }
            }
            );
            return AReceivedDelegate;
        }

        /// <summary>
        /// Reads the serial number, MUX type and antenna mask once, then polls diagnostics and
        /// signal level for each active antenna in an endless sweep. After every sweep it hands the
        /// same tReaderDiags object to OnDiagsUpdate. The run ends only on cancellation, a setup
        /// failure or an exception. OnComplete then receives the reason, or an empty string after
        /// cancellation.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingDiags2Async(
            CancellationToken ct,
            Action<Byte> OnSendByte,
            Action<Byte[]> OnSendArray,
            Action<tReaderDiags> OnDiagsUpdate,
            Action<String> OnComplete)
        {
            // Captured by the task and passed to OnComplete in finally. Each failure return sets
            // it first; the cancellation returns leave it empty.
            String AResultMessage = "";
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler AReceivedDelegate = AString =>
            {
                RecQueue.Enqueue(AString);
            };
            Task.Factory.StartNew(() =>
            {
                try
                {
                    int Retry = 3;
                    DateTime StartTime;
                    // Created once, outside the retry loop, so a retry reuses the objects that
                    // earlier attempts filled.
                    tReaderDiags AReaderDiags = new tReaderDiags();
                    while (true)
                    {
                        // Discard current buffer
                        int StableCount = 0;
                        while (StableCount < 10)
                        {
                            StableCount++;
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            while (RecQueue.TryDequeue(out String AString))
                                StableCount = 0;
                        }
                        // Serial Number
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x08 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                AReaderDiags.SerialNumber.ParseValue(AString);
                            if (AReaderDiags.SerialNumber.ParamDetected)
                                break;
                        }
                        if (!AReaderDiags.SerialNumber.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 serial number.";
                            // Return jumps to the finally block, which reports the message through
                            // OnComplete.
                            return;
                        }
                        // MUXType
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc5 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                AReaderDiags.MUXType.ParseValue(AString);
                            if (AReaderDiags.MUXType.ParamDetected)
                                break;
                        }
                        if (!AReaderDiags.MUXType.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 installed MUX type.";
                            return;
                        }
                        // Active Antennas
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc2 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                AReaderDiags.ActiveAntennas.ParseValue(AString);
                            if (AReaderDiags.ActiveAntennas.ParamDetected)
                                break;
                        }
                        if (!AReaderDiags.ActiveAntennas.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 active antennas.";
                            return;
                        }
                        // Setup ends here only after all three reads succeed. The mask handling
                        // below relies on both MUXType and ActiveAntennas holding reader values.
                        break;
                    }
                    // Process values
                    if (AReaderDiags.MUXType.ParamValue != tMUX16Type)
                        AReaderDiags.ActiveAntennas.ParamValue = (UInt16)AReaderDiags.ActiveAntennas.ParamValue & 0xff;
                    // Just before this zero test, the mask of a reader that is not MUX-16 is cut
                    // to its low 8 bits. So 0xFF00 from a MUX-8 reader becomes 0 and ends the run
                    // here, while 0xFFFF becomes 0x00FF, meaning antennas 1 to 8.
                    if (AReaderDiags.ActiveAntennas.ParamValue == 0)
                    {
                        AResultMessage = "There is no active antennas configured in the attached ASR650 reader.";
                        return;
                    }
                    // Run through tuned antennas
                    while (!ct.IsCancellationRequested)
                    {
                        // Each sweep walks all 16 bits and handles only the set ones, and slot i
                        // of AntennaDiags belongs to antenna i + 1. After the sweep, the same
                        // object goes to OnDiagsUpdate, so a consumer that keeps it sees the next
                        // sweep overwrite its fields.
                        for (int i = 0; i < 16; i++)
                        {
                            if (((UInt16)(Int32)AReaderDiags.ActiveAntennas.ParamValue & (1 << i)) != 0)
                            {
                                // Process one antenna
                                AReaderDiags.AntennaDiags[i].AntennaIndex = i;
                                // Only the Reported flags are cleared. The numeric fields keep the
                                // previous sweep's values, so an antenna that stops answering
                                // still shows its old readings while ParamReported stays false.
                                AReaderDiags.AntennaDiags[i].ParamReported = false;
                                // Antenna Diagnostics
                                StartTime = DateTime.Now;
                                if (i + 1 == 2 || i + 1 == 3 || i + 1 == 16)
                                    OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, 0x10, (Byte)(i + 1) }));
                                else
                                    OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, (Byte)(i + 1) }));
                                // Each request waits at most 3 s and takes one string per 10 ms
                                // tick. Strings that are not this antenna's reply are consumed and
                                // lost.
                                while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(3000) > DateTime.Now)
                                {
                                    Thread.Sleep(10);
                                    if (ct.IsCancellationRequested)
                                        return;
                                    if (RecQueue.TryDequeue(out String AString))
                                        AReaderDiags.AntennaDiags[i].ParseValue(i, AString);
                                    if (AReaderDiags.AntennaDiags[i].ParamReported)
                                        break;
                                }
                                // Signal Level
                                AReaderDiags.AntennaDiags[i].SignalParamReported = false;
                                StartTime = DateTime.Now;
                                if (i + 1 == 2 || i + 1 == 3 || i + 1 == 16)
                                    OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, 0x10, (Byte)(i + 1) }));
                                else
                                    OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, (Byte)(i + 1) }));
                                while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(3000) > DateTime.Now)
                                {
                                    Thread.Sleep(10);
                                    if (ct.IsCancellationRequested)
                                        return;
                                    if (RecQueue.TryDequeue(out String AString))
                                        AReaderDiags.AntennaDiags[i].ParseValue(i, AString);
                                    if (AReaderDiags.AntennaDiags[i].SignalParamReported)
                                        break;
                                }
                                // A 200 ms pause between antennas, so a sweep over 16 antennas
                                // takes at least 3.2 s plus the reply times.
                                Thread.Sleep(200);
                            }
                        }
                        // Notify about process update
                        if (!ct.IsCancellationRequested)
                            OnDiagsUpdate?.Invoke(AReaderDiags);
                    }
                }
                catch (Exception ex)
                {
                    // An exception replaces the result message with its own text and ends the
                    // sweep loop.
                    AResultMessage = ex.Message;
                }
                finally
                {
                    OnComplete?.Invoke(AResultMessage);
                }
            }
            );
            return AReceivedDelegate;
        }

        /// <summary>
        /// Reads the serial number, MUX type and antenna mask, then repeatedly asks GetSignalParams
        /// what to capture. It sends one 0xa0 capture request each round and passes each 515-byte
        /// reply to OnSignalUpdate as a tReaderSignal. The loop runs until cancellation. OnComplete
        /// receives a setup error, an exception text or an empty string.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSignalAsync(
            CancellationToken ct,
            Action<Byte> OnSendByte,
            Action<Byte[]> OnSendArray,
            Func<UInt16, tReaderSignalParams> GetSignalParams,
            Action<tReaderSignal> OnSignalUpdate,
            Action<String> OnComplete)
        {
            String AResultMessage = "";
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler AReceivedDelegate = AString =>
            {
                RecQueue.Enqueue(AString);
            };
            Task.Factory.StartNew(() =>
            {
                try
                {
                    int Retry = 3;
                    DateTime StartTime;
                    // Declared outside the retry loop and assigned in each attempt, so after the
                    // break all three hold the objects from the attempt that succeeded.
                    tSerialNumber ASerialNumber;
                    tMUXType AMUXType;
                    tActiveAntennas AActiveAntennas;
                    while (true)
                    {
                        // Discard current buffer
                        int StableCount = 0;
                        while (StableCount < 10)
                        {
                            StableCount++;
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            while (RecQueue.TryDequeue(out String AString))
                                StableCount = 0;
                        }
                        // Serial Number
                        StartTime = DateTime.Now;
                        // Unlike the settings reader, each attempt starts with fresh parameter
                        // objects, so nothing read in a failed attempt carries into the retry.
                        ASerialNumber = new tSerialNumber();
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x08 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASerialNumber.ParseValue(AString);
                            if (ASerialNumber.ParamDetected)
                                break;
                        }
                        if (!ASerialNumber.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 serial number.";
                            return;
                        }
                        // MUXType
                        StartTime = DateTime.Now;
                        AMUXType = new tMUXType();
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc5 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                AMUXType.ParseValue(AString);
                            if (AMUXType.ParamDetected)
                                break;
                        }
                        if (!AMUXType.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 installed MUX type.";
                            return;
                        }
                        // Active Antennas
                        StartTime = DateTime.Now;
                        AActiveAntennas = new tActiveAntennas();
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc2 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                AActiveAntennas.ParseValue(AString);
                            if (AActiveAntennas.ParamDetected)
                                break;
                        }
                        if (!AActiveAntennas.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            AResultMessage = "Unable to detect ASR650 active antennas.";
                            return;
                        }
                        break;
                    }
                    // Process values
                    if (AMUXType.ParamValue != tMUX16Type)
                        AActiveAntennas.ParamValue = (UInt16)AActiveAntennas.ParamValue & 0xff;
                    // The same 8-bit cut as in StartReadingDiags2Async is applied just above. A
                    // MUX-8 reader with only high mask bits set therefore ends here with the
                    // no-antenna message.
                    if (AActiveAntennas.ParamValue == 0)
                    {
                        AResultMessage = "There is no active antennas configured in the attached ASR650 reader.";
                        return;
                    }
                    // Run through tuned antennas
                    while (!ct.IsCancellationRequested)
                    {
                        // Request signal for antenna
                        tReaderSignalParams ReaderSignalParams = GetSignalParams((UInt16)AActiveAntennas.ParamValue);
                        // GetSignalParams is called from this task with the masked antenna mask. A
                        // null answer sends nothing and just waits 200 ms before asking again.
                        if (ReaderSignalParams != null)
                        {
                            // Builds the data 0xa0, offset high byte, offset low byte, zoom and
                            // antenna number (AntennaID + 1), putting 0x10 before any of the last
                            // four bytes that equals 0x02, 0x03 or 0x10. Example: offset 10000 =
                            // 0x2710, zoom 3 and AntennaID 0 give a0 27 10 10 10 03 01.
                            List<byte> TempList = new List<byte>();
                            TempList.Add(0xa0);
                            Byte TempValue = (Byte)(ReaderSignalParams.Offset >> 8);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = ((Byte)ReaderSignalParams.Offset);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = ReaderSignalParams.Zoom;
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = (Byte)(ReaderSignalParams.AntennaID + 1);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            OnSendArray?.Invoke(CreateASR650Frame(TempList.ToArray()));
                            // Wait for reply
                            StartTime = DateTime.Now;
                            // Waits up to 2 s, and the cancellation token is not checked until the
                            // wait ends. Strings of 100 characters or fewer are taken off the
                            // queue and dropped: a 515-byte reply is 688 Base64 characters, while
                            // a 4-byte reply is only 8.
                            while (StartTime.AddMilliseconds(2000) > DateTime.Now)
                            {
                                Thread.Sleep(10);
                                if (RecQueue.TryDequeue(out String AString) && AString.Length > 100)
                                {
                                    Byte[] DataArray = System.Convert.FromBase64String(AString);
                                    // 515 bytes are a three-byte header plus 512 samples. Values
                                    // gets the 512 bytes from index 3, and Zoom and Offset are
                                    // copied from the request, not from the reply.
                                    if (DataArray.Length == 515)
                                    {
                                        tReaderSignal ReaderSignal = new tReaderSignal();
                                        ReaderSignal.SerialNumber = ASerialNumber.ParamValue;
                                        ReaderSignal.Zoom = ReaderSignalParams.Zoom;
                                        ReaderSignal.Offset = ReaderSignalParams.Offset;
                                        ReaderSignal.Values = tUtils.SubArray(DataArray, 3, 512);
                                        OnSignalUpdate?.Invoke(ReaderSignal);
                                        break;
                                    }
                                }
                            }
                        }
                        // A fixed 200 ms pause between capture rounds, whether or not a reply
                        // came.
                        Thread.Sleep(200);
                    }
                }
                catch (Exception ex)
                {
                    AResultMessage = ex.Message;
                }
                finally
                {
                    OnComplete?.Invoke(AResultMessage);
                }
            }
            );
            return AReceivedDelegate;
        }

        /// <summary>
        /// Reads the full settings set, then the diagnostics, signal level and a noise figure for
        /// each active antenna, filling placeholders in the ReportASR650 HTML resource. OnComplete
        /// receives a tReaderStatusReport whose IsSuccess is set only after every row is filled. A
        /// failure leaves IsSuccess false with ErrorMessage set, while cancellation leaves the flag
        /// false and the message empty.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingStatusReportAsync(
            CancellationToken ct,
            Action<Byte> OnSendByte,
            Action<Byte[]> OnSendArray,
            Action<tReaderStatusReport> OnComplete)
        {
            // The tSettings object serves only as a set of parsers here. Its own ErrorMessage is
            // never set; every error goes to the report's ErrorMessage.
            tSettings ASettings = new tSettings();
            tReaderStatusReport StatusReport = new tReaderStatusReport();
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler AReceivedDelegate = AString =>
            {
                RecQueue.Enqueue(AString);
            };
            Task.Factory.StartNew(() =>
            {
                try
                {
                    int Retry = 3;
                    while (true)
                    {
                        // The template is reloaded at the top of every attempt, so placeholders
                        // already replaced in a failed attempt return. In the timestamp format,
                        // the / is replaced by the culture's date separator, so it is not always a
                        // slash.
                        StatusReport.HTMLPage = Properties.Resources.ReportASR650.Replace("DISP_DATETIME", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss"));
                        // Discard current buffer
                        int StableCount = 0;
                        while (StableCount < 10)
                        {
                            StableCount++;
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            while (RecQueue.TryDequeue(out String AString))
                                StableCount = 0;
                        }
                        // Serial Number
                        DateTime StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x08 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.SerialNumber.ParseValue(AString);
                            if (ASettings.SerialNumber.ParamDetected)
                                break;
                        }
                        if (!ASettings.SerialNumber.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 serial number.";
                            return;
                        }
                        // The serial number is also kept as plain text on the report, apart from
                        // the HTML.
                        StatusReport.SerialNumber = ASettings.SerialNumber.ParamValue;
                        // string.Replace swaps every occurrence of the placeholder, so a
                        // placeholder used more than once in the template is filled everywhere.
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_SERIAL", ASettings.SerialNumber.ParamValue);
                        // Firmware Version
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x09 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.FirmwareVersion.ParseValue(AString);
                            if (ASettings.FirmwareVersion.ParamDetected)
                                break;
                        }
                        if (!ASettings.FirmwareVersion.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 firmware version.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_FIRMWARE", ASettings.FirmwareVersion.ParamValue);
                        // Reader ID
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x36 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ReaderID.ParseValue(AString);
                            if (ASettings.ReaderID.ParamDetected)
                                break;
                        }
                        if (!ASettings.ReaderID.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 reader ID.";
                            return;
                        }
                        // The reader ID is inserted as three digits from tReaderID.ParamValueStr,
                        // for example "007".
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_READERID", ASettings.ReaderID.ParamValueStr());
                        // Operation Mode
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x97 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.OperationMode.ParseValue(AString);
                            if (ASettings.OperationMode.ParamDetected)
                                break;
                        }
                        if (!ASettings.OperationMode.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 operation mode.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_OPERATIONMODE", ASettings.OperationMode.ParamValueStr);
                        // Tag Detection
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x33 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.TagDetection.ParseValue(AString);
                            if (ASettings.TagDetection.ParamDetected)
                                break;
                        }
                        if (!ASettings.TagDetection.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 tag detection mode.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_TAGDETECTION", ASettings.TagDetection.ParamValueStr);
                        // Scan Time
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x39 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ScanTime.ParseValue(AString);
                            if (ASettings.ScanTime.ParamDetected)
                                break;
                        }
                        if (!ASettings.ScanTime.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 scan time.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_SCANTIME", ASettings.ScanTime.ParamValueStr);
                        // Scan Speed
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc4 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ScanSpeed.ParseValue(AString);
                            if (ASettings.ScanSpeed.ParamDetected)
                                break;
                        }
                        if (!ASettings.ScanSpeed.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 scan speed.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_SCANSPEED", ASettings.ScanSpeed.ParamValueStr);
                        // RF Power
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x45 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.RFPower.ParseValue(AString);
                            if (ASettings.RFPower.ParamDetected)
                                break;
                        }
                        if (!ASettings.RFPower.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 RF power.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_RFPOWER", ASettings.RFPower.ParamValueStr);
                        // Power On Tuning
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x40 }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.PowerOnTuning.ParseValue(AString);
                            if (ASettings.PowerOnTuning.ParamDetected)
                                break;
                        }
                        if (!ASettings.PowerOnTuning.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 power on tuning.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_POWERONTUNING", ASettings.PowerOnTuning.ParamValueStr);
                        // Background Tuning
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x29, 0x3f }));
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.BackgroundTuning.ParseValue(AString);
                            if (ASettings.BackgroundTuning.ParamDetected)
                                break;
                        }
                        if (!ASettings.BackgroundTuning.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 background tuning.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_BACKGROUNDTUNING", ASettings.BackgroundTuning.ParamValueStr);
                        // MUX Type
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc5 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.MUXType.ParseValue(AString);
                            if (ASettings.MUXType.ParamDetected)
                                break;
                        }
                        if (!ASettings.MUXType.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 installed MUX type.";
                            return;
                        }
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_MUXTYPE", ASettings.MUXType.ParamValue);
                        // Active Antennas
                        StartTime = DateTime.Now;
                        OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0xc2 }));
                        while (StartTime.AddMilliseconds(3000) > DateTime.Now)
                        {
                            Thread.Sleep(10);
                            if (ct.IsCancellationRequested)
                                return;
                            if (RecQueue.TryDequeue(out String AString))
                                ASettings.ActiveAntennas.ParseValue(AString);
                            if (ASettings.ActiveAntennas.ParamDetected)
                                break;
                        }
                        if (!ASettings.ActiveAntennas.ParamValid)
                        {
                            if (--Retry > 0)
                                continue;
                            StatusReport.ErrorMessage = "Unable to detect ASR650 active antennas.";
                            return;
                        }
                        // Antennas are listed by number, such as "1,3,9", from the full 16-bit
                        // mask. The 8-bit cut for readers that are not MUX-16 happens only after
                        // this text is written.
                        StatusReport.HTMLPage = StatusReport.HTMLPage.Replace("DISP_ACTIVEANTENNAS", ASettings.ActiveAntennas.ValueStr);
                        break;
                    }
                    // Process values
                    if (ASettings.MUXType.ParamValue != tMUX16Type)
                        ASettings.ActiveAntennas.ParamValue = (UInt16)ASettings.ActiveAntennas.ParamValue & 0xff;
                    // The mask has just been cut to 8 bits for readers that are not MUX-16. If
                    // nothing remains, the report stops with an error and IsSuccess stays false.
                    if (ASettings.ActiveAntennas.ParamValue == 0)
                    {
                        StatusReport.ErrorMessage = "There is no active antennas configured in the attached ASR650 reader.";
                        return;
                    }
                    // Antenna Diagnostics
                    Int32 Index = 1;
                    // Index counts filled report rows from 1 and advances only for active
                    // antennas, so the rows are packed. With mask 0x0005, row 1 shows antenna 1,
                    // row 2 shows antenna 3, and rows 3 to 16 are blanked afterwards. The 100 ms
                    // pause at the end of each pass also runs for inactive bits, adding 1.6 s in
                    // total.
                    for (int i = 0; i < 16; i++)
                    {
                        // A new object for each bit, so no value from the previous antenna can
                        // appear in this row.
                        tAntennaDiags AntennaDiags = new tAntennaDiags();
                        if (((UInt16)(Int32)ASettings.ActiveAntennas.ParamValue & (1 << i)) != 0)
                        {
                            DateTime StartTime = DateTime.Now;
                            if (i + 1 == 2 || i + 1 == 3 || i + 1 == 16)
                                OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, 0x10, (Byte)(i + 1) }));
                            else
                                OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x8f, (Byte)(i + 1) }));
                            // Unlike the setup steps, this loop reads queued strings back to back
                            // and sleeps 10 ms only when the queue is empty.
                            while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(3000) > DateTime.Now)
                            {
                                if (ct.IsCancellationRequested)
                                    return;
                                if (RecQueue.TryDequeue(out String AString))
                                    AntennaDiags.ParseValue(i, AString);
                                else
                                {
                                    if (AntennaDiags.ParamReported)
                                        break;
                                    Thread.Sleep(10);
                                }
                            }
                            // An antenna with no diagnostics reply within 3 s aborts the whole
                            // report instead of leaving a blank row.
                            if (!AntennaDiags.ParamReported)
                            {
                                StatusReport.ErrorMessage = "Unable to get antenna " + (i + 1).ToString() + " diagnostics.";
                                return;
                            }
                            Thread.Sleep(100);
                            // Signal Level
                            StartTime = DateTime.Now;
                            if (i + 1 == 2 || i + 1 == 3 || i + 1 == 16)
                                OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, 0x10, (Byte)(i + 1) }));
                            else
                                OnSendArray?.Invoke(CreateASR650Frame(new byte[] { 0x85, (Byte)(i + 1) }));
                            while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(3000) > DateTime.Now)
                            {
                                if (ct.IsCancellationRequested)
                                    return;
                                if (RecQueue.TryDequeue(out String AString))
                                    AntennaDiags.ParseValue(i, AString);
                                else
                                {
                                    if (AntennaDiags.SignalParamReported)
                                        break;
                                    Thread.Sleep(10);
                                }
                            }
                            // A missing signal reply likewise aborts the report, naming the
                            // antenna by its one-based number.
                            if (!AntennaDiags.SignalParamReported)
                            {
                                StatusReport.ErrorMessage = "Unable to get antenna " + (i + 1).ToString() + " HDX signal level.";
                                return;
                            }
                            Thread.Sleep(100);
                            // Get noise level
                            List<byte> TempList = new List<byte>();
                            // Fixed capture settings for the noise reading: Offset 10000 (0x2710)
                            // and Zoom 3, sent with the same byte prefixing as in
                            // StartReadingSignalAsync. For antenna 1 the data is a0 27 10 10 10 03
                            // 01.
                            Int32 Offset = 10000;
                            Byte Zoom = 3;
                            TempList.Add(0xa0);
                            Byte TempValue = (Byte)(Offset >> 8);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = ((Byte)Offset);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = Zoom;
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            TempValue = (Byte)(i + 1);
                            if (TempValue == 0x02 || TempValue == 0x03 || TempValue == 0x10)
                                TempList.Add(0x10);
                            TempList.Add(TempValue);
                            OnSendArray?.Invoke(CreateASR650Frame(TempList.ToArray()));
                            StartTime = DateTime.Now;
                            // The row values carry the closing '<' because the replacement below
                            // consumes the '<' of the DISP_F slot. "N/A<" stays when no 515-byte
                            // reply arrives within 2 s, and then no error is raised.
                            String NoiseValueStr = "N/A<";
                            while (StartTime.AddMilliseconds(2000) > DateTime.Now)
                            {
                                Thread.Sleep(10);
                                if (RecQueue.TryDequeue(out String AString) && AString.Length > 100)
                                {
                                    Byte[] DataArray = System.Convert.FromBase64String(AString);
                                    if (DataArray.Length == 515)
                                    {
                                        // Noise is the spread between the largest and smallest of
                                        // the 512 samples; samples ranging from 120 to 134 give
                                        // "14 mV<".
                                        Byte MaxValue = 0x00;
                                        Byte MinValue = 0xff;
                                        for (int j = 0; j < 512; j++)
                                        {
                                            Byte CurrValue = DataArray[j + 3];
                                            if (CurrValue < MinValue)
                                                MinValue = CurrValue;
                                            if (CurrValue > MaxValue)
                                                MaxValue = CurrValue;
                                        }
                                        if (MinValue > MaxValue)
                                            NoiseValueStr = "Err<";
                                        else
                                            NoiseValueStr = (MaxValue - MinValue).ToString() + " mV<";
                                        break;
                                    }
                                }
                            }
                            // Update report
                            StatusReport.HTMLPage = StatusReport.HTMLPage
                                .Replace(">DISP_A" + Index.ToString() + "<", ">" + (i + 1).ToString() + "<")
                                .Replace(">DISP_V" + Index.ToString() + "<", ">" + AntennaDiags.Amplitude.ToString() + " V<")
                                .Replace(">DISP_P" + Index.ToString() + "<", ">" + AntennaDiags.Phase.ToString() + "<")
                                .Replace(">DISP_C" + Index.ToString() + "<", ">" + AntennaDiags.CP.ToString() + "<")
                                .Replace(">DISP_H" + Index.ToString() + "<", ">" + AntennaDiags.SignalLevel.ToString() + " mV<")
                                .Replace(">DISP_F" + Index.ToString() + "<", ">" + NoiseValueStr)
                                .Replace(">DISP_I" + Index.ToString() + "<", ">" + AntennaDiags.Impedance.ToString() + "<")
                                .Replace(">DISP_S" + Index.ToString() + "<", ">" + AntennaDiags.StatusStr + "<");
                            // Row placeholders are matched together with their surrounding > and
                            // <, so >DISP_A1< cannot match inside >DISP_A10< to >DISP_A16<. The
                            // row number advances only after all eight values of this row are
                            // written.
                            Index += 1;
                        }
                        Thread.Sleep(100);
                    }
                    // Rows left over after the last active antenna have all eight placeholders
                    // replaced with nothing, leaving empty cells. With three active antennas, rows
                    // 4 to 16 are cleared.
                    for (; Index <= 16; Index++)
                    {
                        StatusReport.HTMLPage = StatusReport.HTMLPage
                            .Replace(">DISP_A" + Index.ToString() + "<", "><")
                            .Replace(">DISP_V" + Index.ToString() + "<", "><")
                            .Replace(">DISP_P" + Index.ToString() + "<", "><")
                            .Replace(">DISP_C" + Index.ToString() + "<", "><")
                            .Replace(">DISP_H" + Index.ToString() + "<", "><")
                            .Replace(">DISP_F" + Index.ToString() + "<", "><")
                            .Replace(">DISP_I" + Index.ToString() + "<", "><")
                            .Replace(">DISP_S" + Index.ToString() + "<", "><");
                    }
                    // Reached only when every step above succeeded; all early returns leave
                    // IsSuccess false.
                    StatusReport.IsSuccess = true;
                }
                catch (Exception ex)
                {
                    // An exception's message becomes the error text, and IsSuccess stays false.
                    StatusReport.ErrorMessage = ex.Message;
                }
                finally
                {
                    OnComplete?.Invoke(StatusReport);
                }
            }
            );
            return AReceivedDelegate;
        }

        /// <summary>
        /// Result handed to OnComplete. After a failure, HTMLPage holds the template only as far as
        /// it was filled, with the placeholders not yet reached still in place.
        /// </summary>
        public class tReaderStatusReport
        {
            public Boolean IsSuccess = false;
            public String ErrorMessage = "";
            public String SerialNumber = "";
            public String HTMLPage = "";
        }
    }
}
