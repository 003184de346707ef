/*
 * Reads the server address from the environment, downloads the catalogue XML into the local update
 * folder and deserializes it, then fetches each listed firmware zip not yet unpacked there. The
 * downloads are chained: each starts from the completion callback of the previous one, with the
 * same queue and catalogue passed along, so only one file is in transfer at a time. Each zip
 * yields one firmware file and is then deleted. When the queue is empty, entries whose file still
 * does not exist are removed and the catalogue goes to OnDownloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;

namespace CylaVan
{
    /// <summary>
    /// Fetches the firmware catalogue and the firmware zips it lists from the update server and
    /// unpacks them into AutoUpdateLocalDir. The server's base address comes from the environment
    /// variable CYLAVAN_UPDATE_URL; without it nothing is downloaded.
    /// </summary>
    public class tFirmwareUpdatesDownloader
    {
        public const string UpdateUrlVariable = "CYLAVAN_UPDATE_URL";
        public const string CatalogueFileName = "FirmwareAutoUpdates.xml";

        public static string AutoUpdateLocalDir
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + Path.DirectorySeparatorChar + "Velnoria"
                    + Path.DirectorySeparatorChar + "CylaVan"
                    + Path.DirectorySeparatorChar + "FirmwareUpdates";
            }
        }

        /// <summary>
        /// Runs in the background. OnDownloaded gets the catalogue, keeping only the entries whose
        /// firmware file is present locally; it is not called when the catalogue cannot be fetched.
        /// </summary>
        public void DownloadFirmwareUpdates(Action<Velnoria_FirmwareAutoUpdates> OnDownloaded)
        {
            string AUrl = Environment.GetEnvironmentVariable(UpdateUrlVariable);
            if (string.IsNullOrEmpty(AUrl))
                return;
            if (!AUrl.EndsWith("/"))
                AUrl += "/";
            // A value that is not an absolute URI makes this constructor throw UriFormatException
            // before any download; it is not caught here.
            Uri AHostUri = new Uri(AUrl);

            tWebFileDownloader.DownloadFile(AHostUri, CatalogueFileName, AutoUpdateLocalDir, CatalogueFileName, null, (F_Success, AMessage, ALocalFilePath) =>
            {
                if (!F_Success)
                    return;
                Velnoria_FirmwareAutoUpdates ACatalogue;
                try
                {
                    using (StreamReader AReader = new StreamReader(ALocalFilePath))
                    {
                        ACatalogue = (Velnoria_FirmwareAutoUpdates)new XmlSerializer(typeof(Velnoria_FirmwareAutoUpdates)).Deserialize(AReader);
                    }
                }
                catch
                {
                    // A catalogue that cannot be read or parsed ends the run silently, like a
                    // failed download.
                    return;
                }
                DoDownloadNext(AHostUri, new Queue<Velnoria_FirmwareAutoUpdateFile>(DoAllFiles(ACatalogue)), ACatalogue, OnDownloaded);
            });
        }

        /// <summary>
        /// Downloads the files not yet present one after another, then reports the catalogue.
        /// </summary>
        private static void DoDownloadNext(Uri AHostUri, Queue<Velnoria_FirmwareAutoUpdateFile> AQueue, Velnoria_FirmwareAutoUpdates ACatalogue, Action<Velnoria_FirmwareAutoUpdates> OnDownloaded)
        {
            // Files already on disk are skipped without a request, so a file listed under two
            // families is downloaded once and the second entry finds it present.
            while (AQueue.Count > 0 && DoFirmwareFileExists(AQueue.Peek()))
                AQueue.Dequeue();
            if (AQueue.Count == 0)
            {
                // Pruning happens only here, after the last download, and drops entries whose
                // download or unpacking failed, entries with an empty FirmwareFileName and null
                // entries.
                foreach (List<Velnoria_FirmwareAutoUpdateFile> AList in DoAllLists(ACatalogue))
                    AList.RemoveAll(x => !DoFirmwareFileExists(x));
                OnDownloaded?.Invoke(ACatalogue);
                return;
            }
            Velnoria_FirmwareAutoUpdateFile AFile = AQueue.Dequeue();
            tWebFileDownloader.DownloadFile(AHostUri, AFile.ZipFileName, AutoUpdateLocalDir, AFile.ZipFileName, null, (F_Success, AMessage, AZipPath) =>
            {
                if (F_Success)
                {
                    try
                    {
                        DoUnpack(AZipPath, AFile);
                    }
                    catch
                    {
                    }
                }
                // The zip is deleted whether or not the download or unpacking succeeded, and
                // errors from either are swallowed.
                try
                {
                    File.Delete(AZipPath);
                }
                catch
                {
                }
                // Going on from inside the callback keeps the downloads in queue order, and one
                // failed file does not stop the rest.
                DoDownloadNext(AHostUri, AQueue, ACatalogue, OnDownloaded);
            });
        }

        /// <summary>
        /// Extracts only the entry named FirmwareFileName, to LocalFilePath, which refuses paths
        /// outside the update folder.
        /// </summary>
        private static void DoUnpack(string AZipPath, Velnoria_FirmwareAutoUpdateFile AFile)
        {
            using (ZipArchive AZip = ZipFile.OpenRead(AZipPath))
            {
                // Entries are matched by Name, the file part without folders, ignoring case; the
                // first match wins, and with no match nothing is extracted and the entry is pruned
                // later.
                ZipArchiveEntry AEntry = AZip.Entries.FirstOrDefault(x => x.Name.Equals(AFile.FirmwareFileName, StringComparison.OrdinalIgnoreCase));
                if (AEntry != null)
                    AEntry.ExtractToFile(AFile.LocalFilePath, true);
            }
        }

        private static bool DoFirmwareFileExists(Velnoria_FirmwareAutoUpdateFile AFile)
        {
            try
            {
                // An empty FirmwareFileName counts as absent, and so does any exception, such as
                // from a null entry or from LocalFilePath.
                return AFile.FirmwareFileName.Length > 0 && File.Exists(AFile.LocalFilePath);
            }
            catch
            {
                return false;
            }
        }

        private static IEnumerable<List<Velnoria_FirmwareAutoUpdateFile>> DoAllLists(Velnoria_FirmwareAutoUpdates ACatalogue)
        {
            return new[] { ACatalogue.Reader_HPRPlus, ACatalogue.Reader_HPRLite, ACatalogue.Reader_GPRPlus, ACatalogue.Reader_IS1001,
                ACatalogue.Logger_IS1001_BLE, ACatalogue.Controller_IS1001_MC, ACatalogue.Gateway_IS1001_CBG }.Where(x => x != null);
        }

        private static IEnumerable<Velnoria_FirmwareAutoUpdateFile> DoAllFiles(Velnoria_FirmwareAutoUpdates ACatalogue)
        {
            // Null lists and null entries are left out, so the queue never holds null.
            return DoAllLists(ACatalogue).SelectMany(x => x).Where(x => x != null);
        }
    }
}
