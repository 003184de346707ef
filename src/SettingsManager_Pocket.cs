/*
 * Drives a reader through its text console to read three on/off settings, download or erase its
 * memory, or set one toggle. Each static Start method builds its own queue, returns a handler that
 * only enqueues received lines, and starts a background task that consumes that queue. The task
 * sends "x", waits for the incoming lines to go quiet, sends ESC and waits up to 5 s for the
 * console banner, then sends its command letter and waits up to 5 s for the expected echo. It
 * reports through OnActiveChanged and OnComplete, and the nested toggle classes and tSettings turn
 * echoed lines into setting values.
 */
using System;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CylaVan {

    /// <summary>
    /// Holds the setting parsers and six static operations but no instance state; each operation
    /// keeps its queue, counter and result inside its own closure, so separate calls share nothing.
    /// </summary>
    public class SettingsManager_Pocket {

        /// <summary>
        /// Follows the temperature-detection toggle by picking its status line out of the console
        /// output.
        /// </summary>
        public class tBioThermDetection : SettingsManager_ToggleSwitchParam {
        
            public override string Title { get { return "BioTherm Tag Temperature Detection:"; } }

            /// <summary>
            /// Index 0 labels false and index 1 labels true, so this order has to match the bool
            /// that ParseValue stores.
            /// </summary>
            public override string[] Values { get {

                    return new string[]{
                        "Disabled", //false
                        "Enabled" //true
                    };

                } }

            public override string Command(bool AValue) {

                // Returns an empty string for either value. The setter methods below send their
                // toggle letters directly and never call this.
                return "";

                //Command itself toggles it so it can't be set to exact value
                //We send the same command when the reader displays different value than requested.

            }

            /// <summary>
            /// Gets every console line, not just its own, so it has to ignore lines that lack its
            /// label.
            /// </summary>
            public override void ParseValue(string AString) {
                
                try {

                    // The match includes the two leading spaces, so a line with a different indent
                    // is ignored and ParamValue keeps its previous value.
                    if (AString.Contains("  BIO-THERMO:")) {

                        // A labelled line that contains neither word also leaves the value
                        // unchanged. For example, "  BIO-THERMO: enabled" stores true.
                        if (AString.Contains("disabled")) {
                            ParamValue = false;
                        } else if (AString.Contains("enabled")) {
                            ParamValue = true;
                        }

                    }

                } catch {}
            
            }

        }

        /// <summary>
        /// Follows whether the reader stores tags to memory, read from the console line labelled "
        /// Memory:".
        /// </summary>
        public class tMemoryEnabled : SettingsManager_ToggleSwitchParam {
        
            public override string Title { get { return "Store Tags To Memory:"; } }

            public override string[] Values { get {

                    return new string[]{
                        "Disabled", //false
                        "Enabled" //true
                    };

                } }

            public override string Command(bool AValue) {

                return "";
                //Command itself toggles it so it can't be set to exact value
                //We send the same command when the reader displays different value than requested.

            }

            public override void ParseValue(string AString) {
                
                try {

                    if (AString.Contains("  Memory:")) {

                        // For example, "  Memory: disabled" stores false. A labelled line that
                        // contains neither word changes nothing.
                        if (AString.Contains("disabled")) {
                            ParamValue = false;
                        } else if (AString.Contains("enabled")) {
                            ParamValue = true;
                        }

                    }

                } catch {}
            
            }

        }

        /// <summary>
        /// Follows whether temperatures are stored in memory. Its value can also be forced to false
        /// by the memory line.
        /// </summary>
        public class tStoreTempToMemoryEnabled : SettingsManager_ToggleSwitchParam {

            public override string Title { get { return "Store Temperature In Memory:"; } }

            public override string[] Values { get {

                    return new string[] {
                        "Disabled", //false
                        "Enabled", //true
                    };

                } }

            public override string Command(bool AValue) {

                return "";
                //Command itself toggles it so it can't be set to exact value
                //If the reader's console displayed same value as the value we're about to send, we will toggle it second time again
                //to toggle back to the requested value

            }

            public override void ParseValue(string AString) {
                
                try {

                    // Checked before the memory label so that this parameter's own line sets the
                    // value in both directions.
                    if (AString.Contains("  Store temperature in memory:")) {

                        if (AString.Contains("disabled")) {
                            ParamValue = false;
                        } else if (AString.Contains("enabled")) {
                            ParamValue = true;
                        }

                    } else if (AString.Contains("  Memory:") && AString.Contains("disabled")) {

                        // Any "  Memory:" line containing "disabled" also stores false. The
                        // outcome therefore depends on line order: "Store temperature in memory:
                        // enabled" followed by "Memory: disabled" ends as false, while the reverse
                        // order ends as true.
                        ParamValue = false;

                    }

                } catch {}
            
            }

        }

        /// <summary>
        /// Collects the three toggles so one settings dump can fill all of them and the result can
        /// be judged as a whole.
        /// </summary>
        public class tSettings {

            /// <summary>
            /// Public fields let the caller read each value directly, and the same three instances
            /// are listed in ParamsList.
            /// </summary>
            public tBioThermDetection BioThermDetection = new tBioThermDetection();
            public tMemoryEnabled MemoryEnabled = new tMemoryEnabled();
            public tStoreTempToMemoryEnabled StoreTempToMemoryEnabled = new tStoreTempToMemoryEnabled();

            /// <summary>
            /// Fixed in the constructor to exactly the three fields above, so the aggregates and
            /// ParseValue always cover all three.
            /// </summary>
            private List<SettingsManager_BaseParam> ParamsList;

            public tSettings() {

                ParamsList = new List<SettingsManager_BaseParam>() {
                    BioThermDetection,
                    MemoryEnabled,
                    StoreTempToMemoryEnabled
                };

            }

            /// <summary>
            /// These aggregates only read ParamDetected and ParamValid from the base class; how
            /// those flags get set is up to that class.
            /// </summary>
            public bool AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            public bool AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public bool AllValid { get { return ParamsList.All(x => x.ParamValid); } }

            /// <summary>
            /// Hands each line to all three parameters, and each keeps only what matches its own
            /// label. The order matters only for the store-temperature value, which two different
            /// lines can set.
            /// </summary>
            public void ParseValue(string AString) {

                foreach (var Param in ParamsList) {
                    Param.ParseValue(AString);
                }

            }

            /// <summary>
            /// Starts empty so ErrorMessage falls back to messages derived from detection. Only the
            /// reading task sets it, on an exception or a cancellation.
            /// </summary>
            string errorMessage = string.Empty;

            /// <summary>
            /// Priority runs as follows: an explicit message first, then "not responding" when no
            /// parameter was detected, then the firmware message when some were, then a generic
            /// message. For example, with two of three detected the firmware message is returned.
            /// </summary>
            public string ErrorMessage {

                get {

                    if (errorMessage.Length > 0) {

                        return errorMessage;

                    } else if (!AnyDetected) {

                        return "Pocket reader not responding.";

                    } else if (!AllDetected) {

                        return "Connected reader’s type is incorrect or reader’s firmware version is not supported by Velnoria Device Manager.";

                    }

                    // Also returned when every parameter was detected, so callers need to check
                    // AllValid or AllDetected before showing this text.
                    return "Some Pocket reader settings were reported not available.";

                }

                set {

                    errorMessage = value;

                }

            }

        }

        /// <summary>
        /// Reads all three settings. The caller must feed the returned handler with the reader's
        /// received lines, because the task sees nothing otherwise. OnComplete gets the tSettings
        /// object even on timeout, so the result has to be judged from its flags and ErrorMessage.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartReadingSettingsAsync(
            CancellationToken ct,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<tSettings> OnComplete
        ) {

            tSettings Settings = new tSettings();         

            #region Incoming data

            // The only link between the receiving side and the worker task. ConcurrentQueue lets
            // the handler enqueue while the task dequeues on another thread.
            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            // The token is checked inside the task rather than passed to StartNew, so the task
            // always runs and always reaches the finally block that calls OnComplete.
            Task.Factory.StartNew(() => {

                try {

                    // Used as bit flags: 1 means the console banner was seen and 2 means the
                    // command result was seen. This method only ever sets bit 1.
                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        // Sends "x" so output from any earlier command stops before the console is
                        // entered.
                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            // Throws away every line received so far, including anything the "x"
                            // produced, so stale output cannot be mistaken for the banner later.
                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            // Stops once a 100 ms pause brings no new line. Otherwise it keeps
                            // draining with no timeout, ending only on silence or cancellation.
                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        // Starts the 5000 ms window before ESC is sent, so the reply time counts
                        // against it.
                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            // Other lines are consumed and ignored. The loop exits only after the
                            // banner has been seen and the queue is empty, so lines that follow
                            // the banner are not left for the settings stage.
                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        // This stage runs only if bit 1 was set, so a reader that never showed the
                        // banner gets no "s" and all three parameters stay undetected.
                        DateTime StartOfRead = DateTime.Now;
                        OnSendString?.Invoke("s");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            // Without the final line the stage still ends after 5 s, and whatever
                            // was parsed up to then is kept.
                            if(RecQueue.TryDequeue(out string InString)) {

                                //Filling in values
                                if (InString.Equals("  Language: English")) {
                                    //This is final string in this stage
                                    //It is neccessary for couple reasons:
                                    //     First, to make sure that all preceding strings has been dequeued, to the last queued one.
                                    //     Second, because this is often the last line displayed before pause command will interrupt
                                    //     further data output.
                                    //Regardless of this point, application will send pause command for sure.
                                    //
                                    //Reason for this way is because of unstable test results, where bunch of reed strings still come
                                    //after this line, and if cancel was pressed at that point, it could cause to leave the reader in
                                    //editing mode.
                                    break;
                                } else {
                                    // Each line updates only the parameters whose label it
                                    // carries.
                                    Settings.ParseValue(InString);
                                }

                            } else {

                                Thread.Sleep(50);

                            }

                        }

                    }

                    // Sends "x" after the read stage whether it succeeded, timed out or was
                    // skipped; an exception thrown earlier jumps past it.
                    OnSendString?.Invoke("x");

                    
                } catch (Exception ex) {

                    // A non-empty message takes priority in ErrorMessage over the messages derived
                    // from detection.
                    Settings.ErrorMessage = "Exception while reading Pocket reader settings:\r\n" + ex.Message;

                } finally {

                    // Cancellation replaces any earlier message, including one set by an
                    // exception.
                    if (ct.IsCancellationRequested) {

                        Settings.ErrorMessage = "Operation canceled.";

                    }

                    // Marks the operation inactive before OnComplete, so the completion callback
                    // already sees it as finished.
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(Settings);

                }

            });

            // Returned at once, while the task may still be running or may already have sent its
            // first bytes.
            return Handler;

        }

        /// <summary>
        /// Triggers a memory download and reports success only when the "Done" line arrives within
        /// 5 s of sending "d".
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartDownloadingMemoryAsync(
            CancellationToken ct,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<bool, string> OnComplete
        ) {

            // Set only in the success branch, so a timeout or an exception leaves it false.
            bool IsSuccess = false;
            // Replaced on every path that reaches the result check, so this text is seen only if
            // an exception message or cancellation does not overwrite it first.
            string MessageStr = "Unknown error.";

            #region Incoming data

            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            Task.Factory.StartNew(() => {

                try {

                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        // Sends "d" once and then waits for the reply.
                        OnSendString?.Invoke("d");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                // Sets bit 2, making the counter 1 | 2 = 3. The loop then exits
                                // only when the queue is also empty.
                                if (InString.Equals("Done")) {
                                    ReceivedCounter |= 2;
                                }

                            } else {

                                //Result confirmed and queue drained
                                if(ReceivedCounter == 3)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    // The result is judged after this "x", so the reply has to arrive before the 5
                    // s window closes.
                    OnSendString?.Invoke("x");

                    //Everything must be received
                    if (ReceivedCounter == 3) {

                        // A counter of 3 means both replies arrived. A counter of 0 means no
                        // banner, and 1 means the banner arrived but the result did not, which
                        // gets the "stopped responding" text.
                        MessageStr = "Pocket reader memory downloaded.";
                        IsSuccess = true;

                    } else if (ReceivedCounter == 0) {

                        MessageStr = "Pocket reader not responding.";

                    } else {

                        MessageStr = "Pocket reader stopped responding";

                    }

                } catch (Exception ex) {

                    MessageStr = "Exception while downloading Pocket reader memory:\r\n" + ex.Message;

                } finally {

                    if (ct.IsCancellationRequested) {

                        // Overrides the message only. IsSuccess keeps whatever value the try block
                        // left.
                        MessageStr = "Operation canceled";

                    }

                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);

                }

            });

            return Handler;

        }

        /// <summary>
        /// Erases the whole memory and reports success only on the exact "  DELETING...    Done"
        /// echo.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(
            CancellationToken ct,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<bool, string> OnComplete
        ) {

            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            #region Incoming data

            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            Task.Factory.StartNew(() => {

                try {

                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        // Sends "e" and then "y" 50 ms later, the second letter answering the
                        // console's follow-up. The 5 s window was already started before both.
                        OnSendString?.Invoke("e");
                        Thread.Sleep(50);
                        OnSendString?.Invoke("y");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                // The match is exact, spaces included, so any other wording leaves
                                // bit 2 clear and ends as "stopped responding".
                                if (InString.Equals("  DELETING...    Done")) {
                                    ReceivedCounter |= 2;
                                }

                            } else {

                                //Result confirmed and queue drained
                                if(ReceivedCounter == 3)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    // Sends "x" after the erase stage, as in the other operations, and then turns
                    // the counter into the reported result.
                    OnSendString?.Invoke("x");

                    //Everything must be received
                    if (ReceivedCounter == 3) {

                        MessageStr = "Pocket reader memory erased.";
                        IsSuccess = true;

                    } else if (ReceivedCounter == 0) {

                        MessageStr = "Pocket reader not responding.";

                    } else {

                        MessageStr = "Pocket reader stopped responding";

                    }

                } catch (Exception ex) {

                    MessageStr = "Exception while erasing Pocket reader memory:\r\n" + ex.Message;

                } finally {

                    if (ct.IsCancellationRequested) {

                        MessageStr = "Operation canceled";

                    }

                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);

                }

            });

            return Handler;

        }

        /// <summary>
        /// Sets the temperature-detection toggle to F_Enabled. Because "t" flips the setting, the
        /// task watches each echo and flips again until the echoed state matches.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSetingBioThermParamAsync(
            CancellationToken ct,
            bool F_Enabled,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<bool, string> OnComplete
        ) {

            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            #region Incoming data

            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            Task.Factory.StartNew(() => {

                try {

                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        // The first "t" always flips the setting, so the first echo shows the
                        // opposite of what the reader had before.
                        OnSendString?.Invoke("t");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                // For example, with F_Enabled true and the reader enabled: the
                                // first "t" echoes disabled, so a second "t" is sent, which echoes
                                // enabled and sets the counter to 3. Every round has to fit inside
                                // the same 5 s window.
                                if (InString.Equals("  BIO-THERMO: disabled")) {
                                    if(F_Enabled == false) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just recieved
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("t");
                                    }
                                } else if (InString.Equals("  BIO-THERMO: enabled")) {
                                    // Exact matches only, so other lines, such as the reader's ESC
                                    // banner, pass through without effect.
                                    if (F_Enabled) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just recieved
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("t");
                                    }
                                }

                            } else {

                                //Result confirmed and queue drained
                                if(ReceivedCounter == 3)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    // If the window closes after a mismatch, the reader is left in whatever state
                    // the last "t" produced, and the result is "stopped responding".
                    OnSendString?.Invoke("x");

                    //Everything must be received
                    if (ReceivedCounter == 3) {

                        // The message reports the requested state, which the matching echo has
                        // just confirmed.
                        MessageStr = "BioTherm tag temperature " + (F_Enabled ? "enabled." : "disabled.");
                        IsSuccess = true;

                    } else if (ReceivedCounter == 0) {

                        MessageStr = "Pocket reader not responding.";

                    } else {

                        MessageStr = "Pocket reader stopped responding";

                    }

                } catch (Exception ex) {

                    MessageStr = "Exception while setting Pocket reader parameter:\r\n" + ex.Message;

                } finally {

                    if (ct.IsCancellationRequested) {

                        MessageStr = "Operation canceled";

                    }

                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);

                }

            });

            return Handler;

        }

        /// <summary>
        /// Sets the store-to-memory toggle to F_Enabled with "m", using the same flip-until-match
        /// handling as the temperature toggle.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSetingMemoryParamAsync(
            CancellationToken ct,
            bool F_Enabled,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<bool, string> OnComplete
        ) {

            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            #region Incoming data

            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            Task.Factory.StartNew(() => {

                try {

                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        // The first "m" flips the setting, and its echo decides whether another
                        // "m" is needed.
                        OnSendString?.Invoke("m");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                // For example, with F_Enabled false and memory disabled: the first
                                // "m" echoes enabled, so a second "m" is sent, which echoes
                                // disabled and sets bit 2.
                                if (InString.Equals("  Memory: disabled")) {
                                    if(F_Enabled == false) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just received
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("m");
                                    }
                                } else if (InString.Equals("  Memory: enabled")) {
                                    if (F_Enabled) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just received
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("m");
                                    }
                                }

                            } else {

                                //Result confirmed and queue drained
                                if(ReceivedCounter == 3)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    OnSendString?.Invoke("x");

                    //Everything must be received
                    if (ReceivedCounter == 3) {

                        // Reached only with counter 3, meaning the echoed state matched F_Enabled.
                        MessageStr = "Store tags to memory " + (F_Enabled ? "enabled." : "disabled.");
                        IsSuccess = true;

                    } else if (ReceivedCounter == 0) {

                        MessageStr = "Pocket reader not responding.";

                    } else {

                        MessageStr = "Pocket reader stopped responding";

                    }

                } catch (Exception ex) {

                    MessageStr = "Exception while setting Pocket reader parameter:\r\n" + ex.Message;

                } finally {

                    if (ct.IsCancellationRequested) {

                        MessageStr = "Operation canceled";

                    }

                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);

                }

            });

            return Handler;

        }

        /// <summary>
        /// Sets the store-temperature toggle with "r". First, memory and temperature detection are
        /// switched on when their echoes show them disabled, because the store-temperature echo
        /// only arrives once neither blocks it.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSetingStoreTemperatureInMemoryParamAsync(
            CancellationToken ct,
            bool F_Enabled,
            Action<byte> OnSendByte,
            Action<string> OnSendString,
            Action<bool> OnActiveChanged,
            Action<bool, string> OnComplete
        ) {

            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            #region Incoming data

            var RecQueue = new ConcurrentQueue<string>();

            MainForm.DeviceManager_DataReceivedEventHandler Handler = (string AString) => {
                RecQueue.Enqueue(AString);
            };

            #endregion

            Task.Factory.StartNew(() => {

                try {

                    ushort ReceivedCounter = 0;

                    OnActiveChanged?.Invoke(true);

                    if (!ct.IsCancellationRequested) {

                        OnSendString?.Invoke("x");

                        while (!ct.IsCancellationRequested) {

                            while(RecQueue.TryDequeue(out string NotUsed))
                            { }

                            Thread.Sleep(100);

                            if (RecQueue.IsEmpty)
                            break;

                        }

                    }

                    if (!ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        OnSendByte?.Invoke(0x1B/*<ESC>*/);

                        //Until canceled or timeout
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                //Switching to textual mode result echo
                                if (InString.Equals("Pocket Reader Console")) {
                                    ReceivedCounter |= 1;
                                }

                            } else {

                                //Console mode confirmed and queue drained
                                if(ReceivedCounter == 1)
                                break;

                                Thread.Sleep(50);

                            }

                        }

                    }

                    //Skip if previous stage wasn't completed
                    //Check also if previous stage wasn't canceled
                    if (ReceivedCounter == 1 && !ct.IsCancellationRequested) {

                        DateTime StartOfRead = DateTime.Now;
                        // The 5 s window starts here and is not restarted by the extra commands
                        // below, so all of the prerequisite toggling has to finish within it.
                        OnSendString?.Invoke("r");

                        //Reading command result echo
                        while (!ct.IsCancellationRequested && StartOfRead.AddMilliseconds(5000) > DateTime.Now) {

                            if(RecQueue.TryDequeue(out string InString)) {

                                // Sends "m" to enable memory, waits 500 ms for the reader to
                                // settle, then sends "r" again so that a store-temperature line is
                                // produced.
                                if (InString.Equals("  Memory: disabled")) {

                                    //Value will always remain disabled regardles the option of "Store Temperature In Memory" command toggle
                                    OnSendString?.Invoke("m");
                                    Thread.Sleep(500);
                                    OnSendString?.Invoke("r");

                                } else if (InString.Equals("  BIO-THERMO: disabled")) {

                                    //Value will always remain disabled regardles the option of "Store Temperature In Memory" command toggle
                                    OnSendString?.Invoke("t");
                                    // Same recovery for temperature detection: "t" switches it on,
                                    // then "r" is sent again after 500 ms.
                                    Thread.Sleep(500);
                                    OnSendString?.Invoke("r");

                                } else if (InString.Equals("  Store temperature in memory: disabled")) {
                                    // Once both prerequisites are on, this works like the other
                                    // setters. A mismatching echo triggers one more "r", and a
                                    // matching echo sets bit 2.
                                    if(F_Enabled == false) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just received
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("r");
                                    }
                                } else if (InString.Equals("  Store temperature in memory: enabled")) {
                                    if (F_Enabled) {
                                        ReceivedCounter |= 2;
                                    } else {
                                        //Requested setting is not equal with the one we just received
                                        //We have toggled the state by sending the command
                                        //We send second command to toggle back to original state
                                        OnSendString?.Invoke("r");
                                    }
                                }

                            } else {

                                //Result confirmed and queue drained
                                if(ReceivedCounter == 3)
                                break;

                                // Leaves only when the matching echo has been seen and no lines
                                // are waiting.
                                Thread.Sleep(50);

                            }

                        }

                    }

                    // Any memory or temperature-detection toggles turned on above stay on after
                    // this "x", whatever the outcome.
                    OnSendString?.Invoke("x");

                    //Everything must be received
                    if (ReceivedCounter == 3) {

                        MessageStr = "Store temperature in memory " + (F_Enabled ? "enabled." : "disabled.");
                        IsSuccess = true;

                    } else if (ReceivedCounter == 0) {

                        MessageStr = "Pocket reader not responding.";

                    } else {

                        MessageStr = "Pocket reader stopped responding";

                    }

                } catch (Exception ex) {

                    MessageStr = "Exception while setting Pocket reader parameter:\r\n" + ex.Message;

                } finally {

                    if (ct.IsCancellationRequested) {

                        MessageStr = "Operation canceled";

                    }

                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);

                }

            });

            // The caller routes received lines into this handler for as long as the task runs.
            return Handler;

        }

    }

}
