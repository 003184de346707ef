/*
 * Checks that OfficeManOpenXML round-trips a table. A one-table DataSet is written to a temporary
 * .xlsx file, read back into a DataTable and compared cell by cell, and a plain text file given to
 * the reader must fail with a message. Each test deletes its file in a finally block, whether or
 * not the asserts pass.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CylaVan;
using Xunit;

namespace CylaVan.Tests
{
    public class OfficeManOpenXMLTests
    {
        [Fact]
        public void WrittenWorkbookReadsBackWithHeaderAndRows()
        {
            DataTable ATable = new DataTable("Scanned Tag IDs");
            ATable.Columns.Add("TagID").Caption = "Tag ID";
            ATable.Columns.Add("Count", typeof(int));
            ATable.Columns.Add("Note");
            // The spaces around the note must survive the round trip unchanged.
            ATable.Rows.Add("982 000123456789", 3, " left ear ");
            ATable.Rows.Add("0006E4A1B2", 12, DBNull.Value);
            DataSet ADataSet = new DataSet();
            ADataSet.Tables.Add(ATable);
            string AFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            try
            {
                // The error text is passed as the assert message, so a failed write or read shows
                // its reason.
                Assert.True(OfficeManOpenXML.WriteSpreadsheetWorkbook(ADataSet, AFile, 1, out string AWriteError), AWriteError);
                Assert.True(OfficeManOpenXML.ReadSpreadsheetWorkbook(AFile, out DataTable ARead, out string AReadError), AReadError);

                // There are three rows: the header plus two data rows. The int Count column comes
                // back as double (3 becomes 3.0), and the DBNull note stays DBNull.
                Assert.Equal(3, ARead.Rows.Count);
                Assert.Equal(new object[] { "Tag ID", "Count", "Note" }, ARead.Rows[0].ItemArray);
                Assert.Equal(new object[] { "982 000123456789", 3.0, " left ear " }, ARead.Rows[1].ItemArray);
                Assert.Equal(new object[] { "0006E4A1B2", 12.0, DBNull.Value }, ARead.Rows[2].ItemArray);
            }
            finally
            {
                File.Delete(AFile);
            }
        }

        [Fact]
        public void ReadingAFileThatIsNoWorkbookFailsWithAMessage()
        {
            string AFile = Path.GetTempFileName();
            try
            {
                // These are CRLF text lines, not the zip package an .xlsx file is, so the read
                // must return false with a non-empty error.
                File.WriteAllText(AFile, "TagID\r\n982 000123456789\r\n");
                Assert.False(OfficeManOpenXML.ReadSpreadsheetWorkbook(AFile, out DataTable ARead, out string AError));
                Assert.False(string.IsNullOrEmpty(AError));
            }
            finally
            {
                File.Delete(AFile);
            }
        }
    }
}
