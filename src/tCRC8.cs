namespace CylaVan
{
    /// <summary>
    /// CRC-8 with polynomial 0x1D, least significant bit first (0xB8), as the ASR650 frames use.
    /// </summary>
    public static class tCRC8
    {
        public static byte DoCRC8_CCITT(byte ACrc, byte AData)
        {
            ACrc ^= AData;
            for (int i = 0; i < 8; i++)
            {
                ACrc = (byte)(((ACrc & 1) != 0) ? ((ACrc >> 1) ^ 0xB8) : (ACrc >> 1));
            }
            return ACrc;
        }
    }
}
