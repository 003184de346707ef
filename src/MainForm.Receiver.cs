/*
 * Polls whichever link is open on a background worker and passes each chunk of received bytes on.
 * The serial port is checked first, and the BT client only when the serial port is not open. Each
 * read goes to ApplicationProgrammingDataReceivedEvent if F_CommToAppProg is set and a handler is
 * attached, and otherwise to DoRecBytes.
 */
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using Microsoft.Win32;


namespace CylaVan
{
    partial class MainForm
    {
        private void backgroundWorkerReceiver_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // One buffer is reused for every read, so only the first NumBytesRead bytes are
            // current.
            byte[] ReadBuffer = new byte[100000];
            int NumBytesRead;
            while (!backgroundWorkerReceiver.CancellationPending)
            {
                // The 1 ms pause keeps the idle loop from spinning a core.
                Thread.Sleep(1);
                // Any exception from a read or handler is dropped, and polling continues until
                // cancellation is requested.
                try
                {
                    if (F_SerialOpened)
                    {

                        if (ASerialPort.BytesToRead > 0)
                        {
                            NumBytesRead = ASerialPort.Read(ReadBuffer, 0, ReadBuffer.Length);

                            if (NumBytesRead > 0)
                            {
                                if (F_CommToAppProg && ApplicationProgrammingDataReceivedEvent != null)
                                {
                                    ApplicationProgrammingDataReceivedEvent(ReadBuffer, NumBytesRead);
                                }
                                else
                                {
                                    DoRecBytes(ReadBuffer, NumBytesRead);
                                }
                            }
                        }
                    }
                    else if (F_BT_Opened && BT_Client != null && BT_Client.Connected && BT_Client.Available > 0)
                    {


                        // Available > 0 was checked first, so this Read has data waiting and
                        // returns promptly instead of blocking.
                        NumBytesRead = BT_Stream.Read(ReadBuffer, 0, ReadBuffer.Length);

                        if (NumBytesRead > 0)
                        {
                            if (F_CommToAppProg && ApplicationProgrammingDataReceivedEvent != null)
                            {
                                ApplicationProgrammingDataReceivedEvent(ReadBuffer, NumBytesRead);
                            }
                            else
                            {
                                DoRecBytes(ReadBuffer, NumBytesRead);
                            }
                        }
                    }

                }
                catch
                {
                }
            }
        }

        private void backgroundWorkerReceiver_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {

        }

        private void backgroundWorkerReceiver_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



    }
}
