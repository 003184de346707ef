/*
 * Exports the rows shown in a DataGridView either to a fixed-width text file or to a new table in
 * an Access database. Both methods take their columns from the grid's visible columns, and their
 * rows either from the grid's selected rows, using each cell's formatted value, or from the rows
 * of the backing DataTable, which become display strings through the tCellFormatting routine for
 * their DataSetTags row type. The text export makes two passes over the same rows: the first
 * measures column widths and the second pads each value to them, and the padded lines are appended
 * to the file under a short heading block. The Access export builds a table of text columns
 * through ADOX, creating the database file if it does not exist, then inserts one parameterized
 * row per collected record over OLE DB. Both clear the grid selection while collecting rows, call
 * DoProgressShow as they go, and report through a bool plus an out message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Windows.Forms.DataVisualization.Charting;

namespace CylaVan
{
    // ==============================================================================

    public partial class MainForm : Form
    {
        // ---------------------------------------------------------------

        // WRITE TO TAB DELIMITED TEXT FILE

        bool Text_DoWriteToFile(DataGridView AGridView, DataTable ADataTable,
                         bool F_SelectedRowsOnly, string FilePath,
                         out string AResultMessage)
        {
            // get visible columns
            DataGridViewColumn[] XVisibleColumns;
            // Any exception while reading the grid's columns becomes a false result with a
            // message, so callers only need to check the return value and AResultMessage.
            try
            {
                // Visible columns fix the layout for the whole export: their order is the order of
                // fields in every output line, and their count bounds every per-row loop below.
                XVisibleColumns = (from DataGridViewColumn X in AGridView.Columns where X.Visible select X).ToArray();
                // With nothing visible there is nothing to lay out, so the export stops before any
                // progress is shown or the file is touched.
                if (XVisibleColumns.Length == 0)
                {
                    AResultMessage = "No visible columns to export";
                    return false;
                }
            }
            catch (Exception E)
            {
                AResultMessage = "Error creating columns:\r\n" + E.Message;
                return false;
            }

            // initialize column widths
            int[] XColumnWidths = new int[XVisibleColumns.Length];
            // Each width starts at its header length, so a column is never narrower than its
            // title; a "Date" column whose values are all 3 characters long stays 4 wide.
            for (int XColumnCnt = 0; XColumnCnt < XVisibleColumns.Length; XColumnCnt++)
                XColumnWidths[XColumnCnt] = XVisibleColumns[XColumnCnt].HeaderText.Length;

            // gather rows & column widths
            List<DataGridViewRow> XDataGridViewRows = null;
            // Counts the rows processed in the current pass and only drives the progress display;
            // it is reset to 0 before the record pass.
            int XDataGridViewRowIndex = 0;
            try
            {
                // The two sources differ. Selected-row mode reads the grid's own formatted cells.
                // The full export reads the DataTable rows directly and formats them itself,
                // without consulting the grid's rows.
                if (F_SelectedRowsOnly)
                {
                    // The selected rows are captured into a list that the record pass reuses, so
                    // both passes see exactly the same rows in the grid's row order.
                    XDataGridViewRows = (from DataGridViewRow X in AGridView.Rows where X.Selected select X).ToList();
                    // Clearing the selection comes after the list is built; doing it first would
                    // leave the list empty and the export would end with "No data to export".
                    AGridView.ClearSelection();
                    if (XDataGridViewRows.Count > 0)
                    {
                        for (int j = 0; j < XDataGridViewRows.Count; j++)
                        {
                            // The mask 0x1ff is 511, so progress is shown when the counter is 0,
                            // 512, 1024 and so on, which keeps UI updates to one per 512 rows.
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, XDataGridViewRows.Count, "Formatting columns...");
                            XDataGridViewRowIndex++;

                            // determine column widths
                            try
                            {
                                // Same query as the record pass below; widths measured here
                                // must match the strings written there, so both passes have to
                                // stay identical.
                                string[] XValues = (from DataGridViewCell X in XDataGridViewRows[j].Cells where X.Visible select X.FormattedValue).Select(x => x == null ? string.Empty : x.ToString()).ToArray();
                                // Only values that exist are indexed, so a row with fewer visible
                                // cells than visible columns leaves the remaining widths
                                // unchanged.
                                for (int i = 0; i < XVisibleColumns.Length; i++)
                                {
                                    if (i < XValues.Length)
                                    {
                                        // Width is measured in characters of the formatted string,
                                        // so a value "12345" in a column headed "ID" widens that
                                        // column from 2 to 5.
                                        int XColWidth = XValues[i].Length;
                                        if (XColumnWidths[i] < XColWidth)
                                            XColumnWidths[i] = XColWidth;
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
                else
                {
                    // Selection is cleared in this mode too, so after either kind of export the
                    // grid shows no selected rows.
                    AGridView.ClearSelection();
                    // An empty table skips the width pass; widths stay at header lengths and the
                    // record pass finds no rows, so the method ends with "No data to export".
                    if (ADataTable.Rows.Count > 0)
                    {
                        for (int j = 0; j < ADataTable.Rows.Count; j++)
                        {
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, ADataTable.Rows.Count, "Formatting columns...");
                            XDataGridViewRowIndex++;

                            // determine column widths
                            try
                            {
                                // The row's runtime type picks the formatter; a row that is none
                                // of the three DataSetTags types adds nothing to the widths and is
                                // also skipped by the record pass.
                                DataRow XDataRow = ADataTable.Rows[j];
                                if (XDataRow is DataSetTags.DataTableScanInRow)
                                {
                                    DataSetTags.DataTableScanInRow XTableRow = XDataRow as DataSetTags.DataTableScanInRow;
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            // The raw value is read from the DataTable row by the
                                            // column's DataPropertyName, so a visible column whose
                                            // name is not a table column throws and is left at its
                                            // header width.
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            // A fresh formatting event is built for each cell,
                                            // carrying the grid column index, row index 0, the raw
                                            // value and a new style. After the formatter call,
                                            // whatever it left in XEvent.Value is read back as the
                                            // display text.
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_ScanIn(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            // The cast needs the formatter to leave a string; a
                                            // non-string value, a null (which fails on Length) or
                                            // an exception inside the formatter falls into the
                                            // empty catch and leaves this column's width as it
                                            // was.
                                            int XColWidth = ((string)XEvent.Value).Length;
                                            if (XColumnWidths[i] < XColWidth)
                                                XColumnWidths[i] = XColWidth;
                                        }
                                        catch
                                        { }
                                    }
                                }
                                else if (XDataRow is DataSetTags.DataTableLookupRow)
                                {
                                    // Lookup rows are measured with the same steps as scan-in
                                    // rows, but FormatCell_Lookup takes no date or antenna ID
                                    // format.
                                    DataSetTags.DataTableLookupRow XTableRow = XDataRow as DataSetTags.DataTableLookupRow;
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Lookup(AGridView, XEvent);
                                            int XColWidth = ((string)XEvent.Value).Length;
                                            if (XColumnWidths[i] < XColWidth)
                                                XColumnWidths[i] = XColWidth;
                                        }
                                        catch
                                        { }
                                    }
                                }
                                else if (XDataRow is DataSetTags.DataTableDownloadRow)
                                {
                                    // Download rows use FormatCell_Download with the same
                                    // AppSettings formats as scan-in rows; this branch must stay
                                    // in step with the matching branch of the record pass so
                                    // measured and written text agree.
                                    DataSetTags.DataTableDownloadRow XTableRow = XDataRow as DataSetTags.DataTableDownloadRow;
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Download(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            int XColWidth = ((string)XEvent.Value).Length;
                                            if (XColumnWidths[i] < XColWidth)
                                                XColumnWidths[i] = XColWidth;
                                        }
                                        catch
                                        { }
                                    }
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                // Row and cell errors are swallowed by the inner catches, so only an exception
                // outside them ends the export here, with the same message prefix as a column
                // error.
                AResultMessage = "Error creating columns:\r\n" + E.Message;
                return false;
            }

            // format data & check for empty column data
            string XHeaderLine = string.Empty;
            // Header and separator are built from the measured widths, so the record pass must pad
            // to the same widths for the dashes to line up with the data.
            string XSeparatorLine = string.Empty;
            // Columns are padded with spaces and joined by two spaces, giving a fixed-width
            // layout; every header, separator and data cell ends with this separator, the last one
            // included.
            String XColumnSeparator = "  ";
            // Widths 4 and 6 with headers "Date" and "Tag" produce "Date  Tag     " and "----
            // ------  ".
            for (int i = 0; i < XVisibleColumns.Length; i++)
            {
                // A width of 0 only arises from an empty header whose measured values were all
                // empty or unmeasured; such a column gets no header or separator cell here.
                if (XColumnWidths[i] > 0)
                {
                    string XHeader = XVisibleColumns[i].HeaderText;
                    // Spaces are added one at a time until the header reaches the column width;
                    // the dashes are then counted from this padded length, so they span the full
                    // column.
                    while (XHeader.Length < XColumnWidths[i])
                        XHeader += " ";
                    for (int j = 0; j < XHeader.Length; j++)
                    {
                        XSeparatorLine += "-";
                    }
                    XHeaderLine += XHeader + XColumnSeparator;
                    XSeparatorLine += XColumnSeparator;
                }
            }

            // gather records
            List<string> XLines = new List<string>();
            // Reset so the record pass reports its progress from 0 against the same row count.
            XDataGridViewRowIndex = 0;
            try
            {
                // This pass mirrors the width pass row for row and must use the same formatting
                // calls, because a string longer than its measured width would push later columns
                // out of line.
                if (F_SelectedRowsOnly)
                {
                    if (XDataGridViewRows.Count > 0)
                    {
                        for (int j = 0; j < XDataGridViewRows.Count; j++)
                        {
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, XDataGridViewRows.Count, "Formatting records...");
                            XDataGridViewRowIndex++;

                            try
                            {
                                // In the selected-rows path the values come from the grid cells,
                                // and null formatted values become empty strings, so each value
                                // stays in its own visible column. The check against
                                // XValues.Length only stops the loop from overrunning the
                                // array.
                                string[] XValues = (from DataGridViewCell X in XDataGridViewRows[j].Cells where X.Visible select X.FormattedValue).Select(x => x == null ? string.Empty : x.ToString()).ToArray();
                                // Builds one output line per row by padding each value to its
                                // column width and appending the two-space separator.
                                StringBuilder SB = new StringBuilder();
                                for (int i = 0; i < XVisibleColumns.Length; i++)
                                {
                                    if (i < XValues.Length)
                                    {
                                        // A value already as wide as its column gets no padding;
                                        // because the widths were measured from these same
                                        // strings, no value exceeds its width.
                                        StringBuilder XColText = new StringBuilder(XValues[i]);
                                        while (XColText.Length < XColumnWidths[i])
                                            XColText.Append(' ');
                                        XColText.Append(XColumnSeparator);
                                        SB.Append(XColText);
                                    }
                                }
                                XLines.Add(SB.ToString());
                            }
                            catch
                            { }
                        }
                    }
                }
                else
                {
                    // The DataTable path does not read the selection, so clearing it here does not
                    // change which rows are written.
                    AGridView.ClearSelection();
                    if (ADataTable.Rows.Count > 0)
                    {
                        for (int j = 0; j < ADataTable.Rows.Count; j++)
                        {
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, ADataTable.Rows.Count, "Formatting records...");
                            XDataGridViewRowIndex++;

                            try
                            {
                                DataRow XDataRow = ADataTable.Rows[j];
                                // As in the width pass, the row's type chooses the formatter, and
                                // an unknown row type produces no line, so the reported row count
                                // can be smaller than the table's.
                                if (XDataRow is DataSetTags.DataTableScanInRow)
                                {
                                    DataSetTags.DataTableScanInRow XTableRow = XDataRow as DataSetTags.DataTableScanInRow;
                                    StringBuilder SB = new StringBuilder();
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            // Lookup and formatting repeat the width pass step by
                                            // step. If a cell throws here, its text and separator
                                            // are both left out of the line, so the later values
                                            // in that line start earlier than their headers.
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_ScanIn(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            // The formatted string seeds the builder; a null from
                                            // the formatter gives an empty builder here, which is
                                            // padded out to the full width with spaces.
                                            StringBuilder XColText = new StringBuilder((string)XEvent.Value);
                                            while (XColText.Length < XColumnWidths[i])
                                                XColText.Append(' ');
                                            XColText.Append(XColumnSeparator);
                                            SB.Append(XColText);
                                        }
                                        catch { }
                                    }
                                    // Each scan-in row adds exactly one line, even when every cell
                                    // failed; such a line is empty.
                                    XLines.Add(SB.ToString());
                                }
                                else if (XDataRow is DataSetTags.DataTableLookupRow)
                                {
                                    // Lookup rows are written the same way, using
                                    // FormatCell_Lookup without the AppSettings formats.
                                    DataSetTags.DataTableLookupRow XTableRow = XDataRow as DataSetTags.DataTableLookupRow;
                                    StringBuilder SB = new StringBuilder();
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Lookup(AGridView, XEvent);
                                            StringBuilder XColText = new StringBuilder((string)XEvent.Value);
                                            while (XColText.Length < XColumnWidths[i])
                                                XColText.Append(' ');
                                            XColText.Append(XColumnSeparator);
                                            SB.Append(XColText);
                                        }
                                        catch { }
                                    }
                                    XLines.Add(SB.ToString());
                                }
                                else if (XDataRow is DataSetTags.DataTableDownloadRow)
                                {
                                    // Download rows use the same formatter call as in their width
                                    // pass; changing the arguments in one place and not the other
                                    // breaks column alignment.
                                    DataSetTags.DataTableDownloadRow XTableRow = XDataRow as DataSetTags.DataTableDownloadRow;
                                    StringBuilder SB = new StringBuilder();
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Download(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            StringBuilder XColText = new StringBuilder((string)XEvent.Value);
                                            while (XColText.Length < XColumnWidths[i])
                                                XColText.Append(' ');
                                            XColText.Append(XColumnSeparator);
                                            SB.Append(XColText);
                                        }
                                        catch { }
                                    }
                                    XLines.Add(SB.ToString());
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                // The record pass uses the same message as the width pass, so the text alone does
                // not show which pass failed.
                AResultMessage = "Error creating columns:\r\n" + E.Message;
                return false;
            }

            // Only the number of collected lines is checked; with no exportable rows the method
            // returns before the file is opened, so nothing is appended.
            if (XLines.Count <= 0)
            {
                AResultMessage = "No data to export";
                return false;
            }

            // OK TEXT FILE TO WRITE

            // write file
            TextWriter XTextOut = null;
            // Opening and writing share one try, so any IO error becomes a false result with its
            // message, and the finally closes the writer whether or not the write succeeded.
            try
            {
                // The file is opened in append mode, so exporting to an existing file adds a new
                // block after its current contents instead of replacing them.
                XTextOut = new StreamWriter(FilePath, true);
                // Each block starts with the assembly description and version, then the export
                // mode, the local export time and a blank line before the column heading.
                XTextOut.WriteLine("{0} Version {1}", tAssemblyAttributes.AssemblyDescription, tAssemblyAttributes.AssemblyVersion);

                if (F_SelectedRowsOnly)
                    XTextOut.WriteLine("Export Selected Records To File");
                else
                    XTextOut.WriteLine("Export All Records To File");

                // DateTime.Now.ToString() uses the current culture's format, so the timestamp text
                // differs between machines with different regional settings.
                XTextOut.WriteLine("Export Date/Time: " + DateTime.Now.ToString());
                XTextOut.WriteLine("");

                // Header and separator are written directly above the data lines that were padded
                // to the same widths.
                XTextOut.WriteLine(XHeaderLine);
                XTextOut.WriteLine(XSeparatorLine);

                for (int i = 0; i < XLines.Count; i++)
                    XTextOut.WriteLine(XLines[i]);

                // The reported count is the number of lines written, which leaves out rows of an
                // unknown type and rows whose processing threw.
                AResultMessage = "Export to text file completed successfully.\r\nFile: " + FilePath + "\r\nRows exported: " + XLines.Count().ToString();
                return true;
            }
            catch (Exception E)
            {
                // Part of the block may already have been appended when this happens; the finally
                // below still closes the writer.
                AResultMessage = "Error writing file:\r\n" + E.Message;
                return false;
            }
            finally
            {
                // XTextOut stays null if the StreamWriter constructor failed, and the check keeps
                // the method returning false with its message instead of throwing from the finally
                // block.
                if (XTextOut != null)
                    XTextOut.Close();
            }
        }

        // ---------------------------------------------------------------

        // WRITE TO ACCESS DB FILE

        bool Access_DoWriteAccessDB(DataGridView AGridView, DataTable ADataTable,
                         bool F_SelectedRowsOnly, string DBPath, string TableNm,
                         out string AResultMessage)
        {
            // create new ADOX catalog and new ADOX table
            ADOX.Catalog XCat;
            ADOX.Table XDataTable;

            // Both COM objects are created by class ID and cast to the ADOX types. If that fails,
            // the method returns false with the install message before anything else is done.
            try
            {
                XCat = (ADOX.Catalog)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00000602-0000-0010-8000-00AA006D2EA4")));
                XDataTable = (ADOX.Table)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00000609-0000-0010-8000-00AA006D2EA4")));

                // Naming the ADOX table here fixes the name used both when it is appended to the
                // catalog and in every INSERT statement.
                XDataTable.Name = TableNm;
            }
            catch
            {
                AResultMessage = "Unable to create a MS Access database.\r\nMS Access export function requires a copy of MS Access installed on this computer.";
                return false;
            }

            // get visible columns and define appropriate column data types
            DataGridViewColumn[] XVisibleColumns;
            try
            {
                // Visible columns become table fields in the same order; the value order in each
                // collected row must match it, because the INSERT statement names no columns.
                XVisibleColumns = (from DataGridViewColumn X in AGridView.Columns where X.Visible select X).ToArray();
                if (XVisibleColumns.Length > 0)
                {
                    // Field names come from the header text, not from DataPropertyName, so the
                    // Access table uses the names shown in the grid's headers.
                    for (int i = 0; i < XVisibleColumns.Length; i++)
                    {
                        // Create all fields as text for now (only support for exporting results from database)
                        XDataTable.Columns.Append(XVisibleColumns[i].HeaderText, ADOX.DataTypeEnum.adVarWChar, 0);
                    }
                }
                else
                {
                    AResultMessage = "No visible columns to export";
                    return false;
                }
            }
            catch (Exception E)
            {
                AResultMessage = "Error creating columns:\r\n" + E.Message;
                return false;
            }

            // file OLE connection string & append/create table to access database
            string XConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DBPath + "; Jet OLEDB:Engine Type=5";

            // The outer try catches failures of File.Exists or of creating the ADODB connection
            // object; the inner tries report opening, lookup and create errors with their own
            // messages.
            try
            {
                // An existing file is opened and gets the new table added; a missing file is
                // created as a new database from the connection string above.
                if (File.Exists(DBPath))
                {
                    // The existing-database path opens its own ADODB connection and hands it to
                    // the catalog; the finally closes that connection before any rows are written.
                    ADODB.Connection XDBConn = (ADODB.Connection)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00000514-0000-0010-8000-00AA006D2EA4")));

                    try
                    {
                        // open connection
                        XDBConn.Open(XConnStr);
                        XCat.ActiveConnection = XDBConn;
                        // The whole table list is scanned before appending; a match ends the
                        // export with false and leaves the database unchanged.
                        foreach (ADOX.Table XTableExisting in XCat.Tables)
                        {
                            // string.Equals is an ordinal, case-sensitive comparison, so a new
                            // table "Tags" is not matched against an existing "tags" here.
                            if (XTableExisting.Name.Equals(TableNm))
                            {
                                AResultMessage = "Error exporting data to MS Access:\r\nSelected database already contains table '" + TableNm  +"'";
                                return false;
                            }
                        }
                        // Appending the ADOX table creates it in the database before any row is
                        // collected, so a later "No data to export" still leaves this empty table
                        // behind.
                        XCat.Tables.Append(XDataTable);
                    }
                    catch (Exception E)
                    {
                        AResultMessage = "Error checking existing database:\r\n" + E.Message;
                        return false;
                    }
                    finally
                    {
                        // close connection
                        if (XDBConn != null)
                            XDBConn.Close();
                        // Dropping the catalog here and in the other branch means the later row
                        // inserts go through a separate OleDbConnection rather than ADOX.
                        XCat = null;
                    }
                }
                else
                {
                    try
                    {
                        // Create builds a new database file at DBPath and leaves the catalog
                        // connected to it, which is why the finally below reads ActiveConnection
                        // to close it.
                        XCat.Create(XConnStr);
                        XCat.Tables.Append(XDataTable);
                    }
                    catch (Exception E)
                    {
                        AResultMessage = "Error creating new database:\r\n" + E.Message;
                        return false;
                    }
                    finally
                    {
                        // The as-cast yields null when ActiveConnection is not an
                        // ADODB.Connection, so Close is only called on a connection object that
                        // exists.
                        ADODB.Connection XConn = XCat.ActiveConnection as ADODB.Connection;
                        if (XConn != null)
                        {
                            XConn.Close();
                        }
                        XCat = null;
                    }
                }
            }
            catch (Exception E)
            {
                AResultMessage = "File IO operations error:\r\n" + E.Message;
                return false;
            }

            // read rows to export
            List<string[]> XDataRows = new List<string[]>();
            // Rows are collected as arrays of display strings before the insert connection is
            // opened, so all formatting is finished before any row is written.
            try
            {
                // Progress counter, shown every 512 rows as in the text export.
                int XDataGridViewRowIndex = 0;

                if (F_SelectedRowsOnly)
                {
                    // The selected rows are captured before the selection is cleared on the next
                    // line; reversing the two would find no rows.
                    List<DataGridViewRow> XDataGridViewRows = (from DataGridViewRow X in AGridView.Rows where X.Selected select X).ToList();
                    AGridView.ClearSelection();
                    if (XDataGridViewRows.Count > 0)
                    {
                        for (int j = 0; j < XDataGridViewRows.Count; j++)
                        {
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, XDataGridViewRows.Count, "Formatting records...");
                            XDataGridViewRowIndex++;

                            try
                            {
                                // As in the text export, null formatted values become empty
                                // strings, so a selected row carries one value per visible
                                // column for the positional INSERT below.
                                string[] XValues = (from DataGridViewCell X in XDataGridViewRows[j].Cells where X.Visible select X.FormattedValue).Select(x => x == null ? string.Empty : x.ToString()).ToArray();
                                // A row with no visible cells adds no record.
                                if (XValues.Length > 0)
                                {
                                    XDataRows.Add(XValues);
                                }
                            }
                            catch
                            { }
                        }
                    }
                }
                else
                {
                    // This path reads every DataTable row regardless of the selection; clearing
                    // the selection only changes what the grid shows afterwards.
                    AGridView.ClearSelection();
                    if (ADataTable.Rows.Count > 0)
                    {
                        for (int j = 0; j < ADataTable.Rows.Count; j++)
                        {
                            if ((XDataGridViewRowIndex & 0x1ff) == 0x0)
                                DoProgressShow(XDataGridViewRowIndex, ADataTable.Rows.Count, "Formatting records...");
                            XDataGridViewRowIndex++;

                            try
                            {
                                DataRow XDataRow = ADataTable.Rows[j];
                                // The row type chooses the formatter as in the text export, and an
                                // unknown row type adds no record.
                                if (XDataRow is DataSetTags.DataTableScanInRow)
                                {
                                    DataSetTags.DataTableScanInRow XTableRow = XDataRow as DataSetTags.DataTableScanInRow;
                                    // The array always has one slot per visible column, so every
                                    // row passed to the insert loop has as many values as the
                                    // table has fields.
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_ScanIn(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            // A null from the formatter is stored as null here and
                                            // later makes the character replacement in the insert
                                            // loop throw; a non-string value throws on the cast
                                            // and becomes an empty string in the catch.
                                            XValues[i] = (string)XEvent.Value;
                                        }
                                        catch
                                        {
                                            // Failed cells become empty strings rather than being
                                            // dropped, so the later values in the row stay in
                                            // their own fields.
                                            XValues[i] = String.Empty;
                                        }
                                    }
                                    XDataRows.Add(XValues);
                                }
                                else if (XDataRow is DataSetTags.DataTableLookupRow)
                                {
                                    // Lookup rows use FormatCell_Lookup without AppSettings
                                    // formats, with the same one-slot-per-column rule.
                                    DataSetTags.DataTableLookupRow XTableRow = XDataRow as DataSetTags.DataTableLookupRow;
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Lookup(AGridView, XEvent);
                                            XValues[i] = (string)XEvent.Value;
                                        }
                                        catch
                                        {
                                            XValues[i] = String.Empty;
                                        }
                                    }
                                    XDataRows.Add(XValues);
                                }
                                else if (XDataRow is DataSetTags.DataTableDownloadRow)
                                {
                                    // Download rows use FormatCell_Download with the date and
                                    // antenna ID formats, as in the text export.
                                    DataSetTags.DataTableDownloadRow XTableRow = XDataRow as DataSetTags.DataTableDownloadRow;
                                    string[] XValues = new string[XVisibleColumns.Length];
                                    for (int i = 0; i < XVisibleColumns.Length; i++)
                                    {
                                        try
                                        {
                                            int XCol = XVisibleColumns[i].Index;
                                            object XValue = XTableRow[XVisibleColumns[i].DataPropertyName];
                                            DataGridViewCellFormattingEventArgs XEvent = new DataGridViewCellFormattingEventArgs(XCol, 0,
                                                                                                                    XValue, null,
                                                                                                                    new DataGridViewCellStyle());
                                            tCellFormatting.FormatCell_Download(AGridView, XEvent, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            XValues[i] = (string)XEvent.Value;
                                        }
                                        catch
                                        {
                                            XValues[i] = String.Empty;
                                        }
                                    }
                                    XDataRows.Add(XValues);
                                }
                            }
                            catch
                            { }
                        }
                    }
                }

                // With no collected rows the method returns false here, after the table has
                // already been created in the database.
                if (XDataRows.Count <= 0)
                {
                    AResultMessage = "No data to export";
                    return false;
                }
            }
            catch (Exception E)
            {
                // Errors outside the per-row catches end the export here; the table created above
                // stays in the file.
                AResultMessage = "Error collecting data to export to MS Access:\r\n" + E.Message;
                return false;
            }

            // write data to access database table
            if (XDataRows.Count > 0)
            {
                // Inserts run over a new OleDb connection built from the same Jet connection
                // string that created or opened the file.
                try
                {
                    // One connection and one command serve every row; only the command text and
                    // its parameters change per record.
                    OleDbConnection DBConn = new OleDbConnection(XConnStr);
                    OleDbCommand DBCmd = new OleDbCommand();
                    DBCmd.Connection = DBConn;
                    DBCmd.CommandType = CommandType.Text;

                    // open access database connection
                    DBConn.Open();

                    // Just write columns of string type
                    for (int k = 0; k < XDataRows.Count; k++)
                    {
                        // define insert SQL string
                        String XSQLValue = "INSERT INTO [" + TableNm + "] VALUES (";
                        // The previous row's parameters must be cleared, otherwise each INSERT
                        // would carry the old values ahead of the new ones.
                        DBCmd.Parameters.Clear();
                        // A row with no values skips the placeholder loop, so its statement ends
                        // up as VALUES ().
                        if (XDataRows[k].Length > 0)
                        {
                            // One ? placeholder is added per value. OleDb binds parameters by
                            // position, so the @p names are only labels and the value order must
                            // follow the table's field order.
                            for (int i = 0; i < XDataRows[k].Length; i++)
                            {
                                // Write text columns and escape special characters
                                string XVal = XDataRows[k][i].Replace('\'', ' ');
                                // Single and double quotes become spaces and backslashes become
                                // forward slashes before binding, so O'Neil "X" C:\a is stored as
                                // O Neil  X  C:/a.
                                XVal = XVal.Replace('"', ' ');
                                XVal = XVal.Replace('\\', '/');
                                XSQLValue += "?,";
                                DBCmd.Parameters.AddWithValue("@p" + i.ToString(), XVal);
                            }
                            // Removes the comma after the last placeholder, so three values give
                            // INSERT INTO [T] VALUES (?,?,?).
                            XSQLValue = XSQLValue.Remove(XSQLValue.Length - 1);
                        }
                        XSQLValue += ")";

                        // write record to Access database
                        DBCmd.CommandText = XSQLValue;
                        // Each record is executed as its own statement with no enclosing
                        // transaction.
                        DBCmd.ExecuteNonQuery();
                    }

                    // close access database connection
                    DBConn.Close();
                }
                catch (Exception E)
                {
                    // A failure here ends the export with false; rows inserted before the failure
                    // remain in the new table.
                    AResultMessage = "Error writing data to MS Access file:\r\n" + E.Message;
                    return false;
                }
            }

            // operation OK
            AResultMessage = "MS Access database created successfully";
            // Success is reported only after every collected row has been inserted without an
            // exception.
            return true;
        }

        // ---------------------------------------------------------------
    }
}
