/*
 * Builds request frames and runs Code1830Prog for application codes 0x1830-0x1832. The direct path
 * switches the device, connects, erases, writes 128-byte lines with an address echo check, and
 * exits. If no direct connect reply arrives, state 10 probes whether a CAN bus host or a 3-wire
 * controller answers instead. Each has its own sub-machine (states 12-22 and 32-42) that addresses
 * the target by serial, erases, sends each 128-byte line as small blocks followed by a CRC block,
 * and exits. LocalBusPacket.StreamCommand and StreamData hold the next bus request, and the reply
 * arrives in StreamMessage with F_StreamReceived set. Every send clears that flag, so a reply seen
 * afterwards belongs to the new request. Offsets 4096 to 12287 are skipped on every path.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Frame: 0xA5, length len + 8, 0xA8, 0x1F, three header bytes, up to 200 data bytes, then
        /// 0x0D; the length byte equals the frame size. The header holds command &lt;&lt; 2 with
        /// the top 2 of the 4 sub-number bits, then the low 2 sub bits above the top 6 bits of a
        /// 14-bit serial, then the low serial byte. For example, command 3, sub 5 and serial 1234
        /// give 0D 44 D2.
        /// </summary>
        private void Send1830CANBusCmd()
        {
            byte cmd;
            byte subnum;
            ushort snum;
            byte len;
            int i;
            cmd = LocalBusPacket.StreamCommand.Command;
            subnum = LocalBusPacket.StreamCommand.SubNumber;
            snum = LocalBusPacket.StreamCommand.SerialNum;
            len = LocalBusPacket.StreamCommand.DataLength;
            // The cap keeps len + 8 within a byte and the data within the frame buffer used here.
            if (len > 200) len = 200;
            ConnectionControl.SendCommand[0] = 0xA5; //Command
            ConnectionControl.SendCommand[1] = (byte)(len + 8); //Length
            ConnectionControl.SendCommand[2] = 0xA8; //Access Code
            ConnectionControl.SendCommand[3] = 0x1F; //Command Code - Universal Data Exchange Packet
            // C# binds shifts before & and & before |, so this is cmd << 2 | ((subnum >> 2) & 3).
            // The byte cast keeps the low 8 bits, which also trims subnum << 6 on the next line.
            ConnectionControl.SendCommand[4] = (byte)(cmd << 2 | subnum >> 2 & 0x3); //Local Bus Header 1
            ConnectionControl.SendCommand[5] = (byte)(subnum << 6 | snum >> 8 & 0x3F); //Local Bus Header 2
            ConnectionControl.SendCommand[6] = (byte)(snum); //Local Bus Header 3
            if (len != 0)
            {
                for (i = 0; i < len; i++)
                    ConnectionControl.SendCommand[i + 7] = LocalBusPacket.StreamData[i];
            }
            ConnectionControl.SendCommand[len + 7] = 0x0D;
            ConnectionControl.F_SendCommandLen = (byte)(len + 8);
            ConnectionControl.F_SendCommandReady = true;
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        /// <summary>
        /// Frame: 0xA5, length len + 10, 0xA8, 0x20, the 4-byte bridge board serial high byte
        /// first, one header byte, up to 16 data bytes, then 0x0D. The header puts the command in
        /// the top 3 bits over a 5-bit sub number, matching the 3-wire reply layout decoded in
        /// Code1830DecodeReply.
        /// </summary>
        private void Send18303WireCmd()
        {
            byte cmd;
            byte subnum;
            uint bserialnum;
            byte len;
            int i;
            cmd = LocalBusPacket.StreamCommand.Command;
            subnum = LocalBusPacket.StreamCommand.SubNumber;
            bserialnum = LocalBusPacket.StreamCommand.BridgeBoardSerialNum;
            len = LocalBusPacket.StreamCommand.DataLength;
            if (len > 16) len = 16;
            ConnectionControl.SendCommand[0] = 0xA5; //Command
            ConnectionControl.SendCommand[1] = (byte)(len + 10); //Length
            ConnectionControl.SendCommand[2] = 0xA8; //Access Code
            ConnectionControl.SendCommand[3] = 0x20; //Command Code - QB Universal Data Exchange Packet
            ConnectionControl.SendCommand[4] = (byte)(bserialnum >> 24); //QB Serial Number
            ConnectionControl.SendCommand[5] = (byte)(bserialnum >> 16); //QB Serial Number
            ConnectionControl.SendCommand[6] = (byte)(bserialnum >> 8); //QB Serial Number
            ConnectionControl.SendCommand[7] = (byte)(bserialnum); //QB Serial Number
            // For example, command 3 with sub 2 gives 0x62; command bits above the third are
            // shifted out by the byte cast.
            ConnectionControl.SendCommand[8] = (byte)(cmd << 5 | (subnum & 0x1F)); //Command Headr
            if (len != 0)
            {
                for (i = 0; i < len; i++)
                    ConnectionControl.SendCommand[i + 9] = LocalBusPacket.StreamData[i];
            }
            ConnectionControl.SendCommand[len + 9] = 0x0D;
            ConnectionControl.F_SendCommandLen = (byte)(len + 10);
            ConnectionControl.F_SendCommandReady = true;
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        /// <summary>
        /// Same 139-byte layout as Send1820DataLine but with command code 0x2E, and it also clears
        /// the bus reply flags. The CRC covers address and data, bytes 4-135.
        /// </summary>
        private void Send1830DataLine(uint AAddress)
        {
            ushort CRC = 0; //Init CRC value
            byte i;
            byte d;

            ConnectionControl.SendCommand[0] = 0xA5; //Command
            ConnectionControl.SendCommand[1] = 0x8B; //Length
            ConnectionControl.SendCommand[2] = 0x63; //Access Code
            ConnectionControl.SendCommand[3] = 0x2E; //Command Code, Write Data
            ConnectionControl.SendCommand[4] = (byte)(AAddress >> 24);
            ConnectionControl.SendCommand[5] = (byte)(AAddress >> 16);
            ConnectionControl.SendCommand[6] = (byte)(AAddress >> 8);
            ConnectionControl.SendCommand[7] = (byte)(AAddress);
            for (i = 0; i < 128; i++)
            {
                d = S19.Data[AAddress + i];
                ConnectionControl.SendCommand[i + 8] = d;
            }
            for (i = 4; i < 136; i++)
            {
                CRC = tCRC16.CalcByte(CRC, ConnectionControl.SendCommand[i]);
            }
            ConnectionControl.SendCommand[136] = (byte)(CRC >> 8);
            ConnectionControl.SendCommand[137] = (byte)CRC;
            ConnectionControl.SendCommand[138] = 0x0D;
            ConnectionControl.F_SendCommandLen = 139;
            ConnectionControl.F_SendCommandReady = true;
            ConnectionControl.Connection.F_TargetNotFound = false;
            LocalBusPacket.F_StreamReceived = false;
        }

        /// <summary>
        /// Blocks 0 to 15 each carry 8 bytes of the 128-byte line; block 2, for example, covers
        /// line offsets 16-23. Block 16 is command 4 with the line address and two CRCs: CRC1 over
        /// the data then the address bytes in order, and CRC2 over both in reverse order.
        /// </summary>
        private void Send1830CANBusDataLine(uint AAddress, byte ABlockNum)
        {
            ushort CRC1;
            ushort CRC2;
            byte i;
            if (ABlockNum < 16)
            {
                LocalBusPacket.StreamCommand.DataLength = 8;
                LocalBusPacket.StreamCommand.SubNumber = ABlockNum;
                LocalBusPacket.StreamCommand.Command = 3;
                for (i = 0; i < 8; i++)
                    LocalBusPacket.StreamData[i] = S19.Data[AAddress + ABlockNum * 8 + i];
            }
            else
            {
                LocalBusPacket.StreamCommand.DataLength = 8;
                LocalBusPacket.StreamCommand.SubNumber = 0;
                LocalBusPacket.StreamCommand.Command = 4;
                CRC1 = 0;
                CRC2 = 0;
                for (i = 0; i < 128; i++)
                {
                    CRC1 = tCRC16.CalcByte(CRC1, S19.Data[AAddress + i]);
                }
                for (i = 0; i < 128; i++)
                {
                    // The reverse pass reads the line from offset 127 down to 0, so the two CRCs
                    // differ for any line that is not symmetric.
                    CRC2 = tCRC16.CalcByte(CRC2, S19.Data[AAddress + 127 - i]);
                }
                LocalBusPacket.StreamData[0] = (byte)(AAddress >> 24);
                LocalBusPacket.StreamData[1] = (byte)(AAddress >> 16);
                LocalBusPacket.StreamData[2] = (byte)(AAddress >> 8);
                LocalBusPacket.StreamData[3] = (byte)(AAddress);
                for (i = 0; i < 4; i++)
                {
                    CRC1 = tCRC16.CalcByte(CRC1, LocalBusPacket.StreamData[i]);
                }
                for (i = 0; i < 4; i++)
                {
                    CRC2 = tCRC16.CalcByte(CRC2, LocalBusPacket.StreamData[3 - i]);
                }
                LocalBusPacket.StreamData[4] = (byte)(CRC1 >> 8);
                LocalBusPacket.StreamData[5] = (byte)CRC1;
                LocalBusPacket.StreamData[6] = (byte)(CRC2 >> 8);
                LocalBusPacket.StreamData[7] = (byte)CRC2;
            }
            Send1830CANBusCmd();
        }

        /// <summary>
        /// A single command 3 carrying the full line, used when the host acknowledged 128-byte
        /// support (0xEA 0x3B). The CRC block is still sent afterwards as block 16.
        /// </summary>
        private void Send1830CANBusDataLine128(uint AAddress)
        {
            byte i;
            LocalBusPacket.StreamCommand.DataLength = 128;
            LocalBusPacket.StreamCommand.SubNumber = 0;
            LocalBusPacket.StreamCommand.Command = 3;
            for (i = 0; i < 128; i++)
                LocalBusPacket.StreamData[i] = S19.Data[AAddress + i];
            Send1830CANBusCmd();
        }

        private void Send18303WireDataLine(uint AAddress, byte ABlockNum)
        {
            ushort CRC;
            uint A;
            byte i;
            if (ABlockNum < 8)
            {
                LocalBusPacket.StreamCommand.DataLength = 16;
                LocalBusPacket.StreamCommand.SubNumber = ABlockNum;
                LocalBusPacket.StreamCommand.Command = 3;
                for (i = 0; i < 16; i++)
                    LocalBusPacket.StreamData[i] = S19.Data[AAddress + ABlockNum * 16 + i];
            }
            else
            {
                LocalBusPacket.StreamCommand.DataLength = 4;
                LocalBusPacket.StreamCommand.SubNumber = 1;
                LocalBusPacket.StreamCommand.Command = 4;
                CRC = 0;
                for (i = 0; i < 128; i++)
                {
                    CRC = tCRC16.CalcByte(CRC, S19.Data[AAddress + i]);
                }
                A = AAddress >> 7;
                LocalBusPacket.StreamData[0] = (byte)(A >> 8);
                LocalBusPacket.StreamData[1] = (byte)A;
                CRC = tCRC16.CalcByte(CRC, LocalBusPacket.StreamData[0]);
                CRC = tCRC16.CalcByte(CRC, LocalBusPacket.StreamData[1]);
                LocalBusPacket.StreamData[2] = (byte)(CRC >> 8);
                LocalBusPacket.StreamData[3] = (byte)CRC;
            }
            Send18303WireCmd();
        }

        /// <summary>
        /// Returns false to end the run. States 103, 104 and 105 loop back to a serial entry state
        /// instead, and a failed direct line write restarts from state 0.
        /// </summary>
        private bool Code1830Prog()
        {
            string str;
            FormSerial FSerial;
            Form3WireSerial F3WSerial;
            switch (AAutomate)
            {
                case 0: //1. Program initialization
                    ResetCommControl();
                    richTextBoxProgress.Clear();
                    richTextBoxProgress.AppendText("Connecting to reader...");
                    // Two direct attempts: a bus probe in state 11 that gets no answer restarts
                    // from state 1 once, then the run ends in 100.
                    AIterations = 2;
                    AAutomate++;
                    break;
                case 1: //2. Prepare for programming
                    progressBarProgress.Style = ProgressBarStyle.Marquee;

                    if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001)
                        SendCmd(ACmd1830_ToProg);
                    else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftFS3001)
                        SendCmd(ACmd1831_ToProg);
                    else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001NPS)
                        SendCmd(ACmd1832_ToProg);
                    else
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
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 2: //3. Call subroutine, wait a second
                    // Waits 3 s after the switch command before sending the connect frame.
                    if (ProgTimePassed(3000))
                    {
                        if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001)
                            SendCmd(ACmd1830_Connect);
                        else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftFS3001)
                            SendCmd(ACmd1831_Connect);
                        else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001NPS)
                            SendCmd(ACmd1832_Connect);
                        ProgTimeSet();
                        AAutomate++;
                    }
                    break;
                case 3: //4. Connection check
                    if (ConnectionControl.Connection.F_ConnAck)
                    {
                        richTextBoxProgress.AppendText(" Connected" + Environment.NewLine + "Erasing memory...");
                        // Erase is requested as soon as connect is confirmed, with five tries.
                        SendCmd(ACmd1830_Erase);
                        AIterations = 5;
                        ProgTimeSet();
                        AAutomate++;
                    }
                    else if (ProgTimePassed(3000))
                    {
                        // No direct connect reply, so the run tries to detect a bus host or 3-wire
                        // controller instead.
                        AAutomate = 10;
                    }
                    break;
                case 4: //6. Erase Memory and Download Initialization
                    if (ConnectionControl.Connection.F_EraseAck)
                    {
                        richTextBoxProgress.AppendText(" Erased" + Environment.NewLine + "Updating application...");
                        // The +1 does not last: the first ShowPercent in state 5 resets Maximum to
                        // AppCodeSize.
                        progressBarProgress.Maximum = (int)S19.Application.AppCodeSize + 1;
                        ConnectionControl.Connection.WriteDataAddress = 0xFFFFFFFF;
                        ConnectionControl.Connection.F_WriteDataAck = false;
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        // The first line at offset 0 goes out right away. WriteDataAddress is
                        // preset to 0xFFFFFFFF so only an ack carrying 0 matches.
                        Send1830DataLine(0);
                        ProgAddress = 0;
                        AIterations = 5;
                        ProgTimeSet();
                        AAutomate++;
                    }
                    else if (ConnectionControl.Connection.F_EraseFlashError)
                    {
                        str = "CPU reported error: Erase Error 0x" + ConnectionControl.Connection.ErrorNum.ToString("X2");
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else if (ProgTimePassed(3500))
                    {
                        // The erase is resent up to four more times, 3.5 s apart, then the run
                        // ends in 101.
                        if (--AIterations != 0)
                        {
                            SendCmd(ACmd1830_Erase);
                            ProgTimeSet();
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                    }
                    break;
                case 5: //7. Data Send and Wait for programming
                    if (ConnectionControl.Connection.F_WriteDataAck && ConnectionControl.Connection.WriteDataAddress == ProgAddress)
                    {
                        ProgAddress += 128;
                        // Offsets 4096 to 12287 are never written: the line after 3968 is 12288.
                        // Progress stays red until ProgAddress is past that gap.
                        if (ProgAddress == 4096)
                            ProgAddress = 12288;
                        if (ProgAddress < S19.Application.AppCodeSize)//send next data
                        {
                            ShowPercent(ProgAddress, S19.Application.AppCodeSize, ProgAddress < 12288);
                            ConnectionControl.Connection.WriteDataAddress = 0xFFFFFFFF;
                            ConnectionControl.Connection.F_WriteDataAck = false;
                            Send1830DataLine(ProgAddress);
                            AIterations = 5;
                            ProgTimeSet();
                        }
                        else//cycle finished continue with finish
                        {
                            richTextBoxProgress.AppendText(" Complete" + Environment.NewLine + "Exiting programming mode...");
                            SendCmd(ACmd1830_Exit);
                            AIterations = 5;
                            ProgTimeSet();
                            AAutomate++;
                        }
                    }
                    else if (ConnectionControl.Connection.F_ProgFlashNotErased)
                    {
                        str = "Error: memory not erased prior programming";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    else if (ConnectionControl.Connection.F_ProgFlashProtected)
                    {
                        str = "Error: memory area at 0x" + ProgAddress.ToString("X8") + " is write-protected";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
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
                    else if (ProgTimePassed(3000))
                    {
                        if (--AIterations != 0)
                        {
                            Send1830DataLine(ProgAddress);
                            ProgTimeSet();
                        }
                        else
                        {
                            // After five sends of the same line, the whole process restarts from
                            // state 0, including the device switch and erase.
                            AAutomate = 0;
                        }
                    }
                    break;
                case 6: //8. Programming End Check
                    if (ConnectionControl.Connection.F_ProgExited)
                    {
                        str = "Application update complete";
                        richTextBoxProgress.AppendText(" Success" + Environment.NewLine + str + Environment.NewLine);
                        ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    if (ProgTimePassed(3000))
                    {
                        if (--AIterations != 0)
                        {
                            SendCmd(ACmd1830_Exit);
                            ProgTimeSet();
                        }
                        else
                        {
                            AAutomate = 101;
                        }
                    }
                    break;
                case 10: //3-Wire To CAN Bus Connection Step 1 - 2. Prepare for programming
                    // Clears the CAN support flags before probing. A reply of 0xEA 0x39, 0x3A or
                    // 0x3B sets a support flag through Code1830DecodeReply.
                    LocalBusPacket.F_CANBusSupport128Ack = false;
                    LocalBusPacket.F_CANBusSupportAck = false;
                    SendCmd(ACmd1830_ToCANBusProg);
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 11: //3-Wire To CAN Bus Connection Step 2 - 4. Connection check
                    if (LocalBusPacket.F_CANBusSupportAck)
                    {
                        richTextBoxProgress.AppendText(" Connected to CAN Bus Host Controller");
                        str = "No direct connection to IS1001 board detected." + "\r\n" +
                            "CAN Bus Host Controller was detected instead." + "\r\n" +
                            "CAN Bus Host Controller supports programming IS1001 boards via CAN bus." + "\r\n" + "\r\n" +
                            "Perform IS1001 board programming via CAN bus?" + "\r\n" +
                            "(IS1001 serial number will be required to address the board).";
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        if (MessageBox.Show(str, "Application Update - No Direct Connection", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The serial dialog in state 12 opens empty for the first attempt;
                            // later returns to state 12 keep the last serial.
                            LocalBusPacket.StreamCommand.SerialNum = 0;
                            AAutomate = 12;
                        }
                        else  AAutomate = 102;
                    }
                    else if (LocalBusPacket.F_3WireSupportAck)
                    {
                        richTextBoxProgress.AppendText(" Connected to 3-Wire Controller");
                        str = "No direct connection to IS1001 board detected." + "\r\n" +
                            "3-Wire Controller was detected instead." + "\r\n" +
                            "3-Wire Controller supports programming IS1001 boards via 3-Wire line." + "\r\n" + "\r\n" +
                            "Perform IS1001 board programming via 3-Wire line?" + "\r\n" +
                            "(3-Wire Bridge Board serial number will be required to address the IS1001 unit).";
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        if (MessageBox.Show(str, "Application Update - No Direct Connection", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            LocalBusPacket.StreamCommand.BridgeBoardSerialNum = 0;
                            AAutomate = 32;
                            ProgTimeSet();
                        }
                        else  AAutomate = 102;
                    }
                    else if (ProgTimePassed(3000))
                    {
                        if (--AIterations != 0)
                            AAutomate = 1; //Restart from point 1
                        else
                            AAutomate = 100;
                    }
                    break;
                case 12: //CAN Bus Part 1. Serial Number Add
                    FSerial = new FormSerial();
                    FSerial.SerialText1 = "Serial Number provided below";
                    FSerial.SerialText2 = "will address the IS1001 board to be reprogrammed.";
                    FSerial.SerialNumber = LocalBusPacket.StreamCommand.SerialNum;
                    if (FSerial.ShowDialog() != DialogResult.OK)
                    {
                        AAutomate = 102;
                        break;
                    }
                    // Serials outside 1-9999 are treated like a cancel, although the 14-bit header
                    // field could carry up to 16383.
                    if (FSerial.SerialNumber < 1 || FSerial.SerialNumber > 9999)
                    {
                        AAutomate = 102;
                        break;
                    }
                    LocalBusPacket.StreamCommand.SerialNum = FSerial.SerialNumber;
                    AAutomate++;
                    break;
                case 13: //CAN Bus Part 2. Get Device Info
                    richTextBoxProgress.AppendText(Environment.NewLine + "Connecting to S/N " + LocalBusPacket.StreamCommand.SerialNum.ToString("D4") + " via CAN Bus...");
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 14: //CAN Bus Part 3. Get Device Info
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.SubNumber = 0; //reserved
                    // Command 1 asks the target for device info; the reply must be message 1.
                    LocalBusPacket.StreamCommand.Command = 1;
                    Send1830CANBusCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 15: //CAN Bus Part 4. Get Device Info
                    if (LocalBusPacket.F_StreamReceived && LocalBusPacket.StreamMessage.Message == 1)
                    {
                        richTextBoxProgress.AppendText(" Connected to IS1001 S/N " + LocalBusPacket.StreamCommand.SerialNum.ToString("D4"));
                        richTextBoxProgress.AppendText(Environment.NewLine + "Erasing memory...");
                        AIterations = 3;
                        AAutomate++;
                        break;
                    }
                    if (ProgTimePassed(3000))
                    {
                        // Three sends in all; then state 103 reports the serial as silent and
                        // returns to serial entry.
                        if (--AIterations == 0)
                        {
                            AAutomate = 103;
                            break;
                        }
                        AAutomate--;
                    }
                    break;
                case 16: //CAN Bus Part 5. Erase Flash
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.SubNumber = 0; //reserved
                    // Command 2 asks the target to erase; its reply is message 2 with a status.
                    LocalBusPacket.StreamCommand.Command = 2;
                    Send1830CANBusCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 17: //CAN Bus Part 6. Erase Flash
                    if (LocalBusPacket.F_StreamReceived && LocalBusPacket.StreamMessage.Message == 2)
                    {
                        // Erase reply data: [1] means success and [2, code] a flash error.
                        // Anything else waits for the timeout.
                        if (LocalBusPacket.StreamMessage.DataLength == 1 && LocalBusPacket.StreamData[0] == 1)
                        {
                            richTextBoxProgress.AppendText(" Erased" + Environment.NewLine + "Updating application...");
                            progressBarProgress.Style = ProgressBarStyle.Blocks;
                            ShowPercent(0, S19.Application.AppCodeSize, true);
                            ProgBlockNumber = 0;
                            ProgAddress = 0;
                            AIterations = 10;
                            AAutomate++;
                            break;
                        }
                        if (LocalBusPacket.StreamMessage.DataLength == 2 && LocalBusPacket.StreamData[0] == 2)
                        {
                            richTextBoxProgress.AppendText(" Flash Error");
                            str = "Flash error detected. Error code: " + LocalBusPacket.StreamData[1].ToString();
                            richTextBoxProgress.AppendText(Environment.NewLine + str);
                            MainForm.F_CommToAppProg = false;
                            buttonProg.Enabled = true;
                            MessageBox.Show(str, "Application Update - Flash Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    // AIterations 3 is checked before it is decremented, which gives four sends;
                    // then the run goes back to state 13 to reconnect.
                    if (ProgTimePassed(3500))
                    {
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            richTextBoxProgress.AppendText(" Not Responding");
                            AAutomate = 13;
                        }
                        break;
                    }
                    break;
                case 18: //CAN Bus Part 7. Send Block of Firmware
                    // When the host acknowledged 128-byte support, the whole line goes out in one
                    // command and only the CRC block follows.
                    if (LocalBusPacket.F_CANBusSupport128Ack)
                    {
                        ProgBlockNumber = 0;
                        Send1830CANBusDataLine128(ProgAddress);
                    }
                    else
                    {
                        Send1830CANBusDataLine(ProgAddress, ProgBlockNumber);
                    }
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 19: //CAN Bus Part 8. Wait For Reply
                    if (LocalBusPacket.F_StreamReceived)
                    {
                        if (LocalBusPacket.F_CANBusSupport128Ack)
                        {
                            // In 128-byte mode the line ack is message 3 with sub number 15. The
                            // CRC block (block 16) is sent next.
                            if (ProgBlockNumber == 0
                                && LocalBusPacket.StreamMessage.SubNumber == 15
                                && LocalBusPacket.StreamMessage.Message == 3)
                            {
                                ProgBlockNumber = 16;
                                Send1830CANBusDataLine(ProgAddress, ProgBlockNumber);
                                AIterations = 10;
                                ProgTimeSet();
                                break;
                            }
                        }
                        else
                        {
                            // In 8-byte mode each block's ack must echo its sub number. After
                            // block 15 is acked, block 16 (the CRC block) is sent.
                            if (ProgBlockNumber < 16
                                && LocalBusPacket.StreamMessage.Message == 3
                                && LocalBusPacket.StreamMessage.SubNumber == ProgBlockNumber)
                            {
                                ProgBlockNumber++;
                                Send1830CANBusDataLine(ProgAddress, ProgBlockNumber);
                                AIterations = 10;
                                ProgTimeSet();
                                break;
                            }
                        }
                        // Reply to the CRC block: status 1 ok, 2 not erased, 3 access denied, 4
                        // flash error with code, 5 CRC error, 6 address error. Statuses 2, 3 and 6
                        // go back to reconnect at state 13, and 5 resends the whole line from
                        // block 0.
                        if (ProgBlockNumber == 16
                            && LocalBusPacket.StreamMessage.Message == 4)
                        {
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 1)
                            {
                                ProgAddress += 128;
                                ProgBlockNumber = 0;
                                // Skips 4096-12287 as on the direct path.
                                if (ProgAddress == 4096)
                                    ProgAddress = 12288;
                                ShowPercent(ProgAddress, S19.Application.AppCodeSize, ProgAddress < 12288);
                                if (ProgAddress < S19.Application.AppCodeSize)
                                {
                                    AIterations = 10;
                                    // Back to state 18 for the next line from block 0.
                                    AAutomate--;
                                    break;
                                }
                                richTextBoxProgress.AppendText(" Complete" + Environment.NewLine + "Exiting proggramming mode...");
                                AIterations = 10;
                                AAutomate++;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 2)
                            {
                                richTextBoxProgress.AppendText(" Error: Flash Not Erased");
                                AAutomate = 13;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 3)
                            {
                                richTextBoxProgress.AppendText(" Error: Memory Access Denied");
                                AAutomate = 13;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 2
                                && LocalBusPacket.StreamData[0] == 4)
                            {
                                richTextBoxProgress.AppendText(" Flash Error");
                                str = "Flash error detected. Error code: " + LocalBusPacket.StreamData[1].ToString();
                                richTextBoxProgress.AppendText(Environment.NewLine + str);
                                MainForm.F_CommToAppProg = false;
                                buttonProg.Enabled = true;
                                MessageBox.Show(str, "Application Update - Flash Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 5)
                            {
                                richTextBoxProgress.AppendText(" CRC Error" + Environment.NewLine);
                                ProgBlockNumber = 0;
                                AIterations = 10;
                                AAutomate--;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 6)
                            {
                                richTextBoxProgress.AppendText(" Address Error" + Environment.NewLine);
                                AAutomate = 13;
                                break;
                            }
                        }
                    }
                    // Each 3 s timeout resends from state 18. AIterations starts at 10, and once
                    // it is below 5 the line restarts from block 0 rather than the current block.
                    // When no tries are left, the run reconnects at state 13.
                    if (ProgTimePassed(3000))
                    {
                        if (AIterations < 5)
                            ProgBlockNumber = 0; //restart from block 0, no indication of transmission
                        if (AIterations != 0)
                        {
                            AIterations--;
                            AAutomate--;
                        }
                        else
                        {
                            AAutomate = 13;
                        }
                    }
                    break;
                case 20: //CAN Bus Part 9. Exit programming
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.SubNumber = 0;
                    // Command 0 ends programming; a reply of message 0 confirms it.
                    LocalBusPacket.StreamCommand.Command = 0;
                    Send1830CANBusCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 21: //CAN Bus Part 10. Confirm success
                    if (LocalBusPacket.F_StreamReceived && LocalBusPacket.StreamMessage.Message == 0)
                    {
                        richTextBoxProgress.AppendText(" Success");
                        AAutomate++;
                        break;
                    }
                    if (ProgTimePassed(3000))
                    {
                        if (--AIterations == 0)
                        {
                            richTextBoxProgress.AppendText(" Not Responding");
                            AAutomate = 13;
                            break;
                        }
                        AAutomate--;
                    }
                    break;
                case 22: //CAN Bus Part 11. Finish
                    str = "Application update complete";
                    richTextBoxProgress.AppendText(Environment.NewLine);
                    ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                // Waits 2 s before the serial dialog. After 104 or 105 the run returns here with
                // the last bridge serial prefilled.
                case 32: //3W To QB Part 2. Wait and open subroutine address entry window
                    if (ProgTimePassed(2000))
                    {
                        F3WSerial = new Form3WireSerial();
                        F3WSerial.SerialText1 = "Serial Number provided below";
                        F3WSerial.SerialText2 = "will address the IS1001 board to be reprogrammed.";
                        F3WSerial.SerialNumber = LocalBusPacket.StreamCommand.BridgeBoardSerialNum;
                        if (F3WSerial.ShowDialog() != DialogResult.OK)
                        {
                            AAutomate = 102;
                            break;
                        }
                        if (F3WSerial.SerialNumber < 1)
                        {
                            AAutomate = 102;
                            break;
                        }
                        LocalBusPacket.StreamCommand.BridgeBoardSerialNum = F3WSerial.SerialNumber;
                        AAutomate++;
                    }
                    break;
                case 33: //3W To QB Part 3. Get QB Firmware - Initialization
                    richTextBoxProgress.AppendText(Environment.NewLine + "Connecting to " + SerialNumber4BytesToString(LocalBusPacket.StreamCommand.BridgeBoardSerialNum) + " via 3-Wire Line...");
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 34: //3W To QB Part 4. Get QB Firmware - Send Command
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.Command = 1;
                    // Only 0x1830 is accepted on the 3-wire path, addressed with sub number 1.
                    if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001)
                        LocalBusPacket.StreamCommand.SubNumber = 1;
                    else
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
                    Send18303WireCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 35: //3W To QB Part 5. Get QB Firmware - Receive Reply
                    if (LocalBusPacket.F_StreamReceived && S19.Application.AppCode == (ushort)EDeviceFirmware.ftIS1001 && LocalBusPacket.StreamMessage.Message == 1)
                    {
                        richTextBoxProgress.AppendText(" Connected to IS1001 at QBridge " + SerialNumber4BytesToString(LocalBusPacket.StreamCommand.BridgeBoardSerialNum));
                        richTextBoxProgress.AppendText(Environment.NewLine + "Erasing memory...");
                        AIterations = 3;
                        AAutomate++;
                        break;
                    }
                    // A 0x41 0x0F reply means the bridge serial is not present in the
                    // configuration, which leads to state 105.
                    if (ConnectionControl.Connection.F_TargetNotFound)
                    {
                        AAutomate = 105;
                        break;
                    }
                    if (ProgTimePassed(3000))
                    {
                        if (--AIterations == 0)
                        {
                            AAutomate = 104;
                            break;
                        }
                        AAutomate--;
                    }
                    break;
                case 36: //3W To QB Part 6. Erase QB SPI Flash
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.SubNumber = 1;
                    LocalBusPacket.StreamCommand.Command = 2;
                    Send18303WireCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 37: //3W To QB Part 7. Erase QB SPI Flash
                    if (LocalBusPacket.F_StreamReceived && LocalBusPacket.StreamMessage.Message == 2)
                    {
                        if (LocalBusPacket.StreamMessage.DataLength == 1 && LocalBusPacket.StreamData[0] == 1)
                        {
                            richTextBoxProgress.AppendText(" Erased" + Environment.NewLine + "Updating application...");
                            progressBarProgress.Style = ProgressBarStyle.Blocks;
                            ShowPercent(0, S19.Application.AppCodeSize, true);
                            ProgBlockNumber = 0;
                            ProgAddress = 0;
                            // On this path lines get three tries, not ten.
                            AIterations = 3;
                            AAutomate++;
                            break;
                        }
                        if (LocalBusPacket.StreamMessage.DataLength == 2 && LocalBusPacket.StreamData[0] == 2)
                        {
                            richTextBoxProgress.AppendText(" Flash Error");
                            str = "Flash error detected. Error code: " + LocalBusPacket.StreamData[1].ToString();
                            richTextBoxProgress.AppendText(Environment.NewLine + str);
                            MainForm.F_CommToAppProg = false;
                            buttonProg.Enabled = true;
                            MessageBox.Show(str, "Application Update - Flash Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    if (ProgTimePassed(3500))
                    {
                        if (--AIterations != 0)
                        {
                            AAutomate--;
                            break;
                        }
                        else
                        {
                            richTextBoxProgress.AppendText(" Not Responding");
                            AAutomate = 33;
                        }
                        break;
                    }
                    break;
                case 38: //3W To QB Part 8. Send Block of Firmware
                    Send18303WireDataLine(ProgAddress, ProgBlockNumber);
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 39: //3W To QB Part 9. Wait For Reply
                    if (LocalBusPacket.F_StreamReceived)
                    {
                        if (ProgBlockNumber < 8
                            && LocalBusPacket.StreamMessage.Message == 3
                            && LocalBusPacket.StreamMessage.SubNumber == ProgBlockNumber)
                        {
                            ProgBlockNumber++;
                            // The next block is sent right here, staying in state 39.
                            Send18303WireDataLine(ProgAddress, ProgBlockNumber);
                            AIterations = 3;
                            ProgTimeSet();
                            break;
                        }
                        if (ProgBlockNumber == 8
                            && LocalBusPacket.StreamMessage.Message == 4)
                        {
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 1)
                            {
                                ProgAddress += 128;
                                ProgBlockNumber = 0;
                                if (ProgAddress == 4096)
                                    ProgAddress = 12288;
                                ShowPercent(ProgAddress, S19.Application.AppCodeSize, ProgAddress < 12288);
                                if (ProgAddress < S19.Application.AppCodeSize)
                                {
                                    // The next line goes out from state 39 directly; state 38 is
                                    // only revisited after a retry.
                                    Send18303WireDataLine(ProgAddress, ProgBlockNumber);
                                    AIterations = 3;
                                    ProgTimeSet();
                                    break;
                                }
                                richTextBoxProgress.AppendText(" Complete" + Environment.NewLine + "Exiting proggramming mode...");
                                AIterations = 3;
                                AAutomate++;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 2)
                            {
                                richTextBoxProgress.AppendText(" Flash Not Erased");
                                AAutomate = 33;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 3)
                            {
                                richTextBoxProgress.AppendText(" Memory Access Denied");
                                AAutomate = 33;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 2
                                && LocalBusPacket.StreamData[0] == 4)
                            {
                                richTextBoxProgress.AppendText(" Flash Error");
                                str = "Flash error detected. Error code: " + LocalBusPacket.StreamData[1].ToString();
                                richTextBoxProgress.AppendText(Environment.NewLine + str);
                                MainForm.F_CommToAppProg = false;
                                buttonProg.Enabled = true;
                                MessageBox.Show(str, "Application Update - Flash Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 5)
                            {
                                // A CRC error resends the line from block 0 while tries remain.
                                if (--AIterations != 0)
                                {
                                    ProgBlockNumber = 0;
                                    AAutomate--;
                                    break;
                                }
                                richTextBoxProgress.AppendText(" CRC Error");
                                AAutomate = 33;
                                break;
                            }
                            if (LocalBusPacket.StreamMessage.DataLength == 1
                                && LocalBusPacket.StreamData[0] == 6)
                            {
                                richTextBoxProgress.AppendText(" Address Error");
                                AAutomate = 33;
                                break;
                            }
                        }
                    }
                    if (ProgTimePassed(3100))
                    {
                        // AIterations never exceeds 3 on this path, so every timeout restarts the
                        // line from block 0.
                        if (--AIterations < 5)
                            ProgBlockNumber = 0; //restart from block 0, no indication of transmission
                        if (AIterations != 0)
                        {
                            AAutomate--;
                        }
                        else
                        {
                            richTextBoxProgress.AppendText(" Not Responding");
                            AAutomate = 33;
                        }
                    }
                    break;
                case 40: //3W To QB Part 10. Exit programming
                    LocalBusPacket.StreamCommand.DataLength = 0;
                    LocalBusPacket.StreamCommand.SubNumber = 1;
                    LocalBusPacket.StreamCommand.Command = 0;
                    Send18303WireCmd();
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 41: //3W To QB Part 11. Confirm success
                    if (LocalBusPacket.F_StreamReceived && LocalBusPacket.StreamMessage.Message == 0)
                    {
                        richTextBoxProgress.AppendText(" Success");
                        AAutomate++;
                        break;
                    }
                    if (ProgTimePassed(3000))
                    {
                        if (--AIterations == 0)
                        {
                            richTextBoxProgress.AppendText(" Not Responding");
                            AAutomate = 33;
                            break;
                        }
                        AAutomate--;
                    }
                    break;
                case 42: //3W To QB Part 12. Finish
                    str = "Application update complete";
                    richTextBoxProgress.AppendText(Environment.NewLine);
                    ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                    MainForm.F_CommToAppProg = false;
                    buttonProg.Enabled = true;
                    MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                case 100:
                    {
                        str = "Reader not responding, process terminated";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - No Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                case 101:
                    {
                        str = "Reader stopped responding, process terminated";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Lost Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                case 102:
                    {
                        str = "Programming cancelled by user";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                case 103: //CAN Bus Part failed
                    str = "S/N " + LocalBusPacket.StreamCommand.SerialNum.ToString("D4") + " not responding";
                    richTextBoxProgress.AppendText(str);
                    str = str + " via CAN Bus";
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    labelPercent.Text = "";
                    MessageBox.Show(str, "Application Update - No Connection via CAN Bus", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Back to serial entry, with the same serial prefilled.
                    AAutomate = 12;
                    break;
                case 104: //3W To QB Part 11. Failed
                    str = " not responding";
                    richTextBoxProgress.AppendText(str);
                    str = "Bridge Board " + SerialNumber4BytesToString(LocalBusPacket.StreamCommand.BridgeBoardSerialNum) + str + " via 3-Wire Line";
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    labelPercent.Text = "";
                    MessageBox.Show(str, "Application Update - No Connection via 3-Wire Line", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Back to the bridge serial dialog after the 2 s wait in state 32.
                    AAutomate = 32;
                    break;
                case 105: //3W To QB Part 11. Failed
                    str = " not present in configuration";
                    richTextBoxProgress.AppendText(str);
                    str = "Bridge Board " + SerialNumber4BytesToString(LocalBusPacket.StreamCommand.BridgeBoardSerialNum) + str;
                    progressBarProgress.Style = ProgressBarStyle.Blocks;
                    ShowPercent(0, S19.Application.AppCodeSize, false);
                    labelPercent.Text = "";
                    MessageBox.Show(str, "Application Update - Incorrect Serial Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AAutomate = 32;
                    break;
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
