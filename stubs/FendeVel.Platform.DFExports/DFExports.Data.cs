// Stand-in for the native platform layer (DFExports): the data sources of the engine, handed on to this
// machine's ODBC driver manager (data source names) and to System.Data.Odbc (connections and queries).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using System.Text;

namespace FendeVel.Platform
{
    public static partial class DFExports
    {
        private const short SQL_HANDLE_ENV = 1;
        private const int SQL_ATTR_ODBC_VERSION = 200;
        private const short SQL_FETCH_NEXT = 1;
        private const short SQL_NO_DATA = 100;

        [DllImport("odbc32.dll")]
        private static extern short SQLAllocHandle(short handleType, IntPtr inputHandle, out IntPtr outputHandle);

        [DllImport("odbc32.dll")]
        private static extern short SQLSetEnvAttr(IntPtr environment, int attribute, IntPtr value, int length);

        [DllImport("odbc32.dll", CharSet = CharSet.Unicode)]
        private static extern short SQLDataSourcesW(IntPtr environment, short direction, StringBuilder name, short nameMax,
            out short nameLength, StringBuilder description, short descriptionMax, out short descriptionLength);

        [DllImport("odbc32.dll")]
        private static extern short SQLFreeHandle(short handleType, IntPtr handle);

        /// <summary>The ODBC data sources of this machine: names, and their drivers as descriptions.</summary>
        public static bool GetDataSources(List<string> names, List<string> descriptions, out string errMessage)
        {
            errMessage = "";
            IntPtr environment;
            try
            {
                if (SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out environment) < 0)
                {
                    errMessage = "The ODBC driver manager could not be started.";
                    return false;
                }
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                errMessage = "No ODBC driver manager is installed: " + ex.Message;
                return false;
            }
            try
            {
                SQLSetEnvAttr(environment, SQL_ATTR_ODBC_VERSION, new IntPtr(3), 0);
                StringBuilder name = new StringBuilder(256);
                StringBuilder description = new StringBuilder(512);
                short nameLength, descriptionLength;
                while (true)
                {
                    short result = SQLDataSourcesW(environment, SQL_FETCH_NEXT, name, (short)name.Capacity, out nameLength,
                        description, (short)description.Capacity, out descriptionLength);
                    if (result == SQL_NO_DATA)
                        return true;
                    if (result < 0)
                    {
                        errMessage = "The ODBC data sources could not be listed.";
                        return false;
                    }
                    names.Add(name.ToString());
                    descriptions.Add(description.ToString());
                }
            }
            finally
            {
                SQLFreeHandle(SQL_HANDLE_ENV, environment);
            }
        }

        /// <summary>Opens and closes a connection, to see that connectString reaches its data source.</summary>
        public static bool TestConnect(string connectString, out string errMessage)
        {
            errMessage = "";
            try
            {
                using (OdbcConnection connection = new OdbcConnection(connectString))
                    connection.Open();
                return true;
            }
            catch (Exception ex) when (ex is OdbcException || ex is ArgumentException || ex is InvalidOperationException)
            {
                errMessage = ex.Message;
                return false;
            }
        }

        /// <summary>The column names of the result of sql, without reading its rows.</summary>
        public static bool GetColumnNames(string connectString, string sql, List<string> names, out string errMessage)
        {
            errMessage = "";
            try
            {
                using (OdbcConnection connection = new OdbcConnection(connectString))
                using (OdbcCommand command = new OdbcCommand(sql, connection))
                {
                    connection.Open();
                    using (OdbcDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                            names.Add(reader.GetName(i));
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is OdbcException || ex is ArgumentException || ex is InvalidOperationException)
            {
                errMessage = ex.Message;
                return false;
            }
        }

        /// <summary>Reads the values of one column of the result of sql (null values as null), at most maxRows when above 0.</summary>
        public static bool ReadColumn(string connectString, string sql, string column, int maxRows, List<string> values, out string errMessage)
        {
            errMessage = "";
            try
            {
                using (OdbcConnection connection = new OdbcConnection(connectString))
                using (OdbcCommand command = new OdbcCommand(sql, connection))
                {
                    connection.Open();
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        int ordinal = reader.GetOrdinal(column);
                        while ((maxRows <= 0 || values.Count < maxRows) && reader.Read())
                            values.Add(reader.IsDBNull(ordinal) ? null : Convert.ToString(reader.GetValue(ordinal), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is OdbcException || ex is ArgumentException || ex is InvalidOperationException || ex is IndexOutOfRangeException)
            {
                errMessage = ex.Message;
                return false;
            }
        }
    }
}
