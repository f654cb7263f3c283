// Stand-in for the native data access layer's connection: an open System.Data.Odbc connection for SQL,
// and a native ODBC handle for the catalog calls. Catalog cursors have the columns of the ODBC catalog
// functions (SQLTables, SQLColumns, SQLPrimaryKeys, SQLForeignKeys, SQLStatistics).
using System;
using System.Data.Odbc;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DataAccess
{
    public partial class DFConnection : IDFConnection
    {
        private readonly string connectString;
        private readonly string odbcString;
        private OdbcConnection connection;
        private OdbcNative.Connection native;

        internal DFConnection(string connectString)
        {
            this.connectString = connectString;
            odbcString = ConnectString.ForOdbc(connectString);
            connection = new OdbcConnection(odbcString);
            try { connection.Open(); }
            catch (OdbcException e)
            {
                connection.Dispose();
                throw DFDataAccessException.From(e);
            }
        }

        /// <summary>The connect string the connection was made with, credentials included.</summary>
        public string GetConnectString() { return connectString; }

        private OdbcNative.Connection Native
        {
            get
            {
                if (connection == null)
                    throw new DFDataAccessException("The connection is closed");
                if (native == null)
                    native = new OdbcNative.Connection(odbcString);
                return native;
            }
        }

        private static string Pattern(string s) { return string.IsNullOrEmpty(s) ? null : s; }

        private static DFDacCursor Rows(System.Collections.Generic.List<string[]> rows) { return new DFDacCursor(null, rows); }

        public DatabaseTypes GetDBMSType()
        {
            string name = Native.GetInfo(OdbcNative.SQL_DBMS_NAME).ToUpperInvariant();
            if (name.Contains("POSTGRES")) return DatabaseTypes.POSTGRESQL;
            if (name.Contains("ORACLE")) return DatabaseTypes.ORACLE;
            if (name.Contains("SQL SERVER")) return DatabaseTypes.SQLSERVER;
            if (name.Contains("DB2")) return DatabaseTypes.DB2;
            if (name.Contains("MYSQL") || name.Contains("MARIADB")) return DatabaseTypes.MYSQL;
            if (name.Contains("TERADATA")) return DatabaseTypes.TERADATA;
            if (name.Contains("SQLITE")) return DatabaseTypes.SQLITE;
            if (name.Contains("ACCESS")) return DatabaseTypes.ACCESS;
            if (name.Contains("SYBASE") || name.Contains("ADAPTIVE")) return DatabaseTypes.SYBASE;
            if (name.Contains("INFORMIX")) return DatabaseTypes.INFORMIX;
            if (name.Contains("NETEZZA")) return DatabaseTypes.NETEZZA;
            return DatabaseTypes.UNKNOWN;
        }

        /// <summary>The identifier quote character ("" when the driver has none).</summary>
        public string GetQuoteChar()
        {
            string q = Native.GetInfo(OdbcNative.SQL_IDENTIFIER_QUOTE_CHAR);
            return q.Trim().Length == 0 ? "" : q;
        }

        public IDFDacCursor GetCatalogList() { return Rows(Native.Tables("%", "", "", null)); }

        /// <summary>Switches the current catalog; false when the driver refuses it.</summary>
        public bool SetCurrentCatalog(string catalog)
        {
            if (string.Equals(connection.Database, catalog, StringComparison.Ordinal))
                return true;
            return Native.SetCatalog(catalog);
        }

        public IDFDacCursor GetSchemaList() { return Rows(Native.Tables("", "%", "", null)); }

        public IDFDacCursor GetTableList() { return GetTableListEx(null, null, null, null); }

        public IDFDacCursor GetTableListEx(string tableType, string catalog, string schema, string tableName)
        {
            return Rows(Native.Tables(Pattern(catalog), Pattern(schema), Pattern(tableName) ?? "%", Pattern(tableType)));
        }

        public IDFDacCursor GetTableInfo(string tableName, string schema, string catalog)
        {
            return Rows(Native.Columns(Pattern(catalog), Pattern(schema), Pattern(tableName) ?? "%"));
        }

        public DFTableDef GetTableDef(string tableName, string schema, string catalog)
        {
            return new DFTableDef(tableName, schema, catalog, Native.Columns(Pattern(catalog), Pattern(schema), tableName));
        }

        public IDFDacCursor GetPrimaryKeys(string tableName, string schema, string catalog)
        {
            return Rows(Native.PrimaryKeys(Pattern(catalog), Pattern(schema), tableName));
        }

        /// <summary>Keys of other tables that point to this one (toTable), or this table's keys to others.</summary>
        public IDFDacCursor GetForeignKeys(string tableName, string schema, string catalog, bool toTable)
        {
            if (toTable)
                return Rows(Native.ForeignKeys(Pattern(catalog), Pattern(schema), tableName, null, null, null));
            return Rows(Native.ForeignKeys(null, null, null, Pattern(catalog), Pattern(schema), tableName));
        }

        public IDFDacCursor GetStatistics(StatisticsIndexTypes indexType, StatisticsSearchTypes searchType, string tableName, string schema, string catalog)
        {
            return Rows(Native.Statistics(Pattern(catalog), Pattern(schema), tableName, (ushort)indexType, (ushort)searchType));
        }

        /// <summary>Runs a query. The cursor keeps a connection of its own, so it outlives this one.</summary>
        public IDFDacCursor Select(string sql)
        {
            var own = new OdbcConnection(odbcString);
            try
            {
                own.Open();
                var cmd = own.CreateCommand();
                cmd.CommandText = sql;
                return new DFDacCursor(cmd, cmd.ExecuteReader(), own);
            }
            catch (OdbcException e)
            {
                own.Dispose();
                throw DFDataAccessException.From(e);
            }
        }

        public bool Execute(string sql)
        {
            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    return true;
                }
            }
            catch (OdbcException e)
            {
                throw DFDataAccessException.From(e);
            }
        }

        public void Dispose()
        {
            if (native != null) { native.Dispose(); native = null; }
            if (connection != null) { connection.Dispose(); connection = null; }
        }
    }
}
