using System;
using System.Globalization;
using System.Text;

namespace CylaVan
{
    /// <summary>
    /// Tag ID rules. A TagID is a ulong: bits 60-63 the family (0 FDX-B, 1 FDX-A, 2 AVID,
    /// 3 TROVAN), bit 56 the program's own "in lookup list" flag, bits 52-59 left out of every
    /// comparison (mask 0xF00FFFFFFFFFFFFF). An FDX-B ID holds its 10-bit country code in bits
    /// 40-51 and its 38-bit national ID in bits 0-39, so 3D9.236B43BD15 is 985.152123456789.
    /// Other families keep their number in bits 0-39. An ID whose number is 0 is no ID.
    /// </summary>
    public static class tTagClass
    {
        public enum tTagDisplayFormat
        {
            HEX,
            DEC
        }

        private const ulong FAMILY_MASK = 0xF000000000000000UL;
        private const ulong FAMILY_FDXB = 0x0000000000000000UL;
        private const ulong FAMILY_FDXA = 0x1000000000000000UL;
        private const ulong FAMILY_AVID = 0x2000000000000000UL;
        private const ulong NUMBER_MASK = 0x000FFFFFFFFFFFFFUL;
        private const ulong LOW40_MASK = 0x000000FFFFFFFFFFUL;
        private const ulong NATIONAL_MAX = 0x3FFFFFFFFFUL;
        private const ulong TEST_COUNTRY = 999;

        public static string DoTagIDToStr(ulong ATagID, tTagDisplayFormat AFormat)
        {
            ulong ALow = ATagID & LOW40_MASK;
            if ((ATagID & NUMBER_MASK) == 0)
            {
                return string.Empty;
            }
            switch (ATagID & FAMILY_MASK)
            {
                case FAMILY_FDXB:
                    ulong ACountry = (ATagID >> 40) & 0xFFF;
                    if (AFormat == tTagDisplayFormat.HEX)
                    {
                        return ACountry.ToString("X3") + "." + ALow.ToString("X10");
                    }
                    return ACountry.ToString("D3") + "." + ALow.ToString("D12");
                case FAMILY_AVID:
                    if (AFormat == tTagDisplayFormat.DEC)
                    {
                        return "AVID*" + (ALow / 1000000).ToString("D3") + "*" + (ALow / 1000 % 1000).ToString("D3") + "*" + (ALow % 1000).ToString("D3");
                    }
                    break;
            }
            return ALow.ToString("X10");
        }

        /// <summary>
        /// Reads one ID that starts exactly at APos and is not followed by a letter or digit:
        /// AVID*ddd*ddd*ddd, FDX-B ccc.nnnnnnnnnnnn (decimal) or hhh.hhhhhhhhhh (hex), or 10 hex
        /// digits (FDX-A). ATagID is 0 and ATagLen 0 when no valid ID is there.
        /// </summary>
        public static void DoTagIDFromStrAtPosForSearch(string AStr, int APos, out ulong ATagID, out int ATagLen, bool F_NoSeparator, tTagDisplayFormat AFormat)
        {
            ATagID = 0;
            ATagLen = 0;
            int AMatchLen = 0;
            string ADigits;
            if ((ADigits = DoMatch(AStr, APos, "AVID*ddd*ddd*ddd", ref AMatchLen)) != null)
            {
                ATagID = DoNumbered(FAMILY_AVID, ulong.Parse(ADigits), 999999999);
            }
            else if ((ADigits = DoMatch(AStr, APos, "ddd.dddddddddddd", ref AMatchLen)) != null)
            {
                ATagID = DoFDXB(ulong.Parse(ADigits.Substring(0, 3)), ulong.Parse(ADigits.Substring(3)));
            }
            else if ((ADigits = DoMatch(AStr, APos, "hhh.hhhhhhhhhh", ref AMatchLen)) != null)
            {
                ATagID = DoFDXB(Convert.ToUInt64(ADigits.Substring(0, 3), 16), Convert.ToUInt64(ADigits.Substring(3), 16));
            }
            else if ((ADigits = DoMatch(AStr, APos, "hhhhhhhhhh", ref AMatchLen)) != null)
            {
                ATagID = DoNumbered(FAMILY_FDXA, Convert.ToUInt64(ADigits, 16), LOW40_MASK);
            }
            if (ATagID != 0)
            {
                ATagLen = AMatchLen;
            }
        }

        /// <summary>
        /// Finds the first ID in ALine that starts at the line start or after a character that
        /// is neither a letter nor a digit.
        /// </summary>
        public static bool DoSearchForTagID(string ALine, out ulong ATagID, out int ATagPos, out int ATagLen, bool F_NoSeparator, tTagDisplayFormat AFormat)
        {
            for (ATagPos = 0; ATagPos < ALine.Length; ATagPos++)
            {
                if ((ATagPos == 0) || !char.IsLetterOrDigit(ALine[ATagPos - 1]))
                {
                    DoTagIDFromStrAtPosForSearch(ALine, ATagPos, out ATagID, out ATagLen, F_NoSeparator, AFormat);
                    if (ATagID != 0)
                    {
                        return true;
                    }
                }
            }
            ATagID = 0;
            ATagPos = 0;
            ATagLen = 0;
            return false;
        }

        public static string DoConvertISOTag_HexToDec(string AHex)
        {
            return DoConvertISOTag(AHex.Trim(), 14, tTagDisplayFormat.DEC);
        }

        public static string DoConvertISOTag_DecToHex(string ADec)
        {
            return DoConvertISOTag(ADec.Trim(), 16, tTagDisplayFormat.HEX);
        }

        /// <summary>
        /// Six bytes of an ISO 11784 code, most significant first: 10-bit country, 38-bit ID.
        /// </summary>
        public static string DoIsoTagIDToStr(byte[] ABytes, tTagDisplayFormat AFormat)
        {
            ulong AValue = 0;
            foreach (byte AByte in ABytes)
            {
                AValue = (AValue << 8) | AByte;
            }
            return DoTagIDToStr(((AValue >> 38) << 40) | (AValue & NATIONAL_MAX), AFormat);
        }

        /// <summary>
        /// Temperature in tenths of a degree C from an ISO tag's temperature bytes, 0 when the
        /// flag byte says the tag has none. The value byte counts tenths above 20.0 C.
        /// </summary>
        public static ushort DoTemperatureFromISOTag(byte AFlags, byte AValue)
        {
            return (AFlags == 0) ? (ushort)0 : (ushort)(AValue + 200);
        }

        public static byte DoByteFromStr(string AStr, int APos)
        {
            return Convert.ToByte(AStr.Substring(APos, 2), 16);
        }

        /// <summary>ISO 11784 test transponders carry the code 999.</summary>
        public static bool IsTagTestTag(ulong ATagID)
        {
            return ((ATagID & FAMILY_MASK) == FAMILY_FDXB) && (((ATagID >> 40) & 0xFFF) == TEST_COUNTRY);
        }

        /// <summary>
        /// A Scan-In line is a TAG record or a line holding just one tag ID (read now).
        /// </summary>
        public static tDecodedTag DoParseScanInRecord(string ALine, tReader.ReaderType AReaderType, int ADateFormat)
        {
            return DoParseRecord(ALine, ADateFormat, true);
        }

        public static tDecodedTag DoParseDownloadRecord(string ALine, tReader.ReaderType AReaderType, int ADateFormat)
        {
            return DoParseRecord(ALine, ADateFormat, false);
        }

        /// <summary>
        /// TAG: &lt;reader&gt; &lt;antenna&gt; &lt;date&gt; &lt;time&gt; &lt;tag id&gt;[ &lt;t.t&gt; C]. Reader and antenna are
        /// 2 hex or 3 decimal digits; date and time follow ADateFormat (0 MM/dd/yyyy, 1 dd/MM/yyyy,
        /// 2 yyyy/MM/dd, then HH:mm:ss). A record whose date does not fit gives TagID 0 with
        /// F_ErrorDateFormatDetected.
        /// </summary>
        private static tDecodedTag DoParseRecord(string ALine, int ADateFormat, bool F_AllowBareID)
        {
            tDecodedTag ATag = new tDecodedTag();
            string[] AFields = ALine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (F_AllowBareID && (AFields.Length == 1))
            {
                ATag.TagID = DoWholeID(AFields[0]);
                ATag.ScanDateTime = DateTime.Now;
                return ATag;
            }
            if ((AFields.Length < 6) || (AFields[0] != "TAG:")
                || !DoIDByteFromStr(AFields[1], out ATag.ReaderID) || !DoIDByteFromStr(AFields[2], out ATag.AntennaID))
            {
                return ATag;
            }
            ulong ATagID = DoWholeID(AFields[5]);
            if (ATagID == 0)
            {
                return ATag;
            }
            string ADatePattern = (ADateFormat == 1) ? "dd/MM/yyyy" : (ADateFormat == 2) ? "yyyy/MM/dd" : "MM/dd/yyyy";
            if (!DateTime.TryParseExact(AFields[3] + " " + AFields[4], ADatePattern + " HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out ATag.ScanDateTime))
            {
                ATag.F_ErrorDateFormatDetected = true;
                return ATag;
            }
            if ((AFields.Length >= 8) && (AFields[7] == "C"))
            {
                double.TryParse(AFields[6], NumberStyles.Float, CultureInfo.InvariantCulture, out ATag.Temperature);
            }
            ATag.TagID = ATagID;
            return ATag;
        }

        private static ulong DoWholeID(string AStr)
        {
            ulong ATagID;
            int ATagLen;
            DoTagIDFromStrAtPosForSearch(AStr, 0, out ATagID, out ATagLen, false, tTagDisplayFormat.HEX);
            return (ATagLen == AStr.Length) ? ATagID : 0;
        }

        private static bool DoIDByteFromStr(string AStr, out byte AValue)
        {
            if (AStr.Length == 2)
            {
                return byte.TryParse(AStr, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out AValue);
            }
            AValue = 0;
            return (AStr.Length == 3) && byte.TryParse(AStr, NumberStyles.None, CultureInfo.InvariantCulture, out AValue);
        }

        private static string DoConvertISOTag(string AStr, int ALength, tTagDisplayFormat AToFormat)
        {
            ulong ATagID = DoWholeID(AStr);
            if ((AStr.Length != ALength) || (ATagID == 0) || ((ATagID & FAMILY_MASK) != FAMILY_FDXB))
            {
                return string.Empty;
            }
            return DoTagIDToStr(ATagID, AToFormat);
        }

        private static ulong DoFDXB(ulong ACountry, ulong ANational)
        {
            if ((ACountry > 999) || (ANational > NATIONAL_MAX))
            {
                return 0;
            }
            return (ACountry << 40) | ANational;
        }

        private static ulong DoNumbered(ulong AFamily, ulong AValue, ulong AMax)
        {
            return ((AValue == 0) || (AValue > AMax)) ? 0 : AFamily | AValue;
        }

        /// <summary>
        /// Matches APattern at APos ('d' a decimal digit, 'h' a hex digit, anything else itself,
        /// case-insensitive) and returns its digits with AMatchLen set, or null. The match must
        /// not run on into a letter or digit.
        /// </summary>
        private static string DoMatch(string AStr, int APos, string APattern, ref int AMatchLen)
        {
            int AEnd = APos + APattern.Length;
            if ((AEnd > AStr.Length) || ((AEnd < AStr.Length) && char.IsLetterOrDigit(AStr[AEnd])))
            {
                return null;
            }
            StringBuilder ADigits = new StringBuilder();
            for (int i = 0; i < APattern.Length; i++)
            {
                char AChar = AStr[APos + i];
                char APat = APattern[i];
                if ((APat == 'd') ? tUtils.IsDecChar(AChar) : (APat == 'h') ? Uri.IsHexDigit(AChar) : (char.ToUpperInvariant(AChar) == APat))
                {
                    if ((APat == 'd') || (APat == 'h'))
                    {
                        ADigits.Append(AChar);
                    }
                }
                else
                {
                    return null;
                }
            }
            AMatchLen = APattern.Length;
            return ADigits.ToString();
        }
    }
}
