// Stand-in for the native data access layer's connection interface.
namespace FendeVel.Unity.DataAccess
{
    public interface IDFConnection : System.IDisposable
    {
        string GetConnectString();
        IDFDacCursor Select(string sql);
        bool Execute(string sql);
        IDFDacCursor GetCatalogList();
        IDFDacCursor GetSchemaList();
        IDFDacCursor GetTableList();
        IDFDacCursor GetTableListEx(string tableType, string catalog, string schema, string tableName);
        IDFDacCursor GetTableInfo(string tableName, string schema, string catalog);
        // Used by the parse tool's wizard (DFConnection.ParseTool.cs).
        string GetCurrentCatalog();
        bool SetCurrentCatalog(string catalog);
        string GetStorableConnectString();
        IDFDacCursor GetTableList(string catalog, string schema, string tableName);
    }
}
