/*
 * Compresses and restores byte arrays in the GZip format entirely in memory, so
 * Decompress(Compress(x)) returns the same bytes as x.
 */
using System.IO;
using System.IO.Compression;

namespace CylaVan
{
    /// <summary>
    /// GZip compression of byte arrays.
    /// </summary>
    public static class tByteArrayCompressor
    {
        public static byte[] Compress(byte[] AData)
        {
            using (MemoryStream AOutput = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray, because disposing writes the
                // last compressed block and the GZip trailer; ToArray still works on the closed
                // MemoryStream.
                using (GZipStream AZip = new GZipStream(AOutput, CompressionMode.Compress))
                {
                    AZip.Write(AData, 0, AData.Length);
                }
                return AOutput.ToArray();
            }
        }

        public static byte[] Decompress(byte[] AData)
        {
            using (GZipStream AZip = new GZipStream(new MemoryStream(AData), CompressionMode.Decompress))
            using (MemoryStream AOutput = new MemoryStream())
            {
                AZip.CopyTo(AOutput);
                return AOutput.ToArray();
            }
        }
    }
}
