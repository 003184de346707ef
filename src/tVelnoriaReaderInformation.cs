/*
 * Holds information read from a Velnoria reader: an application code, a three-part 16-bit firmware
 * version, an up-to-date flag and the reader's time. The version is either set directly or parsed
 * from a text line by ParseFirmwareVersionLine. It yields a display string through
 * TS19.TApplication.DecodeVersionStr and a packed number in which numeric order matches major,
 * then minor, then build order.
 */
using System;
using System.Linq;

namespace CylaVan
{
    public class tVelnoriaReaderInformation
    {
        private ushort _appCode;
        private ushort _firmwareVersionMajor;
        private ushort _firmwareVersionMinor;
        private ushort _firmwareVersionBuild;
        private bool? _firmwareUpToDate;
        private DateTime _presentDateTime;

        public tVelnoriaReaderInformation()
        {
            _appCode = 0;
            _firmwareVersionMajor = 0;
            _firmwareVersionMinor = 0;
            _firmwareVersionBuild = 0;
            _firmwareUpToDate = null;
            _presentDateTime = DateTime.MinValue;
        }

        public ushort AppCode
        {
            set { _appCode = value; }
            get { return _appCode; }
        }

        public ushort FirmwareVersionMajor
        {
            set { _firmwareVersionMajor = value; }
            get { return _firmwareVersionMajor; }
        }

        public ushort FirmwareVersionMinor
        {
            set { _firmwareVersionMinor = value; }
            get { return _firmwareVersionMinor; }
        }

        public ushort FirmwareVersionBuild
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
            // The app code is passed together with the three parts, so the display format is
            // decided by DecodeVersionStr and not here.
            get { return TS19.TApplication.DecodeVersionStr(_appCode, _firmwareVersionMajor, _firmwareVersionMinor, _firmwareVersionBuild); }
        }

        public ulong JoinedVersion
        {
            get
            {
                // Each ushort gets its own 16 bits, so parts never overlap; for 2.5.3 the result
                // is 2×4294967296 + 5×65536 + 3 = 8590262275.
                return ((((ulong)_firmwareVersionMajor << 16) + _firmwareVersionMinor) <<
                    16) + _firmwareVersionBuild;
            }
        }

        public bool FirmwareVersionAvailable
        {
            // False only while all three parts are zero, which is the constructor's state.
            get { return (_firmwareVersionMajor > 0) || (_firmwareVersionMinor > 0) || (_firmwareVersionBuild > 0); }
        }

        /// <summary>
        /// Parses a line with exactly one colon and exactly three dot-separated parts after it. "x:
        /// 1.2" (two parts) and "a:b:1.2.3" (three colon pieces) are ignored. From each part, only
        /// the leading run of characters accepted by tUtils.IsDecChar is parsed.
        /// </summary>
        public void ParseFirmwareVersionLine(string AString)
        {
            // Any exception, such as one from a null AString, is swallowed, and the stored version
            // is left unchanged.
            try
            {
                string[] parts = AString.Split(':');
                if ((parts != null) && (parts.Length == 2))
                {
                    parts = parts[1].Trim().Split('.');
                    if ((parts != null) && (parts.Length == 3))
                    {

                        ushort vMajor, vMinor, vBuild;
                        // All three parts must parse before anything is written, so an empty run
                        // or a value above 65535 in any part keeps the previous version.
                        if (ushort.TryParse(new string(parts[0].TakeWhile(x => tUtils.IsDecChar(x)).ToArray()), out vMajor))
                        {
                            if (ushort.TryParse(new string(parts[1].TakeWhile(x => tUtils.IsDecChar(x)).ToArray()), out vMinor))
                            { 
                                if (ushort.TryParse(new string(parts[2].TakeWhile(x => tUtils.IsDecChar(x)).ToArray()), out vBuild))
                                {
                                    _firmwareVersionMajor = vMajor;
                                    _firmwareVersionMinor = vMinor;
                                    _firmwareVersionBuild = vBuild;
                                }
                            }
                        }
                    }

                
                }
            }
            catch
            { 
            } 
        }
    }
}
