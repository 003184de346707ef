/*
 * Fetches one file from a host into a local folder in the background. It reports percentage
 * progress and finishes with a success flag, a message and the local path. Before any network
 * work, the local path is checked to resolve inside the target folder, and the folder is created
 * if needed. Failures it detects are passed to OnComplete rather than thrown, so callers handle
 * results only through the callbacks.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;

namespace CylaVan
{
    public static class tWebFileDownloader
    {
        /// <summary>
        /// Method to download files with asynchronous reporting system to monitor the progression during the downloading the file
        /// </summary>
        public static void DownloadFile(Uri HostUri, string WebFileName, string LocalDir, string LocalFileName, Action<int, string> OnProgressChange, Action<bool, string, string> OnComplete)
        {
            string ALocalFilePath = LocalDir + Path.DirectorySeparatorChar + LocalFileName;

            try
            {
                //The local file must stay inside the local dir
                if (!IsInsideDir(LocalDir, ALocalFilePath))
                {
                    OnComplete?.Invoke(false, "Invalid local file name", ALocalFilePath);
                    return;
                }

                //Create the local dir if it does not exist
                DirectoryInfo DI = new DirectoryInfo(LocalDir);
                if (!DI.Exists)
                    DI.Create();

                if (Directory.Exists(LocalDir))
                {
                    //Create the download uri
                    Uri DownloadUri = new Uri(HostUri, WebFileName);

                    //Download the web file
                    WebClient ServerWebConnection = new WebClient();

                    ServerWebConnection.DownloadFileCompleted += new AsyncCompletedEventHandler((s, e) =>
                    {
                        // Cancellation is tested before Error, so a cancelled transfer reports
                        // "Operation cancelled" rather than whatever error accompanies it.
                        if (e.Cancelled)
                        {
                            OnComplete?.Invoke(false, "Operation cancelled", ALocalFilePath);
                            return;
                        }
                        if (e.Error != null)
                        {
                            OnComplete?.Invoke(false, e.Error.ToString(), ALocalFilePath);
                            return;
                        }

                        // A download with no error can still leave no file, so the file's presence
                        // is checked before success is reported.
                        if (!File.Exists(ALocalFilePath))
                        {
                            OnComplete?.Invoke(false, "Unable to save file", ALocalFilePath);
                            return;
                        }

                        OnComplete?.Invoke(true, string.Empty, ALocalFilePath);
                    });

                    ServerWebConnection.DownloadProgressChanged += new DownloadProgressChangedEventHandler((s, e) =>
                    {
                        OnProgressChange?.Invoke(e.ProgressPercentage, ALocalFilePath);
                    });

                    // This returns at once, and the handlers above fire later as the transfer
                    // proceeds.
                    ServerWebConnection.DownloadFileAsync(DownloadUri, ALocalFilePath);
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised synchronously, such as a malformed Uri or a failed folder
                // creation, report only their message, whereas asynchronous errors above pass the
                // full exception text.
                OnComplete?.Invoke(false, ex.Message, ALocalFilePath);
            }
        }

        private static bool IsInsideDir(string Dir, string FilePath)
        {
            // Appending one separator after trimming makes "C:\a" and "C:\a\" compare the same
            // way.
            string FullDir = Path.GetFullPath(Dir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string FullPath = Path.GetFullPath(FilePath);
            return FullPath.StartsWith(FullDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
