/*
 * Decodes replies for application codes 0x1830-0x1832. Code1830ParseReply frames bytes of the form
 * 0x5A, length, payload, 0x0D across ticks. Code1830DecodeReply then sets ConnectionControl or
 * LocalBusPacket flags by payload length and leading bytes. Bus stream replies are unpacked into
 * LocalBusPacket.StreamMessage and StreamData for the CAN and 3-wire paths of Code1830Prog.
 */
using System.Windows.Forms;

namespace CylaVan
{
    public partial class FormAppProg : Form
    {
        /// <summary>
        /// Tests run in order and the first match returns; payloads that match nothing are ignored.
        /// </summary>
        private void Code1830DecodeReply(int ALength)
        {
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x15 && Prog1830_MessageBuffer[1] == 0xF4)
            {
                ConnectionControl.Connection.F_ConnAck = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x4E && Prog1830_MessageBuffer[1] == 0xFA)
            {
                ConnectionControl.Connection.F_EraseAck = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x4F)
            {
                ConnectionControl.Connection.F_EraseFlashError = true;
                ConnectionControl.Connection.ErrorNum = Prog1830_MessageBuffer[1];
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x24 && Prog1830_MessageBuffer[1] == 0x22)
            {
                ConnectionControl.Connection.F_ProgFlashNotErased = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x24 && Prog1830_MessageBuffer[1] == 0x32)
            {
                ConnectionControl.Connection.F_ProgFlashProtected = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x25)
            {
                ConnectionControl.Connection.F_ProgFlashError = true;
                ConnectionControl.Connection.ErrorNum = Prog1830_MessageBuffer[1];
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0xE7 && Prog1830_MessageBuffer[1] == 0xF9)
            {
                ConnectionControl.Connection.F_ProgExited = true;
                return;
            }
            // The 6-byte write acknowledgement carries the written address big-endian in bytes
            // 2-5. Code1830Prog accepts it only if it equals ProgAddress.
            if (ALength == 6 && Prog1830_MessageBuffer[0] == 0x24 && Prog1830_MessageBuffer[1] == 0x12)
            {
                ConnectionControl.Connection.F_WriteDataAck = true;
                uint addr = 0;
                addr = Prog1830_MessageBuffer[2];
                addr <<= 8;
                addr += Prog1830_MessageBuffer[3];
                addr <<= 8;
                addr += Prog1830_MessageBuffer[4];
                addr <<= 8;
                addr += Prog1830_MessageBuffer[5];
                ConnectionControl.Connection.WriteDataAddress = addr;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0xEA && Prog1830_MessageBuffer[1] == 0x39)
            {
                LocalBusPacket.F_CANBusSupportAck = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0xEA && Prog1830_MessageBuffer[1] == 0x3A)
            {
                LocalBusPacket.F_3WireSupportAck = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0xEA && Prog1830_MessageBuffer[1] == 0x3B)
            {
                LocalBusPacket.F_CANBusSupport128Ack = true;
                return;
            }
            // CAN stream reply: 3 header bytes then 0 to 8 data bytes. The header packs a 6-bit
            // message, a 4-bit sub number split over bytes 2 and 3, and a 14-bit serial, the same
            // layout Send1830CANBusCmd builds. For example, header 0D 44 D2 gives message 3, sub 5
            // and serial 1234.
            if (ALength >= 5 && ALength <= 13 && Prog1830_MessageBuffer[0] == 0x41 && Prog1830_MessageBuffer[1] == 0x0C)
            {
                int i;
                int l;
                l = ALength - 5;
                LocalBusPacket.StreamMessage.DataLength = (byte)l;
                LocalBusPacket.StreamMessage.Message = (byte)(Prog1830_MessageBuffer[2] >> 2);
                LocalBusPacket.StreamMessage.SubNumber = (byte)(Prog1830_MessageBuffer[2] & 3);
                LocalBusPacket.StreamMessage.SubNumber <<= 2;
                LocalBusPacket.StreamMessage.SubNumber |= (byte)(Prog1830_MessageBuffer[3] >> 6);
                LocalBusPacket.StreamMessage.SerialNum = (ushort)(Prog1830_MessageBuffer[3] & 0x3F);
                LocalBusPacket.StreamMessage.SerialNum <<= 8;
                LocalBusPacket.StreamMessage.SerialNum |= Prog1830_MessageBuffer[4];
                if (l != 0)
                {
                    for (i = 0; i < l; i++)
                        LocalBusPacket.StreamData[i] = Prog1830_MessageBuffer[i + 5];
                }
                LocalBusPacket.F_StreamReceived = true;
                return;
            }
            // 3-wire stream reply: one header byte holding a 3-bit message over a 5-bit sub
            // number, then ALength - 3 data bytes.
            if (ALength >= 3 && Prog1830_MessageBuffer[0] == 0x41 && Prog1830_MessageBuffer[1] == 0x0E)
            {
                int i;
                int l;
                l = ALength - 3;
                LocalBusPacket.StreamMessage.DataLength = (byte)l;
                LocalBusPacket.StreamMessage.Message = (byte)(Prog1830_MessageBuffer[2] >> 5);
                LocalBusPacket.StreamMessage.SubNumber = (byte)(Prog1830_MessageBuffer[2] & 0x1F);
                if (l != 0)
                {
                    for (i = 0; i < l; i++)
                        LocalBusPacket.StreamData[i] = Prog1830_MessageBuffer[i + 3];
                }
                LocalBusPacket.F_StreamReceived = true;
                return;
            }
            if (ALength == 2 && Prog1830_MessageBuffer[0] == 0x41 && Prog1830_MessageBuffer[1] == 0x0F)
            {
                ConnectionControl.Connection.F_TargetNotFound = true;
                return;
            }
        }

        /// <summary>
        /// Index 1 expects a length byte of 5 to 16 that counts the whole frame: 0x5A, length,
        /// payload, 0x0D. MessageLength = length - 1 is the position where 0x0D must arrive, and
        /// the payload passed on is length - 3 bytes. For example, 5A 05 15 F4 0D decodes 15 F4 as
        /// a connect acknowledgement.
        /// </summary>
        private void Code1830ParseReply(int ALen)
        {
            if (ALen > 0)
            {
                for (int i = 0; i < ALen; i++)
                {
                    byte b;
                    b = CommRecBuf[i];
                    if (Prog1830_MessageIndex == 1)
                    {
                        if (b >= 0x05 && b <= 0x10)
                        {
                            Prog1830_MessageLength = b - 1;
                            Prog1830_MessageIndex++;
                            continue;
                        }
                        // A bad length falls through, so the same byte is tested as a start byte.
                        Prog1830_MessageIndex = 0;
                    }
                    else if (Prog1830_MessageIndex > 1)
                    {
                        if (Prog1830_MessageIndex < Prog1830_MessageLength)
                        {
                            Prog1830_MessageBuffer[Prog1830_MessageIndex - 2] = b;
                            Prog1830_MessageIndex++;
                            continue;
                        }
                        // Only 0x0D at the expected position completes a frame. Otherwise the
                        // frame is dropped and the byte is retried as a start byte below.
                        if (b == 0x0D)
                        {
                            Code1830DecodeReply(Prog1830_MessageLength - 2);
                            Prog1830_MessageIndex = 0;
                            continue;
                        }
                        Prog1830_MessageIndex = 0;
                    }
                    if (b == 0x5A)
                        Prog1830_MessageIndex = 1;
                }
            }
        }
    }
}
