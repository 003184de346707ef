// Stand-in for the COM interop types of host programs not on these machines (MS Excel, MS Access / ADO):
// only the members the program calls, so it compiles. The objects come from COM activation at run time,
// which fails where the host is absent, and the program reports that itself.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Range ActiveCell { get; }
        Workbook ActiveWorkbook { get; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
    }

    public interface Range
    {
        object Value2 { get; set; }
        Range get_Offset(object RowOffset, object ColumnOffset);
        object Select();
    }
}

namespace ADODB
{
    public interface Connection
    {
        void Open(string ConnectionString);
        void Close();
    }
}

namespace ADOX
{
    public enum DataTypeEnum
    {
        adVarWChar = 202
    }

    public interface Catalog
    {
        object ActiveConnection { get; set; }
        object Create(string ConnectString);
        Tables Tables { get; }
    }

    public interface Tables : IEnumerable
    {
        void Append(object Item);
    }

    public interface Table
    {
        string Name { get; set; }
        Columns Columns { get; }
    }

    public interface Columns
    {
        void Append(object Item, DataTypeEnum Type, int DefinedSize);
    }
}
