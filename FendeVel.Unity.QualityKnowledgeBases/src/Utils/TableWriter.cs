/*
 * Writes a DataTable to a comma-separated file: a header of column names, then one line per row,
 * with fields joined by commas and no trailing comma. Each field passes through
 * ConvertToCSVString, which doubles embedded quotes and wraps string-typed values, or any value
 * that holds a comma, in quotes. The parameterless overload first asks for a path with a save
 * dialog.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace FendeVel.Unity.QualityKnowledgeBases.Utils
{
    public class TableWriter
    {
        private DataTable table;
        public TableWriter(DataTable tbl)
        {
            table = tbl;
        }

        public void WriteToCSVFile(string path)
        {
            // Opening the writer this way overwrites any existing file at path.
            StreamWriter sw = new StreamWriter(path);
            DataColumnCollection dcc = table.Columns;

            int count = dcc.Count;
            for (int i = 0; i < count; i++)
            {
                // Column names go through the string overload, so every non-empty header is
                // quoted.
                sw.Write(ConvertToCSVString(dcc[i].ColumnName));
                if (i != count - 1)
                {
                    sw.Write(Delimiter);
                }
            }

            sw.WriteLine();

            foreach (DataRow row in table.Rows)
            {
                // A null cell is DBNull, whose ToString is empty, so it becomes the same empty
                // unquoted field as an empty string.
                for (int i = 0; i < count; i++)
                {
                    //When row value is empty or NULL, Ignore it;
                    sw.Write(
                        ConvertToCSVString(row[dcc[i]].ToString(), dcc[i].DataType));
                    if (i != count - 1)
                    {
                        sw.Write(Delimiter);
                    }
                }
                sw.WriteLine();
            }

            sw.Close();
        }

        public void WriteToCSVFile()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.CheckFileExists = false;
            dlg.DefaultExt = ".csv";
            dlg.Filter =
                "CSV files(*.csv)|*.csv";
            dlg.Title = "Export to CSV";

            // Cancelling the dialog writes nothing.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                WriteToCSVFile(dlg.FileName);
            }
        }

        private string ConvertToCSVString(string str)
        {
            return ConvertToCSVString(str, typeof(string));
        }

        private string ConvertToCSVString(string str, Type type)
        {
            StringBuilder sb = new StringBuilder();

            // An empty or null value produces an empty field, unquoted even in a string column.
            if (!String.IsNullOrEmpty(str))
            {
                // Example: He said "hi" in a string column becomes "He said ""hi""", while 42 in
                // an int column stays 42.
                sb.Append(str.Replace("\"", "\"\""));

                // String columns are quoted; other types are written bare unless the value
                // holds the delimiter, in which case it is quoted too.
                if (type == typeof(string) || str.Contains(Delimiter))
                {
                    sb.Insert(0, "\"");
                    sb.Append("\"");
                }
            }

            return sb.ToString();
        }

        private string Delimiter
        {
            get
            {
                return ",";
            }
        }
    }
}
