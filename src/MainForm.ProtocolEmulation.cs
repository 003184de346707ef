/*
 * Decodes two byte-stream framings, one byte per call. The first is a length-prefixed format
 * opened by 0xA4 and closed by 0x0D with a CRC-16; the second is an escaped format bracketed by
 * 0x02 and 0x03 with a CRC-8 check. Each decoder keeps its partial frame in static fields, so all
 * instances share the same in-progress frame, and passes a complete frame with a valid CRC to the
 * caller's callback. The escaped decoder also needs TimerTick to be called periodically: a start
 * byte arms FrameTimer, and once the ticks bring it to zero the next byte discards any partial
 * frame. A false return marks a byte received outside any frame.
 */
using System;

using System.Windows.Forms;
using System.Management;



namespace CylaVan
{
    internal class tCommProtocolClass
    {
        /// <summary>
        /// Caps both escaped-decoder buffers: bytes past 2048 in one frame are not stored, and a
        /// frame that fills a buffer is dropped at its end byte.
        /// </summary>
        private const int AgridentProtocolBufferSize = 2048;

        /// <summary>
        /// The position the next byte will take in the current length-prefixed frame, counting the
        /// 0xA4 as position 0; 0 means no frame is open.
        /// </summary>
        private static byte LowLevelMessageIndex = 0;
        private static byte LowLevelMessageLength = 0;
        /// <summary>
        /// The length byte is at most 255 and payload bytes land at positions 0 to length-3, so 256
        /// bytes are enough.
        /// </summary>
        private static byte[] LowLevelMessage = new byte[256];
        /// <summary>
        /// Running CRC-16 over the 0xA4, the length byte and the payload, restarted from 0 for each
        /// frame.
        /// </summary>
        private static ushort LowLevelMessageCRC = 0;
        /// <summary>
        /// Checksum carried in the frame, shifted in high byte first; because it is a ushort, two
        /// shifts of 8 push out any earlier value, so it needs no reset between frames.
        /// </summary>
        private static ushort LowLevelMessageReceivedCRC = 0;

        /// <summary>
        /// Remaining ticks before a partial escaped frame is abandoned; a start byte sets it to 20
        /// and TimerTick counts it down. Unlike the other state fields it belongs to the instance.
        /// </summary>
        private int FrameTimer;
        /// <summary>
        /// Holds every byte of the escaped frame as received, including the start, escape and end
        /// bytes.
        /// </summary>
        private static byte[] AgridentProtocolRawBuffer = new byte[AgridentProtocolBufferSize];
        /// <summary>
        /// Holds only the unescaped data bytes, including the trailing check byte.
        /// </summary>
        private static byte[] AgridentProtocolBuffer = new byte[AgridentProtocolBufferSize];
        /// <summary>
        /// Set after an unescaped 0x10, so the following byte is stored as data even if it is 0x02,
        /// 0x03 or 0x10.
        /// </summary>
        private static bool ControlToDataDesignator = false;
        private static int AgridentProtocolRawPointer = 0;
        private static int AgridentProtocolPointer = 0;
        /// <summary>
        /// CRC-8 seeded with 0xC8 at each start byte and fed every later byte up to the end byte;
        /// the frame is accepted only if the value is 0 when the end byte arrives.
        /// </summary>
        private static byte AgridentProtocolCRC = 0;

        /// <summary>
        /// Lowers FrameTimer by one per call and stops at zero.
        /// </summary>
        public void TimerTick()
        {
            {
                if (FrameTimer != 0)
                    FrameTimer--;
            }
        }

        /// <summary>
        /// Frame layout is A4, L, L-2 payload bytes, CRC high, CRC low, 0D. For L = 5 the frame is
        /// A4 05 p0 p1 p2 Ch Cl 0D: positions 2 to 4 fill the payload, 5 and 6 collect the CRC, and
        /// 7 must be 0x0D, after which a matching CRC passes the three payload bytes to
        /// ProcessMessage.
        /// </summary>
        public bool VelnoriaLowLevelProtocol(byte AByte, Action<byte[]> ProcessMessage)
        {
            if (LowLevelMessageIndex > 0)
            {
                if (LowLevelMessageIndex == 1)
                {
                    // A length below 3 leaves no payload beside the CRC, so the frame is dropped;
                    // the byte then reaches the 0xA4 test below and returns false.
                    if (AByte < 3)
                    {
                        LowLevelMessageIndex = 0;
                    }
                    else
                    {
                        // The CRC covers the 0xA4 that opened the frame as well as the length
                        // byte.
                        LowLevelMessageCRC = tCRC16.CalcByte(0, 0xA4);
                        LowLevelMessageCRC = tCRC16.CalcByte(LowLevelMessageCRC, AByte);
                        LowLevelMessageLength = AByte;
                        LowLevelMessageIndex++;
                        return true;
                    }
                }
                else if (LowLevelMessageIndex == 2)
                {
                    LowLevelMessageCRC = tCRC16.CalcByte(LowLevelMessageCRC, AByte);
                    LowLevelMessage[LowLevelMessageIndex - 2] = AByte;
                    LowLevelMessageIndex++;
                    return true;
                }
                else if (LowLevelMessageIndex < LowLevelMessageLength)
                {
                    LowLevelMessageCRC = tCRC16.CalcByte(LowLevelMessageCRC, AByte);
                    LowLevelMessage[LowLevelMessageIndex - 2] = AByte;
                    LowLevelMessageIndex++;
                    return true;
                }
                else if (LowLevelMessageIndex < LowLevelMessageLength + 2)
                {
                    LowLevelMessageReceivedCRC <<= 8;
                    LowLevelMessageReceivedCRC += (ushort)AByte;
                    LowLevelMessageIndex++;
                    return true;
                }
                else if (AByte == 0x0D)
                {
                    // The payload is passed on only when the CRC matches and a callback was given;
                    // otherwise the frame is dropped without notice. Either way the decoder goes
                    // back to idle.
                    if (LowLevelMessageReceivedCRC == LowLevelMessageCRC && ProcessMessage != null)
                        ProcessMessage.Invoke(tUtils.SubArray<byte>(LowLevelMessage, 0, LowLevelMessageLength - 2));
                    LowLevelMessageIndex = 0;
                    return true;
                }
                else
                {
                    // A wrong byte where 0x0D belongs drops the frame and falls through, so that
                    // byte can itself open a new frame if it is 0xA4.
                    LowLevelMessageIndex = 0;
                }
            }

            if (AByte == 0xA4)
            {
                LowLevelMessageIndex = 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A frame runs 02, data bytes with any 0x02, 0x03 or 0x10 preceded by 0x10, a CRC-8 check
        /// byte, then 03. ProcessFrame receives the data without its check byte, and the raw frame
        /// including all framing bytes.
        /// </summary>
        public bool AgridentProtocol(byte AByte, Action<byte[], byte[]> ProcessFrame)
        {
            // The timer is armed only by the start byte, so a whole frame must arrive within 20
            // ticks; after that, the partial state is cleared before this byte is examined.
            if (FrameTimer == 0)
            {
                AgridentProtocolPointer = 0;
                AgridentProtocolRawPointer = 0;
                ControlToDataDesignator = false;
            }

            // An unescaped 0x02 restarts decoding and discards any frame in progress.
            if ((AByte == 0x02) && (!ControlToDataDesignator))
            {
                FrameTimer = 20;
                AgridentProtocolCRC = 0xC8;
                AgridentProtocolPointer = 0;
                AgridentProtocolRawPointer = 0;
                AgridentProtocolRawBuffer[AgridentProtocolRawPointer++] = AByte;
                return true;
            }

            // With no frame open, any other byte is left to the caller.
            if (AgridentProtocolRawPointer == 0)
                return false;

            if ((AByte == 0x03) && (!ControlToDataDesignator))
            {
                // A data pointer of at least 2 means one data byte plus the check byte were
                // received; frames that filled a buffer are dropped here.
                if (AgridentProtocolPointer >= 2 && AgridentProtocolPointer < AgridentProtocolBufferSize && AgridentProtocolRawPointer < AgridentProtocolBufferSize)
                {
                    AgridentProtocolRawBuffer[AgridentProtocolRawPointer++] = AByte;
                    // The check runs before the 0x03 is fed to the CRC. Example: 02 A B C 03 gives
                    // raw 02 A B C 03 and data B C, so Data holds only B because the check byte C
                    // is cut off.
                    if (AgridentProtocolCRC == 0)
                    {
                        byte[] Frame = tUtils.SubArray<byte>(AgridentProtocolRawBuffer, 0, AgridentProtocolRawPointer);
                        byte[] Data = tUtils.SubArray<byte>(AgridentProtocolBuffer, 0, AgridentProtocolPointer - 1);
                        ProcessFrame?.Invoke(Data, Frame);
                    }
                }
                // Whatever the outcome, the frame is closed and the timer cleared, so later bytes
                // are ignored until the next 0x02; the CRC update below still runs on the 0x03,
                // but the next start byte reseeds it.
                AgridentProtocolRawPointer = 0;
                AgridentProtocolPointer = 0;
                FrameTimer = 0;
            }
            else if ((AByte == 0x10) && (!ControlToDataDesignator))
            {
                // The escape byte goes only to the raw buffer; it still feeds the CRC below.
                ControlToDataDesignator = true;
                if (AgridentProtocolRawPointer < AgridentProtocolBufferSize)
                    AgridentProtocolRawBuffer[AgridentProtocolRawPointer++] = AByte;
            }
            else
            {
                ControlToDataDesignator = false;
                // The raw pointer is still 1 for the first byte after 0x02, so that byte is kept
                // in the raw frame but not in Data.
                if (AgridentProtocolRawPointer >= 2 && AgridentProtocolPointer < AgridentProtocolBufferSize)
                    AgridentProtocolBuffer[AgridentProtocolPointer++] = AByte;
                if (AgridentProtocolRawPointer < AgridentProtocolBufferSize)
                    AgridentProtocolRawBuffer[AgridentProtocolRawPointer++] = AByte;
            }
            // Every byte after the start byte, including escapes, feeds the CRC.
            AgridentProtocolCRC = tCRC8.DoCRC8_CCITT(AgridentProtocolCRC, AByte);
            return true;
        }
    }
}
