/*
 * Exercises the main window's scan-in, download and lookup list jobs by building MainForm, running
 * its list set-up by hand and then calling its private click handlers by name. Every dialog a
 * handler opens is answered by DoAnswering, whose timer gives the top modal form to the next step
 * in order, so each test states the exact sequence of dialogs it expects. Results are read back
 * from the DataSetTags tables, from the grids' formatted cells and from files written under
 * UserFolder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CylaVan;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using static CylaVan.Tests.tTestHelpers;

namespace CylaVan.Tests
{
    public class ListJobsTests : tUserFolderTest
    {
        /// <summary>
        /// Built anew for each test by the constructor and disposed in Dispose before the base
        /// class cleans up.
        /// </summary>
        private readonly MainForm AMain;
        private readonly DataSetTags ATags;

        public ListJobsTests() : base("cylavan-lists-")
        {
            // The list set-up MainForm_Load does before the licence gate, without the gate.
            AMain = new MainForm();
            // This is set before the columns are loaded, and because of it the text export test
            // expects "Weight" as the last header.
            DoGet<tAppSettings>(AMain, "AppSettings").ScanIn_CustomColumn01 = "Weight";
            AMain.CreateControl();
            foreach (string ASource in new[] { "dataTableScanInBindingSource", "dataTableLookupBindingSource", "dataTableDownloadBindingSource" })
                DoGet<BindingSource>(AMain, ASource).DataSource = null;
            // Columns and filters are loaded for each list before the duplicate flags and the data
            // sources are refreshed.
            DoCall(AMain, "DoLoadScanInColumnsAndFilters");
            DoCall(AMain, "DoLoadDownloadColumnsAndFilters");
            DoCall(AMain, "DoLookupInitColumns");
            DoCall(AMain, "DoUpdateLookups");
            DoCall(AMain, "DoUpdateScanInDuplicates");
            DoCall(AMain, "DoUpdateScanInDataSource");
            ATags = DoGet<DataSetTags>(AMain, "dataSetTags");
        }

        public override void Dispose()
        {
            AMain.Dispose();
            base.Dispose();
        }

        private string DoFile(string AName)
        {
            return Path.Combine(UserFolder, AName);
        }

        private DataGridView DoGrid(string AName)
        {
            return DoGet<DataGridView>(AMain, AName);
        }

        /// <summary>
        /// Clears the selection first so that the handlers act on exactly one row.
        /// </summary>
        private void DoSelect(string AGrid, int ARow)
        {
            DoGrid(AGrid).ClearSelection();
            DoGrid(AGrid).Rows[ARow].Selected = true;
        }

        /// <summary>
        /// Reads FormattedValue, the text the grid shows, so the assertions check display
        /// formatting rather than stored values.
        /// </summary>
        private static string[] DoColumn(DataGridView AGrid, string AColumn)
        {
            return AGrid.Rows.Cast<DataGridViewRow>().Select(x => (string)x.Cells[AColumn].FormattedValue).ToArray();
        }

        /// <summary>
        /// A latitude of 1000 means no fix. DoScan(id) leaves F_GPSPresent false, while DoScan(id,
        /// 45.5231m, -122.6765m) sets it. The main form must accept the scan, or the assertion
        /// fails.
        /// </summary>
        private void DoScan(ulong ATagID, decimal ALatitude = 1000, decimal ALongitude = 1000)
        {
            tDecodedTag ATag = new tDecodedTag() { TagID = ATagID, ScanDateTime = DateTime.Now, F_GPSPresent = ALatitude != 1000, GPS_Latitude = ALatitude, GPS_Longitude = ALongitude };
            Assert.True((bool)DoCall(AMain, "DoAddNewScanInTag", ATag));
        }

        /// <summary>
        /// Adds a download row with a fixed scan and download time, then recomputes the duplicate
        /// flags and rebinds the download grid, because the tests read both.
        /// </summary>
        private void DoDownloaded(ulong ATagID, string AFileName)
        {
            DataSetTags.DataTableDownloadRow ARow = ATags.DataTableDownload.NewDataTableDownloadRow();
            ARow.TagID = ATagID;
            ARow.ScanDateTime = ARow.DownloadDateTime = new DateTime(2024, 5, 1, 10, 0, 0);
            ARow.IsDuplicate = false;
            ARow.FileName = AFileName;
            ATags.DataTableDownload.AddDataTableDownloadRow(ARow);
            DoCall(AMain, "DoUpdateDownloadDuplicates");
            DoCall(AMain, "DoUpdateDownloadDataSource");
        }

        // Runs AJob while a timer answers the modal dialogs it opens, one step per dialog: a step
        // gets the dialog on top and returns false when it is not the one it waits for. A dialog
        // just answered is left alone until another one has come up. Dialogs still open after
        // 20 s are cancelled, so a missing answer fails the test instead of hanging it.
        private static void DoAnswering(Action AJob, params Func<Form, bool>[] ASteps)
        {
            int AStep = 0;
            Form AAnswered = null;
            DateTime ADeadline = DateTime.Now.AddSeconds(20);
            using (Timer ATimer = new Timer() { Interval = 50 })
            {
                ATimer.Tick += (s, e) =>
                {
                    // Only visible modal forms count, so hidden or modeless windows never receive
                    // a step.
                    Form[] AModal = Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Modal).ToArray();
                    // After cancelling, the remaining steps stay unused, so the final assertion
                    // reports which answer never happened.
                    if (DateTime.Now > ADeadline)
                    {
                        foreach (Form AOpen in AModal)
                            AOpen.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    // The last entry of Application.OpenForms is taken as the dialog on top.
                    Form ADialog = AModal.LastOrDefault();
                    if (ADialog == null || ADialog == AAnswered)
                        return;
                    // Once a different dialog is on top, the previous one can be answered again if
                    // it reappears.
                    AAnswered = null;
                    // Steps beyond the list are never called, and a step that returns false is
                    // tried again on the next tick.
                    if (AStep < ASteps.Length && ASteps[AStep](ADialog))
                    {
                        AAnswered = ADialog;
                        AStep++;
                    }
                };
                ATimer.Start();
                // AJob blocks in the dialog's modal loop, which keeps pumping messages on this
                // thread, so the Windows Forms timer can tick in the meantime.
                AJob();
            }
            // Fails when a step was never reached, for example because an expected message did not
            // appear.
            Assert.Equal(ASteps.Length, AStep);
        }

        // A file dialog: types APath into its file name box and accepts it.
        private static Func<Form, bool> DoFileDialog(string APath)
        {
            return f =>
            {
                // A file dialog is recognised by a form type nested in CommonDialog whose focused
                // control is the file name combo box.
                if (f.GetType().DeclaringType != typeof(CommonDialog) || !(f.ActiveControl is ComboBox))
                    return false;
                f.ActiveControl.Text = APath;
                DoPress(f, (Button)f.AcceptButton);
                return true;
            };
        }

        private static Func<Form, bool> DoEnterID(string ATagID, string ANote = null)
        {
            return f =>
            {
                if (!(f is FEnterID))
                    return false;
                // A null argument leaves that box as the dialog filled it, which the edit test
                // uses to keep the ID.
                if (ATagID != null)
                    DoGet<TextBox>(f, "textBoxTagID").Text = ATagID;
                if (ANote != null)
                    DoGet<TextBox>(f, "textBoxNote").Text = ANote;
                DoPress(f, DoGet<Button>(f, "buttonOk"));
                return true;
            };
        }

        [Fact]
        public void ScanInEnterIdManuallyRefusesAWrongIdAndListsAGoodOne()
        {
            // The short ID is refused with a message and the entry dialog is shown again, so the
            // second EnterID step answers it with the full ID.
            DoAnswering(() => DoClick(AMain, "buttonScanInManualEnter_Click"),
                DoEnterID("3D9.236B43"),
                DoMessage("Incorrect Tag ID", "OK"),
                DoEnterID("3D9.236B43BD15"));

            // The ID text joins its two hex fields into one number, and the decimal column shows
            // 3D9 as 985 and 236B43BD15 as 152123456789.
            Assert.Equal(new[] { 0x3D9236B43BD15UL }, ATags.DataTableScanIn.Select(x => x.TagID));
            Assert.Equal(new[] { "985.152123456789" }, DoColumn(DoGrid("dataGridViewScanIn"), "DECTagID"));
        }

        [Fact]
        public void ScanInEditUserDataWritesSiteSpeciesAndCustomColumnBack()
        {
            DoScan(0x3D9236B43BD15UL);
            DoSelect("dataGridViewScanIn", 0);
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemScanInEdit_Click"), f =>
            {
                if (!(f is FMeasurements))
                    return false;
                DoGet<ComboBox>(f, "comboBoxSiteID").Text = "North";
                DoGet<ComboBox>(f, "comboBoxSpecies").Text = "Trout";
                ((TextBox)f.Controls.Find("textBoxCustColumn01", true)[0]).Text = "2.5";
                DoPress(f, DoGet<Button>(f, "buttonOk"));
                return true;
            });

            DataSetTags.DataTableScanInRow ARow = ATags.DataTableScanIn[0];
            Assert.Equal(new[] { "North", "Trout", "2.5" }, new[] { ARow.SiteID, ARow.Species, ARow.CustColumn01 });
        }

        [Fact]
        public void ManageCustomColumnsAddsAGridColumnAndStoresItsName()
        {
            // The add button opens a plain Form that asks for the name, and it is told apart from
            // the other dialogs by its exact type; the list dialog is then confirmed. Selecting
            // item 1 makes the new name land in custom column 02.
            DoAnswering(() => DoClick(AMain, "buttonScanInColumnsFilterCustomColumns_Click"),
                f =>
                {
                    if (!(f is FScanInCustColumns))
                        return false;
                    ListView AList = DoGet<ListView>(f, "listViewColumns");
                    AList.Items[1].Selected = true;
                    DoPress(f, DoGet<Button>(f, "buttonAdd"));
                    return true;
                },
                f =>
                {
                    if (f.GetType() != typeof(Form))
                        return false;
                    f.Controls.OfType<TextBox>().Single().Text = "Length";
                    DoPress(f, (Button)f.AcceptButton);
                    return true;
                },
                f =>
                {
                    if (!(f is FScanInCustColumns))
                        return false;
                    DoPress(f, DoGet<Button>(f, "buttonOk"));
                    return true;
                });

            Assert.Equal("Length", DoGet<tAppSettings>(AMain, "AppSettings").ScanIn_CustomColumn02);
            Assert.Equal("Length", DoGrid("dataGridViewScanIn").Columns["CustColumn02"].HeaderText);
        }

        [Fact]
        public void ScanInMaintenanceRemovesDuplicatesSelectedRowsAndAll()
        {
            foreach (ulong ATagID in new[] { 0x3D9236B43BD15UL, 0x1000000006E4A1B2UL, 0x3D9236B43BD15UL, 0x3E7000000002AUL })
                DoScan(ATagID);
            // The third scan repeats the first ID, so it is the only row flagged.
            Assert.Equal(new[] { false, false, true, false }, ATags.DataTableScanIn.Select(x => x.IsDuplicate));

            DoAnswering(() => DoClick(AMain, "buttonScanInRemoveDuplicates_Click"), DoMessage("remove all duplicate", "Yes"), DoMessage("Removed 1 duplicate", "OK"));
            Assert.Equal(new[] { 0x3D9236B43BD15UL, 0x1000000006E4A1B2UL, 0x3E7000000002AUL }, ATags.DataTableScanIn.Select(x => x.TagID));

            // After the removal, row 1 holds 0x1000000006E4A1B2, the row expected to go next.
            DoSelect("dataGridViewScanIn", 1);
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemScanInDeleteSelected_Click"), DoMessage("remove selected", "Yes"), DoMessage("Removed 1", "OK"));
            Assert.Equal(new[] { 0x3D9236B43BD15UL, 0x3E7000000002AUL }, ATags.DataTableScanIn.Select(x => x.TagID));

            DoAnswering(() => DoClick(AMain, "buttonScanInClearList_Click"), DoMessage("erase all", "Yes"));
            Assert.Equal(0, ATags.DataTableScanIn.Count);
        }

        [Fact]
        public void DownloadMaintenanceRemovesTestTagsAndDuplicates()
        {
            DoDownloaded(0x3D9236B43BD15UL, "MEM001.TXT");
            DoDownloaded(0x3E7000000002AUL, "MEM001.TXT");
            DoDownloaded(0x3D9236B43BD15UL, "MEM002.TXT");

            // Of the three rows, the test-tag pass and the duplicate pass each remove one, which
            // leaves only the first MEM001.TXT row.
            DoAnswering(() => DoClick(AMain, "buttonDownloadRemoveTestTags_Click"), DoMessage("test tags", "Yes"), DoMessage("Removed 1 test tag", "OK"));
            DoAnswering(() => DoClick(AMain, "buttonDownloadRemoveDuplicates_Click"), DoMessage("duplicate", "Yes"), DoMessage("Removed 1 duplicate", "OK"));

            Assert.Equal(new[] { "MEM001.TXT" }, ATags.DataTableDownload.Select(x => x.FileName));
        }

        [Fact]
        public void ListViewsSortSelectFilterAndPage()
        {
            foreach (ulong ATagID in new[] { 0x2000000001082B7FUL, 0x3E7000000002AUL, 0x1000000006E4A1B2UL, 0x3D9236B43BD15UL })
                DoScan(ATagID);
            DataGridView AGrid = DoGrid("dataGridViewScanIn");
            DoClick(AMain, "toolStripMenuItemScanInSortID_Click");
            // Rows sort by the numeric tag ID, 0x3D9236B43BD15 < 0x3E7000000002A <
            // 0x1000000006E4A1B2 < 0x2000000001082B7F, and the last two show only ten hex digits.
            Assert.Equal(new[] { "3D9.236B43BD15", "3E7.000000002A", "0006E4A1B2", "0001082B7F" }, DoColumn(AGrid, "HEXTagID"));
            DoClick(AMain, "toolStripMenuItemScanInSelectAll_Click");
            Assert.Equal(4, AGrid.SelectedRows.Count);
            DoClick(AMain, "toolStripMenuItemScanInSortNone_Click");

            // Item 1 of the column filter controls the ReaderID column.
            DoGet<CheckedListBox>(AMain, "checkedListBoxScanInColumnsFilter").SetItemChecked(1, false);
            Assert.False(AGrid.Columns["ReaderID"].Visible);

            // 10001 lookup rows are more than one page holds. The grid shows the first 10000, and
            // moving the page source forward leaves only row 10001, shown as 0000002711.
            for (ulong i = 1; i <= 10001; i++)
                ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x1000000000000000UL | i, ""));
            DoCall(AMain, "DoUpdateLookupDataSource");
            Assert.Equal(10000, DoGrid("dataGridViewLookup").Rows.Count);
            Assert.Equal("Displayed Records: 1 to 10,000", DoGet<ToolStripLabel>(AMain, "bindingLookupNavigatorDisplayedItem").Text);
            DoGet<BindingSource>(AMain, "bindingSourceLookupNavigator").MoveNext();
            Assert.Equal(new[] { "0000002711" }, DoColumn(DoGrid("dataGridViewLookup"), "HEXTagID"));
        }

        private DataSetTags.DataTableLookupRow DoLookupRow(ulong ATagID, string ANotes)
        {
            DataSetTags.DataTableLookupRow ARow = ATags.DataTableLookup.NewDataTableLookupRow();
            ARow.TagID = ATagID;
            ARow.Notes = ANotes;
            return ARow;
        }

        [Fact]
        public void DoubleClickFindsTheScannedTagInTheLookupList()
        {
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3E7000000002AUL, "test tag"));
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3D9236B43BD15UL, "pen 4"));
            DoCall(AMain, "DoUpdateLookupDataSource");
            DoScan(0x3D9236B43BD15UL);

            // Calls the double-click handler directly for cell (0, 0) of the scan-in grid.
            DoCall(AMain, "dataGridViewScanIn_CellDoubleClick", AMain, new DataGridViewCellEventArgs(0, 0));

            Assert.Same(DoGet<TabPage>(AMain, "tabPageLookup"), DoGet<TabControl>(AMain, "tabControl").SelectedTab);
            Assert.Equal(new[] { "pen 4" }, DoGrid("dataGridViewLookup").SelectedRows.Cast<DataGridViewRow>().Select(x => (string)x.Cells["Notes"].FormattedValue));
        }

        [Fact]
        public void OpenGpsCoordinatesReportsWhenNoBrowserStarts()
        {
            // Coordinates are given so that the row has a location, and the test then expects the
            // message saying the map cannot be opened.
            DoScan(0x3D9236B43BD15UL, 45.5231m, -122.6765m);
            DoSelect("dataGridViewScanIn", 0);

            DoAnswering(() => DoClick(AMain, "toolStripMenuItemScanInOpenMap_Click"), DoMessage("Unable to open the map", "OK"));
        }

        [Fact]
        public void ScanInTextExportWritesTheVisibleColumnsAsShown()
        {
            DoScan(0x3D9236B43BD15UL);
            DoScan(0x3D9236B43BD15UL);
            // Item 0 of the filter is hidden, so the header starts at Reader ID, and any lines
            // before it are skipped.
            DoGet<CheckedListBox>(AMain, "checkedListBoxScanInColumnsFilter").SetItemChecked(0, false);
            string AFile = DoFile("scanin.txt");

            DoAnswering(() => DoClick(AMain, "buttonScanInExportText_Click"), DoFileDialog(AFile), DoMessage("Rows exported: 2", "OK"));

            // The file is laid out in fixed-width columns, so values are cut at the header's
            // offsets. Of the four lines from the header on, the last two are the rows, with the
            // second scan marked Yes as a duplicate.
            string[] ALines = File.ReadAllLines(AFile).SkipWhile(x => !x.StartsWith("Reader ID")).ToArray();
            Assert.Equal(new[] { "Reader ID", "Antenna ID", "HEX Tag ID", "DEC Tag ID", "Temperature,C", "Signal,mV", "Is Duplicate", "Site ID", "Species", "Longitude", "Latitude", "Weight" },
                ALines[0].Split(new[] { "  " }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()));
            Assert.Equal(4, ALines.Length);
            int ADuplicate = ALines[0].IndexOf("Is Duplicate");
            Assert.Equal(new[] { "", "Yes" }, ALines.Skip(2).Select(x => x.Substring(ADuplicate, 12).Trim()));
            Assert.All(ALines.Skip(2), x => Assert.Equal("3D9.236B43BD15", x.Substring(ALines[0].IndexOf("HEX Tag ID"), 14)));
        }

        [Fact]
        public void AccessExportReportsItsOwnErrorWithoutJet()
        {
            DoScan(0x3D9236B43BD15UL);

            // Before the error appears, a plain Form offers ScanIn as the table name, and this
            // step requires that default.
            DoAnswering(() => DoClick(AMain, "buttonScanInExportAccess_Click"),
                DoFileDialog(DoFile("scanin.mdb")),
                f =>
                {
                    if (f.GetType() != typeof(Form))
                        return false;
                    Assert.Equal("ScanIn", f.Controls.OfType<TextBox>().Single().Text);
                    DoPress(f, (Button)f.AcceptButton);
                    return true;
                },
                DoMessage("Unable to create a MS Access database", "OK"));
        }

        [Fact]
        public void DownloadExcelExportWritesOneSheetPerMemoryFile()
        {
            DoDownloaded(0x3D9236B43BD15UL, "MEM001.TXT");
            DoDownloaded(0x3E7000000002AUL, "MEM002.TXT");
            DoDownloaded(0x1000000006E4A1B2UL, "MEM001.TXT");
            // With separate sheets on, rows are grouped by file name. MEM001.TXT has two rows and
            // MEM002.TXT has one, and each sheet holds one row more than its data rows.
            DoGet<CheckBox>(AMain, "checkBoxDownloadExportExcelSeparateFiles").Checked = true;
            string AFile = DoFile("download.xlsx");

            DoAnswering(() => DoClick(AMain, "buttonDownloadExportExcel_Click"), DoFileDialog(AFile));

            using (SpreadsheetDocument ADocument = SpreadsheetDocument.Open(AFile, false))
            {
                Assert.Equal(new[] { "MEM001.TXT", "MEM002.TXT" }, ADocument.WorkbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>().Select(x => x.Name.Value));
                Assert.Equal(new[] { 3, 2 }, ADocument.WorkbookPart.Workbook.Sheets.Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>()
                    .Select(x => ((WorksheetPart)ADocument.WorkbookPart.GetPartById(x.Id)).Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>().Count()));
            }
        }

        [Fact]
        public void LookupExcelExportAppendsBackTheSameRows()
        {
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3D9236B43BD15UL, "pen 4"));
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x1000000006E4A1B2UL, "male"));
            DoCall(AMain, "DoUpdateLookupDataSource");
            string AFile = DoFile("lookup.xlsx");

            DoAnswering(() => DoClick(AMain, "buttonLookupExportExcel_Click"), DoFileDialog(AFile));
            DoAnswering(() => DoClick(AMain, "buttonLookupClearList_Click"), DoMessage("erase all", "Yes"));
            Assert.Equal(0, ATags.DataTableLookup.Count);
            // Reading the exported sheet back restores both IDs, and the other cells of each row
            // end up in Notes ahead of the original note.
            DoAnswering(() => DoClick(AMain, "buttonLookupImportEcxel_Click"), DoFileDialog(AFile), DoMessage("Unique tag IDs added to Lookup List: 2", "OK"));

            Assert.Equal(new[] { 0x3D9236B43BD15UL, 0x1000000006E4A1B2UL }, ATags.DataTableLookup.Select(x => x.TagID));
            Assert.Equal(new[] { "985.152123456789 pen 4", "0006E4A1B2 male" }, ATags.DataTableLookup.Select(x => x.Notes.Trim()));
        }

        [Fact]
        public void LookupTextImportTakesIdsFromLinesAndKeepsTheRestAsNotes()
        {
            string AFile = DoFile("lookup.txt");
            // The first line yields 3D9.236B43BD15 with notes "Pen 4 female", and the blank and
            // ID-less lines are skipped. "0006E4A1B2 male" leaves " male", and the last line's ID
            // is read but already listed, giving 3 read and 2 added.
            File.WriteAllLines(AFile, new[] { "Pen 4  3D9.236B43BD15   female", "", "no tag here", "0006E4A1B2 male", "again 3D9.236B43BD15" });

            DoAnswering(() => DoClick(AMain, "buttonLookupImportText_Click"), DoFileDialog(AFile), DoMessage("Tag IDs read from file: 3\r\nUnique tag IDs added to Lookup List: 2", "OK"));

            Assert.Equal(new[] { 0x3D9236B43BD15UL, 0x1000000006E4A1B2UL }, ATags.DataTableLookup.Select(x => x.TagID));
            Assert.Equal(new[] { "Pen 4 female", " male" }, ATags.DataTableLookup.Select(x => x.Notes));
        }

        [Fact]
        public void LookupSavedToXmlReadsBackIntoTheList()
        {
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3D9236B43BD15UL, "pen 4"));
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x1000000006E4A1B2UL, "male"));
            DoCall(AMain, "DoUpdateLookupDataSource");
            string AFile = DoFile("lookup.xml");

            DoAnswering(() => DoClick(AMain, "buttonLookupExportXML_Click"), DoFileDialog(AFile));
            // Changes made after saving, an edited note and a third row, must all be discarded
            // when the saved file is read back with overwrite confirmed.
            ATags.DataTableLookup[0].Notes = "changed";
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3E7000000002AUL, "extra"));
            DoAnswering(() => DoClick(AMain, "buttonLookupReadXML_Click"), DoMessage("overwritten", "Yes"), DoFileDialog(AFile));

            Assert.Equal(new[] { "pen 4", "male" }, ATags.DataTableLookup.Select(x => x.Notes));
            // Adding the third ID again after the read shows the reloaded table still accepts new
            // rows, giving three.
            ATags.DataTableLookup.AddDataTableLookupRow(DoLookupRow(0x3E7000000002AUL, "added after reading"));
            Assert.Equal(3, ATags.DataTableLookup.Count);
        }

        [Fact]
        public void LookupEnterEditAndDeleteRows()
        {
            DoAnswering(() => DoClick(AMain, "buttonLookupManualEnter_Click"), DoEnterID("0006E4A1B2", "male"));
            DoAnswering(() => DoClick(AMain, "buttonLookupManualEnter_Click"), DoEnterID("3D9.236B43BD15", "pen 4"));
            Assert.Equal(new[] { "male", "pen 4" }, ATags.DataTableLookup.Select(x => x.Notes));

            DoSelect("dataGridViewLookup", 0);
            // The null ID keeps the selected row's ID, so only its note changes.
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemLookupEdit_Click"), DoEnterID(null, "female"));
            Assert.Equal(new[] { "female", "pen 4" }, ATags.DataTableLookup.Select(x => x.Notes));

            DoSelect("dataGridViewLookup", 1);
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemLookupDelete_Click"), DoMessage("remove selected", "Yes"), DoMessage("Removed 1", "OK"));
            Assert.Equal(new[] { 0x1000000006E4A1B2UL }, ATags.DataTableLookup.Select(x => x.TagID));
        }

        [Fact]
        public void ChangedSettingsTakeEffectAndAreStored()
        {
            DoScan(0x3D9236B43BD15UL);
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemSettings_Click"), f =>
            {
                if (!(f is FormSettings))
                    return false;
                // Index 2 of the date format list gives a four-digit year, then month and day
                // split by slashes, which is checked in the grid and in the saved settings file.
                DoGet<ComboBox>(f, "comboBoxDateFormat").SelectedIndex = 2;
                DoPress(f, DoGet<Button>(f, "buttonOk"));
                return true;
            });
            Assert.Matches(@"^\d{4}/\d{2}/\d{2}$", DoColumn(DoGrid("dataGridViewScanIn"), "ScanDate")[0]);
            Assert.Contains("<DateFormat>2</DateFormat>", File.ReadAllText(Path.Combine(UserFolder, "data", "Velnoria", "CylaVan", "Settings", "xml_datasetsettings_001", "Settings.records")));

            DoAnswering(() => DoClick(AMain, "buttonConfigureWritingToExcel_Click"), f =>
            {
                if (!(f is FormSettings))
                    return false;
                // When opened from the Excel button, the settings dialog starts on its
                // write-to-Excel page.
                Assert.Same(DoGet<TabPage>(f, "tabPageWriteToExcel"), DoGet<TabControl>(f, "tabControlSettings").SelectedTab);
                DoGet<RadioButton>(f, "radioButtonExcelHex").Checked = true;
                DoPress(f, DoGet<Button>(f, "buttonOk"));
                return true;
            });
            // Writing to Excel fails here and the message is answered Yes; the tag is still
            // listed, and the Excel function is switched back to 0.
            DoAnswering(() => DoScan(0x1000000006E4A1B2UL), DoMessage("Unable to write to MS Excel", "Yes"));
            Assert.Equal(2, ATags.DataTableScanIn.Count);
            Assert.Equal(0, DoGet<tAppSettings>(AMain, "AppSettings").WritingToActiveExcel_Function);
        }

        [Fact]
        public void TagIdConverterConvertsBothWays()
        {
            string AHex = null;
            string ADec = null;
            DoAnswering(() => DoClick(AMain, "toolStripMenuItemTagConverter_Click"), f =>
            {
                if (!(f is FTagConverter))
                    return false;
                // Setting one box updates the other. 3E7.000000002A becomes 999.000000000042
                // (0x3E7 = 999, 0x2A = 42, padded to twelve digits), and 985.000000012345 becomes
                // 3D9.0000003039 (12345 = 0x3039, padded to ten digits).
                DoGet<TextBox>(f, "textBoxHex").Text = "3E7.000000002A";
                ADec = DoGet<TextBox>(f, "textBoxDec").Text;
                DoGet<TextBox>(f, "textBoxDec").Text = "985.000000012345";
                AHex = DoGet<TextBox>(f, "textBoxHex").Text;
                f.Close();
                return true;
            });

            Assert.Equal("999.000000000042", ADec);
            Assert.Equal("3D9.0000003039", AHex);
        }

        [Fact]
        public void UnreadableDatabaseIsReportedAndNotOverwritten()
        {
            // The database path comes from a private static method of MainForm, and the file is
            // given XML that is cut short.
            string ADatabase = Path.Combine((string)typeof(MainForm).GetMethod("DataBaseManager_GetDatabasePath", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null), "tags.records");
            Directory.CreateDirectory(Path.GetDirectoryName(ADatabase));
            File.WriteAllText(ADatabase, "<DataSetTags><DataTableScanIn><TagID>");

            DoAnswering(() => DoCall(AMain, "DataBaseManager_DoLoadDatabase"), DoMessage("Error loading database", "OK"));
            DoScan(0x3D9236B43BD15UL);
            // After the failed load, a save must leave the unreadable file as it was, so the data
            // in it is not replaced.
            DoCall(AMain, "DataBaseManager_DoSaveDatabase");

            Assert.Equal("<DataSetTags><DataTableScanIn><TagID>", File.ReadAllText(ADatabase));
        }

        [Fact]
        public void LegacyWeightIsKeptWhenNoCustomColumnIsFree()
        {
            // The static column names are filled from index 1 on, leaving no free custom column,
            // yet a Weight value set on the row must still survive a save and load.
            string[] AColumns = (string[])typeof(MainForm).GetField("ScanIn_CustomColumns", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 1; i < AColumns.Length; i++)
                AColumns[i] = "Pen " + i;
            DoScan(0x3D9236B43BD15UL);
            ATags.DataTableScanIn[0]["Weight"] = 12.5;

            DoCall(AMain, "DataBaseManager_DoSaveDatabase");
            DoCall(AMain, "DataBaseManager_DoLoadDatabase");

            Assert.Equal<object>(12.5, ATags.DataTableScanIn[0]["Weight"]);
        }
    }
}
