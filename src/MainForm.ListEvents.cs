/*
 * Handles the events of the Download and Lookup list pages and binds the ScanIn, Lookup and
 * Download tables to their grids one page at a time. Buttons and context-menu items pass work to
 * helpers for export, erase, search and edit, and sort items set a sort field before rebuilding
 * the matching list. Each DoUpdate*DataSource method splits a table of more than 10000 rows into
 * pages of 10000 and gives the start offsets to a navigator binding source. That navigator's
 * CurrentChanged handler calls the same method again, so a suspend flag is raised during the
 * update to block that re-entry. Each update keeps the last offset, end and sort, and builds a new
 * row list only when one of them changes.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;

namespace CylaVan
{
	public partial class MainForm : Form
	{

		/// <summary>
		/// The prompt depends on table size. Above 10000 rows the list is paged, so the longer
		/// message warns that the removal covers every page and not just the one on screen. The two
		/// conditions are complementary, so exactly one prompt appears. No is the default button,
		/// and any answer but Yes returns without removing anything.
		/// </summary>
		void buttonDownloadRemoveTestTags_Click(object sender, EventArgs e)
		{
			if(dataSetTags.DataTableDownload.Count > 10000&&MessageBox.Show(
				"Do you want to remove all test tags in the Download list?\r\n" +
				"This will remove all test tags in all pages in the Download database table.",
				"Remove Test Tags", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			if (dataSetTags.DataTableDownload.Count <= 10000 &&MessageBox.Show(
				"Do you want to remove all test tags in the Download list?",
				"Remove Test Tags",MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			DoRemoveDownloadTestTags();
		}

		void buttonDownloadExportExcel_Click(object sender, EventArgs e)
		{
			// Exports the whole table. The context-menu variant passes true as the third argument
			// and is enabled only while rows are selected; the last four arguments are passed
			// unchanged to the helper.
			DoExportExcel(dataGridViewDownload, dataSetTags.DataTableDownload, false, checkBoxDownloadExportExcelSeparateFiles.Checked, "File Name", "Downloaded Tag IDs", 1);
		}

		void buttonDownloadExportAccess_Click(object sender, EventArgs e)
		{
			// "TagMemory" is the table name used here for a full export; the selected-rows variant
			// uses "TagMemory_Selected".
			DoExportMSAccess(dataGridViewDownload, dataSetTags.DataTableDownload, "TagMemory", false);
		}

		void buttonDownloadExportText_Click(object sender, EventArgs e)
		{
			DoExportText(dataGridViewDownload, dataSetTags.DataTableDownload, false);
		}

		void buttonDownloadClear_Click(object sender, EventArgs e)
		{
			// Uses the same two-prompt pattern as test-tag removal: the longer warning appears
			// above 10000 rows, when the table spans several pages.
			if(dataSetTags.DataTableDownload.Count > 10000&&MessageBox.Show(
				"Do you want to erase all tag IDs in the Download list?\r\n" +
				"This will erase all tag IDs in all pages in the Download database table.",
				"Erase Table",MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			if (dataSetTags.DataTableDownload.Count <= 10000 &&MessageBox.Show(
				"Do you want to erase all tag IDs in the Download list?",
				"Erase Table", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			DoEraseDownload();
		}

		void toolStripMenuItemDownloadSelectAll_Click(object sender, EventArgs e)
		{
			dataGridViewDownload.SelectAll();
		}

		void toolStripMenuItemDownloadSortNone_Click(object sender, EventArgs e)
		{
			// Changing the sort field makes the cached sort differ in DoUpdateDownloadDataSource,
			// so that call builds a new row list and moves the menu check mark.
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_NONE;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortID_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_ID;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortScanTime_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_ScanDateTime;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortDownloadTime_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_DownloadDateTime;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortLookupPresent_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_LookupPresent;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortIsDuplicate_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_IsDuplicate;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadSortFileName_Click(object sender, EventArgs e)
		{
			DownloadListSortItem = tDownloadSortItem.SortItem.SI_FileName;
			DoUpdateDownloadDataSource();
		}

		void toolStripMenuItemDownloadExportExcel_Click(object sender, EventArgs e)
		{
			DoExportExcel(dataGridViewDownload, dataSetTags.DataTableDownload, true, checkBoxDownloadExportExcelSeparateFiles.Checked, "File Name", "Downloaded Tag IDs", 1);
		}

		void toolStripMenuItemDownloadExportAccess_Click(object sender, EventArgs e)
		{
			DoExportMSAccess(dataGridViewDownload, dataSetTags.DataTableDownload, "TagMemory_Selected", true);
		}

		void toolStripMenuItemDownloadExportText_Click(object sender, EventArgs e)
		{
			DoExportText(dataGridViewDownload, dataSetTags.DataTableDownload, true);
		}

		void toolStripMenuItemDownloadDeleteSelected_Click(object sender, EventArgs e)
		{
			// The delete runs only on an explicit Yes; No is the default button.
			if (MessageBox.Show("Do you want to remove selected tag ID?", "Remove Selected ID", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				DoEraseDownloadSelected();
			}
		}

		void dataGridViewDownload_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex is -1 when the column header is double-clicked, so nothing is searched in
			// that case.
			int RowIndex = e.RowIndex;

			if(RowIndex>=0)
			{
				try
				{
					DataGridViewRow R = dataGridViewDownload.Rows[RowIndex];
					// The clicked row becomes the only selection, which raises SelectionChanged
					// and updates the menu items.
					dataGridViewDownload.ClearSelection();
					R.Selected = true;

					DataSetTags.DataTableDownloadRow Row;
					// The bound item is either the typed row itself, when the grid shows a list of
					// rows, or a DataRowView wrapping it, so both cases are unwrapped to the same
					// typed row.
					if (R.DataBoundItem is DataSetTags.DataTableDownloadRow)
						Row = (DataSetTags.DataTableDownloadRow)R.DataBoundItem;
					else
						Row = (DataSetTags.DataTableDownloadRow)((DataRowView)R.DataBoundItem).Row;

					if (Row != null)
					{
						// The progress display is shown before the search runs, with a range of 0
						// to 1.
						DoProgressShow(0, 1, "Searching In Lookup List...");
						DoFindLookupRow(Row.TagID);
					}
				}
				catch
				{
				}
			}

			// The status bar is refreshed even when the row lookup or the cast fails, because the
			// catch above discards every exception.
			DoUpdateStatusBar();
		}

		void dataGridViewDownload_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			tCellFormatting.FormatCell_Download(dataGridViewDownload, e, AppSettings.DateFormat, AppSettings.AntennaIDFormat);
		}

		void dataGridViewDownload_SelectionChanged(object sender, EventArgs e)
		{
			int RowCount;
			int SelectedRowCount;
			try
			{
				// Any exception while reading the counts is treated as an empty grid, so the menu
				// items are disabled and the handler does not throw.
				RowCount = dataGridViewDownload.Rows.Count;
			}
			catch
			{
				RowCount = 0;
			}

			try
			{
				SelectedRowCount = dataGridViewDownload.SelectedRows.Count;
			}
			catch
			{
				SelectedRowCount = 0;
			}

			toolStripMenuItemDownloadSelectAll.Enabled = RowCount > 0;
			toolStripMenuItemDownloadSort.Enabled = RowCount > 0;

			// The map needs exactly one row; export and delete accept any non-zero selection.
			toolStripMenuItemDownloadOpenMap.Enabled = SelectedRowCount == 1;
			toolStripMenuItemDownloadExportSelectedExcel.Enabled = SelectedRowCount > 0;
			toolStripMenuItemDownloadExportSelectedAccess.Enabled = SelectedRowCount > 0;
			toolStripMenuItemDownloadExportSelectedText.Enabled = SelectedRowCount > 0;
			toolStripMenuItemDownloadDeleteSelected.Enabled = SelectedRowCount > 0;
		}

		void toolStripMenuItemDownloadOpenMap_Click(object sender, EventArgs e)
		{
			try
			{
				// Both branches end in break, so only the first selected row is used even when
				// several rows are selected.
				foreach(DataGridViewRow R in dataGridViewDownload.SelectedRows)
				{
					DataSetTags.DataTableDownloadRow Row;
					if (R.DataBoundItem is DataSetTags.DataTableDownloadRow)
						Row = (DataSetTags.DataTableDownloadRow)R.DataBoundItem;
					else
						Row = (DataSetTags.DataTableDownloadRow)((DataRowView)R.DataBoundItem).Row;
					if (Row == null)
						break;
					else
					{
						// Both coordinates must be present; longitude is passed before latitude.
						if (!Row.IsGPS_LatitudeNull() && !Row.IsGPS_LongitudeNull())
							DoOpenGPSOnMap(Row.GPS_Longitude, Row.GPS_Latitude);
						else
							MessageBox.Show("Missing GPS coordinates", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
					}
				}
			}
			catch
			{
			}
		}

		void checkedListBoxDownloadColumnsFilter_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Items 4 and 5 are coupled: unchecking either one forces the other to checked, so at
			// least one of the two stays visible. Forcing item 5 raises ItemCheck again for index
			// 5 with NewValue Checked, which matches neither condition, so the recursion stops
			// there.
			if (e.Index == 4 && e.NewValue != CheckState.Checked)
				checkedListBoxDownloadColumnsFilter.SetItemCheckState(5, CheckState.Checked);

			if (e.Index == 5 && e.NewValue != CheckState.Checked)
				checkedListBoxDownloadColumnsFilter.SetItemCheckState(4, CheckState.Checked);

			// e.NewValue is used because CheckedListBox raises ItemCheck before the item's state
			// actually changes.
			DoUpdateDownloadColumnVisible(e.Index, e.NewValue);
		}

		void buttonLookupManualEnter_Click(object sender, EventArgs e)
		{
			// While the dialog is open it is subscribed to ScanIntoLookupEvent and the active flag
			// is set, so scanned IDs go into it. The outer finally clears both even if the dialog
			// throws, so the handler does not stay attached.
			FEnterID Dlg = new FEnterID(true, true, F_ScanIntoLookup);
			ScanIntoLookupEvent += Dlg.EnterScannedTagID;
			F_ScanIntoLookupActive = true;
			try
			{
				Dlg.Text = "Enter Tag ID Manually";
				Dlg.ATagID = 0;
				Dlg.ATagDisplayFormat = tTagClass.tTagDisplayFormat.HEX;
				Dlg.ANote = string.Empty;
				Dlg.AFieldToFocus = 0;
				if (Dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// TagID stays 0 if LookupTagRow throws, and the inner finally then skips the
					// search.
					ulong TagID = 0;
					try
					{
						DataSetTags.DataTableLookupRow R = LookupTagRow(Dlg.ATagID);
						// A new ID is added and the binding source moves to its last entry before
						// the data source is rebuilt in the inner finally.
						if (R == null)
						{
							TagID = Dlg.ATagID;
							DoAddLookupTag(Dlg.ATagID, Dlg.ANote);
							if(dataTableLookupBindingSource.Count>0)
								dataTableLookupBindingSource.Position = dataTableLookupBindingSource.Count - 1;
						}
						else
						{
							TagID = R.TagID;
							// For an existing ID only the note can change. A different non-empty
							// note asks to replace it with Yes as default; an empty note asks to
							// erase it with No as default; an identical note only shows a warning.
							if (!R.Notes.Equals(Dlg.ANote))
							{
								if (Dlg.ANote.Length > 0)
								{
									if (MessageBox.Show(
										"This tag ID is already present in the Lookup List.\r\n" +
										"You have entered a different User Data. Update User Data in the existing record?",
										"Enter Tag ID Manually", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
										R.Notes = Dlg.ANote;
								}
								else
								{
									if (MessageBox.Show(
										"This tag ID is already present in Lookup List.\r\n" +
										"You have empty 'User Data' this time. Erase User Data in the existing record?",
										"Enter Tag ID Manually", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
										R.Notes = Dlg.ANote;
								}
							}
							else
							{
								MessageBox.Show(
									"This tag ID is already present in Lookup List.",
									"Enter Tag ID Manually", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}
					}
					catch
					{
					}
					finally
					{
						// Runs after any outcome, including a swallowed exception: it refreshes
						// the lookups and the grid, searches for the ID only when one was set,
						// then updates the status bar.
						DoUpdateLookups();
						DoUpdateLookupDataSource();
						if (TagID > 0)
							DoFindLookupRow(TagID);
						DoUpdateStatusBar();
					}
				}
			}
			catch
			{
			}
			finally
			{
				F_ScanIntoLookupActive = false;
				ScanIntoLookupEvent -= Dlg.EnterScannedTagID;
			}
		}

		void buttonLookupImportText_Click(object sender, EventArgs e)
		{
			OpenFileDialog OpenTextTagListDlg = new OpenFileDialog();
			// FilterIndex is 1-based, so 2 preselects "All files". The same holds in the Excel
			// import below.
			OpenTextTagListDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			OpenTextTagListDlg.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			OpenTextTagListDlg.FilterIndex = 2;
			OpenTextTagListDlg.RestoreDirectory = true;
			if (OpenTextTagListDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				DoLookupImportText(OpenTextTagListDlg.FileName);
			}
		}

		void buttonLookupImportEcxel_Click(object sender, EventArgs e)
		{
			OpenFileDialog OpenExcelTagListDlg = new OpenFileDialog();
			OpenExcelTagListDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			OpenExcelTagListDlg.Filter = "Excel Workbook (*.xlsx)|*.xlsx|All files (*.*)|*.*";
			OpenExcelTagListDlg.FilterIndex = 2;
			OpenExcelTagListDlg.RestoreDirectory = true;
			if (OpenExcelTagListDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				DoLookupImportExcel(OpenExcelTagListDlg.FileName);
			}
		}

		void buttonLookupReadXML_Click(object sender, EventArgs e)
		{
			// The overwrite prompt appears only when the Lookup table already has rows; an empty
			// table is replaced without asking.
			if(dataSetTags.DataTableLookup.Rows.Count > 0&&MessageBox.Show(
				"Current list of tag IDs will be overwritten with tag IDs from selected file. Continue?",
				"Reload Lookup List", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
				return;

			OpenFileDialog OpenLookupXMLDlg = new OpenFileDialog();
			OpenLookupXMLDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			OpenLookupXMLDlg.Filter = "xml files (*.xml)|*.xml";
			OpenLookupXMLDlg.RestoreDirectory = true;
			if (OpenLookupXMLDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					DataTable LookupTable = new DataTable();
					// Clone copies only the schema, so the file is read into an empty table with
					// the Lookup columns. It is a new table that belongs to no DataSet, which lets
					// it be added to LookupSet.
					LookupTable = this.dataSetTags.DataTableLookup.Clone();
					DataSet LookupSet = new DataSet();
					LookupSet.Tables.Add(LookupTable);
					XmlReaderSettings ReaderSettings = new XmlReaderSettings();
					// DTD processing is prohibited and the resolver is null, so the XML reader
					// does not process DTDs or load external resources.
					ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
					ReaderSettings.XmlResolver = null;
					using (XmlReader Reader = XmlReader.Create(OpenLookupXMLDlg.FileName, ReaderSettings))
					{
						// The file is read into the separate set first; a read error reaches the
						// outer catch before the current list is cleared.
						LookupSet.ReadXml(Reader);
					}
					try
					{
						dataSetTags.DataTableLookup.Clear();
						DoUpdateLookupDataSource();
						// Merge adds the loaded rows into the existing typed table, keeping its
						// schema.
						dataSetTags.DataTableLookup.Merge(LookupTable);
						DoUpdateLookupDataSource();
					}
					catch
					{
						MessageBox.Show("Selected file has invalid format. Present lookup list has not been affected.",
							"Reload Lookup List",MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				catch(Exception Error)
				{
					MessageBox.Show("Error: Could not read file from disk.\r\n\r\n" + Error.Message);
				}
				finally
				{
					// The lookups are refreshed whether the load succeeded or not.
					DoUpdateLookups();
				}
			}
		}

		void buttonLookupExportExcel_Click(object sender, EventArgs e)
		{
			DoExportExcel(dataGridViewLookup, dataSetTags.DataTableLookup, false, false, "", "Lookup List", 1);
		}

		void buttonLookupExportAccess_Click(object sender, EventArgs e)
		{
			DoExportMSAccess(dataGridViewLookup, dataSetTags.DataTableLookup, "LookupList", false);
		}

		void buttonLookupExportXML_Click(object sender, EventArgs e)
		{
			DataTable LookupTable = new DataTable();
			// Copy duplicates schema and rows into a new table. A DataTable can belong to only one
			// DataSet, so the live table could not be added to LookupSet directly.
			LookupTable = this.dataSetTags.DataTableLookup.Copy();
			DataSet LookupSet = new DataSet();
			LookupSet.Tables.Add(LookupTable);

			SaveFileDialog ExportLookupXMLDlg = new SaveFileDialog();
			ExportLookupXMLDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
			ExportLookupXMLDlg.Filter = "xml files (*.xml)|*.xml";
			ExportLookupXMLDlg.RestoreDirectory = true;
			// CheckFileExists is off so a new file name can be given; OverwritePrompt asks before
			// replacing an existing file, and AddExtension appends ".xml" when it is omitted.
			ExportLookupXMLDlg.CheckFileExists = false;
			ExportLookupXMLDlg.AddExtension = true;
			ExportLookupXMLDlg.DefaultExt = "xml";
			ExportLookupXMLDlg.OverwritePrompt = true;
			ExportLookupXMLDlg.Title = "Save Lookup List";
			if (ExportLookupXMLDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				try
				{
					LookupSet.WriteXml(ExportLookupXMLDlg.FileName);
				}
				catch
				{
					MessageBox.Show("Error writing to disk. Please, check your write permission fo selected location",
						"Disk Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		void buttonLookupClearList_Click(object sender, EventArgs e)
		{
			// Uses the same size-dependent two-prompt pattern as the Download clear.
			if(dataSetTags.DataTableLookup.Count > 10000&&MessageBox.Show(
				"Do you want to erase all tag IDs in the Lookup list?\r\n" +
				"This will erase all tag IDs in all pages in the Lookup database table.",
				"Erase Table",MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			if (dataSetTags.DataTableLookup.Count <= 10000 &&MessageBox.Show(
				"Do you want to erase all tag IDs in the Lookup list?",
				"Erase Table", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
			{
				return;
			}
			try
			{
				// Errors from Clear are discarded; the finally still refreshes the lookups and the
				// grid, so the display matches whatever state the table is in.
				dataSetTags.DataTableLookup.Clear();
			}
			catch
			{
			}
			finally
			{
				DoUpdateLookups();
				DoUpdateLookupDataSource();
			}
		}

		void toolStripMenuItemLookupSelectAll_Click(object sender, EventArgs e)
		{
			dataGridViewLookup.SelectAll();
		}

		void toolStripMenuItemLookupSortID_Click(object sender, EventArgs e)
		{
			// As with the Download sort, the new sort field makes the cached sort differ, so the
			// page is rebuilt.
			LookupListSortItem = tLookupSortItem.SortItem.SI_ID;
			DoUpdateLookupDataSource();
		}

		void toolStripMenuItemLookupSortNote_Click(object sender, EventArgs e)
		{
			LookupListSortItem = tLookupSortItem.SortItem.SI_Note;
			DoUpdateLookupDataSource();
		}

		void toolStripMenuItemLookupEdit_Click(object sender, EventArgs e)
		{
			DoEditLookupSelectedRow();
		}

		void toolStripMenuItemLookupExportExcel_Click(object sender, EventArgs e)
		{
			DoExportExcel(dataGridViewLookup, dataSetTags.DataTableLookup, true, false, "", "Lookup List", 1);
		}

		void toolStripMenuItemLookupExportAccess_Click(object sender, EventArgs e)
		{
			DoExportMSAccess(dataGridViewLookup, dataSetTags.DataTableLookup, "LookupList_Selected", true);
		}

		void toolStripMenuItemLookupExportText_Click(object sender, EventArgs e)
		{
			DoExportText(dataGridViewLookup, dataSetTags.DataTableLookup, true);
		}

		void toolStripMenuItemLookupDelete_Click(object sender, EventArgs e)
		{
			// The delete runs only on an explicit Yes; No is the default button.
			if (MessageBox.Show("Do you want to remove selected tag ID?", "Remove Selected ID", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				DoEraseLookupSelected();
			}
		}

		void dataGridViewLookup_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			tCellFormatting.FormatCell_Lookup(dataGridViewLookup, e);
		}

		/// <summary>
		/// Works like the Download handler: Edit needs exactly one selected row, and the export and
		/// delete items need at least one.
		/// </summary>
		void dataGridViewLookup_SelectionChanged(object sender, EventArgs e)
		{
			int RowCount;
			int SelectedRowCount;
			try
			{
				RowCount = dataGridViewLookup.Rows.Count;
			}
			catch
			{
				RowCount = 0;
			}

			try
			{
				SelectedRowCount = dataGridViewLookup.SelectedRows.Count;
			}
			catch
			{
				SelectedRowCount = 0;
			}

			toolStripMenuItemLookupSelectAll.Enabled = RowCount > 0;
			toolStripMenuItemLookupSort.Enabled = RowCount > 0;

			toolStripMenuItemLookupEditSelected.Enabled = SelectedRowCount == 1;
			toolStripMenuItemLookupExportSelectedExcel.Enabled = SelectedRowCount > 0;
			toolStripMenuItemLookupExportSelectedAccess.Enabled = SelectedRowCount > 0;
			toolStripMenuItemLookupExportSelectedText.Enabled = SelectedRowCount > 0;
			toolStripMenuItemLookupDeleteSelected.Enabled = SelectedRowCount > 0;
		}

		void DoUpdateScanInDataSource()
		{
			// Setting the navigator's DataSource below can raise CurrentChanged, whose handler
			// would call this method again; the flag makes that handler do nothing until the
			// finally clears it.
			F_SuspendScanInNavigatorEvents = true;
			try
			{
				int RowCount = dataSetTags.DataTableScanIn.Count;
				// Above 10000 rows the table is paged. Example: 25000 rows gives offsets 0, 10000
				// and 20000; when the navigator is on 20000, Last is 30000, clamped to 25000, and
				// the page number is 2.
				if (RowCount > 10000)
				{
					List<int> Offsets = new List<int>();
					for (int Offset = 0; Offset < RowCount; Offset += 10000)
					{
						Offsets.Add(Offset);
					}
					bindingSourceScanInNavigator.DataSource = Offsets;
					// Current is the offset item the navigator currently points at, meaning the
					// first row index of the page shown.
					int Current = (int)bindingSourceScanInNavigator.Current;
					int Last = Current + 10000;
					if (Last > RowCount)
						Last = RowCount;
					// A new slice is built only when the grid is unbound or the offset, end or
					// sort changed, so repeated calls for the same page do not rebind the grid.
					if (dataTableScanInBindingSource.DataSource == null ||
						DoUpdateScanInDataSource_LastOffset != Current ||
						DoUpdateScanInDataSource_LastLast != Last ||
						DoUpdateScanInDataSource_LastSort != ScanInListSortItem)
					{
						// The whole table is sorted first and then sliced, so each page is a range
						// of the sorted order and not of the raw table order.
						dataTableScanInBindingSource.DataSource = DoGetSortedScanInRows().Skip(Current).Take(10000).ToList();
						DoUpdateScanInDataSource_PageNumber = Current / 10000;
						DoUpdateScanInDataSource_LastOffset = Current;
						DoUpdateScanInDataSource_LastLast = Last;
						DoUpdateScanInDataSource_LastSort = ScanInListSortItem;
					}
					// The display is 1-based: with the example above it reads "Displayed Records:
					// 20,001 to 25,000".
					bindingScanInNavigatorDisplayedItem.Text = "Displayed Records: " + (Current + 1).ToString("#,#") + " to " + Last.ToString("#,#");
					panelScanInNavigator.Visible = true;
				}
				else
				{
					// At 10000 rows or fewer all sorted rows are bound and the navigator is
					// hidden. The cached offset and end are set to -1, which no real offset
					// matches, so the next paged call always builds a new slice.
					bindingSourceScanInNavigator.DataSource = null;
					dataTableScanInBindingSource.DataSource = DoGetSortedScanInRows();
					DoUpdateScanInDataSource_PageNumber = -1;
					DoUpdateScanInDataSource_LastOffset = -1;
					DoUpdateScanInDataSource_LastLast = -1;
					panelScanInNavigator.Visible = false;
				}

				// The sort menu check marks are refreshed in both branches so exactly the current
				// sort item is checked.
				toolStripMenuItemScanInSortID.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_ID;
				toolStripMenuItemScanInSortScanTime.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_ScanDateTime;
				toolStripMenuItemScanInSortLookupPresent.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_LookupPresent;
				toolStripMenuItemScanInSortIsDuplicate.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_IsDuplicate;
				toolStripMenuItemScanInSortSiteID.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_SiteID;
				toolStripMenuItemScanInSortSpecies.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_Species;
				toolStripMenuItemScanInSortNone.Checked = ScanInListSortItem == tScanInSortItem.SortItem.SI_NONE;
			}
			catch
			{
			}
			finally
			{
				// The flag is cleared even when an exception was discarded, so later navigator
				// moves are not blocked.
				F_SuspendScanInNavigatorEvents = false;
			}
		}

		/// <summary>
		/// Under Mono a grid keeps the columns and row type it saw when it was last bound, so it
		/// is bound again whenever its binding source gets a new list (DataSourceChanged, hooked
		/// up in the constructor).
		/// </summary>
		void DoBindGridColumns(DataGridView AGridView, BindingSource ABindingSource)
		{
			// Clearing the DataSource first makes the next assignment a real change even when the
			// same binding source is set, so the grid rebuilds its columns from the current list.
			AGridView.DataSource = null;
			AGridView.DataSource = ABindingSource;
		}

		void bindingSourceScanInNavigator_CurrentChanged(object sender, EventArgs e)
		{
			// Only navigator moves made by the user reach the update; moves caused by the update
			// itself are blocked by the flag.
			if(!F_SuspendScanInNavigatorEvents)
				DoUpdateScanInDataSource();
		}

		/// <summary>
		/// Handling DataError, even with an empty body, stops the DataGridView from showing its
		/// default error dialog, so cell data errors are ignored.
		/// </summary>
		void dataGridViewScanIn_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

		void DoUpdateLookupDataSource()
		{
			// Pages the Lookup table the same way as DoUpdateScanInDataSource, with its own flag
			// and cached offset, end and sort, but without updating sort menu check marks.
			F_SuspendLookupNavigatorEvents = true;
			try
			{
				int RowCount = dataSetTags.DataTableLookup.Count;
				if (RowCount > 10000)
				{
					List<int> Offsets = new List<int>();
					for (int Offset = 0; Offset < RowCount; Offset += 10000)
					{
						Offsets.Add(Offset);
					}
					bindingSourceLookupNavigator.DataSource = Offsets;
					int Current = (int)bindingSourceLookupNavigator.Current;
					int Last = Current + 10000;
					if (Last > RowCount)
						Last = RowCount;
					if (dataTableLookupBindingSource.DataSource == null ||
						DoUpdateLookupDataSource_LastOffset != Current ||
						DoUpdateLookupDataSource_LastLast != Last ||
						DoUpdateLookupDataSource_LastSort != LookupListSortItem)
					{
						dataTableLookupBindingSource.DataSource = DoGetSortedLookupRows().Skip(Current).Take(10000).ToList();
						DoUpdateLookupDataSource_PageNumber = Current / 10000;
						DoUpdateLookupDataSource_LastOffset = Current;
						DoUpdateLookupDataSource_LastLast = Last;
						DoUpdateLookupDataSource_LastSort = LookupListSortItem;
					}
					bindingLookupNavigatorDisplayedItem.Text = "Displayed Records: " + (Current + 1).ToString("#,#") + " to " + Last.ToString("#,#");
					panelLookupNavigator.Visible = true;
				}
				else
				{
					bindingSourceLookupNavigator.DataSource = null;
					dataTableLookupBindingSource.DataSource = DoGetSortedLookupRows();
					DoUpdateLookupDataSource_PageNumber = -1;
					DoUpdateLookupDataSource_LastOffset = -1;
					DoUpdateLookupDataSource_LastLast = -1;
					panelLookupNavigator.Visible = false;
				}
			}
			catch
			{
			}
			finally
			{
				F_SuspendLookupNavigatorEvents = false;
			}
		}

		void bindingSourceLookupNavigator_CurrentChanged(object sender, EventArgs e)
		{
			// Only navigator moves made by the user reach the update; moves caused by
			// DoUpdateLookupDataSource itself are blocked by the flag.
			if (!F_SuspendLookupNavigatorEvents)
				DoUpdateLookupDataSource();
		}

		/// <summary>
		/// As with the ScanIn grid, this empty handler suppresses the default data error dialog.
		/// </summary>
		void dataGridViewLookup_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}

		void DoUpdateDownloadDataSource()
		{
			F_SuspendDownloadNavigatorEvents = true;
			try
			{
				// Paging runs unless a fast download is in progress. While both F_FastDownload and
				// F_DownloadActive are set, the grid is left unbound instead.
				if (!F_FastDownload || !F_DownloadActive)
				{
					int RowCount = dataSetTags.DataTableDownload.Count;
					if (RowCount > 10000)
					{
						List<int> Offsets = new List<int>();
						for (int Offset = 0; Offset < RowCount; Offset += 10000)
						{
							Offsets.Add(Offset);
						}
						bindingSourceDownloadNavigator.DataSource = Offsets;
						int Current = (int)bindingSourceDownloadNavigator.Current;
						int Last = Current + 10000;
						if (Last > RowCount)
							Last = RowCount;
						if (dataTableDownloadBindingSource.DataSource == null || 
							DoUpdateDownloadDataSource_LastOffset != Current ||
							DoUpdateDownloadDataSource_LastLast != Last ||
							DoUpdateDownloadDataSource_LastSort != DownloadListSortItem)
						{
							// Builds a new 10000-row slice of the sorted Download rows when the
							// offset, end or sort changed, using the same cache check as the other
							// lists.
							dataTableDownloadBindingSource.DataSource = DoGetSortedDownloadRows().Skip(Current).Take(10000).ToList();
							DoUpdateDownloadDataSource_PageNumber = Current / 10000;
							DoUpdateDownloadDataSource_LastOffset = Current;
							DoUpdateDownloadDataSource_LastLast = Last;
							DoUpdateDownloadDataSource_LastSort = DownloadListSortItem;
						}
						bindingDownloadNavigatorDisplayedItem.Text = "Displayed Records: " + (Current + 1).ToString("#,#") + " to " + Last.ToString("#,#");
						panelDownloadNavigator.Visible = true;
					}
					else
					{
						bindingSourceDownloadNavigator.DataSource = null;
						dataTableDownloadBindingSource.DataSource = DoGetSortedDownloadRows();
						DoUpdateDownloadDataSource_PageNumber = -1;
						DoUpdateDownloadDataSource_LastOffset = -1;
						DoUpdateDownloadDataSource_LastLast = -1;
						panelDownloadNavigator.Visible = false;
					}
					// The sort check marks are updated only in the paged or full branch; during a
					// fast download they keep their previous state.
					toolStripMenuItemDownloadSortID.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_ID;
					toolStripMenuItemDownloadSortScanTime.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_ScanDateTime;
					toolStripMenuItemDownloadSortDownloadTime.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_DownloadDateTime;
					toolStripMenuItemDownloadSortLookupPresent.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_LookupPresent;
					toolStripMenuItemDownloadSortIsDuplicate.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_IsDuplicate;
					toolStripMenuItemDownloadSortFileName.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_FileName;
					toolStripMenuItemDownloadSortNone.Checked = DownloadListSortItem == tDownloadSortItem.SortItem.SI_NONE;

				}
				else
				{
					// Unbinding the grid during a fast download means the grid no longer displays
					// the table's rows; a later call after the download ends binds it again.
					dataTableDownloadBindingSource.DataSource = null;
					panelDownloadNavigator.Visible = false;
				}
			}
			catch
			{
			}
			finally
			{
				F_SuspendDownloadNavigatorEvents = false;
			}
		}

		void bindingSourceDownloadNavigator_CurrentChanged(object sender, EventArgs e)
		{
			// Only navigator moves made by the user reach the update; moves caused by
			// DoUpdateDownloadDataSource itself are blocked by the flag.
			if (!F_SuspendDownloadNavigatorEvents)
				DoUpdateDownloadDataSource();
		}

		/// <summary>
		/// As with the other grids, this empty handler suppresses the default data error dialog.
		/// </summary>
		void dataGridViewDownload_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{

		}
	}
}
