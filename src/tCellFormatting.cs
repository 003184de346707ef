/*
 * Turns raw database values into display text for DataGridView cells, picking a rule from the
 * column's Name and writing the result back into the CellFormatting event arguments. Three grid
 * handlers cover the scan-in, lookup and download grids: each reads e.Value, replaces it with a
 * string, and sets FormattingApplied so the grid skips its own formatting. Tag ID columns also
 * recolour the cell when bit 56 of the ID is set, using the selection colour or the normal
 * background depending on whether the row is selected. The three FormatDatabaseValue methods run
 * the same handlers outside a paint by building throwaway event arguments. Any exception inside a
 * handler is swallowed and reported as FormattingApplied false.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace CylaVan
{
    /// <summary>
    /// Stateless holder of static formatting routines with no fields, so the handlers may be called
    /// from any grid's CellFormatting event in any order.
    /// </summary>
    public class tCellFormatting
    {
        /// <summary>
        /// Formats cells for the scan-in grid. DateTimeFormat picks the date pattern: 0 is month
        /// first, 1 is day first, 2 is year first, and any other value leaves dates blank.
        /// AntennaIDFormat 1 shows reader and antenna IDs as three-digit decimal, and any other
        /// value shows them as two-digit hex. Column names are matched exactly and
        /// case-sensitively, except in the last test, which matches any name containing the marker
        /// text.
        /// </summary>
        public static void FormatCell_ScanIn(DataGridView AGridView, DataGridViewCellFormattingEventArgs e, int DateTimeFormat, int AntennaIDFormat)
        {
            // The whole dispatch sits in a try. A bad column or row index, or a failure in the tag
            // conversion, then only leaves the cell to the grid's own formatting instead of
            // throwing out of the paint.
            try
            {
                if (AGridView.Columns[e.ColumnIndex].Name.Equals("ScanDate"))
                {
                    // Starts empty, so null, non-DateTime values, DateTime.MinValue and an unknown
                    // DateTimeFormat all show a blank cell rather than the raw value.
                    String tmpDate = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        // DateTime.MinValue is treated as no stored date and left blank.
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            // In .NET custom formats '/' is the culture's date separator, so these
                            // patterns show '-' or '.' on cultures that use those characters.
                            switch (DateTimeFormat)
                            {
                                case 1: tmpDate = dtValue.ToString("dd/MM/yyyy"); break;
                                case 0: tmpDate = dtValue.ToString("MM/dd/yyyy"); break;
                                case 2: tmpDate = dtValue.ToString("yyyy/MM/dd"); break;
                            }
                        }
                    }
                    // Assigned in every case so the cell never shows the underlying DateTime;
                    // FormattingApplied true stops the grid from formatting the string again.
                    e.Value = tmpDate;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("ScanTime"))
                {
                    String tmpTime = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            // HH gives a 24-hour clock and fff keeps milliseconds, so 2:30 pm plus
                            // 7 ms shows as 14:30:00.007.
                            tmpTime = dtValue.ToString("HH:mm:ss.fff");
                        }
                    }
                    e.Value = tmpTime;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("ReaderID") || AGridView.Columns[e.ColumnIndex].Name.Equals("AntennaID"))
                {
                    // Reader and antenna IDs share one rule: a zero byte means no ID and stays
                    // blank, as does any value that is not a byte.
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is byte))
                    {
                        byte bValue = (byte)e.Value;
                        if (bValue != 0)
                        {
                            // Worked example: byte 200 becomes "200" with format 1 and "C8"
                            // otherwise; byte 7 becomes "007" or "07".
                            if (AntennaIDFormat == 1)
                            {
                                tmpID = bValue.ToString("D3");
                            }
                            else
                            {
                                tmpID = bValue.ToString("X2");
                            }
                        }
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("HEXTagID"))
                {
                    // Tag IDs arrive as ulong and their text comes from tTagClass.DoTagIDToStr.
                    // Colouring is only considered when that text is non-empty.
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        ulong nValue = (ulong)e.Value;
                        tmpID = tTagClass.DoTagIDToStr(nValue, tTagClass.tTagDisplayFormat.HEX);
                        if (tmpID.Length > 0)
                        {
                            // The row lookup uses e.RowIndex, so a row index outside the grid
                            // throws and lands in the catch. Selected rows get SelectionBackColor
                            // because a selected row is drawn with the selection colour rather
                            // than BackColor.
                            if (AGridView.SelectedRows.Contains(AGridView.Rows[e.RowIndex]))
                            {
                                // 0x0100000000000000 tests bit 56 alone: an ID of
                                // 0x0100000000001234 is coloured, while 0x0000000000001234 is not.
                                // Only IDs with the bit get a colour written to e.CellStyle; all
                                // others keep the colour the style already had.
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkRed;
                                }
                            }
                            else
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                                }
                            }
                        }
                    }
                    // Assigned even when colouring was skipped, so an ID whose text conversion is
                    // empty shows blank.
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("DECTagID"))
                {
                    // Same rule as the hex column above; the only difference is that tTagClass is
                    // asked for decimal text.
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        ulong nValue = (ulong)e.Value;
                        tmpID = tTagClass.DoTagIDToStr(nValue, tTagClass.tTagDisplayFormat.DEC);
                        if (tmpID.Length > 0)
                        {
                            if (AGridView.SelectedRows.Contains(AGridView.Rows[e.RowIndex]))
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkRed;
                                }
                            }
                            else
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                                }
                            }
                        }
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("Temperature"))
                {
                    // Temperature bands: above 50 shows "HH.H", above 1 up to 50 shows one
                    // decimal, exactly 0 shows blank, and everything else shows "LL.L".
                    String tmpTEMP = String.Empty;
                    if ((e.Value != null) && (e.Value is double))
                    {
                        double dValue = (double)e.Value;
                        // The checks run from high to low, so 50.0 still formats as "50.0" and
                        // only values such as 50.01 become "HH.H".
                        if (dValue > 50)
                        {
                            tmpTEMP = "HH.H";
                        }
                        else if (dValue > 1)
                        {
                            // Rounds to one decimal in the current culture, so 23.46 shows 23.5,
                            // or 23,5 where the comma is the decimal separator.
                            tmpTEMP = dValue.ToString("0.0");
                        }
                        else if (dValue != 0)
                        {
                            // Reached for values of 1 and below other than 0, so 1.0, 0.5 and
                            // negative readings all show "LL.L". NaN also lands here, because
                            // every comparison with NaN is false except !=.
                            tmpTEMP = "LL.L";
                        }
                    }
                    e.Value = tmpTEMP;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("SignalLevel"))
                {
                    String tmpSignal = String.Empty;
                    if ((e.Value != null) && (e.Value is ushort))
                    {
                        ushort dValue = (ushort)e.Value;
                        // 0xFFFF (65535) shows blank; every other value, including 0, shows as
                        // plain decimal text.
                        if (dValue != 0xFFFF)
                        {
                            tmpSignal = dValue.ToString();
                        }
                    }
                    e.Value = tmpSignal;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("IsDuplicate"))
                {
                    String tmpSignal = String.Empty;
                    if ((e.Value != null) && (e.Value is bool))
                    {
                        // Only true shows "Yes"; false shows blank, so the column reads as a flag
                        // rather than Yes/No.
                        if ((bool)e.Value)
                        {
                            tmpSignal = "Yes";
                        }
                    }
                    e.Value = tmpSignal;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("GPSLongitude"))
                {
                    // Longitude and latitude share one rule: decimals from -360 to 360 are shown
                    // with an explicit sign, and anything beyond that range or not a decimal shows
                    // blank.
                    String tmpGPS = String.Empty;
                    if ((e.Value != null) && (e.Value is decimal))
                    {
                        decimal dValue = (decimal)e.Value;
                        if (dValue == 0)
                        {
                            // Zero gets no sign. decimal.ToString keeps the value's stored scale,
                            // so a zero stored as 0.000000 shows all its zeros.
                            tmpGPS = dValue.ToString();
                        }
                        else if ((dValue > 0) && (dValue <= 360))
                        {
                            // Prefixing the char '+' gives text such as "+12.5" for 12.5. Negative
                            // values already carry their '-' and pass through unchanged.
                            tmpGPS = '+' + dValue.ToString();
                        }
                        else if ((dValue < 0) && (dValue >= -360))
                        {
                            tmpGPS = dValue.ToString();
                        }
                    }
                    e.Value = tmpGPS;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("GPSLatitude"))
                {
                    // Same range and sign handling as the longitude branch above, including the
                    // ±360 bounds.
                    String tmpGPS = String.Empty;
                    if ((e.Value != null) && (e.Value is decimal))
                    {
                        decimal dValue = (decimal)e.Value;
                        if (dValue == 0)
                        {
                            tmpGPS = dValue.ToString();
                        }
                        else if ((dValue > 0) && (dValue <= 360))
                        {
                            tmpGPS = '+' + dValue.ToString();
                        }
                        else if ((dValue < 0) && (dValue >= -360))
                        {
                            tmpGPS = dValue.ToString();
                        }
                    }
                    e.Value = tmpGPS;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Contains("CustColumn"))
                {
                    // Any column whose name contains the marker text shows its string value as it
                    // is; non-string values, numbers included, show blank. Because this test comes
                    // last, a column that matched an exact name above never reaches it.
                    String tmpCust = String.Empty;
                    if ((e.Value != null) && (e.Value is String))
                    {
                        tmpCust = (String)e.Value;
                    }
                    e.Value = tmpCust;
                    e.FormattingApplied = true;
                }
                else
                {
                    // Unrecognised columns keep their raw e.Value and are left to the grid's own
                    // formatting.
                    e.FormattingApplied = false;
                }
            }
            catch
            {
                // Each branch writes e.Value only as one of its last two statements, so an
                // exception raised before that point keeps the raw value in e.Value.
                e.FormattingApplied = false;
            }
        }

        /// <summary>
        /// Formats cells for the lookup grid. Only the two tag ID columns are converted, using the
        /// same tTagClass text as the scan-in grid but without the bit-56 colouring or the
        /// empty-text check.
        /// </summary>
        public static void FormatCell_Lookup(DataGridView AGridView, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (AGridView.Columns[e.ColumnIndex].Name.Equals("HEXTagID"))
                {
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        // A null or non-ulong value shows blank.
                        tmpID = tTagClass.DoTagIDToStr((ulong)e.Value, tTagClass.tTagDisplayFormat.HEX);
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else
                {
                    e.FormattingApplied = false;
                }

                if (AGridView.Columns[e.ColumnIndex].Name.Equals("DECTagID"))
                {
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        // Same conversion as the hex column, in decimal form; a null or non-ulong
                        // value again shows blank.
                        tmpID = tTagClass.DoTagIDToStr((ulong)e.Value, tTagClass.tTagDisplayFormat.DEC);
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else
                {
                    e.FormattingApplied = false;
                }
            }
            catch
            {
                e.FormattingApplied = false;
            }
        }

        /// <summary>
        /// Formats cells for the download grid. It takes the same DateTimeFormat and
        /// AntennaIDFormat settings as FormatCell_ScanIn and applies the same rules to the shared
        /// columns. It adds download date and time columns and has no custom-column branch.
        /// </summary>
        public static void FormatCell_Download(DataGridView AGridView, DataGridViewCellFormattingEventArgs e, int DateTimeFormat, int AntennaIDFormat)
        {
            try
            {
                if (AGridView.Columns[e.ColumnIndex].Name.Equals("ScanDate"))
                {
                    // Same blanking and date patterns as the scan-in handler; a DateTimeFormat
                    // other than 0, 1 or 2 gives an empty cell.
                    String tmpDate = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            switch (DateTimeFormat)
                            {
                                case 1: tmpDate = dtValue.ToString("dd/MM/yyyy"); break;
                                case 0: tmpDate = dtValue.ToString("MM/dd/yyyy"); break;
                                case 2: tmpDate = dtValue.ToString("yyyy/MM/dd"); break;
                            }
                        }
                    }
                    e.Value = tmpDate;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("ScanTime"))
                {
                    String tmpTime = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            // Keeps milliseconds, unlike the download time column below.
                            tmpTime = dtValue.ToString("HH:mm:ss.fff");
                        }
                    }
                    e.Value = tmpTime;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("DownloadDate"))
                {
                    // Download dates follow the same DateTimeFormat setting as scan dates, so both
                    // columns read alike.
                    String tmpDate = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            switch (DateTimeFormat)
                            {
                                case 1: tmpDate = dtValue.ToString("dd/MM/yyyy"); break;
                                case 0: tmpDate = dtValue.ToString("MM/dd/yyyy"); break;
                                case 2: tmpDate = dtValue.ToString("yyyy/MM/dd"); break;
                            }
                        }
                    }
                    e.Value = tmpDate;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("DownloadTime"))
                {
                    String tmpTime = String.Empty;
                    if ((e.Value != null) && (e.Value is System.DateTime))
                    {
                        DateTime dtValue = (DateTime)e.Value;
                        if (!dtValue.Equals(System.DateTime.MinValue))
                        {
                            // Seconds precision only, so a time of 14:30:00.007 shows as 14:30:00.
                            tmpTime = dtValue.ToString("HH:mm:ss");
                        }
                    }
                    e.Value = tmpTime;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("ReaderID") || AGridView.Columns[e.ColumnIndex].Name.Equals("AntennaID"))
                {
                    // Zero or a non-byte value shows blank; format 1 gives three-digit decimal,
                    // and any other format gives two-digit hex.
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is byte))
                    {
                        byte bValue = (byte)e.Value;
                        if (bValue != 0)
                        {
                            if (AntennaIDFormat == 1)
                            {
                                tmpID = bValue.ToString("D3");
                            }
                            else
                            {
                                tmpID = bValue.ToString("X2");
                            }
                        }
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("HEXTagID"))
                {
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        ulong nValue = (ulong)e.Value;
                        tmpID = tTagClass.DoTagIDToStr(nValue, tTagClass.tTagDisplayFormat.HEX);
                        if (tmpID.Length > 0)
                        {
                            // Same bit-56 colouring as in the scan-in grid, choosing between the
                            // selection and normal background by the row's selection state.
                            if (AGridView.SelectedRows.Contains(AGridView.Rows[e.RowIndex]))
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkRed;
                                }
                            }
                            else
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                                }
                            }
                        }
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("DECTagID"))
                {
                    String tmpID = String.Empty;
                    if ((e.Value != null) && (e.Value is ulong))
                    {
                        ulong nValue = (ulong)e.Value;
                        tmpID = tTagClass.DoTagIDToStr(nValue, tTagClass.tTagDisplayFormat.DEC);
                        if (tmpID.Length > 0)
                        {
                            if (AGridView.SelectedRows.Contains(AGridView.Rows[e.RowIndex]))
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.SelectionBackColor = System.Drawing.Color.DarkRed;
                                }
                            }
                            else
                            {
                                if ((nValue & 0x0100000000000000UL) != 0UL)
                                {
                                    e.CellStyle.BackColor = System.Drawing.Color.LightCoral;
                                }
                            }
                        }
                    }
                    e.Value = tmpID;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("Temperature"))
                {
                    String tmpTEMP = String.Empty;
                    if ((e.Value != null) && (e.Value is double))
                    {
                        double dValue = (double)e.Value;
                        // Same temperature bands as the scan-in handler: above 50 "HH.H", above 1
                        // one decimal, 0 blank, otherwise "LL.L".
                        if (dValue > 50)
                        {
                            tmpTEMP = "HH.H";
                        }
                        else if (dValue > 1)
                        {
                            tmpTEMP = dValue.ToString("0.0");
                        }
                        else if (dValue != 0)
                        {
                            tmpTEMP = "LL.L";
                        }
                    }
                    e.Value = tmpTEMP;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("SignalLevel"))
                {
                    String tmpSignal = String.Empty;
                    if ((e.Value != null) && (e.Value is ushort))
                    {
                        ushort dValue = (ushort)e.Value;
                        // 0xFFFF shows blank, as in the scan-in grid.
                        if (dValue != 0xFFFF)
                        {
                            tmpSignal = dValue.ToString();
                        }
                    }
                    e.Value = tmpSignal;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("IsDuplicate"))
                {
                    String tmpSignal = String.Empty;
                    if ((e.Value != null) && (e.Value is bool))
                    {
                        // true shows "Yes"; false or a non-bool value shows blank.
                        if ((bool)e.Value)
                        {
                            tmpSignal = "Yes";
                        }
                    }
                    e.Value = tmpSignal;
                    e.FormattingApplied = true;
                }

                if (AGridView.Columns[e.ColumnIndex].Name.Equals("GPSLongitude"))
                {
                    // Coordinates: zero shows without a sign, values in (0, 360] get '+', values
                    // in [-360, 0) show as they are, and anything else shows blank.
                    String tmpGPS = String.Empty;
                    if ((e.Value != null) && (e.Value is decimal))
                    {
                        decimal dValue = (decimal)e.Value;
                        if (dValue == 0)
                        {
                            tmpGPS = dValue.ToString();
                        }
                        else if ((dValue > 0) && (dValue <= 360))
                        {
                            tmpGPS = '+' + dValue.ToString();
                        }
                        else if ((dValue < 0) && (dValue >= -360))
                        {
                            tmpGPS = dValue.ToString();
                        }
                    }
                    e.Value = tmpGPS;
                    e.FormattingApplied = true;
                }
                else if (AGridView.Columns[e.ColumnIndex].Name.Equals("GPSLatitude"))
                {
                    String tmpGPS = String.Empty;
                    if ((e.Value != null) && (e.Value is decimal))
                    {
                        decimal dValue = (decimal)e.Value;
                        if (dValue == 0)
                        {
                            tmpGPS = dValue.ToString();
                        }
                        else if ((dValue > 0) && (dValue <= 360))
                        {
                            tmpGPS = '+' + dValue.ToString();
                        }
                        else if ((dValue < 0) && (dValue >= -360))
                        {
                            tmpGPS = dValue.ToString();
                        }
                    }
                    e.Value = tmpGPS;
                    e.FormattingApplied = true;
                }
                else
                {
                    e.FormattingApplied = false;
                }
            }
            catch
            {
                e.FormattingApplied = false;
            }
        }

        /// <summary>
        /// Formats one value outside a paint. It builds event arguments for column AColumnIndex,
        /// row 0, a null desired type and a fresh style, runs the scan-in handler, and returns the
        /// resulting text. Row 0 is used by the tag ID branches for the selection check, so with an
        /// empty grid those branches can throw inside the handler and leave the raw ulong in
        /// e.Value.
        /// </summary>
        public static String FormatDatabaseValue_ScanIn(DataGridView AGridView, object ADataBaseValue, int AColumnIndex, int ADateTimeFormat, int AAntennaIDFormat)
        {
            try
            {
                // The style object is local, so any colour the handler writes to it is discarded;
                // only the text comes back.
                DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(AColumnIndex, 0, ADataBaseValue, null, new DataGridViewCellStyle());
                FormatCell_ScanIn(AGridView, e, ADateTimeFormat, AAntennaIDFormat);
                // Every branch that completes stores a string, so the cast succeeds. If the
                // handler fell through or failed and the raw value is not a string, the cast
                // throws and the catch returns an empty string. A raw null in an unrecognised
                // column is returned as null.
                return (String)e.Value;
            }
            catch 
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Lookup version of the method above. A non-tag column returns the raw value if it is a
        /// string, null if it was null, and empty text otherwise.
        /// </summary>
        public static String FormatDatabaseValue_Lookup(DataGridView AGridView, object ADataBaseValue, int AColumnIndex)
        {
            try
            {
                DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(AColumnIndex, 0, ADataBaseValue, null, new DataGridViewCellStyle());
                FormatCell_Lookup(AGridView, e);
                return (String)e.Value;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Download version. The same row-0 selection check and string cast apply, and colours
        /// written to the temporary style are discarded.
        /// </summary>
        public static String FormatDatabaseValue_Download(DataGridView AGridView, object ADataBaseValue, int AColumnIndex, int ADateTimeFormat, int AAntennaIDFormat)
        {
            try
            {
                DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(AColumnIndex, 0, ADataBaseValue, null, new DataGridViewCellStyle());
                FormatCell_Download(AGridView, e, ADateTimeFormat, AAntennaIDFormat);
                return (String)e.Value;
            }
            catch
            {
                return String.Empty;
            }
        }
    }
}
