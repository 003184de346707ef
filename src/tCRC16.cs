/*
 * Computes the reflected CRC-16 with a 256-entry table built once when the class is first used;
 * CalcByte folds in one byte and CalcArray runs it over a range of an array.
 */
namespace CylaVan
{
    /// <summary>
    /// CRC-16 in reflected form (polynomial 0x8005, reflected 0xA001), started from 0 by the callers.
    /// </summary>
    public static class tCRC16
    {
        public static readonly ushort[] CRC16_Table = DoMakeTable();

        private static ushort[] DoMakeTable()
        {
            ushort[] ATable = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                ushort ACrc = (ushort)i;
                for (int b = 0; b < 8; b++)
                {
                    // Each entry comes from eight shift-and-xor steps; for example entry 1 works
                    // out to 0xC0C1.
                    ACrc = (ushort)(((ACrc & 1) != 0) ? ((ACrc >> 1) ^ 0xA001) : (ACrc >> 1));
                }
                ATable[i] = ACrc;
            }
            return ATable;
        }

        public static ushort CalcByte(ushort ACrc, byte AByte)
        {
            return (ushort)(CRC16_Table[(ACrc ^ AByte) & 0xFF] ^ (ACrc >> 8));
        }

        public static ushort CalcArray(byte[] AData, int AIndex, int ALength)
        {
            ushort ACrc = 0;
            // ALength 0 gives 0, and a range past the end of AData throws
            // IndexOutOfRangeException.
            for (int i = AIndex; i < AIndex + ALength; i++)
            {
                ACrc = CalcByte(ACrc, AData[i]);
            }
            return ACrc;
        }
    }
}
