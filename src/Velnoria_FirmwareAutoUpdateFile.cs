/*
 * Describes one firmware update package: the zip to fetch from the host, the firmware file
 * extracted from it, its app and sub codes, and a three-part version. The constructor zeroes every
 * field, so an unfilled record reports no version. LocalFilePath places the extracted file in the
 * AutoUpdateLocalDir of tFirmwareUpdatesDownloader and refuses names that resolve outside that
 * folder.
 */
using System;
using System.IO;

namespace CylaVan
{
    public class Velnoria_FirmwareAutoUpdateFile
    {
        //The file to download from host
        public string ZipFileName;

        //The extracted firmware file name
        public string FirmwareFileName;

        //The firmware code
        public int FirmwareAppCode;

        //The firmware sub code
        public int FirmwareAppSubCode;

        //The firmware version major
        public int FirmwareVersionMajor;

        //The firmware version minor
        public int FirmwareVersionMinor;

        //The firmware version build
        public int FirmwareVersionBuild;

        public Velnoria_FirmwareAutoUpdateFile()
        {
            ZipFileName = "";
            FirmwareFileName = "";
            FirmwareAppCode = 0;
            FirmwareAppSubCode = 0;
            FirmwareVersionMajor = 0;
            FirmwareVersionMinor = 0;
            FirmwareVersionBuild = 0;
        }

        public string LocalFilePath
        {
            get
            {
                string ALocalFilePath = tFirmwareUpdatesDownloader.AutoUpdateLocalDir + Path.DirectorySeparatorChar + FirmwareFileName;
                // The trailing separator stops a sibling folder that shares the prefix, such as
                // "Updates2" beside "Updates", from passing the check below.
                string FullDir = Path.GetFullPath(tFirmwareUpdatesDownloader.AutoUpdateLocalDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // A name like "..\fw.bin" resolves to the parent folder, fails this prefix test,
                // and throws instead of returning a path.
                if (!Path.GetFullPath(ALocalFilePath).StartsWith(FullDir, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidDataException("Firmware file name is outside the update folder");
                return ALocalFilePath;
            }
        }

        /// <summary>
        /// A version counts as present when any part is positive, so 0.0.1 qualifies and the
        /// all-zero default does not.
        /// </summary>
        public bool FirmwareVersionAvailable { get { return (FirmwareVersionMajor > 0) || (FirmwareVersionMinor > 0) || (FirmwareVersionBuild > 0); } }
    }
}
