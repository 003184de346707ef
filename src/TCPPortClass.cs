/*
 * Runs a TCP client connection on a background worker and exchanges data with the rest of the
 * program through two byte queues: callers enqueue outgoing bytes with the Send methods and drain
 * incoming bytes with Read or GetReceived. DoStart stores the connection parameters, makes a fresh
 * cancellation source and starts the worker, which resolves the host, connects, then either wraps
 * the socket in AES CFB crypto streams or uses it raw. Asynchronous read callbacks fill the
 * receive queue while a send task drains the transmit queue. A zero-byte or failed read, or
 * DoStop, cancels the shared token, which ends the send task and lets the worker close everything
 * in its finally block. Status fields are written by the worker thread, and StatusDelegate is
 * invoked from that thread when connecting starts, when the link is ready and after cleanup.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;

namespace CylaVan
{
    public class TCPPortClass
    {
        /// <summary>
        /// Runs the whole connection lifetime; the worker itself has no cancellation, so stopping
        /// goes through _cts instead.
        /// </summary>
        protected BackgroundWorker TCPPortWorker;
        /// <summary>
        /// Plain reads fill this buffer and ReadCallback copies only the first EndRead count bytes
        /// into the receive queue.
        /// </summary>
        readonly byte[] _rec_buffer = new byte[1024];
        /// <summary>
        /// Encrypted reads ask for 16 bytes at a time, one AES block.
        /// </summary>
        readonly byte[] _cryptorec_buffer = new byte[16];
        /// <summary>
        /// Shared by whichever send task runs: the encrypted one fills 16 bytes per block, the
        /// plain one up to 1024.
        /// </summary>
        readonly byte[] _send_buffer = new byte[1024];
        /// <summary>
        /// Used only to show error message boxes on the UI thread through BeginInvoke, so it needs
        /// a created window handle.
        /// </summary>
        readonly Control _mainForm;

        /// <summary>
        /// Set for the whole run of DoWork, including cleanup; IsBusy reports it.
        /// </summary>
        bool _f_Busy;
        /// <summary>
        /// Becomes true only after the send task has started and the optional password step is
        /// over; IsConnected and GetReceived both depend on it.
        /// </summary>
        bool _f_Ready;
        string _astatus;
        bool _f_Connected;

        /// <summary>
        /// Only one pair of streams is set per connection, depending on F_Encrypted; the finally
        /// block closes whichever pair is non-null.
        /// </summary>
        NetworkStream _readStream;
        NetworkStream _writeStream;
        CryptoStream _readCryptoStream;
        CryptoStream _writeCryptoStream;

        /// <summary>
        /// Replaced in DoStart for each new connection because a cancelled source cannot be reset;
        /// DoStop and both read callbacks cancel it.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Byte-by-byte receive and transmit queues; each new connection empties both before
        /// connecting.
        /// </summary>
        private ConcurrentQueue<byte> _TCPPortRec;
        private ConcurrentQueue<byte> _TCPPortTrmt;

        tTCPPortParameters _TCPPortParameters;
        /// <summary>
        /// Invoked on the worker thread, so a handler that touches controls has to marshal to the
        /// UI thread itself.
        /// </summary>
        public tStatusDelegate StatusDelegate;

        public delegate void tStatusDelegate();
        /// <summary>
        /// The worker is created and wired once here; every connection reuses it through DoStart.
        /// </summary>
        public TCPPortClass(Control ParentControl)
        {
            _mainForm = ParentControl;

            _f_Busy = false;
            _astatus = "Closed";
            _f_Connected = false;

            _cts = new CancellationTokenSource();

            _TCPPortRec = new ConcurrentQueue<byte>();
            _TCPPortTrmt = new ConcurrentQueue<byte>();

            _TCPPortParameters = new tTCPPortParameters();

            this.TCPPortWorker = new BackgroundWorker();
            this.TCPPortWorker.WorkerReportsProgress = false;
            this.TCPPortWorker.WorkerSupportsCancellation = false;
            this.TCPPortWorker.DoWork += new DoWorkEventHandler(this.TCPPortWorker_DoWork);
        }

        private void TCPPortWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            _f_Busy = true;
            _f_Ready = false;

            _readStream = null;
            _writeStream = null;

            _readCryptoStream = null;
            _writeCryptoStream = null;

            byte readbyte;
            TcpClient Client = null;
            RijndaelManaged AESAlgorithm = null;

            try
            {
                // Drop bytes left over from a previous connection so they are neither read nor
                // sent on this one.
                while (_TCPPortRec.TryDequeue(out readbyte)) { }
                while (_TCPPortTrmt.TryDequeue(out readbyte)) { }

                // The address may be an IP literal or a host name; for a name the first IPv4 entry
                // is taken, else the first address of any family, and an empty address list throws
                // into the catch below.
                if (!IPAddress.TryParse(_TCPPortParameters.AAddress, out IPAddress ip))
                {
                    var addresses = Dns.GetHostEntry(_TCPPortParameters.AAddress).AddressList;
                    ip = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
                }

                int port = _TCPPortParameters.APort;
                IPEndPoint remoteEP = new IPEndPoint(ip, port);

                _astatus = "Connecting " + _TCPPortParameters.AAddress + ":" + _TCPPortParameters.APort.ToString();
                StatusDelegate?.Invoke();

                // The socket family follows the resolved address, so an IPv6 address gets an IPv6
                // socket.
                Client = new TcpClient(ip.AddressFamily);
                Client.Connect(remoteEP);

                // Returning here still runs the finally block, which resets status and closes the
                // client.
                if (!Client.Connected)
                    return;

                // A DoStop issued while the blocking Connect was running takes effect here.
                if (_cts.IsCancellationRequested)
                    return;

                // Linger enabled with a zero timeout makes Close drop the connection at once
                // instead of waiting to flush unsent data.
                Client.LingerState = new LingerOption(true, 0);

                // Encrypted mode: AES in CFB mode without padding, keyed from the parameters; the
                // IV is sent in clear before any encrypted byte.
                if (_TCPPortParameters.F_Encrypted)
                {
                    AESAlgorithm = new RijndaelManaged
                    {
                        KeySize = 256,
                        Key = _TCPPortParameters.AES_Key
                    };

                    // A random IV is generated for each connection; otherwise the fixed IV from
                    // the parameters is used.
                    if (_TCPPortParameters.F_RandomIV)
                        AESAlgorithm.GenerateIV();
                    else
                        AESAlgorithm.IV = _TCPPortParameters.AES_IV;

                    AESAlgorithm.Mode = CipherMode.CFB;
                    // With no padding, every write to the encrypting stream has to be whole
                    // blocks, which is why the send task below always hands it exactly 16 bytes.
                    AESAlgorithm.Padding = PaddingMode.None;

                    byte[] iv = AESAlgorithm.IV;
                    // The IV goes out on the raw network stream, ahead of anything written through
                    // the crypto stream.
                    Client.GetStream().Write(iv, 0, iv.Length);

                    try
                    {
                        // Decrypted reads start here and keep going in ReadCryptoCallback; if
                        // setting them up throws, the error is swallowed and the connection
                        // continues with sending only.
                        ICryptoTransform decrypto = AESAlgorithm.CreateDecryptor();
                        _readCryptoStream = new CryptoStream(Client.GetStream(), decrypto, CryptoStreamMode.Read);
                        _readCryptoStream.BeginRead(_cryptorec_buffer, 0, _cryptorec_buffer.Length, new AsyncCallback(ReadCryptoCallback), _readCryptoStream);
                    }
                    catch
                    {
                    }

                    ICryptoTransform encrypto = AESAlgorithm.CreateEncryptor();
                    _writeCryptoStream = new CryptoStream(Client.GetStream(), encrypto, CryptoStreamMode.Write);

                    // Builds 16-byte blocks from the transmit queue; when the queue runs dry it
                    // waits 50 ms, tries one more byte, and if none came pads the block with zeros
                    // and sends it. Example: 5 queued bytes then silence go out as those 5 bytes
                    // plus 11 zeros; with nothing queued at all, a block of 16 zeros is written
                    // about every 50 ms.
                    var TaskSend = new Task(delegate
                     {
                         try
                         {
                             while (!_cts.IsCancellationRequested)
                             {
                                 int readcnt = 0;

                                 while (readcnt < 16)
                                 {
                                     if (_TCPPortTrmt.TryDequeue(out _send_buffer[readcnt]))
                                         readcnt++;
                                     else
                                     {
                                         Thread.Sleep(50);

                                         if (_cts.IsCancellationRequested)
                                             break;

                                         if (!_TCPPortTrmt.TryDequeue(out _send_buffer[readcnt]))
                                         {
                                             while (readcnt < 16)
                                             {
                                                 _send_buffer[readcnt] = 0;
                                                 readcnt++;
                                             }
                                             break;
                                         }

                                         readcnt++;
                                     }
                                 }

                                 // A block cut short by cancellation is not written; a write
                                 // exception ends the task silently, which releases TaskSend.Wait
                                 // below.
                                 if (readcnt == 16)
                                     _writeCryptoStream.Write(_send_buffer, 0, readcnt);
                             }
                         }
                         catch
                         {
                         }

                         return;
                     }, tAssemblyAttributes.AssemblyProduct + ".TCPCryptoSendThread", _cts.Token);

                    TaskSend.Start();

                    Thread.Sleep(100);
                    // Ready and Connected are set only after the sender is running.
                    _f_Ready = true;

                    _astatus = "Connected " + _TCPPortParameters.AAddress + ":" + _TCPPortParameters.APort.ToString();
                    _f_Connected = Client.Connected;
                    StatusDelegate?.Invoke();

                    // The worker blocks here for the connection's life; the send task ends only on
                    // cancellation or a send exception, and then cleanup follows.
                    TaskSend.Wait();
                }
                else
                {
                    try
                    {
                        // The same network stream object serves for reading and writing in plain
                        // mode.
                        _readStream = Client.GetStream();
                        _readStream.BeginRead(_rec_buffer, 0, _rec_buffer.Length, new AsyncCallback(ReadCallback), _readStream);
                    }
                    catch
                    {
                    }

                    _writeStream = Client.GetStream();

                    // Takes up to 1024 queued bytes and writes them in one call, writing as soon
                    // as the queue empties after at least one byte and sleeping 50 ms only while
                    // nothing is pending. Example: 3000 queued bytes go out as 1024, 1024 and 952.
                    var TaskSend = new Task(delegate
                     {
                         try
                         {
                             while (!_cts.IsCancellationRequested)
                             {
                                 int readcnt = 0;

                                 while (readcnt < 1024)
                                 {
                                     if (_TCPPortTrmt.TryDequeue(out _send_buffer[readcnt]))
                                             readcnt++;
                                     else
                                     {
                                         if (readcnt > 0)
                                             break;

                                         Thread.Sleep(50);

                                         // On cancellation with nothing gathered, readcnt stays 0,
                                         // no write happens and the outer loop ends.
                                         if (_cts.IsCancellationRequested)
                                             break;
                                     }
                                 }

                                 if (readcnt > 0)
                                     _writeStream.Write(_send_buffer, 0, readcnt);
                             }
                         }
                         catch
                         {
                         }

                         return;
                     }, tAssemblyAttributes.AssemblyProduct + ".TCPSendThread", _cts.Token);

                    TaskSend.Start();

                    // Password login polls the receive queue every 100 ms for up to 100 rounds
                    // (about 10 s) until one of two prompts appears, then writes the password and
                    // a carriage return straight to the stream, bypassing the transmit queue.
                    // Bytes read here are taken off the receive queue, so callers never see the
                    // prompt.
                    if (_TCPPortParameters.F_Password)
                    {
                        int readcnt = 100;

                        StringBuilder sb = new StringBuilder();
                        while (readcnt > 0 && !TaskSend.IsCompleted)
                        {
                            Thread.Sleep(100);

                            while (_TCPPortRec.TryDequeue(out readbyte))
                                sb.Append((char)readbyte);

                            var recvstr = sb.ToString();

                            if (recvstr.Contains("Password ? ") || recvstr.Contains("Password  :"))
                            {
                                var crlf = new byte[] { 13 };
                                Client.GetStream().Write(_TCPPortParameters.Password, 0, _TCPPortParameters.Password.Length);
                                Client.GetStream().Write(crlf, 0, crlf.Length);
                                Thread.Sleep(500);
                                break;
                            }
                            readcnt--;
                        }

                        // readcnt reaches 0 only when every round passed without a prompt; if the
                        // send task already ended, the link is gone and no message is shown.
                        if (readcnt == 0 && !TaskSend.IsCompleted)
                            _mainForm.BeginInvoke(new MethodInvoker(() => MessageBox.Show("Authorization with password has failed", "TCP Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    }

                    Thread.Sleep(100);
                    _f_Ready = true;

                    _astatus = "Connected " + _TCPPortParameters.AAddress + ":" + _TCPPortParameters.APort.ToString();
                    _f_Connected = Client.Connected;
                    StatusDelegate?.Invoke();

                    TaskSend.Wait();
                }

                return;
            }
            catch (Exception ex)
            {
                // Any exception from resolving, connecting or setup is shown on the UI thread;
                // only its message text is kept.
                _mainForm.BeginInvoke(new MethodInvoker(() => MessageBox.Show(ex.Message, "TCP Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                return;
            }
            finally
            {
                // Runs on every exit path; each close is wrapped on its own so one failure does
                // not skip the rest.
                _f_Ready = false;
                _f_Connected = false;
                _astatus = "Closed";

                try
                {
                    if (_writeCryptoStream != null) _writeCryptoStream.Close();
                }
                catch { }
                try
                {
                    if (_readCryptoStream != null) _readCryptoStream.Close();
                }
                catch { }
                try
                {
                    if (_writeStream != null) _writeStream.Close();
                }
                catch { }
                try
                {
                    if (_readStream != null) _readStream.Close();
                }
                catch { }
                try
                {
                    if (AESAlgorithm != null) AESAlgorithm.Clear();
                }
                catch { }
                try
                {
                    if (Client != null) Client.Close();
                }
                catch { }

                // Cleared only after every close, so IsBusy stays true through cleanup and DoStart
                // cannot start a new run too early.
                _f_Busy = false;

                StatusDelegate?.Invoke();
            }
        }

        public bool IsBusy
        {
            get => _f_Busy;
        }

        public bool IsConnected
        {
            // True only between the "Connected" status and the start of cleanup.
            get => _f_Connected && _f_Ready;
        }

        public string Status
        {
            get => _astatus;
        }

        /// <summary>
        /// Completes one asynchronous read, queues the bytes and starts the next read, so reads
        /// chain until cancelled. A zero count (peer closed) or an EndRead exception cancels the
        /// token, which stops the send task and so the worker.
        /// </summary>
        private void ReadCallback(IAsyncResult ar)
        {
            if (ar != null)
            {
                if (_readStream != null)
                {
                    if (_readStream.CanRead)
                    {
                        int recvcnt = 0;

                        try
                        {
                            recvcnt = _readStream.EndRead(ar);
                        }
                        catch
                        {
                            recvcnt = 0;
                        }

                        if (recvcnt > 0)
                        {
                            for (int i = 0; i < recvcnt; i++)
                                _TCPPortRec.Enqueue(_rec_buffer[i]);
                        }
                        else
                            _cts.Cancel();

                        if (!_cts.IsCancellationRequested)
                        {
                            try 
                            {
                                _readStream.BeginRead(_rec_buffer, 0, _rec_buffer.Length, new AsyncCallback(ReadCallback), _readStream);
                            }
                            catch
                            {

                            }
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Same chain as ReadCallback for the encrypted stream, with at most 16 decrypted bytes per
        /// read.
        /// </summary>
        private void ReadCryptoCallback(IAsyncResult ar)
        {
            if (ar != null)
            {
                if (_readCryptoStream != null)
                {
                    if (_readCryptoStream.CanRead)
                    {
                        int recvcnt = 0;

                        try
                        {
                            recvcnt = _readCryptoStream.EndRead(ar);
                        }
                        catch
                        {
                            recvcnt = 0;
                        }

                        if (recvcnt > 0)
                        {
                            for (int i = 0; i < recvcnt; i++)
                                _TCPPortRec.Enqueue(_cryptorec_buffer[i]);
                        }
                        else
                            _cts.Cancel();

                        if (!_cts.IsCancellationRequested)
                        {
                            try
                            {
                                _readCryptoStream.BeginRead(_cryptorec_buffer, 0, _cryptorec_buffer.Length, new AsyncCallback(ReadCryptoCallback), _readCryptoStream);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies up to count queued bytes into buffer from offset, stopping early at the buffer's
        /// end or when the queue is empty, and returns how many were copied. Example: buffer length
        /// 10, offset 8, count 5 copies at most 2. Unlike GetReceived it does not check readiness.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            byte readbyte;

            var index = offset;
            var cnt = 0;

            while (cnt < count && index < buffer.Length)
            {
                if (!_TCPPortRec.TryDequeue(out readbyte))
                    break;
                buffer[index++] = readbyte;
                cnt++;
            }

            return cnt;
        }

        public byte[] GetReceived()
        {
            byte readbyte;
            List<byte> bytes = new List<byte>();

            // While not ready (connecting, password step, or after close) it returns an empty
            // array and leaves queued bytes in place.
            if (!_f_Ready)
                return bytes.ToArray();

            while (_TCPPortRec.TryDequeue(out readbyte))
                bytes.Add(readbyte);

            return bytes.ToArray();
        }

        /// <summary>
        /// Keeps printable ASCII 32 to 126, turns each carriage return into CRLF and drops every
        /// other byte, line feeds included. Example: 'O','K',13,10 gives "OK\r\n".
        /// </summary>
        public string GetReceivedASCIIString()
        {
            StringBuilder sb = new StringBuilder();
            var rxd = GetReceived();
            if (rxd.Length > 0)
            {
                for(int i = 0; i < rxd.Length; i++)
                {
                    var rx = rxd[i];
                    if(rx == 13)
                        sb.Append("\r\n");
                    else if(rx >= 32 && rx < 127)
                        sb.Append((char)rx);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Ignored while the worker still runs; the new token source is made before starting, so an
        /// earlier DoStop cannot cancel the new connection.
        /// </summary>
        public void DoStart(tTCPPortParameters AParams)
        {
            if (TCPPortWorker.IsBusy)
                return;

            _TCPPortParameters = AParams;

            _cts = new CancellationTokenSource();

            TCPPortWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Only signals; the worker notices it in the send loop, within about 50 ms when idle, and
        /// IsBusy stays true until cleanup ends.
        /// </summary>
        public void DoStop()
        {
            _cts.Cancel();
        }

        /// <summary>
        /// Queued bytes are sent only while a send task runs, and each new connection empties the
        /// queue first.
        /// </summary>
        public void SendByte(byte AByte)
        {
            _TCPPortTrmt.Enqueue(AByte);
        }

        /// <summary>
        /// Positions past the buffer's end are skipped. Example: buffer of length 4, AIndex 2,
        /// ALength 5 queues only bytes 2 and 3.
        /// </summary>
        public void Send(byte[] ABuffer, int AIndex, int ALength)
        {
            if (ALength > 0)
            {
                for (int i = 0; i < ALength; i++)
                {
                    if (AIndex + i < ABuffer.Length)
                        _TCPPortTrmt.Enqueue(ABuffer[AIndex + i]);
                }
            }
        }

        public void SendBuffer(byte[] ABuffer)
        {
            if (ABuffer.Length > 0)
            {
                for (int i = 0; i < ABuffer.Length; i++)
                {
                    _TCPPortTrmt.Enqueue(ABuffer[i]);
                }
            }
        }

        public void SendString(string AString)
        {
            // UTF-8 encoding, so a non-ASCII character becomes several queued bytes.
            var stringbytes = Encoding.UTF8.GetBytes(AString);
            if (stringbytes.Length > 0)
            {
                for (int i = 0; i < stringbytes.Length; i++)
                {
                    _TCPPortTrmt.Enqueue(stringbytes[i]);
                }
            }
        }
    }
}
