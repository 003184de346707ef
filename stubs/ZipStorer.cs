// Stand-in for the single-file ZipStorer zip writer: the archive is written by System.IO.Compression.ZipArchive,
// and the archive comment is put into the end-of-central-directory record on Close.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

public class ZipStorer
{
    /// <summary>
    /// ZipStorer also defines Store = 0; this stub has only Deflate.
    /// </summary>
    public enum Compression : ushort { Deflate = 8 }

    public bool EncodeUTF8 = false;

    private FileStream F_Stream;
    private ZipArchive F_Archive;
    private string F_Comment;

    public static ZipStorer Create(string AFilename, string AComment)
    {
        return new ZipStorer { F_Stream = new FileStream(AFilename, FileMode.Create, FileAccess.ReadWrite), F_Comment = AComment ?? "" };
    }

    private Encoding ZipEncoding
    {
        get { return EncodeUTF8 ? Encoding.UTF8 : Encoding.GetEncoding(437); }
    }

    /// <summary>
    /// AMethod and AComment are ignored here: entries are always deflated and get no comment,
    /// unlike ZipStorer, which honors both.
    /// </summary>
    public void AddFile(Compression AMethod, string APathname, string AFilenameInZip, string AComment)
    {
        if (F_Archive == null)
            F_Archive = new ZipArchive(F_Stream, ZipArchiveMode.Create, true, ZipEncoding);
        ZipArchiveEntry AEntry = F_Archive.CreateEntry(AFilenameInZip.Replace('\\', '/'), CompressionLevel.Optimal);
        AEntry.LastWriteTime = File.GetLastWriteTime(APathname);
        using (FileStream ASource = File.OpenRead(APathname))
        using (Stream ATarget = AEntry.Open())
            ASource.CopyTo(ATarget);
    }

    public void Close()
    {
        if (F_Archive == null)
            F_Archive = new ZipArchive(F_Stream, ZipArchiveMode.Create, true, ZipEncoding);
        F_Archive.Dispose();
        byte[] AComment = ZipEncoding.GetBytes(F_Comment);
        if (AComment.Length > 0)
        {
            F_Stream.Seek(-2, SeekOrigin.End);
            F_Stream.Write(BitConverter.GetBytes((ushort)Math.Min(AComment.Length, ushort.MaxValue)), 0, 2);
            F_Stream.Write(AComment, 0, Math.Min(AComment.Length, ushort.MaxValue));
        }
        F_Stream.Dispose();
    }
}
