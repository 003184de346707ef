/*
 * Holds static default lists and enumerations for sites, fish species, column names and sort keys,
 * named for scan-in, lookup and download views. Each column filter class pairs its list of column
 * names with constants giving the positions of the HEX and DEC tag columns in that list. Inserting
 * or reordering a name therefore requires updating those indices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Management;

namespace CylaVan
{
    class tSite
    {
        /// <summary>
        /// An empty array, so no sites are predefined.
        /// </summary>
        public static String[] DefaultSites = new String[] { };
    }

    class tFish
    {
        /// <summary>
        /// Species names in display order. The first entry covers fish that were not observed, and
        /// the last is a catch-all.
        /// </summary>
        public static String[] DefaultSpecies = new String[] {
            "Unknown (fish not observed)", 
            "American Shad",
            "Atlantic salmon (Aquaculture)",
            "Brook Trout",
            "Bull Trout", 
            "Channel Catfish", 
            "Chinook (unknown run & r/t)", 
            "Coastal Cutthroat (unknown r/t)", 
            "Coho (unknown r/t)", 
            "Fall Chinook (unknown r/t)",
            "Green Sturgeon", 
            "Hat. Chinook (unknown run)", 
            "Hat. Coastal Cutthroat", 
            "Hat. Coho", 
            "Hat. Fall Chinook",
            "Hat. O. mykiss (unknown migratory status)", 
            "Hat. Rainbow Trout", 
            "Hat. Sockeye (unknown run)", 
            "Hat. Spring Chinook", 
            "Hat. Steelhead (unknown run)", 
            "Hat. Summer Chinook", 
            "Hat. Summer Sockeye", 
            "Hat. Summer Steelhead", 
            "Hat. White Sturgeon", 
            "Hat. Winter Steelhead",
            "Mountain Whitefish", 
            "Northern Pikeminnow",
            "O. mykiss (unknown migratory/rearing status)",
            "Pacific Lamprey",
            "Rainbow Trout (unknown r/t)",
            "Razor Back Suckers (Colorado Region)",
            "Smallmouth Bass",
            "Sockeye (unknown run & r/t)",
            "Spring Chinook (unknown r/t)",
            "Steelhead (unknown run & r/t)",
            "Summer Chinook (unknown r/t)",
            "Summer Sockeye (unknown r/t)",
            "Summer Steelhead (unknown r/t)",
            "Walleye",
            "White Sturgeon", 
            "Wild Chinook (unknown run)", 
            "Wild Coastal Cutthroat", 
            "Wild Coho", 
            "Wild Fall Chinook", 
            "Wild O. mykiss (unknown migratory status)", 
            "Wild Pink", 
            "Wild Rainbow Trout", 
            "Wild Resident Cutthroat", 
            "Wild Sockeye (unknown run)", 
            "Wild Spring Chinook", 
            "Wild Steelhead (unknown run)", 
            "Wild Summer Chinook", 
            "Wild Summer Sockeye", 
            "Wild Summer Steelhead", 
            "Wild Winter Steelhead", 
            "Other" };
    }

    public static class tScanInColumnFilter
    {
        /// <summary>
        /// Index 3 is "HEX Tag ID" and index 4 is "DEC Tag ID" in DefaultFilters below.
        /// </summary>
        public const int ColumnIndex_HEXTag = 3;
        public const int ColumnIndex_DECTag = 4;

        public static String[] DefaultFilters = new String[] { "Scan Date/Time", "ReaderID", "AntennaID", "HEX Tag ID", "DEC Tag ID", "Temperature", "Signal Level", "Is Duplicate", "Site ID", "Species", "GPS Coordinates" };
    }

    public static class tDownloadColumnFilter
    {
        /// <summary>
        /// The download list adds "Download Date/Time" at index 1, which shifts the tag columns to
        /// 4 and 5.
        /// </summary>
        public const int ColumnIndex_HEXTag = 4;
        public const int ColumnIndex_DECTag = 5;

        public static String[] DefaultFilters = new String[] { "Scan Date/Time", "Download Date/Time", "ReaderID", "AntennaID", "HEX Tag ID", "DEC Tag ID", "Temperature", "Signal Level", "Is Duplicate", "GPS Coordinates", "File Name" };
    }

    class tScanInSortItem
    {
        /// <summary>
        /// SI_NONE is 0, so a default-initialised value means no sort key. The other members number
        /// from 1 in declaration order.
        /// </summary>
        public enum SortItem
        {
            SI_NONE = 0,
            SI_ID,
            SI_ScanDateTime,
            SI_LookupPresent,
            SI_IsDuplicate,
            SI_SiteID,
            SI_Species
        }
        public tScanInSortItem()
        {
        }        
    }

    class tLookupSortItem
    {
        /// <summary>
        /// Uses the same numbering scheme as the scan-in keys, with only ID and Note.
        /// </summary>
        public enum SortItem
        {
            SI_NONE = 0,
            SI_ID,
            SI_Note
        }
        public tLookupSortItem()
        {
        }        
    }

    class tDownloadSortItem
    {
        /// <summary>
        /// Adds DownloadDateTime and FileName, and omits SiteID and Species, compared with the
        /// scan-in keys.
        /// </summary>
        public enum SortItem
        {
            SI_NONE = 0,
            SI_ID,
            SI_ScanDateTime,
            SI_DownloadDateTime,
            SI_LookupPresent,
            SI_IsDuplicate,
            SI_FileName
        }
        public tDownloadSortItem()
        {
        }
    }
}
