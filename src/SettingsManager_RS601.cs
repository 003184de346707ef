/*
 * Runs two background conversations with an RS601 reader: reading all of its settings, and setting
 * its clock. It also holds the parameter types that describe each setting. Each Start method
 * returns a handler that only pushes incoming strings onto a private queue. The caller must route
 * the device's received lines to that handler, while a worker task sends commands through the
 * supplied callbacks and polls the queue with timeouts. Both tasks first wait for the line to go
 * quiet, then step through their commands in a fixed order, and end in a finally block that
 * reports inactive and calls the completion callback. Settings replies are decoded bit by bit into
 * a tSettings object, whose Get methods pack the same fields back with the same masks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CylaVan
{
    /// <summary>
    /// Only static entry points and nested types; all state for one operation lives in the locals
    /// captured by its handler and task, so two running operations never share a queue.
    /// </summary>
    public class SettingsManager_RS601
    {
        /// <summary>
        /// Starts the settings read and returns the handler that feeds it. The task runs three
        /// steps in order: wait for silence, send the settings query and decode replies for up to 5
        /// s, then a short version query. In its finally block it calls OnActiveChanged(false) and
        /// then OnComplete with the tSettings it filled, so completion is reported after an
        /// exception or cancellation too.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<tSettings> OnComplete)
        {
            // Filled in place by the worker and handed to OnComplete; any field the reader never
            // reports keeps the value its parameter object was constructed with.
            tSettings ASettings = new tSettings();
            // Bridges the thread that raises the data event and the worker task; ConcurrentQueue
            // lets the handler enqueue while the worker dequeues without any lock.
            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            // The handler does nothing but enqueue, so it returns at once on the caller's event
            // thread; all parsing happens on the worker.
            MainForm.DeviceManager_DataReceivedEventHandler Result = (string AString) =>
            {
                RecQueue.Enqueue(AString);
            };
            // Work starts immediately, before this method returns the handler, so the caller
            // should attach the returned handler right away; lines that arrive before it is
            // attached are never queued.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    string ReceivedString;
                    DateTime StartTime;
                    // Stays false until the banner line arrives; it gates the decoding of every
                    // later line and decides whether the version step runs at all.
                    bool InSettingsMode = false;

                    OnActiveChanged?.Invoke(true);

                    // -----------------------------------
                    // ----- Wait for Silence state ------
                    // -----------------------------------
                    if (!ct.IsCancellationRequested)
                    {
                        // A lone carriage-return byte, the same "\r" the date-time method sends at
                        // this point, provokes any pending output. The loop then drains the queue,
                        // sleeps 100 ms and repeats until a 100 ms pause passes with nothing new
                        // queued, so stale lines can't be taken as replies to the query.
                        OnSendByte?.Invoke(0x0D);
                        do
                        {
                            // Breaking here leaves the do-while at once, and every later step is
                            // skipped by its own cancellation check.
                            if (ct.IsCancellationRequested) break;
                            while (RecQueue.TryDequeue(out _)) { }
                            Thread.Sleep(100);
                        }
                        while (!RecQueue.IsEmpty);
                    }

                    // -----------------------------
                    // ----- Read All Settings -----
                    // -----------------------------
                    if (!ct.IsCancellationRequested)
                    {
                        StartTime = DateTime.Now;
                        // The query is prefixed with "\r"; every line up to the banner is
                        // discarded below, so echoes and prompts do not disturb decoding.
                        OnSendString?.Invoke("\rP");
                        // Runs for at most 5 s. It ends earlier only on cancellation or on the
                        // "*F-" line, so a reader that never sends that line costs the full
                        // timeout.
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                // A malformed line, such as one with non-hex digits, throws inside
                                // Parse or Convert; the catch below swallows it and the loop moves
                                // on to the next line, leaving earlier decoded values in place.
                                try
                                {
                                    if (!InSettingsMode)
                                    {
                                        // If the banner never comes, nothing is decoded and the
                                        // version step is skipped, so ErrorMessage later falls
                                        // back to the detection-based text.
                                        if (ReceivedString.Contains("*Valbelio Portable Reader")) InSettingsMode = true;
                                        continue;
                                    }
                                    // Each reply is recognised by its exact total length plus its
                                    // three-character prefix, so the length fixes how many digits
                                    // follow. "*A-" carries one decimal digit; for example, "*A-3"
                                    // gives a read time of 3.
                                    if (ReceivedString.Length == 4 && ReceivedString.Substring(0, 3).Equals("*A-"))
                                    {
                                        ASettings.ReadTime.ParamValue = Int32.Parse(ReceivedString.Replace("*A-", ""));
                                    }
                                    else if (ReceivedString.Length == 5 && ReceivedString.Substring(0, 3).Equals("*Z-"))
                                    {
                                        // Two hex digits: the high nibble selects the date format
                                        // and the low nibble the separator. For example, "*Z-11"
                                        // gives 0x11; 0x10 is index 1 (MMDDYY) and 0x01 is index 1
                                        // (the dot separator).
                                        byte Z = Convert.ToByte(ReceivedString.Replace("*Z-", ""), 16);
                                        for (int i = 0; i < tDateFormat.Commands.Length; i++)
                                        {
                                            // The value assigned is the array position, not the
                                            // raw nibble; a nibble with no matching entry leaves
                                            // the parameter unchanged.
                                            if (tDateFormat.Commands[i] == (Z & 0xF0))
                                                ASettings.DateFormat.ParamValue = i;
                                        }
                                        for (int i = 0; i < tDateSeparator.Commands.Length; i++)
                                        {
                                            if (tDateSeparator.Commands[i] == (Z & 0x0F))
                                                ASettings.DateSeparator.ParamValue = i;
                                        }
                                    }
                                    else if (ReceivedString.Length == 5 && ReceivedString.Substring(0, 3).Equals("*O-"))
                                    {
                                        // The raw byte is stored as the number of seconds; for
                                        // example, "*O-1E" gives 30.
                                        byte V = Convert.ToByte(ReceivedString.Replace("*O-", ""), 16);
                                        ASettings.PowerOffTime.ParamValue = V;
                                    }
                                    else if (ReceivedString.Length == 7 && ReceivedString.Substring(0, 3).Equals("*I-"))
                                    {
                                        // Four hex digits hold six single-bit flags: bit 0, bit 5,
                                        // bit 8, bit 10, bit 12 and bit 14. For example, "*I-1101"
                                        // gives 0x1101, which sets PowerOnReadState, BeeperMode
                                        // and DateTimeFormat to 1 and leaves ReadMode 0 and both
                                        // toggles false.
                                        uint I = Convert.ToUInt32(ReceivedString.Replace("*I-", ""), 16);
                                        ASettings.PowerOnReadState.ParamValue = I & 0x01;
                                        ASettings.PowerSerialMessage.ParamValue = ((I & 0x20) != 0);
                                        ASettings.BeeperMode.ParamValue = (I >> 8) & 0x01;
                                        ASettings.ReadMode.ParamValue = (I >> 10) & 0x01;
                                        ASettings.DateTimeFormat.ParamValue = (I >> 12) & 0x01;
                                        ASettings.WirelessSync.ParamValue = ((I & 0x4000) != 0);
                                    }
                                    else if (ReceivedString.Length == 5 && ReceivedString.Substring(0, 3).Equals("*Y-"))
                                    {
                                        // Single-bit flags in bits 0, 2, 4, 5 and 6. For example,
                                        // "*Y-35" gives 0x35 (bits 0, 2, 4 and 5), so LCDFormat
                                        // and LCDCountryCode become 1, LastTag and LCDLeadingZeros
                                        // become true, and FHADisplay stays false.
                                        byte Y = Convert.ToByte(ReceivedString.Replace("*Y-", ""), 16);
                                        ASettings.LCDFormat.ParamValue = Y & 0x01;
                                        ASettings.LastTag.ParamValue = ((Y & 0x04) != 0);
                                        ASettings.LCDCountryCode.ParamValue = (Y >> 4) & 0x01;
                                        ASettings.LCDLeadingZeros.ParamValue = ((Y & 0x20) != 0);
                                        ASettings.FHADisplay.ParamValue = ((Y & 0x40) != 0);
                                    }
                                    else if (ReceivedString.Length == 5 && ReceivedString.Substring(0, 3).Equals("*S-"))
                                    {
                                        // Only the low three bits carry the bit rate, and
                                        // tBitRate.Commands holds 1 to 7, so the index is the
                                        // value minus one. For example, "*S-04" gives index 3
                                        // ("9600"); a value of 0 matches nothing.
                                        byte S = Convert.ToByte(ReceivedString.Replace("*S-", ""), 16);
                                        for (int i = 0; i < tBitRate.Commands.Length; i++)
                                        {
                                            if (tBitRate.Commands[i] == (S & 0x07))
                                                ASettings.BitRate.ParamValue = i;
                                        }
                                    }
                                    else if (ReceivedString.Length == 9 && ReceivedString.Substring(0, 3).Equals("*B-"))
                                    {
                                        // Six hex digits. Bits 16, 18, 19, 22 and 23 and bits 8 to
                                        // 11, 14 and 15 are single flags; the low byte holds three
                                        // multi-bit choices, each decoded below by its own mask.
                                        // The masks match those GetBParamValue uses to encode.
                                        uint B = Convert.ToUInt32(ReceivedString.Replace("*B-", ""), 16);
                                        ASettings.TransmitFormat.ParamValue = ((B & 0x000010000) != 0) ? 1 : 0;
                                        ASettings.SendDuplicates.ParamValue = ((B & 0x000040000) != 0);
                                        ASettings.SendTimestamp.ParamValue = ((B & 0x000080000) != 0);
                                        ASettings.DataBlockFlag.ParamValue = ((B & 0x000400000) != 0);
                                        ASettings.ExtendedCode.ParamValue = ((B & 0x000800000) != 0);
                                        ASettings.SendCountryCode.ParamValue = ((B & 0x0000100) != 0) ? 1 : 0;
                                        ASettings.SendLeadingZeros.ParamValue = ((B & 0x0000200) != 0);
                                        ASettings.RawFormat.ParamValue = ((B & 0x0000400) != 0);
                                        ASettings.SendCommandPrompt.ParamValue = ((B & 0x0000800) != 0);
                                        ASettings.RetaggingCounter.ParamValue = ((B & 0x0004000) != 0);
                                        ASettings.UserCode.ParamValue = ((B & 0x0008000) != 0);
                                        for (int i = 0; i < tInitialCharacter.Commands.Length; i++)
                                        {
                                            // Bits 0 to 2 select the initial character; Commands
                                            // only covers 0 to 4, so values 5 to 7 leave the
                                            // parameter unchanged.
                                            if (tInitialCharacter.Commands[i] == (B & 0x00000007))
                                                ASettings.InitialCharacter.ParamValue = i;
                                        }
                                        for (int i = 0; i < tRecordDelimiter.Commands.Length; i++)
                                        {
                                            // Bits 3, 4 and 7 together pick the delimiter, and
                                            // mask 0x98 keeps exactly those. For example, a low
                                            // byte of 0x84 gives 0x80, which is index 4 ("None").
                                            if (tRecordDelimiter.Commands[i] == (B & 0x00000098))
                                                ASettings.RecordDelimiter.ParamValue = i;
                                        }
                                        for (int i = 0; i < tTagTypeIdentifier.Commands.Length; i++)
                                        {
                                            // Bits 5 and 6 pick the identifier style; a result of
                                            // 0x60 matches no entry and leaves the parameter
                                            // unchanged.
                                            if (tTagTypeIdentifier.Commands[i] == (B & 0x00000060))
                                                ASettings.TagTypeIdentifier.ParamValue = i;
                                        }
                                    }
                                    else if (ReceivedString.Length == 7 && ReceivedString.Substring(0, 3).Equals("*F-"))
                                    {
                                        // "*F-" marks the end of the settings dump; its own digits
                                        // are not used.
                                        break;
                                    }
                                }
                                catch { continue; }
                            }
                            else
                            {
                                // The queue is empty, so the worker sleeps 50 ms before polling
                                // again; this keeps the timeout loop from spinning.
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // --------------------------------
                    // ----- Read Version Settings ----
                    // --------------------------------
                    if (InSettingsMode && !ct.IsCancellationRequested)
                    {
                        // Sends two raw bytes as a separate query and waits up to 500 ms for a
                        // five-character "*U-" reply. The reply only ends the wait and its value
                        // isn't stored, so the visible effect is that the line is consumed.
                        StartTime = DateTime.Now;
                        OnSendByte?.Invoke(0x1B);
                        OnSendByte?.Invoke(0x75);
                        while (!ct.IsCancellationRequested && StartTime.AddMilliseconds(500) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                try
                                {
                                    if (ReceivedString.Length == 5 && ReceivedString.Substring(0, 3).Equals("*U-"))
                                    {
                                        break;
                                    }
                                }
                                catch { continue; }
                            }
                            else
                            {
                                Thread.Sleep(50);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Stored as an explicit message, so the ErrorMessage getter returns it ahead
                    // of any detection-based text.
                    ASettings.ErrorMessage = "Exception while reading RS601 reader settings:\r\n" + e.Message;
                }
                finally
                {
                    // Cancellation overrides any message set earlier, including one from an
                    // exception.
                    if (ct.IsCancellationRequested)
                    {
                        ASettings.ErrorMessage = "Operation canceled.";
                    }
                    // The inactive notice is sent before OnComplete, so a completion callback can
                    // rely on the activity indicator already being cleared.
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(ASettings);
                }
            });
            return Result;
        }

        public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<string> OnStstusMessage, Action<bool, string> OnComplete)
        {
            bool IsSuccess = false;
            string MessageStr = "Unknown error.";
            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler Result = (string AString) =>
            {
                RecQueue.Enqueue(AString);
            };
            Task.Factory.StartNew(() =>
            {
                try
                {
                    string ReceivedString;
                    DateTime StartTime;
                    UInt16 ResultState = 0x0000;

                    OnActiveChanged?.Invoke(true);

                    OnStstusMessage?.Invoke("Synchronizing reader date and time from computer clock");

                    // -----------------------------------
                    // ----- Wait for Silence state ------
                    // -----------------------------------
                    if (!ct.IsCancellationRequested)
                    {
                        // Sends "\r" and then waits for 100 ms of silence, draining the queue so
                        // leftover lines can't be mistaken for acknowledgements.
                        OnSendString?.Invoke("\r");
                        do
                        {
                            if (ct.IsCancellationRequested) break;
                            while (RecQueue.TryDequeue(out _)) { }
                            Thread.Sleep(100);
                        }
                        while (!RecQueue.IsEmpty);
                    }

                    // ----------------------------------
                    // ----- Disable Data Packing -------
                    // ----------------------------------
                    if (!ct.IsCancellationRequested)
                    {
                        OnStstusMessage?.Invoke("Configuring reader settings");
                        StartTime = DateTime.Now;
                        // By the Z decoding in the settings reader, 0x10 is date format index 1
                        // (MMDDYY) with the first separator, which matches the "MMddyy" date sent
                        // below.
                        OnSendString?.Invoke("Z10\r");
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                // Only an exact echo counts; any other line is consumed and
                                // ignored.
                                if (ReceivedString.Equals("*Z-10"))
                                {
                                    ResultState |= 0x0001;
                                }
                            }
                            else
                            {
                                // The early exit is tested only when the queue is empty, so every
                                // reply already queued is consumed before the next command goes
                                // out; otherwise a late acknowledgement would be read by the next
                                // step.
                                if (ResultState == 0x0001) break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // ------------------------------------
                    // ----- Set Timestamp Not In Use -----
                    // ------------------------------------
                    if (ResultState == 0x0001 && !ct.IsCancellationRequested)
                    {
                        // Runs only when step one succeeded. "I0000" clears every bit the reader
                        // decoding takes from "*I-", including bit 12, which is DateTimeFormat
                        // index 0 ("12 Hrs am/pm"), the form the time command below uses.
                        StartTime = DateTime.Now;
                        OnSendString?.Invoke("I0000\r");
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                if (ReceivedString.Equals("*I-0000"))
                                {
                                    ResultState |= 0x0002;
                                }
                            }
                            else
                            {
                                if (ResultState == 0x0003) break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // -------------------------
                    // ----- Set the Date ------
                    // -------------------------
                    if (ResultState == 0x0003 && !ct.IsCancellationRequested)
                    {
                        OnStstusMessage?.Invoke("Setting reader date");
                        StartTime = DateTime.Now;
                        // The command is "D" followed by a two-digit month, day and year, then a
                        // carriage return, in the order that "Z10" selected above.
                        OnSendString?.Invoke("D" + ADateTime.ToString("MMddyy") + "\r");
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                // Both "*T-" and "*D-" must be seen after the date command;
                                // Contains is used, so any line containing either marker counts.
                                if (ReceivedString.Contains("*T-"))
                                {
                                    ResultState |= 0x0004;
                                }
                                else if (ReceivedString.Contains("*D-"))
                                {
                                    ResultState |= 0x0008;
                                }
                            }
                            else
                            {
                                // Leaves early only once both date replies are in, after the queue
                                // has been fully drained.
                                if (ResultState == 0x000F) break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // -----------------------
                    // ----- Set Time --------
                    // -----------------------
                    if (ResultState == 0x000F && !ct.IsCancellationRequested)
                    {
                        OnStstusMessage?.Invoke("Setting reader time");
                        StartTime = DateTime.Now;
                        // The "t" specifier gives the first letter of the AM/PM designator, and it
                        // is lowercased. For example, 14:05:09 is sent as "T020509p". The
                        // invariant culture is used so the suffix is always 'a' or 'p'.
                        OnSendString?.Invoke("T" + ADateTime.ToString("hhmmsst", CultureInfo.InvariantCulture).ToLower() + "\r");
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out ReceivedString))
                            {
                                // Same two markers as the date step, recorded in the next two
                                // bits, so the date-step replies can't satisfy this step.
                                if (ReceivedString.Contains("*T-"))
                                {
                                    ResultState |= 0x0010;
                                }
                                else if (ReceivedString.Contains("*D-"))
                                {
                                    ResultState |= 0x0020;
                                }
                            }
                            else
                            {
                                if (ResultState == 0x003F) break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // 0x3F means every step was acknowledged. 0x0000 means not even the first echo
                    // arrived. Any other value means the reader answered and then fell silent
                    // mid-sequence; for example, 0x0003 means the date replies never both arrived.
                    if (ResultState == 0x003F)
                    {
                        MessageStr = "Reader date/time updated successfully.";
                        IsSuccess = true;
                    }
                    else if (ResultState == 0x0000)
                    {
                        MessageStr = "Reader not responding.";
                    }
                    else
                    {
                        MessageStr = "Reader stopped responding";
                    }
                }
                catch (Exception e)
                {
                    MessageStr = "Exception while setting reader date/time:\r\n" + e.Message;
                }
                finally
                {
                    // Cancellation replaces whatever message was set, but IsSuccess keeps its
                    // value.
                    if (ct.IsCancellationRequested)
                    {
                        MessageStr = "Operation canceled";
                    }
                    // The inactive notice comes before OnComplete, as in the settings read.
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            });
            return Result;
        }

        /// <summary>
        /// The single-digit range 1 to 9 matches the one-digit "*A-" reply the reader sends.
        /// </summary>
        public class tReadTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Read Time in Seconds:"; } }
            public override decimal MinimumValue => 1;
            public override decimal MaximumValue => 9;
            public override decimal DefaultValue => 3;
        }
        /// <summary>
        /// Commands runs parallel to Values: the array position is the ParamValue and the entry is
        /// that choice's high-nibble value within the Z byte, used both to decode and to encode.
        /// </summary>
        public class tDateFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Date Format:"; } }
            public override decimal DefaultValue => 1;
            public override string[] Values => new string[] { "DDMMYY", "MMDDYY", "YYMMDD" };
            public static byte[] Commands = new byte[] { 0x00, 0x10, 0x20 };
        }
        /// <summary>
        /// Parallel to Values like tDateFormat.Commands, but these entries occupy the low nibble of
        /// the Z byte, so the two can be ORed without overlap.
        /// </summary>
        public class tDateSeparator : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Date Separator:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "' / '", "' . '", "' - '" };
            public static byte[] Commands = new byte[] { 0x00, 0x01, 0x02 };
        }
        /// <summary>
        /// Limits and a step of 5 seconds for this setting; values decoded from "*O-" are stored as
        /// the raw byte.
        /// </summary>
        public class tPowerOffTime : SettingsManager_IntParam
        {
            public override string Title { get { return "Power Off Time in Seconds:"; } }
            public override decimal MinimumValue => 20;
            public override decimal MaximumValue => 255;
            public override decimal DefaultValue => 30;
            public override decimal IncrementValue => 5;
        }
        public class tBeeperMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Beeper Mode:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "Every Read", "First Read" };
        }
        public class tReadMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Read Mode:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "Requested", "Continuous" };
        }
        public class tDateTimeFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Date Time Format:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "12 Hrs am/pm", "24 Hrs" };
        }
        public class tWirelessSync : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Wireless Synchronization:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        public class tPowerOnReadState : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Power-On Read State:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "Standby", "Read" };
        }
        public class tPowerSerialMessage : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Power Un/Down Serial Message:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Mapped to bit 0 of the Y value.
        /// </summary>
        public class tLCDFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "LCD Format:"; } }
            public override decimal DefaultValue => 1;
            public override string[] Values => new string[] { "DEC", "HEX" };
        }
        /// <summary>
        /// Boolean toggle mapped to bit 2 of the Y value.
        /// </summary>
        public class tLastTag : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Last Tag:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Used twice in tSettings: once for bit 4 of the Y value and once for bit 8 of the B
        /// value.
        /// </summary>
        public class tCountryCode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Country Code:"; } }
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "ISO 3166 Alphanumeric", "Numeric" };
        }
        /// <summary>
        /// Used twice in tSettings: once for bit 5 of the Y value and once for bit 9 of the B
        /// value.
        /// </summary>
        public class tLeadingZeros : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Leading Zeros:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 6 of the Y value.
        /// </summary>
        public class tFHADisplay : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "F/H/A Display:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Commands 1 to 7 fill the low three bits of the S value and run parallel to Values, so
        /// the default index 3 encodes as 0x04 ("9600").
        /// </summary>
        public class tBitRate : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Bit Rate:"; } }
            public override decimal DefaultValue => 3;
            public override string[] Values => new string[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600" };
            public static byte[] Commands = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 };
        }
        /// <summary>
        /// Mapped to bit 16 of the B value.
        /// </summary>
        public class tTransmitFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Transmit Format:"; } }
            public override decimal DefaultValue => 1;
            public override string[] Values => new string[] { "DEC", "HEX" };
        }
        /// <summary>
        /// Boolean toggle mapped to bit 18 of the B value.
        /// </summary>
        public class tSendDuplicates : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Send Duplicates:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 19 of the B value.
        /// </summary>
        public class tSendTimestamp : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Send Timestamp:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 22 of the B value.
        /// </summary>
        public class tDataBlockFlag : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Data Block Flag:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 23 of the B value.
        /// </summary>
        public class tExtendedCode : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Extended Code:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 10 of the B value.
        /// </summary>
        public class tRawFormat : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Raw Format:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 11 of the B value.
        /// </summary>
        public class tSendCommandPrompt : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Send Command Prompt:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 14 of the B value.
        /// </summary>
        public class tRetaggingCounter : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Retagging Counter:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Boolean toggle mapped to bit 15 of the B value.
        /// </summary>
        public class tUserCode : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "User Code:"; } }
            public override string[] Values => new string[] { "Disabled", "Enabled" };
            public override string Command(bool AValue) { return ""; }
        }
        /// <summary>
        /// Entries fill bits 0 to 2 of the B value and run parallel to Values; "None" is 0x04.
        /// </summary>
        public class tInitialCharacter : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Initial Character:"; } }
            public override decimal DefaultValue => 4;
            public override string[] Values => new string[] { "' # '", "' L '", "' X '", "' G '", "None" };
            public static uint[] Commands = new uint[] { 0x00000000, 0x00000001, 0x00000002, 0x00000003, 0x00000004 };
        }
        /// <summary>
        /// Entries use only bits 3, 4 and 7, the bits that mask 0x98 keeps when decoding; "None"
        /// and the dot both set bit 7.
        /// </summary>
        public class tRecordDelimiter : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Record Delimiter Character:"; } }
            public override decimal DefaultValue => 5;
            public override string[] Values => new string[] { "TAB", "' ; '", "' , '", "SPACE", "None", "' . '" };
            public static uint[] Commands = new uint[] { 0x00000000, 0x00000008, 0x00000010, 0x00000018, 0x00000080, 0x00000088 };
        }
        /// <summary>
        /// Entries use only bits 5 and 6, so they never collide with the other two low-byte choices
        /// when ORed together.
        /// </summary>
        public class tTagTypeIdentifier : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Tag Type Identifier Style:"; } }
            public override decimal DefaultValue => 2;
            public override string[] Values => new string[] { "Valbelio", "TIRIS", "None" };

            public static uint[] Commands = new uint[] { 0x00000000, 0x00000020, 0x00000040 };
        }
        /// <summary>
        /// Holds one parameter object per reader setting, plus an optional error message; the
        /// settings read fills it, and the Get methods pack it back into reader values.
        /// </summary>
        public class tSettings
        {
            public tReadTime ReadTime = new tReadTime();
            public tDateFormat DateFormat = new tDateFormat();
            public tDateSeparator DateSeparator = new tDateSeparator();
            public tPowerOffTime PowerOffTime = new tPowerOffTime();
            public tBeeperMode BeeperMode = new tBeeperMode();
            public tReadMode ReadMode = new tReadMode();
            public tDateTimeFormat DateTimeFormat = new tDateTimeFormat();
            public tWirelessSync WirelessSync = new tWirelessSync();
            public tPowerOnReadState PowerOnReadState = new tPowerOnReadState();
            public tPowerSerialMessage PowerSerialMessage = new tPowerSerialMessage();
            public tLCDFormat LCDFormat = new tLCDFormat();
            public tLastTag LastTag = new tLastTag();
            public tCountryCode LCDCountryCode = new tCountryCode();
            public tLeadingZeros LCDLeadingZeros = new tLeadingZeros();
            public tFHADisplay FHADisplay = new tFHADisplay();
            public tBitRate BitRate = new tBitRate();
            public tTransmitFormat TransmitFormat = new tTransmitFormat();
            public tSendDuplicates SendDuplicates = new tSendDuplicates();
            public tSendTimestamp SendTimestamp = new tSendTimestamp();
            public tDataBlockFlag DataBlockFlag = new tDataBlockFlag();
            public tExtendedCode ExtendedCode = new tExtendedCode();
            public tCountryCode SendCountryCode = new tCountryCode();
            public tLeadingZeros SendLeadingZeros = new tLeadingZeros();
            public tRawFormat RawFormat = new tRawFormat();
            public tSendCommandPrompt SendCommandPrompt = new tSendCommandPrompt();
            public tRetaggingCounter RetaggingCounter = new tRetaggingCounter();
            public tUserCode UserCode = new tUserCode();
            public tInitialCharacter InitialCharacter = new tInitialCharacter();
            public tRecordDelimiter RecordDelimiter = new tRecordDelimiter();
            public tTagTypeIdentifier TagTypeIdentifier = new tTagTypeIdentifier();

            /// <summary>
            /// Holds every parameter field so the aggregate checks and ParseValue can walk them all
            /// in one loop.
            /// </summary>
            private List<SettingsManager_BaseParam> ParamsList;

            private string errorMessage = string.Empty;

            /// <summary>
            /// Field initializers run before this body, so every field is already constructed when
            /// the list is built; the list holds all 30 parameters.
            /// </summary>
            public tSettings()
            {
                ParamsList = new List<SettingsManager_BaseParam>()
                {
                    ReadTime,
                    DateFormat, DateSeparator, PowerOffTime, BeeperMode, ReadMode, DateTimeFormat, WirelessSync, PowerOnReadState, PowerSerialMessage, LCDFormat, LastTag, LCDCountryCode, LCDLeadingZeros, FHADisplay, BitRate, TransmitFormat, SendDuplicates, SendTimestamp, DataBlockFlag, ExtendedCode, SendCountryCode, SendLeadingZeros, RawFormat, SendCommandPrompt, RetaggingCounter, UserCode, InitialCharacter, RecordDelimiter, TagTypeIdentifier
                };
            }

            /// <summary>
            /// ORs the date-format high nibble with the separator low nibble; for example, indexes
            /// 1 and 1 give 0x10 | 0x01 = 0x11. An index outside either Commands array throws, and
            /// the catch returns 0.
            /// </summary>
            public byte GetDateTimeParamValue()
            {
                try
                {
                    return (byte)((byte)(0 | tDateFormat.Commands[(int)DateFormat.ParamValue]) | tDateSeparator.Commands[(int)DateSeparator.ParamValue]);
                }
                catch { return 0; }
            }
            /// <summary>
            /// The inverse of the "*I-" decoding: each nonzero choice or true toggle sets the same
            /// bit the reader sets. For example, BeeperMode 1 plus PowerOnReadState 1 gives 0x0101.
            /// </summary>
            public UInt16 GetIParamValue()
            {
                try
                {
                    UInt16 I = 0;
                    if (BeeperMode.ParamValue != 0) I |= 0x0100;
                    if (ReadMode.ParamValue != 0) I |= 0x0400;
                    if (DateTimeFormat.ParamValue != 0) I |= 0x1000;
                    if (WirelessSync.ParamValue) I |= 0x4000;
                    if (PowerOnReadState.ParamValue != 0) I |= 0x0001;
                    if (PowerSerialMessage.ParamValue) I |= 0x0020;
                    return I;
                }
                catch { return 0; }
            }
            /// <summary>
            /// The inverse of the "*Y-" decoding; for example, LCDFormat 1 with LastTag true gives
            /// 0x05.
            /// </summary>
            public byte GetYParamValue()
            {
                try
                {
                    byte Y = 0;
                    if (LCDFormat.ParamValue != 0) Y |= 0x01;
                    if (LastTag.ParamValue) Y |= 0x04;
                    if (LCDCountryCode.ParamValue != 0) Y |= 0x10;
                    if (LCDLeadingZeros.ParamValue) Y |= 0x20;
                    if (FHADisplay.ParamValue) Y |= 0x40;
                    return Y;
                }
                catch { return 0; }
            }
            /// <summary>
            /// Looks up the bit rate entry by index; index 3 gives 0x04, and an out-of-range index
            /// returns 0 through the catch.
            /// </summary>
            public byte GetSParamValue()
            {
                try
                {
                    return (byte)(0 | tBitRate.Commands[(int)BitRate.ParamValue]);
                }
                catch { return 0; }
            }
            /// <summary>
            /// Sets the single-bit flags, then ORs in the three low-byte choices, whose bit ranges
            /// do not overlap. For example, TransmitFormat 1, InitialCharacter 4, RecordDelimiter 5
            /// and TagTypeIdentifier 2 give 0x10000 | 0x04 | 0x88 | 0x40 = 0x000100CC. Any index
            /// outside its array returns 0 for the whole value.
            /// </summary>
            public uint GetBParamValue()
            {
                try
                {
                    uint B = 0;
                    if (TransmitFormat.ParamValue != 0) B |= 0x00010000;
                    if (SendDuplicates.ParamValue) B |= 0x00040000;
                    if (SendTimestamp.ParamValue) B |= 0x00080000;
                    if (DataBlockFlag.ParamValue) B |= 0x00400000;
                    if (ExtendedCode.ParamValue) B |= 0x00800000;
                    if (SendCountryCode.ParamValue != 0) B |= 0x00000100;
                    if (SendLeadingZeros.ParamValue) B |= 0x00000200;
                    if (RawFormat.ParamValue) B |= 0x00000400;
                    if (SendCommandPrompt.ParamValue) B |= 0x00000800;
                    if (RetaggingCounter.ParamValue) B |= 0x00004000;
                    if (UserCode.ParamValue) B |= 0x00008000;
                    B |= tInitialCharacter.Commands[(int)InitialCharacter.ParamValue];
                    B |= tRecordDelimiter.Commands[(int)RecordDelimiter.ParamValue];
                    B |= tTagTypeIdentifier.Commands[(int)TagTypeIdentifier.ParamValue];
                    return B;
                }
                catch { return 0; }
            }

            /// <summary>
            /// ParamDetected and ParamValid are read from each parameter object in ParamsList, so
            /// these aggregates reflect whatever those objects report.
            /// </summary>
            public bool AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            public bool AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public bool AllValid { get { return ParamsList.All(x => x.ParamValid); } }

            /// <summary>
            /// Offers the same string to every parameter in turn; each parameter decides for itself
            /// whether the string applies to it.
            /// </summary>
            public void ParseValue(string AString)
            {
                foreach (var item in ParamsList)
                {
                    item.ParseValue(AString);
                }
            }

            /// <summary>
            /// An explicitly set message takes priority. Otherwise the text is derived from
            /// detection: no parameter detected, only some detected, or else a generic availability
            /// message; AllValid is not consulted here.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    if (errorMessage.Length > 0) return errorMessage;
                    if (!AnyDetected) return "RS601 reader not responding.";
                    if (!AllDetected) return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";
                    return "Some RS601 reader settings were reported not available.";
                }
                set { errorMessage = value; }
            }
        }
    }
}
