/*
 * Programs application codes 0x1820 and 0x1821 using fixed frames. Code1820Prog sends a switch
 * command, waits a second, connects and asks for memory access. It then uploads the whole image in
 * 128-byte lines from offset 0, each acknowledged with its own address, and finally tells the
 * device to program, estimating progress from elapsed time while the device writes.
 * Code1820ParseReply matches incoming bytes against fixed 5-byte replies and a 9-byte write
 * acknowledgement and sets flags in ConnectionControl.Connection for the state machine to read.
 */
using System;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Accumulates bytes in AppProgLineBuffer until a known reply is complete. A frame starts
        /// with 0x5A. A second byte of 0x05 marks a 5-byte reply matched against fixed patterns;
        /// 0x09 marks a 9-byte write acknowledgement whose bytes 4-7 are the written address. Any
        /// mismatch empties the buffer, and the next byte is tried as a fresh start.
        /// </summary>
        private void Code1820ParseReply(int ALen)
        {
            if (ALen > 0)
            {
                for (int i = 0; i < ALen; i++)
                {
                    AppProgLineBuffer[AppProgLineLen++] = CommRecBuf[i];
                    // Checked after every byte, so a stray byte is discarded at once and only a
                    // 0x5A start is kept.
                    if (AppProgLineBuffer[0] != 0x5A)
                    {
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineLen < 2)
                        continue;
                    if (AppProgLineBuffer[1] != 0x05 && AppProgLineBuffer[1] != 0x09)
                    {
                        AppProgLineLen = 0;
                        continue;
                    }
                    // Once five bytes are held, each fixed pattern below sets one flag and empties
                    // the buffer.
                    if (AppProgLineLen < 5)
                        continue;
                    if (AppProgLineBuffer[2] == 0x15 && AppProgLineBuffer[3] == 0xF4 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ConnAck = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x51 && AppProgLineBuffer[3] == 0xAC && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_AccessAck = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x12 && AppProgLineBuffer[3] == 0x93 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_StartProgAck = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x3B && AppProgLineBuffer[3] == 0x08 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ProgComplete = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x3B && AppProgLineBuffer[3] == 0x18 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ProgCancelledHeaderFail = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x3B && AppProgLineBuffer[3] == 0x28 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ProgCancelledNameFail = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x3B && AppProgLineBuffer[3] == 0x38 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ProgCancelledCodeFail = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineBuffer[2] == 0x3B && AppProgLineBuffer[3] == 0x48 && AppProgLineBuffer[4] == 0x0D)
                    {
                        ConnectionControl.Connection.F_ProgCancelledEepromFail = true;
                        AppProgLineLen = 0;
                        continue;
                    }
                    // A 5-byte frame not matched above is discarded unless it is the longer 0x09
                    // kind, which keeps collecting up to nine bytes.
                    if (AppProgLineBuffer[1] != 0x09)
                    {
                        AppProgLineLen = 0;
                        continue;
                    }
                    if (AppProgLineLen < 9)
                        continue;
                    // The address bytes are big-endian. Code1820Prog compares the result with the
                    // offset it sent. A 9-byte frame that does not match is discarded on the next
                    // line.
                    if (AppProgLineBuffer[2] == 0x24 && AppProgLineBuffer[3] == 0x12 && AppProgLineBuffer[8] == 0x0D)
                    {
                        ConnectionControl.Connection.F_WriteDataAck = true;
                        uint addr = 0;
                        addr = AppProgLineBuffer[4];
                        addr <<= 8;
                        addr += AppProgLineBuffer[5];
                        addr <<= 8;
                        addr += AppProgLineBuffer[6];
                        addr <<= 8;
                        addr += AppProgLineBuffer[7];
                        ConnectionControl.Connection.WriteDataAddress = addr;
                    }
                    AppProgLineLen = 0;
                }
            }
        }

        /// <summary>
        /// 139-byte frame: 0xA5, length 0x8B (139), two fixed bytes, address high byte first, 128
        /// image bytes, CRC of address and data (bytes 4-135), then 0x0D. The address sent is the
        /// plain image offset.
        /// </summary>
        private void Send1820DataLine(uint AAddress)
        {
            ushort CRC = 0; //Init CRC value
            byte i;
            byte d;

            ConnectionControl.SendCommand[0] = 0xA5; //Command
            ConnectionControl.SendCommand[1] = 0x8B; //Length
            ConnectionControl.SendCommand[2] = 0x63; //Access Code
            ConnectionControl.SendCommand[3] = 0x1E; //Command Code, Write Data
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
        }

        /// <summary>
        /// States: 0 initialises, 1-4 switch, connect and request access, 10-11 upload, 12-13 wait
        /// while the device programs, 14 reports success. State 100 retries the connect sequence up
        /// to three times in all, and 101 ends on silence. Returns false to end the run.
        /// </summary>
        private bool Code1820Prog()
        {
            string str;
            switch (AAutomate)
            {
                case 0: //1. Program initialization
                    ResetCommControl();
                    richTextBoxProgress.Clear();
                    richTextBoxProgress.AppendText("Connecting to reader...");
                    progressBarProgress.Style = ProgressBarStyle.Marquee;
                    AIterations = 3;
                    AAutomate++;
                    break;
                case 1: //2. Prepare for programming
                    // The switch frame depends on the code; any other code ends the run here.
                    if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftMTS_MCcs7)
                        SendCmd(ACmd1820_ToProg);
                    else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftFS2020cs7)
                        SendCmd(ACmd1821_ToProg);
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
                    // The connect frame goes out one second after the switch command.
                    if (ProgTimePassed(1000))
                    {
                        if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftMTS_MCcs7)
                            SendCmd(ACmd1820_Connect);
                        else if (S19.Application.AppCode == (ushort)EDeviceFirmware.ftFS2020cs7)
                            SendCmd(ACmd1821_Connect);
                        ProgTimeSet();
                        AAutomate++;
                    }
                    break;
                case 3: //4. Connection check
                    if (ConnectionControl.Connection.F_ConnAck)
                    {
                        richTextBoxProgress.AppendText(" Connected" + Environment.NewLine + "Getting access to memory...");
                        SendCmd(ACmd1820_Access);
                        ProgTimeSet();
                        AAutomate++;
                    }
                    else if (ProgTimePassed(1000))
                    {
                        // Both connect and access timeouts go to 100, which restarts from state 1
                        // with one try fewer.
                        AAutomate = 100;
                    }
                    break;
                case 4: //5. Access to memory checking
                    if (ConnectionControl.Connection.F_AccessAck)
                    {
                        richTextBoxProgress.AppendText(" Access granted");
                        richTextBoxProgress.AppendText(Environment.NewLine + "Sending data to reader...");
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        // Upload starts at offset 0 and covers the whole image.
                        ProgAddress = 0;
                        AAutomate = 10;
                    }
                    else if (ProgTimePassed(1000))
                    {
                        AAutomate = 100;
                    }
                    break;
                case 10: //6. Download initialization
                    // WriteDataAddress is preset to 0xFFFFFFFF before each send, so an old
                    // acknowledgement cannot match the new line.
                    ConnectionControl.Connection.WriteDataAddress = 0xFFFFFFFF;
                    ConnectionControl.Connection.F_WriteDataAck = false;
                    Send1820DataLine(ProgAddress);
                    ProgTimeSet();
                    AAutomate++;
                    break;
                case 11: //7. Data send
                    // An ack counts only if the address it carries equals ProgAddress.
                    if (ConnectionControl.Connection.F_WriteDataAck && ConnectionControl.Connection.WriteDataAddress == ProgAddress)
                    {
                        ProgAddress += 128;
                        if (ProgAddress < S19.Application.AppCodeSize)//send next data
                        {
                            // The upload is shown as the first 80 percent of the bar: 64000 of
                            // 80000 bytes gives 51200 / 80000, shown as 64.0%.
                            ShowPercent((ProgAddress * 8) / 10, S19.Application.AppCodeSize, false);
                            ConnectionControl.Connection.WriteDataAddress = 0xFFFFFFFF;
                            ConnectionControl.Connection.F_WriteDataAck = false;
                            Send1820DataLine(ProgAddress);
                        }
                        else//cycle finished, start programming
                        {
                            richTextBoxProgress.AppendText(" Complete");
                            SendCmd(ACmd1820_Prog);
                            AAutomate++;
                        }
                        // Runs after both branches, so the timeout measures from the last send,
                        // whether that was the next line or the program command.
                        ProgTimeSet();
                    }
                    else if (ProgTimePassed(1000))
                    {
                        // There is no resend: one second without a matching ack ends the run.
                        AAutomate = 101;
                    }
                    break;
                case 12: //8. Programming check
                    if (ConnectionControl.Connection.F_StartProgAck)
                    {
                        richTextBoxProgress.AppendText(Environment.NewLine + "Updating application...");
                        ProgTimeSet();
                        AAutomate++;
                    }
                    else if (ProgTimePassed(1000))
                    {
                        AAutomate = 101;
                    }
                    break;
                case 13: //9. Wait for programming finished
                    // Each cancel flag set by the parser maps to its own message. All of them end
                    // the run with the bar reset.
                    if (ConnectionControl.Connection.F_ProgCancelledHeaderFail)//programming cancelled with header fail
                    {
                        str = "Error: application header not found";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        labelPercent.Text = "";
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ConnectionControl.Connection.F_ProgCancelledNameFail)//programming cancelled with name fail
                    {
                        str = "Error: application name mismatch";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        labelPercent.Text = "";
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ConnectionControl.Connection.F_ProgCancelledCodeFail)//programming cancelled with code fail
                    {
                        str = "Error: application code mismatch";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        labelPercent.Text = "";
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ConnectionControl.Connection.F_ProgCancelledEepromFail)//programming cancelled with eeprom fail
                    {
                        str = "Memory error";
                        richTextBoxProgress.AppendText(" Aborted" + Environment.NewLine + str + Environment.NewLine);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ShowPercent(0, S19.Application.AppCodeSize, false);
                        labelPercent.Text = "";
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (ConnectionControl.Connection.F_ProgComplete)//programming complete
                    {
                        ShowPercent(S19.Application.AppCodeSize, S19.Application.AppCodeSize, false);
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        ProgTimeSet();
                        AAutomate++;
                    }
                    else
                    {
                        uint ProgTimeOut;
                        // The allowed time grows with size: 80000 bytes gives 80000 / 10 + 10000 =
                        // 18000 ms.
                        ProgTimeOut = S19.Application.AppCodeSize / 10 + 10000;
                        if (ProgTimePassed(ProgTimeOut))
                        {
                            AAutomate = 101;
                        }
                        else
                        {
                            uint NewProgress;
                            // The estimate is 80 percent plus 2 bytes per elapsed ms, capped at
                            // the size. For 80000 bytes after 3000 ms that gives 64000 + 6000 =
                            // 70000, shown in red as 87.5%.
                            NewProgress = S19.Application.AppCodeSize * 8 / 10 + GetProgTimePassed() * 2;
                            if (NewProgress > S19.Application.AppCodeSize) NewProgress = S19.Application.AppCodeSize;
                            ShowPercent(NewProgress, S19.Application.AppCodeSize, true);
                        }
                    }
                    break;
                case 14: //10. Completed
                    // Waits 200 ms after completion before reporting success.
                    if (ProgTimePassed(200))
                    {
                        str = "Application update complete";
                        richTextBoxProgress.AppendText(" Success" + Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                    break;
                case 100:
                    // AIterations starts at 3, so there are three connect attempts in all, each
                    // going through the switch frame again.
                    if (--AIterations != 0)
                        AAutomate = 1;
                    else
                    {
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        str = "Reader not responding, process terminated";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - No Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;
                case 101:
                    {
                        progressBarProgress.Style = ProgressBarStyle.Blocks;
                        str = "Reader stopped responding, process terminated";
                        richTextBoxProgress.AppendText(Environment.NewLine + str + Environment.NewLine);
                        MainForm.F_CommToAppProg = false;
                        buttonProg.Enabled = true;
                        MessageBox.Show(str, "Application Update - Lost Connection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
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
