/*
 * Holds information read from a Valbelio reader: part number, a three-part firmware version, an
 * up-to-date flag and the reader's time. Besides plain storage, it derives a display string, a
 * packed number for comparing versions, and whether any version was set.
 */
using System;

namespace CylaVan
{
    public class tValbelioReaderInformation
    {
        private string _partNumber;
        private int _firmwareVersionMajor;
        private int _firmwareVersionMinor;
        private int _firmwareVersionBuild;
        private bool? _firmwareUpToDate;
        private DateTime _presentDateTime;

        public tValbelioReaderInformation()
        {
            _partNumber = "";
            _firmwareVersionMajor = 0;
            _firmwareVersionMinor = 0;
            _firmwareVersionBuild = 0;
            // null means it is not yet known whether the firmware is current.
            _firmwareUpToDate = null;
            _presentDateTime = DateTime.MinValue;
        }

        public string PartNumber
        {
            set { _partNumber = value; }
            get { return _partNumber; }
        }

        public int FirmwareVersionMajor
        {
            set { _firmwareVersionMajor = value; }
            get { return _firmwareVersionMajor; }
        }

        public int FirmwareVersionMinor
        {
            set { _firmwareVersionMinor = value; }
            get { return _firmwareVersionMinor; }
        }

        public int FirmwareVersionBuild
        {
            set { _firmwareVersionBuild = value; }
            get { return _firmwareVersionBuild; }
        }

        public bool? FirmwareUpToDate
        {
            set { _firmwareUpToDate = value; }
            get { return _firmwareUpToDate; }
        }

        public DateTime PresentDateTime
        {
            set { _presentDateTime = value; }
            get { return _presentDateTime; }
        }

        public string VersionStr
        {
            // For example, 2, 5 and 3 become "2.05.03": minor and build are padded to two digits,
            // and major is not padded.
            get { return FirmwareVersionMajor.ToString() + "." + FirmwareVersionMinor.ToString("D2") + "." + FirmwareVersionBuild.ToString("D2"); }
        }

        public ulong JoinedVersion
        {
            get
            {
                // Keeps the low 8 bits of each part and packs them as major, minor, build; for
                // 2.5.3 that is 2×65536 + 5×256 + 3 = 132355. A part above 255 wraps, so 256
                // counts as 0.
                return ((((ulong)(byte)_firmwareVersionMajor << 8) + (byte)_firmwareVersionMinor) << 8) + (byte)_firmwareVersionBuild;
            }
        }

        public bool FirmwareVersionAvailable
        {
            // False only while all three parts are zero, which is the constructor's state.
            get { return (_firmwareVersionMajor > 0) || (_firmwareVersionMinor > 0) || (_firmwareVersionBuild > 0); }
        }
    }
}
