/*
 * Runs a line-based text conversation with an IS1001 master controller and models its settings.
 * Each Start...Async method creates receive queues and returns a handler that puts incoming data
 * into them. It also starts a worker task that sends commands through the caller's callbacks,
 * polls the queues with timeouts, and reports the result through OnActiveChanged and OnComplete.
 * When settings are read, each status-report line goes to tSettings.ParseValue. That method sends
 * lines to the controller parameter list until a "Reader Node XX:" header appears, and after it to
 * that node's tNodeSettings. Each nested parameter class supplies a title, limits, a command
 * builder and the report prefixes it matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;

namespace CylaVan
{
    /// <summary>
    /// Has no fields of its own. Each operation keeps its state in local variables, which are
    /// captured by the handler it returns and by the task it starts.
    /// </summary>
    public class SettingsManager_IS1001MC
    {
        /// <summary>
        /// Reads the controller in four stages, and each stage runs only if the one before it
        /// succeeded: a binary identification probe, the firmware version report, the full status
        /// report, and the clock. The returned pair routes text lines to RecQueue and raw buffers
        /// to LowLevelRecQueue, and the worker sees only replies delivered through them. OnComplete
        /// gets the success flag and the filled tSettings. When the read fails, that object's
        /// ErrorMessage explains why.
        /// </summary>
        public static MainForm.tCombinedDataReceivedEvent StartReadingSettingsAsync(CancellationToken ct, Action<byte> OnSendByte, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, tSettings> OnComplete)
        {
            // The worker fills TempSettings across all stages and then hands it to OnComplete.
            // TempSuccess is cleared at the start of the version and status stages, so its final
            // value reflects the last gated stage. The clock stage leaves it unchanged, so a
            // missing date/time reply does not fail the read.
            tSettings TempSettings = new tSettings();
            bool TempSuccess = false;

            // There are two queues because the identification reply is judged as a raw buffer (its
            // length and first byte), while every later reply is read as a text line.
            // ConcurrentQueue lets the receiving side enqueue while the worker dequeues on another
            // thread.
            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            ConcurrentQueue<byte[]> LowLevelRecQueue = new ConcurrentQueue<byte[]>();

            // Both lambdas only enqueue, so they return at once. All matching and parsing happens
            // on the worker.
            MainForm.tCombinedDataReceivedEvent result = new MainForm.tCombinedDataReceivedEvent();
            result.DataReceivedEvent = (AString) =>
            {
                RecQueue.Enqueue(AString);
            };
            result.LowLevelDataReceivedEvent = (ABuffer) =>
            {
                LowLevelRecQueue.Enqueue(ABuffer);
            };

            // The worker starts before the handlers are returned. Every early return inside the
            // stages still passes through the finally block, so OnActiveChanged(false) and
            // OnComplete are called on every path.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    //Discard received data...
                    int StableCounter = 0;
                    OnActiveChanged?.Invoke(true);
                    // Waits for a quiet line before sending anything. The loop ends only after ten
                    // consecutive 10 ms polls find no new text line. For example, if a line
                    // arrives on the 7th poll, the counter goes back to 0, so at least about 100
                    // ms of silence is needed. Drained lines are thrown away.
                    while (StableCounter < 10)
                    {
                        StableCounter++;
                        Thread.Sleep(10);
                        if (ct.IsCancellationRequested)
                            return;
                        while (RecQueue.TryDequeue(out string TempStr))
                        {
                            StableCounter = 0;
                        }
                    }

                    //Attempt to get firmware version...
                    {
                        DateTime Timeout = DateTime.Now;
                        // A lone carriage return is sent before the binary request bytes, and
                        // another one follows them.
                        OnSendByte?.Invoke(0x0D);

                        //IS1001-MC firmware version request...
                        OnSendByte?.Invoke(0xA5);
                        OnSendByte?.Invoke(0x05);
                        OnSendByte?.Invoke(0xA4);
                        OnSendByte?.Invoke(0x70);
                        OnSendByte?.Invoke(0x0D);

                        // Polls the buffer queue for up to 2000 ms, sleeping 50 ms whenever it is
                        // empty. Each dequeued buffer is checked once and dropped if it does not
                        // match.
                        while (Timeout.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            if (!LowLevelRecQueue.TryDequeue(out byte[] TempBuffer))
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                // A reply counts as found only if it is 154 or 162 bytes long and
                                // its first byte is 0x03. On a match, fixed AppCode values are set
                                // on the controller, the gateway and all twelve node information
                                // objects, and the stage succeeds. With no match before the
                                // timeout, TempSuccess stays false and every later stage is
                                // skipped.
                                if ((TempBuffer.Length == 154 || TempBuffer.Length == 162) && (TempBuffer[0] == 0x03))
                                {
                                    TempSettings.ControllerInformation.AppCode = 0x1820;
                                    TempSettings.GatewayInformation.AppCode = 0x1840;
                                    foreach (tVelnoriaReaderInformation RdrInfo in TempSettings.NodeReaderInformation)
                                        RdrInfo.AppCode = 0x1830;
                                    TempSuccess = true;
                                    break;
                                }
                            }
                        }
                    }

                    //If IS1001 controller found, get version info...
                    if (TempSuccess)
                    {
                        // Cleared so that this stage succeeds only if the exact
                        // end-of-firmware-report line arrives within 5000 ms.
                        TempSuccess = false;

                        DateTime Timeout = DateTime.Now;
                        // The version report arrives as many lines. If the timeout ends the loop,
                        // any versions parsed so far stay in TempSettings, but TempSuccess stays
                        // false.
                        OnSendString?.Invoke("\rRFV\r");
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            if (!RecQueue.TryDequeue(out string TempStr))
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                // The end marker must match the whole line exactly. A line that
                                // only contains it does not end the stage.
                                if (TempStr.Equals("INF: End Of Firmware Report"))
                                {
                                    TempSuccess = true;
                                    break;
                                }
                                // The checks run in order: controller, then gateway, then node
                                // lines. A line that matches the controller pattern never reaches
                                // the node branch.
                                if (TempStr.Contains("Controller Appl. Firmware Version:"))
                                {
                                    TempSettings.ControllerInformation.ParseFirmwareVersionLine(TempStr);
                                }
                                else if (TempStr.Contains("Gateway Firmware Version:"))
                                {
                                    TempSettings.GatewayInformation.ParseFirmwareVersionLine(TempStr);
                                }
                                else if (TempStr.Contains("Reader Node") && (TempStr.Contains("Appl. Firmware Version:")))
                                {
                                    try
                                    {
                                        // The node number is the byte DoByteFromStr returns for
                                        // offset 14 of the line. Only 1 to 12 is accepted, and
                                        // node n goes to index n-1 (node 1 to index 0). Any
                                        // exception from a malformed line is swallowed, so one bad
                                        // line does not end the report.
                                        byte TempNodeID = tTagClass.DoByteFromStr(TempStr, 14);
                                        if ((TempNodeID >= 1) && (TempNodeID <= 12))
                                            TempSettings.NodeReaderInformation[TempNodeID - 1].ParseFirmwareVersionLine(TempStr);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }

                    //If controller firmware version received, request settings...
                    if (TempSuccess)
                    {
                        // Every line before the end marker goes to tSettings.ParseValue. That
                        // method remembers which node section it is in between calls, so lines
                        // must be passed in the order they arrive.
                        TempSuccess = false;

                        DateTime Timeout = DateTime.Now;
                        OnSendString?.Invoke("RFS\r");
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            if (!RecQueue.TryDequeue(out string TempStr))
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                // The end marker is matched exactly and is not itself passed to
                                // ParseValue.
                                if (TempStr.Equals("INF: End Of Full Status Report"))
                                {
                                    TempSuccess = true;
                                    break;
                                }
                                // Lines that match no parameter prefix are ignored inside
                                // ParseValue, so extra report text is harmless.
                                TempSettings.ParseValue(TempStr);
                            }
                        }
                    }

                    //If full controller status received, request date and time...
                    if (TempSuccess)
                    {
                        // This stage runs only after a complete status report. Whether or not a
                        // clock reply arrives, it does not change TempSuccess.
                        DateTime TempDateTime;
                        string TempDateStr = "";
                        string TempTimeStr = "";

                        //Request date and time...
                        DateTime Timeout = DateTime.Now;
                        OnSendString?.Invoke("rdt\r");
                        // The date and the time can arrive on separate lines in either order. Each
                        // line updates only the part it carries, and parsing is tried again after
                        // every line. The loop ends on the first successful parse or after 2000
                        // ms.
                        while (Timeout.AddMilliseconds(2000) > DateTime.Now)
                        {
                            if (ct.IsCancellationRequested)
                                return;
                            if (!RecQueue.TryDequeue(out string TempStr))
                            {
                                Thread.Sleep(50);
                            }
                            else
                            {
                                if (TempStr.Contains("Date:"))
                                    TempDateStr = TempStr.Replace("Date:", "").Trim();
                                if (TempStr.Contains("Time:"))
                                    TempTimeStr = TempStr.Replace("Time:", "").Trim();
                                // The two parts are joined with one space and must match
                                // "MM/dd/yyyy HH:mm:ss" under the invariant culture. If they never
                                // match, PresentDateTime keeps whatever value
                                // tVelnoriaReaderInformation starts with.
                                if ((TempDateStr.Length > 0) && (TempTimeStr.Length > 0) && (DateTime.TryParseExact(TempDateStr + " " + TempTimeStr, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out TempDateTime)))
                                {
                                    TempSettings.ControllerInformation.PresentDateTime = TempDateTime;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A stored ErrorMessage takes priority over the messages the getter derives
                    // from detection state. TempSuccess keeps the value it had when the exception
                    // was thrown.
                    TempSettings.ErrorMessage = "Exception while reading IS1001-MTS settings:\r\n" + ex.Message;
                }
                finally
                {
                    // Cancellation replaces any earlier message. OnActiveChanged(false) is called
                    // before OnComplete, matching the OnActiveChanged(true) call at the start.
                    if (ct.IsCancellationRequested)
                        TempSettings.ErrorMessage = "Operation canceled.";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(TempSuccess, TempSettings);
                }
            });

            // Returned while the worker may already be running. The caller must connect both
            // members to the incoming data stream, or every stage times out.
            return result;
        }

        /// <summary>
        /// Sets the controller clock in two confirmed steps: a date command, then a time command.
        /// Each step is confirmed by a line containing "New Controller Date/Time:". In ResultCode,
        /// bit 0x01 marks the date as confirmed and bit 0x02 the time, so 3 means both. The time is
        /// sent only after the date is confirmed, so the only other values that can occur are 0 and
        /// 1.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartSettingDateTimeAsync(CancellationToken ct, DateTime ADateTime, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
        {
            bool IsSuccess = false;
            // This default survives only if no branch below sets a message. Every normal path, the
            // catch and the cancel check all overwrite it.
            string MessageStr = "Unknown error.";

            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler result = (AString) =>
            {
                RecQueue.Enqueue(AString);
            };

            Task.Factory.StartNew(() =>
            {
                try
                {
                    ushort ResultCode = 0;
                    OnActiveChanged?.Invoke(true);

                    //Discard received data...
                    if (!ct.IsCancellationRequested)
                    {
                        // Sends a bare carriage return and then drains the queue until a 100 ms
                        // sleep ends with it empty. A single quiet interval is enough here, unlike
                        // the ten polls in the reading method. Cancellation also ends the loop.
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out string TempStr))
                            { }
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }

                    //Request date change...
                    if (!ct.IsCancellationRequested)
                    {
                        DateTime Timeout = DateTime.Now;
                        // The carriage return is inside the format string and is copied through as
                        // a literal, so the command ends with CR.
                        OnSendString?.Invoke("CDS" + ADateTime.ToString("MM.dd.yyyy\r"));
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                if (TempStr.Contains("New Controller Date/Time:"))
                                    ResultCode |= 0x01;
                            }
                            else
                            {
                                // The loop leaves early only when the date is confirmed and the
                                // queue is empty. Lines arriving after the confirmation are
                                // therefore drained before the time command is sent. Without a
                                // confirmation the loop runs for the full 5000 ms.
                                if (ResultCode == 1)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    //Request time change...
                    if ((ResultCode == 1) && (!ct.IsCancellationRequested))
                    {
                        DateTime Timeout = DateTime.Now;
                        // The invariant culture keeps the colon separators fixed, whatever the
                        // current culture is.
                        OnSendString?.Invoke("CTS" + ADateTime.ToString("HH:mm:ss\r", CultureInfo.InvariantCulture));
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                if (TempStr.Contains("New Controller Date/Time:"))
                                    ResultCode |= 0x02;
                            }
                            else
                            {
                                // This works like the date step: it waits for ResultCode 3 and an
                                // empty queue, or for 5000 ms to pass.
                                if (ResultCode == 3)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    //completed...
                    if (ResultCode == 0x00000003)
                    {
                        // The success message reports the requested ADateTime. It does not read
                        // the clock back from the controller.
                        MessageStr = "Master Controller date/time updated successfully.\r\n" +
                            "New date/time: " + ADateTime.ToString("MM/dd/yyyy HH:mm:ss");
                        IsSuccess = true;
                        return;
                    }

                    // ResultCode 0 means the date step never got a confirmation. Any other value
                    // (here only 1) means the controller answered once and then went silent.
                    MessageStr = (ResultCode == 0) ? "Master Controller not responding." : "Master Controller stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while setting Master Controller date/time:\r\n" + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            });

            return result;
        }

        /// <summary>
        /// Resets the controller's parameters to factory defaults. It sends the reset command,
        /// answers the confirmation prompt with "Y", and then waits for the controller to reboot.
        /// ResultCode bits: 0x01 means the prompt was answered, 0x02 a restart message was seen,
        /// 0x04 the reset banner was seen, and 0x08 the operation-mode line was seen. All four set
        /// (15) is success. OnStatusString reports which phase is running.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartResettingParametersToDefaultAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<string> OnStatusString, Action<bool, string> OnComplete)
        {
            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler result = (AString) =>
            {
                RecQueue.Enqueue(AString);
            };

            Task.Factory.StartNew(() =>
            {
                try
                {
                    ushort ResultCode = 0;
                    OnActiveChanged?.Invoke(true);

                    //Discard received data...
                    if (!ct.IsCancellationRequested)
                    {
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out string TempStr))
                            { }
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }

                    if (!ct.IsCancellationRequested)
                    {
                        // Sent before the command, so the status text is already showing while the
                        // 5000 ms reply window runs.
                        OnStatusString?.Invoke("Resetting parameters...");

                        //Request reset...
                        DateTime Timeout = DateTime.Now;
                        OnSendString?.Invoke("RDP\r");
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                // "Y" is sent right away from the worker, with no carriage return.
                                // Every line containing the prompt sends another "Y". The two bits
                                // can be set in either order, and the loop leaves only when both
                                // are set and the queue is empty.
                                if (TempStr.Contains("Reset Parameters To Factory Default? Y/N"))
                                {
                                    OnSendString?.Invoke("Y");
                                    ResultCode |= 0x01;
                                }

                                if (TempStr.Contains("Restarting Reader...") || TempStr.Contains("Restarting Controller..."))
                                {
                                    ResultCode |= 0x02;
                                }
                            }
                            else
                            {
                                if (ResultCode == 3)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    // The reboot wait runs only after both the prompt and a restart message were
                    // seen. Partial codes (1 or 2) skip it and report "stopped responding".
                    if (ResultCode == 3)
                    {
                        //Wait for controller to reboot...
                        if (!ct.IsCancellationRequested)
                        {
                            OnStatusString?.Invoke("Waiting for controller to reboot...");

                            DateTime Timeout = DateTime.Now;
                            // Gives the reboot up to 20000 ms. Both banner lines are needed. For
                            // example, if only the reset banner appears, ResultCode ends at 7 and
                            // the result is "stopped responding".
                            while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(20000) > DateTime.Now))
                            {
                                if (RecQueue.TryDequeue(out string TempStr))
                                {
                                    if (TempStr.Contains("Master Controller Reset"))
                                        ResultCode |= 0x04;
                                    if (TempStr.Contains("Controller Operation Mode: "))
                                        ResultCode |= 0x08;
                                }
                                else
                                {
                                    if (ResultCode == 15)
                                        break;
                                    
                                    Thread.Sleep(50);
                                }
                            }
                        }
                    }

                    //completed...
                    if (ResultCode == 15)
                    {
                        IsSuccess = true;
                        MessageStr = "Reset parameters successfully completed.";
                        return;
                    }

                    // ResultCode 0 means nothing matching came back at all. Any partial bit
                    // pattern is reported as the controller stopping partway.
                    MessageStr = (ResultCode == 0) ? "Master Controller not responding." : "Master Controller stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while resetting Master Controller parameters:\r\n" + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            });

            return result;
        }

        /// <summary>
        /// Erases the controller's entire memory in two timed phases. First it waits up to 5000 ms
        /// for the "Erasing Entire Memory..." line (bit 0x01). Then it waits up to 25000 ms for the
        /// completion line (bit 0x02). The second phase starts only after the first one ends, so
        /// the whole operation can take about 30 s.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingEntireMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
        {
            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler result = (AString) =>
            {
                RecQueue.Enqueue(AString);
            };

            Task.Factory.StartNew(() =>
            {
                try
                {
                    ushort ResultCode = 0;
                    OnActiveChanged?.Invoke(true);

                    //Discard received data...
                    if (!ct.IsCancellationRequested)
                    {
                        // This is the same drain step as in the other write operations: a bare
                        // carriage return, then repeated clearing until a 100 ms pause leaves the
                        // queue empty.
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out string TempStr))
                            { }
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }

                    //Request memory erase...
                    if (!ct.IsCancellationRequested)
                    {
                        DateTime Timeout = DateTime.Now;
                        // The command and the lowercase confirmation character go out together in
                        // one send, so no prompt is waited for.
                        OnSendString?.Invoke("MEE\ry");
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                if (TempStr.Contains("Erasing Entire Memory..."))
                                    ResultCode |= 0x01;
                            }
                            else
                            {
                                // This phase ends once the start line was seen and the queue is
                                // empty, so all lines already queued are consumed first.
                                if (ResultCode == 1)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    //Wait for erase to complete...
                    if ((ResultCode == 1) && (!ct.IsCancellationRequested))
                    {
                        // The 25000 ms timer starts here, after the start line was confirmed.
                        DateTime Timeout = DateTime.Now;
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(25000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                if (TempStr.Contains("Erase Entire Memory Complete"))
                                    ResultCode |= 0x02;
                            }
                            else
                            {
                                if (ResultCode == 3)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }                    

                    //completed...
                    if (ResultCode == 3)
                    {
                        MessageStr = "Master Controller memory erased.";
                        IsSuccess = true;
                        return;
                    }

                    // ResultCode 0 means the erase never started. ResultCode 1 means it started,
                    // but no completion line arrived within 25 s.
                    MessageStr = (ResultCode == 0) ? "Master Controller not responding." : "Master Controller stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while erasing Master Controller memory:\r\n" + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            });

            return result;
        }

        /// <summary>
        /// Works the same way as StartErasingEntireMemoryAsync, with the backup-tag command and
        /// messages: up to 5000 ms for the start line, then up to 25000 ms for the completion line.
        /// ResultCode 3 is success, 0 means not responding, and 1 means it stopped partway.
        /// </summary>
        public static MainForm.DeviceManager_DataReceivedEventHandler StartErasingBackupTagMemoryAsync(CancellationToken ct, Action<string> OnSendString, Action<bool> OnActiveChanged, Action<bool, string> OnComplete)
        {
            bool IsSuccess = false;
            string MessageStr = "Unknown error.";

            ConcurrentQueue<string> RecQueue = new ConcurrentQueue<string>();
            MainForm.DeviceManager_DataReceivedEventHandler result = (AString) =>
            {
                RecQueue.Enqueue(AString);
            };

            Task.Factory.StartNew(() =>
            {
                try
                {
                    ushort ResultCode = 0;
                    OnActiveChanged?.Invoke(true);

                    //Discard received data...
                    if (!ct.IsCancellationRequested)
                    {
                        OnSendString?.Invoke("\r");
                        while (!ct.IsCancellationRequested)
                        {
                            while (RecQueue.TryDequeue(out string TempStr))
                            { }
                            Thread.Sleep(100);
                            if (RecQueue.IsEmpty)
                                break;
                        }
                    }

                    //Request memory erase...
                    if (!ct.IsCancellationRequested)
                    {
                        DateTime Timeout = DateTime.Now;
                        // The command and the "y" confirmation are sent together, as in the full
                        // erase.
                        OnSendString?.Invoke("MBE\ry");
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(5000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                if (TempStr.Contains("Erasing Backup Tags Memory..."))
                                    ResultCode |= 0x01;
                            }
                            else
                            {
                                if (ResultCode == 1)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    //Wait for erase to complete...
                    if ((ResultCode == 1) && (!ct.IsCancellationRequested))
                    {
                        DateTime Timeout = DateTime.Now;
                        while (!ct.IsCancellationRequested && (Timeout.AddMilliseconds(25000) > DateTime.Now))
                        {
                            if (RecQueue.TryDequeue(out string TempStr))
                            {
                                // Only the backup-tag completion text sets bit 0x02. A full-memory
                                // completion line would not match here.
                                if (TempStr.Contains("Erase Backup Tags Memory Complete"))
                                    ResultCode |= 0x02;
                            }
                            else
                            {
                                if (ResultCode == 3)
                                    break;
                                Thread.Sleep(50);
                            }
                        }
                    }

                    //completed...
                    if (ResultCode == 3)
                    {
                        MessageStr = "Master Controller backup tag memory erased.";
                        IsSuccess = true;
                        return;
                    }

                    MessageStr = (ResultCode == 0) ? "Master Controller not responding." : "Master Controller stopped responding";
                }
                catch (Exception ex)
                {
                    MessageStr = "Exception while erasing Master Controller backup tag memory:\r\n" + ex.Message;
                }
                finally
                {
                    if (ct.IsCancellationRequested)
                        MessageStr = "Operation canceled";
                    OnActiveChanged?.Invoke(false);
                    OnComplete?.Invoke(IsSuccess, MessageStr);
                }
            });

            return result;
        }

        /// <summary>
        /// Controller ID, from 1 to 255. The command writes the value as two uppercase hex digits,
        /// so 26 becomes "CIS1A\r". The parsing prefix keeps the two leading spaces that report
        /// lines carry, which limits which lines it matches.
        /// </summary>
        public class tControllerID : SettingsManager_HexParam
        {
            public override string Title { get { return "Controller ID:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 255; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string Command(decimal AValue)
            {
                return "CIS" + ((int)AValue).ToString("X2") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  ID:" }; } }
        }

        /// <summary>
        /// Choice index 0 ("24 V") sends CIP24, and any other index sends CIP12.
        /// </summary>
        public class tControllerPowerMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Input Power Mode:"; } }
            public override decimal DefaultValue { get { return 0; } }
            public override string[] Values { get { return new string[] { "24 V", "12 V" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "CIP24\r" : "CIP12\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Input Power Mode:" }; } }
        }

        /// <summary>
        /// Every toggle in this file builds its command as a prefix, then "1" for true or "0" for
        /// false, then a carriage return. This one gives "CBS1\r" or "CBS0\r". Its prefix is the
        /// same as tNodeBeeper's. tSettings sends a line to only one section, so the two never see
        /// the same line.
        /// </summary>
        public class tControllerBeeper : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Controller Beeper:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "CBS" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Beeper:" }; } }
        }

        /// <summary>
        /// Two prefixes, so a report line in either wording is accepted.
        /// </summary>
        public class tTagDisplayFormat : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Controller Tag ID Display Format:"; } }
            public override decimal DefaultValue { get { return 0; } }
            public override string[] Values { get { return new string[] { "HEX", "DEC" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "CDFH\r" : "CDFD\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Tag Display Format:", "  Tag ID Display Format:" }; } }
        }

        /// <summary>
        /// The index does not follow the command digit: 0 ("Scan") sends COM1, 1 ("Standby") sends
        /// COM0, and 2 ("Reset") sends COMR.
        /// </summary>
        public class tOperationMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Controller Operation Mode:"; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string[] Values { get { return new string[] { "Scan", "Standby", "Reset" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "COM1\r" : (AValue == 1) ? "COM0\r" : "COMR\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Operation Mode:" }; } }
            /// <summary>
            /// Overrides parsing to read the controller's running state. "Scan", "Tuning",
            /// "Discovery", "Initialization" or "VTT Enabled" on the line gives 0. "Standby" gives
            /// 1. Anything else leaves the value unchanged. Index 2 ("Reset") can only be sent and
            /// is never read back. Only the first prefix is checked.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains(ParsingStrings[0]))
                    {
                        if (AString.Contains("Scan") ||
                            AString.Contains("Tuning") ||
                            AString.Contains("Discovery") ||
                            AString.Contains("Initialization") ||
                            AString.Contains("VTT Enabled"))
                        {
                            ParamValue = 0;
                        }
                        else if (AString.Contains("Standby"))
                        {
                            ParamValue = 1;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 0 ("Enabled") sends DCS1, 1 ("Disabled") sends DCS0, and 2 ("Reset") sends DCSR.
        /// </summary>
        public class tDetectionCounter : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Detection Counter:"; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string[] Values { get { return new string[] { "Enabled", "Disabled", "Reset" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "DCS1\r" : (AValue == 1) ? "DCS0\r" : "DCSR\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Detection Counter:", "  Detection Counter Enabled:" }; } }
            /// <summary>
            /// Either prefix is accepted. The value words must follow three spaces, so "  Detection
            /// Counter Enabled:   Yes" gives 0 and "...   Disabled" gives 1. Any other text leaves
            /// the value unchanged, and index 2 is never read back.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (ParsingStrings.Any(x => AString.Contains(x)))
                    {
                        if (AString.Contains("   Yes") || AString.Contains("   Enabled"))
                        {
                            ParamValue = 0;
                        }
                        else if (AString.Contains("   No") || AString.Contains("   Disabled"))
                        {
                            ParamValue = 1;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Toggle for HDX detection. "DHT1\r" enables it and "DHT0\r" disables it.
        /// </summary>
        public class tHDXDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "HDX Tag Detection:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "DHT" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  HDX Tag Detection:" }; } }
        }

        /// <summary>
        /// The title text and the parsing prefix differ in wording. Only the prefix is matched
        /// against report lines.
        /// </summary>
        public class tFastagDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "FDXB Fastag Tag Detection:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "DFH" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  FDXB Fastag Detection:" }; } }
        }

        public class tBioThermDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "BioTherm Tag Temperature Detection:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "DTT" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  BioTherm Tag Temperature Detection:" }; } }
        }

        public class tTagSignalDetection : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "FDXB Tag Signal Level Detection:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "DTS" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  FDXB Tag Signal Level Detection:" }; } }
        }

        /// <summary>
        /// Scan time from 45 to 500 ms in steps of 5, default 120. The value is sent as decimal
        /// text, so 120 becomes "DFT120\r".
        /// </summary>
        public class tFDXBScanTime : SettingsManager_IntParam
        {
            public override string Title { get { return "FDXB Detection Scan Time in Milliseconds:"; } }
            public override decimal MinimumValue { get { return 45; } }
            public override decimal MaximumValue { get { return 500; } }
            public override decimal DefaultValue { get { return 120; } }
            public override decimal IncrementValue { get { return 5; } }
            public override string Command(decimal AValue)
            {
                return "DFT" + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "ms" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  FDXB Detection Scan Time:" }; } }
        }

        /// <summary>
        /// Delay from 0 to 1440 minutes (1440 minutes is 24 hours), sent as decimal text after
        /// "DTD".
        /// </summary>
        public class tVTTDelay : SettingsManager_IntParam
        {
            public override string Title { get { return "Automatic Virtual Test Tag Single Shot Delay in Minutes:"; } }
            public override decimal MinimumValue { get { return 0; } }
            public override decimal MaximumValue { get { return 1440; } }
            public override decimal DefaultValue { get { return 60; } }
            public override string Command(decimal AValue)
            {
                return "DTD" + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "Min" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  Automatic VTT Delay:" }; } }
        }

        /// <summary>
        /// Has no report line of its own. Its state comes from the operation-mode line instead:
        /// "VTT" anywhere on it gives 0 ("On"), and any other mode gives 1 ("Off"). Index 2
        /// ("Single Shot") is never read back. tOperationMode also parses the same line, since both
        /// are in ControllerParamsList. Commands: 0 sends DVT1, 1 sends DVT0, 2 sends DVTS.
        /// </summary>
        public class tVTT : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Virtual Test Tag:"; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string[] Values { get { return new string[] { "On", "Off", "Single Shot" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "DVT1\r" : (AValue == 1) ? "DVT0\r" : "DVTS\r";
            }
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("  Operation Mode:"))
                    {
                        ParamValue = (AString.Contains("VTT") ? 0 : 1);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// 0 sends DUM5, 1 sends DUM1, 2 sends DUM0, and 3 sends DUMD. The default is 2
        /// ("Disabled"). This type is not in tSettings.ControllerParamsList, so status lines never
        /// reach it and it does not affect AllDetected or AllValid.
        /// </summary>
        public class tUniqueMode : SettingsManager_ChoiceParam
        {
            public override string Title { get { return "Detection Unique Mode:"; } }
            public override decimal DefaultValue { get { return 2; } }
            public override string[] Values { get { return new string[] { "5 Tags", "1 Tag", "Disabled", "Delay" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "DUM5\r" : (AValue == 1) ? "DUM1\r" : (AValue == 2) ? "DUM0\r" : "DUMD\r";
            }
        }

        /// <summary>
        /// Delay from 1 to 43200 seconds (12 hours), sent after "DUD". Like tUniqueMode, it is not
        /// in ControllerParamsList, so the status report never fills it.
        /// </summary>
        public class tUniqueDelay : SettingsManager_IntParam
        {
            public override string Title { get { return "Detection Unique Delay in Seconds:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 43200; } }
            public override decimal DefaultValue { get { return 60; } }
            public override string Command(decimal AValue)
            {
                return "DUD" + AValue.ToString() + "\r";
            }
        }

        /// <summary>
        /// The three local-port toggles follow the shared pattern with the prefixes CTL, CAL and
        /// CML. Each one matches its own report prefix.
        /// </summary>
        public class tTagsToLocalPort : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Tags Communication To Local Port:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "CTL" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Tags Communication To Local Port:" }; } }
        }

        public class tAlarmsToLocalPort : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Alarms Communication To Local Port:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "CAL" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Alarms Communication To Local Port:" }; } }
        }

        public class tMessagesToLocalPort : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Messages Communication To Local Port:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "CML" + (AValue ? "1" : "0") + "\r";
            }
            /// <summary>
            /// The report prefix uses the shortened "Comm." wording, unlike the title.
            /// </summary>
            public override string[] ParsingStrings { get { return new string[] { "  Messages Comm. To Local Port:" }; } }
        }

        /// <summary>
        /// Sends MVT1 or MVT0. The prefix is matched as "Store Virtual Tags", not "Virtual Test
        /// Tags".
        /// </summary>
        public class tStoreVTTToMemory : SettingsManager_ToggleSwitchParam
        {
            public override string Title { get { return "Store Virtual Test Tags To Memory:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "MVT" + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Store Virtual Tags To Memory:" }; } }
        }

        /// <summary>
        /// Duration from 1 to 24 hours, default 24, sent as decimal text after "MFT".
        /// </summary>
        public class tExternalFileDuration : SettingsManager_IntParam
        {
            public override string Title { get { return "External Storage File Duration in Hours:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 24; } }
            public override decimal DefaultValue { get { return 24; } }
            public override string Command(decimal AValue)
            {
                return "MFT" + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "Hrs" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  External Storage File Duration:" }; } }
        }

        /// <summary>
        /// File number from 1 to 99999, sent after "MFN". Its value is read from the present-file
        /// name line instead of from a prefix and number.
        /// </summary>
        public class tExternalFileNumber : SettingsManager_IntParam
        {
            public override string Title { get { return "Present External Storage File Number:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 99999; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string Command(decimal AValue)
            {
                return "MFN" + AValue.ToString() + "\r";
            }
            /// <summary>
            /// Takes the number after the first underscore in the file name. For example, "
            /// External Storage Present File: LOG_00042.log" loses its prefix and ".log", keeps
            /// "_00042" from the underscore on, loses the underscore, and parses to 42. If there is
            /// no underscore, the text becomes empty, the parse fails and the value stays
            /// unchanged.
            /// </summary>
            public override void ParseValue(string AString)
            {
                try
                {
                    if (AString.Contains("  External Storage Present File:"))
                    {
                        AString = AString.Replace("  External Storage Present File:", "");
                        AString = AString.Replace(".log", "");
                        AString = new string(AString.SkipWhile(x => x != '_').ToArray());
                        AString = AString.Replace("_", "");
                        if (int.TryParse(AString, out int Value))
                        {
                            ParamValue = Value;
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Delay from 0 to 1440 minutes, default 0, sent after "RND".
        /// </summary>
        public class tNoiseReportsDelay : SettingsManager_IntParam
        {
            public override string Title { get { return "Automatic Noise Report Delay in Minutes:"; } }
            public override decimal MinimumValue { get { return 0; } }
            public override decimal MaximumValue { get { return 1440; } }
            public override decimal DefaultValue { get { return 0; } }
            public override string Command(decimal AValue)
            {
                return "RND" + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "Min" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  Automatic Noise Report Delay:" }; } }
        }

        /// <summary>
        /// Delay from 0 to 1440 minutes, default 60, sent after "RSD".
        /// </summary>
        public class tStatusReportsDelay : SettingsManager_IntParam
        {
            public override string Title { get { return "Automatic Status Report Delay in Minutes:"; } }
            public override decimal MinimumValue { get { return 0; } }
            public override decimal MaximumValue { get { return 1440; } }
            public override decimal DefaultValue { get { return 60; } }
            public override string Command(decimal AValue)
            {
                return "RSD" + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "Min" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  Automatic Status Report Delay:" }; } }
        }

        /// <summary>
        /// Read-only text. Command returns an empty string, so no command text is built for it.
        /// </summary>
        public class tNodeSerialNumber : SettingsManager_TextParam
        {
            public override string Title { get { return "S/N:"; } }
            public override string Command(string AValue) { return ""; }
            public override string[] ParsingStrings { get { return new string[] { "  S/N:" }; } }
        }

        /// <summary>
        /// Read-only text. A value of "No" exempts the node from every other parameter check in
        /// tSettings.AllDetected and AllValid.
        /// </summary>
        public class tNodeConnected : SettingsManager_TextParam
        {
            public override string Title { get { return "Connected:"; } }
            public override string Command(string AValue) { return ""; }
            public override string[] ParsingStrings { get { return new string[] { "  Connected:" }; } }
        }

        /// <summary>
        /// The node ID goes into every command as two hex digits, followed by a comma and the
        /// decimal value. Node 10 at level 3 gives "NVE0A,3\r". The level ranges from 1 to 5.
        /// </summary>
        public class tNodeExciterLevel : SettingsManager_IntParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Exciter Voltage Level:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 05; } }
            public override decimal DefaultValue { get { return 1; } }
            public override string Command(decimal AValue)
            {
                return "NVE" + NodeID.ToString("X2") + "," + AValue.ToString() + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Exciter Voltage Level:" }; } }
            /// <summary>
            /// The ID is fixed at construction. tNodeSettings passes its own 1-based node number.
            /// </summary>
            public tNodeExciterLevel(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Target phase from 300 to 500, default 390, sent as "NTP" + hex node ID + "," + value.
        /// </summary>
        public class tNodeTargetPhase : SettingsManager_IntParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Dynamic Tuning Target Phase:"; } }
            public override decimal MinimumValue { get { return 300; } }
            public override decimal MaximumValue { get { return 500; } }
            public override decimal DefaultValue { get { return 390; } }
            public override string Command(decimal AValue)
            {
                return "NTP" + NodeID.ToString("X2") + "," + AValue.ToString() + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Tuning Target Phase:" }; } }
            public tNodeTargetPhase(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Threshold from 2 to 63, default 10, sent after "NTS" with the node prefix.
        /// </summary>
        public class tNodeDeviation : SettingsManager_IntParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Dynamic Tuning Target Phase Deviation Threshold:"; } }
            public override decimal MinimumValue { get { return 2; } }
            public override decimal MaximumValue { get { return 63; } }
            public override decimal DefaultValue { get { return 10; } }
            public override string Command(decimal AValue)
            {
                return "NTS" + NodeID.ToString("X2") + "," + AValue.ToString() + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Tuning Target Phase Deviation Threshold:" }; } }
            public tNodeDeviation(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Uses the same index order as tUniqueMode, with a node-addressed command. For node 3,
        /// index 0 gives "NUM03,5\r", 1 gives ",1", 2 gives ",0", and 3 gives ",D".
        /// </summary>
        public class tNodeUniqueMode : SettingsManager_ChoiceParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Detection Unique Mode:"; } }
            public override decimal DefaultValue { get { return 2; } }
            public override string[] Values { get { return new string[] { "5 Tags", "1 Tag", "Disabled", "Delay" }; } }
            public override string Command(decimal AValue)
            {
                return (AValue == 0) ? "NUM" + NodeID.ToString("X2") + ",5\r" : (AValue == 1) ? "NUM" + NodeID.ToString("X2") + ",1\r" : (AValue == 2) ? "NUM" + NodeID.ToString("X2") + ",0\r" : "NUM" + NodeID.ToString("X2") + ",D\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Detection Unique Mode:" }; } }
            public tNodeUniqueMode(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Delay from 1 to 43200 seconds, sent after "NUD" with the hex node ID.
        /// </summary>
        public class tNodeUniqueDelay : SettingsManager_IntParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Detection Unique Delay in Seconds:"; } }
            public override decimal MinimumValue { get { return 1; } }
            public override decimal MaximumValue { get { return 43200; } }
            public override decimal DefaultValue { get { return 60; } }
            public override string Command(decimal AValue)
            {
                return "NUD" + NodeID.ToString("X2") + "," + AValue.ToString() + "\r";
            }
            public override string[] ParsingUnits { get { return new string[] { "Sec" }; } }
            public override string[] ParsingStrings { get { return new string[] { "  Detection Unique Delay:" }; } }
            public tNodeUniqueDelay(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Level from 0 to 255, default 128, sent after "NVL" with the hex node ID.
        /// </summary>
        public class tNodeVTTLevel : SettingsManager_IntParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Virtual Test Tag Level:"; } }
            public override decimal MinimumValue { get { return 0; } }
            public override decimal MaximumValue { get { return 255; } }
            public override decimal DefaultValue { get { return 128; } }
            public override string Command(decimal AValue)
            {
                return "NVL" + NodeID.ToString("X2") + "," + AValue.ToString() + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  VTT Level:" }; } }
            public tNodeVTTLevel(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Sends "NBS" + hex node ID + ",1" or ",0". Its "  Beeper:" prefix only receives lines
        /// from inside this node's section.
        /// </summary>
        public class tNodeBeeper : SettingsManager_ToggleSwitchParam
        {
            public int NodeID { get; private set; }
            public override string Title { get { return "Node Beeper:"; } }
            public override string[] Values { get { return new string[] { "Disabled", "Enabled" }; } }
            public override string Command(bool AValue)
            {
                return "NBS" + NodeID.ToString("X2") + "," + (AValue ? "1" : "0") + "\r";
            }
            public override string[] ParsingStrings { get { return new string[] { "  Beeper:" }; } }
            public tNodeBeeper(int ANodeID)
            {
                NodeID = ANodeID;
            }
        }

        /// <summary>
        /// Holds one reader node's parameters. ParseValue offers every line to each of the nine
        /// parameters, and each one decides from its own prefix whether the line applies. tSettings
        /// sets NodeReported when it sees this node's header.
        /// </summary>
        public class tNodeSettings
        {
            /// <summary>
            /// Only nodes with this flag set are checked by tSettings.AllDetected and AllValid.
            /// Unreported nodes are ignored.
            /// </summary>
            public bool NodeReported { get; set; }

            public tNodeConnected NodeConnected;
            public tNodeSerialNumber NodeSerialNumber;
            public tNodeExciterLevel NodeExciterLevel;
            public tNodeTargetPhase NodeTargetPhase;
            public tNodeDeviation NodeDeviation;
            public tNodeUniqueMode NodeUniqueMode;
            public tNodeUniqueDelay NodeUniqueDelay;
            public tNodeVTTLevel NodeVTTLevel;
            public tNodeBeeper NodeBeeper;

            /// <summary>
            /// All nine parameters are in this list, so they all count toward the aggregates below.
            /// </summary>
            List<SettingsManager_BaseParam> ParamsList;
            public tNodeSettings(int ANodeID)
            {
                NodeConnected = new tNodeConnected();
                NodeSerialNumber = new tNodeSerialNumber();
                NodeExciterLevel = new tNodeExciterLevel(ANodeID);
                NodeTargetPhase = new tNodeTargetPhase(ANodeID);
                NodeDeviation = new tNodeDeviation(ANodeID);
                NodeUniqueMode = new tNodeUniqueMode(ANodeID);
                NodeUniqueDelay = new tNodeUniqueDelay(ANodeID);
                NodeVTTLevel = new tNodeVTTLevel(ANodeID);
                NodeBeeper = new tNodeBeeper(ANodeID);

                ParamsList = new List<SettingsManager_BaseParam>() { NodeSerialNumber,
                                                                     NodeConnected,
                                                                     NodeExciterLevel,
                                                                     NodeTargetPhase,
                                                                     NodeDeviation,
                                                                     NodeUniqueMode,
                                                                     NodeUniqueDelay,
                                                                     NodeVTTLevel,
                                                                     NodeBeeper };
            }

            /// <summary>
            /// These three aggregates are computed on each read from the parameters' current flags.
            /// Nothing is cached.
            /// </summary>
            public bool AllDetected { get { return ParamsList.All(x => x.ParamDetected); } }
            public bool AnyDetected { get { return ParamsList.Any(x => x.ParamDetected); } }
            public bool AllValid { get { return ParamsList.All(x => x.ParamValid); } }
            public void ParseValue(string AString)
            {
                foreach (var Item in ParamsList)
                {
                    Item.ParseValue(AString);
                }
            }
        }

        /// <summary>
        /// Holds one complete reading of the controller. It contains the controller parameters,
        /// firmware information for the controller, the gateway and twelve nodes, and twelve node
        /// parameter sets. It also tracks which report section ParseValue is reading.
        /// </summary>
        public class tSettings
        {
            /// <summary>
            /// Tracks the section being parsed. 0 means controller lines, and 1 to 12 means the
            /// node whose header was seen last. Nothing in this class sets it back to 0, so
            /// controller lines must come before the first node header.
            /// </summary>
            private int NodeID = 0;
            /// <summary>
            /// Twenty-one controller parameters. Only these receive controller-section lines and
            /// count toward the controller checks.
            /// </summary>
            List<SettingsManager_BaseParam> ControllerParamsList;

            public tControllerID ControllerID = new tControllerID();
            public tControllerPowerMode PowerMode = new tControllerPowerMode();
            public tControllerBeeper ControllerBeeper = new tControllerBeeper();
            public tTagDisplayFormat TagDisplayFormat = new tTagDisplayFormat();
            public tOperationMode OperationMode = new tOperationMode();
            public tDetectionCounter DetectionCounter = new tDetectionCounter();
            public tHDXDetection HDXDetection = new tHDXDetection();
            public tFastagDetection FastagDetection = new tFastagDetection();
            public tBioThermDetection BioThermDetection = new tBioThermDetection();
            public tTagSignalDetection TagSignalDetection = new tTagSignalDetection();
            public tFDXBScanTime FDXBScanTime = new tFDXBScanTime();
            public tVTTDelay VTTDelay = new tVTTDelay();
            public tVTT VTT = new tVTT();
            public tUniqueMode UniqueMode = new tUniqueMode();
            public tUniqueDelay UniqueDelay = new tUniqueDelay();
            public tTagsToLocalPort TagsToLocalPort = new tTagsToLocalPort();
            public tAlarmsToLocalPort AlarmsToLocalPort = new tAlarmsToLocalPort();
            public tMessagesToLocalPort MessagesToLocalPort = new tMessagesToLocalPort();
            public tStoreVTTToMemory StoreVTTToMemory = new tStoreVTTToMemory();
            public tExternalFileDuration ExternalFileDuration = new tExternalFileDuration();
            public tExternalFileNumber ExternalFileNumber = new tExternalFileNumber();
            public tNoiseReportsDelay NoiseReportsDelay = new tNoiseReportsDelay();
            public tStatusReportsDelay StatusReportsDelay = new tStatusReportsDelay();
            public tVelnoriaReaderInformation ControllerInformation = new tVelnoriaReaderInformation();
            public tVelnoriaReaderInformation GatewayInformation = new tVelnoriaReaderInformation();
            /// <summary>
            /// Filled by the constructor with one object per node. The version stage reaches entry
            /// n-1 for node n.
            /// </summary>
            public tVelnoriaReaderInformation[] NodeReaderInformation = new tVelnoriaReaderInformation[12];

            /// <summary>
            /// Entry i is built with node ID i+1, so each command it sends carries the matching
            /// node number.
            /// </summary>
            public tNodeSettings[] NodeSettings = new tNodeSettings[12];
            public tSettings()
            {
                ControllerParamsList = new List<SettingsManager_BaseParam>() { ControllerID,
                                                                               PowerMode,
                                                                               ControllerBeeper,
                                                                               TagDisplayFormat,
                                                                               OperationMode,
                                                                               DetectionCounter,
                                                                               HDXDetection,
                                                                               FastagDetection,
                                                                               BioThermDetection,
                                                                               TagSignalDetection,
                                                                               FDXBScanTime,
                                                                               VTTDelay,
                                                                               VTT,
                                                                               TagsToLocalPort,
                                                                               AlarmsToLocalPort,
                                                                               MessagesToLocalPort,
                                                                               StoreVTTToMemory,
                                                                               ExternalFileDuration,
                                                                               ExternalFileNumber,
                                                                               NoiseReportsDelay,
                                                                               StatusReportsDelay };

                // Fills both twelve-entry arrays in the same loop, so no entry is ever null after
                // construction.
                for (int Count = 0; Count < NodeSettings.Length; Count++)
                {
                    NodeSettings[Count] = new tNodeSettings(Count + 1);
                    NodeReaderInformation[Count] = new tVelnoriaReaderInformation();
                }
            }

            /// <summary>
            /// True when every controller parameter was detected, and every reported node either
            /// has its Connected line with a value of "No", or has all nine of its parameters
            /// detected. For example, a reported node whose Connected line is missing fails the
            /// check, even if the node is marked as not connected.
            /// </summary>
            public bool AllDetected
            {
                get
                {
                    if (ControllerParamsList.All(x => x.ParamDetected))
                    {
                        foreach (var Item in NodeSettings)
                        {
                            if (Item.NodeReported)
                            {
                                if (!Item.NodeConnected.ParamDetected || (!Item.NodeConnected.ParamValue.Equals("No") && !Item.AllDetected))
                                    return false;
                            }
                        }
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Looks only at controller parameters. A reply made up only of node lines still counts
            /// as none detected.
            /// </summary>
            public bool AnyDetected { get { return ControllerParamsList.Any(x => x.ParamDetected); } }

            /// <summary>
            /// Follows the same rules as AllDetected but tests ParamValid. Nodes that report "No"
            /// as connected are exempt.
            /// </summary>
            public bool AllValid
            {
                get
                {
                    if (ControllerParamsList.All(x => x.ParamValid))
                    {
                        foreach (var Item in NodeSettings)
                        {
                            if (Item.NodeReported)
                            {
                                if (!Item.NodeConnected.ParamValid || (!Item.NodeConnected.ParamValue.Equals("No") && !Item.AllValid))
                                    return false;
                            }
                        }
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// A line exactly as long as "Reader Node XX:", starting with "Reader Node " and ending
            /// in ':', switches the section and is not parsed as a value. Any other line goes to
            /// the controller list while NodeID is 0, or to the current node otherwise. Exceptions
            /// are swallowed, so one bad line leaves the rest of the report unaffected.
            /// </summary>
            public void ParseValue(string AString)
            {
                try
                {
                    if (AString != null && AString.Length == "Reader Node XX:".Length &&
                        AString.Substring(0, "Reader Node ".Length).Equals("Reader Node ") &&
                        AString[AString.Length - 1] == ':')
                    {
                        // The two characters are read as hex, so "Reader Node 0A:" selects node
                        // 10. "Reader Node 13:" gives 19, which is out of range, so it is ignored
                        // but still consumed. Non-hex characters throw, and the catch swallows the
                        // error.
                        byte TempID = Convert.ToByte(AString.Substring("Reader Node ".Length, 2), 16);
                        if (TempID >= 1 && TempID <= this.NodeSettings.Length)
                        {
                            this.NodeID = TempID;
                            NodeSettings[this.NodeID - 1].NodeReported = true;
                        }
                        return;
                    }
                    else if (NodeID == 0)
                    {
                        foreach (var Item in ControllerParamsList)
                        {
                            Item.ParseValue(AString);
                        }
                    }
                    else if (NodeID <= NodeSettings.Length)
                    {
                        NodeSettings[NodeID - 1].ParseValue(AString);
                    }
                }
                catch { }
            }

            /// <summary>
            /// Starts empty, so the getter falls through to messages derived from detection state
            /// until something is assigned.
            /// </summary>
            private string errorMessage = string.Empty;
            /// <summary>
            /// An explicitly set message wins. Otherwise the message is chosen in order: no
            /// controller parameters detected, then some expected parameter missing, then some
            /// parameter reported invalid. If none of these apply, it falls back to the generic
            /// text.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    if (errorMessage.Length > 0)
                        return errorMessage;
                    if (!AnyDetected)
                        return "IS1001 Master Controller not responding.";
                    if (!AllDetected)
                        return "Connected IS1001-MC Controller firmware version is outdated or not supported by Velnoria Device Manager.";
                    if (!AllValid)
                        return "Some IS1001 Master Controller settings were reported not available.";
                    return "Unknown error.";

                }
                set { errorMessage = value; }
            }
        }
    }
}
