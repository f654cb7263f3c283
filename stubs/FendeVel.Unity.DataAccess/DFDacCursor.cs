// Stand-in for the native data access layer's cursor: rows of a catalog call (read in full), or an open
// System.Data.Odbc reader for a SELECT. Columns are addressed from 0.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;

namespace FendeVel.Unity.DataAccess
{
    public class DFDacCursor : IDFDacCursor
    {
        private readonly List<string[]> rows;
        private readonly string[] names;
        private int position = -1;
        private OdbcDataReader reader;
        private OdbcCommand command;
        private OdbcConnection ownConnection;

        internal DFDacCursor(string[] names, List<string[]> rows)
        {
            this.rows = rows;
            if (names == null)
            {
                names = new string[rows.Count > 0 ? rows[0].Length : 0];
                for (int i = 0; i < names.Length; i++)
                    names[i] = "COLUMN" + (i + 1);
            }
            this.names = names;
        }

        internal DFDacCursor(OdbcCommand command, OdbcDataReader reader, OdbcConnection ownConnection)
        {
            this.command = command;
            this.reader = reader;
            this.ownConnection = ownConnection;
            names = new string[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
                names[i] = reader.GetName(i);
        }

        public CursorNextTypes Next()
        {
            if (reader != null)
            {
                try { return reader.Read() ? CursorNextTypes.OK : CursorNextTypes.EOF; }
                catch (OdbcException e) { throw DFDataAccessException.From(e); }
            }
            if (rows == null || position + 1 >= rows.Count)
            {
                position = rows == null ? -1 : rows.Count;
                return CursorNextTypes.EOF;
            }
            position++;
            return CursorNextTypes.OK;
        }

        public int GetColumnCount() { return names.Length; }

        public string GetColumnName(int index) { return names[index]; }

        public bool IsNull(int index)
        {
            if (reader != null)
                return reader.IsDBNull(index);
            return Current()[index] == null;
        }

        /// <summary>Text of a column; "" for SQL NULL.</summary>
        public string GetStringValue(int index)
        {
            if (reader != null)
            {
                if (reader.IsDBNull(index))
                    return "";
                object v = reader.GetValue(index);
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            return Current()[index] ?? "";
        }

        /// <summary>Whole-number value of a column; 0 for SQL NULL or text that is not a number.</summary>
        public int GetIntegerValue(int index)
        {
            string s = GetStringValue(index);
            int value;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            double d;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
        }

        public double GetDoubleValue(int index)
        {
            double d;
            return double.TryParse(GetStringValue(index), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
        }

        public bool GetBooleanValue(int index)
        {
            string s = GetStringValue(index).Trim();
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("t", StringComparison.OrdinalIgnoreCase);
        }

        public DateTime GetDateTimeValue(int index)
        {
            if (reader != null && !reader.IsDBNull(index) && reader.GetValue(index) is DateTime)
                return (DateTime)reader.GetValue(index);
            DateTime d;
            return DateTime.TryParse(GetStringValue(index), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }

        public object GetValue(int index)
        {
            if (reader != null)
                return reader.GetValue(index);
            return (object)Current()[index] ?? DBNull.Value;
        }

        /// <summary>Kind of a column: from the reader's field type for a SELECT, text for catalog rows.</summary>
        public DFDataTypes GetDFDataType(int index)
        {
            if (reader == null)
                return DFDataTypes.String;
            Type t = reader.GetFieldType(index);
            if (t == typeof(bool)) return DFDataTypes.Boolean;
            if (t == typeof(DateTime)) return DFDataTypes.DateTime;
            if (t == typeof(short) || t == typeof(int) || t == typeof(long) || t == typeof(byte)) return DFDataTypes.Integer;
            if (t == typeof(float)) return DFDataTypes.Float;
            if (t == typeof(double) || t == typeof(decimal)) return DFDataTypes.Double;
            if (t == typeof(byte[])) return DFDataTypes.Binary;
            return DFDataTypes.String;
        }

        private string[] Current()
        {
            if (rows == null || position < 0 || position >= rows.Count)
                throw new DFDataAccessException("The cursor is not on a row");
            string[] row = rows[position];
            return row;
        }

        public void Dispose()
        {
            if (reader != null) { reader.Dispose(); reader = null; }
            if (command != null) { command.Dispose(); command = null; }
            if (ownConnection != null) { ownConnection.Dispose(); ownConnection = null; }
        }
    }
}
