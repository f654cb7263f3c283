// Stand-ins for the maker's COM dialogs that draw a fixed-width layout over the file, build a query
// visually, and show a table's properties. These dialogs are not rebuilt: the layout and query dialogs
// answer as cancelled (nothing changes), the properties dialog names the table only.
using System.Collections.Generic;
using System.Windows.Forms;

namespace dfgDialogsCOMLib
{
    public interface AdvancedDialog
    {
        string FileName { get; set; }
        int SkipRows { get; set; }
        int RecordLength { get; set; }
        int Encoding { get; set; }
        bool UseBOM { get; set; }
        void AddFieldInfo(int startPos, int length);
        bool ShowDialog();
        int FieldCount { get; }
        string get_fieldType(int index);
        int get_fieldStartPos(int index);
        int get_fieldLength(int index);
    }

    public class AdvancedDialogClass : AdvancedDialog
    {
        private readonly List<int[]> fields = new List<int[]>();

        public string FileName { get; set; } = "";
        public int SkipRows { get; set; }
        public int RecordLength { get; set; }
        public int Encoding { get; set; } = -1;
        public bool UseBOM { get; set; }
        public void AddFieldInfo(int startPos, int length) { fields.Add(new[] { startPos, length }); }
        public bool ShowDialog() { return false; }
        public int FieldCount { get { return fields.Count; } }
        public string get_fieldType(int index) { return "String"; }
        public int get_fieldStartPos(int index) { return fields[index][0]; }
        public int get_fieldLength(int index) { return fields[index][1]; }
    }

    public class QueryBuilderDialog
    {
        public string QueryText { get; set; } = "";
        public void SetConnectStringDirect(string connectString) { }
        /// <summary>1 when a query was built; the stand-in builds none.</summary>
        public int ShowQueryBuilderDialog() { return 0; }
    }

    public interface ITablePropDialog
    {
        string DSNName { get; set; }
        string SchemaName { get; set; }
        string TableName { get; set; }
        bool GARRETRADataSet { get; set; }
        uint StepEngine { get; set; }
        void ShowTablePropertiesDialog();
    }

    public class TablePropDialog : ITablePropDialog
    {
        public string DSNName { get; set; } = "";
        public string SchemaName { get; set; } = "";
        public string TableName { get; set; } = "";
        public bool GARRETRADataSet { get; set; }
        public uint StepEngine { get; set; }

        public void ShowTablePropertiesDialog()
        {
            string name = SchemaName.Length > 0 ? SchemaName + "." + TableName : TableName;
            MessageBox.Show("Table: " + name + "\nData source: " + DSNName, "Table Properties");
        }
    }

    public class TablePropDialogClass : TablePropDialog
    {
    }
}
