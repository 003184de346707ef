using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Media;

namespace CylaVan
{
    public partial class MainForm : Form
    {
        //****************************************************************************************
        //	InitializeComponentPart2
        //****************************************************************************************
        //
        private void InitializeComponentPart2() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            // 
            // toolStripMenuItemScanInSortID
            // 
            this.toolStripMenuItemScanInSortID.Click += new System.EventHandler(this.toolStripMenuItemScanInSortID_Click);
            // 
            // toolStripMenuItemScanInSortScanTime
            // 
            this.toolStripMenuItemScanInSortScanTime.Name = "toolStripMenuItemScanInSortScanTime";
            this.toolStripMenuItemScanInSortScanTime.Size = new System.Drawing.Size(212, 22);
            this.toolStripMenuItemScanInSortScanTime.Text = "Sort By Scan Date/Time";
            this.toolStripMenuItemScanInSortScanTime.Click += new System.EventHandler(this.toolStripMenuItemScanInSortScanTime_Click);
            // 
            // toolStripMenuItemScanInSortLookupPresent
            // 
            this.toolStripMenuItemScanInSortLookupPresent.Name = "toolStripMenuItemScanInSortLookupPresent";
            this.toolStripMenuItemScanInSortLookupPresent.Size = new System.Drawing.Size(212, 22);
            this.toolStripMenuItemScanInSortLookupPresent.Text = "Present In Lookup List";
            this.toolStripMenuItemScanInSortLookupPresent.Click += new System.EventHandler(this.toolStripMenuItemScanInSortLookupPresent_Click);
            // 
            // toolStripMenuItemScanInSortIsDuplicate
            // 
            this.toolStripMenuItemScanInSortIsDuplicate.Name = "toolStripMenuItemScanInSortIsDuplicate";
            this.toolStripMenuItemScanInSortIsDuplicate.Size = new System.Drawing.Size(212, 22);
            this.toolStripMenuItemScanInSortIsDuplicate.Text = "Non-Duplicates First";
            this.toolStripMenuItemScanInSortIsDuplicate.Click += new System.EventHandler(this.toolStripMenuItemScanInSortIsDuplicate_Click);
            // 
            // toolStripMenuItemScanInSortSiteID
            // 
            this.toolStripMenuItemScanInSortSiteID.Name = "toolStripMenuItemScanInSortSiteID";
            this.toolStripMenuItemScanInSortSiteID.Size = new System.Drawing.Size(212, 22);
            this.toolStripMenuItemScanInSortSiteID.Text = "Sort By Site ID";
            this.toolStripMenuItemScanInSortSiteID.Click += new System.EventHandler(this.toolStripMenuItemScanInSortSiteID_Click);
            // 
            // toolStripMenuItemScanInSortSpecies
            // 
            this.toolStripMenuItemScanInSortSpecies.Name = "toolStripMenuItemScanInSortSpecies";
            this.toolStripMenuItemScanInSortSpecies.Size = new System.Drawing.Size(212, 22);
            this.toolStripMenuItemScanInSortSpecies.Text = "Sort By Species";
            this.toolStripMenuItemScanInSortSpecies.Click += new System.EventHandler(this.toolStripMenuItemScanInSortSpecies_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemScanInEditSelected
            // 
            this.toolStripMenuItemScanInEditSelected.Name = "toolStripMenuItemScanInEditSelected";
            this.toolStripMenuItemScanInEditSelected.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInEditSelected.Text = "Edit User Data";
            this.toolStripMenuItemScanInEditSelected.Click += new System.EventHandler(this.toolStripMenuItemScanInEdit_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemScanInOpenMap
            // 
            this.toolStripMenuItemScanInOpenMap.Name = "toolStripMenuItemScanInOpenMap";
            this.toolStripMenuItemScanInOpenMap.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInOpenMap.Text = "Open GPS Coordinates";
            this.toolStripMenuItemScanInOpenMap.Click += new System.EventHandler(this.toolStripMenuItemScanInOpenMap_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemScanInExportSelectedExcel
            // 
            this.toolStripMenuItemScanInExportSelectedExcel.Name = "toolStripMenuItemScanInExportSelectedExcel";
            this.toolStripMenuItemScanInExportSelectedExcel.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInExportSelectedExcel.Text = "Export Selected To MS Excel File";
            this.toolStripMenuItemScanInExportSelectedExcel.Click += new System.EventHandler(this.toolStripMenuItemScanInExportExcel_Click);
            // 
            // toolStripMenuItemScanInExportSelectedAccess
            // 
            this.toolStripMenuItemScanInExportSelectedAccess.Name = "toolStripMenuItemScanInExportSelectedAccess";
            this.toolStripMenuItemScanInExportSelectedAccess.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInExportSelectedAccess.Text = "Export Selected To MS Access Database";
            this.toolStripMenuItemScanInExportSelectedAccess.Click += new System.EventHandler(this.toolStripMenuItemScanInExportAccess_Click);
            // 
            // toolStripMenuItemScanInExportSelectedText
            // 
            this.toolStripMenuItemScanInExportSelectedText.Name = "toolStripMenuItemScanInExportSelectedText";
            this.toolStripMenuItemScanInExportSelectedText.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInExportSelectedText.Text = "Export Selected To Text File";
            this.toolStripMenuItemScanInExportSelectedText.Click += new System.EventHandler(this.toolStripMenuItemScanInExportText_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemScanInDeleteSelected
            // 
            this.toolStripMenuItemScanInDeleteSelected.Name = "toolStripMenuItemScanInDeleteSelected";
            this.toolStripMenuItemScanInDeleteSelected.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemScanInDeleteSelected.Text = "Delete Selected Rows";
            this.toolStripMenuItemScanInDeleteSelected.Click += new System.EventHandler(this.toolStripMenuItemScanInDeleteSelected_Click);
            // 
            // dataTableScanInBindingSource
            // 
            this.dataTableScanInBindingSource.DataMember = "DataTableScanIn";
            this.dataTableScanInBindingSource.DataSource = this.dataSetTags;
            this.dataTableScanInBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.dataTableScanInBindingSource_ListChanged);
            // 
            // dataSetTags
            //
            this.dataSetTags.DataSetName = "DataSetTags";
            this.dataSetTags.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // statusStripScanIn
            // 
            this.statusStripScanIn.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStripScanIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelScanInTip,
            this.toolStripStatusLabelScanInSpring,
            this.toolStripStatusLabelScanInListStatus});
            this.statusStripScanIn.Location = new System.Drawing.Point(1, 399);
            this.statusStripScanIn.Name = "statusStripScanIn";
            this.statusStripScanIn.Size = new System.Drawing.Size(727, 22);
            this.statusStripScanIn.TabIndex = 5;
            this.statusStripScanIn.Text = "List Status";
            // 
            // toolStripStatusLabelScanInTip
            //
            this.toolStripStatusLabelScanInTip.Name = "toolStripStatusLabelScanInTip";
            this.toolStripStatusLabelScanInTip.Size = new System.Drawing.Size(71, 17);
            this.toolStripStatusLabelScanInTip.Text = "Scan In Tip";
            // 
            // toolStripStatusLabelScanInSpring
            // 
            this.toolStripStatusLabelScanInSpring.Name = "toolStripStatusLabelScanInSpring";
            this.toolStripStatusLabelScanInSpring.Size = new System.Drawing.Size(542, 17);
            this.toolStripStatusLabelScanInSpring.Spring = true;
            // 
            // toolStripStatusLabelScanInListStatus
            // 
            this.toolStripStatusLabelScanInListStatus.Name = "toolStripStatusLabelScanInListStatus";
            this.toolStripStatusLabelScanInListStatus.Size = new System.Drawing.Size(99, 17);
            this.toolStripStatusLabelScanInListStatus.Text = "ScanInListStatus";
            // 
            // panelScanInNavigator
            //
            this.panelScanInNavigator.Controls.Add(this.bindingNavigatorScanIn);
            this.panelScanInNavigator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScanInNavigator.Location = new System.Drawing.Point(1, 2);
            this.panelScanInNavigator.Name = "panelScanInNavigator";
            this.panelScanInNavigator.Size = new System.Drawing.Size(727, 26);
            this.panelScanInNavigator.TabIndex = 6;
            // 
            // bindingNavigatorScanIn
            //
            this.bindingNavigatorScanIn.AddNewItem = null;
            this.bindingNavigatorScanIn.AllowMerge = false;
            this.bindingNavigatorScanIn.BindingSource = this.bindingSourceScanInNavigator;
            this.bindingNavigatorScanIn.CountItem = this.bindingScanInNavigatorCountItem;
            this.bindingNavigatorScanIn.DeleteItem = null;
            this.bindingNavigatorScanIn.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.bindingNavigatorScanIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingScanInNavigatorPagesItem,
            this.bindingScanInNavigatorMoveFirstItem,
            this.bindingScanInNavigatorMovePreviousItem,
            this.toolStripSeparator16,
            this.bindingScanInNavigatorPositionItem,
            this.bindingScanInNavigatorCountItem,
            this.toolStripSeparator17,
            this.bindingScanInNavigatorMoveNextItem,
            this.bindingScanInNavigatorMoveLastItem,
            this.toolStripSeparator18,
            this.bindingScanInNavigatorDisplayedItem});
            this.bindingNavigatorScanIn.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorScanIn.MoveFirstItem = this.bindingScanInNavigatorMoveFirstItem;
            this.bindingNavigatorScanIn.MoveLastItem = this.bindingScanInNavigatorMoveLastItem;
            this.bindingNavigatorScanIn.MoveNextItem = this.bindingScanInNavigatorMoveNextItem;
            this.bindingNavigatorScanIn.MovePreviousItem = this.bindingScanInNavigatorMovePreviousItem;
            this.bindingNavigatorScanIn.Name = "bindingNavigatorScanIn";
            this.bindingNavigatorScanIn.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.bindingNavigatorScanIn.PositionItem = this.bindingScanInNavigatorPositionItem;
            this.bindingNavigatorScanIn.Size = new System.Drawing.Size(727, 31);
            this.bindingNavigatorScanIn.TabIndex = 0;
            this.bindingNavigatorScanIn.Text = "Scan In List Navigator";
            // 
            // bindingSourceScanInNavigator
            // 
            this.bindingSourceScanInNavigator.CurrentChanged += new System.EventHandler(this.bindingSourceScanInNavigator_CurrentChanged);
            // 
            // bindingScanInNavigatorCountItem
            // 
            this.bindingScanInNavigatorCountItem.Name = "bindingScanInNavigatorCountItem";
            this.bindingScanInNavigatorCountItem.Size = new System.Drawing.Size(39, 28);
            this.bindingScanInNavigatorCountItem.Text = "of {0}";
            this.bindingScanInNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingScanInNavigatorPagesItem
            // 
            this.bindingScanInNavigatorPagesItem.Name = "bindingScanInNavigatorPagesItem";
            this.bindingScanInNavigatorPagesItem.Size = new System.Drawing.Size(50, 28);
            this.bindingScanInNavigatorPagesItem.Text = "Pages: ";
            // 
            // bindingScanInNavigatorMoveFirstItem
            //
            this.bindingScanInNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingScanInNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingScanInNavigatorMoveFirstItem.Image")));
            this.bindingScanInNavigatorMoveFirstItem.Name = "bindingScanInNavigatorMoveFirstItem";
            this.bindingScanInNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingScanInNavigatorMoveFirstItem.Size = new System.Drawing.Size(28, 28);
            this.bindingScanInNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingScanInNavigatorMovePreviousItem
            //
            this.bindingScanInNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingScanInNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingScanInNavigatorMovePreviousItem.Image")));
            this.bindingScanInNavigatorMovePreviousItem.Name = "bindingScanInNavigatorMovePreviousItem";
            this.bindingScanInNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingScanInNavigatorMovePreviousItem.Size = new System.Drawing.Size(28, 28);
            this.bindingScanInNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingScanInNavigatorPositionItem
            //
            this.bindingScanInNavigatorPositionItem.AccessibleName = "Position";
            this.bindingScanInNavigatorPositionItem.AutoSize = false;
            this.bindingScanInNavigatorPositionItem.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.bindingScanInNavigatorPositionItem.Name = "bindingScanInNavigatorPositionItem";
            this.bindingScanInNavigatorPositionItem.ReadOnly = true;
            this.bindingScanInNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingScanInNavigatorPositionItem.Text = "0";
            this.bindingScanInNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingScanInNavigatorMoveNextItem
            //
            this.bindingScanInNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingScanInNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingScanInNavigatorMoveNextItem.Image")));
            this.bindingScanInNavigatorMoveNextItem.Name = "bindingScanInNavigatorMoveNextItem";
            this.bindingScanInNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingScanInNavigatorMoveNextItem.Size = new System.Drawing.Size(28, 28);
            this.bindingScanInNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingScanInNavigatorMoveLastItem
            //
            this.bindingScanInNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingScanInNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingScanInNavigatorMoveLastItem.Image")));
            this.bindingScanInNavigatorMoveLastItem.Name = "bindingScanInNavigatorMoveLastItem";
            this.bindingScanInNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingScanInNavigatorMoveLastItem.Size = new System.Drawing.Size(28, 28);
            this.bindingScanInNavigatorMoveLastItem.Text = "Move last";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingScanInNavigatorDisplayedItem
            // 
            this.bindingScanInNavigatorDisplayedItem.Name = "bindingScanInNavigatorDisplayedItem";
            this.bindingScanInNavigatorDisplayedItem.Size = new System.Drawing.Size(117, 28);
            this.bindingScanInNavigatorDisplayedItem.Text = "Displayed Records";
            // 
            // panelScanInListControl
            // 
            this.panelScanInListControl.Controls.Add(this.panelScanInListControlCenter);
            this.panelScanInListControl.Controls.Add(this.panelScanInListControlButtom);
            this.panelScanInListControl.Controls.Add(this.panelScanInListControlTop);
            this.panelScanInListControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelScanInListControl.Location = new System.Drawing.Point(728, 54);
            this.panelScanInListControl.Name = "panelScanInListControl";
            this.panelScanInListControl.Size = new System.Drawing.Size(190, 422);
            this.panelScanInListControl.TabIndex = 2;
            // 
            // panelScanInListControlCenter
            // 
            this.panelScanInListControlCenter.Controls.Add(this.groupBoxScanInColumnsFilter);
            this.panelScanInListControlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScanInListControlCenter.Location = new System.Drawing.Point(0, 101);
            this.panelScanInListControlCenter.Name = "panelScanInListControlCenter";
            this.panelScanInListControlCenter.Padding = new System.Windows.Forms.Padding(6, 3, 3, 6);
            this.panelScanInListControlCenter.Size = new System.Drawing.Size(190, 123);
            this.panelScanInListControlCenter.TabIndex = 1;
            // 
            // groupBoxScanInColumnsFilter
            // 
            this.groupBoxScanInColumnsFilter.Controls.Add(this.checkedListBoxScanInColumnsFilter);
            this.groupBoxScanInColumnsFilter.Controls.Add(this.buttonScanInColumnsFilterCustomColumns);
            this.groupBoxScanInColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxScanInColumnsFilter.Location = new System.Drawing.Point(6, 3);
            this.groupBoxScanInColumnsFilter.Name = "groupBoxScanInColumnsFilter";
            this.groupBoxScanInColumnsFilter.Padding = new System.Windows.Forms.Padding(6, 4, 6, 6);
            this.groupBoxScanInColumnsFilter.Size = new System.Drawing.Size(181, 114);
            this.groupBoxScanInColumnsFilter.TabIndex = 0;
            this.groupBoxScanInColumnsFilter.TabStop = false;
            this.groupBoxScanInColumnsFilter.Text = "  Columns Filter:  ";
            // 
            // checkedListBoxScanInColumnsFilter
            // 
            this.checkedListBoxScanInColumnsFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListBoxScanInColumnsFilter.CheckOnClick = true;
            this.checkedListBoxScanInColumnsFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListBoxScanInColumnsFilter.FormattingEnabled = true;
            this.checkedListBoxScanInColumnsFilter.Location = new System.Drawing.Point(6, 17);
            this.checkedListBoxScanInColumnsFilter.Name = "checkedListBoxScanInColumnsFilter";
            this.checkedListBoxScanInColumnsFilter.ScrollAlwaysVisible = true;
            this.checkedListBoxScanInColumnsFilter.Size = new System.Drawing.Size(169, 68);
            this.checkedListBoxScanInColumnsFilter.TabIndex = 0;
            this.checkedListBoxScanInColumnsFilter.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxScanInColumnsFilter_ItemCheck);
            //
            // buttonScanInColumnsFilterCustomColumns
            //
            this.buttonScanInColumnsFilterCustomColumns.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonScanInColumnsFilterCustomColumns.Location = new System.Drawing.Point(6, 85);
            this.buttonScanInColumnsFilterCustomColumns.Name = "buttonScanInColumnsFilterCustomColumns";
            this.buttonScanInColumnsFilterCustomColumns.Size = new System.Drawing.Size(169, 23);
            this.buttonScanInColumnsFilterCustomColumns.TabIndex = 1;
            this.buttonScanInColumnsFilterCustomColumns.Text = "Manage Custom Columns";
            this.buttonScanInColumnsFilterCustomColumns.UseVisualStyleBackColor = true;
            this.buttonScanInColumnsFilterCustomColumns.Click += new System.EventHandler(this.buttonScanInColumnsFilterCustomColumns_Click);
            // 
            // panelScanInListControlButtom
            // 
            this.panelScanInListControlButtom.Controls.Add(this.buttonScanInExportAccess);
            this.panelScanInListControlButtom.Controls.Add(this.buttonScanInClearList);
            this.panelScanInListControlButtom.Controls.Add(this.buttonScanInExportText);
            this.panelScanInListControlButtom.Controls.Add(this.buttonScanInExportExcel);
            this.panelScanInListControlButtom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelScanInListControlButtom.Location = new System.Drawing.Point(0, 224);
            this.panelScanInListControlButtom.Name = "panelScanInListControlButtom";
            this.panelScanInListControlButtom.Size = new System.Drawing.Size(190, 198);
            this.panelScanInListControlButtom.TabIndex = 2;
            // 
            // buttonScanInExportAccess
            //
            this.buttonScanInExportAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInExportAccess.Image = global::CylaVan.Properties.Resources.accdb_icon_32;
            this.buttonScanInExportAccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportAccess.Location = new System.Drawing.Point(6, 54);
            this.buttonScanInExportAccess.Name = "buttonScanInExportAccess";
            this.buttonScanInExportAccess.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInExportAccess.TabIndex = 1;
            this.buttonScanInExportAccess.Text = "Export To MS Access";
            this.buttonScanInExportAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportAccess.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInExportAccess.UseVisualStyleBackColor = true;
            this.buttonScanInExportAccess.Click += new System.EventHandler(this.buttonScanInExportAccess_Click);
            // 
            // buttonScanInClearList
            //
            this.buttonScanInClearList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInClearList.Image = global::CylaVan.Properties.Resources.window_app_list_close_32;
            this.buttonScanInClearList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInClearList.Location = new System.Drawing.Point(6, 150);
            this.buttonScanInClearList.Name = "buttonScanInClearList";
            this.buttonScanInClearList.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInClearList.TabIndex = 3;
            this.buttonScanInClearList.Text = "Erase All Tag IDs";
            this.buttonScanInClearList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInClearList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInClearList.UseVisualStyleBackColor = true;
            this.buttonScanInClearList.Click += new System.EventHandler(this.buttonScanInClearList_Click);
            // 
            // buttonScanInExportText
            //
            this.buttonScanInExportText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInExportText.Image = global::CylaVan.Properties.Resources.text_icon_32;
            this.buttonScanInExportText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportText.Location = new System.Drawing.Point(6, 102);
            this.buttonScanInExportText.Name = "buttonScanInExportText";
            this.buttonScanInExportText.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInExportText.TabIndex = 2;
            this.buttonScanInExportText.Text = "Export To Text File";
            this.buttonScanInExportText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInExportText.UseVisualStyleBackColor = true;
            this.buttonScanInExportText.Click += new System.EventHandler(this.buttonScanInExportText_Click);
            // 
            // buttonScanInExportExcel
            //
            this.buttonScanInExportExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInExportExcel.Image = global::CylaVan.Properties.Resources.xlsx_win_icon_32;
            this.buttonScanInExportExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportExcel.Location = new System.Drawing.Point(6, 6);
            this.buttonScanInExportExcel.Name = "buttonScanInExportExcel";
            this.buttonScanInExportExcel.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInExportExcel.TabIndex = 0;
            this.buttonScanInExportExcel.Text = "Export To MS Excel";
            this.buttonScanInExportExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInExportExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInExportExcel.UseVisualStyleBackColor = true;
            this.buttonScanInExportExcel.Click += new System.EventHandler(this.buttonScanInExportExcel_Click);
            // 
            // panelScanInListControlTop
            // 
            this.panelScanInListControlTop.Controls.Add(this.buttonScanInManualEnter);
            this.panelScanInListControlTop.Controls.Add(this.buttonScanInRemoveDuplicates);
            this.panelScanInListControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScanInListControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelScanInListControlTop.Name = "panelScanInListControlTop";
            this.panelScanInListControlTop.Size = new System.Drawing.Size(190, 101);
            this.panelScanInListControlTop.TabIndex = 0;
            // 
            // buttonScanInManualEnter
            //
            this.buttonScanInManualEnter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInManualEnter.Image = ((System.Drawing.Image)(resources.GetObject("buttonScanInManualEnter.Image")));
            this.buttonScanInManualEnter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInManualEnter.Location = new System.Drawing.Point(6, 6);
            this.buttonScanInManualEnter.Name = "buttonScanInManualEnter";
            this.buttonScanInManualEnter.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInManualEnter.TabIndex = 0;
            this.buttonScanInManualEnter.Text = "Enter ID Manually";
            this.buttonScanInManualEnter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInManualEnter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInManualEnter.UseVisualStyleBackColor = true;
            this.buttonScanInManualEnter.Click += new System.EventHandler(this.buttonScanInManualEnter_Click);
            // 
            // buttonScanInRemoveDuplicates
            //
            this.buttonScanInRemoveDuplicates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInRemoveDuplicates.Image = global::CylaVan.Properties.Resources.window_app_list_error_32;
            this.buttonScanInRemoveDuplicates.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInRemoveDuplicates.Location = new System.Drawing.Point(5, 54);
            this.buttonScanInRemoveDuplicates.Name = "buttonScanInRemoveDuplicates";
            this.buttonScanInRemoveDuplicates.Size = new System.Drawing.Size(182, 42);
            this.buttonScanInRemoveDuplicates.TabIndex = 1;
            this.buttonScanInRemoveDuplicates.Text = "Remove Duplicates";
            this.buttonScanInRemoveDuplicates.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInRemoveDuplicates.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInRemoveDuplicates.UseVisualStyleBackColor = true;
            this.buttonScanInRemoveDuplicates.Click += new System.EventHandler(this.buttonScanInRemoveDuplicates_Click);
            // 
            // panelScanInControl
            // 
            this.panelScanInControl.Controls.Add(this.panelScanInWritingToExcel);
            this.panelScanInControl.Controls.Add(this.panelScanInSettings);
            this.panelScanInControl.Controls.Add(this.panelScanInSpecies);
            this.panelScanInControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScanInControl.Location = new System.Drawing.Point(0, 0);
            this.panelScanInControl.Name = "panelScanInControl";
            this.panelScanInControl.Padding = new System.Windows.Forms.Padding(2);
            this.panelScanInControl.Size = new System.Drawing.Size(918, 54);
            this.panelScanInControl.TabIndex = 0;
            // 
            // panelScanInWritingToExcel
            // 
            this.panelScanInWritingToExcel.Controls.Add(this.buttonConfigureWritingToExcel);
            this.panelScanInWritingToExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScanInWritingToExcel.Location = new System.Drawing.Point(559, 2);
            this.panelScanInWritingToExcel.Name = "panelScanInWritingToExcel";
            this.panelScanInWritingToExcel.Padding = new System.Windows.Forms.Padding(4);
            this.panelScanInWritingToExcel.Size = new System.Drawing.Size(357, 50);
            this.panelScanInWritingToExcel.TabIndex = 2;
            // 
            // buttonConfigureWritingToExcel
            //
            this.buttonConfigureWritingToExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonConfigureWritingToExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonConfigureWritingToExcel.Image = global::CylaVan.Properties.Resources.xlsx_win_icon_32;
            this.buttonConfigureWritingToExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonConfigureWritingToExcel.Location = new System.Drawing.Point(4, 4);
            this.buttonConfigureWritingToExcel.MaximumSize = new System.Drawing.Size(300, 0);
            this.buttonConfigureWritingToExcel.Name = "buttonConfigureWritingToExcel";
            this.buttonConfigureWritingToExcel.Size = new System.Drawing.Size(300, 42);
            this.buttonConfigureWritingToExcel.TabIndex = 10;
            this.buttonConfigureWritingToExcel.Text = "Configure Writing To Excel Spreadsheet";
            this.buttonConfigureWritingToExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonConfigureWritingToExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonConfigureWritingToExcel.UseVisualStyleBackColor = true;
            this.buttonConfigureWritingToExcel.Click += new System.EventHandler(this.buttonConfigureWritingToExcel_Click);
            // 
            // panelScanInSettings
            // 
            this.panelScanInSettings.Controls.Add(this.buttonScanInSettings);
            this.panelScanInSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelScanInSettings.Location = new System.Drawing.Point(359, 2);
            this.panelScanInSettings.Name = "panelScanInSettings";
            this.panelScanInSettings.Padding = new System.Windows.Forms.Padding(4);
            this.panelScanInSettings.Size = new System.Drawing.Size(200, 50);
            this.panelScanInSettings.TabIndex = 1;
            // 
            // buttonScanInSettings
            //
            this.buttonScanInSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonScanInSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonScanInSettings.Image = global::CylaVan.Properties.Resources.settings_32;
            this.buttonScanInSettings.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInSettings.Location = new System.Drawing.Point(4, 4);
            this.buttonScanInSettings.Name = "buttonScanInSettings";
            this.buttonScanInSettings.Size = new System.Drawing.Size(192, 42);
            this.buttonScanInSettings.TabIndex = 8;
            this.buttonScanInSettings.Text = "Edit Scan In Settings";
            this.buttonScanInSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonScanInSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonScanInSettings.UseVisualStyleBackColor = true;
            this.buttonScanInSettings.Click += new System.EventHandler(this.buttonScanInSettings_Click);
            // 
            // panelScanInSpecies
            // 
            this.panelScanInSpecies.Controls.Add(this.comboBoxScanInSpecies);
            this.panelScanInSpecies.Controls.Add(this.labelScanInSpecies);
            this.panelScanInSpecies.Controls.Add(this.labelScanInSiteId);
            this.panelScanInSpecies.Controls.Add(this.comboBoxScanInSiteID);
            this.panelScanInSpecies.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelScanInSpecies.Location = new System.Drawing.Point(2, 2);
            this.panelScanInSpecies.Name = "panelScanInSpecies";
            this.panelScanInSpecies.Size = new System.Drawing.Size(357, 50);
            this.panelScanInSpecies.TabIndex = 0;
            // 
            // comboBoxScanInSpecies
            // 
            this.comboBoxScanInSpecies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScanInSpecies.FormattingEnabled = true;
            this.comboBoxScanInSpecies.Location = new System.Drawing.Point(57, 28);
            this.comboBoxScanInSpecies.Name = "comboBoxScanInSpecies";
            this.comboBoxScanInSpecies.Size = new System.Drawing.Size(294, 21);
            this.comboBoxScanInSpecies.TabIndex = 3;
            // 
            // labelScanInSpecies
            // 
            this.labelScanInSpecies.AutoSize = true;
            this.labelScanInSpecies.Location = new System.Drawing.Point(3, 31);
            this.labelScanInSpecies.Name = "labelScanInSpecies";
            this.labelScanInSpecies.Size = new System.Drawing.Size(48, 13);
            this.labelScanInSpecies.TabIndex = 2;
            this.labelScanInSpecies.Text = "Species:";
            // 
            // labelScanInSiteId
            // 
            this.labelScanInSiteId.AutoSize = true;
            this.labelScanInSiteId.Location = new System.Drawing.Point(3, 4);
            this.labelScanInSiteId.Name = "labelScanInSiteId";
            this.labelScanInSiteId.Size = new System.Drawing.Size(42, 13);
            this.labelScanInSiteId.TabIndex = 0;
            this.labelScanInSiteId.Text = "Site ID:";
            // 
            // comboBoxScanInSiteID
            // 
            this.comboBoxScanInSiteID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScanInSiteID.FormattingEnabled = true;
            this.comboBoxScanInSiteID.Location = new System.Drawing.Point(57, 1);
            this.comboBoxScanInSiteID.Name = "comboBoxScanInSiteID";
            this.comboBoxScanInSiteID.Size = new System.Drawing.Size(294, 21);
            this.comboBoxScanInSiteID.TabIndex = 1;
            // 
            // tabPageLookup
            // 
            this.tabPageLookup.Controls.Add(this.panelLookup);
            this.tabPageLookup.ForeColor = System.Drawing.Color.Indigo;
            this.tabPageLookup.Location = new System.Drawing.Point(4, 28);
            this.tabPageLookup.Name = "tabPageLookup";
            this.tabPageLookup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLookup.Size = new System.Drawing.Size(924, 482);
            this.tabPageLookup.TabIndex = 2;
            this.tabPageLookup.Text = "  Lookup List  ";
            this.tabPageLookup.UseVisualStyleBackColor = true;
            // 
            // panelLookup
            // 
            this.panelLookup.Controls.Add(this.panelLookupList);
            this.panelLookup.Controls.Add(this.panelLookupListControl);
            this.panelLookup.Controls.Add(this.panelLookupControl);
            this.panelLookup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.panelLookup.Location = new System.Drawing.Point(3, 3);
            this.panelLookup.Name = "panelLookup";
            this.panelLookup.Size = new System.Drawing.Size(918, 476);
            this.panelLookup.TabIndex = 2;
            // 
            // panelLookupList
            // 
            this.panelLookupList.Controls.Add(this.dataGridViewLookup);
            this.panelLookupList.Controls.Add(this.statusStripLookup);
            this.panelLookupList.Controls.Add(this.panelLookupNavigator);
            this.panelLookupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLookupList.Location = new System.Drawing.Point(0, 9);
            this.panelLookupList.Name = "panelLookupList";
            this.panelLookupList.Padding = new System.Windows.Forms.Padding(1, 2, 0, 1);
            this.panelLookupList.Size = new System.Drawing.Size(703, 467);
            this.panelLookupList.TabIndex = 1;
            // 
            // dataGridViewLookup
            // 
            this.dataGridViewLookup.AllowUserToAddRows = false;
            this.dataGridViewLookup.AllowUserToDeleteRows = false;
            this.dataGridViewLookup.AllowUserToResizeRows = false;
            this.dataGridViewLookup.AutoGenerateColumns = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewLookup.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewLookup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLookup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.indexTagDataGridViewTextBoxColumn,
            this.tagIDDataGridViewTextBoxColumn});
            this.dataGridViewLookup.ContextMenuStrip = this.contextMenuStripLookup;
            this.dataGridViewLookup.DataSource = this.dataTableLookupBindingSource;
            this.dataGridViewLookup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLookup.Location = new System.Drawing.Point(1, 28);
            this.dataGridViewLookup.Name = "dataGridViewLookup";
            this.dataGridViewLookup.ReadOnly = true;
            this.dataGridViewLookup.RowHeadersVisible = false;
            this.dataGridViewLookup.RowHeadersWidth = 62;
            this.dataGridViewLookup.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewLookup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLookup.ShowCellErrors = false;
            this.dataGridViewLookup.ShowCellToolTips = false;
            this.dataGridViewLookup.ShowEditingIcon = false;
            this.dataGridViewLookup.ShowRowErrors = false;
            this.dataGridViewLookup.Size = new System.Drawing.Size(702, 416);
            this.dataGridViewLookup.TabIndex = 0;
            this.dataGridViewLookup.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewLookup_CellFormatting);
            this.dataGridViewLookup.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewLookup_DataError);
            this.dataGridViewLookup.SelectionChanged += new System.EventHandler(this.dataGridViewLookup_SelectionChanged);
            // 
            // indexTagDataGridViewTextBoxColumn
            //
            this.indexTagDataGridViewTextBoxColumn.DataPropertyName = "Index_Tag";
            this.indexTagDataGridViewTextBoxColumn.HeaderText = "Index_Tag";
            this.indexTagDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.indexTagDataGridViewTextBoxColumn.Name = "indexTagDataGridViewTextBoxColumn";
            this.indexTagDataGridViewTextBoxColumn.ReadOnly = true;
            this.indexTagDataGridViewTextBoxColumn.Width = 150;
            // 
            // tagIDDataGridViewTextBoxColumn
            //
            this.tagIDDataGridViewTextBoxColumn.DataPropertyName = "TagID";
            this.tagIDDataGridViewTextBoxColumn.HeaderText = "TagID";
            this.tagIDDataGridViewTextBoxColumn.MinimumWidth = 8;
            this.tagIDDataGridViewTextBoxColumn.Name = "tagIDDataGridViewTextBoxColumn";
            this.tagIDDataGridViewTextBoxColumn.ReadOnly = true;
            this.tagIDDataGridViewTextBoxColumn.Width = 150;
            // 
            // contextMenuStripLookup
            //
            this.contextMenuStripLookup.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripLookup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLookupSelectAll,
            this.toolStripSeparator9,
            this.toolStripMenuItemLookupSort,
            this.toolStripSeparator20,
            this.toolStripMenuItemLookupEditSelected,
            this.toolStripSeparator6,
            this.toolStripMenuItemLookupExportSelectedExcel,
            this.toolStripMenuItemLookupExportSelectedAccess,
            this.toolStripMenuItemLookupExportSelectedText,
            this.toolStripSeparator7,
            this.toolStripMenuItemLookupDeleteSelected});
            this.contextMenuStripLookup.Name = "contextMenuStripScanIn";
            this.contextMenuStripLookup.Size = new System.Drawing.Size(311, 182);
            // 
            // toolStripMenuItemLookupSelectAll
            //
            this.toolStripMenuItemLookupSelectAll.Name = "toolStripMenuItemLookupSelectAll";
            this.toolStripMenuItemLookupSelectAll.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupSelectAll.Text = "Select All";
            this.toolStripMenuItemLookupSelectAll.Click += new System.EventHandler(this.toolStripMenuItemLookupSelectAll_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemLookupSort
            //
            this.toolStripMenuItemLookupSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLookupSortID,
            this.toolStripMenuItemLookupSortNote});
            this.toolStripMenuItemLookupSort.Name = "toolStripMenuItemLookupSort";
            this.toolStripMenuItemLookupSort.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupSort.Text = "Sort List";
            // 
            // toolStripMenuItemLookupSortID
            //
            this.toolStripMenuItemLookupSortID.Name = "toolStripMenuItemLookupSortID";
            this.toolStripMenuItemLookupSortID.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemLookupSortID.Text = "Sort By Tag ID";
            this.toolStripMenuItemLookupSortID.Click += new System.EventHandler(this.toolStripMenuItemLookupSortID_Click);
            // 
            // toolStripMenuItemLookupSortNote
            //
            this.toolStripMenuItemLookupSortNote.Name = "toolStripMenuItemLookupSortNote";
            this.toolStripMenuItemLookupSortNote.Size = new System.Drawing.Size(179, 22);
            this.toolStripMenuItemLookupSortNote.Text = "Sort By User Data";
            this.toolStripMenuItemLookupSortNote.Click += new System.EventHandler(this.toolStripMenuItemLookupSortNote_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemLookupEditSelected
            //
            this.toolStripMenuItemLookupEditSelected.Name = "toolStripMenuItemLookupEditSelected";
            this.toolStripMenuItemLookupEditSelected.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupEditSelected.Text = "Edit User Data";
            this.toolStripMenuItemLookupEditSelected.Click += new System.EventHandler(this.toolStripMenuItemLookupEdit_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemLookupExportSelectedExcel
            //
            this.toolStripMenuItemLookupExportSelectedExcel.Name = "toolStripMenuItemLookupExportSelectedExcel";
            this.toolStripMenuItemLookupExportSelectedExcel.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupExportSelectedExcel.Text = "Export Selected To MS Excel File";
            this.toolStripMenuItemLookupExportSelectedExcel.Click += new System.EventHandler(this.toolStripMenuItemLookupExportExcel_Click);
            // 
            // toolStripMenuItemLookupExportSelectedAccess
            //
            this.toolStripMenuItemLookupExportSelectedAccess.Name = "toolStripMenuItemLookupExportSelectedAccess";
            this.toolStripMenuItemLookupExportSelectedAccess.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupExportSelectedAccess.Text = "Export Selected To MS Access Database";
            this.toolStripMenuItemLookupExportSelectedAccess.Click += new System.EventHandler(this.toolStripMenuItemLookupExportAccess_Click);
            // 
            // toolStripMenuItemLookupExportSelectedText
            //
            this.toolStripMenuItemLookupExportSelectedText.Name = "toolStripMenuItemLookupExportSelectedText";
            this.toolStripMenuItemLookupExportSelectedText.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupExportSelectedText.Text = "Export Selected To Text File";
            this.toolStripMenuItemLookupExportSelectedText.Click += new System.EventHandler(this.toolStripMenuItemLookupExportText_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(307, 6);
            // 
            // toolStripMenuItemLookupDeleteSelected
            //
            this.toolStripMenuItemLookupDeleteSelected.Name = "toolStripMenuItemLookupDeleteSelected";
            this.toolStripMenuItemLookupDeleteSelected.Size = new System.Drawing.Size(310, 22);
            this.toolStripMenuItemLookupDeleteSelected.Text = "Delete Selected";
            this.toolStripMenuItemLookupDeleteSelected.Click += new System.EventHandler(this.toolStripMenuItemLookupDelete_Click);
            // 
            // dataTableLookupBindingSource
            // 
            this.dataTableLookupBindingSource.DataMember = "DataTableLookup";
            this.dataTableLookupBindingSource.DataSource = this.dataSetTags;
            // 
            // statusStripLookup
            // 
            this.statusStripLookup.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStripLookup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelLookupTip,
            this.toolStripStatusLabelLookupSpring,
            this.toolStripStatusLabelLookupListStatus});
            this.statusStripLookup.Location = new System.Drawing.Point(1, 444);
            this.statusStripLookup.Name = "statusStripLookup";
            this.statusStripLookup.Size = new System.Drawing.Size(702, 22);
            this.statusStripLookup.TabIndex = 5;
            this.statusStripLookup.Text = "List Status";
            // 
            // toolStripStatusLabelLookupTip
            //
            this.toolStripStatusLabelLookupTip.Name = "toolStripStatusLabelLookupTip";
            this.toolStripStatusLabelLookupTip.Size = new System.Drawing.Size(73, 17);
            this.toolStripStatusLabelLookupTip.Text = "Lookup Tip";
            // 
            // toolStripStatusLabelLookupSpring
            // 
            this.toolStripStatusLabelLookupSpring.Name = "toolStripStatusLabelLookupSpring";
            this.toolStripStatusLabelLookupSpring.Size = new System.Drawing.Size(509, 17);
            this.toolStripStatusLabelLookupSpring.Spring = true;
            // 
            // toolStripStatusLabelLookupListStatus
            // 
            this.toolStripStatusLabelLookupListStatus.Name = "toolStripStatusLabelLookupListStatus";
            this.toolStripStatusLabelLookupListStatus.Size = new System.Drawing.Size(105, 17);
            this.toolStripStatusLabelLookupListStatus.Text = "LookupListStatus";
            // 
            // panelLookupNavigator
            //
            this.panelLookupNavigator.Controls.Add(this.bindingNavigatorLookup);
            this.panelLookupNavigator.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLookupNavigator.Location = new System.Drawing.Point(1, 2);
            this.panelLookupNavigator.Name = "panelLookupNavigator";
            this.panelLookupNavigator.Size = new System.Drawing.Size(702, 26);
            this.panelLookupNavigator.TabIndex = 6;
            // 
            // bindingNavigatorLookup
            //
            this.bindingNavigatorLookup.AddNewItem = null;
            this.bindingNavigatorLookup.AllowMerge = false;
            this.bindingNavigatorLookup.BindingSource = this.bindingSourceLookupNavigator;
            this.bindingNavigatorLookup.CountItem = this.bindingLookupNavigatorCountItem;
            this.bindingNavigatorLookup.DeleteItem = null;
            this.bindingNavigatorLookup.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.bindingNavigatorLookup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingLookupNavigatorPagesItem,
            this.bindingLookupNavigatorMoveFirstItem,
            this.bindingLookupNavigatorMovePreviousItem,
            this.toolStripSeparator13,
            this.bindingLookupNavigatorPositionItem,
            this.bindingLookupNavigatorCountItem,
            this.toolStripSeparator14,
            this.bindingLookupNavigatorMoveNextItem,
            this.bindingLookupNavigatorMoveLastItem,
            this.toolStripSeparator15,
            this.bindingLookupNavigatorDisplayedItem});
            this.bindingNavigatorLookup.Location = new System.Drawing.Point(0, 0);
            this.bindingNavigatorLookup.MoveFirstItem = this.bindingLookupNavigatorMoveFirstItem;
            this.bindingNavigatorLookup.MoveLastItem = this.bindingLookupNavigatorMoveLastItem;
            this.bindingNavigatorLookup.MoveNextItem = this.bindingLookupNavigatorMoveNextItem;
            this.bindingNavigatorLookup.MovePreviousItem = this.bindingLookupNavigatorMovePreviousItem;
            this.bindingNavigatorLookup.Name = "bindingNavigatorLookup";
            this.bindingNavigatorLookup.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.bindingNavigatorLookup.PositionItem = this.bindingLookupNavigatorPositionItem;
            this.bindingNavigatorLookup.Size = new System.Drawing.Size(702, 31);
            this.bindingNavigatorLookup.TabIndex = 0;
            this.bindingNavigatorLookup.Text = "Lookup List Navigator";
            // 
            // bindingSourceLookupNavigator
            // 
            this.bindingSourceLookupNavigator.CurrentChanged += new System.EventHandler(this.bindingSourceLookupNavigator_CurrentChanged);
            // 
            // bindingLookupNavigatorCountItem
            //
            this.bindingLookupNavigatorCountItem.Name = "bindingLookupNavigatorCountItem";
            this.bindingLookupNavigatorCountItem.Size = new System.Drawing.Size(39, 28);
            this.bindingLookupNavigatorCountItem.Text = "of {0}";
            this.bindingLookupNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingLookupNavigatorPagesItem
            //
            this.bindingLookupNavigatorPagesItem.Name = "bindingLookupNavigatorPagesItem";
            this.bindingLookupNavigatorPagesItem.Size = new System.Drawing.Size(50, 28);
            this.bindingLookupNavigatorPagesItem.Text = "Pages: ";
            // 
            // bindingLookupNavigatorMoveFirstItem
            //
            this.bindingLookupNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingLookupNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingLookupNavigatorMoveFirstItem.Image")));
            this.bindingLookupNavigatorMoveFirstItem.Name = "bindingLookupNavigatorMoveFirstItem";
            this.bindingLookupNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingLookupNavigatorMoveFirstItem.Size = new System.Drawing.Size(28, 28);
            this.bindingLookupNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingLookupNavigatorMovePreviousItem
            //
            this.bindingLookupNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingLookupNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingLookupNavigatorMovePreviousItem.Image")));
            this.bindingLookupNavigatorMovePreviousItem.Name = "bindingLookupNavigatorMovePreviousItem";
            this.bindingLookupNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingLookupNavigatorMovePreviousItem.Size = new System.Drawing.Size(28, 28);
            this.bindingLookupNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingLookupNavigatorPositionItem
            //
            this.bindingLookupNavigatorPositionItem.AccessibleName = "Position";
            this.bindingLookupNavigatorPositionItem.AutoSize = false;
            this.bindingLookupNavigatorPositionItem.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.bindingLookupNavigatorPositionItem.Name = "bindingLookupNavigatorPositionItem";
            this.bindingLookupNavigatorPositionItem.ReadOnly = true;
            this.bindingLookupNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingLookupNavigatorPositionItem.Text = "0";
            this.bindingLookupNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingLookupNavigatorMoveNextItem
            //
            this.bindingLookupNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingLookupNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingLookupNavigatorMoveNextItem.Image")));
            this.bindingLookupNavigatorMoveNextItem.Name = "bindingLookupNavigatorMoveNextItem";
            this.bindingLookupNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingLookupNavigatorMoveNextItem.Size = new System.Drawing.Size(28, 28);
            this.bindingLookupNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingLookupNavigatorMoveLastItem
            //
            this.bindingLookupNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingLookupNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingLookupNavigatorMoveLastItem.Image")));
            this.bindingLookupNavigatorMoveLastItem.Name = "bindingLookupNavigatorMoveLastItem";
            this.bindingLookupNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingLookupNavigatorMoveLastItem.Size = new System.Drawing.Size(28, 28);
            this.bindingLookupNavigatorMoveLastItem.Text = "Move last";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 31);
            // 
            // bindingLookupNavigatorDisplayedItem
            // 
            this.bindingLookupNavigatorDisplayedItem.Name = "bindingLookupNavigatorDisplayedItem";
            this.bindingLookupNavigatorDisplayedItem.Size = new System.Drawing.Size(117, 28);
            this.bindingLookupNavigatorDisplayedItem.Text = "Displayed Records";
            // 
            // panelLookupListControl
            //
            this.panelLookupListControl.Controls.Add(this.panelLookupListControlCenter);
            this.panelLookupListControl.Controls.Add(this.panelLookupListControlBottom);
            this.panelLookupListControl.Controls.Add(this.panelLookupListControlTop);
            this.panelLookupListControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLookupListControl.Location = new System.Drawing.Point(703, 9);
            this.panelLookupListControl.Name = "panelLookupListControl";
            this.panelLookupListControl.Size = new System.Drawing.Size(215, 467);
            this.panelLookupListControl.TabIndex = 2;
            // 
            // panelLookupListControlCenter
            // 
            this.panelLookupListControlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLookupListControlCenter.Location = new System.Drawing.Point(0, 188);
            this.panelLookupListControlCenter.Name = "panelLookupListControlCenter";
            this.panelLookupListControlCenter.Padding = new System.Windows.Forms.Padding(6, 3, 3, 6);
            this.panelLookupListControlCenter.Size = new System.Drawing.Size(215, 82);
            this.panelLookupListControlCenter.TabIndex = 1;
            // 
            // panelLookupListControlBottom
            // 
            this.panelLookupListControlBottom.Controls.Add(this.buttonLookupExportAccess);
            this.panelLookupListControlBottom.Controls.Add(this.buttonLookupExportExcel);
            this.panelLookupListControlBottom.Controls.Add(this.buttonLookupExportXML);
            this.panelLookupListControlBottom.Controls.Add(this.buttonLookupClearList);
            this.panelLookupListControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelLookupListControlBottom.Location = new System.Drawing.Point(0, 270);
            this.panelLookupListControlBottom.Name = "panelLookupListControlBottom";
            this.panelLookupListControlBottom.Size = new System.Drawing.Size(215, 197);
            this.panelLookupListControlBottom.TabIndex = 2;
            // 
            // buttonLookupExportAccess
            //
            this.buttonLookupExportAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupExportAccess.Image = global::CylaVan.Properties.Resources.accdb_icon_32;
            this.buttonLookupExportAccess.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportAccess.Location = new System.Drawing.Point(6, 54);
            this.buttonLookupExportAccess.Name = "buttonLookupExportAccess";
            this.buttonLookupExportAccess.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupExportAccess.TabIndex = 1;
            this.buttonLookupExportAccess.Text = "Export To MS Access";
            this.buttonLookupExportAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportAccess.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupExportAccess.UseVisualStyleBackColor = true;
            this.buttonLookupExportAccess.Click += new System.EventHandler(this.buttonLookupExportAccess_Click);
            // 
            // buttonLookupExportExcel
            //
            this.buttonLookupExportExcel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupExportExcel.Image = global::CylaVan.Properties.Resources.xlsx_win_icon_32;
            this.buttonLookupExportExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportExcel.Location = new System.Drawing.Point(6, 6);
            this.buttonLookupExportExcel.Name = "buttonLookupExportExcel";
            this.buttonLookupExportExcel.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupExportExcel.TabIndex = 0;
            this.buttonLookupExportExcel.Text = "Export To MS Excel";
            this.buttonLookupExportExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupExportExcel.UseVisualStyleBackColor = true;
            this.buttonLookupExportExcel.Click += new System.EventHandler(this.buttonLookupExportExcel_Click);
            // 
            // buttonLookupExportXML
            //
            this.buttonLookupExportXML.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupExportXML.Image = global::CylaVan.Properties.Resources.save_download_32;
            this.buttonLookupExportXML.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportXML.Location = new System.Drawing.Point(6, 102);
            this.buttonLookupExportXML.Name = "buttonLookupExportXML";
            this.buttonLookupExportXML.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupExportXML.TabIndex = 2;
            this.buttonLookupExportXML.Text = "Save To XML File";
            this.buttonLookupExportXML.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupExportXML.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupExportXML.UseVisualStyleBackColor = true;
            this.buttonLookupExportXML.Click += new System.EventHandler(this.buttonLookupExportXML_Click);
            // 
            // buttonLookupClearList
            //
            this.buttonLookupClearList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupClearList.Image = global::CylaVan.Properties.Resources.window_app_list_close_32;
            this.buttonLookupClearList.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupClearList.Location = new System.Drawing.Point(6, 150);
            this.buttonLookupClearList.Name = "buttonLookupClearList";
            this.buttonLookupClearList.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupClearList.TabIndex = 3;
            this.buttonLookupClearList.Text = "Erase All Tag IDs";
            this.buttonLookupClearList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupClearList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupClearList.UseVisualStyleBackColor = true;
            this.buttonLookupClearList.Click += new System.EventHandler(this.buttonLookupClearList_Click);
            // 
            // panelLookupListControlTop
            // 
            this.panelLookupListControlTop.Controls.Add(this.buttonLookupReadXML);
            this.panelLookupListControlTop.Controls.Add(this.buttonLookupImportText);
            this.panelLookupListControlTop.Controls.Add(this.buttonLookupImportEcxel);
            this.panelLookupListControlTop.Controls.Add(this.buttonLookupManualEnter);
            this.panelLookupListControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLookupListControlTop.Location = new System.Drawing.Point(0, 0);
            this.panelLookupListControlTop.Name = "panelLookupListControlTop";
            this.panelLookupListControlTop.Size = new System.Drawing.Size(215, 188);
            this.panelLookupListControlTop.TabIndex = 0;
            // 
            // buttonLookupReadXML
            //
            this.buttonLookupReadXML.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupReadXML.Image = global::CylaVan.Properties.Resources.save_upload_32;
            this.buttonLookupReadXML.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupReadXML.Location = new System.Drawing.Point(6, 145);
            this.buttonLookupReadXML.Name = "buttonLookupReadXML";
            this.buttonLookupReadXML.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupReadXML.TabIndex = 3;
            this.buttonLookupReadXML.Text = "Read From XML File";
            this.buttonLookupReadXML.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupReadXML.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupReadXML.UseVisualStyleBackColor = true;
            this.buttonLookupReadXML.Click += new System.EventHandler(this.buttonLookupReadXML_Click);
            // 
            // buttonLookupImportText
            //
            this.buttonLookupImportText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupImportText.Image = global::CylaVan.Properties.Resources.text_icon_32;
            this.buttonLookupImportText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupImportText.Location = new System.Drawing.Point(6, 97);
            this.buttonLookupImportText.Name = "buttonLookupImportText";
            this.buttonLookupImportText.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupImportText.TabIndex = 2;
            this.buttonLookupImportText.Text = "Append From Text File";
            this.buttonLookupImportText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupImportText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupImportText.UseVisualStyleBackColor = true;
            this.buttonLookupImportText.Click += new System.EventHandler(this.buttonLookupImportText_Click);
            // 
            // buttonLookupImportEcxel
            //
            this.buttonLookupImportEcxel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupImportEcxel.Image = global::CylaVan.Properties.Resources.xlsx_win_icon_32;
            this.buttonLookupImportEcxel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupImportEcxel.Location = new System.Drawing.Point(6, 49);
            this.buttonLookupImportEcxel.Name = "buttonLookupImportEcxel";
            this.buttonLookupImportEcxel.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupImportEcxel.TabIndex = 1;
            this.buttonLookupImportEcxel.Text = "Append From MS Excel";
            this.buttonLookupImportEcxel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupImportEcxel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupImportEcxel.UseVisualStyleBackColor = true;
            this.buttonLookupImportEcxel.Click += new System.EventHandler(this.buttonLookupImportEcxel_Click);
            // 
            // buttonLookupManualEnter
            //
            this.buttonLookupManualEnter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.buttonLookupManualEnter.Image = ((System.Drawing.Image)(resources.GetObject("buttonLookupManualEnter.Image")));
            this.buttonLookupManualEnter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupManualEnter.Location = new System.Drawing.Point(6, 1);
            this.buttonLookupManualEnter.Name = "buttonLookupManualEnter";
            this.buttonLookupManualEnter.Size = new System.Drawing.Size(207, 42);
            this.buttonLookupManualEnter.TabIndex = 0;
            this.buttonLookupManualEnter.Text = "Enter ID Manually";
            this.buttonLookupManualEnter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonLookupManualEnter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonLookupManualEnter.UseVisualStyleBackColor = true;
            this.buttonLookupManualEnter.Click += new System.EventHandler(this.buttonLookupManualEnter_Click);
            // 
            // panelLookupControl
            // 
            this.panelLookupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLookupControl.Location = new System.Drawing.Point(0, 0);
            this.panelLookupControl.Name = "panelLookupControl";
            this.panelLookupControl.Size = new System.Drawing.Size(918, 9);
            this.panelLookupControl.TabIndex = 0;
            this.panelLookupControl.Visible = false;
            // 
            // tabPageDownload
            // 
            this.tabPageDownload.Controls.Add(this.panelDownload);
            this.tabPageDownload.ForeColor = System.Drawing.Color.DarkGreen;
            this.tabPageDownload.Location = new System.Drawing.Point(4, 28);
            this.tabPageDownload.Name = "tabPageDownload";
            this.tabPageDownload.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDownload.Size = new System.Drawing.Size(924, 482);
            this.tabPageDownload.TabIndex = 0;
            this.tabPageDownload.Text = "  Tag Memory Manager  ";
            this.tabPageDownload.UseVisualStyleBackColor = true;
            // 
            // panelDownload
            // 
            this.panelDownload.Controls.Add(this.panelDownloadList);
        }
    }
}
