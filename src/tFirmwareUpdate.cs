using System;

namespace CylaVan
{
    /// <summary>
    /// One firmware file for a Valbelio-type reader (HPR Plus, HPR Lite, GPR Plus), with the
    /// version read from its name and the local path it is programmed or copied from.
    /// </summary>
    public class tFirmwareUpdate
    {
        public int VersionMajor { get; private set; }
        public int VersionMinor { get; private set; }
        public int VersionBuild { get; private set; }
        public string PCBAPartNumber { get; private set; }
        public DateTime ReleaseDate { get; private set; }
        public string UpdateFilePath { get; set; }

        public tFirmwareUpdate(int AVersionMajor, int AVersionMinor, int AVersionBuild, string APCBAPartNumber, DateTime AReleaseDate)
        {
            VersionMajor = AVersionMajor;
            VersionMinor = AVersionMinor;
            VersionBuild = AVersionBuild;
            PCBAPartNumber = APCBAPartNumber;
            ReleaseDate = AReleaseDate;
            UpdateFilePath = "";
        }

        /// <summary>
        /// Same text as tValbelioReaderInformation.VersionStr, so file and reader versions read alike.
        /// </summary>
        public string VersionStr
        {
            get { return VersionMajor.ToString() + "." + VersionMinor.ToString("D2") + "." + VersionBuild.ToString("D2"); }
        }

        /// <summary>
        /// Packed like tValbelioReaderInformation.JoinedVersion, which it is compared with.
        /// </summary>
        public ulong JoinedVersion
        {
            get { return ((((ulong)(byte)VersionMajor << 8) + (byte)VersionMinor) << 8) + (byte)VersionBuild; }
        }
    }
}
