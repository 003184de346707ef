/*
 * Programs devices with application codes 0x1840 and 0x1841 using a CRC-framed protocol. Requests
 * start with 0xAA and replies with 0xAB; each is followed by a payload length, the payload, and a
 * 16-bit tCRC16 value over all preceding bytes, sent high byte first. Code1840Prog connects,
 * streams the image in 64-byte lines starting at offset BOOTLOADER_184x_BOOTSIZE, asks the device
 * to check size and CRC, then sends a reset. Code1840ParseReply assembles reply frames from
 * CommRecBuf across ticks, and Code1840DecodeReply turns each valid frame into
 * ConnectionControl.Connection flags that the waiting state reads on the same tick.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Wraps a length-prefixed payload (ACmd[0] = byte count, then that many bytes) into a
        /// request of Len + 4 bytes: 0xAA, Len, payload, CRC high, CRC low. For example,
        /// ACmd1840_Connect {0x01, 0x02} becomes 0xAA 0x01 0x02 plus two CRC bytes, 5 bytes in all.
        /// </summary>
        private void Send1840Cmd(byte[] ACmd)
        {
            ushort CRC;
            byte Len;
            byte i;
            byte d;
            CRC = 0;
            Len = ACmd[0];
            // The CRC starts at 0 and covers the start byte and length as well as the payload, the
            // same rule Code1840DecodeReply applies to replies.
            CRC = tCRC16.CalcByte(CRC, 0xAA);
            ConnectionControl.SendCommand[0] = 0xAA;
            CRC = tCRC16.CalcByte(CRC, Len);
            ConnectionControl.SendCommand[1] = Len;
            if (Len > 0)
            {
                for (i = 0; i < Len; i++)
                {
                    d = ACmd[i + 1]; //First Byte is length
                    CRC = tCRC16.CalcByte(CRC, d);
                    ConnectionControl.SendCommand[i + 2] = d;
                }
            }
            // Len + 2 and Len + 3 are the two slots right after the payload, since the payload
            // starts at index 2.
            ConnectionControl.SendCommand[Len + 2] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[Len + 3] = (byte)CRC;
            ConnectionControl.F_SendCommandLen = (byte)(Len + 4);
            ConnectionControl.F_SendCommandReady = true;
        }

        /// <summary>
        /// Checks a finished reply held in Prog1840_MessageBuffer (payload, then two CRC bytes) and
        /// sets flags. A CRC mismatch drops the frame without any flag, which leaves the waiting
        /// state to time out and resend.
        /// </summary>
        private void Code1840DecodeReply()
        {
            ushort CRC;
            byte Len, i;
            byte d1, d2;
            CRC = 0;
            Len = Prog1840_MessageLength;
            // The 0xAB start byte is not stored in the buffer, so it is fed into the CRC here
            // before the length and payload.
            CRC = tCRC16.CalcByte(CRC, 0xAB);
            CRC = tCRC16.CalcByte(CRC, Len);
            if (Len > 0)
            {
                for (i = 0; i < Len; i++)
                    CRC = tCRC16.CalcByte(CRC, Prog1840_MessageBuffer[i]);
            }
            // The received CRC sits right after the payload, high byte first; both halves must
            // match.
            if ((byte)(CRC >> 8) != Prog1840_MessageBuffer[Len]) return;
            if ((byte)CRC != Prog1840_MessageBuffer[Len + 1]) return;
            // Recognised replies: a single byte 0x02 acknowledges connect. Two bytes 0x03 plus
            // status report a data write, and 0x04 plus status report the application check.
            // Status 0 means success, and any other value is an error kept in ErrorNum.
            if (Len == 1 && Prog1840_MessageBuffer[0] == 0x02)
            {
                ConnectionControl.Connection.F_ConnAck = true;
                return;
            }
            if (Len == 2)
            {
                d1 = Prog1840_MessageBuffer[0];
                d2 = Prog1840_MessageBuffer[1];
                if (d1 == 0x03)
                {
                    if (d2 == 0) ConnectionControl.Connection.F_WriteDataAck = true;
                    else ConnectionControl.Connection.F_ProgFlashError = true;
                    ConnectionControl.Connection.ErrorNum = d2;
                    return;
                }
                if (d1 == 0x04)
                {
                    if (d2 == 0) ConnectionControl.Connection.F_AppCheckAck = true;
                    else ConnectionControl.Connection.F_AppCheckError = true;
                    ConnectionControl.Connection.ErrorNum = d2;
                }
            }
        }

        /// <summary>
        /// Byte-wise state machine. Index 0 hunts for 0xAB, index 1 expects a length of 1 or 2, and
        /// indices 2 to Len + 3 fill the buffer with payload and CRC. When the index reaches Len +
        /// 4, the frame is decoded. Index and length are static, so a frame split across reads is
        /// finished on a later call.
        /// </summary>
        private void Code1840ParseReply(int ALen)
        {
            if (ALen > 0)
            {
                for (int i = 0; i < ALen; i++)
                {
                    byte d;
                    d = CommRecBuf[i];
                    if (Prog1840_MessageIndex == 1)
                    {
                        if (d >= 0x01 && d <= 0x02)
                        {
                            Prog1840_MessageLength = d;
                            Prog1840_MessageIndex++;
                            continue;
                        }
                        // A bad length falls through to the 0xAB test below, so that same byte can
                        // start a new frame.
                        Prog1840_MessageIndex = 0;
                    }
                    else if (Prog1840_MessageIndex > 1)
                    {
                        if (Prog1840_MessageIndex < (Prog1840_MessageLength + 4))
                        {
                            // Index 2 maps to buffer slot 0. With Len 2, indices 2 to 5 fill slots
                            // 0 to 3: two payload bytes and two CRC bytes.
                            Prog1840_MessageBuffer[Prog1840_MessageIndex - 2] = d;
                            if (++Prog1840_MessageIndex >= (Prog1840_MessageLength + 4))
                            {
                                Prog1840_MessageIndex = 0;
                                Code1840DecodeReply();
                            }
                            continue;
                        }
                        // Reached only if the index has passed the frame end. It restarts the
                        // hunt, and the byte is tested as a start byte.
                        Prog1840_MessageIndex = 0;
                    }
                    if (d == 0xAB)
                        Prog1840_MessageIndex = 1;
                }
            }
        }

        /// <summary>
        /// Builds a 73-byte write request: 0xAA, length 0x45 (69 = command byte + 4 address bytes +
        /// 64 data bytes), command 0x03, the device address BOOTLOADER_184x_FLASHSTART + AAddress
        /// high byte first, 64 image bytes from S19.Data[AAddress], then the CRC of the preceding
        /// 71 bytes. For example, AAddress 0x2000 is sent as 80 00 20 00.
        /// </summary>
        private void Send1840DataLine(uint AAddress)
        {
            ushort CRC = 0;
            ConnectionControl.SendCommand[0] = 0xAA;
            ConnectionControl.SendCommand[1] = 0x45;
            ConnectionControl.SendCommand[2] = 0x03;
            uint A;
            // The device address is the flash base plus the image offset; the image itself is
            // still read at the plain offset.
            A = BOOTLOADER_184x_FLASHSTART + AAddress;
            ConnectionControl.SendCommand[3] = (byte)(A >> 24);
            ConnectionControl.SendCommand[4] = (byte)(A >> 16);
            ConnectionControl.SendCommand[5] = (byte)(A >> 8);
            ConnectionControl.SendCommand[6] = (byte)A;
            for (int i = 0; i < 7; i++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[i]);
            }
            //64 bytes of program data written to flash
            for (int i = 0; i < 64; i++)
            {
                byte d;
                d = S19.Data[AAddress + i];
                ConnectionControl.SendCommand[7 + i] = d;
                CRC = tCRC16.CalcByte(CRC, d);
            }
            ConnectionControl.SendCommand[71] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[72] = (byte)CRC;
            ConnectionControl.F_SendCommandLen = 73;
            ConnectionControl.F_SendCommandReady = true;
        }

        /// <summary>
        /// Asks the device to verify what it holds: payload 0x04, AppCodeSize as 4 bytes and AppCRC
        /// as 2 bytes, all high byte first. That is a length of 7 and 11 bytes with the frame CRC.
        /// </summary>
        private void Send1840CheckApp()
        {
            ushort CRC = 0;
            ConnectionControl.SendCommand[0] = 0xAA;
            ConnectionControl.SendCommand[1] = 0x07;
            ConnectionControl.SendCommand[2] = 0x04;
            uint A;
            A = S19.Application.AppCodeSize;
            ConnectionControl.SendCommand[3] = (byte)(A >> 24);
            ConnectionControl.SendCommand[4] = (byte)(A >> 16);
            ConnectionControl.SendCommand[5] = (byte)(A >> 8);
            ConnectionControl.SendCommand[6] = (byte)A;
            ushort W;
            W = S19.Application.AppCRC;
            ConnectionControl.SendCommand[7] = (byte)(W >> 8);
            ConnectionControl.SendCommand[8] = (byte)W;
            for (int i = 0; i < 9; i++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[i]);
            }
            ConnectionControl.SendCommand[9] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[10] = (byte)CRC;
            ConnectionControl.F_SendCommandLen = 11;
            ConnectionControl.F_SendCommandReady = true;
        }

        /// <summary>
        /// Single-byte payload 0x01, framed to 5 bytes. Code1840Prog sends it after a passed check
        /// and waits for no reply.
        /// </summary>
        private void Send1840Reset()
        {
            ushort CRC = 0;
            ConnectionControl.SendCommand[0] = 0xAA;
            ConnectionControl.SendCommand[1] = 0x01;
            ConnectionControl.SendCommand[2] = 0x01;
            for (int i = 0; i < 3; i++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[i]);
            }
            ConnectionControl.SendCommand[3] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[4] = (byte)CRC;
            ConnectionControl.F_SendCommandLen = 5;
            ConnectionControl.F_SendCommandReady = true;
        }

        /// <summary>
        /// States: 0 initialises, 1-2 connect with up to seven tries one second apart, 10-11 write
        /// lines, 20-21 run the application check, 30 reports success, and 100/101 report a silent
        /// device. Returns true to keep the timer running and false to end the run.
        /// </summary>
        private bool Code1840Prog()
        {
            string str;
            switch (AAutomate)
            {
                case 0: //1. Program initialization
                    ResetCommControl();
                    richTextBoxProgress.Clear();
                    richTextBoxProgress.AppendText("Connecting to reader...");
                    // Seven connect requests in all: each 1 s timeout in state 2 decrements
                    // AIterations and steps back to state 1 to resend, and the seventh timeout
                    // goes to state 100.
                    AIterations = 7;
                    AAutomate++;
                    break;
                case 1: //2. Prepare for programming
                    // The bar shows an indefinite marquee until the connect reply arrives.
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    Send1840Cmd(ACmd1840_Connect);
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 2: //3. Connection check
                    if (ConnectionControl.Connection.F_ConnAck)
                    {
                        richTextBoxProgress.AppendText(" Connected" + Environment.NewLine + "Programming...");
                        progressBarProgress.Maximum = (int)S19.Application.AppCodeSize;
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        // Writing starts at offset 0x2000 (8192) and stops once ProgAddress
                        // reaches AppCodeSize, so AppCodeSize works as an end offset. The bar runs
                        // from 8192 toward it, not from 0.
                        ProgAddress = BOOTLOADER_184x_BOOTSIZE;
                        AIterations = 3;
                        AAutomate = 10;
                    }
                    else if (ProgTimePassed(1000))
                    {
                        if (--AIterations != 0)
                        {
                            AAutomate--;
                            break;
                        }
                        else
                            AAutomate = 100;
                    }
                    break;
                case 10: //6. Download initialization
                    ShowPercent(ProgAddress, S19.Application.AppCodeSize, false);
                    // The ack flag is cleared before each send, so only a reply to this line can
                    // advance the state.
                    ConnectionControl.Connection.F_WriteDataAck = false;
                    Send1840DataLine(ProgAddress);
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 11: //7. Data send
                    if (ConnectionControl.Connection.F_WriteDataAck)
                    {
                        AIterations = 3;
                        // Lines are 64 bytes, so after the ack for 8192 the next line is 8256.
                        // Each ack restores three tries for the next line.
                        ProgAddress += 64;
                        if (ProgAddress >= S19.Application.AppCodeSize)//no further data to write
                        {
                            richTextBoxProgress.AppendText(" Complete" + Environment.NewLine + "Verifying application...");
                            AAutomate = 20;
                        }
                        else//send next data
                        {
                            // The percent label is refreshed only on 256-byte boundaries, that is
                            // every fourth line.
                            if ((ProgAddress & 0xFF) == 0)
                                ShowPercent(ProgAddress, S19.Application.AppCodeSize, false);
                            ConnectionControl.Connection.F_WriteDataAck = false;
                            Send1840DataLine(ProgAddress);
                            ProgTimeSet();
                        }
                    }
                    else if (ConnectionControl.Connection.F_ProgFlashError)
                    {
                        str = "CPU reported error: Programming Error 0x" + ConnectionControl.Connection.ErrorNum.ToString("X2");
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else if (ProgTimePassed(1500))//retry data send
                    {
                        // Three sends of the same line: a timeout steps back to state 10, which
                        // resends ProgAddress unchanged, and the third timeout ends in state 101.
                        if (--AIterations != 0)
                        {
                            AAutomate--;
                            break;
                        }
                        else
                            AAutomate = 101;
                    }
                    break;
                case 20: //7. Application check initialization
                    // Writing is finished, so the bar is shown full before the check request goes
                    // out.
                    ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                    // AIterations is 3 here, left by the last write ack, so the check request is
                    // sent up to three times.
                    ConnectionControl.Connection.F_AppCheckAck = false;
                    Send1840CheckApp();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 21: //8. Programming finished
                    if (ConnectionControl.Connection.F_AppCheckAck)
                    {
                        richTextBoxProgress.AppendText(" Success");
                        // The reset is queued and the state moves to 30 at once; no reply to it is
                        // awaited. The reset frame still goes out on this tick, because the tick
                        // sends after the step returns.
                        Send1840Reset();
                        AAutomate = 30;
                    }
                    else if (ConnectionControl.Connection.F_AppCheckError)
                    {
                        str = "Application verification failed. Reprogram application";
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else if (ProgTimePassed(1500))
                    {
                        if (--AIterations != 0)
                        {
                            AAutomate--;
                            break;
                        }
                        else
                            AAutomate = 101;
                    }
                    break;
                case 30: //9. Completed
                    str = "Application update complete";
                    richTextBoxProgress.AppendText(Environment.NewLine);
                    // The bar is set to full again, since state 30 can run on the tick after the
                    // check.
                    ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                case 100:
                    str = "Reader not responding, process terminated";
                    richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - No Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                case 101:
                    str = "Reader stopped responding, process terminated";
                    richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - Lost Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                // Reached only for a state number not listed above.
                default:
                    str = "Application update error. Error code: 299." + Environment.NewLine + "Programming terminated.";
                    richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    labelPercent.Text = "";
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
            }
            return true;
        }
    }
}
