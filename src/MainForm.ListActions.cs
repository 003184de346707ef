/*
 * Exports grid records to Excel, Access or text files, builds sorted views of the lookup, download
 * and scan-in tables, and finds, edits, erases and de-duplicates scan-in rows. The export methods
 * each follow the same pattern: a save dialog, then a call to a writer method that reports its
 * outcome through an out message. The find methods work in two steps: they locate a row's position
 * in the matching sorted view to choose a navigator page of 10000 rows, then scan the grid rows to
 * select the match. The methods that delete scan-in rows detach the scan-in binding source while
 * they change rows. Afterwards they always recompute duplicate flags, rebind and refresh the
 * status bar, in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Deployment.Application;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Linq.Expressions;
using System.Management.Instrumentation;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Schema;

namespace CylaVan
{
    public partial class MainForm: Form
    {

        // Export Excel

        private void DoExportExcel(DataGridView AGridView,  DataTable ADataTable, bool F_Selected, bool F_SheetNameFromFileName, string SheetNameColumnHeader, string DefaultSheetName,double FrozenRows)
        {

            string LAction;
            if (F_Selected)
            {
                LAction = "Export Selected Records To MS Excel";
            }
            else
            {
                LAction = "Export All Records To MS Excel";
            }
            SaveFileDialog LSaveDialog = new SaveFileDialog();
            LSaveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            LSaveDialog.Filter = "MS Excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
            LSaveDialog.FilterIndex = 1;
            LSaveDialog.RestoreDirectory = true;
            LSaveDialog.CheckFileExists = false;
            LSaveDialog.AddExtension = true;
            LSaveDialog.DefaultExt = "xlsx";
            LSaveDialog.OverwritePrompt = true;
            LSaveDialog.Title = LAction;
            if (LSaveDialog.ShowDialog() == DialogResult.OK)
            {

                // The flag stays raised for the whole export and is lowered in the finally block,
                // even when the export fails or throws.
                F_ExportingToExcel = true;

                try
                {

                    // Errors come back in two ways: a false return with LErrorMessage, or an
                    // exception caught below. The lambda is the progress callback. It writes each
                    // message to the activity label, repaints the strip and pumps the message
                    // loop, so the status text stays visible during a long export on the UI
                    // thread.
                    if (!ExportToExcelFile(AGridView, ADataTable, LSaveDialog.FileName, F_Selected, F_SheetNameFromFileName, SheetNameColumnHeader, DefaultSheetName, FrozenRows, out string LErrorMessage, (string AMessage) => {
                        toolStripStatusLabelActivity.Text = AMessage;
                        statusStrip.Update();
                        Application.DoEvents();
                    }))
                    {
                        MessageBox.Show("Error exporting records to MS Excel:\r\n" + LErrorMessage, LAction, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                catch (Exception E)
                {
                    MessageBox.Show("Error exporting records to MS Excel:\r\n" + E.Message, LAction, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Resets the activity label and status bar on every path, whether the export
                    // succeeded, returned false or threw.
                    F_ExportingToExcel = false;
                    toolStripStatusLabelActivity.Text = "";
                    statusStrip.Update();
                    DoUpdateStatusBar();
                }

            }
        }

        /// <summary>
        /// Asks for an .mdb file and a table name, then writes the records with
        /// Access_DoWriteAccessDB. The dialog's own overwrite prompt is off, so choosing an
        /// existing database file gives no warning here.
        /// </summary>
        private void DoExportMSAccess(DataGridView AGridView, DataTable ADataTable,  string ATableName, bool F_Selected)
        {
            string LAction;
            if (F_Selected)
            {
                LAction = "Export Selected Records To MS Access Database";
            }
            else
            {
                LAction = "Export All Records To MS Access Database";
            }
            SaveFileDialog LSaveDialog = new SaveFileDialog();
            LSaveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            LSaveDialog.Filter = "MS Access database (*.mdb)|*.mdb|All files (*.*)|*.*";
            LSaveDialog.FilterIndex = 1;
            LSaveDialog.RestoreDirectory = true;
            LSaveDialog.CheckFileExists = false;
            LSaveDialog.AddExtension = true;
            LSaveDialog.DefaultExt = "mdb";
            LSaveDialog.OverwritePrompt = false;
            LSaveDialog.Title = LAction;
            if (LSaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string LTableName = ATableName;
                    // The table-name prompt repeats until the user cancels or enters a non-empty
                    // name. The name starts from ATableName and keeps the last text typed. An
                    // empty name shows an error and prompts again. A non-empty name runs the write
                    // once and leaves the loop, whether the write succeeds or fails.
                    while (tCustomDialogs.InputBox("MS Access Database Table Name", "Table Name:", "Write", ref LTableName) == DialogResult.OK)
                    {
                        if (LTableName.Length > 0)
                        {
                            string LMessage;
                            if (Access_DoWriteAccessDB(AGridView, ADataTable,  F_Selected, LSaveDialog.FileName, LTableName, out LMessage))
                            {
                                MessageBox.Show(LMessage, LSaveDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(LMessage, LSaveDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                        MessageBox.Show("Incorrect Table Name", LAction, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch
                {
                    // Any exception, including one from the input box or the writer, ends with
                    // this generic message. The exception text is not shown.
                    MessageBox.Show("Error exporting records to MS Access", LAction, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    DoUpdateStatusBar();
                }
            }
        }

        /// <summary>
        /// Asks for a .txt file and writes the records with Text_DoWriteToFile. The
        /// overwrite-or-append choice is handled here instead of by the dialog, which is why
        /// OverwritePrompt is false.
        /// </summary>
        private void DoExportText(DataGridView AGridView, DataTable ADataTable,  bool F_Selected)
        {
            string LAction;
            if (F_Selected)
            {
                LAction = "Export Selected Records To File";
            }
            else
            {
                LAction = "Export All Records To File";
            }
            SaveFileDialog LSaveDialog = new SaveFileDialog();
            LSaveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
            LSaveDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            LSaveDialog.FilterIndex = 1;
            LSaveDialog.RestoreDirectory = true;
            LSaveDialog.CheckFileExists = false;
            LSaveDialog.AddExtension = true;
            LSaveDialog.DefaultExt = "txt";
            LSaveDialog.OverwritePrompt = false;
            LSaveDialog.Title = LAction;
            if (LSaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (File.Exists(LSaveDialog.FileName))
                    {
                        // No is the default button, so pressing Enter keeps the file. Yes deletes
                        // the file before writing. No leaves the existing file in place for the
                        // writer, which the message describes as appending. Cancel returns without
                        // writing.
                        DialogResult LResult = MessageBox.Show("This file already exists.\r\nDo you want to overwrite the existing file?" + "\r\n\r\n     \"Yes\" - overwrite file,\r\n     \"No\" - append new records to the end of the file,\r\n     \"Cancel\" - cancel operation.", LAction, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                        if (LResult == DialogResult.Yes)
                        {
                            File.Delete(LSaveDialog.FileName);
                        }
                        else if (LResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    string LMessage;
                    if (Text_DoWriteToFile(AGridView, ADataTable,  F_Selected, LSaveDialog.FileName, out LMessage))
                    {
                        MessageBox.Show(LMessage, LSaveDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(LMessage, LSaveDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception E)
                {
                    MessageBox.Show("Error exporting records to text file:\r\n" + E.Message, LAction, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        // Sorted list

        private IEnumerable<DataSetTags.DataTableLookupRow> DoGetSortedLookupRows()
        {
            // Returns a materialised list ordered by the current lookup sort item. Any other sort
            // item gives the table's own row order. The ID sort uses the same mask that the find
            // and duplicate code use for comparing tag IDs.
            switch (LookupListSortItem)
            {
                case tLookupSortItem.SortItem.SI_ID:
                    {
                        // The mask clears bits 52–59 of TagID, so those bits have no effect on the
                        // order. For example, two IDs that differ only in bit 56 sort as equals.
                        return dataSetTags.DataTableLookup.OrderBy(x => x.TagID & 0xF00FFFFFFFFFFFFFUL).ToList();
                    }
                case tLookupSortItem.SortItem.SI_Note:
                    {
                        return dataSetTags.DataTableLookup.OrderBy(x => x.Notes).ToList();
                    }
            }
            return dataSetTags.DataTableLookup.ToList();
        }

        /// <summary>
        /// Same scheme for the download table. With no matching sort item, the method returns the
        /// DataTable itself instead of a list, so callers then enumerate the live table.
        /// </summary>
        private IEnumerable<DataSetTags.DataTableDownloadRow> DoGetSortedDownloadRows()
        {
            switch (DownloadListSortItem)
            {
                case tDownloadSortItem.SortItem.SI_ID:
                    {
                        return dataSetTags.DataTableDownload.OrderBy(x => x.TagID & 0xF00FFFFFFFFFFFFFUL).ToList();
                    }
                case tDownloadSortItem.SortItem.SI_ScanDateTime:
                    {
                        return dataSetTags.DataTableDownload.OrderBy(x => x.ScanDateTime).ToList();
                    }
                case tDownloadSortItem.SortItem.SI_DownloadDateTime:
                    {
                        return dataSetTags.DataTableDownload.OrderBy(x => x.DownloadDateTime).ToList();
                    }
                case tDownloadSortItem.SortItem.SI_LookupPresent:
                    {
                        // The key is true when bit 56 of TagID is clear. Because false orders
                        // before true, rows with bit 56 set come first. LINQ's OrderBy is stable,
                        // so rows within each group keep their table order.
                        return dataSetTags.DataTableDownload.OrderBy(x => (x.TagID & 0x0100000000000000UL) == 0).ToList();
                    }
                case tDownloadSortItem.SortItem.SI_IsDuplicate:
                    {
                        return dataSetTags.DataTableDownload.OrderBy(x => x.IsDuplicate).ToList();
                    }
                case tDownloadSortItem.SortItem.SI_FileName:
                    {
                        return dataSetTags.DataTableDownload.OrderBy(x => x.FileName).ToList();
                    }
            }
            return dataSetTags.DataTableDownload;
        }

        /// <summary>
        /// Same scheme for the scan-in table. The fallback again returns the live table, not a
        /// snapshot.
        /// </summary>
        private IEnumerable<DataSetTags.DataTableScanInRow> DoGetSortedScanInRows()
        {
            switch (ScanInListSortItem)
            {
                case tScanInSortItem.SortItem.SI_ID:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => x.TagID & 0xF00FFFFFFFFFFFFFUL).ToList();
                    }
                case tScanInSortItem.SortItem.SI_ScanDateTime:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => x.ScanDateTime).ToList();
                    }
                case tScanInSortItem.SortItem.SI_LookupPresent:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => (x.TagID & 0x0100000000000000UL) == 0).ToList();
                    }
                case tScanInSortItem.SortItem.SI_IsDuplicate:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => x.IsDuplicate).ToList();
                    }
                case tScanInSortItem.SortItem.SI_SiteID:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => x.SiteID).ToList();
                    }
                case tScanInSortItem.SortItem.SI_Species:
                    {
                        return dataSetTags.DataTableScanIn.OrderBy(x => x.Species).ToList();
                    }
            }
            return dataSetTags.DataTableScanIn;
        }

        /// <summary>
        /// Finds the lookup row for ATagID and moves the UI to it: the navigator page, then the
        /// grid row, then the Lookup tab. Nothing happens when no row is found, and every exception
        /// is silently swallowed.
        /// </summary>
        private void DoFindLookupRow(UInt64 ATagID)
        {
            try
            {

                DataSetTags.DataTableLookupRow LRow = LookupTagRow(ATagID);

                if (LRow != null)
                {
                    // The row's index in the sorted view decides the page. For example, index
                    // 25000 gives page 25000 / 10000 = 2. IndexOf returns -1 if the row is not in
                    // the view, and integer division turns that into page 0.
                    int LIndex = DoGetSortedLookupRows().ToList<DataSetTags.DataTableLookupRow>().IndexOf(LRow);
                    bindingSourceLookupNavigator.Position = LIndex / 10000;

                    // Scans the grid rows shown after the navigator moves. There is no break, so
                    // every row whose masked ID matches ATagID gets selected, and the last match
                    // sets the binding position.
                    foreach (DataGridViewRow LRowCurrent in dataGridViewLookup.Rows)
                    {
                        DataSetTags.DataTableLookupRow LTagRow;
                        // A grid row can be bound either directly to the typed row or to a
                        // DataRowView that wraps it. Both forms are unwrapped to the typed row.
                        if ( LRowCurrent.DataBoundItem is DataSetTags.DataTableLookupRow )
                        {
                            LTagRow = (DataSetTags.DataTableLookupRow)LRowCurrent.DataBoundItem;
                        }
                        else
                        {
                            LTagRow = (DataSetTags.DataTableLookupRow)((DataRowView)LRowCurrent.DataBoundItem).Row;
                        }
                        if (LTagRow != null)
                        {
                            // Both sides are masked the same way, so IDs that differ only in bits
                            // 52–59 count as the same tag.
                            if ((LTagRow.TagID & 0xF00FFFFFFFFFFFFFUL) == (ATagID & 0xF00FFFFFFFFFFFFFUL))
                            {
                                LRowCurrent.Selected = true;
                                dataTableLookupBindingSource.Position = LRowCurrent.Index;
                                tabControl.SelectedTab = tabPageLookup;

                            }
                        }
                    }

                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Does for a scan-in row what DoFindLookupRow does for a lookup row. The match here uses
        /// the Index_Tag key instead of the masked tag ID, so only that exact row is selected. A
        /// null row does nothing, and errors are swallowed.
        /// </summary>
        private void DoFindScanInRow(DataSetTags.DataTableScanInRow ATagRow)
        {
            try
            {

                if (ATagRow != null)
                {
                    int LIndex = DoGetSortedScanInRows().ToList<DataSetTags.DataTableScanInRow>().IndexOf(ATagRow);
                    // Uses the same paging of 10000 rows: the sorted-view index divided by 10000
                    // gives the navigator page.
                    bindingSourceScanInNavigator.Position = LIndex / 10000;
                    foreach (DataGridViewRow LRowCurrent in dataGridViewScanIn.Rows)
                    {
                        DataSetTags.DataTableScanInRow LTagRow;
                        if (LRowCurrent.DataBoundItem is DataSetTags.DataTableScanInRow)
                        {
                            LTagRow = (DataSetTags.DataTableScanInRow)LRowCurrent.DataBoundItem;
                        }
                        else
                        {
                            LTagRow = (DataSetTags.DataTableScanInRow)((DataRowView)LRowCurrent.DataBoundItem).Row;
                        }
                        if (LTagRow != null)
                        {
                            if (LTagRow.Index_Tag == ATagRow.Index_Tag)
                            {
                                LRowCurrent.Selected = true;
                                dataTableScanInBindingSource.Position = LRowCurrent.Index;
                                tabControl.SelectedTab = tabPageScanIn;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Checks for updates when the application runs as a ClickOnce network deployment, and
        /// otherwise opens FormUpdate. Each failure of the update check shows its own message and
        /// returns before LUpdateInfo is read.
        /// </summary>
        private void DoCheckUpdates()
        {
            UpdateCheckInfo LUpdateInfo = null;

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment LApplicationDeployment = ApplicationDeployment.CurrentDeployment;

                try
                {
                    LUpdateInfo = LApplicationDeployment.CheckForDetailedUpdate();
                }
                catch (DeploymentDownloadException)
                {
                    MessageBox.Show("The new version of " + tAssemblyAttributes.AssemblyDescription + " cannot be downloaded at this time.\n\nPlease check your network connection, or try again later.", "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (InvalidDeploymentException)
                {
                    MessageBox.Show("Cannot check for a new version of " + tAssemblyAttributes.AssemblyDescription + ".\n\nApplication update information not available.", "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                catch (InvalidOperationException)
                {
                    MessageBox.Show(tAssemblyAttributes.AssemblyDescription + " cannot be updated.\n\nPlease reinstall the application.", "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Reached only when CheckForDetailedUpdate returned normally, because every catch
                // above returns.
                if (LUpdateInfo.UpdateAvailable)
                {
                    bool F_DoUpdate = true;
                    // An optional update asks for confirmation first. A mandatory update only
                    // informs the user, and then installs without offering a choice.
                    if (!LUpdateInfo.IsUpdateRequired)
                    {
                        DialogResult LDialogResult = MessageBox.Show("A newer version of " + tAssemblyAttributes.AssemblyDescription + " is available.\r\nWould you like to update it now?", "Update Available", MessageBoxButtons.OKCancel);
                        if (DialogResult.OK != LDialogResult)
                        {
                            F_DoUpdate = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("This application has detected a mandatory update from your current version to version " + LUpdateInfo.MinimumRequiredVersion.ToString() + " or later.\r\n" + tAssemblyAttributes.AssemblyDescription + " will now install the update and restart.", "Mandatory Update Available", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (F_DoUpdate)
                    {
                        try
                        {
                            // Application.Restart runs only after Update succeeds. A download
                            // failure during the install shows an error, and the running version
                            // continues.
                            LApplicationDeployment.Update();
                            MessageBox.Show(tAssemblyAttributes.AssemblyDescription + " has been updated, and will now restart.");
                            Application.Restart();
                        }
                        catch (DeploymentDownloadException)
                        {
                            MessageBox.Show("Cannot install the latest version of " + tAssemblyAttributes.AssemblyDescription + ".\n\nPlease check your network connection, or try again later.", "Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("You are currently up-to-date.", "Update not required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            else
            {
                FormUpdate LFormUpdate = new FormUpdate();
                LFormUpdate.ShowDialog();
            }

        }

        /// <summary>
        /// Opens the settings dialog with the current settings and the requested page. On OK it
        /// copies the results back, stores them and refreshes everything that depends on them.
        /// </summary>
        private void DoOpenSettings(FormSettings.tSettingsPages DefaultPage)
        {

            FormSettings LFormSettings = new FormSettings(AppSettings, DefaultPage);

            try
            {
                // Only non-empty custom column names are offered. The saved copy-target index is
                // applied only when it falls inside ScanIn_CustomColumns. Copying stays enabled
                // only if the column at that index has a name. Errors leave the dialog's defaults.
                LFormSettings.ScanInSettings.ScanInCustomColumnsList = ScanIn_CustomColumns.Where(x => x.Length > 0).ToList();
                if ((LFormSettings.ScanInSettings.ScanInCustomColumnsList.Count > 0) && (AppSettings.ScanInCopyUserDataCustomColumnIndex >= 0) && (AppSettings.ScanInCopyUserDataCustomColumnIndex < ScanIn_CustomColumns.Length))
                {
                    LFormSettings.ScanInSettings.ScanInCustomColumn = ScanIn_CustomColumns[AppSettings.ScanInCopyUserDataCustomColumnIndex];
                    LFormSettings.ScanInSettings.F_CopyLookupDataToScanIn = LFormSettings.ScanInSettings.ScanInCustomColumn.Length > 0;
                }
                else
                {
                    LFormSettings.ScanInSettings.ScanInCustomColumn = string.Empty;
                    LFormSettings.ScanInSettings.F_CopyLookupDataToScanIn = false;
                }
            }
            catch
            {
            }

            if (LFormSettings.ShowDialog(this) == DialogResult.OK)
            {

                // The order matters here: the settings are copied and persisted first, and the
                // raw-communication flag and device panels are then updated from the new values.
                AppSettings.CopyFrom(LFormSettings.Settings);
                AppSettings_Store();

                F_DisplayRawCommunication = AppSettings.DisplayRawCommunication;

                DeviceManager_UpdatePanelsVisible();

                try
                {
                    // Turns the chosen column name back into an index by exact string match. The
                    // result is -1 when copying is off, when there are no custom columns, or when
                    // no name matches. For example, choosing "Weight" from ["Length", "Weight"]
                    // stores 1.
                    int LIndex = -1;

                    if ((LFormSettings.ScanInSettings.F_CopyLookupDataToScanIn == true) && (ScanIn_CustomColumns.Length > 0))
                    {
                        for (int LColumnIndex = 0; LColumnIndex < ScanIn_CustomColumns.Length; LColumnIndex++)
                        {
                            if (ScanIn_CustomColumns[LColumnIndex].Equals(LFormSettings.ScanInSettings.ScanInCustomColumn) == true)
                            {
                                LIndex = LColumnIndex;
                                break;
                            }
                        }
                    }

                    AppSettings.ScanInCopyUserDataCustomColumnIndex = LIndex;
                }
                catch
                {
                }

                try
                {
                    int LSelectedIndex = comboBoxScanInSiteID.SelectedIndex;
                    comboBoxScanInSiteID.Items.Clear();
                    // Site IDs are stored as one string with '¡' between the items. The previous
                    // selection is restored only while that index still exists. For example, index
                    // 3 is dropped when the new list has 2 items. If anything fails, the list is
                    // left empty.
                    comboBoxScanInSiteID.Items.AddRange(AppSettings.ScanIn_SiteIDs.Split('¡'));
                    if( LSelectedIndex >= 0 && comboBoxScanInSiteID.Items.Count > 0 && comboBoxScanInSiteID.Items.Count > LSelectedIndex)
                    {
                        comboBoxScanInSiteID.SelectedIndex = LSelectedIndex;
                    }
                }
                catch
                {
                    comboBoxScanInSiteID.Items.Clear();
                }

                try
                {
                    int LSelectedIndex = comboBoxScanInSpecies.SelectedIndex;
                    comboBoxScanInSpecies.Items.Clear();
                    // Refills the species combo box the same way: split the stored string on '¡',
                    // then restore the old selection only if it is still in range.
                    comboBoxScanInSpecies.Items.AddRange(AppSettings.ScanIn_Species.Split('¡'));
                    if (LSelectedIndex >= 0 && comboBoxScanInSpecies.Items.Count > 0 && comboBoxScanInSpecies.Items.Count > LSelectedIndex)
                    {
                        comboBoxScanInSpecies.SelectedIndex = LSelectedIndex;
                    }
                }
                catch
                {
                    comboBoxScanInSpecies.Items.Clear();
                }

                // Passing false means the schema is unchanged, so the three grids only re-read
                // their values. This lets them show columns affected by the new settings.
                dataTableScanInBindingSource.ResetBindings(false);
                dataTableLookupBindingSource.ResetBindings(false);
                dataTableDownloadBindingSource.ResetBindings(false);

            }
        }

        /// <summary>
        /// Recomputes IsDuplicate for every scan-in row and stores the count in ScanInDuplicates.
        /// The binding source is detached while the flags are written. Rebinding is left to the
        /// caller, which is why every caller in this file follows this method with
        /// DoUpdateScanInDataSource.
        /// </summary>
        private void DoUpdateScanInDuplicates()
        {
            int LDuplicates = 0;

            InternalScalInList.ResetLookup();

            dataTableScanInBindingSource.DataSource = null;

            try
            {
                int LRow = 0;
                foreach (DataSetTags.DataTableScanInRow LTagRow in dataSetTags.DataTableScanIn.Rows)
                {
                    // Progress is shown when the low 12 bits of the counter are zero, that is once
                    // every 4096 rows (rows 0, 4096, 8192 and so on), to keep UI updates cheap.
                    if ((LRow & 0x0FFF) == 0x0000)
                    {
                        DoProgressShow(LRow, dataSetTags.DataTableScanIn.Rows.Count, "Updating Scan In list...");
                    }
                    LRow++;
                    // The key uses the same mask as the sorts, so IDs that differ only in bits
                    // 52–59 are treated as the same tag. The row's flag is whatever
                    // InternalScalInList.LookupValue returns for that key.
                    bool LValue = InternalScalInList.LookupValue(LTagRow.TagID & 0xF00FFFFFFFFFFFFFUL, true);
                    LTagRow.IsDuplicate = LValue;
                    if (LValue == true)
                    {
                        LDuplicates++;
                    }
                }

                toolStripStatusLabelActivityStatus.Text = "";
                statusStrip.Update();

            }
            catch
            {
            }

            // Runs even if the loop threw partway through, so the count may then cover only the
            // rows processed before the failure.
            ScanInDuplicates = LDuplicates;
        }

        /// <summary>
        /// Clears every scan-in row and then runs the standard refresh sequence. The duplicate
        /// count becomes 0 because no rows remain.
        /// </summary>
        private void DoEraseScanIn()
        {
            try
            {
                dataSetTags.DataTableScanIn.Clear();
            }
            catch
            {
            }
            finally
            {
                DoUpdateScanInDuplicates();
                DoUpdateScanInDataSource();
                DoUpdateStatusBar();
            }
        }

        /// <summary>
        /// Opens the user-data editor for one scan-in row. The editor is filled with the tag ID in
        /// hex and decimal form, the current site and species lists, and the row's custom column
        /// values. The values are written back only when the user presses OK.
        /// </summary>
        private void DoEditScanInRow(DataSetTags.DataTableScanInRow ARow)
        {
            FMeasurements LFormMeasurements = new FMeasurements(ScanIn_CustomColumns);
            LFormMeasurements.Text = "Edit User Data";
            LFormMeasurements.AHexTagIDStr = tTagClass.DoTagIDToStr(ARow.TagID, tTagClass.tTagDisplayFormat.HEX);
            LFormMeasurements.ADecTagIDStr = tTagClass.DoTagIDToStr(ARow.TagID, tTagClass.tTagDisplayFormat.DEC);
            // The combo items are copied into arrays sized to the item count, so the editor gets
            // its own list instead of the combo's collection.
            LFormMeasurements.ASiteIDList = new string[comboBoxScanInSiteID.Items.Count];
            comboBoxScanInSiteID.Items.CopyTo(LFormMeasurements.ASiteIDList, 0);
            LFormMeasurements.ASiteID = ARow.SiteID;
            LFormMeasurements.ASpeciesList = new string[comboBoxScanInSpecies.Items.Count];
            comboBoxScanInSpecies.Items.CopyTo(LFormMeasurements.ASpeciesList, 0);
            LFormMeasurements.ASpecies = ARow.Species;

            if (LFormMeasurements.CustColumnValues.Length > 0)
            {
                // Custom values are read and written by position. Index i in CustColumnValues
                // matches custom column i, as handled by the DataBaseManager column helpers.
                for (int LCustArrCount = 0; LCustArrCount < LFormMeasurements.CustColumnValues.Length; LCustArrCount++)
                {
                    LFormMeasurements.CustColumnValues[LCustArrCount] = DataBaseManager_GetCustomColumn(ARow, LCustArrCount);
                }
            }

            if (LFormMeasurements.ShowDialog() == DialogResult.OK)
            {
                ARow.SiteID = LFormMeasurements.ASiteID;
                ARow.Species = LFormMeasurements.ASpecies;

                if (LFormMeasurements.CustColumnValues.Length > 0)
                {
                    for (int LCustArrCount = 0; LCustArrCount < LFormMeasurements.CustColumnValues.Length; LCustArrCount++)
                    {
                        DataBaseManager_WriteToCustomColumn(ARow, LCustArrCount, LFormMeasurements.CustColumnValues[LCustArrCount]);
                    }
                }
            }

        }

        /// <summary>
        /// Edits only the first row in the grid's SelectedRows collection. The loop ends after that
        /// row, or at once if the first row cannot be resolved. Errors are swallowed.
        /// </summary>
        private void DoEditScanInSelected()
        {

            try
            {

                List<int> LIndex_Tags = new List<int>();

                foreach (DataGridViewRow LGridRow in dataGridViewScanIn.SelectedRows)
                {
                    DataSetTags.DataTableScanInRow LTagTmp;
                    if (LGridRow.DataBoundItem is DataSetTags.DataTableScanInRow)
                    {
                        LTagTmp = (DataSetTags.DataTableScanInRow)LGridRow.DataBoundItem;
                    }
                    else
                    {
                        LTagTmp = (DataSetTags.DataTableScanInRow)((DataRowView)LGridRow.DataBoundItem).Row;
                    }
                    
                    if(LTagTmp == null)
                    {
                        break;
                    }
                    
                    DoEditScanInRow(LTagTmp);

                    break;

                }

            }
            catch
            {
            }

        }

        /// <summary>
        /// Deletes the selected scan-in rows and returns how many were deleted. The keys are
        /// collected before anything is deleted, so the selection is not read while rows are being
        /// removed.
        /// </summary>
        private int DoEraseScanInSelected()
        {
            int Result = 0;

            try
            {

                List<int> LIndex_Tags = new List<int>();

                foreach (DataGridViewRow LGridRow in dataGridViewScanIn.SelectedRows)
                {
                    DataSetTags.DataTableScanInRow LTagTmp;
                    if (LGridRow.DataBoundItem is DataSetTags.DataTableScanInRow)
                    {
                        LTagTmp = (DataSetTags.DataTableScanInRow)LGridRow.DataBoundItem;
                    }
                    else
                    {
                        LTagTmp = (DataSetTags.DataTableScanInRow)((DataRowView)LGridRow.DataBoundItem).Row;
                    }
                    if (LTagTmp != null)
                    {
                        LIndex_Tags.Add(LTagTmp.Index_Tag);
                    }
                }

                dataTableScanInBindingSource.DataSource = null;

                try
                {
                    foreach (int LIndex in LIndex_Tags)
                    {

                        // If a key is no longer found, Delete is called on null and throws. The
                        // inner catch then stops the loop, and Result counts only the rows deleted
                        // before that point.
                        dataSetTags.DataTableScanIn.FindByIndex_Tag(LIndex).Delete();
                        Result++;

                    }

                }
                catch
                {
                }

            }
            catch
            {
            }
            finally
            {
                // The refresh sequence runs on every exit path, because deleting rows can change
                // which of the remaining rows count as duplicates.
                DoUpdateScanInDuplicates();
                DoUpdateScanInDataSource();
                DoUpdateStatusBar();
            }

            return Result;

        }


        /// <summary>
        /// Deletes every scan-in row currently flagged as a duplicate, then refreshes the view and
        /// reports the count. Rows with a null IsDuplicate are filtered out first, because reading
        /// a null typed column would throw.
        /// </summary>
        private void DoRemoveScanInDuplicates()
        {
            int Result = 0;

            try
            {

                // The keys are materialised into a list before any row is deleted, so deleting
                // rows does not disturb the query being enumerated.
                List<int> LRowList = dataSetTags.DataTableScanIn.Where(x => x.IsIsDuplicateNull() == false).Where(x=>x.IsDuplicate == true).Select(x=>x.Index_Tag).ToList();

                dataTableScanInBindingSource.DataSource = null;

                foreach(int LIndex in LRowList)
                {
                    DataSetTags.DataTableScanInRow LRow = dataSetTags.DataTableScanIn.FindByIndex_Tag(LIndex);
                    if(LRow != null)
                    {
                        LRow.Delete();
                        Result++;
                    }
                }

            }
            catch
            {
            }
            finally
            {
                // After the deletion, the flags are recomputed for the rows that remain. A tag
                // that had several copies is then no longer a duplicate, because only its
                // first-flagged copy was kept.
                DoUpdateScanInDuplicates();
                DoUpdateScanInDataSource();
                DoUpdateStatusBar();
            }

            // The message reports only the rows deleted before any failure, since errors above are
            // swallowed and Result stops counting at that point.
            if (Result > 0)
            {
                MessageBox.Show("Removed " + Result.ToString() + " duplicate tag IDs.", "Remove Duplicates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("No duplicate tag ID found.", "Remove Duplicates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

    }
}
