/*
 * Describes six BLE data logger settings as parameter objects and runs two background exchanges
 * with the logger. Each parameter maps a choice or number to a carriage-return-terminated command
 * and picks its own line out of the logger's status report. StartReadingSettingsAsync returns
 * receive handlers the caller must wire to incoming data. Its worker task waits for quiet, detects
 * the logger with a byte command, feeds each status line to a tSettings and hands it to
 * OnComplete. StartSettingDateTimeAsync sends the date, then the time, needing each reply before
 * going on. Handlers and workers share data only through concurrent queues.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CylaVan
{

    public class SettingsManager_BLE
    {


        /// <summary>
        /// Unlike the other parameters here, which supply ParsingStrings, this one overrides
        /// ParseValue and matches its report line itself.
        /// </summary>
        public class tTagDisplayFormat : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Tag ID Display Format:";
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
                    // Array indices are the choice values that Command and ParseValue use, so the
                    // order must stay in step with both.
                    var return_value = new string[3];
                    return_value[0] = "HEX";
                    return_value[1] = "DEC";
                    return_value[2] = "NUM";
                    return return_value;
                }
            }

            public override string Command(decimal AValue)
            {
                string return_value;
                // Index 0 sends LDFH and 1 sends LDFD; every other value, including 2 and anything
                // out of range, falls to LDFN.
                switch (AValue)
                {
                    case 0:
                        {
                            return_value = "LDFH\r";
                            break;
                        }

                    case 1:
                        {
                            return_value = "LDFD\r";
                            break;
                        }

                    default:
                        {
                            return_value = "LDFN\r";
                            break;
                        }
                }

                return return_value;
            }



            public override void ParseValue(string AString)
            {
                try
                {
                    // The label is matched with its two leading spaces, so only the indented
                    // report line qualifies, and the value keywords are searched on that whole
                    // line.
                    if (AString.Contains("  Tag ID Display Format:"))
                    {
                        // HEX is tested before DEC and NUM, so the first keyword found on the line
                        // decides the value; a line with none of them leaves ParamValue as it was.
                        if (AString.Contains("HEX"))
                        {
                            this.ParamValue = 0;
                        }
                        else if (AString.Contains("DEC"))
                        {
                            this.ParamValue = 1;
                        }
                        else if (AString.Contains("NUM"))
                        {
                            this.ParamValue = 2;
                        }
                        // Note: 'Numeric' is returned when Status is requested over BLE
                        else if (AString.Contains("Numeric"))
                        {
                            // Contains is case-sensitive, so "Numeric" does not match "NUM" above
                            // and needs its own branch to map to 2.
                            this.ParamValue = 2;
                        }
                    }
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// The report label differs by logger firmware, so both spellings are listed in
        /// ParsingStrings rather than relying on Title alone.
        /// </summary>
        public class tTagOutputFormat : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Tag Record Display Format:";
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
                    var return_value = new string[2];
                    return_value[0] = "Full";
                    return_value[1] = "Short";
                    return return_value;
                }
            }

            public override string Command(decimal AValue)
            {
                string return_value;
                // Only 0 selects LOFF (Full); any other value sends LOFS (Short).
                switch (AValue)
                {
                    case 0:
                        {
                            return_value = "LOFF\r";
                            break;
                        }

                    default:
                        {
                            return_value = "LOFS\r";
                            break;
                        }
                }

                return return_value;
            }

            public override string[] ParsingStrings
            {
                get
                {
                    var return_value = new string[2];
                    return_value[0] = "  Tag Record Output Format:"; // Older Logger Firmware
                    return_value[1] = "  Tag Record Display Format:"; // Newer Logger Firmware
                    return return_value;
                }
            }
        }

        /// <summary>
        /// A boolean setting whose command carries the state as a trailing digit, for example true
        /// gives "CTL1\r" and false gives "CTL0\r".
        /// </summary>
        public class tTagsToLocalPort : SettingsManager_ToggleSwitchParam
        {
            public override string Title
            {
                get
                {
                    return "Tags Communication To Local Port:";
                }

            }

            public override string[] Values
            {
                get
                {
                    var return_value = new string[2];
                    return_value[0] = "Disabled";
                    return_value[1] = "Enabled";
                    return return_value;
                }
            }

            public override string Command(bool AValue)
            {
                return "CTL" + (AValue ? "1" : "0") + "\r";
            }

            public override string[] ParsingStrings
            {
                get
                {
                    var return_value = new string[1];
                    // The match text has no trailing colon, so it fits the report line whatever
                    // follows the label.
                    return_value[0] = "  Tag Comm. To Local Port";
                    return return_value;
                }
            }
        }

        /// <summary>
        /// The command digit does not follow the index: index 0 sends DUM5, 1 sends DUM1, 2
        /// (Disabled, the default) sends DUM0, and 3 or higher sends DUMD.
        /// </summary>
        public class tUniqueMode : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Detection Unique Mode:";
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
                    var return_value = new string[4];
                    return_value[0] = "5 Tags";
                    return_value[1] = "1 Tag";
                    return_value[2] = "Disabled";
                    return_value[3] = "Delay";
                    return return_value;
                }
            }

            public override string Command(decimal AValue)
            {
                string return_value;
                switch (AValue)
                {
                    case 0:
                        {
                            return_value = "DUM5\r";
                            break;
                        }

                    case 1:
                        {
                            return_value = "DUM1\r";
                            break;
                        }

                    case 2:
                        {
                            return_value = "DUM0\r";
                            break;
                        }

                    default:
                        {
                            return_value = "DUMD\r";
                            break;
                        }
                }

                return return_value;
            }

            public override string[] ParsingStrings
            {
                get
                {
                    var return_value = new string[1];
                    return_value[0] = "  Unique Mode:";
                    return return_value;
                }
            }
        }

        /// <summary>
        /// A whole-seconds setting bounded 1 to 43200; the report value is read with the "sec" unit
        /// listed in ParsingUnits.
        /// </summary>
        public class tUniqueDelay : SettingsManager_IntParam
        {
            public override string Title
            {
                get
                {
                    return "Detection Unique Delay in Seconds:";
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
                    return 43200;
                }
            }

            public override decimal DefaultValue
            {
                get
                {
                    return 60;
                }
            }

            public override string Command(decimal AValue)
            {
                // The value is appended as is, so the default of 60 produces "DUD60\r".
                return "DUD" + AValue.ToString() + "\r";
            }

            public override string[] ParsingUnits
            {
                get
                {
                    var return_value = new string[1];
                    return_value[0] = "sec";
                    return return_value;
                }
            }

            public override string[] ParsingStrings
            {
                get
                {
                    var return_value = new string[1];
                    return_value[0] = "  Unique Delay:";
                    return return_value;
                }
            }
        }

        /// <summary>
        /// The reader index is also read after the status report to decide whether the unique
        /// settings are overwritten with their defaults.
        /// </summary>
        public class tAttachedReader : SettingsManager_ChoiceParam
        {
            public override string Title
            {
                get
                {
                    return "Attached Reader:";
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
                    var return_value = new string[4];
                    return_value[0] = "IS1001";
                    return_value[1] = "RM310";
                    return_value[2] = "FS1001A";
                    return_value[3] = "ASR650";
                    return return_value;
                }
            }

            public override string Command(decimal AValue)
            {
                // The command number is one above the index: index 0 (IS1001) sends "RAT1\r" and
                // index 3 (ASR650) sends "RAT4\r".
                return "RAT" + (AValue + 1).ToString() + "\r";
            }


            public override string[] ParsingStrings
            {
                get
                {
                    var return_value = new string[1];
                    return_value[0] = "  Attached Reader Type:";
                    return return_value;
                }
            }

        }

        /// <summary>
        /// Aggregates one instance of each setting plus the logger information, and turns the
        /// detection and validity flags into a single error message.
        /// </summary>
        public class tSettings
        {
            /// <summary>
            /// Holds the six setting objects, built in the constructor; LoggerInformation is not in
            /// it, so it never affects AllDetected, AnyDetected or AllValid.
            /// </summary>
            private List<SettingsManager_BaseParam> ParamsList;

            public SettingsManager_BLE.tTagDisplayFormat TagDisplayFormat = new SettingsManager_BLE.tTagDisplayFormat();
            public SettingsManager_BLE.tTagOutputFormat TagOutputFormat = new SettingsManager_BLE.tTagOutputFormat();
            public SettingsManager_BLE.tTagsToLocalPort TagsToLocalPort = new SettingsManager_BLE.tTagsToLocalPort();
            public SettingsManager_BLE.tUniqueMode UniqueMode = new SettingsManager_BLE.tUniqueMode();
            public SettingsManager_BLE.tUniqueDelay UniqueDelay = new SettingsManager_BLE.tUniqueDelay();
            public SettingsManager_BLE.tAttachedReader AttachedReader = new SettingsManager_BLE.tAttachedReader();
            public tVelnoriaReaderInformation LoggerInformation = new tVelnoriaReaderInformation();

            public tSettings()
            {
                // The list holds the same instances as the public fields, so parsing through the
                // list updates what callers read from those fields.
                ParamsList = new List<SettingsManager_BaseParam>() { TagDisplayFormat, TagOutputFormat, TagsToLocalPort, UniqueMode, UniqueDelay, AttachedReader };
            }

            // All Params Detect and Valid?
            public bool AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            /// <summary>
            /// Used with AllDetected to tell a silent logger from one whose report lacks some
            /// settings.
            /// </summary>
            public bool AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public bool AllValid { get { return ParamsList.All(x => x.ParamValid); } }

            // Parse value from string
            public void ParseValue(string AString)
            {

                // Check all parameters
                foreach (var param in ParamsList)
                {
                    // Every line goes to all six parameters; each one decides from its own match
                    // text whether the line concerns it.
                    param.ParseValue(AString);
                }

            }

            // Error Message
            private string errorMessage = string.Empty;

            /// <summary>
            /// An explicitly set message takes precedence; otherwise the text is derived from
            /// detection: nothing detected means no response, partial detection points to firmware,
            /// and full detection leaves unavailable settings as the cause.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    if (errorMessage.Length > 0)
                        return errorMessage;
                    else
                    if (!AnyDetected)
                        return "BLE Data Logger not responding.";
                    else
                    if (!AllDetected)
                        return "Connected BLE Data Logger firmware version is outdated or not supported by Velnoria Device Manager.";
                    else
                        return "Some BLE Data Logger settings were reported not available.";
                }

                set
                {
                    errorMessage = value;
                }
            }


        }

        /// <summary>
        /// Returns handlers that only enqueue data, so the caller must attach them to the receive
        /// path; the worker starts at once, and data arriving before they are attached never
        /// reaches it.
        /// </summary>
        public static MainForm.tCombinedDataReceivedEvent StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<SettingsManager_BLE.tSettings> OnComplete)
        {
            // Created before the task, so the same instance is filled by the worker and passed to
            // OnComplete even after an exception or cancellation.
            var Settings = new SettingsManager_BLE.tSettings();
            var RecQueue = new ConcurrentQueue<string>();
            var LowLevelRecQueue = new ConcurrentQueue<byte[]>();

            // Prepare DorleLor Received Handler
            MainForm.tCombinedDataReceivedEvent CombinedRecData = new MainForm.tCombinedDataReceivedEvent();
            // Text lines go to RecQueue, which drives the quiet wait and the status report
            // parsing.
            CombinedRecData.DataReceivedEvent =
                (string AString) =>
                {
                    RecQueue.Enqueue(AString);
                };
            // Raw buffers go to LowLevelRecQueue, which is read only while waiting for the detect
            // reply.
            CombinedRecData.LowLevelDataReceivedEvent =
                (byte[] ABuffer) =>
                {
                    LowLevelRecQueue.Enqueue(ABuffer);
                };

            // Start requesting in background thread
            Task.Factory.StartNew(() =>
            {
                // All callbacks below run on the worker thread, not on the caller's thread.
                try
                {
                    OnActiveChanged?.Invoke(true);

                    // Wait 100ms
                    int delay_idx = 0;
                    // The counter is reset whenever a text line was drained, so the loop ends only
                    // after ten consecutive 10 ms sleeps without text, at least 100 ms of quiet;
                    // steady traffic keeps it waiting until cancelled.
                    while (delay_idx < 10)
                    {
                        delay_idx++;

                        Thread.Sleep(10);
                        if (ct.IsCancellationRequested)
                            return;

                        // Only the text queue is drained here; raw buffers received meanwhile stay
                        // queued for the detect loop.
                        while (RecQueue.TryDequeue(out var _))
                            delay_idx = 0;
                    }

                    // BLE Data logger device detect
                    var start_time = DateTime.Now;
                    // Stays false if no matching reply arrives within two seconds, which skips the
                    // settings request.
                    bool DorleLorBLEDetected = false;

                    // Lock Detection Mode command
                    OnSendByte?.Invoke(0x0D);
                    // The six bytes go out one by one through OnSendByte as a single command.
                    OnSendByte?.Invoke(0xA5);
                    OnSendByte?.Invoke(0x05);
                    OnSendByte?.Invoke(0xA4);
                    OnSendByte?.Invoke(0x70);
                    OnSendByte?.Invoke(0x0D);

                    // Wait a respond
                    while (start_time.AddMilliseconds(2000) > DateTime.Now)
                    {

                        // Cancellation returns straight away; the finally block still reports the
                        // partly filled settings.
                        if (ct.IsCancellationRequested)
                            return;

                        // Raw buffers that do not match the expected reply are dequeued and
                        // discarded.
                        if (!LowLevelRecQueue.TryDequeue(out var RecBuffer))
                        {
                            Thread.Sleep(50);
                        }
                        else
                        {
                            // A reply is accepted only when it is exactly 7 bytes long and starts
                            // with 0x08.
                            if ((RecBuffer.Length == 7) && (RecBuffer[0] == 0x08))
                            {
                                Settings.LoggerInformation.AppCode = 6230; // hardcoded "BLE Data Logger" BLE Standard application code
                                DorleLorBLEDetected = true;
                                break;
                            }
                        }
                    }

                    // Read the settings
                    if (DorleLorBLEDetected)
                    {
                        // Date and time come on separate report lines in either order, so each is
                        // kept until its partner arrives.
                        string SavedDate = "";
                        string SavedTime = "";
                        start_time = DateTime.Now;
                        // The report must finish within 5000 ms of this request; otherwise the
                        // loop ends with whatever lines were parsed.
                        OnSendString?.Invoke("\rRFS\r");
                        // Invariant culture keeps the "/" and ":" in the parse pattern literal
                        // whatever the machine's regional settings.
                        var Strings_Culture = System.Globalization.CultureInfo.InvariantCulture;
                        while ((!ct.IsCancellationRequested) && (start_time.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (ct.IsCancellationRequested)
                                return;

                            if (!RecQueue.TryDequeue(out var RecString))
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                // The end marker must match the whole line exactly; a line that
                                // only contains it is passed on to the checks below.
                                if (RecString.Equals("INF: End Of Full Status Report"))
                                {
                                    break;
                                }
                                else if (RecString.Contains("Application Firmware Version:"))
                                {
                                    // The branches are checked in order, so a line with both the
                                    // firmware label and "Date:" or "Time:" is treated as a
                                    // firmware line.
                                    Settings.LoggerInformation.ParseFirmwareVersionLine(RecString);
                                }
                                else if (RecString.Contains("Date:"))
                                {
                                    // Whichever of date or time arrives second completes the pair;
                                    // the combined text must fit "MM/dd/yyyy HH:mm:ss" exactly, or
                                    // PresentDateTime is left unset.
                                    SavedDate = RecString.Replace("Date:", "").Trim();
                                    if (SavedDate.Length > 0 && SavedTime.Length > 0)
                                        if (DateTime.TryParseExact(SavedDate + " " + SavedTime, "MM/dd/yyyy HH:mm:ss", Strings_Culture, System.Globalization.DateTimeStyles.None, out var ADateTime))
                                            Settings.LoggerInformation.PresentDateTime = ADateTime;
                                }
                                else if (RecString.Contains("Time:"))
                                {
                                    // Lines containing "Time:" are consumed here and never reach
                                    // the settings parsers, just like "Date:" lines above.
                                    SavedTime = RecString.Replace("Time:", "").Trim();
                                    if (SavedDate.Length > 0 && SavedTime.Length > 0)
                                        if (DateTime.TryParseExact(SavedDate + " " + SavedTime, "MM/dd/yyyy HH:mm:ss", Strings_Culture, System.Globalization.DateTimeStyles.None, out var ADateTime))
                                            Settings.LoggerInformation.PresentDateTime = ADateTime;
                                }
                                else
                                    // Read individual setting value
                                    Settings.ParseValue(RecString);
                            }
                        }
                    }

                    // Patch 1: Unique Delay from BLE is sent wrongly
                    switch (Settings.AttachedReader.ParamValue)
                    {
                        // For reader indices 0 and 2, UniqueMode and UniqueDelay are overwritten
                        // with their defaults, index 2 (Disabled) and 60 s; other readers keep the
                        // reported values. This also runs when no logger was detected.
                        case 0: // IS1001 
                            Settings.UniqueMode.ParamValue = Settings.UniqueMode.DefaultValue;
                            Settings.UniqueDelay.ParamValue = Settings.UniqueDelay.DefaultValue;
                            break;
                        case 2: // FS1001A
                            Settings.UniqueMode.ParamValue = Settings.UniqueMode.DefaultValue;
                            Settings.UniqueDelay.ParamValue = Settings.UniqueDelay.DefaultValue;
                            break;
                    }

                    return;
                }
                catch (Exception E)
                {
                    // Only the exception text is recorded; the error message otherwise comes from
                    // the detection flags.
                    Settings.ErrorMessage = "Exception while reading BLE Data Logger settings:\r\n" + E.Message;
                    return;
                }
                finally
                {
                    // Cancellation replaces any earlier message, including an exception text.
                    if (ct.IsCancellationRequested)
                        Settings.ErrorMessage = "Operation canceled.";

                    // The activity flag is cleared before OnComplete, so the caller sees the
                    // operation as finished when it gets the settings.
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(Settings);
                }

            });

            // Returned while the worker may still be waiting for quiet; the returned object must
            // stay attached until OnComplete fires.
            return CombinedRecData;

        }

        /// <summary>
        /// Returns a line handler that must be attached to the receive path; the worker reports a
        /// success flag and a message through OnComplete.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
        {
            // Captured by the worker and read in finally, so the outcome and message always reach
            // OnComplete.
            bool IsSuccess = false;
            string MessageStr = "Unknown error.";
            var RecQueue = new ConcurrentQueue<string>();

            // Prepare DorleLor Received Handler
            MainForm.DeviceManager_DataReceivedEventHandler CombinedRecData = (string AString) =>
            {
                RecQueue.Enqueue(AString);
            };

            // Start requesting in background thread
            Task.Factory.StartNew(() =>
            {
                try
                {
                    OnActiveChanged?.Invoke(true);

                    // Flush incoming messages
                    if (!ct.IsCancellationRequested)
                    {
                        // The lone carriage return is sent before flushing, so any reply to it is
                        // drained along with earlier lines.
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            // Each pass drains everything queued and then waits 100 ms; the flush
                            // ends only after a full 100 ms with no new line.
                            while (RecQueue.TryDequeue(out var _))
                            {
                            }

                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }

                    // Set the date
                    UInt16 command_success = 0x0000;
                    // Bit 0 records the date reply and bit 1 the time reply, so 3 means both were
                    // confirmed.
                    if (!ct.IsCancellationRequested)
                    {
                        var start_time = DateTime.Now;
                        // No culture is passed here; "." in the pattern is a literal, so the
                        // command reads like "LDS" plus month.day.year and a carriage return.
                        OnSendString?.Invoke("LDS" + ADateTime.ToString("MM.dd.yyyy\r"));
                        while (start_time.AddMilliseconds(5000) > DateTime.Now && !ct.IsCancellationRequested)
                        {
                            if (RecQueue.TryDequeue(out var AStringReceived))
                            {
                                if (AStringReceived.Contains("New Logger Date:"))
                                {
                                    // After the confirmation the loop keeps draining lines and
                                    // breaks the first time the queue is empty, or after 5000 ms.
                                    command_success = (ushort)(command_success | 0x0001);
                                }
                            }
                            else
                            {
                                if (command_success == 1)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }

                    // Set the time
                    if (!ct.IsCancellationRequested && command_success == 1)
                    {
                        // The time is only sent when the date was confirmed, so a missing date
                        // reply never leads to a time command.
                        var start_time = DateTime.Now;
                        // Invariant culture keeps ":" as the time separator, whereas a
                        // culture-dependent separator could change the command text.
                        OnSendString?.Invoke("LTS" + ADateTime.ToString("HH:mm:ss\r", System.Globalization.CultureInfo.InvariantCulture));
                        while (start_time.AddMilliseconds(5000) > DateTime.Now && !ct.IsCancellationRequested)
                        {
                            if (RecQueue.TryDequeue(out var AStringReceived))
                            {
                                if (AStringReceived.Contains("New Logger Time:"))
                                {
                                    command_success = (ushort)(command_success | 0x0002);
                                }
                            }
                            else
                            {
                                // As with the date, the loop exits on the first empty queue after
                                // both bits are set, or when the 5000 ms window closes.
                                if (command_success == 3)
                                    break;
                                else
                                    Thread.Sleep(50);
                            }
                        }
                    }

                    // Finish
                    if (command_success == 3)
                    {
                        // The success message formats the date with the current culture.
                        MessageStr = "BLE Data Logger date/time updated successfully.\r\nNew date/time: " + ADateTime.ToString("MM/dd/yyyy HH:mm:ss");
                        IsSuccess = true;
                    }
                    else if (command_success == 0)
                        MessageStr = "BLE Data Logger not responding.";
                    else
                        MessageStr = "BLE Data Logger stopped responding";

                    return;

                }
                catch (Exception E)
                {
                    // Exceptions leave IsSuccess false and carry the exception text to OnComplete.
                    MessageStr = "Exception while setting BLE Data Logger date/time:\r\n" + E.Message;
                    return;
                }
                finally
                {
                    // Cancellation replaces the message but leaves IsSuccess as it was, so a
                    // cancel after both replies can report success with this text.
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";

                    OnActiveChanged?.Invoke(false);
                    // Called on every path, including early returns and exceptions, after the
                    // activity flag is cleared.
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }

            });

            // Returned at once while the worker runs; the caller must route received lines to it
            // until OnComplete is invoked.
            return CombinedRecData;
        }

    }

}
