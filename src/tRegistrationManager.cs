/*
 * Runs one blocking registration exchange with a fixed server over TCP. It reports progress
 * through StatusQueue and leaves the outcome in F_Success, ResultMessage and UserResponseData.
 * DoUsersRequest connects, then drives three request-reply steps before a closing packet; each
 * request goes out through DoSendSerializedData and each reply comes back through DoWaitForPacket.
 * Each packet is a compressed tGeneralRegistrationsPacket behind a two-byte header, with a CRC-16
 * appended; that whole block is AES-encrypted and wrapped in an outer frame with its own header,
 * length and CRC-16. Callers must set UserRequestData to a non-zero Type before calling
 * DoUsersRequest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using HIDCommandsTest;



namespace CylaVan
{
    public class tRegistrationManager
    {
        private static string ServerAddress = "203.0.113.10";
        private static int ServerPort = 48746;

        /// <summary>
        /// Two bytes placed before each serialized packet inside the encrypted payload; received
        /// payloads that do not start with them are ignored.
        /// </summary>
        private static byte[] GeneralRegistrationHeader = new byte[2] { 0xE4, 0x1B };

        /// <summary>
        /// Outer frame markers: outgoing frames begin with ToServerPacketHeader, and incoming data
        /// is searched for ToClientPacketHeader.
        /// </summary>
        private static byte[] ToServerPacketHeader = new byte[4] { 0x7F, 0xF2, 0xA4, 0xE1 };
        private static byte[] ToClientPacketHeader = new byte[4] { 0x7F, 0xE6, 0xBC, 0xA5 };

        /// <summary>
        /// Key and IV for AES in both directions.
        /// </summary>
        private static byte[] DataKey = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static byte[] DataIV = new byte[16] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };


        /// <summary>
        /// COUNT follows the last product, so its value, 5, equals the number of products.
        /// </summary>
        public enum tSoftwareProducts
        {
            BioLogger = 0,
            CylaVan,
            BioMon,
            TagTracker,
            BioLogicTM,

            COUNT
        }


        /// <summary>
        /// Guards the writes to F_Success and ResultMessage, and serializes log file writes.
        /// </summary>
        private object LockingObject = new object();
        /// <summary>
        /// Log output is written only while this is true.
        /// </summary>
        private bool F_LogFileEnabled = false;


        public bool F_Success = false;
        public string ResultMessage = string.Empty;


        public tGeneralRegistrationsPacket UserResponseData;
        public tGeneralRegistrationsPacket UserRequestData;


        /// <summary>
        /// Progress records pushed in order as the request advances; the concurrent queue lets
        /// another thread drain them while the request blocks.
        /// </summary>
        public ConcurrentQueue<tRegistrationStatus> StatusQueue = new ConcurrentQueue<tRegistrationStatus>();

        /// <summary>
        /// Both packets start with Type 0, which DoUsersRequest rejects until the caller fills in
        /// UserRequestData.
        /// </summary>
        public tRegistrationManager()
        {
            UserRequestData = new tGeneralRegistrationsPacket(0);
            UserResponseData = new tGeneralRegistrationsPacket(0);
            StatusQueue = new ConcurrentQueue<tRegistrationStatus>();
        }

        /// <summary>
        /// Builds a fixed chain of subfolders under the current user's local application data
        /// folder, joined with the platform separator.
        /// </summary>
        private static string GetLogPath()
        {
            return @Environment.GetFolderPath
                (System.Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + @"Velnoria" + Path.DirectorySeparatorChar + @"CylaVan" + Path.DirectorySeparatorChar + @"Logs" + Path.DirectorySeparatorChar + @"RegManagerLogs";
        }


        /// <summary>
        /// Blocks for the whole exchange and sleeps between polls; ParentControl is only handed to
        /// the TCP port. Each step is tried up to three times, and each try listens for 10 seconds.
        /// Every return path, including cancellation and exceptions, passes through the finally
        /// block, which stops the port and publishes Result.
        /// </summary>
        public void DoUsersRequest(Control ParentControl, CancellationToken ct)
        {
            string	Result = String.Empty;

            HIDCommandsTest.tSpinner		Spinner = new HIDCommandsTest.tSpinner();
            TCPPortClass	ATCPPort = new TCPPortClass(ParentControl);

            try
            {
                StatusQueue.Enqueue(new tRegistrationStatus(0, "Initializing..."));
                Thread.Sleep(100);

                // Type 0 means the request was never filled in, so nothing is sent.
                if (UserRequestData.Type == 0)
                {
                    Result = "Session Code Not Set";
                    return;
                }

                ATCPPort.DoStart(new tTCPPortParameters() { AAddress = ServerAddress, APort = ServerPort });

                StatusQueue.Enqueue(new tRegistrationStatus(20, "Connecting To Server..."));


                // Waits up to 15 seconds for the connection, polling every 100 ms; the spinner
                // status starts only after 2 seconds, so a quick connect shows no animation.
                DateTime T1 = DateTime.Now;
                while (!ATCPPort.IsConnected && T1.AddSeconds(15).CompareTo(DateTime.Now) > 0)
                {
                    if (Spinner.DoGetSpinnerChar(out string SpinnerChar))
                    {
                        if (T1.AddSeconds(2).CompareTo(DateTime.Now) < 0)
                            StatusQueue.Enqueue(new tRegistrationStatus(20, "Connecting to server... " + SpinnerChar));
                    }

                    if (ct.IsCancellationRequested)
                    {
                        Result = "Request Canceled";
                        return;
                    }

                    Thread.Sleep(100);
                }
                // Still disconnected here means the 15 seconds ran out.
                if (!ATCPPort.IsConnected)
                {
                    Result = "Unable to connect to server: Time out";
                    return;
                }


                StatusQueue.Enqueue(new tRegistrationStatus(40, "Connecting To Server..."));
                bool F_Response = false;
                string Registration = string.Empty;
                // First step: send a Type 1 packet and wait for a Type 1 reply, whose
                // RegistrationID is kept for the second step.
                for (int i = 0; i < 3 && !F_Response; i++)
                {
                    if (!DoSendSerializedData(ATCPPort, GeneralRegistrationHeader, new tGeneralRegistrationsPacket(1)))
                    {
                        Result = "Error sending data";
                        return;
                    }
                    T1 = DateTime.Now;
                    do 
                    {
                        // DoWaitForPacket returns the decrypted payload without its CRC; the two
                        // header bytes are checked and stripped before deserializing.
                        if (DoWaitForPacket(ATCPPort, 10, out byte[] RecData, 40, "Connecting To Server..."))
                        {
                            if (RecData.Length > 2 && RecData[0] == GeneralRegistrationHeader[0] && RecData[1] == GeneralRegistrationHeader[1])
                            {
                                tGeneralRegistrationsPacket ReceivedPacket = tLicenseSerializationClass.Deserialize<tGeneralRegistrationsPacket>(RecData.Skip(2).ToArray());
                                LogEvent(ReceivedPacket, "Received");
                                // Packets of any other Type are logged and skipped while this
                                // try's 10 seconds last.
                                if (ReceivedPacket.Type == 1)
                                {
                                    Registration = ReceivedPacket.RegistrationID;
                                    F_Response = true;
                                    break;
                                }
                            }
                        }
                        if (ct.IsCancellationRequested)
                        {
                            Result = "Request Canceled";
                            return;
                        }

                    } while (T1.AddSeconds(10).CompareTo(DateTime.Now) > 0);
                }
                if (!F_Response)
                {
                    Result = "Server not responding: Time out";
                    return;
                }


                Thread.Sleep(100);
                StatusQueue.Enqueue(new tRegistrationStatus(60, "Connecting To Server..."));
                bool F_Challenge = false;
                for (int i = 0; i < 3 && !F_Challenge; i++)
                {
                    // Second step: the RegistrationID from the first reply is encrypted with a
                    // fixed string and sent back inside a Type 2 packet; a Type 2 reply completes
                    // the step.
                    string Response = tEncryptionServices.DoEncryptString(Registration, "REGISTRATION_SECRET_PLACEHOLDER");
                    if (!DoSendSerializedData(ATCPPort, GeneralRegistrationHeader, new tGeneralRegistrationsPacket(2, Response)))
                    {
                        Result = "Error sending data.";
                        return;
                    }

                    T1 = DateTime.Now;
                    do
                    {
                        if (DoWaitForPacket(ATCPPort, 10, out byte[] RecData, 60, "Connecting To Server..."))
                        {
                            if (RecData.Length > 2 && RecData[0] == GeneralRegistrationHeader[0] && RecData[1] == GeneralRegistrationHeader[1])
                            {
                                tGeneralRegistrationsPacket ReceivedPacket = tLicenseSerializationClass.Deserialize<tGeneralRegistrationsPacket>(RecData.Skip(2).ToArray());
                                LogEvent(ReceivedPacket, "Received");
                                if (ReceivedPacket.Type == 2)
                                {
                                    F_Challenge = true;
                                    break;
                                }
                            }
                        }
                        if (ct.IsCancellationRequested)
                        {
                            Result = "Request Canceled";
                            return;
                        }
                    } while (T1.AddSeconds(10).CompareTo(DateTime.Now) > 0);
                }
                if (!F_Challenge)
                {
                    Result = "Server not responding: Time out";
                    return;
                }

                Thread.Sleep(100);

                StatusQueue.Enqueue(new tRegistrationStatus(80, "Processing Request... "));
                bool F_UsersResponse = false;
                // Third step: send the caller's packet; any reply carrying the header counts as
                // the answer, whatever its Type, and is stored in UserResponseData.
                for (int i = 0; i < 3 && !F_UsersResponse; i++)
                {
                    if (!DoSendSerializedData(ATCPPort, GeneralRegistrationHeader, UserRequestData))
                    {
                        Result = "Error sending data";
                        return;
                    }
                    T1 = DateTime.Now;
                    do
                    {
                        if (DoWaitForPacket(ATCPPort, 10, out byte[] RecData, 80, "Processing Request... "))
                        {
                            if (RecData.Length > 2 && RecData[0] == GeneralRegistrationHeader[0] && RecData[1] == GeneralRegistrationHeader[1])
                            {
                                UserResponseData = tLicenseSerializationClass.Deserialize<tGeneralRegistrationsPacket>(RecData.Skip(2).ToArray());
                                LogEvent(UserResponseData, "Received");
                                F_UsersResponse = true;
                                break;
                            }
                        }
                        if (ct.IsCancellationRequested)
                        {
                            Result = "Request Canceled";
                            return;
                        }
                    } while (T1.AddSeconds(10).CompareTo(DateTime.Now) > 0);
                }
                if (!F_UsersResponse)
                {
                    Result = "Server not responding: Time out";
                    return;
                }

                Thread.Sleep(100);

                // Type 255 closes the session; the result of this send is not checked.
                StatusQueue.Enqueue(new tRegistrationStatus(90, "Log Out..."));
                DoSendSerializedData(ATCPPort, GeneralRegistrationHeader, new tGeneralRegistrationsPacket(255));

                Thread.Sleep(200);

                Result = "Request completed successfully";
                // F_Success is set only on this path; other outcomes leave it unchanged.
                lock (LockingObject)
                {
                    F_Success = true;
                };
            }
            catch (Exception exc)
            {
                // Any exception inside the steps becomes the result text instead of propagating.
                Result = "General exception while processing request: " + exc.Message;
            }
            finally
            {
                // Runs on every exit: reports 100 percent, stops the port with short pauses,
                // stores Result under the lock and queues it as the final status, so the last
                // queued record holds the outcome.
                StatusQueue.Enqueue(new tRegistrationStatus(100, "Log Out..."));
                Thread.Sleep(100);
                ATCPPort.DoStop();
                Thread.Sleep(200);
                lock (LockingObject)
                {
                    ResultMessage = Result;
                };
                StatusQueue.Enqueue(new tRegistrationStatus(100, Result));
                Thread.Sleep(100);
            }
        }


        private bool DoFlushReceiver(TCPPortClass TCPPort, int ATimeOutMilliseconds)
        {
            int Counter = 0;
            byte[] RecBuffer = new byte[1024];
            DateTime TimeToExit = DateTime.Now;
            while (Counter++ < 10)
            {
                Thread.Sleep(10);
                while (TCPPort.Read(RecBuffer, 0, RecBuffer.Length) > 0)
                {
                    if (TimeToExit.AddMilliseconds(ATimeOutMilliseconds).CompareTo(DateTime.Now) > 0)
                        Counter = 0;
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads until one incoming frame passes both checks, ATimeOutSeconds pass or the port
        /// drops. The frame is header, 2-byte big-endian length L, L bytes of ciphertext and a
        /// CRC-16 over all of those; the plaintext must end in a CRC-16 of the bytes before it.
        /// Bytes read past the returned frame are not kept, because the buffer is local to each
        /// call.
        /// </summary>
        private bool DoWaitForPacket(TCPPortClass TCPPort, int ATimeOutSeconds, out byte[] ARecPacket, int AProgress, string AStatus)
        {
            ARecPacket = new byte[0];

            if (ToClientPacketHeader.Length == 0)
                return false;

            try
            {
                int PortRead;
                byte[] RecBuffer = new byte[16384];
                tSpinner Spinner = new tSpinner();
                DateTime TimeToExit = DateTime.Now;
                List<byte> RecDataBuffer = new List<byte>();
                while (TCPPort.IsConnected && TimeToExit.AddSeconds(ATimeOutSeconds).CompareTo(DateTime.Now) > 0)
                {
                    PortRead = TCPPort.Read(RecBuffer, 0, RecBuffer.Length);
                    if (PortRead > 0)
                        RecDataBuffer.AddRange(RecBuffer.Take(PortRead));

                    // Nothing is buffered yet, so it pauses 50 ms before reading again.
                    if (RecDataBuffer.Count <= 0)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    int StartPacketIndex = tUtils.FindArrayInByteArray(RecDataBuffer, ToClientPacketHeader);
                    if (StartPacketIndex < 0)
                    {
                        // No header yet: only the last three bytes are kept, because a header may
                        // be split across reads. For a 10-byte buffer without a match, bytes 7 to
                        // 9 remain.
                        int NewDataIndex = ToClientPacketHeader.Length - 1;
                        if (RecDataBuffer.Count > NewDataIndex)
                        {
                            RecDataBuffer = RecDataBuffer.Skip(RecDataBuffer.Count - NewDataIndex).ToList();
                        }
                        else
                        {
                            // While too little is buffered to hold a header, the status line
                            // animates.
                            if (Spinner.DoGetSpinnerChar(out string SpinnerChar))
                                StatusQueue.Enqueue(new tRegistrationStatus(AProgress, AStatus + SpinnerChar));
                            Thread.Sleep(50);
                        }
                        continue;
                    }
                    // Bytes before the header are dropped so the frame starts at index 0.
                    if (StartPacketIndex > 0)
                    {
                        RecDataBuffer = RecDataBuffer.Skip(StartPacketIndex).ToList();
                    }
                    // Eight bytes (header, length and CRC) are the smallest possible frame and are
                    // needed before the length can be read.
                    if (RecDataBuffer.Count < ToClientPacketHeader.Length + 2 + 2)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    // Length is big-endian: bytes 0x01 0x20 give 288, so the whole frame needs 4 +
                    // 2 + 288 + 2 = 296 bytes before going on.
                    ushort PacketDataLength = RecDataBuffer[ToClientPacketHeader.Length];
                    PacketDataLength <<= 8;
                    PacketDataLength += RecDataBuffer[ToClientPacketHeader.Length + 1];
                    if (RecDataBuffer.Count < ToClientPacketHeader.Length + 2 + PacketDataLength + 2)
                    {
                        Thread.Sleep(50);
                        continue;
                    }
                    ushort RecCRC = (ushort)(RecDataBuffer[ToClientPacketHeader.Length + 2 + PacketDataLength] << 8);
                    RecCRC += RecDataBuffer[ToClientPacketHeader.Length + 2 + PacketDataLength + 1];
                    // On a CRC mismatch only the first byte is dropped, so the next search can
                    // find a later header, including one inside the bad frame.
                    if (RecCRC != tCRC16.CalcArray(RecDataBuffer.ToArray(),0, ToClientPacketHeader.Length + 2 + PacketDataLength))
                    {
                        RecDataBuffer.RemoveAt(0);
                        continue;
                    }

                    // Example: a 32-byte ciphertext makes a 40-byte frame.
                    int PacketLength = ToClientPacketHeader.Length + 2 + PacketDataLength + 2;

                    if (PacketDataLength > 0)
                    {
                        byte[] RecEncryptedPacket = RecDataBuffer.Skip(ToClientPacketHeader.Length + 2).Take(PacketDataLength).ToArray();
                        // If decryption throws, the catch below reports the error and the wait
                        // ends with false.
                        ARecPacket = tEncryptionServices.DoAESDecryptArray(RecEncryptedPacket, DataKey, DataIV);

                        if (ARecPacket.Length >= 2)
                        {
                            // The last two plaintext bytes are a big-endian CRC-16 of the rest;
                            // the payload is returned only when it matches.
                            ushort DecryptedCRC = (ushort)((ARecPacket[ARecPacket.Length - 2] << 8) + ARecPacket[ARecPacket.Length - 1]);
                            ARecPacket = ARecPacket.Take(ARecPacket.Length - 2).ToArray();
                            if (DecryptedCRC == tCRC16.CalcArray(ARecPacket.ToArray(), 0, ARecPacket.Length))
                            {
                                LogEvent<object>(null, "Received Packet (Packet Length " + PacketLength.ToString() + " bytes)");
                                RecDataBuffer = RecDataBuffer.Skip(PacketLength).ToList();
                                return true;
                            }
                        }
                    }
                    // A frame that is empty, too short after decryption or fails the inner CRC is
                    // skipped, and reading goes on until time runs out.
                    LogEvent(string.Empty, "Received Packet With No Data (Packet Length " + PacketLength.ToString() + " bytes)");
                    RecDataBuffer = RecDataBuffer.Skip(PacketLength).ToList();
                }
            }
            catch (Exception exc)
            {
                StatusQueue.Enqueue(new tRegistrationStatus(AProgress, AStatus + "Error Receiving Data: " + exc.Message));
            }

            return false;
        }

        /// <summary>
        /// Builds the layout that DoWaitForPacket reads: DataHeader, the compressed packet and its
        /// CRC-16 are encrypted, then wrapped as ToServerPacketHeader, the big-endian ciphertext
        /// length, the ciphertext and a CRC-16 over those. Logs a failure and returns false when
        /// the ciphertext exceeds 65535 bytes, the port is not connected or any step throws.
        /// </summary>
        private bool DoSendSerializedData<T>(TCPPortClass TCPPort, byte[] DataHeader, T ARequest)
        {
            try
            {
                List<byte> Data = new List<byte>();
                Data.AddRange(DataHeader);
                Data.AddRange(tLicenseSerializationClass.Serialize(ARequest));

                // The inner CRC covers DataHeader and the payload and is appended high byte first.
                ushort RequestCRC = tCRC16.CalcArray(Data.ToArray(), 0, Data.Count);
                Data.Add((byte)(RequestCRC >> 8));
                Data.Add((byte)RequestCRC);

                byte[] EncryptedData = tEncryptionServices.DoAESEncryptArray(Data.ToArray(), DataKey, DataIV);

                // The length must fit the two-byte field; larger ciphertext falls through to the
                // failure path.
                if (EncryptedData.Length <= ushort.MaxValue)
                {
                    List<byte> NewData = new List<byte>();
                    NewData.AddRange(ToServerPacketHeader);
                    ushort EncryptedDataLength = (ushort)(EncryptedData.Length);
                    NewData.Add((byte)(EncryptedDataLength >> 8));
                    NewData.Add((byte)(EncryptedDataLength));
                    NewData.AddRange(EncryptedData);
                    // The outer CRC covers header, length and ciphertext, so the receiver can
                    // check the frame before decrypting.
                    RequestCRC = tCRC16.CalcArray(NewData.ToArray(), 0, NewData.Count);
                    NewData.Add((byte)(RequestCRC >> 8));
                    NewData.Add((byte)RequestCRC);
                    if (TCPPort.IsConnected)
                    {
                        TCPPort.SendBuffer(NewData.ToArray());
                        LogEvent(ARequest, "Successfully Sent (Packet Data Length " + NewData.Count.ToString() + " bytes)");
                        return true;
                    }
                }
            }
            catch
            {
            }

            LogEvent(ARequest, "Failed Sending");
            return false;
        }

        /// <summary>
        /// When logging is enabled, appends a timestamped entry under GetLogPath; a non-null
        /// EventData is serialized and its bytes decoded with the default encoding. Any failure is
        /// swallowed, so logging cannot throw to the caller.
        /// </summary>
        public void LogEvent<T>(T EventData, string EventHeader)
        {
            try
            {
                lock (LockingObject)
                {
                    if (F_LogFileEnabled)
                    {
                        List<string> Data = new List<string>();

                        Data.Add("\r\n" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ") + EventHeader);
                        if (EventData != null)
                        {
                            if (EventData != null)
                            {
                                byte[] Bytes = tObjectSerializer.SerializeToByteArray(EventData);
                                Data.Add(System.Text.Encoding.Default.GetString(Bytes, 0, Bytes.Length));
                            }
                        }
                        // Each day writes to its own file, named from the date as yyyy_MM_dd.txt.
                        tUtils.FileWriter(Data, GetLogPath(), DateTime.Now.ToString("yyyy_MM_dd") + ".txt", true);
                    }
                }
            }
            catch
            {

            }
        }

    }

    /// <summary>
    /// One progress record: Progress is the percentage that DoUsersRequest reports (0, 20, 40, 60,
    /// 80, 90 or 100) and Status is the accompanying text.
    /// </summary>
    public class tRegistrationStatus
    {
        public int Progress;
        public string Status;

        public tRegistrationStatus(int AProgress, string AStatus)
        {
            Progress = AProgress;
            Status = AStatus;
        }
    }
}
