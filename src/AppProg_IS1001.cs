/*
 * Updates IS1001 reader firmware from an S19 image over a byte link that the host provides through
 * events. DoProgramming shows a modal progress dialog, and its Start button runs ProgrammingTask
 * on the thread pool. That task puts the reader into programming mode, erases it, then writes the
 * image in acknowledged 128-byte blocks, starting the whole sequence again whenever a phase gets
 * no reply. Incoming bytes reach DataReceivedEvent, are queued, and the task feeds them through
 * ParseReply and Code1830DecodeReply, which set acknowledgement flags that the task polls. The
 * outcome is read from IsSuccess, IsCanceled, ResultMessage and IsReconnectRequired after
 * DoProgramming returns.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CylaVan
{
    public class AppProg_IS1001
    {
        private MainForm _mainForm;
        /// <summary>
        /// Set once the Start button is pressed, and never cleared in this class. It decides
        /// whether Cancel closes the dialog at once or asks before cancelling a running update.
        /// </summary>
        private bool _isStarted;

        /// <summary>
        /// The firmware, port and speed arguments are stored here by DoProgramming, but
        /// ProgrammingTask takes the firmware as a parameter instead.
        /// </summary>
        private TS19 _firmware;
        private string _commPort;
        private string _commSpeed;
        private bool _isSuccess;
        private bool _isCanceled;
        private string _resultMessage;
        /// <summary>
        /// These four result fields are reset at the start of DoProgramming and written on the UI
        /// thread by the completion or exception handlers.
        /// </summary>
        private bool _isReconnectRequired;

        private static string Message_Disconnected = "Current connection has failed or was closed.\r\n" +
                                                        "Please, reopen current connection or use another type of connection.";
        private static string Message_Canceled  = "IS1001 reader firmware update was incomplete.\r\n" +
                                                    "Operation canceled by user.";
        private static string Message_UnsupportedFirmware  = "Unsupported firmware. Programming cancelled.";
        private static string Message_Success   = "IS1001 reader firmware update completed successfully.";

        public bool IsSuccess           { get { return _isSuccess; } }
        public bool IsCanceled          { get { return _isCanceled; } }
        public string ResultMessage     { get { return _resultMessage; } }
        public bool IsReconnectRequired { get { return _isReconnectRequired; } }

        public delegate bool IsConnectedDelegate();
        /// <summary>
        /// ProgrammingTask calls this handler without a null check, so a handler must be attached
        /// before programming starts. A false result ends the run with the disconnected message.
        /// </summary>
        public event IsConnectedDelegate IsConnectedEvent;

        public delegate void DataSendDelegate(byte[] ABuffer, int ALength);
        public event DataSendDelegate DataSendEvent;

        public delegate void TrafficSwitchDelegate(bool F_TrafficToAppProg);
        /// <summary>
        /// DoProgramming raises this with true when programming starts and with false when it ends,
        /// both without a null check.
        /// </summary>
        public event TrafficSwitchDelegate TrafficSwitchEvent;

        /// <summary>
        /// The ToProg and Connect command pairs are chosen by the image's AppCode: 6192, 6193 and
        /// 6194 are 0x1830, 0x1831 and 0x1832, matching the 1830, 1831 and 1832 in the names.
        /// </summary>
        private static byte[] ACmd1830_ToProg = { 0x0D, 0xA5, 0x05, 0xA4, 0x90, 0x0D };
        private static byte[] ACmd1830_Connect = { 0xA5, 0x05, 0x2B, 0x92, 0x0D };

        private static byte[] ACmd1831_ToProg = { 0x0D, 0xA5, 0x05, 0xA4, 0xA0, 0x0D };
        private static byte[] ACmd1831_Connect = { 0xA5, 0x05, 0x2B, 0x93, 0x0D };

        private static byte[] ACmd1832_ToProg = { 0x0D, 0xA5, 0x05, 0xA4, 0x91, 0x0D };
        private static byte[] ACmd1832_Connect = { 0xA5, 0x05, 0x2B, 0x95, 0x0D };

        /// <summary>
        /// The erase and exit commands are sent for every supported AppCode. No method in this
        /// class sends ACmd1830_ToCANBusProg.
        /// </summary>
        private static byte[] ACmd1830_Erase = { 0xA5, 0x05, 0x7C, 0x14, 0x0D };
        private static byte[] ACmd1830_Exit = { 0xA5, 0x05, 0xE7, 0xF8, 0x0D };
        private static byte[] ACmd1830_ToCANBusProg = { 0xA5, 0x05, 0xA4, 0xA0, 0x0D };

        /// <summary>
        /// Frame parser state is static, so it carries over between calls to ParseReply and between
        /// reads. A frame split across two received chunks is still assembled. Every instance
        /// shares this state.
        /// </summary>
        private static int Prog1830_MessageIndex = 0;
        private static int Prog1830_MessageLength = 0;
        /// <summary>
        /// Holds the payload of the frame being assembled. The length byte allows at most 13
        /// payload bytes, so 20 bytes is enough.
        /// </summary>
        private static byte[] Prog1830_MessageBuffer = new byte[20];
        /// <summary>
        /// Start address of the next 128-byte block to write. It starts at 0 on every attempt and
        /// only moves forward when the reader acknowledges exactly this address.
        /// </summary>
        private uint ProgAddress;

        /// <summary>
        /// Both objects are replaced at the start of every attempt, so acknowledgement flags from a
        /// failed attempt cannot satisfy the next one.
        /// </summary>
        TConnectionControl ConnectionControl = new TConnectionControl();
        TLocalBusPacket LocalBusPacket = new TLocalBusPacket();

        /// <summary>
        /// Concurrent because DataReceivedEvent enqueues from the host's receive path while the
        /// background task dequeues.
        /// </summary>
        ConcurrentQueue<byte[]> RecQueue = new ConcurrentQueue<byte[]>();


        public AppProg_IS1001(MainForm AMainForm)
        {
            _mainForm = AMainForm;
            _isStarted = false;
        }

        /// <summary>
        /// Queues the first ALength bytes as one chunk without parsing them. ParseReply handles the
        /// bytes later, when the task drains the queue.
        /// </summary>
        public void DataReceivedEvent(byte[] AData, int ALength)
        {
            RecQueue.Enqueue(AData.SubArray(0, ALength));
        }

        /// <summary>
        /// Blocks in ShowDialog until the progress dialog closes, so the result properties are
        /// final when this method returns. Cancel before Start sets IsCanceled and closes the
        /// dialog. Cancel after Start only cancels the token, after the user confirms, and
        /// ProgrammingTask then reports back through OnComplete.
        /// </summary>
        public void DoProgramming(TS19 AFirmware, string ACommPort, string ACommSpeed)
        {
            _firmware = AFirmware;
            _commPort = ACommPort;
            _commSpeed = ACommSpeed;
            _isSuccess = false;
            _isCanceled = false;
            _resultMessage = string.Empty;
            _isReconnectRequired = false;

            // CancellationTokenSource - for Cancel Programming
            CancellationTokenSource cts = new CancellationTokenSource();

            FAppProg ProgForm = new FAppProg();

            ProgForm.CancelEvent += () =>
            {
                if (!_isStarted)
                {
                    _isCanceled = true;

                    ProgForm.CanCloseProg = true;
                    ProgForm.Close();
                }
                else
                {
                    // No defaults to the second button, so pressing Enter keeps programming
                    // running.
                    DialogResult ADialogResult = MessageBox.Show("Cancel programming IS1001 reader firmware?",
                                caption: "Firmware Update",
                                buttons: MessageBoxButtons.YesNo,
                                icon: MessageBoxIcon.Asterisk,
                                defaultButton: MessageBoxDefaultButton.Button2);

                    if (ADialogResult == DialogResult.Yes)
                        cts.Cancel();
                }
            };

            ProgForm.StartEvent += () =>
            {
                // The button is disabled, and _isStarted is never reset, so Start can run only
                // once per dialog.
                _isStarted = true;
                TrafficSwitchEvent(true);
                ProgForm.ProgButtonEnabled = false;

                // Run Task on ThreadPool
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        await ProgrammingTask(
                            AFirmware,
                            cts.Token,
                            OnLogUpdate: (F_NewLine, ALogStr) =>
                            {
                                // The callbacks run on the worker, so each one marshals its form
                                // update to the UI thread through _mainForm.Invoke.
                                _mainForm.Invoke((MethodInvoker)(() =>
                                {
                                    ProgForm.DoUpdateLog(F_NewLine, ALogStr);
                                }));
                            },
                            OnProgressUpdate: (F_Waiting, ACurrent, ATotal, AColor) =>
                            {
                                _mainForm.Invoke((MethodInvoker)(() =>
                                {
                                    ProgForm.DoShowPercent(F_Waiting, ACurrent, ATotal, AColor);
                                }));
                            },
                            OnComplete: (IsSuccess, ResultStr, IsReconnectReq) =>
                            {
                                _mainForm.Invoke((MethodInvoker)(() =>
                                {
                                    TrafficSwitchEvent(false);
                                    _isSuccess = IsSuccess;
                                    _resultMessage = ResultStr;
                                    _isReconnectRequired = IsReconnectReq;
                                    // The restart wait runs only after success. It shows its own
                                    // modal form inside this UI callback, so the progress dialog
                                    // stays open about 3 more seconds before it closes.
                                    if ((IsSuccess) && (!IsReconnectReq))
                                        DoWaitForRestart("Waiting for IS1001 reader to restart ...", 3);
                                    // CanCloseProg is set before every Close call made by this
                                    // class, including the exception path below.
                                    ProgForm.CanCloseProg = true;
                                    ProgForm.Close();
                                }));
                            }
                         );
                    }
                    catch (Exception ex)
                    {
                        // Catches any exception thrown out of ProgrammingTask, for example by a
                        // send handler. It stores the exception text as the result and closes the
                        // dialog like a failed completion.
                        _mainForm.Invoke((MethodInvoker)(() =>
                        {
                            TrafficSwitchEvent(false);
                            _isSuccess = false;
                            _resultMessage = ex.Message;
                            _isReconnectRequired = false;
                            ProgForm.CanCloseProg = true;
                            ProgForm.Close();
                        }));
                    }
                });
            };

            ProgForm.ShowDialog();
        }

        /// <summary>
        /// The outer loop keeps repeating the connect, erase and program phases until all three
        /// succeed in one pass. A timed-out phase logs Not Responding and starts over from the
        /// connect phase. Every other way out calls OnComplete and returns: disconnect, cancel, an
        /// unsupported AppCode, or success after the loop.
        /// </summary>
        private async Task ProgrammingTask(TS19 S19, CancellationToken ct, Action<bool, string> OnLogUpdate, Action<bool, long, long, Color> OnProgressUpdate,
                                                Action<bool, string, bool> OnComplete)
        {
            bool F_Success = false;
            string ProgressStr = "";

            while (F_Success == false)
            {
                ProgAddress = 0;

                LocalBusPacket = new TLocalBusPacket();
                ConnectionControl = new TConnectionControl();

                // Clear Progress Bar
                OnProgressUpdate?.Invoke(true, ProgAddress, (long)S19.Application.AppCodeSize, Color.Black);

                // Clear all received data in queue
                byte[] AData;
                // Waits 100 ms, then removes one chunk, and repeats while a chunk was found. The
                // loop ends after a 100 ms wait that leaves the queue empty. With three stale
                // chunks queued it takes four waits, about 400 ms.
                do
                {
                    await Task.Delay(100);
                } while (RecQueue.TryDequeue(out AData) != false);

                //----------------------------------------------
                // Search for device connection
                //----------------------------------------------
                ProgressStr = "Connecting to IS1001 reader ...";
                OnLogUpdate?.Invoke(true, ProgressStr);

                F_Success = false;
                // This loop has no retry limit. It repeats the mode switch and connect handshake
                // until the reader acknowledges, the link drops, or the user cancels.
                while (!F_Success)
                {
                    if (IsConnectedEvent() == false)
                    {
                        OnComplete?.Invoke(false, Message_Disconnected, false);
                        return;
                    }

                    // The AppCode check runs before anything is sent, so an image with any other
                    // AppCode ends the run at once with the unsupported message.
                    if (S19.Application.AppCode == 6192)
                        DataSendEvent?.Invoke(ACmd1830_ToProg, ACmd1830_ToProg.Length);
                    else if (S19.Application.AppCode == 6193)
                        DataSendEvent?.Invoke(ACmd1831_ToProg, ACmd1831_ToProg.Length);
                    else if (S19.Application.AppCode == 6194)
                        DataSendEvent?.Invoke(ACmd1832_ToProg, ACmd1832_ToProg.Length);
                    else
                    {
                        OnComplete?.Invoke(false, Message_UnsupportedFirmware, false);
                        return;
                    }

                    // This 5-second wait after the mode-switch command does not read the queue, so
                    // replies that arrive now are parsed only in the connect wait below.
                    DateTime ATime = DateTime.Now.AddSeconds(5);
                    while (DateTime.Now.CompareTo(ATime) < 0)
                    {
                        await Task.Delay(10);

                        if (ct.IsCancellationRequested)
                        {
                            OnComplete?.Invoke(false, Message_Canceled, false);
                            return;
                        }
                    }

                    if (IsConnectedEvent() == false)
                    {
                        OnComplete?.Invoke(false, Message_Disconnected, false);
                        return;
                    }

                    if (S19.Application.AppCode == 6192)
                        DataSendEvent?.Invoke(ACmd1830_Connect, ACmd1830_Connect.Length);
                    else if (S19.Application.AppCode == 6193)
                        DataSendEvent?.Invoke(ACmd1831_Connect, ACmd1831_Connect.Length);
                    else if (S19.Application.AppCode == 6194)
                        DataSendEvent?.Invoke(ACmd1832_Connect, ACmd1832_Connect.Length);
                    else
                    {
                        OnComplete?.Invoke(false, Message_UnsupportedFirmware, false);
                        return;
                    }

                    // The connect command is followed by up to 2 seconds of polling every 10 ms.
                    // Each pass drains all queued chunks through the parser, then checks whether a
                    // connect acknowledgement set F_ConnAck.
                    ATime = DateTime.Now.AddSeconds(2);
                    while ((F_Success == false) && (DateTime.Now.CompareTo(ATime) < 0))
                    {
                        await Task.Delay(10);

                        if (ct.IsCancellationRequested)
                        {
                            OnComplete?.Invoke(false, Message_Canceled, false);
                            return;
                        }

                        while (RecQueue.TryDequeue(out AData) != false)
                        {
                            ParseReply(AData);
                        }

                        if (ConnectionControl.Connection.F_ConnAck)
                        {
                            OnLogUpdate?.Invoke(false, ProgressStr + "   Connected");
                            F_Success = true;
                        }
                    }
                }

                if (F_Success == false)
                {
                    OnLogUpdate?.Invoke(false, ProgressStr + "   Not Responding");
                    continue;
                }

                //----------------------------------------------
                // Erase reader flash
                //----------------------------------------------

                ProgressStr = "Erasing reader memory ...";
                OnLogUpdate?.Invoke(true, ProgressStr);

                F_Success = false;
                // The erase gets five tries, each with up to 5 seconds of waiting. When all five
                // time out, the outer loop starts again from the connect phase.
                int AIterations = 5;
                while ((F_Success == false) && (AIterations-- != 0))
                {
                    if (IsConnectedEvent())
                        DataSendEvent?.Invoke(ACmd1830_Erase, ACmd1830_Erase.Length);
                    else
                    {
                        OnComplete?.Invoke(false, Message_Disconnected, false);
                        return;
                    }

                    DateTime ATime = DateTime.Now.AddSeconds(5);
                    while ((F_Success == false) && (DateTime.Now.CompareTo(ATime) < 0))
                    {
                        await Task.Delay(10);

                        if (ct.IsCancellationRequested)
                        {
                            OnComplete?.Invoke(false, Message_Canceled, false);
                            return;
                        }

                        while (RecQueue.TryDequeue(out AData) != false)
                        {
                            ParseReply(AData);
                        }

                        if (ConnectionControl.Connection.F_EraseAck)
                        {
                            OnLogUpdate?.Invoke(false, ProgressStr + "   Erased");
                            F_Success = true;
                        }
                        else if (ConnectionControl.Connection.F_EraseFlashError)
                        {
                            string AErrorStr = "   CPU reported error: Erase Error 0x" + ConnectionControl.Connection.ErrorNum.ToString("X2");
                            OnLogUpdate?.Invoke(false, ProgressStr + AErrorStr);
                        }
                    }
                }

                if (F_Success == false)
                {
                    OnLogUpdate?.Invoke(false, ProgressStr + "   Not Responding");
                    continue;
                }

                // MaxValue can never be a block address here, so an acknowledgement left over from
                // before cannot match ProgAddress 0 for the first block.
                ConnectionControl.Connection.WriteDataAddress = UInt32.MaxValue;
                ConnectionControl.Connection.F_WriteDataAck = false;

                //----------------------------------------------
                // Programming Application
                //----------------------------------------------

                ProgressStr = "Programming Application ...";
                OnLogUpdate?.Invoke(true, ProgressStr);

                // The budget of five tries applies to each block, because every acknowledged block
                // resets it to 5. A block that goes five times 5 seconds with no matching
                // acknowledgement fails this phase and restarts the whole sequence.
                AIterations = 5;
                F_Success = false;
                while ((F_Success == false) && (AIterations-- != 0))
                {
                    // Blocks below 0x3000 are shown in red and the rest in black.
                    Color AColor = (ProgAddress < 0x3000) ? Color.Red : Color.Black;
                    OnProgressUpdate?.Invoke(false, ProgAddress, (long)S19.Application.AppCodeSize, AColor);

                    if (IsConnectedEvent())
                        Send1830DataLine(S19, ProgAddress);
                    else
                    {
                        OnComplete?.Invoke(false, Message_Disconnected, false);
                        return;
                    }

                    DateTime ATime = DateTime.Now.AddSeconds(5);
                    // This wait has no success condition in its header. It ends early only through
                    // the break after a matching acknowledgement, and otherwise falls out after 5
                    // seconds and resends the same block.
                    while (DateTime.Now.CompareTo(ATime) < 0)
                    {
                        await Task.Delay(10);

                        if (ct.IsCancellationRequested)
                        {
                            OnComplete?.Invoke(false, Message_Canceled, false);
                            return;
                        }

                        while (RecQueue.TryDequeue(out AData) != false)
                        {
                            ParseReply(AData);
                        }

                        // The acknowledgement must carry the exact address just sent, so a late
                        // acknowledgement for an earlier block is ignored.
                        if (ConnectionControl.Connection.F_WriteDataAck && (ConnectionControl.Connection.WriteDataAddress == ProgAddress))
                        {
                            ProgAddress += 0x80;
                            // Addresses 0x1000 to 0x2FFF are never written. With AppCodeSize
                            // 0x3100, blocks go out at 0x0000 through 0x0F80 (32 blocks), then
                            // 0x3000 and 0x3080. The next address, 0x3100, reaches the size, so
                            // the exit command is sent after 34 blocks.
                            if (ProgAddress == 0x1000)
                                ProgAddress = 0x3000;

                            if (ProgAddress >= S19.Application.AppCodeSize)
                            {
                                DataSendEvent?.Invoke(ACmd1830_Exit, ACmd1830_Exit.Length);
                                OnLogUpdate?.Invoke(false, ProgressStr + "   Complete");
                                F_Success = true;
                                break;
                            }

                            // The flag and address are cleared before the next block, so only a
                            // fresh acknowledgement with the new address counts.
                            ConnectionControl.Connection.WriteDataAddress = UInt32.MaxValue;
                            ConnectionControl.Connection.F_WriteDataAck = false;
                            AIterations = 5;
                            break;
                        }
                    }
                }

                if (F_Success == false)
                {
                    OnLogUpdate?.Invoke(false, ProgressStr + "   Not Responding");
                    continue;
                }

                // Reaching this point means all three phases succeeded, so F_Success is true and
                // the outer loop ends after the progress display is reset to 0.
                OnProgressUpdate?.Invoke(false, 0, (long)S19.Application.AppCodeSize, Color.Black);
            }

            OnComplete?.Invoke(true, Message_Success, false);
        }

        /// <summary>
        /// Assembles frames byte by byte. The parser waits for 0x5A, then reads a length byte L
        /// between 5 and 16, then L-3 payload bytes, then a 0x0D terminator. L counts the whole
        /// frame. Example: 5A 05 15 F4 0D gives L 5, stores 15 and F4, and decodes a 2-byte
        /// payload.
        /// </summary>
        private void ParseReply(byte[] ABuffer)
        {
            if ((ABuffer == null) || (ABuffer.Length == 0))
                return;

            for (int i = 0; i < ABuffer.Length; i++)
            {
                byte AData = ABuffer[i];

                if (Prog1830_MessageIndex == 0)
                {
                    if (AData == 0x5A)
                        Prog1830_MessageIndex = 1;
                }
                else if (Prog1830_MessageIndex == 1)
                {
                    // The stored length is L-1, so payload bytes are stored while the index runs
                    // from 2 up to L-2. For L 5 that means indices 2 and 3, which land in buffer
                    // slots 0 and 1.
                    if ((AData >= 5) && (AData <= 16))
                    {
                        Prog1830_MessageLength = AData - 1;
                        Prog1830_MessageIndex++;
                    }
                    else
                        Prog1830_MessageIndex = (AData == 0x5A) ? 1 : 0;
                }
                else if (Prog1830_MessageIndex < Prog1830_MessageLength)
                {
                    Prog1830_MessageBuffer[Prog1830_MessageIndex - 2] = AData;
                    Prog1830_MessageIndex++;
                }
                else
                {
                    if (AData == 0x0D)
                    {
                        // The payload holds MessageLength - 2, that is L-3, bytes, which is the
                        // count the decoder expects.
                        Code1830DecodeReply(Prog1830_MessageLength - 2);
                        Prog1830_MessageIndex = 0;
                    }
                    else
                        Prog1830_MessageIndex = (AData == 0x5A) ? 1 : 0;
                }
            }
        }

        /// <summary>
        /// Sets flags on ConnectionControl.Connection or LocalBusPacket according to the payload
        /// length and its first bytes. ProgrammingTask then reads those flags while it polls. No
        /// flag is cleared here: replies only set flags, and clearing is done by the caller or by
        /// replacing the objects.
        /// </summary>
        private void Code1830DecodeReply(int ALength)
        {
            switch (ALength)
            {
                // Two-byte replies are matched on both bytes, except 0x4F and 0x25. For those two
                // the second byte is stored as ErrorNum, an error code that the erase phase logs
                // in hex.
                case 2:
                    if ((Prog1830_MessageBuffer[0] == 0x15) && (Prog1830_MessageBuffer[1] == 0xF4))
                        ConnectionControl.Connection.F_ConnAck = true;
                    else if ((Prog1830_MessageBuffer[0] == 0x4E) && (Prog1830_MessageBuffer[1] == 0xFA))
                        ConnectionControl.Connection.F_EraseAck = true;
                    else if (Prog1830_MessageBuffer[0] == 0x4F)
                    {
                        ConnectionControl.Connection.F_EraseFlashError = true;
                        ConnectionControl.Connection.ErrorNum = Prog1830_MessageBuffer[1];
                    }
                    else if ((Prog1830_MessageBuffer[0] == 0x24) && (Prog1830_MessageBuffer[1] == 0x22))
                        ConnectionControl.Connection.F_ProgFlashNotErased = true;
                    else if ((Prog1830_MessageBuffer[0] == 0x24) && (Prog1830_MessageBuffer[1] == 0x32))
                        ConnectionControl.Connection.F_ProgFlashProtected = true;
                    else if (Prog1830_MessageBuffer[0] == 0x25)
                    {
                        ConnectionControl.Connection.F_ProgFlashError = true;
                        ConnectionControl.Connection.ErrorNum = Prog1830_MessageBuffer[1];
                    }
                    else if ((Prog1830_MessageBuffer[0] == 0xE7) && (Prog1830_MessageBuffer[1] == 0xF9))
                        ConnectionControl.Connection.F_ProgExited = true;
                    else if ((Prog1830_MessageBuffer[0] == 0xEA) && (Prog1830_MessageBuffer[1] == 0x39))
                        LocalBusPacket.F_CANBusSupportAck = true;
                    else if ((Prog1830_MessageBuffer[0] == 0xEA) && (Prog1830_MessageBuffer[1] == 0x3A))
                        LocalBusPacket.F_3WireSupportAck = true;
                    else if ((Prog1830_MessageBuffer[0] == 0xEA) && (Prog1830_MessageBuffer[1] == 0x3B))
                        LocalBusPacket.F_CANBusSupport128Ack = true;
                    else if ((Prog1830_MessageBuffer[0] == 0x41) && (Prog1830_MessageBuffer[1] == 0x0F))
                        ConnectionControl.Connection.F_TargetNotFound = true;
                    break;

                default:
                    // A six-byte reply starting 24 12 is a write acknowledgement. The next four
                    // bytes form the address, most significant byte first, so 24 12 00 00 30 80
                    // records 0x00003080.
                    if ((ALength == 6) && (Prog1830_MessageBuffer[0] == 0x24) && (Prog1830_MessageBuffer[1] == 0x12))
                    {
                        ConnectionControl.Connection.F_WriteDataAck = true;
                        UInt32 AAddress = 0;
                        AAddress = Prog1830_MessageBuffer[2]; AAddress <<= 8;
                        AAddress += Prog1830_MessageBuffer[3]; AAddress <<= 8;
                        AAddress += Prog1830_MessageBuffer[4]; AAddress <<= 8;
                        AAddress += Prog1830_MessageBuffer[5];
                        ConnectionControl.Connection.WriteDataAddress = AAddress;
                    }
                    else if ((Prog1830_MessageBuffer[0] == 0x41) && (Prog1830_MessageBuffer[1] == 0x0C) && (ALength >= 5) && (ALength <= 13))
                    {
                        int ADataLength = ALength - 5;
                        LocalBusPacket.StreamMessage.DataLength = (byte)ADataLength;
                        LocalBusPacket.StreamMessage.Message = (byte)(Prog1830_MessageBuffer[2] >> 2);
                        LocalBusPacket.StreamMessage.SubNumber = (byte)(Prog1830_MessageBuffer[2] & 0x03);
                        LocalBusPacket.StreamMessage.SubNumber <<= 2;
                        LocalBusPacket.StreamMessage.SubNumber |= (byte)(Prog1830_MessageBuffer[3] >> 6);
                        LocalBusPacket.StreamMessage.SerialNum = (UInt16)(Prog1830_MessageBuffer[3] & 0x3F);
                        LocalBusPacket.StreamMessage.SerialNum <<= 8;
                        LocalBusPacket.StreamMessage.SerialNum |= Prog1830_MessageBuffer[4];
                        if (ADataLength != 0)
                        {
                            for (int i = 0; i < ADataLength; i++)
                                LocalBusPacket.StreamData[i] = Prog1830_MessageBuffer[i + 5];
                        }
                        LocalBusPacket.F_StreamReceived = true;
                    }
                    else if ((Prog1830_MessageBuffer[0] == 0x41) && (Prog1830_MessageBuffer[1] == 0x0E) && (ALength >= 3))
                    {
                        // This shorter header is 3 bytes. Byte 2 holds Message in its top 3 bits
                        // and SubNumber in its low 5 bits, and data starts at payload byte 3.
                        int ADataLength = ALength - 3;
                        LocalBusPacket.StreamMessage.DataLength = (byte)ADataLength;
                        LocalBusPacket.StreamMessage.Message = (byte)(Prog1830_MessageBuffer[2] >> 5);
                        LocalBusPacket.StreamMessage.SubNumber = (byte)(Prog1830_MessageBuffer[2] & 0x1F);
                        if (ADataLength != 0)
                        {
                            for (int i = 0; i < ADataLength; i++)
                                LocalBusPacket.StreamData[i] = Prog1830_MessageBuffer[i + 3];
                        }
                        LocalBusPacket.F_StreamReceived = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a 139-byte frame in the shared SendCommand buffer. It holds 4 fixed header bytes,
        /// the address as 4 bytes most significant first, and 128 image bytes read from S19.Data at
        /// AAddress. A CRC16 follows, high byte then low, and then 0x0D.
        /// </summary>
        private void Send1830DataLine(TS19 S19, UInt32 AAddress)
        {
            ushort Crc16 = 0;

            ConnectionControl.SendCommand[0] = 0xA5;
            ConnectionControl.SendCommand[1] = 0x8B;
            ConnectionControl.SendCommand[2] = 0x63;
            ConnectionControl.SendCommand[3] = 0x2E;
            ConnectionControl.SendCommand[4] = (byte)(AAddress >> 24);
            ConnectionControl.SendCommand[5] = (byte)(AAddress >> 16);
            ConnectionControl.SendCommand[6] = (byte)(AAddress >> 8);
            ConnectionControl.SendCommand[7] = (byte)AAddress;

            // The block is always a full 128 bytes, so S19.Data must reach AAddress + 127 even for
            // the last block.
            for (int i = 0; i < 128; i++)
            {
                byte ADataValue = S19.Data[AAddress + i];
                ConnectionControl.SendCommand[i + 8] = ADataValue;
            }

            // The CRC covers bytes 4 to 135, which are the address and data (132 bytes). The fixed
            // header is not included.
            for (int i = 4; i < 136; i++)
                Crc16 = tCRC16.CalcByte(Crc16, ConnectionControl.SendCommand[i]);

            // Offsets 0x88 to 0x8A are 136 to 138, so the frame is 139 bytes long, matching the
            // length passed to DataSendEvent.
            ConnectionControl.SendCommand[0x88] = (byte)(Crc16 >> 8);
            ConnectionControl.SendCommand[0x89] = (byte)Crc16;
            ConnectionControl.SendCommand[0x8A] = 0x0D;

            DataSendEvent?.Invoke(ConnectionControl.SendCommand, 139);

            // Clears these two flags after each block send. The programming loop only checks the
            // write acknowledgement.
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        /// <summary>
        /// Shows a modal wait form for up to ASeconds. A worker closes it on the UI thread once the
        /// time passes or Cancel is pressed. It is called from inside a UI-thread Invoke, and
        /// ShowDialog's message loop is what lets the worker's Invoke run.
        /// </summary>
        private void DoWaitForRestart(string AMessage, int ASeconds)
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            FProcess AWaitForm = new FProcess("Firmware Update")
            {
                Message = AMessage,
                OnCancel = () =>
                {
                    cts.Cancel();
                    // Cancel only signals the token. The form is closed by the worker, which
                    // checks the token every 100 ms.
                    return false;
                }
            };

            // Run Task on ThreadPool
            Task.Factory.StartNew(() =>
            {
                DateTime ATime = DateTime.Now.AddSeconds(ASeconds);
                while ((cts.IsCancellationRequested == false) && (DateTime.Now.CompareTo(ATime) < 0))
                    Thread.Sleep(100);
                _mainForm.Invoke((MethodInvoker)(() =>
                {
                    AWaitForm?.Close();
                }));
            });

            AWaitForm.ShowDialog();
        }
    }
}
