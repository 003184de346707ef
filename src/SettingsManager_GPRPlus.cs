/*
 * Defines the reader's configurable parameters as small classes, each with a display title, its
 * allowed values, the "s <n> <value>" command that writes it and a way to find its value in a line
 * of the reader's settings listing. A settings container groups thirteen of these parameters,
 * passes each received line to all of them and turns what was or wasn't found into an error
 * message. Four static methods run command-and-reply exchanges with the reader on a background
 * task: reading the settings, setting date and time, resetting to defaults and erasing memory.
 * Each method returns a delegate that only queues incoming lines, and the caller must route the
 * device's received lines to it. Outgoing text goes through OnSendString, and results come back
 * only through callbacks, with OnActiveChanged and OnComplete always raised from a finally block.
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
    /// Holds no instance state; the nested parameter types and tSettings are the data model, and
    /// the static Start...Async methods are the entry points the UI calls.
    /// </summary>
    public class SettingsManager_GPRPlus
    {
        /// <summary>
        /// Numeric parameter written in hexadecimal. The range 1..255 means the value always fits
        /// the two-digit "X2" format used by Command.
        /// </summary>
        public class tReaderID : SettingsManager_HexParam
        {
            public override string Title { get { return "Reader ID:"; } }
            public override decimal MinimumValue { get { return decimal.One; } }
            public override decimal MaximumValue { get { return new decimal(255);} }
            public override decimal DefaultValue { get { return decimal.One; } }
            /// <summary>
            /// Casts to int before formatting, because the "X2" hex format is only defined for
            /// integral types, not decimal. For example, 10 gives "s 1 0A\r" and 255 gives "s 1
            /// FF\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 1 " + ((int)AValue).ToString("X2") + "\r"; }
            public override String[] ParsingStrings { get { return new String[] { "1. Reader ID = " }; } }
        }

        /// <summary>
        /// Free-text parameter whose value is sent verbatim after "s 2 ". Reading it back relies on
        /// the single prefix in ParsingStrings, handled by the text base class.
        /// </summary>
        public class tUnitName : SettingsManager_TextParam
        {
            public override string Title { get { return "Unit Name:"; } }
            /// <summary>
            /// The text is appended as-is with no quoting or length check, so any limits on the
            /// name are enforced elsewhere or by the reader.
            /// </summary>
            public override String Command(String AValue) { return "s 2 " + AValue + "\r"; }
            public override String[] ParsingStrings { get { return new String[] { "2. Unit Name = " }; } }
        }

        /// <summary>
        /// Choice parameter whose ParamValue is a zero-based index into Values, where 0 is DEC and
        /// 1 is HEX. The default of 1 selects HEX.
        /// </summary>
        public class tTagDisplayFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Tag ID Display Format:"; } }
            public override decimal DefaultValue { get { return decimal.One; } }
            public override string[] Values { get { return new String[] { "DEC", "HEX" }; } }
            /// <summary>
            /// The reader numbers its options from 1 while ParamValue is zero-based, hence the +1.
            /// HEX (index 1) is sent as "s 5 2\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 5 " + (AValue + decimal.One).ToString() + "\r"; }
            /// <summary>
            /// Overrides the base parsing because the listing line shows a label, not the numeric
            /// index. Lines without the prefix are ignored, so this can safely be called with every
            /// received line.
            /// </summary>
            public override void ParseValue(String AString) {
                try
                {
                    // Every line of the listing reaches every parameter, so the prefix check keeps
                    // this parameter from reacting to other parameters' lines.
                    if (AString.Contains("5. Tag Format =")) {
                        if (AString.Contains("DEC")) {
                            ParamValue = decimal.Zero;
                        } else if (AString.Contains("HEX")) {
                            ParamValue = decimal.One;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Choice parameter with index 0 for Celsius and 1 for Fahrenheit, defaulting to Celsius.
        /// </summary>
        public class tTemperatureFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Temperature Format:"; } }
            public override decimal DefaultValue { get { return decimal.Zero; } }
            public override string[] Values { get { return new String[] { "Celsius", "Fahrenheit" }; } }
            /// <summary>
            /// Sends the 1-based option number, so Fahrenheit (index 1) becomes "s 6 2\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 6 " + (AValue + decimal.One).ToString() + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    // The unit is recognised by the "(C)" or "(F)" marker within the line. A line
                    // with neither marker leaves ParamValue unchanged.
                    if (AString.Contains("6. Temperature unit = ")) {
                        if (AString.Contains("(C)")) {
                            ParamValue = decimal.Zero;
                        }
                        else if (AString.Contains("(F)")) {
                            ParamValue = decimal.One;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Three-way choice in which the index order DDMMYY, MMDDYY, ISO 8601 must match both the
        /// listing markers below and the reader's 1-based option numbers.
        /// </summary>
        public class tDateFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Date/Time Format:"; } }
            public override decimal DefaultValue { get { return decimal.One; } }
            public override string[] Values { get { return new String[] { "DDMMYY", "MMDDYY", "ISO 8601" }; } }
            /// <summary>
            /// ISO 8601 (index 2) is sent as "s 4 3\r"; MMDDYY, the default index 1, is sent as "s
            /// 4 2\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 4 " + (AValue + decimal.One).ToString() + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    // Each marker in the reply maps to the index of the matching entry in Values:
                    // DMY to 0, MDY to 1 and ISO 8601 to 2.
                    if (AString.Contains("4. Timestamp Format = ")) {
                        if (AString.Contains("(DMY)")) {
                            ParamValue = decimal.Zero;
                        } else if (AString.Contains("(MDY)")) {
                            ParamValue = decimal.One;
                        } else if (AString.Contains("(ISO 8601)")) {
                            ParamValue = new decimal(2);
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// On/off parameter. Command writes 1 or 0, and ParseValue reads the reader's "Yes"/"No"
        /// wording.
        /// </summary>
        public class tReaderBeeper : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Beeper:"; } }
            public override String[] Values { get { return new String[] { "Disabled", "Enabled" }; } }
            /// <summary>
            /// True is sent as "s 10 1\r" and false as "s 10 0\r".
            /// </summary>
            public override String Command(Boolean AValue) { return "s 10 " + (AValue ? "1" : "0") + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    // The prefix here has no trailing " = ", unlike most of the other parameters,
                    // so any line containing this text is accepted.
                    if (AString.Contains("10. Beeper Enable")) {
                        // "No" is tested before "Yes", so a line containing both words is read as
                        // disabled.
                        if (AString.Contains("No")) {
                            ParamValue = false;
                        }
                        else if (AString.Contains("Yes")) {
                            ParamValue = true;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Integer parameter in seconds with range 0..7200 and default 90. Parsing the number after
        /// the prefix is left to the integer base class.
        /// </summary>
        public class tAutoShutdownTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Auto Shutdown Time in Seconds:"; } }
            public override decimal MinimumValue { get { return decimal.Zero; } }
            public override decimal MaximumValue { get { return new decimal(7200);} }
            public override decimal DefaultValue { get { return new decimal(90); } }
            /// <summary>
            /// The decimal is formatted with ToString() directly, so a value of 90 is sent as "s 7
            /// 90\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 7 " + AValue.ToString() + "\r"; }
            public override String[] ParsingStrings { get { return new String[] { "7. Auto Shutdown Time = " }; } }
        }

        /// <summary>
        /// Same format as the auto-shutdown time, but the minimum is 1 second rather than 0 and the
        /// default is 10.
        /// </summary>
        public class tBacklightTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Backlight Time in Seconds:"; } }
            public override decimal MinimumValue { get { return decimal.One; } }
            public override decimal MaximumValue { get { return new decimal(7200);} }
            public override decimal DefaultValue { get { return new decimal(10); } }
            /// <summary>
            /// A value of 10 is sent as "s 8 10\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 8 " + AValue.ToString() + "\r"; }
            public override String[] ParsingStrings { get { return new String[] { "8. Backlight Time = " }; } }
        }

        /// <summary>
        /// Toggle written as "s 11 1" or "s 11 0", and read from the "Yes"/"No" wording on its
        /// listing line.
        /// </summary>
        public class tBluetoothEnabled : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Bluetooth:"; } }
            public override String[] Values { get { return new String[] { "Disabled", "Enabled" }; } }
            public override String Command(Boolean AValue) { return "s 11 " + (AValue ? "1" : "0") + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    // "No" is checked first, so it wins if both words appear.
                    if (AString.Contains("11. Bluetooth Enable = ")) {
                        if (AString.Contains("No")) {
                            ParamValue = false;
                        }
                        else if (AString.Contains("Yes")) {
                            ParamValue = true;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Toggle written as "s 12 1" or "s 12 0", with the same "Yes"/"No" parsing as the other
        /// Bluetooth toggle.
        /// </summary>
        public class tBluetoothAuthentication : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Bluetooth Authentication:"; } }
            public override String[] Values { get { return new String[] { "Disabled", "Enabled" }; } }
            public override String Command(Boolean AValue) { return "s 12 " + (AValue ? "1" : "0") + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    if (AString.Contains("12. Bluetooth Authentication = ")) {
                        if (AString.Contains("No")) {
                            ParamValue = false;
                        }
                        else if (AString.Contains("Yes")) {
                            ParamValue = true;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Choice parameter with index 0 for Slave and 1 for Master, defaulting to Master.
        /// </summary>
        public class tBluetoothMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Bluetooth Connection Mode:"; } }
            public override decimal DefaultValue { get { return decimal.One; } }
            public override string[] Values { get { return new String[] { "Slave", "Master" }; } }
            /// <summary>
            /// Master (index 1) is sent as "s 13 2\r" and Slave as "s 13 1\r".
            /// </summary>
            public override String Command(decimal AValue) { return "s 13 " + (AValue + decimal.One).ToString() + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    if (AString.Contains("13. Bluetooth Connection Mode = ")) {
                        // The mode is recognised by the parenthesised label in the reply, so both
                        // the prefix and the label must appear on the same line.
                        if (AString.Contains("(Slave)")) {
                            ParamValue = decimal.Zero;
                        } else if (AString.Contains("(Master)")) {
                            ParamValue = decimal.One;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Text parameter that is written with command number 15 and read back from the listing
        /// line labelled as a password.
        /// </summary>
        public class tBluetoothPinCode : SettingsManager_TextParam
        {
            public override string Title { get { return "Bluetooth PIN Code:"; } }
            /// <summary>
            /// The PIN is appended unmodified; any format or length requirement is not checked
            /// here.
            /// </summary>
            public override String Command(String AValue) { return "s 15 " + AValue + "\r"; }
            public override String[] ParsingStrings { get { return new String[] { "15. Bluetooth Password = " }; } }
        }

        /// <summary>
        /// Toggle whose wire encoding differs from the other toggles: it uses 2 and 1 rather than 1
        /// and 0.
        /// </summary>
        public class tMemoryEnabled : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Memory:"; } }
            public override String[] Values { get { return new String[] { "Disabled", "Enabled" }; } }
            /// <summary>
            /// True is sent as "s 9 2\r" and false as "s 9 1\r".
            /// </summary>
            public override String Command(Boolean AValue) { return "s 9 " + (AValue ? "2" : "1") + "\r"; }
            public override void ParseValue(String AString) {
                try
                {
                    // The state is taken from the parenthesised "(Disabled)" or "(Enabled)" label
                    // rather than from "Yes"/"No".
                    if (AString.Contains("9. Memory = ")) {
                        if (AString.Contains("(Disabled)")) {
                            ParamValue = false;
                        }
                        else if (AString.Contains("(Enabled)")) {
                            ParamValue = true;
                        }
                    }
                } catch { }
            }
        }

        /// <summary>
        /// Starts the settings read on a thread-pool task and returns at once with the line
        /// handler. The task first waits for the line stream to go quiet, then sends a chain of
        /// commands, each with a 2 s reply window, where every step runs only if the previous one
        /// succeeded. It then requests the settings listing and finally, if the date format was
        /// read, the current date/time. The outcome is reported once through OnComplete with the
        /// last step's success flag and the populated tSettings.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action OnHiddenSettingsCompleted, Action<bool, SettingsManager_GPRPlus.tSettings> OnComplete)
        {
            // Created up front so that the finally block can hand back partial results, including
            // ErrorMessage, whatever point the sequence reached.
            SettingsManager_GPRPlus.tSettings ASettings = new SettingsManager_GPRPlus.tSettings();
            String AString = String.Empty;
            // F_Success is shared by every step and carries the outcome of the latest one. F_Cmd
            // records that the command's own echo has been seen, and most steps require the echo
            // before they accept a reply.
            Boolean F_Success = false, F_Cmd = false;
            // Lines arrive on the caller's thread through MyEventHandler and are consumed by the
            // background task, hence the concurrent queue.
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();
            // The only link between incoming data and the task. If the caller never attaches this
            // delegate, every wait below simply runs out its timeout.
            MainForm.DeviceManager_DataReceivedEventHandler MyEventHandler = AStr => RecQueue.Enqueue(AStr);
            // The task is started before the handler is returned, so the first loop below gives
            // the caller time to attach it.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    OnActiveChanged?.Invoke(true);
                    // Drains pending lines until ten consecutive 10 ms polls find nothing, which
                    // is about 100 ms of silence; each received line resets the count. Cancelling
                    // here returns straight into the finally block.
                    Int32 TimeOut = 0;
                    while(TimeOut < 10)
                    {
                        TimeOut++;
                        Thread.Sleep(10);
                        if (ct.IsCancellationRequested)
                            return;
                        else if (RecQueue.TryDequeue(out AString))
                            TimeOut = 0;
                    }
                    // The "---" handshake is tried at most twice. Each attempt sends the command,
                    // then waits up to 2 s for the echoed "---" followed by "OK".
                    Int32 CycleCounter = 2;
                    while(!F_Success && (CycleCounter > 0))
                    {
                        CycleCounter--;
                        // Both flags are reset on every attempt, so an echo seen in a failed
                        // attempt cannot combine with an "OK" from the next one.
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = "---";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        // The deadline is taken before the command is sent, so the whole 2 s
                        // window covers both the echo and the reply. When no line is waiting, the
                        // loop polls every 50 ms.
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if (F_Cmd && AString.Equals("OK"))
                            {
                                F_Success = true;
                                break;
                            }
                        }
                    }
                    // Sends "rut" and accepts any of three exact identification strings as the
                    // reply. Unlike the other steps, this test does not require the echo first.
                    if (F_Success)
                    {
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = "rut";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if(AString.Equals("GPR Plus") || AString.Equals("GPR+") || AString.Equals("GPRPlus"))
                            {
                                F_Success = true;
                                break;
                            }
                        }
                    }

                    // Sends "++" and waits up to 2 s for its echo followed by "OK".
                    if (F_Success)
                    {
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = "++";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if (F_Cmd && AString.Equals("OK"))
                            {
                                F_Success = true;
                                break;
                            }
                        }
                    }

                    // Sends ">read_pgm 10" and treats the first line containing "OK" after the
                    // echo as the part number line.
                    if (F_Success)
                    {
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = ">read_pgm 10";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if (F_Cmd && AString.Contains("OK"))
                            {
                                // Removes every "OK", "(" and ")" from the line. For example,
                                // "(AB-12)OK" becomes "AB-12".
                                ASettings.ReaderInformation.PartNumber = AString.Replace("OK", "").Replace("(", "").Replace(")", "");
                                F_Success = true;
                                break;
                            }
                        }
                    }

                    // Sends ">ri" and looks for a firmware line after the echo. If no line matches
                    // the expected shape within 2 s, F_Success stays false and the remaining steps
                    // are skipped.
                    if (F_Success)
                    {
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = ">ri";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if (F_Cmd && AString.Contains("FW version:"))
                            {
                                // Splitting on both ':' and ',' means a line such as "FW
                                // version:1.2.3,x" yields exactly three parts: "FW version",
                                // "1.2.3" and "x".
                                String[] FWVersion = AString.Split(new char[] { ':', ','});
                                // A firmware line that does not split into exactly three parts is
                                // ignored, and the loop keeps waiting for another line until the
                                // deadline.
                                if (FWVersion != null && FWVersion.Length == 3 && FWVersion[0].Equals("FW version")) {
                                    FWVersion = FWVersion[1].Split(new char[] { '.' });
                                    Int32 AMajor, AMinor, ARelease;
                                    // "1.2.3" splits into major 1, minor 2 and build 3, and all
                                    // three must parse as integers before any of them is stored.
                                    if (FWVersion.Length == 3 && Int32.TryParse(FWVersion[0], out AMajor) && Int32.TryParse(FWVersion[1], out AMinor) && Int32.TryParse(FWVersion[2], out ARelease)) {
                                        ASettings.ReaderInformation.FirmwareVersionMajor = AMajor;
                                        ASettings.ReaderInformation.FirmwareVersionMinor = AMinor;
                                        ASettings.ReaderInformation.FirmwareVersionBuild = ARelease;
                                        F_Success = true;
                                        break;
                                    }
                                    else
                                    {
                                        // A version string that does not parse still counts as
                                        // success, so the sequence continues and the version
                                        // fields keep their initial values.
                                        F_Success = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Sends "---" again with the same echo-then-"OK" test as the opening
                    // handshake.
                    if (F_Success)
                    {
                        F_Cmd = F_Success = false;
                        DateTime FinalTime = DateTime.Now;
                        String Str1 = "---";
                        OnSendString?.Invoke(Str1 + "\r\n");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (AString.Equals(Str1))
                                F_Cmd = true;
                            else if (F_Cmd && AString.Equals("OK"))
                            {
                                F_Success = true;
                                break;
                            }
                        }
                    }

                    // Raised once the command chain is done, whether it succeeded or not. The
                    // finally block raises it again, so handlers may see it twice.
                    OnHiddenSettingsCompleted?.Invoke();

                    // The listing step runs only if the second "---" exchange succeeded, and its
                    // own outcome does not change F_Success.
                    if (F_Success)
                    {
                        DateTime FinalTime = DateTime.Now;
                        // Requests the settings listing; the command ends with "\r" only, unlike
                        // the "\r\n" used for the earlier commands. The wait here is 5 s rather
                        // than 2 s because the reply spans many lines.
                        OnSendString?.Invoke("sla\r");
                        while (FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else
                            {
                                // Every line is given to every parameter, and each parameter picks
                                // out only the line with its own prefix.
                                ASettings.ParseValue(AString);
                                // The Bluetooth password line is treated as the end of the
                                // listing. If it never arrives, the loop ends at the 5 s deadline
                                // with whatever was parsed.
                                if (AString.Contains("Bluetooth Password = "))
                                    break;
                            }
                        }
                    }

                    // The date/time is read only when the date format was found and valid in the
                    // listing.
                    if (F_Success && ASettings.DateFormat.ParamDetected && ASettings.DateFormat.ParamValid)
                    {
                        DateTime FinalTime = DateTime.Now;
                        OnSendString?.Invoke("rdt\r");
                        while (FinalTime.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            else if (!RecQueue.TryDequeue(out AString))
                            {
                                Thread.Sleep(50);
                                continue;
                            }
                            else if (DateTime.TryParseExact(AString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime ADateTime))
                            {
                                // Only a line in the invariant "MM/dd/yyyy HH:mm:ss" form is
                                // accepted; any other line is skipped until the 2 s deadline
                                // passes.
                                ASettings.ReaderInformation.PresentDateTime = ADateTime;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the sequence. Its text is stored in ErrorMessage, which
                    // then takes precedence over the detection-based messages in tSettings.
                    ASettings.ErrorMessage = "Exception while reading GPR Plus reader settings:\r\n" + ex.Message;
                }
                finally
                {
                    // An early return on cancellation also lands here, and the cancellation
                    // message replaces any earlier error text.
                    if (ct.IsCancellationRequested)
                        ASettings.ErrorMessage = "Operation canceled.";
                    OnActiveChanged?.Invoke(false);
                    OnHiddenSettingsCompleted?.Invoke();
                    // Reports the success flag of the last step that ran together with the
                    // settings object, including any partial results.
                    OnComplete?.Invoke(F_Success, ASettings);
                }
            }
            );
            // The caller attaches this delegate so that received lines reach the queue polled by
            // the task.
            return MyEventHandler;
        }

        /// <summary>
        /// Groups the thirteen writable parameters plus a reader-information record. Its properties
        /// summarise how many parameters were found in the listing.
        /// </summary>
        public class tSettings
        {
            /// <summary>
            /// Filled in the constructor after the field initialisers have run, so it refers to the
            /// same parameter instances exposed by the public fields.
            /// </summary>
            private List<SettingsManager_BaseParam> ParamsList;
            public SettingsManager_GPRPlus.tReaderID ReaderID = new SettingsManager_GPRPlus.tReaderID();
            public SettingsManager_GPRPlus.tUnitName UnitName = new SettingsManager_GPRPlus.tUnitName();
            public SettingsManager_GPRPlus.tTagDisplayFormat TagDisplayFormat = new SettingsManager_GPRPlus.tTagDisplayFormat();
            public SettingsManager_GPRPlus.tTemperatureFormat TemperatureFormat = new SettingsManager_GPRPlus.tTemperatureFormat();
            public SettingsManager_GPRPlus.tDateFormat DateFormat = new SettingsManager_GPRPlus.tDateFormat();
            public SettingsManager_GPRPlus.tReaderBeeper ReaderBeeper = new SettingsManager_GPRPlus.tReaderBeeper();
            public SettingsManager_GPRPlus.tAutoShutdownTime AutoShutdownTime = new SettingsManager_GPRPlus.tAutoShutdownTime();
            public SettingsManager_GPRPlus.tBacklightTime BacklightTime = new SettingsManager_GPRPlus.tBacklightTime();
            public SettingsManager_GPRPlus.tBluetoothEnabled BluetoothEnabled = new SettingsManager_GPRPlus.tBluetoothEnabled();
            public SettingsManager_GPRPlus.tBluetoothAuthentication BluetoothAuthentication = new SettingsManager_GPRPlus.tBluetoothAuthentication();
            public SettingsManager_GPRPlus.tBluetoothMode BluetoothMode = new SettingsManager_GPRPlus.tBluetoothMode();
            public SettingsManager_GPRPlus.tBluetoothPinCode BluetoothPinCode = new SettingsManager_GPRPlus.tBluetoothPinCode();
            public SettingsManager_GPRPlus.tMemoryEnabled MemoryEnabled = new SettingsManager_GPRPlus.tMemoryEnabled();
            /// <summary>
            /// Not part of ParamsList, so it is never passed listing lines and has no effect on the
            /// detection and validity checks.
            /// </summary>
            public tValbelioReaderInformation ReaderInformation = new tValbelioReaderInformation();

            /// <summary>
            /// All is true for an empty list, but the constructor always adds the thirteen
            /// parameters.
            /// </summary>
            public Boolean AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            public Boolean AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public Boolean AllValid { get { return ParamsList.All(x => x.ParamValid); } }
            String errorMessage = String.Empty;
            /// <summary>
            /// Chooses the message in priority order: an explicitly set message, then nothing
            /// detected (no reply), then only some detected (unsupported reader type or firmware),
            /// then some invalid, and finally a generic fallback.
            /// </summary>
            public String ErrorMessage
            {
                get
                {
                    // Only a non-empty explicit message takes precedence, so setting this property
                    // to an empty string falls back to the derived messages. Assigning null would
                    // make this line throw.
                    if (errorMessage.Length > 0)
                        return errorMessage;
                    else if (!AnyDetected)
                        return "GPR Plus reader not responding.";
                    else if (!AllDetected)
                        return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";
                    else if (!AllValid)
                        return "Some GPR Plus reader settings were reported not available.";
                    else
                        return "Unknown error.";
                }
                set { errorMessage = value; }
            }

            /// <summary>
            /// The list order sets the order in which ParseValue hands each line to the parameters.
            /// </summary>
            public tSettings()
            {
                ParamsList = new List<SettingsManager_BaseParam>()
                {
                    ReaderID,
                    UnitName,
                    TagDisplayFormat,
                    TemperatureFormat,
                    DateFormat,
                    ReaderBeeper,
                    AutoShutdownTime,
                    BacklightTime,
                    BluetoothEnabled,
                    BluetoothAuthentication,
                    BluetoothMode,
                    BluetoothPinCode,
                    MemoryEnabled
                };
            }

            /// <summary>
            /// Broadcasts one received line to every parameter, and each parameter ignores lines
            /// that lack its own prefix.
            /// </summary>
            public void ParseValue(String AString)
            {
                foreach (var x in ParamsList)
                    x.ParseValue(AString);
            }
        }

        /// <summary>
        /// Sets the reader's clock in two commands, date then time, each acknowledged within its
        /// own 5 s window. Result collects bit 1 for "Date changed" and bit 2 for "Time changed". A
        /// Result of 3 means success, 0 means no acknowledgement at all, and 1 means the date was
        /// set but the time was not.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<Boolean, String> OnComplete)
        {
            Boolean IsSuccess = false;
            String MessageStr = "Unknown error.";
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();
            MainForm.DeviceManager_DataReceivedEventHandler MyEventHandler = AStr => RecQueue.Enqueue(AStr);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    String AString;
                    DateTime FinalTime;
                    UInt16 Result = 0;

                    OnActiveChanged?.Invoke(true);
                    if (!ct.IsCancellationRequested)
                    {
                        // Sends a bare carriage return, then discards input until a 100 ms pause
                        // ends with the queue still empty, so stale lines cannot be taken for
                        // replies.
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out AString))
                                continue;
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }
                    if (!ct.IsCancellationRequested)
                    {
                        FinalTime = DateTime.Now;
                        // The invariant culture keeps "/" as the separator whatever the local
                        // settings are.
                        OnSendString?.Invoke("rds " + ADateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "\r");
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                if (AString.Equals("Date changed"))
                                    Result |= 1;
                            }
                            else
                            {
                                // The loop leaves early only when the queue is empty and the
                                // acknowledgement has been seen, so any trailing lines are
                                // consumed before the time command is sent.
                                if (Result == 1)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }
                    // The time is sent only after the date was acknowledged; otherwise Result
                    // stays 0 or 1 and a failure is reported.
                    if (Result == 1 && !ct.IsCancellationRequested)
                    {
                        FinalTime = DateTime.Now;
                        // The "\r" is inside the format string and is copied through as a literal,
                        // so 17:05:09 produces "rts 17:05:09\r".
                        OnSendString?.Invoke("rts " + ADateTime.ToString("HH:mm:ss\r", CultureInfo.InvariantCulture));
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                if (AString.Equals("Time changed"))
                                    Result |= 2;
                            }
                            else
                            {
                                if (Result == 3)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }

                    // Result is 3 only when both bits are set, and the bits can only be set in
                    // order because the time step needs bit 1 first.
                    if (Result == 3)
                    {
                        MessageStr = "GPR Plus reader date/time updated successfully." + Environment.NewLine + "New date/time: " + ADateTime.ToString("MM/dd/yyyy HH:mm:ss");
                        IsSuccess = true;
                    }
                    else if (Result == 0)
                        MessageStr = "GPR Plus reader not responding.";
                    else
                        MessageStr = "GPR Plus reader stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while setting GPR Plus reader date/time:" + Environment.NewLine + ex.Message;
                }
                finally
                {
                    // Cancellation replaces whatever message was produced, including the exception
                    // text.
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            }
            );
            return MyEventHandler;
        }

        /// <summary>
        /// Resets the reader's parameters to defaults. It sends "RDP", answers the confirmation
        /// prompt, then waits up to 5 s more for the completion line. Result bit 1 marks that the
        /// prompt was answered and bit 2 marks the completion line; OnStatusString reports progress
        /// before the command is sent.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartResettingParametersToDefaultAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<String> OnStatusString, Action<Boolean, String> OnComplete)
        {
            Boolean IsSuccess = false;
            String MessageStr = "Unknown error.";
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();
            MainForm.DeviceManager_DataReceivedEventHandler MyEventHandler = AStr => RecQueue.Enqueue(AStr);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    String AString;
                    DateTime FinalTime;
                    UInt16 Result = 0;

                    OnActiveChanged?.Invoke(true);
                    if (!ct.IsCancellationRequested)
                    {
                        // Same quiet-line drain as the date/time method: stale input is discarded
                        // until a 100 ms pause leaves the queue empty.
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out AString))
                                continue;
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }
                    if (!ct.IsCancellationRequested)
                    {
                        OnStatusString?.Invoke("Resetting parameters...");
                        FinalTime = DateTime.Now;
                        OnSendString?.Invoke("RDP\r");
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                // The reply "y" is sent with no carriage return and only after the
                                // prompt arrives; if the prompt never comes within 5 s, Result
                                // stays 0.
                                if (AString.Contains("Are you sure? y/n"))
                                {
                                    OnSendString?.Invoke("y");
                                    Result |= 1;
                                }
                            }
                            else
                            {
                                if (Result == 1)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }
                    // Sends nothing further. This phase only waits for the reader to report that
                    // the defaults were loaded.
                    if (Result == 1 && !ct.IsCancellationRequested)
                    {
                        FinalTime = DateTime.Now;
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                // An exact match is required here, whereas the prompt above was
                                // matched with Contains.
                                if (AString.Equals("Default settings loaded"))
                                    Result |= 2;
                            }
                            else
                            {
                                if (Result == 3)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }

                    // A Result of 1 here means the prompt was answered but completion was never
                    // reported, which is shown as the reader having stopped responding.
                    if (Result == 3)
                    {
                        IsSuccess = true;
                        MessageStr = "Reset parameters successfully completed.";
                    }
                    else if (Result == 0)
                        MessageStr = "GPR Plus Reader not responding.";
                    else
                        MessageStr = "GPR Plus reader stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while resetting GPR Plus reader parameters:" + Environment.NewLine + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            }
            );
            return MyEventHandler;
        }

        /// <summary>
        /// Erases the reader's memory. The command and its confirming "y" are sent together, then
        /// the method waits up to 5 s for the start message and up to 25 s for completion. It uses
        /// the same Result bits and the same messages as the other commands.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<Boolean, String> OnComplete)
        {
            Boolean IsSuccess = false;
            String MessageStr = "Unknown error.";
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();
            MainForm.DeviceManager_DataReceivedEventHandler MyEventHandler = AStr => RecQueue.Enqueue(AStr);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    String AString;
                    DateTime FinalTime;
                    UInt16 Result = 0;

                    OnActiveChanged?.Invoke(true);
                    if (!ct.IsCancellationRequested)
                    {
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out AString))
                                continue;
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }
                    if (!ct.IsCancellationRequested)
                    {
                        FinalTime = DateTime.Now;
                        // "MEE", a carriage return and "y" go out as a single string, without
                        // waiting for a prompt before sending the confirmation.
                        OnSendString?.Invoke("MEE\ry");
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                if (AString.Contains("Erasing Entire Memory..."))
                                    Result |= 1;
                            }
                            else
                            {
                                if (Result == 1)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }
                    if (Result == 1 && !ct.IsCancellationRequested)
                    {
                        FinalTime = DateTime.Now;
                        // The completion window is 25 s, longer than the others, giving the erase
                        // itself time to finish.
                        while (!ct.IsCancellationRequested && FinalTime.AddMilliseconds(25000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out AString))
                            {
                                if (AString.Contains("Memory Erasing Complete"))
                                    Result |= 2;
                            }
                            else
                            {
                                if (Result == 3)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }

                    // A Result of 1 means erasing started but no completion line arrived within 25
                    // s.
                    if (Result == 3)
                    {
                        MessageStr = "GPR Plus reader memory erased.";
                        IsSuccess = true;
                    }
                    else if (Result == 0)
                        MessageStr = "GPR Plus reader not responding.";
                    else
                        MessageStr = "GPR Plus reader stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while erasing reader memory:" + Environment.NewLine + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            }
            );
            return MyEventHandler;
        }
    }
}
