/*
 * Programs application code 0x1856 using addressed packets through a host link. Requests start
 * with 0xA5, carry a 4-byte device serial, and end with a CRC and '\r'. Replies start with 0xA4;
 * Code1856ParseReply places their data in ConnectionControl.MessageData and the sender serial in
 * Prog1856_MessageSerial. Code1856Prog first takes a date code and serial from a dialog. It then
 * either assigns them to an unnumbered device answering at 0xFFFFFFFF or connects to a numbered
 * one, erases it, writes 512-byte rows as four 128-byte lines each followed by a row-offset
 * command, and restarts the board. Each waiting state accepts only a reply whose command byte,
 * length and serial match its request.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Byte-wise parser. Frame: 0xA4, length L (3..251), type byte, L - 3 data bytes, CRC high,
        /// CRC low, '\r'. The CRC covers 0xA4, L, the type byte and the data. For example, a reply
        /// to 0xF8 carries 4 serial bytes and 0xF8, so L is 8 and MessageDataLength ends as 1.
        /// </summary>
        private void Code1856ParseReply(int ALen)
        {
            if (ALen > 0)
            {
                for (int i = 0; i < ALen; i++)
                {
                    byte d;
                    d = CommRecBuf[i];

                    if (Prog1856_MessageIndex == 1)
                    {
                        // The upper bound of buffer length + 1 (251) keeps the data and both CRC
                        // bytes inside the 250-byte buffer: with L = 251 the last CRC byte lands
                        // in slot 249. A valid length also restarts the CRC from the start byte.
                        if (d >= 3 && d <= Prog1856_MessageBuffer.Length + 1)
                        {
                            Prog1856_MessageCRC = tCRC16.CalcByte(0, 0xA4);
                            Prog1856_MessageCRC = tCRC16.CalcByte(Prog1856_MessageCRC, d);
                            Prog1856_MessageLength = d;
                            Prog1856_MessageIndex++;
                            continue;
                        }
                        Prog1856_MessageIndex = 0;
                    }
                    else if (Prog1856_MessageIndex > 1)
                    {
                        // Position 2 is the type byte. It enters the CRC but is kept apart from
                        // the data.
                        if (Prog1856_MessageIndex == 2)
                        {
                            Prog1856_MessageCRC = tCRC16.CalcByte(Prog1856_MessageCRC, d);
                            Prog1856_LowLevelMessageCode = d;
                            Prog1856_MessageIndex++;
                            continue;
                        }

                        // Positions 3 to L - 1 are data and go to buffer slots 0 to L - 4.
                        if (Prog1856_MessageIndex < Prog1856_MessageLength)
                        {
                            Prog1856_MessageCRC = tCRC16.CalcByte(Prog1856_MessageCRC, d);
                            Prog1856_MessageBuffer[Prog1856_MessageIndex - 3] = d;
                            Prog1856_MessageIndex++;
                            continue;
                        }

                        if (Prog1856_MessageIndex < Prog1856_MessageLength + 2)
                        {
                            // ReceivedCRC is a ushort shifted by 8 for each incoming CRC byte, so
                            // older bits drop off and after two bytes it holds exactly those two,
                            // high byte first.
                            Prog1856_MessageReceivedCRC <<= 8;
                            Prog1856_MessageReceivedCRC += d;
                            // The CRC bytes are also stored after the data but are not counted in
                            // MessageDataLength.
                            Prog1856_MessageBuffer[Prog1856_MessageIndex - 3] = d;
                            Prog1856_MessageIndex++;
                            continue;
                        }

                        // Only '\r' right after the CRC closes a frame. Any other byte drops the
                        // frame and is retried as a start byte below.
                        if (d == '\r')
                        {
                            if (Prog1856_MessageReceivedCRC == Prog1856_MessageCRC)
                            {
                                // Removes the start, length and type bytes, leaving the data
                                // count.
                                Prog1856_MessageLength -= 3;
                                // Only type 0xA7 with at least 4 serial bytes plus one data byte
                                // is accepted, and only while F_MessageRecived is false. States
                                // clear that flag after each send, so a reply arriving while an
                                // earlier one is still unread is dropped.
                                if (Prog1856_LowLevelMessageCode == 0xA7 && Prog1856_MessageLength >= 5
                                    && ConnectionControl.F_MessageRecived == false)
                                {
                                    // The first four data bytes are the sender serial, high byte
                                    // first. The rest, from slot 4, becomes MessageData.
                                    Prog1856_MessageSerial = Prog1856_MessageBuffer[0];
                                    Prog1856_MessageSerial <<= 8;
                                    Prog1856_MessageSerial += Prog1856_MessageBuffer[1];
                                    Prog1856_MessageSerial <<= 8;
                                    Prog1856_MessageSerial += Prog1856_MessageBuffer[2];
                                    Prog1856_MessageSerial <<= 8;
                                    Prog1856_MessageSerial += Prog1856_MessageBuffer[3];
                                    Prog1856_MessageLength -= 4;
                                    for (int j = 0; j < Prog1856_MessageLength; j++)
                                        ConnectionControl.MessageData[j] = Prog1856_MessageBuffer[j + 4];
                                    ConnectionControl.MessageDataLength = (byte)Prog1856_MessageLength;
                                    ConnectionControl.F_MessageRecived = true;
                                }
                            }
                            // Good CRC or bad, the index returns to 0 to look for the next 0xA4.
                            Prog1856_MessageIndex = 0;
                            continue;
                        }
                        Prog1856_MessageIndex = 0;
                    }

                    if (d == 0xA4)
                        Prog1856_MessageIndex = 1;
                }
            }
        }

        /// <summary>
        /// Frame: 0xA5, length ALen + 11, 0xA4, 0xA7, serial high byte first, ALen payload bytes,
        /// CRC high and low over serial and payload (from index 4), then '\r'. The length byte
        /// equals the whole frame size: ALen 1 gives 12 bytes. It also clears F_TargetNotFound and
        /// F_StreamReceived before the new request goes out.
        /// </summary>
        private void Send1856Cmd(uint ASerial, byte[] ACommand, byte ALen)
        {
            int i = 0;
            byte d1;
            ushort CRC = 0;

            ConnectionControl.SendCommand[i++] = 0xA5; //Command
            ConnectionControl.SendCommand[i++] = (byte)(ALen + 4 + 7); //Length
            ConnectionControl.SendCommand[i++] = 0xA4; //Universal Data Exchange Packet
            ConnectionControl.SendCommand[i++] = 0xA7; //Command to MicroLoggerSerial device
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 24);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 16);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 8);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial);
            if (ALen > 0)
            {
                for (int j = 0; j < ALen; j++)
                {
                    d1 = ACommand[j];
                    ConnectionControl.SendCommand[i++] = d1;
                }
            }
            for (int j = 4; j < i; j++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[j]);
            }
            ConnectionControl.SendCommand[i++] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[i++] = (byte)(CRC);
            ConnectionControl.SendCommand[i++] = (byte)'\r';
            ConnectionControl.F_SendCommandLen = (byte)i;
            ConnectionControl.F_SendCommandReady = true;
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        private void Send1856LoadLine(uint ASerial, uint AAddress)
        {
            int i = 0;
            ushort CRC = 0;

            ConnectionControl.SendCommand[i++] = 0xA5; //Command
            ConnectionControl.SendCommand[i++] = 0x8D; //Length
            ConnectionControl.SendCommand[i++] = 0xA4; //Universal Data Exchange Packet
            ConnectionControl.SendCommand[i++] = 0xA7; //Command to MicroLoggerSerial device
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 24);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 16);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial >> 8);
            ConnectionControl.SendCommand[i++] = (byte)(ASerial);
            ConnectionControl.SendCommand[i++] = 0xFA; //Programming application
            ConnectionControl.SendCommand[i++] = (byte)((AAddress >> 7) & 0x3);
            for (int j = 0; j < 128; j++)
            {
                byte b = 0xFF;
                if (AAddress + j < S19.Application.AppCodeSize)
                    b = S19.Data[AAddress + j];
                ConnectionControl.SendCommand[i++] = b;
            }
            for (int j = 4; j < i; j++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[j]);
            }
            ConnectionControl.SendCommand[i++] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[i++] = (byte)(CRC);
            ConnectionControl.SendCommand[i++] = (byte)'\r';
            ConnectionControl.F_SendCommandLen = (byte)i;
            ConnectionControl.F_SendCommandReady = true;
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        /// <summary>
        /// Returns false to end the run. States 100, 101 and 105 instead reset AAutomate to 0 and
        /// return true, so the next tick starts over with the serial dialog while the button stays
        /// disabled.
        /// </summary>
        private bool Code1856Prog()
        {
            string str;
            // Scratch payload, rebuilt by each sending state on every call.
            byte[] d = new byte[256];

            switch (AAutomate)
            {
                case 0: //1. Program initialization
                    ResetCommControl();
                    richTextBoxProgress.Clear();

                    // This state machine is reached only for 0x1856 through timerProg_Tick, so
                    // this check guards against a different image reaching it.
                    if (S19.Application.AppCode != (ushort)EDeviceFirmware.ftMicroLoggerBle)
                    {
                        str = "Unsupported firmware. Programming cancelled.";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    // The dialog is seeded with the computed date code and serial 0. The date code
                    // entered is kept in ProgDateCode, so the next run in this form offers it
                    // again.
                    MLSerialForm.DateCode = ProgDateCode;
                    MLSerialForm.SerialNumber = 0;
                    if (MLSerialForm.ShowDialog() != DialogResult.OK)
                    {
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        return false;
                    }
                    ProgDateCode = MLSerialForm.DateCode;
                    Prog1856_DateCode = MLSerialForm.DateCode;
                    Prog1856_SerialNumber = MLSerialForm.SerialNumber;

                    // F_NewBoard picks the assign path (states 1-6, then connect at 10). Otherwise
                    // the run goes straight to state 10 to connect to a board that already has a
                    // serial.
                    if (MLSerialForm.F_NewBoard)
                    {
                        str = "New date code and serial number is: " + Prog1856_DateCode.ToString("D4") + "." + Prog1856_SerialNumber.ToString("D4") + "\r\nIs this correct?";
                        if (MessageBox.Show(str, "Application Update - Confirm Serial Number", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            // Declining the confirmation leaves AAutomate at 0 and returns true,
                            // so the next tick shows the dialog again.
                            AAutomate = 0; //Restart from point 1
                            break;
                        }
                        AAutomate++;
                    }
                    else
                    {
                        AIterations = 3;
                        AAutomate = 10;
                    }
                    break;
                case 1: //2. Search For A Device With 0xFFFFFFFF Address
                    richTextBoxProgress.AppendText("Searching for a new BLE Data Logger...");
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 2: //3. Search For A Device With 0xFFFFFFFF Address
                    // Probe 0xF8 sent to serial 0xFFFFFFFF. Only a device answering from that same
                    // serial counts as a new board.
                    d[0] = 0xF8;
                    Send1856Cmd(0xFFFFFFFF, d, 1);
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 3: //4. Search For A Device With 0xFFFFFFFF Address
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 1
                        && ConnectionControl.MessageData[0] == 0xF8
                        && Prog1856_MessageSerial == 0xFFFFFFFF)
                    {
                        richTextBoxProgress.AppendText(" Found" + Environment.NewLine);
                        AAutomate++;
                        break;
                    }
                    if (ProgTimePassed(2000))
                    {
                        // AIterations is 3 and is checked before it is decremented, which gives
                        // four probes, each waiting 2 s, before state 100.
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 100;
                        }
                        break;
                    }
                    break;
                case 4: //5. Serial Number Programming
                    richTextBoxProgress.AppendText("Programming Serial Number...");
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 5: //6. Serial Number Programming
                    d[0] = 0xFC;
                    // Payload: 0xFC, the date code as 2 bytes, then the serial as 4 bytes, all
                    // high byte first, still addressed to 0xFFFFFFFF.
                    d[1] = (byte)(Prog1856_DateCode >> 8);
                    d[2] = (byte)Prog1856_DateCode;
                    d[3] = (byte)(Prog1856_SerialNumber >> 24);
                    d[4] = (byte)(Prog1856_SerialNumber >> 16);
                    d[5] = (byte)(Prog1856_SerialNumber >> 8);
                    d[6] = (byte)Prog1856_SerialNumber;
                    Send1856Cmd(0xFFFFFFFF, d, 7);
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 6: //7. Serial Number Programming
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 2
                        && ConnectionControl.MessageData[0] == 0xFC)
                    {
                        // Success needs status 0 and a reply already sent from the newly assigned
                        // serial. Any other status is reported as 56-status and ends the run.
                        if (ConnectionControl.MessageData[1] == 0 && Prog1856_MessageSerial == Prog1856_SerialNumber)
                        {
                            richTextBoxProgress.AppendText(" Success" + Environment.NewLine);
                            // With the serial assigned, the run joins the normal connect path at
                            // state 10.
                            AAutomate = 10;
                            break;
                        }
                        str = "Error Code: 56-" + ConnectionControl.MessageData[1].ToString();
                        richTextBoxProgress.AppendText(" Error. " + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show("Failed programming new serial number.\r\n" + str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ProgTimePassed(5000))//retry data send
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                        break;
                    }
                    break;
                case 10: //8. Serial Number Connection
                    richTextBoxProgress.AppendText("Connecting to BLE Data Logger...");
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 11: //9. Check Connection
                    d[0] = 0xF8;
                    // Connect probe addressed to serial 0. A reply from any nonzero serial is
                    // accepted, and that serial is used for the rest of the run in place of the
                    // one from the dialog.
                    Send1856Cmd(0x00000000, d, 1);
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 12: //10. Check Connection
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 1
                        && ConnectionControl.MessageData[0] == 0xF8
                        && Prog1856_MessageSerial != 0x00000000)
                    {
                        // A device answering as 0xFFFFFFFF has no serial yet, so the run goes to
                        // 105 and back to the dialog.
                        if (Prog1856_MessageSerial == 0xFFFFFFFF)
                        {
                            AAutomate = 105;
                            break;
                        }
                        Prog1856_SerialNumber = Prog1856_MessageSerial;
                        richTextBoxProgress.AppendText(" Connected to S/N " + Prog1856_SerialNumber.ToString("D4") + Environment.NewLine);
                        AAutomate = 15;
                        break;
                    }
                    if (ProgTimePassed(2500))
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 100;
                        }
                        break;
                    }
                    break;
                case 15: //11. Erase Memory
                    richTextBoxProgress.AppendText("Erasing memory...");
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 16: //12. Erase Memory
                    d[0] = 0xF9;
                    // From here on every request is addressed to the serial that answered in state
                    // 12.
                    Send1856Cmd(Prog1856_SerialNumber, d, 1);
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 17: //13. Erase Memory
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 2
                        && ConnectionControl.MessageData[0] == 0xF9
                        && Prog1856_MessageSerial == Prog1856_SerialNumber)
                    {
                        if (ConnectionControl.MessageData[1] == 0)
                        {
                            richTextBoxProgress.AppendText(" Success" + Environment.NewLine);
                            AAutomate = 20;
                            break;
                        }
                        str = "Error Code: 56-" + ConnectionControl.MessageData[1].ToString();
                        richTextBoxProgress.AppendText(" Error. " + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show("Failed erasing memory.\r\n" + str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ProgTimePassed(2000))//retry data send
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                        break;
                    }
                    break;
                case 20: //14. Firmware Loading
                    richTextBoxProgress.AppendText("Programming application...");
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    // Writing begins at offset 16384; lower offsets are never sent.
                    ProgAddress = 4096 * 4; //Start from 4th row.
                    // Each row gets three rewrites if its confirmation in state 24 returns a
                    // nonzero status.
                    Prog1856_RowRetries = 3;
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 21: //15. Firmware Loading
                    // Sends while ProgAddress is mid-row, or at a row start below AppCodeSize, so
                    // the last row is always finished with 0xFF padding. For example, with size
                    // 16600 only the row at 16384 is written, bytes from 16600 go out as 0xFF, and
                    // the loop stops at 16896.
                    if ((ProgAddress & 0x1FF) != 0 || ProgAddress < S19.Application.AppCodeSize)
                    {
                        Send1856LoadLine(Prog1856_SerialNumber, ProgAddress);
                        ConnectionControl.F_MessageRecived = false;
                        ProgTimeSet();
                        AAutomate++;
                        break;
                    }
                    richTextBoxProgress.AppendText(" Complete" + Environment.NewLine);
                    AAutomate = 30;
                    break;
                case 22: //16. Firmware Loading
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 2
                        && ConnectionControl.MessageData[0] == 0xFA
                        && Prog1856_MessageSerial == Prog1856_SerialNumber)
                    {
                        if (ConnectionControl.MessageData[1] == 0)
                        {
                            // Each ack moves 128 bytes. After the fourth line of a row ProgAddress
                            // is on a 512 boundary and state 23 confirms the row; otherwise state
                            // 21 sends the next line.
                            ProgAddress += 128;
                            // The total is AppCodeSize rounded up to a multiple of 512 (20000
                            // gives 20480), so the bar reaches full exactly at the end of the
                            // padded last row.
                            ShowPercent(ProgAddress, (S19.Application.AppCodeSize + 511) & 0xFFFFFE00, false); //Percent in slices of 512 bytes
                            if ((ProgAddress & 0x1FF) == 0)
                                AAutomate++;
                            else
                                AAutomate--;
                            AIterations = 3;
                            break;
                        }
                        str = "Error Code: 56-" + ConnectionControl.MessageData[1].ToString();
                        richTextBoxProgress.AppendText(" Error. " + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show("Failed programming application.\r\n" + str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // A timeout resends the same line through state 21; AIterations is restored to
                    // 3 after every acked line.
                    if (ProgTimePassed(5000))//retry data send
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                        break;
                    }
                    break;
                case 23: //17. Change firmware address
                    d[0] = 0xFB;
                    // The row just written starts 512 below ProgAddress. Its offset goes out as 3
                    // bytes, high byte first: after the row at 16384, ProgAddress is 16896 and 00
                    // 40 00 is sent.
                    d[1] = (byte)((ProgAddress - 512) >> 16);
                    d[2] = (byte)((ProgAddress - 512) >> 8);
                    d[3] = (byte)(ProgAddress - 512);
                    Send1856Cmd(Prog1856_SerialNumber, d, 4); //Restore last offset
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 24: //18. Change firmware address
                    if (ConnectionControl.F_MessageRecived
                        && ConnectionControl.MessageDataLength == 2
                        && ConnectionControl.MessageData[0] == 0xFB
                        && Prog1856_MessageSerial == Prog1856_SerialNumber)
                    {
                        if (ConnectionControl.MessageData[1] == 0)
                        {
                            // A confirmed row restores the row retry count for the next row.
                            Prog1856_RowRetries = 3;
                            AAutomate = 21;
                            break;
                        }
                        // A nonzero status while Prog1856_RowRetries is nonzero steps back one row and
                        // rewrites it from step 21.
                        if (Prog1856_RowRetries != 0)
                        {
                            Prog1856_RowRetries--;
                            ProgAddress -= 512;
                            AAutomate = 21;
                            break;
                        }
                        str = "Error Code: 56-" + ConnectionControl.MessageData[1].ToString();
                        richTextBoxProgress.AppendText(" Error. " + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show("Failed programming application.\r\n" + str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // A timeout here resends only the confirmation, not the row's data.
                    if (ProgTimePassed(5000))//retry data send
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                        break;
                    }
                    break;
                case 30: //19. Finish
                    richTextBoxProgress.AppendText("Restarting board...");
                    AAutomate++;
                    break;
                case 31: //20. Restart board
                    d[0] = 0xFF;
                    Send1856Cmd(Prog1856_SerialNumber, d, 1);
                    ConnectionControl.F_MessageRecived = false;
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 32: //21. Wait for restart
                    // No reply to the restart is awaited; after 1 s the run is reported complete.
                    if (ProgTimePassed(1000))
                    {
                        richTextBoxProgress.AppendText(" Done");
                        str = "Application update complete";
                        richTextBoxProgress.AppendText(Environment.NewLine);
                        ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // With MainForm.F_BT_Opened set, F_ReconnectReq tells the caller that the
                        // link should be reconnected after the board restarts.
                        if (MainForm.F_BT_Opened)
                            F_ReconnectReq = true; //Reconnect required
                        return false;
                    }
                    break;
                // These failure states report the problem and return to state 0 instead of ending,
                // keeping the timer running and the button disabled.
                case 100:
                    {
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        str = "BLE Data Logger not responding";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MessageBox.Show(str, "Application Update - No Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AAutomate = 0;
                        break;
                    }
                case 101:
                    {
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        str = "BLE Data Logger stopped responding, process terminated";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MessageBox.Show(str, "Application Update - Lost Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AAutomate = 0;
                        break;
                    }
                case 105:
                    {
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        str = "This board has no serial number assigned. Program board with assigning a new serial number.";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MessageBox.Show(str, "Application Update - No Serial Number Assigned", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        AAutomate = 0;
                        break;
                    }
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
