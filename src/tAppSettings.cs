/*
 * Holds every program setting as a public field with its default, in the shape XmlSerializer
 * writes and reads, and copies a whole settings object into another by reflection. Selections are
 * kept as indexes beside the texts they pick from, and several of those indexes start at -1.
 */
using System.Reflection;

namespace CylaVan
{
    /// <summary>
    /// Program settings, stored with XmlSerializer by AppSettings_Store and read back by
    /// AppSettings_Load. Lists are single strings joined with '¡'.
    /// </summary>
    public class tAppSettings
    {
        public int Reader_Index = 0;
        public string ComPort_Name = string.Empty;
        public int ComSpeed_Index = -1;

        public int DateFormat = 0;
        public int AntennaIDFormat = 0;
        public bool DisplayRawCommunication = false;
        public bool ReportDiagnostics = false;

        public string ScanIn_SiteIDs = string.Empty;
        public int ScanIn_SiteID_Index = -1;
        public string ScanIn_Species = string.Empty;
        public int ScanIn_Species_Index = -1;
        public bool ScanIn_Species_F_Custom = false;

        public string ScanIn_CustomColumn01 = string.Empty;
        public string ScanIn_CustomColumn02 = string.Empty;
        public string ScanIn_CustomColumn03 = string.Empty;
        public string ScanIn_CustomColumn04 = string.Empty;
        public string ScanIn_CustomColumn05 = string.Empty;
        public string ScanIn_CustomColumn06 = string.Empty;
        public string ScanIn_CustomColumn07 = string.Empty;
        public string ScanIn_CustomColumn08 = string.Empty;
        public string ScanIn_CustomColumn09 = string.Empty;
        public string ScanIn_CustomColumn10 = string.Empty;

        public string ScanInColumnsFilter = string.Empty;
        public string DownloadColumnsFilter = string.Empty;
        public bool DownloadExportExcelSeparateFiles = false;

        public bool ScanInFilterDuplicates_Checked = false;
        public bool ScanInPopupLookup_Checked = true;
        public bool ScanInEnterInfo_Checked = false;
        public bool ScanInScrollDown = true;
        public int ScanInCopyUserDataCustomColumnIndex = -1;

        /// <summary>
        /// Sound choices are stored as the int value of tSound.SoundType, so the serialized
        /// settings hold a number; the defaults are Beep for a unique tag, None for any tag and
        /// Exclamation for a lookup match.
        /// </summary>
        public int ScanInUniqueTagReceivedSound = (int)tSound.SoundType.Beep;
        public int ScanInTagReceivedSound = (int)tSound.SoundType.None;
        public int ScanInLookupTagReceivedSound = (int)tSound.SoundType.Exclamation;

        public int WritingToActiveExcel_Function = 0;
        public bool WritingToActiveExcel_OptionMoveDown = true;

        public void CopyFrom(tAppSettings ASource)
        {
            // Only public instance fields are copied, so a field added to this class is included
            // with no change here, while properties and non-public fields are not; every field is
            // a value type or string, so the copy shares no mutable data with ASource.
            foreach (FieldInfo AField in typeof(tAppSettings).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                AField.SetValue(this, AField.GetValue(ASource));
            }
        }
    }
}
