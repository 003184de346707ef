/*
 * Reads an RM310 reader's settings on a background task over a text channel.
 * StartReadingSettingsAsync returns a handler that the caller attaches to its data-received event,
 * and that handler pushes each incoming string into a concurrent queue which the task drains. The
 * task flushes stale input, then sends a query and parses "*W-" and "*B-" replies that follow the
 * "*Valbelio Panel Reader" banner. It then requests the unique delay and parses the "*U-" reply.
 * Values collect in a tSettings whose parameter objects also build the command strings for writing
 * settings, and the finally block passes that object to OnComplete.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CylaVan
{
    public class SettingsManager_RM310
    {
        /// <summary>
        /// The returned handler must be subscribed straight away, because the task starts before
        /// this method returns and any string received before subscription never reaches RecQueue.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString,
Action<bool> OnActiveChanged, Action<tSettings> OnComplete)
        {
            tSettings ASettings = new tSettings();
            ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();
            MainForm.DeviceManager_DataReceivedEventHandler DataReceivedEventHandler = AString => RecQueue.Enqueue(AString);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    String S;
                    DateTime StartTime;
                    bool IsComplete = false;
                    OnActiveChanged?.Invoke(true);
                    if (!ct.IsCancellationRequested)
                    {
                        // Sends a carriage return, then discards queued input until a 100 ms pause
                        // passes with nothing new arriving, so old replies are not parsed as
                        // answers to the query.
                        OnSendByte?.Invoke(0x0D);
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out S)) ;
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty) break;
                        }
                    }
                    if (!ct.IsCancellationRequested)
                    {
                        StartTime = DateTime.Now;
                        OnSendByte(0x04);
                        OnSendString?.Invoke("\rP");
                        // Polls for up to 5000 ms. It exits early only when the queue is empty,
                        // the banner has been seen, and both ReaderID and UniqueMode report
                        // detection.
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(5000) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out S))
                            {
                                try
                                {
                                    // Replies count only after the banner sets IsComplete. For
                                    // example, "*W-0A" has length 5, so "0A" goes to ReaderID, and
                                    // a nine-character "*B-" line passes its sixth character to
                                    // UniqueMode.
                                    if (S.Contains("*Valbelio Panel Reader")) IsComplete = true;
                                    else
                                      if (IsComplete && S.Length == 5 && S.Substring(0, 3).Equals("*W-")) ASettings.ReaderID.ParseValue(S.Substring(3, 2));
                                    else
                                      if (IsComplete && S.Length == 9 && S.Substring(0, 3).Equals("*B-")) ASettings.UniqueMode.ParseValue(S.Substring(5, 1));
                                }
                                catch { }
                            }
                            else if (IsComplete && ASettings.ReaderID.ParamDetected && ASettings.UniqueMode.ParamDetected) break;
                            else Thread.Sleep(50);
                        }
                    }
                    // The delay query runs only when the banner was seen, and it waits at most 500
                    // ms. For example, "*U-3C" yields a delay of 60.
                    if (IsComplete && !ct.IsCancellationRequested)
                    {
                        StartTime = DateTime.Now;
                        OnSendByte?.Invoke(0x1B);
                        OnSendByte?.Invoke(0x75);
                        while (!ct.IsCancellationRequested &&
                               StartTime.AddMilliseconds(500) > DateTime.Now)
                        {
                            if (RecQueue.TryDequeue(out S))
                            {
                                try
                                {
                                    if (S.Length == 5 && S.Substring(0, 3).Equals("*U-")) ASettings.UniqueDelay.ParseValue(S.Substring(3, 2));
                                }
                                catch { }
                            }
                            else if (ASettings.UniqueDelay.ParamDetected) break;
                            else Thread.Sleep(50);
                        }
                    }
                }
                catch (Exception E)
                {
                    // Any exception ends the sequence early, but the finally block still reports
                    // the partially filled settings.
                    ASettings.ErrorMessage = "Exception while reading RM310 reader settings:" + "\r\n" + E.Message;
                }
                finally
                {
                    // Cancellation replaces any earlier error text, so the caller sees only
                    // "Operation canceled.".
                    if (ct.IsCancellationRequested) ASettings.ErrorMessage = "Operation canceled.";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(ASettings);
                }
            });
            return DataReceivedEventHandler;
        }

        public class tAntennaID : SettingsManager_IntParam
        {
            public override string Title => "Antenna ID:";
            public override bool IsHex => true;
            public override decimal MinimumValue => 1;
            public override decimal MaximumValue => 255;
            public override decimal DefaultValue => 1;
            /// <summary>
            /// Writes the ID as two hex digits, so 10 becomes "W0A\r".
            /// </summary>
            public override string Command(decimal AValue) => "W" + ((int)AValue).ToString("X2") + "\r";

            public override void ParseValue(string AString)
            {
                try
                {
                    // Null or empty input leaves the value unchanged. Text that is not hex, or
                    // that exceeds FF, throws and is swallowed.
                    if (AString != null && AString.Length > 0) ParamValue = Convert.ToByte(AString, 16);
                }
                catch { }
            }

        }

        public class tUniqueMode : SettingsManager_ChoiceParam
        {
            public override string Title => "Detection Unique Mode:";
            public override decimal DefaultValue => 0;
            public override string[] Values => new string[] { "Send Once", "Send Continuously", "Send Twice", "Send Delay n" };
            public override string Command(decimal AValue)
            {
                // 0, 1 and 2 map to their own commands. Any other value, including 3, gets the
                // fourth command.
                if (AValue == 0) return "\rB8103CC\r";
                else if (AValue == 1) return "\rB8113CC\r";
                else if (AValue == 2) return "\rB8123CC\r";
                else return "\rB8133CC\r";
            }

            public override void ParseValue(string AString)
            {
                try
                {
                    // Only "0" to "3" change the value. A null input throws inside the try and is
                    // ignored.
                    if (AString.Equals("0")) ParamValue = 0;
                    else if (AString.Equals("1")) ParamValue = 1;
                    else if (AString.Equals("2")) ParamValue = 2;
                    else if (AString.Equals("3")) ParamValue = 3;
                }
                catch { }
            }
        }

        public class tUniqueDelay : SettingsManager_IntParam
        {
            public override string Title => "Detection Unique Delay in Minutes:";
            public override decimal MinimumValue => 1;
            public override decimal MaximumValue => 60;
            public override decimal DefaultValue => 60;
            /// <summary>
            /// Prefixes byte 0x1B, so 60 becomes that byte followed by "U3C\r".
            /// </summary>
            public override string Command(decimal AValue) => Encoding.UTF8.GetString(new byte[] { 0x1B }) + "U" + ((int)AValue).ToString("X2") + "\r";

            public override void ParseValue(string AString)
            {
                try
                {
                    // Unlike tAntennaID, there is no null or empty check, so such input simply
                    // throws and is caught.
                    ParamValue = Convert.ToByte(AString, 16);
                }
                catch { }
            }

        }

        public class tSettings
        {
            public tAntennaID ReaderID = new tAntennaID();
            public tUniqueMode UniqueMode = new tUniqueMode();
            public tUniqueDelay UniqueDelay = new tUniqueDelay();
            private List<SettingsManager_BaseParam> ParamsList;
            public tSettings()
            {
                // The list holds the same instances as the public fields, so the aggregate
                // properties reflect whatever the reading task parsed into those fields.
                ParamsList = new List<SettingsManager_BaseParam>() { ReaderID, UniqueMode, UniqueDelay };
            }
            public bool AllDetected => ParamsList.All(x => x.ParamDetected);
            public bool AnyDetected => ParamsList.Any(x => x.ParamDetected);
            public bool AllValid => ParamsList.All(x => x.ParamValid);

            public void ParseValue(string AString)
            {
                // Hands the same string to every parameter, and each one applies its own parsing
                // to it.
                foreach(var P in ParamsList) P.ParseValue(AString);
            }

            private string errorMessage = String.Empty;
            public string ErrorMessage
            {
                get
                {
                    // An explicitly set message takes precedence. Otherwise the text depends on
                    // detection: nothing detected means no response, and partial detection means a
                    // wrong reader type or firmware.
                    if (errorMessage.Length > 0) return errorMessage;
                    else
                    if (!AnyDetected) return "Attached RM310 reader not responding.";
                    else
                    if (!AllDetected) return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";
                    else return "Some RM310 reader settings were reported not available.";
                }
                // Setting an empty string makes the getter fall back to the detection-based
                // messages.
                set
                {
                    errorMessage = value;
                }
            }
        }
    }
}
