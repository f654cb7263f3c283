/*
 * Contract for navigating database connections, built on INavigationService of IEntity. Besides
 * browsing connections down to catalogs, schemas and tables, it manages credential and connection
 * caches, registered and saved DSNs, federation objects, raw connections and SQL execution. Many
 * lookups come in pairs where the longer form adds a prompt flag.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DataAccess;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// The data connections: registered DSNs and federation servers, their catalogs, schemas and tables,
    /// credentials, and the DSNs and saved connections behind them.
    /// </summary>
    public interface IDatabaseConnectionService : INavigationService<IEntity>
    {
        /// <summary>
        /// Access to the table and URI services that work alongside this one.
        /// </summary>
        ITableService getTableService();
        IDatabaseConnectionPathURIService getURIService();
        IDatabaseConnection GetRootItem();
        bool ExpandFedDsnConnections { get; set; }
        IntPtr MainWindowHandle { get; set; }
        IList<IEntity> DatabaseConnections { get; }
        /// <summary>
        /// Several members clear or refresh cached data: the connection cache, the credential
        /// cache, and the credentials of one entity or of one name and type.
        /// </summary>
        void clearDatabaseConnectionCache();
        void RefreshCache();
        void UpdateDictionaryItem(string name, string type);
        IList<IDatabaseConnection> GetDatabaseConnectionsByType(IList<DatabaseConnectionDetailTypes> lTypes);
        /// <summary>
        /// Connections filtered by detail type; this form also indicates credentials and chooses
        /// whether federation DSNs are expanded.
        /// </summary>
        IList<IDatabaseConnection> GetDatabaseConnectionsWithCredentialsIndicator(bool expandFedDsnConnections, IList<DatabaseConnectionDetailTypes> lTypes);
        string GetDsnDescription(string dsnName, string type);
        DatabaseConnectionDetailTypes convertDACtoDBTypes(int dactype);
        /// <summary>
        /// Catalogs, schemas and tables are each listed for a parent entity, with an overload that
        /// adds a prompt flag.
        /// </summary>
        IList<IEntity> GetCatalogs(IEntity dbase);
        IList<IEntity> GetCatalogs(IEntity dbase, bool prompt);
        bool IsSchemaFilterDefined(IEntity entity);
        void DeleteFilter(IDatabaseConnection conn, string oldname);
        IList<IEntity> GetSchemas(IEntity dbase);
        IList<IEntity> GetSchemas(IEntity dbase, bool prompt);
        IList<IEntity> GetTables(IEntity entity);
        IList<IEntity> GetTables(IEntity entity, bool prompt);
        string GetQuoteString(IEntity entity);
        string GetQuoteString(IDatabaseConnection connection);
        /// <summary>
        /// Federation helpers enhance tables and containers and test whether one is a federation
        /// object.
        /// </summary>
        ITable EnhanceFederationDsnTable(ITable table);
        bool IsFederationTable(ITable tab);
        IDatabaseContainer EnhanceFederationObject(IDatabaseContainer container);
        bool IsFederationContainer(IDatabaseContainer container);
        void GetFederationDsnConnectionInfo(string connectionString, out string quoteString, out DatabaseTypes dbType);
        IDatabaseConnection GetDatabaseConnectionObject(string connectString);
        IDatabaseContainer GetSchemaContainerObject(string name, string catalog, IDatabaseConnection dbconn);
        /// <summary>
        /// The cursor comes back through an out parameter, while ExecuteSQL reports success as a
        /// bool.
        /// </summary>
        void GetCursorSelect(IEntity entity, string sql, out DFDacCursor dacCursor);
        bool ExecuteSQL(IEntity entity, string sql);
        DFConnection ConnectIt(string connectString, DataSourceTypes type);
        bool Disconnect(DFConnection connection);
        string GetConnectStringElement(string connStr, string element);
        Dictionary<DatabaseConnectionDetailTypes, string> getIconTypeDictionary();
        bool CreateRegisteredHubDSN(DataSourceTypes connType, string dsnName, string dsnDesc, string connStr, string domain, string fileOverride, bool expandFedDsn);
        void clearCredentialCache();
        void ClearCachedCredentials(IEntity entity);
        void ClearCachedCredentials(string name, string type);
        IDatabaseConnection GetDhDSN(IEntity conn, string dsnName);
        IList<IEntity> GetDhDSN(IEntity selection, int dataHubID, string dsnName);
        bool AddCredentials(string dsname, string userid, string password, string type);
        /// <summary>
        /// DSN details come back through out parameters for type, description, connect string,
        /// domain and custom data, with a bool for success.
        /// </summary>
        bool GetRegisteredDSNInfo(string dsnName, out DataSourceTypes connType, out string description, out string connstr, out string domain, out string custom, string fileOverride);
        string GetResolvedConnectString(string dsnName, DataSourceTypes connType);
        string GetConnectString(string dsnName, DataSourceTypes connType);
        /// <summary>
        /// Saved connections are looked up with or without a SavedConnectionTypes target and hand
        /// their text back through connInfo.
        /// </summary>
        bool GetSavedConnection(string dsnName, DataSourceTypes connType, SavedConnectionTypes target, out string connInfo);
        bool GetSavedConnection(string dsnName, DataSourceTypes type, out string connInfo);
        bool DeleteRegisteredDSN(string strConnType, string dsnName);
        bool DeleteSavedConnection(string dsnName, string type);
        bool DeleteSavedConnection(string strConnType, SavedConnectionTypes target, string dsnName);
        bool CreateRegisteredDSN(DataSourceTypes connType, DatabaseConnectionDetailTypes detailType, string dsnName, string dsnDesc, string connStr, string domain, string fileOverride);
        bool CreateRegisteredDSN(DataSourceTypes connType, DatabaseConnectionDetailTypes detailType, string dsnName, string dsnDesc, string connStr, string domain, bool isMachineLevel);
        /// <summary>
        /// The longer UpdateCache adds a noDsnUpdate flag.
        /// </summary>
        void UpdateCache(string dsnName, DataSourceTypes type, string connectString);
        void UpdateCache(string dsnName, DataSourceTypes type, string connectString, bool noDsnUpdate);
        /// <summary>
        /// Test connects take a connect string, a prompt flag and optionally a source type, and
        /// hand back the resulting connect string.
        /// </summary>
        bool TestConnect(string sConn, bool prompt, bool isRemoveDSN, out string connectString);
        bool TestConnect(string sConn, DataSourceTypes type, bool prompt, bool isRemoveDSN, out string connectString);
        bool TestFedDsnConnect(string sConn, DataSourceTypes type, bool prompt, out string connectString);
        string GetDSNConnectString(string dsnName, DataSourceTypes connType, SavedConnectionTypes target, bool withCredentials);
        bool IsSavedConnection(string dsnName, DataSourceTypes connType, SavedConnectionTypes target, out string connInfo);
        DatabaseConnectionDetailTypes GetConnectionInfo(string name, string filename, out string description, out string connInfo, out string domain, out string custom, bool isFileOverride);
        /// <summary>
        /// Connections are saved from an entity, as a DMS credentials file, or from a connect
        /// string with a target, source type and DSN name.
        /// </summary>
        bool SaveConnectionFromEntity(IEntity connection);
        bool SaveDmsSavedCredentialsConnection(string connStr, string fileName, string dsnName);
        bool SaveConnection(string connStr, SavedConnectionTypes target, DataSourceTypes connType, string dsnName);
    }
}
