/*
 * Converts between .xlsx files and ADO.NET tables using the Open XML SDK. Reading walks the first
 * worksheet's rows and places each cell by the column letters of its reference. It converts each
 * cell to a .NET value using the shared string table and a per-style flag that marks date formats.
 * Writing builds one worksheet per table with a caption row, typed cells and optional frozen top
 * rows, and gives each sheet a unique valid name. Both public methods catch every exception and
 * report it through AError with a false result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace CylaVan
{
    /// <summary>
    /// Reads and writes .xlsx workbooks without MS Excel.
    /// </summary>
    public static class OfficeManOpenXML
    {
        /// <summary>
        /// Reads the first sheet. Every sheet row, the first included, becomes a table row, and the columns are
        /// named by their letters (A, B, ...). Text cells give string, numbers double, date-formatted numbers
        /// DateTime, booleans bool and empty cells DBNull.
        /// </summary>
        public static bool ReadSpreadsheetWorkbook(string AFileName, out DataTable ADataTable, out string AError)
        {
            ADataTable = null;
            AError = string.Empty;
            try
            {
                using (SpreadsheetDocument ADocument = SpreadsheetDocument.Open(AFileName, false))
                {
                    WorkbookPart AWorkbookPart = ADocument.WorkbookPart;
                    Sheet ASheet = AWorkbookPart?.Workbook.Sheets?.Elements<Sheet>().FirstOrDefault();
                    if (ASheet == null)
                    {
                        AError = "The workbook has no sheets";
                        return false;
                    }
                    WorksheetPart AWorksheetPart = (WorksheetPart)AWorkbookPart.GetPartById(ASheet.Id);
                    // Shared-string cells hold an index into this array; a workbook without a
                    // shared string table gives an empty array.
                    string[] AStrings = AWorkbookPart.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(x => x.InnerText).ToArray() ?? new string[0];
                    // Indexed by a cell's StyleIndex: true where that cell format displays a date
                    // or time.
                    bool[] ADateStyles = DoGetDateStyles(AWorkbookPart.WorkbookStylesPart?.Stylesheet);

                    List<object[]> ARows = new List<object[]>();
                    // Only rows present in the sheet XML are visited, so a row the file leaves out
                    // produces no table row and the rows after it move up.
                    foreach (Row ARow in AWorksheetPart.Worksheet.Descendants<Row>())
                    {
                        List<object> AValues = new List<object>();
                        foreach (Cell ACell in ARow.Elements<Cell>())
                        {
                            // A reference such as "C5" gives column 2; a cell without a reference
                            // takes the position after the previous cell.
                            int AColumn = (ACell.CellReference != null) ? DoColumnIndex(ACell.CellReference.Value) : AValues.Count;
                            // Pads skipped columns with DBNull, so a row with cells only in A and
                            // D gives [value, DBNull, DBNull, value].
                            while (AValues.Count <= AColumn)
                                AValues.Add(DBNull.Value);
                            AValues[AColumn] = DoCellValue(ACell, AStrings, ADateStyles);
                        }
                        ARows.Add(AValues.ToArray());
                    }

                    ADataTable = new DataTable(ASheet.Name);
                    // The table is as wide as the longest row; shorter rows get DBNull in their
                    // missing trailing columns when added.
                    int AColumns = ARows.Count > 0 ? ARows.Max(x => x.Length) : 0;
                    for (int i = 0; i < AColumns; i++)
                        ADataTable.Columns.Add(DoColumnName(i), typeof(object));
                    foreach (object[] AValues in ARows)
                        ADataTable.Rows.Add(AValues);
                }
                return true;
            }
            catch (Exception ex)
            {
                AError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes one sheet per table, named after the table. The first row holds the column captions, and the
        /// rows above AFrozenRows stay in view while scrolling. Numbers are written as numbers, everything else
        /// as text.
        /// </summary>
        public static bool WriteSpreadsheetWorkbook(DataSet ADataSet, string AFileName, double AFrozenRows, out string AError)
        {
            AError = string.Empty;
            try
            {
                using (SpreadsheetDocument ADocument = SpreadsheetDocument.Create(AFileName, SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart AWorkbookPart = ADocument.AddWorkbookPart();
                    AWorkbookPart.Workbook = new Workbook();
                    Sheets ASheets = AWorkbookPart.Workbook.AppendChild(new Sheets());
                    HashSet<string> ASheetNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    uint ASheetId = 1;
                    foreach (DataTable ATable in ADataSet.Tables)
                    {
                        SheetData ASheetData = new SheetData();
                        // Row 1 holds the captions, so data starts at row 2 and an empty table
                        // still gets a header row.
                        ASheetData.Append(DoNewRow(1, ATable.Columns.Cast<DataColumn>().Select(x => (object)x.Caption)));
                        uint ARowIndex = 2;
                        foreach (DataRow ARow in ATable.Rows)
                            ASheetData.Append(DoNewRow(ARowIndex++, ARow.ItemArray));

                        Worksheet AWorksheet = new Worksheet();
                        // The fractional part is dropped, so 1.9 freezes one row and any value
                        // below 1 freezes none.
                        int AFrozen = (int)AFrozenRows;
                        if (AFrozen > 0)
                        {
                            // With one frozen row the split falls after row 1 and the scrolling
                            // part starts at A2.
                            Pane APane = new Pane { VerticalSplit = AFrozen, TopLeftCell = "A" + (AFrozen + 1), ActivePane = PaneValues.BottomLeft, State = PaneStateValues.Frozen };
                            AWorksheet.Append(new SheetViews(new SheetView(APane) { WorkbookViewId = 0U, TabSelected = ASheetId == 1 }));
                        }
                        // The worksheet schema puts sheet views before sheet data, which is why
                        // the views are appended first.
                        AWorksheet.Append(ASheetData);

                        WorksheetPart AWorksheetPart = AWorkbookPart.AddNewPart<WorksheetPart>();
                        AWorksheetPart.Worksheet = AWorksheet;
                        ASheets.Append(new Sheet { Id = AWorkbookPart.GetIdOfPart(AWorksheetPart), SheetId = ASheetId++, Name = DoSheetName(ATable.TableName, ASheetNames) });
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                AError = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes values left to right from column A; every value, even a skipped one, uses up a
        /// column, so later cells keep their letters.
        /// </summary>
        private static Row DoNewRow(uint ARowIndex, IEnumerable<object> AValues)
        {
            Row ARow = new Row { RowIndex = ARowIndex };
            int AColumn = 0;
            foreach (object AValue in AValues)
            {
                string AReference = DoColumnName(AColumn++) + ARowIndex;
                // Null and DBNull leave the cell out entirely rather than writing an empty one.
                if (AValue == null || AValue is DBNull)
                    continue;
                TypeCode ACode = Type.GetTypeCode(AValue.GetType());
                // The type codes from SByte to Decimal cover the integer, floating-point and
                // decimal types, written through double in round-trip form with a dot separator;
                // booleans, chars and DateTime go to the text branch in the current culture.
                if (ACode >= TypeCode.SByte && ACode <= TypeCode.Decimal)
                    ARow.Append(new Cell(new CellValue(Convert.ToDouble(AValue).ToString("R", CultureInfo.InvariantCulture))) { CellReference = AReference, DataType = CellValues.Number });
                else
                    ARow.Append(new Cell(new InlineString(new Text(Convert.ToString(AValue, CultureInfo.CurrentCulture)) { Space = SpaceProcessingModeValues.Preserve })) { CellReference = AReference, DataType = CellValues.InlineString });
            }
            return ARow;
        }

        /// <summary>
        /// Chooses the conversion by the cell's data type; a cell without one is read as a number.
        /// </summary>
        private static object DoCellValue(Cell ACell, string[] AStrings, bool[] ADateStyles)
        {
            CellValues AType = ACell.DataType?.Value ?? CellValues.Number;
            // Inline strings keep their text inside the cell rather than in a value element, so
            // they are handled before the value is read.
            if (AType == CellValues.InlineString)
                return ACell.InlineString?.InnerText ?? string.Empty;
            string AText = ACell.CellValue?.Text;
            if (AText == null)
                return DBNull.Value;
            if (AType == CellValues.SharedString)
                return AStrings[int.Parse(AText, CultureInfo.InvariantCulture)];
            if (AType == CellValues.Boolean)
                return AText == "1";
            if (AType == CellValues.Date)
                return DateTime.Parse(AText, CultureInfo.InvariantCulture);
            if (AType != CellValues.Number)
                return AText;
            double ANumber = double.Parse(AText, NumberStyles.Float, CultureInfo.InvariantCulture);
            uint AStyle = ACell.StyleIndex?.Value ?? 0;
            // A date-flagged style turns the serial number into a DateTime, whose whole part
            // counts days and whose fraction is the time of day, so 0.5 is noon; a style index
            // past the array keeps the double.
            return (AStyle < ADateStyles.Length && ADateStyles[AStyle]) ? DateTime.FromOADate(ANumber) : (object)ANumber;
        }

        /// <summary>
        /// For each cell format: whether its number format shows a date or time (built-in formats 14-22 and
        /// 45-47, or a custom format with date or time codes outside quotes and brackets).
        /// </summary>
        private static bool[] DoGetDateStyles(Stylesheet AStylesheet)
        {
            if (AStylesheet?.CellFormats == null)
                return new bool[0];
            // Maps custom number format IDs to their codes; two formats with the same ID make
            // ToDictionary throw, which the reader reports as an error.
            Dictionary<uint, string> ACustom = AStylesheet.NumberingFormats?.Elements<NumberingFormat>()
                .Where(x => x.NumberFormatId != null)
                .ToDictionary(x => x.NumberFormatId.Value, x => x.FormatCode?.Value ?? string.Empty) ?? new Dictionary<uint, string>();
            return AStylesheet.CellFormats.Elements<CellFormat>().Select(x =>
            {
                uint AId = x.NumberFormatId?.Value ?? 0;
                if ((AId >= 14 && AId <= 22) || (AId >= 45 && AId <= 47))
                    return true;
                // Quoted literals and bracketed parts are removed first, so "[Red]0.0" is not
                // taken for a date because of the d in Red, while "dd/mm/yyyy" is.
                return ACustom.TryGetValue(AId, out string ACode) && Regex.Replace(ACode, "\"[^\"]*\"|\\[[^\\]]*\\]", "").IndexOfAny("dmyhsDMYHS".ToCharArray()) >= 0;
            }).ToArray();
        }

        /// <summary>
        /// Excel sheet names: at most 31 characters, none of []:*?/\, not starting or ending with an apostrophe,
        /// unique regardless of case.
        /// </summary>
        private static string DoSheetName(string AName, HashSet<string> AUsed)
        {
            // Forbidden characters become underscores before leading and trailing apostrophes are
            // trimmed, so "A/B" becomes "A_B".
            string ABase = new string((AName ?? string.Empty).Select(c => "[]:*?/\\".IndexOf(c) >= 0 ? '_' : c).ToArray()).Trim('\'');
            if (ABase.Length == 0)
                ABase = "Sheet";
            string AResult = ABase.Length > 31 ? ABase.Substring(0, 31) : ABase;
            // HashSet.Add returns false for a name already used in any case, so a second "Tags"
            // becomes "Tags (2)" and a third becomes "Tags (3)".
            for (int n = 2; !AUsed.Add(AResult); n++)
            {
                string ASuffix = " (" + n + ")";
                // The base is cut so the suffix still fits in 31 characters: a 40-character name
                // with " (2)" keeps its first 27 characters.
                AResult = ABase.Substring(0, Math.Min(ABase.Length, 31 - ASuffix.Length)) + ASuffix;
            }
            return AResult;
        }

        private static string DoColumnName(int AIndex)
        {
            string AName = string.Empty;
            // Bijective base 26 with A as 1 and no zero digit: index 25 gives Z, and index 26
            // gives 27, which yields A, then A again, giving AA.
            for (AIndex++; AIndex > 0; AIndex = (AIndex - 1) / 26)
                AName = (char)('A' + (AIndex - 1) % 26) + AName;
            return AName;
        }

        private static int DoColumnIndex(string AReference)
        {
            int AIndex = 0;
            // Reads only the leading letters, ignoring case, so "aa12" sums to 27 and the method
            // returns 26.
            foreach (char c in AReference.TakeWhile(char.IsLetter))
                AIndex = AIndex * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            return AIndex - 1;
        }
    }
}
