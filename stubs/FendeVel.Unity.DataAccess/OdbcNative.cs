// Stand-in for the native data access layer: the few ODBC calls that System.Data.Odbc does not offer
// (catalog functions, DSN enumeration, DSN registration). odbc32.dll/odbccp32.dll on Windows; under Mono
// the dll map in FendeVel.Unity.DataAccess.dll.config points them at unixODBC (libodbc.so.2, libodbcinst.so.2).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace FendeVel.Unity.DataAccess
{
    internal static class OdbcNative
    {
        private const string Odbc = "odbc32.dll";
        private const string OdbcInst = "odbccp32.dll";

        internal const short SQL_HANDLE_ENV = 1, SQL_HANDLE_DBC = 2, SQL_HANDLE_STMT = 3;
        internal const short SQL_SUCCESS = 0, SQL_SUCCESS_WITH_INFO = 1, SQL_NO_DATA = 100;
        internal const short SQL_NTS = -3;
        internal const short SQL_C_WCHAR = -8;
        internal const int SQL_ATTR_ODBC_VERSION = 200, SQL_ATTR_CURRENT_CATALOG = 109;
        internal const ushort SQL_FETCH_NEXT = 1, SQL_FETCH_FIRST = 2;
        internal const ushort SQL_DRIVER_NOPROMPT = 0;
        internal const ushort SQL_DBMS_NAME = 17, SQL_IDENTIFIER_QUOTE_CHAR = 29;

        [DllImport(Odbc)] private static extern short SQLAllocHandle(short type, IntPtr input, out IntPtr output);
        [DllImport(Odbc)] private static extern short SQLFreeHandle(short type, IntPtr handle);
        [DllImport(Odbc)] private static extern short SQLSetEnvAttr(IntPtr env, int attr, IntPtr value, int length);
        [DllImport(Odbc)] private static extern short SQLDisconnect(IntPtr dbc);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLDriverConnectW(IntPtr dbc, IntPtr hwnd, string inStr, short inLen, StringBuilder outStr, short outMax, out short outLen, ushort completion);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLDataSourcesW(IntPtr env, ushort direction, StringBuilder name, short nameMax, out short nameLen, StringBuilder desc, short descMax, out short descLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLGetDiagRecW(short type, IntPtr handle, short rec, StringBuilder state, out int native, StringBuilder msg, short msgMax, out short msgLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLGetInfoW(IntPtr dbc, ushort infoType, StringBuilder value, short max, out short len);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLSetConnectAttrW(IntPtr dbc, int attr, string value, int len);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLTablesW(IntPtr stmt, string cat, short catLen, string sch, short schLen, string tab, short tabLen, string type, short typeLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLColumnsW(IntPtr stmt, string cat, short catLen, string sch, short schLen, string tab, short tabLen, string col, short colLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLPrimaryKeysW(IntPtr stmt, string cat, short catLen, string sch, short schLen, string tab, short tabLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLForeignKeysW(IntPtr stmt, string pkCat, short pkCatLen, string pkSch, short pkSchLen, string pkTab, short pkTabLen,
            string fkCat, short fkCatLen, string fkSch, short fkSchLen, string fkTab, short fkTabLen);
        [DllImport(Odbc, CharSet = CharSet.Unicode)]
        private static extern short SQLStatisticsW(IntPtr stmt, string cat, short catLen, string sch, short schLen, string tab, short tabLen, ushort unique, ushort reserved);
        [DllImport(Odbc)] private static extern short SQLNumResultCols(IntPtr stmt, out short count);
        [DllImport(Odbc)] private static extern short SQLFetch(IntPtr stmt);
        [DllImport(Odbc)] private static extern short SQLGetData(IntPtr stmt, ushort col, short targetType, byte[] buffer, IntPtr bufLen, out IntPtr indicator);

        [DllImport(OdbcInst, CharSet = CharSet.Unicode)] private static extern bool SQLWriteDSNToIniW(string dsn, string driver);
        [DllImport(OdbcInst, CharSet = CharSet.Unicode)] private static extern bool SQLRemoveDSNFromIniW(string dsn);
        [DllImport(OdbcInst, CharSet = CharSet.Unicode)] private static extern bool SQLWritePrivateProfileStringW(string section, string key, string value, string file);
        [DllImport(OdbcInst, CharSet = CharSet.Unicode)]
        private static extern int SQLGetPrivateProfileStringW(string section, string key, string def, StringBuilder buffer, int size, string file);

        private static IntPtr NewEnv()
        {
            IntPtr env;
            if (!Ok(SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out env)))
                throw new DFDataAccessException("Unable to allocate an ODBC environment");
            SQLSetEnvAttr(env, SQL_ATTR_ODBC_VERSION, new IntPtr(3), 0);
            return env;
        }

        internal static bool Ok(short rc) { return rc == SQL_SUCCESS || rc == SQL_SUCCESS_WITH_INFO; }

        private static short Len(string s) { return s == null ? (short)0 : SQL_NTS; }

        /// <summary>Registered ODBC DSNs: name and driver description, user DSNs first.</summary>
        internal static List<KeyValuePair<string, string>> DataSources()
        {
            var list = new List<KeyValuePair<string, string>>();
            IntPtr env = NewEnv();
            try
            {
                var name = new StringBuilder(256);
                var desc = new StringBuilder(512);
                short nl, dl;
                ushort dir = SQL_FETCH_FIRST;
                while (Ok(SQLDataSourcesW(env, dir, name, (short)name.Capacity, out nl, desc, (short)desc.Capacity, out dl)))
                {
                    list.Add(new KeyValuePair<string, string>(name.ToString(), desc.ToString()));
                    dir = SQL_FETCH_NEXT;
                }
            }
            finally { SQLFreeHandle(SQL_HANDLE_ENV, env); }
            return list;
        }

        internal static string GetDsnAttribute(string dsn, string key)
        {
            var sb = new StringBuilder(1024);
            SQLGetPrivateProfileStringW(dsn, key, "", sb, sb.Capacity, "odbc.ini");
            return sb.ToString();
        }

        internal static bool WriteDsn(string dsn, string driver, IDictionary<string, string> attributes)
        {
            if (!SQLWriteDSNToIniW(dsn, driver))
                return false;
            foreach (var kv in attributes)
                SQLWritePrivateProfileStringW(dsn, kv.Key, kv.Value, "odbc.ini");
            return true;
        }

        internal static bool RemoveDsn(string dsn) { return SQLRemoveDSNFromIniW(dsn); }

        /// <summary>A native connection handle for catalog calls.</summary>
        internal sealed class Connection : IDisposable
        {
            private IntPtr env, dbc;

            internal Connection(string connectString)
            {
                env = NewEnv();
                SQLAllocHandle(SQL_HANDLE_DBC, env, out dbc);
                var outStr = new StringBuilder(1024);
                short outLen;
                short rc = SQLDriverConnectW(dbc, IntPtr.Zero, connectString, SQL_NTS, outStr, (short)outStr.Capacity, out outLen, SQL_DRIVER_NOPROMPT);
                if (!Ok(rc))
                {
                    var ex = Error(SQL_HANDLE_DBC, dbc);
                    Dispose();
                    throw ex;
                }
            }

            internal string GetInfo(ushort type)
            {
                var sb = new StringBuilder(256);
                short len;
                return Ok(SQLGetInfoW(dbc, type, sb, (short)(sb.Capacity * 2), out len)) ? sb.ToString() : "";
            }

            internal bool SetCatalog(string catalog)
            {
                return Ok(SQLSetConnectAttrW(dbc, SQL_ATTR_CURRENT_CATALOG, catalog, SQL_NTS));
            }

            internal List<string[]> Tables(string cat, string sch, string tab, string type)
            {
                return Run(s => SQLTablesW(s, cat, Len(cat), sch, Len(sch), tab, Len(tab), type, Len(type)));
            }

            internal List<string[]> Columns(string cat, string sch, string tab)
            {
                return Run(s => SQLColumnsW(s, cat, Len(cat), sch, Len(sch), tab, Len(tab), null, 0));
            }

            internal List<string[]> PrimaryKeys(string cat, string sch, string tab)
            {
                return Run(s => SQLPrimaryKeysW(s, cat, Len(cat), sch, Len(sch), tab, Len(tab)));
            }

            internal List<string[]> ForeignKeys(string pkCat, string pkSch, string pkTab, string fkCat, string fkSch, string fkTab)
            {
                return Run(s => SQLForeignKeysW(s, pkCat, Len(pkCat), pkSch, Len(pkSch), pkTab, Len(pkTab), fkCat, Len(fkCat), fkSch, Len(fkSch), fkTab, Len(fkTab)));
            }

            internal List<string[]> Statistics(string cat, string sch, string tab, ushort unique, ushort reserved)
            {
                return Run(s => SQLStatisticsW(s, cat, Len(cat), sch, Len(sch), tab, Len(tab), unique, reserved));
            }

            /// <summary>Runs one catalog function and reads every row, every column as text (null for SQL NULL).</summary>
            private List<string[]> Run(Func<IntPtr, short> call)
            {
                IntPtr stmt;
                if (!Ok(SQLAllocHandle(SQL_HANDLE_STMT, dbc, out stmt)))
                    throw Error(SQL_HANDLE_DBC, dbc);
                try
                {
                    if (!Ok(call(stmt)))
                        throw Error(SQL_HANDLE_STMT, stmt);
                    short cols;
                    SQLNumResultCols(stmt, out cols);
                    var rows = new List<string[]>();
                    var buf = new byte[8192];
                    while (Ok(SQLFetch(stmt)))
                    {
                        var row = new string[cols];
                        for (ushort c = 1; c <= cols; c++)
                        {
                            IntPtr ind;
                            if (!Ok(SQLGetData(stmt, c, SQL_C_WCHAR, buf, new IntPtr(buf.Length), out ind)))
                                continue;
                            long n = ind.ToInt64();
                            row[c - 1] = n < 0 ? null : Encoding.Unicode.GetString(buf, 0, (int)Math.Min(n, buf.Length - 2));
                        }
                        rows.Add(row);
                    }
                    return rows;
                }
                finally { SQLFreeHandle(SQL_HANDLE_STMT, stmt); }
            }

            public void Dispose()
            {
                if (dbc != IntPtr.Zero) { SQLDisconnect(dbc); SQLFreeHandle(SQL_HANDLE_DBC, dbc); dbc = IntPtr.Zero; }
                if (env != IntPtr.Zero) { SQLFreeHandle(SQL_HANDLE_ENV, env); env = IntPtr.Zero; }
            }
        }

        /// <summary>The first diagnostic record of a handle as a DFDataAccessException.</summary>
        internal static DFDataAccessException Error(short type, IntPtr handle)
        {
            var state = new StringBuilder(6);
            var msg = new StringBuilder(1024);
            int native;
            short len;
            if (!Ok(SQLGetDiagRecW(type, handle, 1, state, out native, msg, (short)msg.Capacity, out len)))
                return new DFDataAccessException("ODBC call failed");
            return DFDataAccessException.FromSqlState(state.ToString(), msg.ToString());
        }
    }
}
