/*
 * Defines an in-memory DataSet of three tables that share one schema base. Every table starts with
 * an auto-increment int key Index_Tag and a ulong TagID. The scan-in and download tables then add
 * the same block of scan columns, and each table appends its own columns after that. Typed row
 * classes read and write cells by column name, and every column other than Index_Tag has an
 * IsXNull check. Each table builds its rows through NewRowFromBuilder, so NewRow returns the
 * matching typed row, which the Add...Row methods then attach.
 */
using System;
using System.Data;

namespace CylaVan
{
    /// <summary>
    /// Typed data set behind the Scan-In, Lookup and Download grids, saved as tags.records.
    /// Column names are the grids' DataPropertyName strings; Index_Tag is the auto-increment key.
    /// </summary>
    public class DataSetTags : DataSet
    {
        /// <summary>
        /// These get-only properties are assigned once in the constructor and never replaced, so
        /// references to the tables stay valid for the life of the data set.
        /// </summary>
        public DataTableScanInDataTable DataTableScanIn { get; }
        public DataTableLookupDataTable DataTableLookup { get; }
        public DataTableDownloadDataTable DataTableDownload { get; }

        public DataSetTags()
        {
            DataSetName = "DataSetTags";
            DataTableScanIn = new DataTableScanInDataTable();
            DataTableLookup = new DataTableLookupDataTable();
            DataTableDownload = new DataTableDownloadDataTable();
            // Tables are added in this order, so Tables[0], [1] and [2] are scan-in, lookup and
            // download; the three TableName values differ, as Tables.Add requires.
            Tables.Add(DataTableScanIn);
            Tables.Add(DataTableLookup);
            Tables.Add(DataTableDownload);
        }

        /// <summary>
        /// TRow must be the class that the subclass's NewRowFromBuilder returns, or the casts in
        /// the indexer, FindByIndex_Tag and the New...Row methods throw InvalidCastException.
        /// </summary>
        public abstract class tTagTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            protected tTagTable(string AName)
            {
                TableName = AName;
                // The table generates Index_Tag with the DataColumn default seed 0 and step 1, so
                // rows added in turn get 0, 1, 2; as the primary key it must be unique and is the
                // value Rows.Find searches.
                DataColumn AKey = Columns.Add("Index_Tag", typeof(int));
                AKey.AutoIncrement = true;
                AKey.AllowDBNull = false;
                PrimaryKey = new[] { AKey };
                // TagID holds the full 64-bit unsigned range and may be DBNull, so test
                // IsTagIDNull before reading TagID.
                Columns.Add("TagID", typeof(ulong));
            }

            /// <summary>
            /// Adds each name as a column of one type, in the order given; a name already in the
            /// table throws DuplicateNameException.
            /// </summary>
            protected void AddColumns(Type AType, params string[] ANames)
            {
                foreach (string AName in ANames)
                {
                    Columns.Add(AName, AType);
                }
            }

            /// <summary>
            /// Subclasses call this before adding their own columns, so the scan block comes right
            /// after Index_Tag and TagID; the names must stay identical to the strings tScanRow
            /// reads.
            /// </summary>
            protected void AddScanColumns()
            {
                AddColumns(typeof(DateTime), "ScanDateTime");
                AddColumns(typeof(bool), "IsDuplicate");
                AddColumns(typeof(decimal), "GPS_Longitude", "GPS_Latitude");
                AddColumns(typeof(byte), "ReaderID", "AntennaID");
                AddColumns(typeof(int), "Temperature");
                AddColumns(typeof(double), "NewTemperature");
                AddColumns(typeof(ushort), "SignalLevel");
            }

            /// <summary>
            /// Rows.Count includes rows marked Deleted until AcceptChanges removes them.
            /// </summary>
            public int Count => Rows.Count;

            /// <summary>
            /// Indexes by position, not by Index_Tag: with keys 0, 1, 2 and row 1 taken out with
            /// Rows.Remove, this[1] has Index_Tag 2.
            /// </summary>
            public TRow this[int AIndex] => (TRow)Rows[AIndex];

            /// <summary>
            /// Rows.Find searches the primary key; when no row matches it returns null, the cast
            /// keeps null, and callers must test the result.
            /// </summary>
            public TRow FindByIndex_Tag(int AIndex_Tag) => (TRow)Rows.Find(AIndex_Tag);

            protected override Type GetRowType() => typeof(TRow);
        }

        /// <summary>
        /// Rows are made only by the tables' NewRowFromBuilder, which is why the constructors are
        /// protected or internal and take a DataRowBuilder.
        /// </summary>
        public abstract class tTagRow : DataRow
        {
            protected tTagRow(DataRowBuilder ABuilder) : base(ABuilder)
            {
            }

            /// <summary>
            /// There is no setter, because the auto-increment column supplies the value.
            /// </summary>
            public int Index_Tag => (int)this["Index_Tag"];
            /// <summary>
            /// Each getter casts the stored object directly, so a DBNull cell throws
            /// InvalidCastException; the same holds for every typed getter below, so check the
            /// matching IsXNull first.
            /// </summary>
            public ulong TagID { get => (ulong)this["TagID"]; set => this["TagID"] = value; }
            public bool IsTagIDNull() => IsNull("TagID");
        }

        public abstract class tScanRow : tTagRow
        {
            protected tScanRow(DataRowBuilder ABuilder) : base(ABuilder)
            {
            }

            public DateTime ScanDateTime { get => (DateTime)this["ScanDateTime"]; set => this["ScanDateTime"] = value; }
            public bool IsDuplicate { get => (bool)this["IsDuplicate"]; set => this["IsDuplicate"] = value; }
            public decimal GPS_Longitude { get => (decimal)this["GPS_Longitude"]; set => this["GPS_Longitude"] = value; }
            public decimal GPS_Latitude { get => (decimal)this["GPS_Latitude"]; set => this["GPS_Latitude"] = value; }
            /// <summary>
            /// ReaderID and AntennaID are byte columns, so their values range from 0 to 255.
            /// </summary>
            public byte ReaderID { get => (byte)this["ReaderID"]; set => this["ReaderID"] = value; }
            public byte AntennaID { get => (byte)this["AntennaID"]; set => this["AntennaID"] = value; }
            /// <summary>
            /// The class gives Temperature no setter; it can be cleared here only through
            /// SetTemperatureNull.
            /// </summary>
            public int Temperature => (int)this["Temperature"];
            public double NewTemperature { get => (double)this["NewTemperature"]; set => this["NewTemperature"] = value; }
            public ushort SignalLevel { get => (ushort)this["SignalLevel"]; set => this["SignalLevel"] = value; }

            public bool IsScanDateTimeNull() => IsNull("ScanDateTime");
            public bool IsIsDuplicateNull() => IsNull("IsDuplicate");
            public bool IsGPS_LongitudeNull() => IsNull("GPS_Longitude");
            public bool IsGPS_LatitudeNull() => IsNull("GPS_Latitude");
            public bool IsReaderIDNull() => IsNull("ReaderID");
            public bool IsAntennaIDNull() => IsNull("AntennaID");
            public bool IsTemperatureNull() => IsNull("Temperature");
            public bool IsNewTemperatureNull() => IsNull("NewTemperature");
            public bool IsSignalLevelNull() => IsNull("SignalLevel");
            /// <summary>
            /// Stores DBNull.Value, after which IsTemperatureNull returns true and the Temperature
            /// getter throws.
            /// </summary>
            public void SetTemperatureNull() => this["Temperature"] = DBNull.Value;
        }

        /// <summary>
        /// Column order is Index_Tag, TagID, the scan block, then SiteID, Species, Notes, Length,
        /// Weight and the string columns CustColumn01 to CustColumn10.
        /// </summary>
        public class DataTableScanInDataTable : tTagTable<DataTableScanInRow>
        {
            public DataTableScanInDataTable() : base("DataTableScanIn")
            {
                AddScanColumns();
                AddColumns(typeof(string), "SiteID", "Species", "Notes");
                AddColumns(typeof(double), "Length", "Weight");
                AddColumns(typeof(string), "CustColumn01", "CustColumn02", "CustColumn03", "CustColumn04", "CustColumn05",
                    "CustColumn06", "CustColumn07", "CustColumn08", "CustColumn09", "CustColumn10");
            }

            /// <summary>
            /// Returns a detached typed row; it joins the table only when passed to
            /// AddDataTableScanInRow.
            /// </summary>
            public DataTableScanInRow NewDataTableScanInRow() => (DataTableScanInRow)NewRow();

            /// <summary>
            /// Rows.Add throws ConstraintException when Index_Tag duplicates an existing key, and
            /// ArgumentException when the row already belongs to this or another table.
            /// </summary>
            public void AddDataTableScanInRow(DataTableScanInRow ARow) => Rows.Add(ARow);

            /// <summary>
            /// DataTable calls this whenever it needs a new row, NewRow included; returning the
            /// typed class here is what makes the casts to DataTableScanInRow valid.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder ABuilder) => new DataTableScanInRow(ABuilder);
        }

        /// <summary>
        /// Notes, Length and Weight have getters only and are cleared through their SetXNull
        /// methods.
        /// </summary>
        public class DataTableScanInRow : tScanRow
        {
            internal DataTableScanInRow(DataRowBuilder ABuilder) : base(ABuilder)
            {
            }

            public string SiteID { get => (string)this["SiteID"]; set => this["SiteID"] = value; }
            public string Species { get => (string)this["Species"]; set => this["Species"] = value; }
            public string Notes => (string)this["Notes"];
            public double Length => (double)this["Length"];
            public double Weight => (double)this["Weight"];
            public string CustColumn01 { get => (string)this["CustColumn01"]; set => this["CustColumn01"] = value; }
            public string CustColumn02 { get => (string)this["CustColumn02"]; set => this["CustColumn02"] = value; }
            public string CustColumn03 { get => (string)this["CustColumn03"]; set => this["CustColumn03"] = value; }
            public string CustColumn04 { get => (string)this["CustColumn04"]; set => this["CustColumn04"] = value; }
            public string CustColumn05 { get => (string)this["CustColumn05"]; set => this["CustColumn05"] = value; }
            public string CustColumn06 { get => (string)this["CustColumn06"]; set => this["CustColumn06"] = value; }
            public string CustColumn07 { get => (string)this["CustColumn07"]; set => this["CustColumn07"] = value; }
            public string CustColumn08 { get => (string)this["CustColumn08"]; set => this["CustColumn08"] = value; }
            public string CustColumn09 { get => (string)this["CustColumn09"]; set => this["CustColumn09"] = value; }
            public string CustColumn10 { get => (string)this["CustColumn10"]; set => this["CustColumn10"] = value; }

            public bool IsSiteIDNull() => IsNull("SiteID");
            public bool IsSpeciesNull() => IsNull("Species");
            public bool IsNotesNull() => IsNull("Notes");
            public bool IsLengthNull() => IsNull("Length");
            public bool IsWeightNull() => IsNull("Weight");
            public bool IsCustColumn01Null() => IsNull("CustColumn01");
            public bool IsCustColumn02Null() => IsNull("CustColumn02");
            public bool IsCustColumn03Null() => IsNull("CustColumn03");
            public bool IsCustColumn04Null() => IsNull("CustColumn04");
            public bool IsCustColumn05Null() => IsNull("CustColumn05");
            public bool IsCustColumn06Null() => IsNull("CustColumn06");
            public bool IsCustColumn07Null() => IsNull("CustColumn07");
            public bool IsCustColumn08Null() => IsNull("CustColumn08");
            public bool IsCustColumn09Null() => IsNull("CustColumn09");
            public bool IsCustColumn10Null() => IsNull("CustColumn10");
            public void SetNotesNull() => this["Notes"] = DBNull.Value;
            public void SetLengthNull() => this["Length"] = DBNull.Value;
            public void SetWeightNull() => this["Weight"] = DBNull.Value;
        }

        /// <summary>
        /// Holds only the key, TagID and a Notes string, without the scan columns.
        /// </summary>
        public class DataTableLookupDataTable : tTagTable<DataTableLookupRow>
        {
            public DataTableLookupDataTable() : base("DataTableLookup")
            {
                AddColumns(typeof(string), "Notes");
            }

            public DataTableLookupRow NewDataTableLookupRow() => (DataTableLookupRow)NewRow();

            public void AddDataTableLookupRow(DataTableLookupRow ARow) => Rows.Add(ARow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder ABuilder) => new DataTableLookupRow(ABuilder);
        }

        public class DataTableLookupRow : tTagRow
        {
            internal DataTableLookupRow(DataRowBuilder ABuilder) : base(ABuilder)
            {
            }

            public string Notes { get => (string)this["Notes"]; set => this["Notes"] = value; }
            public bool IsNotesNull() => IsNull("Notes");
        }

        /// <summary>
        /// Uses the scan block followed by DownloadDateTime and FileName.
        /// </summary>
        public class DataTableDownloadDataTable : tTagTable<DataTableDownloadRow>
        {
            public DataTableDownloadDataTable() : base("DataTableDownload")
            {
                AddScanColumns();
                AddColumns(typeof(DateTime), "DownloadDateTime");
                AddColumns(typeof(string), "FileName");
            }

            public DataTableDownloadRow NewDataTableDownloadRow() => (DataTableDownloadRow)NewRow();

            public void AddDataTableDownloadRow(DataTableDownloadRow ARow) => Rows.Add(ARow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder ABuilder) => new DataTableDownloadRow(ABuilder);
        }

        public class DataTableDownloadRow : tScanRow
        {
            internal DataTableDownloadRow(DataRowBuilder ABuilder) : base(ABuilder)
            {
            }

            public DateTime DownloadDateTime { get => (DateTime)this["DownloadDateTime"]; set => this["DownloadDateTime"] = value; }
            public string FileName { get => (string)this["FileName"]; set => this["FileName"] = value; }
            public bool IsDownloadDateTimeNull() => IsNull("DownloadDateTime");
            public bool IsFileNameNull() => IsNull("FileName");
        }
    }
}
