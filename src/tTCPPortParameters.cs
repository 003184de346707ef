namespace CylaVan
{
    /// <summary>
    /// Connection settings for TCPPortClass: the server address, optional AES-CFB encryption of
    /// the stream and an optional password sent after connecting.
    /// </summary>
    public class tTCPPortParameters
    {
        public string AAddress = "";
        public int APort;
        public bool F_Encrypted;
        public byte[] AES_Key = new byte[32];
        public bool F_RandomIV;
        public byte[] AES_IV = new byte[16];
        public bool F_Password;
        public byte[] Password = new byte[0];
    }
}
