namespace CylaVan
{
    /// <summary>
    /// Local-bus (CAN bus host or 3-wire bridge) packet state used while programming a board
    /// through a controller: the command to send, the last message received and its data.
    /// </summary>
    public class TLocalBusPacket
    {
        public class TStreamCommand
        {
            public byte Command;
            public byte SubNumber;
            public ushort SerialNum;
            public byte DataLength;
            public uint BridgeBoardSerialNum;
        }

        public class TStreamMessage
        {
            public byte Message;
            public byte SubNumber;
            public ushort SerialNum;
            public byte DataLength;
        }

        public TStreamCommand StreamCommand = new TStreamCommand();
        public TStreamMessage StreamMessage = new TStreamMessage();
        public byte[] StreamData = new byte[256];
        public bool F_StreamReceived;

        public bool F_CANBusSupportAck;
        public bool F_CANBusSupport128Ack;
        public bool F_3WireSupportAck;
    }
}
