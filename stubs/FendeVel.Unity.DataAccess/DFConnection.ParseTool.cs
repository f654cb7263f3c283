// Stand-in for the native data access layer's connection: the members the parse tool's wizard calls.
namespace FendeVel.Unity.DataAccess
{
    public partial class DFConnection
    {
        private const ushort SQL_DATABASE_NAME = 16;

        /// <summary>The catalog the connection works in.</summary>
        public string GetCurrentCatalog() { return Native.GetInfo(SQL_DATABASE_NAME); }

        /// <summary>The connect string without its password, fit to be kept.</summary>
        public string GetStorableConnectString() { return ConnectString.Remove(connectString, "PWD", "PASSWORD"); }

        /// <summary>Tables of a catalog and schema (null or empty for any), optionally by name.</summary>
        public IDFDacCursor GetTableList(string catalog, string schema, string tableName)
        {
            return GetTableListEx(null, catalog, schema, tableName);
        }
    }
}
