/*
 * Builds spreadsheet exports from the form's three tag grids, and keeps the connection controls,
 * status bar and a timed wait dialog in step with the form's connection and activity flags.
 * ExportToExcelFile gathers row text either from the selected grid rows or from the typed table
 * behind the grid. It groups those rows into one DataTable per sheet name and hands the non-empty
 * tables to OfficeManOpenXML.WriteSpreadsheetWorkbook. DoConnectionControl sets control enablement
 * and captions from IsConnected, the HID, serial and Bluetooth flags and the current reader type,
 * then ends by calling DoUpdateStatusBar, which recomputes F_ScanIn and F_ScanIntoLookup and
 * writes the tab-specific counts and activity text. DoWaitWithProcessForm shows a modal FProcess
 * dialog that a background task closes once a deadline passes or the user cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        #region ... ExportExcel Utility ...
        /// <summary>
        /// Returns true only when the workbook writer reports success; every failure path sets
        /// errorStr and returns false, and exceptions become their message rather than propagating.
        /// Column metadata always comes from AGridView, while row text comes from its selected rows
        /// when F_SelectedRowsOnly is set, or otherwise from the matching typed table in
        /// dataSetTags. ADataTable is read only for its row count, as the progress denominator in
        /// the selected-rows path. With F_SheetNameFromFileName set, each row's text in the column
        /// whose header equals SheetNameColumnHeader picks its sheet; otherwise every row goes to
        /// DefaultSheetName.
        /// </summary>
        private bool ExportToExcelFile(
            DataGridView AGridView,
            DataTable ADataTable,
            string fileName,
            bool F_SelectedRowsOnly,
            bool F_SheetNameFromFileName,
            string SheetNameColumnHeader,
            string DefaultSheetName,
            double FrozenRows,
            out string errorStr,
            Action<string> OnProgress)
        {
            // Last percentage reported, so OnProgress fires only when the integer percentage
            // changes; starting at -1 guarantees the first row reports 0%.
            int previousProgress = -1;

            // visibleColumnNames is filled with the header text of every column, visible or not,
            // so a match in it is a position among all columns; visibleColumnHeaders holds only
            // the visible ones and names the output columns.
            string[] visibleColumnNames, visibleColumnHeaders;
            // Stays -1 when F_SheetNameFromFileName is false; the per-row code checks for a
            // non-negative value before indexing with it.
            int sheetNameFromGridColumnIndex = -1;

            // One DataTable per distinct sheet name, created on the first row that targets it and
            // found again by TableName.
            List<DataTable> oTables = new List<DataTable>();

            // Both column lists keep the Columns collection order (by Index), not the on-screen
            // DisplayIndex order, so the exported column order follows the collection.
            List<DataGridViewColumn> oAllColumns = new List<DataGridViewColumn>();
            List<DataGridViewColumn> oVisibleColumns = new List<DataGridViewColumn>();

            #region ... Get All Columns from DataGridView ...
            try
            {
                oAllColumns = AGridView.Columns.Cast<DataGridViewColumn>().ToList();
                oVisibleColumns = AGridView.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).ToList();
                // Export needs at least one visible column; a grid whose columns are all hidden,
                // or that has none, ends here with an error.
                if (oAllColumns.Count > 0 && oVisibleColumns.Count > 0)
                {
                    visibleColumnNames = oAllColumns.Select(x => x.HeaderText).ToArray();
                    visibleColumnHeaders = oVisibleColumns.Select(x => x.HeaderText).ToArray();

                    // Find what column we are using to get the sheet names
                    if (F_SheetNameFromFileName == true)
                    {
                        // The first column whose header matches wins, and Equals is an ordinal,
                        // case-sensitive comparison, so a header of "Zone" does not match "zone".
                        for (int i = 0; i < visibleColumnNames.Length; i++)
                        {
                            if (visibleColumnNames[i].Equals(SheetNameColumnHeader))
                            {
                                sheetNameFromGridColumnIndex = i;
                                break;
                            }
                        }
                        // Fails before touching any rows when sheet names are requested but no
                        // column carries that header.
                        if (sheetNameFromGridColumnIndex < 0)
                        {
                            errorStr = "There is no column for the sheet name requested";
                            return false;
                        }
                    }
                }
                else
                {
                    errorStr = "No visible columns to export";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading the grid's columns is reported through errorStr
                // instead of being thrown.
                errorStr = ex.Message;
                return false;
            }
            #endregion

            try
            {
                // Two paths follow: selected rows read formatted text straight from the grid
                // cells, while a full export reads the typed table behind the grid and formats
                // each value itself.
                if (F_SelectedRowsOnly)
                {
                    // Selected rows are captured before ClearSelection; clearing first would leave
                    // nothing to export. They come back in the grid's Rows order, which is their
                    // listed order, not the order in which they were selected.
                    List<DataGridViewRow> oRows = AGridView.Rows.Cast<DataGridViewRow>().Where(x => x.Selected).ToList();
                    AGridView.ClearSelection();
                    if (oRows.Count > 0)
                    {
                        for (int i = 0; i < oRows.Count; i++)
                        {
                            // Send progress back to caller
                            int currentProgress = ((i) * 100) / ADataTable.Rows.Count;
                            // The percentage is i*100 divided by ADataTable's row count, using
                            // integer division. For example with 250 rows, i = 3 gives 300/250 =
                            // 1, so rows 0 to 2 report 0% and row 3 reports 1%; since i stops one
                            // short of the count, 100% is never reported inside the loop.
                            if (previousProgress != currentProgress)
                            {
                                previousProgress = currentProgress;
                                if (OnProgress != null)
                                {
                                    OnProgress("Exporting records... " + previousProgress.ToString() + "%");
                                }
                            }

                            // Per-row guard: a row that throws while being copied is dropped and
                            // the loop continues with the next row.
                            try
                            {
                                string oSheetName = DefaultSheetName;
                                DataTable oTable;
                                DataGridViewRow oRow = oRows[i];
                                // Formatted (displayed) text of the visible cells in column order,
                                // with null formatted values turned into empty strings; its length
                                // matches visibleColumnHeaders, which the table-building loop
                                // below relies on.
                                List<string> values = oRow.Cells.Cast<DataGridViewCell>().Where(x => x.Visible).Select(x => x.FormattedValue == null ? string.Empty : x.FormattedValue.ToString()).ToList();

                                if (F_SheetNameFromFileName == true)
                                {
                                    if (sheetNameFromGridColumnIndex >= 0)
                                    {
                                        // The sheet name is read from all cells, not only visible
                                        // ones, because sheetNameFromGridColumnIndex counts every
                                        // column; the sheet-name column can therefore be hidden in
                                        // the grid and still drive the split.
                                        List<string> cells = oRow.Cells.Cast<DataGridViewCell>().Select(x => x.FormattedValue == null ? string.Empty : x.FormattedValue.ToString()).ToList();
                                        if (cells.Count > 0 && cells.Count > sheetNameFromGridColumnIndex)
                                        {
                                            string s = cells[sheetNameFromGridColumnIndex];
                                            // An empty sheet-name cell leaves the row in
                                            // DefaultSheetName.
                                            if (s != null && s.Length > 0)
                                            {
                                                oSheetName = s;
                                            }
                                        }
                                    }
                                }

                                // Sheet lookup is case-sensitive, so rows naming "North" and
                                // "north" end up in two separate tables.
                                oTable = oTables.FirstOrDefault(x => x.TableName.Equals(oSheetName));
                                if (oTable == null)
                                {
                                    // First row for this sheet: the table is created with one
                                    // string column per visible grid column, each named and
                                    // captioned with the header text and defaulting to an empty
                                    // string.
                                    oTable = new DataTable(oSheetName);
                                    oTables.Add(oTable);
                                    for (int c = 0; c < values.Count; c++)
                                    {
                                        DataColumn oColumn = new DataColumn(visibleColumnHeaders[c]);
                                        oColumn.DataType = Type.GetType("System.String");
                                        oColumn.Caption = visibleColumnHeaders[c];
                                        oColumn.DefaultValue = "";
                                        oTable.Columns.Add(oColumn);
                                    }
                                }

                                // Values are written by position, so column c of the table
                                // receives the c-th visible cell of the row.
                                DataRow oDataRow = oTable.NewRow();
                                for (int c = 0; c < values.Count; c++)
                                {
                                    oDataRow[c] = values[c];
                                }
                                oTable.Rows.Add(oDataRow);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                else
                {
                    // Whole-list export reads the typed table rather than the grid rows, so every
                    // row of that table is exported in table order, whatever the grid currently
                    // lists. The grid passed in is matched by reference to choose the table.
                    AGridView.ClearSelection();
                    // A grid other than the three known ones adds no tables and ends with the
                    // no-rows error further down.
                    if (AGridView == dataGridViewScanIn)
                    {
                        if (dataSetTags.DataTableScanIn.Rows.Count > 0)
                        {
                            for (int i = 0; i < dataSetTags.DataTableScanIn.Rows.Count; i++)
                            {
                                // Send progress back to caller
                                int currentProgress = ((i) * 100) / dataSetTags.DataTableScanIn.Rows.Count;
                                // Here the denominator is the table's own row count; with 50 rows
                                // each row advances 2%, giving 50 progress messages from 0% up to
                                // 98%.
                                if (previousProgress != currentProgress)
                                {
                                    previousProgress = currentProgress;
                                    if (OnProgress != null)
                                    {
                                        OnProgress("Exporting records... " + previousProgress.ToString() + "%");
                                    }
                                }

                                try
                                {
                                    string oSheetName = DefaultSheetName;
                                    DataTable oTable;
                                    List<string> values = new List<string>();
                                    // Rows are taken by position from the typed table, so the
                                    // export follows the table's stored order.
                                    DataSetTags.DataTableScanInRow oRow = dataSetTags.DataTableScanIn[i];
                                    // Each visible column's value is fetched by its
                                    // DataPropertyName and formatted through
                                    // tCellFormatting.FormatDatabaseValue_ScanIn with the column's
                                    // Index and the application's date and antenna ID formats. A
                                    // column with no matching field throws and yields an empty
                                    // string, keeping values aligned with visibleColumnHeaders.
                                    for (int n = 0; n < oVisibleColumns.Count; n++)
                                    {
                                        try
                                        {
                                            int col0 = oVisibleColumns[n].Index;
                                            object val0 = oRow[oVisibleColumns[n].DataPropertyName];
                                            string str0 = tCellFormatting.FormatDatabaseValue_ScanIn(dataGridViewScanIn, val0, col0, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            values.Add(str0);
                                        }
                                        catch
                                        {
                                            values.Add("");
                                        }
                                    }

                                    if (F_SheetNameFromFileName == true)
                                    {
                                        if (sheetNameFromGridColumnIndex >= 0)
                                        {
                                            List<string> cells = new List<string>();
                                            // The sheet-name position counts all columns, so every
                                            // column is formatted here to keep the list aligned
                                            // with sheetNameFromGridColumnIndex; a failing column
                                            // still adds an empty entry for the same reason.
                                            for (int n = 0; n < oAllColumns.Count; n++)
                                            {
                                                try
                                                {
                                                    int col0 = oAllColumns[n].Index;
                                                    object val0 = oRow[oAllColumns[n].DataPropertyName];
                                                    string str0 = tCellFormatting.FormatDatabaseValue_ScanIn(dataGridViewScanIn, val0, col0, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                                    cells.Add(str0);
                                                }
                                                catch
                                                {
                                                    cells.Add("");
                                                }
                                            }
                                            // A blank formatted value leaves the row in
                                            // DefaultSheetName.
                                            if (cells.Count > 0 && cells.Count > sheetNameFromGridColumnIndex)
                                            {
                                                string s = cells[sheetNameFromGridColumnIndex];
                                                if (s != null && s.Length > 0)
                                                {
                                                    oSheetName = s;
                                                }
                                            }
                                        }
                                    }

                                    // Same case-sensitive sheet lookup and first-row table
                                    // creation as in the selected-rows path.
                                    oTable = oTables.FirstOrDefault(x => x.TableName.Equals(oSheetName));
                                    if (oTable == null)
                                    {
                                        oTable = new DataTable(oSheetName);
                                        oTables.Add(oTable);
                                        for (int c = 0; c < values.Count; c++)
                                        {
                                            DataColumn oColumn = new DataColumn(visibleColumnHeaders[c]);
                                            oColumn.DataType = Type.GetType("System.String");
                                            oColumn.Caption = visibleColumnHeaders[c];
                                            oColumn.DefaultValue = "";
                                            oTable.Columns.Add(oColumn);
                                        }
                                    }

                                    // Column c of the new row receives the c-th visible column's
                                    // formatted value.
                                    DataRow oDataRow = oTable.NewRow();
                                    for (int c = 0; c < values.Count; c++)
                                    {
                                        oDataRow[c] = values[c];
                                    }
                                    oTable.Rows.Add(oDataRow);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else if (AGridView == dataGridViewLookup)
                    {
                        if (dataSetTags.DataTableLookup.Rows.Count > 0)
                        {
                            // Mirrors the ScanIn branch, reading dataSetTags.DataTableLookup
                            // instead.
                            for (int i = 0; i < dataSetTags.DataTableLookup.Rows.Count; i++)
                            {
                                // Send progress back to caller
                                int currentProgress = ((i) * 100) / dataSetTags.DataTableLookup.Rows.Count;
                                if (previousProgress != currentProgress)
                                {
                                    previousProgress = currentProgress;
                                    if (OnProgress != null)
                                    {
                                        OnProgress("Exporting records... " + previousProgress.ToString() + "%");
                                    }
                                }

                                try
                                {
                                    string oSheetName = DefaultSheetName;
                                    DataTable oTable;
                                    List<string> values = new List<string>();
                                    DataSetTags.DataTableLookupRow oRow = dataSetTags.DataTableLookup[i];
                                    // Lookup values are formatted by FormatDatabaseValue_Lookup,
                                    // which takes only the grid, value and column index, with no
                                    // date or antenna format.
                                    for (int n = 0; n < oVisibleColumns.Count; n++)
                                    {
                                        try
                                        {
                                            int col0 = oVisibleColumns[n].Index;
                                            object val0 = oRow[oVisibleColumns[n].DataPropertyName];
                                            string str0 = tCellFormatting.FormatDatabaseValue_Lookup(dataGridViewLookup, val0, col0);
                                            values.Add(str0);
                                        }
                                        catch
                                        {
                                            values.Add("");
                                        }
                                    }

                                    if (F_SheetNameFromFileName == true)
                                    {
                                        if (sheetNameFromGridColumnIndex >= 0)
                                        {
                                            List<string> cells = new List<string>();
                                            // All columns are formatted again to find the
                                            // sheet-name text at sheetNameFromGridColumnIndex,
                                            // with empty entries keeping positions aligned.
                                            for (int n = 0; n < oAllColumns.Count; n++)
                                            {
                                                try
                                                {
                                                    int col0 = oAllColumns[n].Index;
                                                    object val0 = oRow[oAllColumns[n].DataPropertyName];
                                                    string str0 = tCellFormatting.FormatDatabaseValue_Lookup(dataGridViewLookup, val0, col0);
                                                    cells.Add(str0);
                                                }
                                                catch
                                                {
                                                    cells.Add("");
                                                }
                                            }
                                            if (cells.Count > 0 && cells.Count > sheetNameFromGridColumnIndex)
                                            {
                                                string s = cells[sheetNameFromGridColumnIndex];
                                                if (s != null && s.Length > 0)
                                                {
                                                    oSheetName = s;
                                                }
                                            }
                                        }
                                    }

                                    // A row whose sheet table is new gets string columns named
                                    // from the visible headers, exactly as in the other branches.
                                    oTable = oTables.FirstOrDefault(x => x.TableName.Equals(oSheetName));
                                    if (oTable == null)
                                    {
                                        oTable = new DataTable(oSheetName);
                                        oTables.Add(oTable);
                                        for (int c = 0; c < values.Count; c++)
                                        {
                                            DataColumn oColumn = new DataColumn(visibleColumnHeaders[c]);
                                            oColumn.DataType = Type.GetType("System.String");
                                            oColumn.Caption = visibleColumnHeaders[c];
                                            oColumn.DefaultValue = "";
                                            oTable.Columns.Add(oColumn);
                                        }
                                    }

                                    DataRow oDataRow = oTable.NewRow();
                                    for (int c = 0; c < values.Count; c++)
                                    {
                                        oDataRow[c] = values[c];
                                    }
                                    oTable.Rows.Add(oDataRow);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    else if (AGridView == dataGridViewDownload)
                    {
                        if (dataSetTags.DataTableDownload.Rows.Count > 0)
                        {
                            // Mirrors the ScanIn branch over dataSetTags.DataTableDownload, using
                            // FormatDatabaseValue_Download with the same date and antenna ID
                            // formats.
                            for (int i = 0; i < dataSetTags.DataTableDownload.Rows.Count; i++)
                            {
                                // Send progress back to caller
                                int currentProgress = ((i) * 100) / dataSetTags.DataTableDownload.Rows.Count;
                                if (previousProgress != currentProgress)
                                {
                                    previousProgress = currentProgress;
                                    if (OnProgress != null)
                                    {
                                        OnProgress("Exporting records... " + previousProgress.ToString() + "%");
                                    }
                                }

                                try
                                {
                                    string oSheetName = DefaultSheetName;
                                    DataTable oTable;
                                    List<string> values = new List<string>();
                                    DataSetTags.DataTableDownloadRow oRow = dataSetTags.DataTableDownload[i];
                                    // Values for the visible columns; a lookup or formatting
                                    // failure for one column yields an empty string so the row
                                    // stays aligned with the headers.
                                    for (int n = 0; n < oVisibleColumns.Count; n++)
                                    {
                                        try
                                        {
                                            int col0 = oVisibleColumns[n].Index;
                                            object val0 = oRow[oVisibleColumns[n].DataPropertyName];
                                            string str0 = tCellFormatting.FormatDatabaseValue_Download(dataGridViewDownload, val0, col0, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                            values.Add(str0);
                                        }
                                        catch
                                        {
                                            values.Add("");
                                        }
                                    }

                                    if (F_SheetNameFromFileName == true)
                                    {
                                        if (sheetNameFromGridColumnIndex >= 0)
                                        {
                                            List<string> cells = new List<string>();
                                            // Sheet-name text is found among all columns'
                                            // formatted values, so the sheet column may be hidden
                                            // in the grid.
                                            for (int n = 0; n < oAllColumns.Count; n++)
                                            {
                                                try
                                                {
                                                    int col0 = oAllColumns[n].Index;
                                                    object val0 = oRow[oAllColumns[n].DataPropertyName];
                                                    string str0 = tCellFormatting.FormatDatabaseValue_Download(dataGridViewDownload, val0, col0, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
                                                    cells.Add(str0);
                                                }
                                                catch
                                                {
                                                    cells.Add("");
                                                }
                                            }
                                            if (cells.Count > 0 && cells.Count > sheetNameFromGridColumnIndex)
                                            {
                                                string s = cells[sheetNameFromGridColumnIndex];
                                                if (s != null && s.Length > 0)
                                                {
                                                    oSheetName = s;
                                                }
                                            }
                                        }
                                    }

                                    // Rows sharing a sheet name accumulate in one table; the first
                                    // such row defines that table's columns.
                                    oTable = oTables.FirstOrDefault(x => x.TableName.Equals(oSheetName));
                                    if (oTable == null)
                                    {
                                        oTable = new DataTable(oSheetName);
                                        oTables.Add(oTable);
                                        for (int c = 0; c < values.Count; c++)
                                        {
                                            DataColumn oColumn = new DataColumn(visibleColumnHeaders[c]);
                                            oColumn.DataType = Type.GetType("System.String");
                                            oColumn.Caption = visibleColumnHeaders[c];
                                            oColumn.DefaultValue = "";
                                            oTable.Columns.Add(oColumn);
                                        }
                                    }

                                    DataRow oDataRow = oTable.NewRow();
                                    for (int c = 0; c < values.Count; c++)
                                    {
                                        oDataRow[c] = values[c];
                                    }
                                    oTable.Rows.Add(oDataRow);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }

                // Tables that received no row are left out. A table exists only after its first
                // row targets it, so this drops sheets whose rows all failed to be added.
                DataSet oDataSet = new DataSet();
                oDataSet.Tables.AddRange(oTables.Where(x => x.Rows.Count > 0).ToArray());
                // Each remaining table becomes one sheet. fileName and FrozenRows pass straight to
                // OfficeManOpenXML.WriteSpreadsheetWorkbook, whose return value and errorStr
                // become this method's result.
                if (oDataSet.Tables.Count > 0)
                {
                    if (OnProgress != null)
                    {
                        OnProgress("Writing MS Excel file...");
                    }
                    return OfficeManOpenXML.WriteSpreadsheetWorkbook(oDataSet, fileName, FrozenRows, out errorStr);
                }
                else
                {
                    // Reached when nothing was selected, the source table was empty, every row
                    // failed, or the grid was not one of the three known ones.
                    errorStr = "Export resulted in no rows";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Anything thrown outside the per-row guards, including from the workbook writer,
                // is reported through errorStr.
                errorStr = ex.Message;
                return false;
            }
        }
        #endregion

        #region ... Communication ...
        /// <summary>
        /// Label for the active link; the checks run HID, then serial, then Bluetooth, so the first
        /// flag that is set wins, and Bluetooth counts only while BT_Client exists. The port name
        /// is whatever comboBoxSerial currently shows.
        /// </summary>
        private string CurrentCommunicationPortStr
        {
            get
            {
                if (F_HPRConnected)
                {
                    return "HID Device: " + comboBoxSerial.Text;
                }
                else if (F_SerialOpened)
                {
                    return "Serial Port: " + comboBoxSerial.Text;
                }
                else if (F_BT_Opened && BT_Client != null)
                {
                    return "Bluetooth: " + comboBoxSerial.Text;
                }
                else
                {
                    return "Connection Closed";
                }
            }
        }

        /// <summary>
        /// Only a serial link has a selectable speed; HID and Bluetooth report N/A and a closed
        /// connection an empty string, checked in the same order as CurrentCommunicationPortStr.
        /// </summary>
        private string CurrentCommunicationSpeedStr
        {
            get
            {
                if (F_HPRConnected)
                {
                    return "N/A";
                }
                else if (F_SerialOpened)
                {
                    return "Serial Port: " + comboBoxComSpeed.Text;
                }
                else if (F_BT_Opened && BT_Client != null)
                {
                    return "N/A";
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Refreshes every connection-dependent control from the current flags and ends by
        /// refreshing the status bar, so it needs calling after any of those flags change.
        /// IsConnected is sampled once into F_Connected for most controls, while the download
        /// buttons and the device group read it again.
        /// </summary>
        private void DoConnectionControl()
        {
            bool F_Connected = IsConnected;

            // Download and erase are offered only when connected and neither operation is running;
            // Stop is offered only while a download runs.
            buttonsDownloadDownload.Enabled = ((IsConnected == true) && (F_DownloadActive == false) && (F_EraseActive == false));
            buttonDownloadErase.Enabled = ((IsConnected == true) && (F_DownloadActive == false) && (F_EraseActive == false));
            buttonDownloadStop.Enabled = ((IsConnected == true) && (F_DownloadActive == true));

            comboBoxReader.Enabled = !F_Connected;
            comboBoxSerial.Enabled = !F_Connected;

            // The Bluetooth button needs a closed link and a reader type flagged in
            // tReader.BluetoothEnabled, which is indexed by the reader enum's integer value.
            buttonBluetooth.Enabled = ((!F_Connected) && tReader.BluetoothEnabled[(int)CurrentReader]);

            buttonComRefresh.Enabled = !F_Connected;
            groupBoxDeviceControl.Enabled = IsConnected;

            // The Open/Close caption follows the raw link flags rather than IsConnected.
            if (F_HPRConnected == true || F_SerialOpened == true || F_BT_Opened == true)
            {
                buttonComOpen.Text = "Close";
            }
            else
            {
                buttonComOpen.Text = "Open";
            }

            // Losing the connection clears both activity flags, so the status bar and later calls
            // no longer show a download or erase. The buttons above were already disabled by their
            // IsConnected check.
            if (IsConnected == false)
            {
                F_DownloadActive = false;
                F_EraseActive = false;
            }

            // While Bluetooth is open, the port list is replaced by the single connected device
            // name. AComPorts, AComPortNames and the combo items are refilled together so that
            // index i means the same entry in each, because the speed logic below indexes
            // AComPorts with the combo's SelectedIndex.
            if (F_BT_Opened == true)
            {
                AComPorts.Clear();
                AComPortNames.Clear();
                comboBoxSerial.Items.Clear();
                comboBoxSerial.Enabled = false;
                AComPorts.Add(BT_FullName);
                AComPortNames.Add(BT_FullName);
                comboBoxSerial.Items.Add(BT_FullName);
                if (comboBoxSerial.Items.Count > 0)
                {
                    comboBoxSerial.SelectedIndex = 0;
                }
            }

            // Data logger reader types get the Logger wording and all other types say Reader; the
            // leading spaces are part of the caption.
            if (CurrentReader == tReader.ReaderType.BLERM310 || CurrentReader == tReader.ReaderType.BLEIS1001 || CurrentReader == tReader.ReaderType.BLEASR650 || CurrentReader == tReader.ReaderType.ML401)
            {
                buttonDownloadErase.Text = "  Erase Logger Memory";
            }
            else
            {
                buttonDownloadErase.Text = "  Erase Reader Memory";
            }

            // Speed selection is editable only while disconnected and with a port chosen;
            // otherwise the box is simply disabled.
            if (!F_Connected && comboBoxSerial.SelectedIndex >= 0)
            {
                // devHPRListName marks the HID entry in the port list; HID has no baud rate, so
                // the speed box is disabled and cleared.
                if (AComPorts[comboBoxSerial.SelectedIndex].Equals(devHPRListName))
                {
                    // This is an HID device
                    comboBoxComSpeed.Enabled = false;
                    comboBoxComSpeed.SelectedIndex = -1;
                }
                else if ((int)CurrentReader >= 0)
                {
                    // Reader types that allow a speed choice show the saved CurrentSerialSpeed,
                    // whose enum value is used directly as the combo index, so the combo items
                    // follow the enum's order. A value past the end of the list falls back to the
                    // reader's default speed.
                    if (tReader.SerialSpeedEnabled[(int)CurrentReader] == true)
                    {
                        // update selected item to current setting
                        if ((int)CurrentSerialSpeed < comboBoxComSpeed.Items.Count)
                        {
                            comboBoxComSpeed.SelectedIndex = (int)CurrentSerialSpeed;
                        }
                        else
                        {
                            comboBoxComSpeed.SelectedIndex = (int)tReader.DefaultSerialSpeed[(int)CurrentReader];
                        }
                        comboBoxComSpeed.Enabled = true;
                    }
                    else
                    {
                        // Need to make sure I do not get TOO CLEVER here, we need to disable the COM speed if the selected device does not support it.
                        comboBoxComSpeed.Enabled = false;
                        // Without a speed choice, the box is disabled but still displays the
                        // reader's default speed.
                        comboBoxComSpeed.SelectedIndex = (int)tReader.DefaultSerialSpeed[(int)CurrentReader];
                    }
                }
                else
                {
                    // A negative reader value skips every tReader lookup and only disables the
                    // speed box.
                    comboBoxComSpeed.Enabled = false;
                }
            }
            else
            {
                comboBoxComSpeed.Enabled = false;
            }

            // Same link label as the port property, shown in the main status label.
            toolStripStatusLabelStatus.Text = CurrentCommunicationPortStr;

            DoUpdateStatusBar();
        }

        /// <summary>
        /// Recomputes the scan-mode flags and rewrites the status bar for the selected tab. Any
        /// exception is swallowed, leaving labels as they were at the point of failure.
        /// </summary>
        private void DoUpdateStatusBar()
        {
            try
            {
                // F_ScanIn and F_ScanIntoLookup are derived here from the tab, the raw link flags
                // and the download state, so they change only when this method runs.
                if (tabControl.SelectedTab == tabPageScanIn && (F_HPRConnected || F_SerialOpened || F_BT_Opened) && !F_DownloadActive)
                {
                    F_ScanIn = true;
                }
                else
                {
                    F_ScanIn = false;
                }

                if (tabControl.SelectedTab == tabPageLookup && (F_HPRConnected || F_SerialOpened || F_BT_Opened) && !F_DownloadActive)
                {
                    F_ScanIntoLookup = true;
                }
                else
                {
                    F_ScanIntoLookup = false;
                }

                if (tabControl.SelectedTab == tabPageScanIn)
                {
                    #region ... Scan In ...
                    try
                    {
                        // The "#,#" format renders zero as an empty string, hence the explicit
                        // "0"; for example 1234 becomes "1,234".
                        string stra = (dataSetTags.DataTableScanIn.Count == 0 ? "0" : dataSetTags.DataTableScanIn.Count.ToString("#,#"));
                        string strb = (ScanInDuplicates == 0 ? "0" : ScanInDuplicates.ToString("#,#"));
                        string strc = (dataGridViewScanIn.RowCount == 0 ? "0" : dataGridViewScanIn.RowCount.ToString("#,#"));
                        string strd = (dataGridViewScanIn.SelectedRows.Count == 0 ? "0" : dataGridViewScanIn.SelectedRows.Count.ToString("#,#"));
                        // Total comes from the typed table and Listed from the grid, counted
                        // independently.
                        toolStripStatusLabelScanInListStatus.Text = "Total: " + stra + "  Duplicates: " + strb + "  Listed: " + strc + "  Selected: " + strd;
                    }
                    catch
                    {
                        toolStripStatusLabelScanInListStatus.Text = "";
                    };

                    // The double-click hint appears only when there are rows to click.
                    if (dataGridViewScanIn.RowCount > 0)
                    {
                        toolStripStatusLabelScanInTip.Text = "Double Click - Find In Lookup List";
                    }
                    else
                    {
                        toolStripStatusLabelScanInTip.Text = "";
                    }
                    #endregion
                }
                else if (tabControl.SelectedTab == tabPageLookup)
                {
                    #region ... Lookup ...
                    try
                    {
                        string stra = (dataSetTags.DataTableLookup.Count == 0 ? "0" : dataSetTags.DataTableLookup.Count.ToString("#,#"));
                        string strb = (dataGridViewLookup.RowCount == 0 ? "0" : dataGridViewLookup.RowCount.ToString("#,#"));
                        string strc = (dataGridViewLookup.SelectedRows.Count == 0 ? "0" : dataGridViewLookup.SelectedRows.Count.ToString("#,#"));
                        toolStripStatusLabelLookupListStatus.Text = "Total: " + stra + "  Listed: " + strb + "  Selected: " + strc;
                    }
                    catch
                    {
                        toolStripStatusLabelLookupListStatus.Text = "";
                    };
                    // The Lookup tab has no tip text.
                    toolStripStatusLabelLookupTip.Text = "";
                    #endregion
                }
                else if (tabControl.SelectedTab == tabPageDownload)
                {
                    #region ... Download ...
                    try
                    {
                        string stra = (dataSetTags.DataTableDownload.Count == 0 ? "0" : dataSetTags.DataTableDownload.Count.ToString("#,#"));
                        string strb = (DownloadDuplicates == 0 ? "0" : DownloadDuplicates.ToString("#,#"));
                        string strc = (dataGridViewDownload.RowCount == 0 ? "0" : dataGridViewDownload.RowCount.ToString("#,#"));
                        string strd = (dataGridViewDownload.SelectedRows.Count == 0 ? "0" : dataGridViewDownload.SelectedRows.Count.ToString("#,#"));

                        toolStripStatusLabelDownloadListStatus.Text = "Total: " + stra + "  Duplicates: " + strb + "  Listed: " + strc + "  Selected: " + strd;
                    }
                    catch
                    {
                        toolStripStatusLabelDownloadListStatus.Text = "";
                    };
                    if (dataGridViewDownload.RowCount > 0)
                    {
                        toolStripStatusLabelDownloadTip.Text = "Double Click - Find In Lookup List";
                    }
                    else
                    {
                        toolStripStatusLabelDownloadTip.Text = "";
                    }
                    #endregion
                }

                // Activity text follows a fixed priority: scan in, download, erase, scan into
                // lookup, Excel export, then idle; only the first matching state is shown.
                if (F_ScanIn)
                {
                    // For the three BLE logger types the scan label is replaced by a warning about
                    // tag communication; ML401 is not in this list and gets plain SCAN IN.
                    if (CurrentReader == tReader.ReaderType.BLERM310 || CurrentReader == tReader.ReaderType.BLEIS1001 || CurrentReader == tReader.ReaderType.BLEASR650)
                    {
                        toolStripStatusLabelActivity.Text = "TAG COMMUNICATION MUST BE ENABLED IN BLE DATA LOGGER!!!";
                    }
                    else
                    {
                        toolStripStatusLabelActivity.Text = "SCAN IN";
                    }
                }
                else if (F_DownloadActive)
                {
                    toolStripStatusLabelActivity.Text = "DOWNLOAD";
                }
                else if (F_EraseActive)
                {
                    toolStripStatusLabelActivity.Text = "MEMORY ERASE";
                }
                else if (F_ScanIntoLookup)
                {
                    // Scan-into-lookup mode shows its prompt only while F_ScanIntoLookupActive is
                    // set; otherwise the activity label is blank.
                    if (F_ScanIntoLookupActive)
                    {
                        toolStripStatusLabelActivity.Text = "YOU CAN SCAN TAG ID INTO LOOKUP LIST NOW";
                    }
                    else
                    {
                        toolStripStatusLabelActivity.Text = "";
                    }
                }
                else if (F_ExportingToExcel)
                {
                    toolStripStatusLabelActivity.Text = "Exporting to MS Excel...";
                }
                else
                {
                    // The idle state also clears CommStatus, which is copied into the activity
                    // status label just below.
                    CommStatus = string.Empty;
                    toolStripStatusLabelActivity.Text = "";
                }

                // F_RedDot empties the label text; otherwise it holds a run of spaces.
                if (F_RedDot)
                {
                    toolStripStatusLabelRedDot.Text = "";
                }
                else
                {
                    toolStripStatusLabelRedDot.Text = "         ";
                }
                
                toolStripStatusLabelActivityStatus.ForeColor = Color.Black;
                toolStripStatusLabelActivityStatus.Text = CommStatus;

                // The buffer count is shown only while records are waiting.
                if (CommBufferUsed > 0)
                {
                    toolStripStatusLabelComBuffer.Text = "[Buffer: " + CommBufferUsed.ToString() + " records]";
                }
                else
                {
                    toolStripStatusLabelComBuffer.Text = string.Empty;
                }
            }
            catch
            {

            }
        }
        #endregion

        #region ... Process Form ...
        /// <summary>
        /// Shows a modal FProcess dialog and blocks the caller until AEndTime, compared against
        /// local DateTime.Now, has passed or the user cancels. The dialog is kept in the
        /// AProcessForm field, which the closing code reads back.
        /// </summary>
        private void DoWaitWithProcessForm(string ATitle, string AMessage, DateTime AEndTime)
        {
            CancellationTokenSource cts = new CancellationTokenSource();
            AProcessForm = new FProcess(ATitle);

            AProcessForm.Message = AMessage;
            // Cancel changes the message and signals the token; the polling task notices within
            // about 100 ms, leaves its loop and closes the dialog. The delegate itself returns
            // false.
            AProcessForm.OnCancel = new FProcess.OnCancelDelegate(() =>
            {
                AProcessForm.SetMessage("Cancelling...");
                cts.Cancel();
                return false;
            });

            // Polling runs in a background task so the UI thread is free to run the dialog. It
            // sleeps before the first check, so the dialog stays up roughly 100 ms even if
            // AEndTime has already passed; with AEndTime two seconds ahead the loop runs about 20
            // times.
            Task.Factory.StartNew(() =>
            {
                DateTime tn;
                do
                {
                    Thread.Sleep(100);
                    if (cts.IsCancellationRequested == true)
                    {
                        break;
                    }
                    tn = DateTime.Now;
                } while (tn.CompareTo(AEndTime) < 0);

                // Closing must happen on the UI thread, so it is marshalled through Invoke; the
                // null check reads the AProcessForm field at that moment.
                Invoke(new MethodInvoker(() =>
                {
                    if (AProcessForm != null)
                    {
                        AProcessForm.Close();
                    }
                }));
            });

            // ShowDialog blocks here until the task closes the form.
            AProcessForm.ShowDialog();
        }
        #endregion
    }
}
