/*
 * Xunit tests that check how tag records and tag IDs are parsed, converted, found and flagged, and
 * that a tag dataset keeps its rows through XML. Every ID check is against one constant, which
 * packs country code 985 above bit 40 and the 12-digit national number below it. The parse tests
 * feed whole reader lines to the static parsers and read the fields of the decoded tag. The last
 * test writes a filled dataset to a temporary file, reads it back and compares each table row by
 * row.
 */
using System;
using System.IO;
using System.Linq;
using CylaVan;
using Xunit;

namespace CylaVan.Tests
{
    public class TagTests
    {
        /// <summary>
        /// The national number 152123456789 is below 2^40, so it fits under the country code
        /// without overlap.
        /// </summary>
        private const ulong ID_985 = (985UL << 40) | 152123456789UL;

        [Fact]
        public void ScanInRecordIsParsedInHexAndDecimalForm()
        {
            // ID "3D9.236B43BD15" is hex, date is month-first, antenna "0A" is read as hex 10 and
            // the trailing "37.5 C" gives the temperature.
            tDecodedTag ATag = tTagClass.DoParseScanInRecord("TAG: 01 0A 12/25/2024 14:03:07 3D9.236B43BD15 37.5 C", tReader.ReaderType.Generic, 0);
            Assert.Equal(ID_985, ATag.TagID);
            Assert.Equal(new DateTime(2024, 12, 25, 14, 3, 7), ATag.ScanDateTime);
            Assert.Equal((byte)1, ATag.ReaderID);
            Assert.Equal((byte)10, ATag.AntennaID);
            Assert.Equal(37.5, ATag.Temperature);

            // The same ID in decimal form gives the same value, and antenna "010" reads as decimal
            // 10; with no temperature field the temperature stays 0.0.
            ATag = tTagClass.DoParseDownloadRecord("TAG: 001 010 25/12/2024 14:03:07 985.152123456789", tReader.ReaderType.Generic, 1);
            Assert.Equal(ID_985, ATag.TagID);
            Assert.Equal((byte)10, ATag.AntennaID);
            Assert.Equal(0.0, ATag.Temperature);
        }

        [Fact]
        public void RecordWithWrongDateFormatIsRejectedAndFlagged()
        {
            // A year-first date makes the whole record fail with ID 0, but the flag is set.
            tDecodedTag ATag = tTagClass.DoParseDownloadRecord("TAG: 01 01 2024/12/25 14:03:07 3D9.236B43BD15", tReader.ReaderType.Generic, 0);
            Assert.Equal(0UL, ATag.TagID);
            Assert.True(ATag.F_ErrorDateFormatDetected);

            // A line that is no tag record also gives ID 0 but leaves the flag clear, so the flag
            // alone tells a bad tag line from other text.
            ATag = tTagClass.DoParseDownloadRecord("Download Complete", tReader.ReaderType.Generic, 0);
            Assert.Equal(0UL, ATag.TagID);
            Assert.False(ATag.F_ErrorDateFormatDetected);
        }

        [Fact]
        public void IsoIDConvertsBetweenHexAndDecimal()
        {
            Assert.Equal("985.152123456789", tTagClass.DoConvertISOTag_HexToDec("3D9.236B43BD15"));
            Assert.Equal("3D9.236B43BD15", tTagClass.DoConvertISOTag_DecToHex("985.152123456789"));
            // A hex national part one digit short yields an empty string, not a shorter number.
            Assert.Equal(string.Empty, tTagClass.DoConvertISOTag_HexToDec("3D9.236B43BD1"));
            // Setting bit 56 above the ID leaves the hex text unchanged, so display uses only the
            // country code and national number.
            Assert.Equal("3D9.236B43BD15", tTagClass.DoTagIDToStr(ID_985 | 0x0100000000000000UL, tTagClass.tTagDisplayFormat.HEX));
        }

        [Fact]
        public void TagIDIsFoundInsideATextLine()
        {
            ulong ATagID;
            int ATagPos;
            int ATagLen;
            Assert.True(tTagClass.DoSearchForTagID("Rex 985.152123456789 brown", out ATagID, out ATagPos, out ATagLen, false, tTagClass.tTagDisplayFormat.HEX));
            Assert.Equal(ID_985, ATagID);
            // Position 4 is just after "Rex ", and length 16 covers "985.152123456789".
            Assert.Equal(4, ATagPos);
            Assert.Equal(16, ATagLen);
            Assert.True(tTagClass.DoSearchForTagID("pen 3 AVID*017*312*639", out ATagID, out ATagPos, out ATagLen, false, tTagClass.tTagDisplayFormat.HEX));
            Assert.Equal("AVID*017*312*639", tTagClass.DoTagIDToStr(ATagID, tTagClass.tTagDisplayFormat.DEC));
            // An 11-digit national part is not taken as a tag ID.
            Assert.False(tTagClass.DoSearchForTagID("no 985.15212345678 here", out ATagID, out ATagPos, out ATagLen, false, tTagClass.tTagDisplayFormat.HEX));
        }

        [Fact]
        public void TestTagsAreTheIsoCode999()
        {
            Assert.True(tTagClass.IsTagTestTag((999UL << 40) | 1UL));
            Assert.False(tTagClass.IsTagTestTag(ID_985));
        }

        /// <summary>
        /// Edge values are used to prove nothing is cut off by the XML round trip: the top flag
        /// bit, milliseconds, a SignalLevel of 65535 and a custom column.
        /// </summary>
        [Fact]
        public void DataSetTagsSurvivesSaveAndLoad()
        {
            DataSetTags ATags = new DataSetTags();
            DataSetTags.DataTableScanInRow AScan = ATags.DataTableScanIn.NewDataTableScanInRow();
            AScan.TagID = ID_985 | 0x0100000000000000UL;
            AScan.ScanDateTime = new DateTime(2024, 12, 25, 14, 3, 7, 250);
            AScan.ReaderID = 1;
            AScan.SignalLevel = 65535;
            AScan.GPS_Latitude = 1000;
            AScan.CustColumn01 = "Site A";
            ATags.DataTableScanIn.AddDataTableScanInRow(AScan);
            DataSetTags.DataTableLookupRow ALookup = ATags.DataTableLookup.NewDataTableLookupRow();
            ALookup.TagID = ID_985;
            ALookup.Notes = "note";
            ATags.DataTableLookup.AddDataTableLookupRow(ALookup);
            DataSetTags.DataTableDownloadRow ADownload = ATags.DataTableDownload.NewDataTableDownloadRow();
            ADownload.TagID = ID_985;
            ADownload.NewTemperature = 37.5;
            ADownload.FileName = "Node 0A";
            ATags.DataTableDownload.AddDataTableDownloadRow(ADownload);

            string AFile = Path.GetTempFileName();
            try
            {
                ATags.WriteXml(AFile);
                DataSetTags ALoaded = new DataSetTags();
                ALoaded.ReadXml(AFile);
                foreach (string ATable in new[] { "DataTableScanIn", "DataTableLookup", "DataTableDownload" })
                {
                    Assert.Equal(ATags.Tables[ATable].Rows.Cast<System.Data.DataRow>().Select(x => x.ItemArray),
                                 ALoaded.Tables[ATable].Rows.Cast<System.Data.DataRow>().Select(x => x.ItemArray));
                }
                // The row is looked up by the original row's Index_Tag, so the key must survive
                // the reload as well.
                Assert.Equal("Site A", ALoaded.DataTableScanIn.FindByIndex_Tag(AScan.Index_Tag).CustColumn01);
                Assert.Equal(ID_985, ALoaded.DataTableLookup.Single().TagID);
            }
            finally
            {
                File.Delete(AFile);
            }
        }
    }
}
