namespace CylaVan
{
    /// <summary>
    /// Programming-link state shared by the FormAppProg state machines: the outgoing frame
    /// buffer and the flags the reply parsers raise.
    /// </summary>
    public class TConnectionControl
    {
        public class TConnection
        {
            public bool F_ConnAck;
            public bool F_AccessAck;
            public bool F_EraseAck;
            public bool F_EraseFlashError;
            public bool F_WriteDataAck;
            public bool F_StartProgAck;
            public bool F_ProgComplete;
            public bool F_ProgFlashNotErased;
            public bool F_ProgFlashProtected;
            public bool F_ProgFlashError;
            public bool F_ProgExited;
            public bool F_ProgCancelledHeaderFail;
            public bool F_ProgCancelledNameFail;
            public bool F_ProgCancelledCodeFail;
            public bool F_ProgCancelledEepromFail;
            public bool F_TargetNotFound;
            public bool F_AppCheckAck;
            public bool F_AppCheckError;
            public byte ErrorNum;
            public uint WriteDataAddress;
        }

        public TConnection Connection = new TConnection();

        /// <summary>
        /// A frame's length byte is 8 bits wide, so no frame is longer than 255 bytes.
        /// </summary>
        public byte[] SendCommand = new byte[256];
        public int F_SendCommandLen;
        public bool F_SendCommandReady;

        public byte[] MessageData = new byte[256];
        public byte MessageDataLength;
        public bool F_MessageRecived;
    }
}
