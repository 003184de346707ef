/*
 * Handles the scan-in, download-list and column-filter work of the main form. A raw reader line
 * goes to DoProcessScanInReceived, which parses it and passes the tag to DoAddNewScanInTag. That
 * method plays sounds, may write to Excel and may show the lookup and user-data dialogs, then
 * appends a scan-in row. Duplicates are found by looking up a masked tag ID in
 * MainForm.InternalScalInList for scan-in and in MainForm.InternalDownloadList for downloads, and
 * each accepted tag is registered in that list. The column filter list, the AppSettings strings
 * and the grid columns are kept in step by the filter methods. Static thread bodies send byte
 * sequences to the reader through DoThreadSendByte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Diagnostics;



namespace CylaVan
{
    public partial class MainForm : Form
    {
        #region Scan In Methods
        /// <summary>
        /// Returns true only when a new scan-in row is added. It returns false when the tag is a
        /// filtered duplicate, when the user cancels the data dialog, or when any exception is
        /// thrown. Sounds, the Excel write and any lookup deletion done before a failure or a
        /// cancel are not undone.
        /// </summary>
        private bool DoAddNewScanInTag(tDecodedTag ATag)
        {
            bool RetVal = false;

            try
            {
                ulong TagID = ATag.TagID;

                // The mask 0xF00FFFFFFFFFFFFF clears bits 52 to 59, so two IDs that differ only
                // there share one key. That range includes bit 56, which is set later on lookup
                // hits, so a flagged ID and its plain form count as the same tag. The false
                // argument is used here and true after the row is added, so this call only checks
                // the key and the later call records it.
                bool F_Duplicate = MainForm.InternalScalInList.LookupValue(TagID & 0xF00FFFFFFFFFFFFFUL, false);
                if (!F_Duplicate)
                {
                    // A first-seen tag plays its sound at once, without the one-second throttle.
                    // It still stamps LastSoundPlayTime, so a duplicate that follows within a
                    // second stays silent.
                    if (AppSettings.ScanInUniqueTagReceivedSound != (int)tSound.SoundType.None)
                    {
                        LastSoundPlayTime = System.DateTime.Now;
                        tSound.PlaySound((tSound.SoundType)AppSettings.ScanInUniqueTagReceivedSound);
                    }
                }
                else
                {
                    // The duplicate sound plays only when duplicates are not filtered out. It
                    // needs both the last sound of any kind and the last lookup sound to be more
                    // than one second old. For example, a lookup sound 0.4 s ago suppresses it
                    // even if the general timer has expired.
                    if ((!AppSettings.ScanInFilterDuplicates_Checked) && (AppSettings.ScanInTagReceivedSound != (int)tSound.SoundType.None))
                    {
                        // CompareTo returning less than zero means the stored time plus one second
                        // is earlier than now.
                        if ((LastSoundPlayTime.AddSeconds(1)).CompareTo(System.DateTime.Now) < 0)
                        {
                            if ((LastLookupSoundPlayTime.AddSeconds(1)).CompareTo(System.DateTime.Now) < 0)
                            {
                                LastSoundPlayTime = System.DateTime.Now;
                                tSound.PlaySound((tSound.SoundType)AppSettings.ScanInTagReceivedSound);
                            }
                        }
                    }
                }

                // A record is entered unless the tag is a duplicate and duplicate filtering is on.
                // When filtering is off, duplicates are entered and flagged.
                bool F_EnterNewRecord = ((!F_Duplicate) || (!AppSettings.ScanInFilterDuplicates_Checked));

                if (F_EnterNewRecord)
                {
                    // Function 1 writes the ID as hex and function 2 as decimal into the active
                    // Excel cell; any other value skips Excel. This runs before the user-data
                    // dialog, so the cell is written even if that dialog is later cancelled.
                    switch (AppSettings.WritingToActiveExcel_Function)
                    {
                        case 1:
                            DoWriteToRunningExcelCell(tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.HEX));
                            if (AppSettings.WritingToActiveExcel_OptionMoveDown)
                            {
                                DoMoveSelectionDown();
                            }
                            break;
                        case 2:
                            DoWriteToRunningExcelCell(tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.DEC));
                            if (AppSettings.WritingToActiveExcel_OptionMoveDown)
                            {
                                DoMoveSelectionDown();
                            }
                            break;
                    }

                    // One slot for each configured custom column, empty until filled from the
                    // lookup notes or the dialog. Slot i is written to custom column i of the row.
                    string[] CustomColumnValues = new string[ScanIn_CustomColumns.Length];
                    if (CustomColumnValues.Length > 0)
                    {
                        for (int i = 0; i < CustomColumnValues.Length; i++)
                        {
                            CustomColumnValues[i] = String.Empty;
                        }
                    }

                    // F_LookupEntry also decides whether bit 56 is set on the stored TagID. The
                    // popup's remove option can clear it again.
                    bool F_LookupEntry = LookupTag(TagID);
                    bool F_DoLookup = false;
                    if (F_LookupEntry)
                    {
                        if (AppSettings.ScanInLookupTagReceivedSound != (int)tSound.SoundType.None)
                        {
                            if ((LastLookupSoundPlayTime.AddSeconds(1)).CompareTo(System.DateTime.Now) < 0)
                            {
                                LastSoundPlayTime = System.DateTime.Now;
                                LastLookupSoundPlayTime = System.DateTime.Now;
                                tSound.PlaySound((tSound.SoundType)AppSettings.ScanInLookupTagReceivedSound);
                            }
                        }

                        // Without the popup, the lookup row is only fetched when there is
                        // somewhere to copy its notes: the copy index must be in range and that
                        // custom column must have a non-empty name. With the popup on, the row is
                        // always fetched.
                        if (!AppSettings.ScanInPopupLookup_Checked)
                        {
                            if ((AppSettings.ScanInCopyUserDataCustomColumnIndex >= 0) && (AppSettings.ScanInCopyUserDataCustomColumnIndex < CustomColumnValues.Length))
                            {
                                if (ScanIn_CustomColumns[AppSettings.ScanInCopyUserDataCustomColumnIndex].Length > 0)
                                {
                                    F_DoLookup = true;
                                }
                            }
                        }
                        else
                        {
                            F_DoLookup = true;
                        }
                    }

                    // The range and name checks are repeated because the popup path reaches this
                    // point without them.
                    if (F_DoLookup)
                    {
                        DataSetTags.DataTableLookupRow LookupEntry = LookupTagRow(TagID);
                        if (LookupEntry != null)
                        {
                            if ((AppSettings.ScanInCopyUserDataCustomColumnIndex >= 0) && (AppSettings.ScanInCopyUserDataCustomColumnIndex < CustomColumnValues.Length))
                            {
                                if (ScanIn_CustomColumns[AppSettings.ScanInCopyUserDataCustomColumnIndex].Length > 0)
                                {
                                    CustomColumnValues[AppSettings.ScanInCopyUserDataCustomColumnIndex] = LookupEntry.Notes;
                                }
                            }

                            // The popup is modal, so tag handling waits until the user closes it.
                            // Choosing removal deletes the lookup row, refreshes the lookup data
                            // and leaves this scan unflagged.
                            if (AppSettings.ScanInPopupLookup_Checked)
                            {
                                FFoundID FFoundID = new FFoundID();
                                FFoundID.Text = "Tag ID Was Found In Lookup List!";
                                FFoundID.AParams.AHexTagIDStr = tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.HEX);
                                FFoundID.AParams.ADecTagIDStr = tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.DEC);
                                FFoundID.AParams.AUserData = LookupEntry.Notes;
                                if (FFoundID.ShowDialog() == DialogResult.OK)
                                {
                                    if (FFoundID.AParams.F_RemoveFromLookup)
                                    {
                                        F_LookupEntry = false;
                                        LookupEntry.Delete();
                                        DoUpdateLookups();
                                        DoUpdateLookupDataSource();
                                    }
                                }
                            }
                        }
                    }

                    // Cleared only when the user cancels the data dialog. In that case no row is
                    // added and the key is not registered, so the next read of the same tag still
                    // counts as first-seen.
                    bool F_Enter = true;

                    string SiteID = comboBoxScanInSiteID.Text;
                    string Species = comboBoxScanInSpecies.Text;
                    // The selected list item wins over the combo text when the selection index is
                    // valid. Otherwise the typed text is used.
                    if ((comboBoxScanInSpecies.Items.Count > 0) && (comboBoxScanInSpecies.SelectedIndex >= 0) && (comboBoxScanInSpecies.SelectedIndex < comboBoxScanInSpecies.Items.Count))
                    {
                        Species = (String)(this.comboBoxScanInSpecies.Items[comboBoxScanInSpecies.SelectedIndex]);
                    }

                    // The dialog gets copies of the site and species lists and the current custom
                    // values. It is seeded with the combo Text values rather than the selected
                    // item. On OK, its values replace the local ones, copying only as many custom
                    // values as both arrays hold.
                    if (AppSettings.ScanInEnterInfo_Checked)
                    {
                        FMeasurements FMeasurements = new FMeasurements(ScanIn_CustomColumns);
                        FMeasurements.Text = "Enter User Data";
                        FMeasurements.AHexTagIDStr = tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.HEX);
                        FMeasurements.ADecTagIDStr = tTagClass.DoTagIDToStr(TagID, tTagClass.tTagDisplayFormat.DEC);
                        FMeasurements.ASiteIDList = new string[comboBoxScanInSiteID.Items.Count];
                        this.comboBoxScanInSiteID.Items.CopyTo(FMeasurements.ASiteIDList, 0);
                        FMeasurements.ASiteID = comboBoxScanInSiteID.Text;
                        FMeasurements.ASpeciesList = new string[comboBoxScanInSpecies.Items.Count];
                        this.comboBoxScanInSpecies.Items.CopyTo(FMeasurements.ASpeciesList, 0);
                        FMeasurements.ASpecies = comboBoxScanInSpecies.Text;
                        if ((FMeasurements.CustColumnValues.Length > 0) && (CustomColumnValues.Length > 0))
                        {
                            for (int i = 0; (i < FMeasurements.CustColumnValues.Length && (i < CustomColumnValues.Length)); i++)
                            {
                                FMeasurements.CustColumnValues[i] = CustomColumnValues[i];
                            }
                        }

                        if (FMeasurements.ShowDialog() == DialogResult.OK)
                        {
                            SiteID = FMeasurements.ASiteID;
                            Species = FMeasurements.ASpecies;
                            if ((FMeasurements.CustColumnValues.Length > 0) && (CustomColumnValues.Length > 0))
                            {
                                for (int i = 0; (i < FMeasurements.CustColumnValues.Length && (i < CustomColumnValues.Length)); i++)
                                {
                                    CustomColumnValues[i] = FMeasurements.CustColumnValues[i];
                                }
                            }
                        }
                        else
                        {
                            F_Enter = false;
                        }
                    }

                    if (F_Enter)
                    {
                        // The row is built fully before AddDataTableScanInRow, so it enters the
                        // table with all fields set.
                        DataSetTags.DataTableScanInRow NewRow = dataSetTags.DataTableScanIn.NewDataTableScanInRow();
                        NewRow.ScanDateTime = ATag.ScanDateTime;
                        if (F_LookupEntry)
                        {
                            // Setting bit 56 marks a lookup hit in the stored ID. Example:
                            // 0x0000000000001234 becomes 0x0100000000001234. The duplicate key
                            // masks this bit out again.
                            NewRow.TagID = TagID | 0x0100000000000000UL;
                        }
                        else
                        {
                            NewRow.TagID = TagID;
                        }

                        NewRow.IsDuplicate = F_Duplicate;
                        NewRow.SiteID = SiteID;
                        NewRow.Species = Species;
                        NewRow.ReaderID = ATag.ReaderID;
                        NewRow.AntennaID = ATag.AntennaID;
                        NewRow.NewTemperature = ATag.Temperature;
                        NewRow.SignalLevel = ATag.SignalLevel;
                        if (ATag.F_GPSPresent)
                        {
                            NewRow.GPS_Latitude = ATag.GPS_Latitude;
                            NewRow.GPS_Longitude = ATag.GPS_Longitude;
                        }
                        else
                        {
                            // MainForm.MAX_DEV_LEN is written to both coordinates when the tag
                            // carries no GPS data.
                            NewRow.GPS_Latitude = MainForm.MAX_DEV_LEN;
                            NewRow.GPS_Longitude = MainForm.MAX_DEV_LEN;
                        }
                        if (CustomColumnValues.Length > 0)
                        {
                            for (int i = 0; i < CustomColumnValues.Length; i++)
                            {
                                // Every slot is written, empty ones included, so unused custom
                                // columns get empty strings.
                                DataBaseManager_WriteToCustomColumn(NewRow, i, CustomColumnValues[i]);
                            }
                        }

                        dataSetTags.DataTableScanIn.AddDataTableScanInRow(NewRow);
                        if (F_Duplicate)
                        {
                            ScanInDuplicates += 1;
                        }

                        // Registers the masked key only after the row is added, so a cancelled or
                        // failed entry never marks the tag as seen.
                        MainForm.InternalScalInList.LookupValue(TagID & 0xF00FFFFFFFFFFFFFUL, true);
                        DoUpdateScanInDataSource();

                        RetVal = true;
                        // The view scrolls only after the data source refresh above, so the new
                        // row exists in the grid when it is looked for.
                        if (AppSettings.ScanInScrollDown)
                        {
                            DoFindScanInRow(NewRow);
                        }
                    }
                }
            }
            catch
            {
                // Any exception turns into a false result, with no message shown.
                RetVal = false;
            }

            return RetVal;
        }

        /// <summary>
        /// Entry point for one raw scan-in record, parsed with the current reader and the
        /// configured date format. A TagID of 0 means no tag was decoded.
        /// </summary>
        private void DoProcessScanInReceived(string AString)
        {
            try
            {
                tDecodedTag Tag = tTagClass.DoParseScanInRecord(AString, CurrentReader, AppSettings.DateFormat);
                if (Tag.TagID > 0)
                {
                    DoAddNewScanInTag(Tag);
                    // F_RedDot is set for every decoded tag, whether or not DoAddNewScanInTag
                    // added a row.
                    F_RedDot = true;
                }
                else if (Tag.F_ErrorDateFormatDetected)
                {
                    // Shown only when no tag was decoded and the parser reported a date format
                    // mismatch. Other undecodable lines are dropped silently.
                    MessageBox.Show("Incorrect reader Date/Time format detected.\r\nEnsure Date/Time format in application settings matches Date/Time format configured in reader.", "Error Processing Reader Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Scan In Filter Methods
        /// <summary>
        /// Rebuilds the filter list in a fixed order: the default filters first, then one item per
        /// named custom column. The saved filter string then sets each item's check state.
        /// ScanIn_CustomColumns must hold at least ten entries, because indexes 0 to 9 are assigned
        /// below.
        /// </summary>
        private void DoLoadScanInColumnsAndFilters()
        {
            try
            {
                DoScanInInitColumns();

                checkedListBoxScanInColumnsFilter.Items.Clear();
                checkedListBoxScanInColumnsFilter.Items.AddRange(tScanInColumnFilter.DefaultFilters);

                ScanIn_CustomColumns[0] = AppSettings.ScanIn_CustomColumn01;
                ScanIn_CustomColumns[1] = AppSettings.ScanIn_CustomColumn02;
                ScanIn_CustomColumns[2] = AppSettings.ScanIn_CustomColumn03;
                ScanIn_CustomColumns[3] = AppSettings.ScanIn_CustomColumn04;
                ScanIn_CustomColumns[4] = AppSettings.ScanIn_CustomColumn05;
                ScanIn_CustomColumns[5] = AppSettings.ScanIn_CustomColumn06;
                ScanIn_CustomColumns[6] = AppSettings.ScanIn_CustomColumn07;
                ScanIn_CustomColumns[7] = AppSettings.ScanIn_CustomColumn08;
                ScanIn_CustomColumns[8] = AppSettings.ScanIn_CustomColumn09;
                ScanIn_CustomColumns[9] = AppSettings.ScanIn_CustomColumn10;

                #region Show Custom Columns In GridView
                List<object> ItemList = new List<object>();

                List<DataGridViewColumn> ColumnList = new List<DataGridViewColumn>();
                // Only custom columns with a non-empty name get a grid column and a filter item.
                // The grid column is bound to the data property CustColumnNN, where NN is the
                // one-based slot. For example, slot index 2 binds to CustColumn03.
                for (int i = 0; i < ScanIn_CustomColumns.Length; i++)
                {
                    if (ScanIn_CustomColumns[i].Length > 0)
                    {
                        System.Windows.Forms.DataGridViewTextBoxColumn CustColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        CustColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
                        CustColumn.DataPropertyName = "CustColumn" + (i + 1).ToString("D2");
                        CustColumn.HeaderText = ScanIn_CustomColumns[i];
                        CustColumn.Name = "CustColumn" + (i + 1).ToString("D2");
                        CustColumn.ReadOnly = true;
                        CustColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                        CustColumn.Width = 100;

                        ColumnList.Add(CustColumn);
                        ItemList.Add(ScanIn_CustomColumns[i]);
                    }
                }
                if (ColumnList.Count > 0)
                {
                    dataGridViewScanIn.Columns.AddRange(ColumnList.ToArray());
                }
                if (ItemList.Count > 0)
                {
                    checkedListBoxScanInColumnsFilter.Items.AddRange(ItemList.ToArray());
                }
                #endregion

                // The saved setting lists the unchecked items. Every item whose text equals a
                // stored name starts unchecked, and all others start checked, including items not
                // present when the setting was saved.
                if (checkedListBoxScanInColumnsFilter.Items.Count > 0)
                {
                    string[] ColumnNames = null;
                    try
                    {
                        // A null setting makes Split throw, and the catch then leaves every item
                        // checked. An empty setting splits into one empty name, which only
                        // unchecks an item whose text is empty.
                        ColumnNames = AppSettings.ScanInColumnsFilter.Split(new char[] { '¡' });
                    }
                    catch
                    {
                        ColumnNames = null;
                    }

                    for (int i = 0; i < checkedListBoxScanInColumnsFilter.Items.Count; i++)
                    {
                        bool FChecked = true;
                        if (ColumnNames != null)
                        {
                            foreach (string ColumnName in ColumnNames)
                            {
                                if (checkedListBoxScanInColumnsFilter.Items[i].ToString().Equals(ColumnName))
                                {
                                    FChecked = false;
                                    break;
                                }
                            }
                        }
                        checkedListBoxScanInColumnsFilter.SetItemChecked(i, FChecked);
                    }

                    // Items 3 and 4 control the hex and decimal tag ID columns (see
                    // DoUpdateScanInColumnVisible). Forcing item 3 on when item 4 is off keeps at
                    // least one tag ID column visible.
                    if (!checkedListBoxScanInColumnsFilter.GetItemChecked(4))
                    {
                        checkedListBoxScanInColumnsFilter.SetItemChecked(3, true);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies every filter item's current check state to the grid columns. The method is
        /// called after DoLoadScanInColumnsAndFilters so that rebuilt columns get their visibility.
        /// </summary>
        private void DoUpdateScanInAllColumnsVisible()
        {
            if (checkedListBoxScanInColumnsFilter.Items.Count > 0)
            {
                for (int i = 0; i < checkedListBoxScanInColumnsFilter.Items.Count; i++)
                {
                    DoUpdateScanInColumnVisible(i, checkedListBoxScanInColumnsFilter.GetItemCheckState(i));
                }
            }
        }

        /// <summary>
        /// Matches grid columns to one filter item. Index 0 covers both ScanDate and ScanTime, and
        /// index 10 covers every column whose name contains GPS. Index 11 and above are matched by
        /// header text against the item, which lines up with custom column names appended after the
        /// defaults. Columns that match nothing keep their current visibility.
        /// </summary>
        private void DoUpdateScanInColumnVisible(int AFilterIndex, CheckState ANewState)
        {
            foreach (DataGridViewColumn Column in dataGridViewScanIn.Columns)
            {
                if ((AFilterIndex == 0) && (Column.Name.Equals("ScanDate") || Column.Name.Equals("ScanTime")) ||
                    (AFilterIndex == 1) && Column.Name.Equals("ReaderID") ||
                    (AFilterIndex == 2) && Column.Name.Equals("AntennaID") ||
                    (AFilterIndex == 3) && Column.Name.Equals("HEXTagID") ||
                    (AFilterIndex == 4) && Column.Name.Equals("DECTagID") ||
                    (AFilterIndex == 5) && Column.Name.Equals("Temperature") ||
                    (AFilterIndex == 6) && Column.Name.Equals("SignalLevel") ||
                    (AFilterIndex == 7) && Column.Name.Equals("IsDuplicate") ||
                    (AFilterIndex == 8) && Column.Name.Equals("SiteID") ||
                    (AFilterIndex == 9) && Column.Name.Equals("Species") ||
                    (AFilterIndex == 10) && Column.Name.Contains("GPS") ||
                    (AFilterIndex >= 11) && Column.HeaderText.Equals(checkedListBoxScanInColumnsFilter.Items[AFilterIndex]))
                {
                    Column.Visible = (ANewState == CheckState.Checked);
                }
            }
        }

        /// <summary>
        /// Stores the unchecked items' texts joined by '¡'. For example, items A and C unchecked
        /// give "A¡C". If no item is unchecked, the setting becomes empty.
        /// </summary>
        private void DoWriteScanInFiltersToSettings()
        {
            string ColumnNames = string.Empty;
            try
            {
                if (checkedListBoxScanInColumnsFilter.Items.Count > 0)
                {
                    for (int i = 0; i < checkedListBoxScanInColumnsFilter.Items.Count; i++)
                    {
                        if (!checkedListBoxScanInColumnsFilter.GetItemChecked(i))
                        {
                            if (ColumnNames.Length > 0)
                            {
                                ColumnNames += "¡";
                            }
                            ColumnNames += checkedListBoxScanInColumnsFilter.Items[i].ToString();
                        }
                    }
                }
            }
            catch
            {
                ColumnNames = string.Empty;
            }

            AppSettings.ScanInColumnsFilter = ColumnNames;
        }

        /// <summary>
        /// Copies the ten custom column names back into AppSettings. This is the reverse of the
        /// assignments in DoLoadScanInColumnsAndFilters.
        /// </summary>
        private void DoWriteCustomColumnsToSettings()
        {
            AppSettings.ScanIn_CustomColumn01 = ScanIn_CustomColumns[0];
            AppSettings.ScanIn_CustomColumn02 = ScanIn_CustomColumns[1];
            AppSettings.ScanIn_CustomColumn03 = ScanIn_CustomColumns[2];
            AppSettings.ScanIn_CustomColumn04 = ScanIn_CustomColumns[3];
            AppSettings.ScanIn_CustomColumn05 = ScanIn_CustomColumns[4];
            AppSettings.ScanIn_CustomColumn06 = ScanIn_CustomColumns[5];
            AppSettings.ScanIn_CustomColumn07 = ScanIn_CustomColumns[6];
            AppSettings.ScanIn_CustomColumn08 = ScanIn_CustomColumns[7];
            AppSettings.ScanIn_CustomColumn09 = ScanIn_CustomColumns[8];
            AppSettings.ScanIn_CustomColumn10 = ScanIn_CustomColumns[9];
        }


        /// <summary>
        /// The dialog edits the column names and reports which columns' data to erase. Nothing
        /// changes unless it returns OK.
        /// </summary>
        private void DoManageScanInCustomColumns()
        {
            // Saves the current check states first, because DoLoadScanInColumnsAndFilters rebuilds
            // the filter list from the settings.
            DoWriteScanInFiltersToSettings();

            FScanInCustColumns FCustColumns = new FScanInCustColumns(ScanIn_CustomColumns);
            FCustColumns.Text = "Manage Scan In Custom Columns";
            FCustColumns.ShowDialog();

            if (FCustColumns.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                #region Erase Columns That Need To Be Removed
                // Clears the stored values of each flagged custom column in every scan-in row.
                // Flags past index 9 have no matching case and are ignored.
                if (FCustColumns.ScanIn_F_ColumnsToErase.Length > 0)
                {
                    foreach (DataSetTags.DataTableScanInRow Row in dataSetTags.DataTableScanIn.Rows)
                    {
                        for (int i = 0; i < FCustColumns.ScanIn_F_ColumnsToErase.Length; i++)
                        {
                            if (FCustColumns.ScanIn_F_ColumnsToErase[i])
                            {
                                switch (i)
                                {
                                    case 0: Row.CustColumn01 = String.Empty; break;
                                    case 1: Row.CustColumn02 = String.Empty; break;
                                    case 2: Row.CustColumn03 = String.Empty; break;
                                    case 3: Row.CustColumn04 = String.Empty; break;
                                    case 4: Row.CustColumn05 = String.Empty; break;
                                    case 5: Row.CustColumn06 = String.Empty; break;
                                    case 6: Row.CustColumn07 = String.Empty; break;
                                    case 7: Row.CustColumn08 = String.Empty; break;
                                    case 8: Row.CustColumn09 = String.Empty; break;
                                    case 9: Row.CustColumn10 = String.Empty; break;
                                }
                            }
                        }
                    }
                }
                #endregion

                // Copies as many names as both arrays hold, so a shorter array from the dialog
                // leaves the remaining names unchanged.
                if ((ScanIn_CustomColumns.Length > 0) && (FCustColumns.ScanIn_CustomColumns.Length > 0))
                {
                    for (int i = 0; (i < ScanIn_CustomColumns.Length && (i < FCustColumns.ScanIn_CustomColumns.Length)); i++)
                    {
                        ScanIn_CustomColumns[i] = FCustColumns.ScanIn_CustomColumns[i];
                    }
                }


                // The order matters: settings are saved first, the columns and filter list are
                // then rebuilt from them, and visibility is applied last.
                DoWriteCustomColumnsToSettings();
                DoLoadScanInColumnsAndFilters();
                DoUpdateScanInAllColumnsVisible();
            }
        }
        #endregion

        #region Thread Methods
        /// <summary>
        /// Runs on a worker thread. It sends carriage return, 'B', 'D', carriage return, with 500
        /// ms pauses so each byte is sent before the next one. The thread is blocked for about 1.5
        /// s.
        /// </summary>
        public static void Thread_StartDownloadMUX()
        {
            MainForm.DoThreadSendByte(13);
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte((byte)'B');
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte((byte)'D');
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte(13);
            // Sleep(0) only gives up the rest of the time slice and adds no delay.
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Same opening as the download sequence, but it sends 'E' instead of 'D', then 'Y' after
        /// the final carriage return. It takes about 2 s in all.
        /// </summary>
        public static void Thread_StartEraseMUX()
        {
            MainForm.DoThreadSendByte(13);
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte((byte)'B');
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte((byte)'E');
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte(13);
            System.Threading.Thread.Sleep(500);
            MainForm.DoThreadSendByte((byte)'Y');
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Sends escape (27), carriage return, then 'd', with 200 ms gaps.
        /// </summary>
        public static void Thread_StartDownloadPocket()
        {
            MainForm.DoThreadSendByte(27);
            System.Threading.Thread.Sleep(200);
            MainForm.DoThreadSendByte(13);
            System.Threading.Thread.Sleep(200);
            MainForm.DoThreadSendByte((byte)'d');
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Sends escape, carriage return, 'e', then 'y', with 200 ms gaps, about 600 ms in total.
        /// </summary>
        public static void Thread_StartErasePocket()
        {
            MainForm.DoThreadSendByte(27);
            System.Threading.Thread.Sleep(200);
            MainForm.DoThreadSendByte(13);
            System.Threading.Thread.Sleep(200);
            MainForm.DoThreadSendByte((byte)'e');
            System.Threading.Thread.Sleep(200);
            MainForm.DoThreadSendByte((byte)'y');
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Blocks the caller until each started reader thread has finished. A thread still running
        /// a send sequence delays the return by up to its remaining sleep time.
        /// </summary>
        private void DoStopThreads()
        {
            if (threadStartDownloadMUX != null)
            {
                // Join on a thread that was never started throws ThreadStateException, so
                // unstarted threads are skipped.
                if (threadStartDownloadMUX.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    threadStartDownloadMUX.Join();
                }
            }

            if (threadStartEraseMUX != null)
            {
                if (threadStartEraseMUX.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    threadStartEraseMUX.Join();
                }
            }

            if (threadStartDownloadPocket != null)
            {
                if (threadStartDownloadPocket.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    threadStartDownloadPocket.Join();
                }
            }

            if (threadStartErasePocket != null)
            {
                if (threadStartErasePocket.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    threadStartErasePocket.Join();
                }
            }

            if (threadSetReaderDateTime != null)
            {
                if (threadSetReaderDateTime.ThreadState != System.Threading.ThreadState.Unstarted)
                {
                    threadSetReaderDateTime.Join();
                }
            }
        }
        #endregion

        #region Download Duplicates Methods
        /// <summary>
        /// Recomputes IsDuplicate for every download row from scratch. Rows are checked in table
        /// order, so the first occurrence of a masked ID is unique and every later one is a
        /// duplicate. The count is stored in DownloadDuplicates.
        /// </summary>
        private void DoUpdateDownloadDuplicates()
        {
            int CurDuplicates = 0;

            // Resetting the list is required because each row re-registers its key below. Without
            // the reset, every row would look like a duplicate of itself.
            MainForm.InternalDownloadList.ResetLookup();
            // The grid is detached while rows are edited. The erase and remove methods here
            // reattach it with DoUpdateDownloadDataSource.
            dataTableDownloadBindingSource.DataSource = null;
            try
            {
                int Counter = 0;
                foreach (DataSetTags.DataTableDownloadRow row in dataSetTags.DataTableDownload.Rows)
                {
                    // Progress is reported every 4096 rows: at counts 0, 4096, 8192 and so on.
                    if ((Counter & 0xFFF) == 0)
                    {
                        DoProgressShow(Counter, dataSetTags.DataTableDownload.Rows.Count, "Updating Downloads list...");
                    }
                    Counter++;

                    ulong TagIDCurrent = row.TagID;

                    // Checks and records the key in one call, so a key returns true only from its
                    // second occurrence on.
                    bool F_CurrentDuplicate = MainForm.InternalDownloadList.LookupValue(TagIDCurrent & 0xF00FFFFFFFFFFFFFUL, true);

                    row.IsDuplicate = F_CurrentDuplicate;
                    if (F_CurrentDuplicate)
                    {
                        CurDuplicates += 1;
                    }
                }

                toolStripStatusLabelActivityStatus.Text = "";
                statusStrip.Update();
            }
            catch
            {
            }

            // Set even after an exception, in which case it holds only the duplicates counted
            // before the failure.
            DownloadDuplicates = CurDuplicates;
        }
        #endregion

        #region Download Methods
        /// <summary>
        /// Empties the download table. The finally block still recomputes duplicates, rebinds the
        /// grid and updates the status bar if Clear throws.
        /// </summary>
        private void DoEraseDownload()
        {
            try
            {
                dataSetTags.DataTableDownload.Clear();
            }
            catch
            {
            }
            finally
            {
                DoUpdateDownloadDuplicates();
                DoUpdateDownloadDataSource();
                DoUpdateStatusBar();
            }
        }

        /// <summary>
        /// Deletes the download rows selected in the grid and reports how many were removed.
        /// </summary>
        private void DoEraseDownloadSelected()
        {
            int RowsRemoved = 0;

            try
            {
                // Primary keys are collected first and the rows deleted afterwards, so deleting
                // does not change the selected-row collection while it is being read.
                List<int> RowIndexList = new List<int>();

                foreach (DataGridViewRow Row in this.dataGridViewDownload.SelectedRows)
                {
                    DataSetTags.DataTableDownloadRow TheRow;
                    // A grid row's bound item can be the typed row itself or a DataRowView
                    // wrapping it. Both forms are reduced to the typed row.
                    if (Row.DataBoundItem is DataSetTags.DataTableDownloadRow)
                    {
                        TheRow = ((DataSetTags.DataTableDownloadRow)(Row.DataBoundItem));
                    }
                    else
                    {
                        TheRow = (DataSetTags.DataTableDownloadRow)(((System.Data.DataRowView)(Row.DataBoundItem)).Row);
                    }
                    if (TheRow != null)
                    {
                        RowIndexList.Add(TheRow.Index_Tag);
                    }
                }

                dataTableDownloadBindingSource.DataSource = null;
                foreach (int RowIndex in RowIndexList)
                {
                    dataSetTags.DataTableDownload.FindByIndex_Tag(RowIndex).Delete();
                    RowsRemoved += 1;
                }
            }
            catch
            {
            }
            finally
            {
                DoUpdateDownloadDuplicates();
                DoUpdateDownloadDataSource();
                DoUpdateStatusBar();
            }

            // The count covers only deletions that finished before any exception.
            if (RowsRemoved > 0)
            {
                System.Windows.Forms.MessageBox.Show("Removed " + RowsRemoved.ToString() + " tag ID.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No tag ID removed.", "Remove Selected Tag ID", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes every row whose IsDuplicate is true, then recomputes the flags. Rows with a null
        /// flag are skipped.
        /// </summary>
        private void DoRemoveDownloadDuplicates()
        {
            int RowsRemoved = 0;

            try
            {
                // Keys are gathered into a list before any row is deleted, so the query does not
                // run over a table that is changing.
                List<int> DuplicateIndexs = (from DataSetTags.DataTableDownloadRow row in dataSetTags.DataTableDownload.Where(x => !x.IsIsDuplicateNull()).Where(x => x.IsDuplicate == true) select row.Index_Tag).ToList();

                dataTableDownloadBindingSource.DataSource = null;
                foreach (int RowIndex in DuplicateIndexs)
                {
                    DataSetTags.DataTableDownloadRow Row = dataSetTags.DataTableDownload.FindByIndex_Tag(RowIndex);
                    if (Row != null)
                    {
                        Row.Delete();
                        RowsRemoved += 1;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                DoUpdateDownloadDuplicates();
                DoUpdateDownloadDataSource();
                DoUpdateStatusBar();
            }

            if (RowsRemoved > 0)
            {
                string Suffix = RowsRemoved > 1 ? " duplicate tag IDs." : " duplicate tag ID.";
                System.Windows.Forms.MessageBox.Show("Removed " + RowsRemoved.ToString() + Suffix, "Remove Duplicates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No duplicate tag ID found.", "Remove Duplicates", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes every row whose non-null, non-zero TagID is reported as a test tag by
        /// tTagClass.IsTagTestTag.
        /// </summary>
        private void DoRemoveDownloadTestTags()
        {
            int RowsRemoved = 0;

            try
            {
                List<int> TestTagsIndexes = (from DataSetTags.DataTableDownloadRow row in dataSetTags.DataTableDownload.Where(x => !x.IsTagIDNull()).Where(x => x.TagID != 0).Where(x => tTagClass.IsTagTestTag(x.TagID)) select row.Index_Tag).ToList();

                dataTableDownloadBindingSource.DataSource = null;
                foreach (int RowIndex in TestTagsIndexes)
                {
                    DataSetTags.DataTableDownloadRow Row = dataSetTags.DataTableDownload.FindByIndex_Tag(RowIndex);
                    if (Row != null)
                    {
                        Row.Delete();
                        RowsRemoved += 1;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                DoUpdateDownloadDuplicates();
                DoUpdateDownloadDataSource();
                DoUpdateStatusBar();
            }

            if (RowsRemoved > 0)
            {
                string Suffix = RowsRemoved > 1 ? " test tags." : " test tag.";
                System.Windows.Forms.MessageBox.Show("Removed " + RowsRemoved.ToString() + Suffix, "Remove Test Tags", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("No test tags found.", "Remove Test Tags", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Adds one downloaded tag, subject to the duplicate and test-tag options. It returns true
        /// only if a row was added. The Downloaded counters track totals, duplicates and test tags
        /// both as received and as added to the list.
        /// </summary>
        private bool DoAddNewDownloadTag(tDecodedTag ATag)
        {
            bool RetVal = false;

            try
            {
                // Counted before any filtering or failure, so it includes tags that are skipped.
                DownloadedTagsCount += 1;

                // Uses the same 0xF00FFFFFFFFFFFFF masking as scan-in, against the download list.
                // The key is only registered after a row is added.
                bool F_Duplicate = MainForm.InternalDownloadList.LookupValue(ATag.TagID & 0xF00FFFFFFFFFFFFFUL, false);
                if (F_Duplicate)
                {
                    DownloadedDuplictesCount += 1;
                }

                bool F_TestTag = tTagClass.IsTagTestTag(ATag.TagID);
                if (F_TestTag)
                {
                    DownloadedTestTagsCount += 1;
                }

                // Both conditions must hold. A duplicate needs F_DownloadDuplicates, and a test
                // tag needs F_DownloadTestTags.
                if ((!F_Duplicate) || F_DownloadDuplicates)
                {
                    if ((!F_TestTag) || F_DownloadTestTags)
                    {
                        DataSetTags.DataTableDownloadRow NewRow = dataSetTags.DataTableDownload.NewDataTableDownloadRow();
                        NewRow.ScanDateTime = ATag.ScanDateTime;
                        NewRow.DownloadDateTime = System.DateTime.Now;
                        if (LookupTag(ATag.TagID))
                        {
                            NewRow.TagID = ATag.TagID | 0x0100000000000000UL;
                        }
                        else
                        {
                            // Unlike scan-in, bit 56 is explicitly cleared for tags that are not
                            // in the lookup. For example, 0x0100000000001234 is stored as
                            // 0x0000000000001234. A lookup hit sets the bit instead.
                            NewRow.TagID = ATag.TagID & 0xFEFFFFFFFFFFFFFFUL;
                        }

                        NewRow.IsDuplicate = F_Duplicate;
                        NewRow.ReaderID = ATag.ReaderID;
                        NewRow.AntennaID = ATag.AntennaID;
                        NewRow.NewTemperature = ATag.Temperature;
                        NewRow.SignalLevel = ATag.SignalLevel;
                        if (ATag.F_GPSPresent)
                        {
                            NewRow.GPS_Latitude = ATag.GPS_Latitude;
                            NewRow.GPS_Longitude = ATag.GPS_Longitude;
                        }
                        else
                        {
                            // MainForm.MAX_DEV_LEN replaces both coordinates when the tag has no
                            // GPS data, as in scan-in.
                            NewRow.GPS_Latitude = MainForm.MAX_DEV_LEN;
                            NewRow.GPS_Longitude = MainForm.MAX_DEV_LEN;
                        }
                        // Each row records the download file name that was current when it was
                        // added.
                        NewRow.FileName = DownloadFileName;

                        dataSetTags.DataTableDownload.AddDataTableDownloadRow(NewRow);
                        if (F_Duplicate)
                        {
                            DownloadDuplicates += 1;
                        }

                        // Registers the masked key only after the row is added, so a filtered-out
                        // duplicate or test tag is not recorded here.
                        MainForm.InternalDownloadList.LookupValue(ATag.TagID & 0xF00FFFFFFFFFFFFFUL, true);
                        DoUpdateDownloadDataSource();

                        // For added rows, DownloadedAddedToListDuplicatesCount rises together with
                        // DownloadDuplicates above.
                        if (F_Duplicate)
                        {
                            DownloadedAddedToListDuplicatesCount += 1;
                        }
                        if (F_TestTag)
                        {
                            DownloadedAddedToListTestTagsCount += 1;
                        }
                        DownloadedAddedToListTagsCount += 1;

                        RetVal = true;
                    }
                }
            }
            catch
            {
                RetVal = false;
            }

            return RetVal;
        }
        #endregion
    }
}
