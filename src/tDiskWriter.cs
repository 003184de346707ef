using System.IO;
using System.Text;

namespace CylaVan
{
    /// <summary>
    /// Collects terminal capture lines and appends them to the capture file in batches.
    /// </summary>
    public class tDiskWriter
    {
        private readonly StringBuilder Buffer = new StringBuilder();

        public void DoBufferString(string AText)
        {
            Buffer.AppendLine(AText);
        }

        public void DoAppendBuffered(string AFileName)
        {
            if (Buffer.Length == 0)
            {
                return;
            }
            string AText = Buffer.ToString();
            Buffer.Clear();
            Directory.CreateDirectory(Path.GetDirectoryName(AFileName));
            File.AppendAllText(AFileName, AText);
        }
    }
}
