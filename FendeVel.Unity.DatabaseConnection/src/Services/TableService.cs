/*
 * Builds table objects from names or path URLs and fills them with catalog metadata read through a
 * data-access connection: columns, primary key, foreign keys in both directions, linked tables and
 * indexes. Most metadata kinds have a pair of methods. The one taking only a table opens its own
 * connection through GetConnection, calls the overload that takes a connection, then disconnects;
 * that overload does the work and stores the result on the table. The table object is the shared
 * state, and most getters return the stored value when it is non-null, so Refresh clears them
 * first and reloads them in order. Columns must exist before keys and indexes are built, because
 * cursor rows are matched to columns by name. It also finds the latest profile report across
 * repositories and gives a table's columns as navigation children.
 */
using System;
using System.Collections.Generic;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.Repository;
using FendeVel.Unity.EngineWrapper;
using FendeVel.Windows.Forms.Objects;
using PathURL = FendeVel.Unity.Repository.PathURL;
using DFDataAccess = FendeVel.Unity.DataAccess;

namespace FendeVel.Unity.DatabaseConnection.Services
{
    /// <summary>
    /// Serves both as the table metadata service and as a navigation source in which tables are
    /// parents and their columns are children.
    /// </summary>
    public class TableService : ITableService, INavigationService<IEntity>
    {
        /// <summary>
        /// The logger is named after the declaring namespace and shared by every method. Most
        /// data-access failures are logged here and turned into null or partial results rather than
        /// rethrown.
        /// </summary>
        ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
        /// Holds one row of the foreign-key cursor. Rows are buffered in this form so they can be
        /// sorted before being grouped into multi-column keys.
        /// </summary>
        private struct ForeignKeyInfo
        {

            public int ColSequence;
            /// <summary>
            /// Holds "schema.table" of the other table in the relationship, or just the table name
            /// when the schema is empty. Together with ColSequence it decides the order used by
            /// CompareForeignKeys.
            /// </summary>
            public string SortKey;
            public string PKSchema;
            public string PKTable;
            public string PKColumn;
            public string FKSchema;
            public string FKTable;
            public string FKColumn;

        }
        private struct IndexInfo
        {
            public int ColSequence;
            public string TableCatelog;
            public string TableSchema;
            public string TableName;
            public string IndexName;
            public string IndexColumn;
            public int NonUnique;
            public string IndexQualifier;
            public string IndexAscDesc;
            public int IndexType;
            public int IndexFilter;
        }
        /// <summary>
        /// Supplies quote strings, hub DSN lookup, federation connection info and the main window
        /// handle passed to cached connections.
        /// </summary>
        private IDatabaseConnectionService _dbsvcConnection;
        private IDatabaseConnectionPathURIService _svcPathURI;
        private IRepositoryService _svcRepository;

        /// <summary>
        /// Stores the three services; no connection is opened until a metadata call needs one.
        /// </summary>
        public TableService(IDatabaseConnectionService svc, IDatabaseConnectionPathURIService pathSvc, IRepositoryService repositorySvc)
        {
            _dbsvcConnection = svc;
            _svcPathURI = pathSvc;
            _svcRepository = repositorySvc;
        }

        /// <summary>
        /// Passes a null hub name, so the table gets an ordinary path URI rather than a hub one.
        /// </summary>
        public ITable MakeTable(string name, IDatabaseConnection database, IDatabaseContainer dbschema,
                                            string description, string tableType, string dbQuoteCharacter)
        {

            return MakeTable(name, database, dbschema, description, tableType, dbQuoteCharacter, null);
        }

        /// <summary>
        /// Creates the table, attaches its container and builds its path URI from name, schema,
        /// catalog, database name and DAC type. With no container, schema and catalog stay "", so a
        /// table "Orders" gets a URI with empty schema and catalog parts. The database argument
        /// must be non-null, because its type and name are read unconditionally.
        /// </summary>
        public ITable MakeTable(string name, IDatabaseConnection database, IDatabaseContainer dbschema,
                                            string description, string tableType, string dbQuoteCharacter, string dataHubDsnName)
        {
            ITable table = new Objects.Table(name, this, database, description, tableType, dbQuoteCharacter);

            table.Schema = dbschema;
            string schemaName = "";
            string catalogName = "";
            if (dbschema != null)
            {
                schemaName = dbschema.Name;
                catalogName = dbschema.Catalog;
            }
            // The DAC type enum is turned into text, and the value "DFTK" is rewritten to "TKTS"
            // before it goes into the URI.
            string dsnType = database.DbDACType.ToString();
            // If this is pre 3.3 then check what type it is
            if (dsnType == "DFTK")
            {
                dsnType = "TKTS";
            }
            // A non-empty hub DSN name selects the hub form of the URI, which also carries that
            // name.
            if (string.IsNullOrEmpty(dataHubDsnName))
            {
                table.PathURI = _svcPathURI.BuildPathURI("Table", name, schemaName, catalogName, database.Name, dsnType);
            }
            else
            {
                table.PathURI = _svcPathURI.BuildHubPathURI("Table", name, schemaName, catalogName, database.Name, dsnType, dataHubDsnName);
            }
            return table;
        }

        /// <summary>
        /// Parses the URL into its parts. A non-empty hub name sends it to MakeFederationTable;
        /// otherwise it builds a stand-alone connection object, an optional schema container and
        /// the table. Parsing uses the passed service, but the URI is rebuilt through the field
        /// service inside MakeTable.
        /// </summary>
        public ITable MakeTable(string url, IDatabaseConnectionPathURIService svcPathURI)
        {
            IFsConnectionPath connPath = svcPathURI.PopulatePathURI(url);

            if (connPath.HubName != null && connPath.HubName.Length > 0)
            {
                return MakeFederationTable(connPath);
            }
            // Now we create our conection
            DatabaseConnectionDetailTypes dsnTypeConn = DatabaseConnectionDetailTypes.OleDB;
            // The comparison is exact and case-sensitive; any other DSN type, including "odbc",
            // stays OleDB.
            if (connPath.DsnType == "ODBC")
                dsnTypeConn = DatabaseConnectionDetailTypes.Odbc;

            DatabaseConnectionObject dbConn = new DatabaseConnectionObject(connPath.DsnName, dsnTypeConn, dsnTypeConn, "No", "", "", null);


            // Now we create our schema
            IDatabaseContainer dbSchema = null;
            // connPath.Schema must be non-null here. An empty schema leaves the table without a
            // container, so its URI and catalog queries use empty schema and catalog.
            if (connPath.Schema.Length > 0)
            {
                dbSchema = new Objects.DatabaseContainerObject(connPath.Schema, dbConn, "Schema", connPath.Catalog);
            }

            // now finishing up with the table
            ITable lTable = MakeTable(connPath.Table, dbConn, dbSchema, "", "TABLE", "");
            // The quote string is looked up only after the table exists, because GetQuoteString
            // takes the table rather than the connection.
            string QuoteString = _dbsvcConnection.GetQuoteString(lTable);
            lTable.DbQuoteCharacter = QuoteString;

            return lTable;
        }


        /// <summary>
        /// Builds an OleDB connection to the hub and asks the connection service for the named DSN
        /// inside it. The table is made with the hub name, so its URI is a hub URI.
        /// </summary>
        public ITable MakeFederationTable(IFsConnectionPath connPath)
        {
            // Now we create our conection
            DatabaseConnectionDetailTypes dsnTypeConn = DatabaseConnectionDetailTypes.OleDB;

            IDatabaseConnection hubConn = new DatabaseConnectionObject(connPath.HubName, dsnTypeConn, dsnTypeConn, "No", "", "", null);
            IDatabaseConnection dbConn = _dbsvcConnection.GetDhDSN(hubConn, connPath.DsnName);

            // Now we create our schema
            IDatabaseContainer dbSchema = null;
            if (connPath.Schema.Length > 0)
            {
                dbSchema = new Objects.DatabaseContainerObject(connPath.Schema, dbConn, "Schema", connPath.Catalog);
            }

            // now finishing up with the table
            ITable lTable = MakeTable(connPath.Table, dbConn, dbSchema, "", "TABLE", "", connPath.HubName);
            //as this is a federation table the QuoteString is obtained differntly

            //Fed tables will have the HubName
            string QuoteString = null;
            // Federation quoting is applied only when the resolved connection is a
            // DataHubConnectionObject. Otherwise the table keeps the empty quote character that
            // MakeTable gave it.
            var dbDataHubConn = dbConn as DataHubConnectionObject;
            string tableQuoteChar = "";
            DatabaseTypes federationDBType = DatabaseTypes.Unknown;
            if (dbDataHubConn != null)
            {
                // Despite its name, this variable receives the hub connection's connect string.
                // GetFederationDsnConnectionInfo derives the quote character and database type
                // from it, and the type is written back onto the connection.
                QuoteString = (dbConn as DataHubConnectionObject).ConnectString;
                _dbsvcConnection.GetFederationDsnConnectionInfo(QuoteString, out tableQuoteChar, out federationDBType);
                dbConn.DbType = federationDBType;
                lTable.DbQuoteCharacter = tableQuoteChar;
            }
            return lTable;
        }

        /// <summary>
        /// Returns an open connection, or null when the data source cannot be obtained, the table
        /// has no database, or connecting raises DFDataAccessException. Other exception types
        /// propagate. Callers own the result and release it through Disconnect.
        /// </summary>
        public DFDataAccess.DFConnection Connect(ITable table)
        {
            DFDataAccess.DFDataSource oSource = null;
            DFConnection oConnection = null;
            try
            {
                // If the data source cannot be obtained, there is no connection.
                oSource = (DFDataAccess.DFDataSource)DFDataAccess.DFDataAccess.GetDataSource();
            }
            catch (DFDataAccessException exp)
            {
                log.Error("Error trying to get data source from DAC", exp);
                return null;
            }

            // The data source is fetched before this check, so a table without a database still
            // touches the data-access layer before null is returned.
            if (table.Database == null)
                return null;
            string dsn = table.Database.Name;
            DatabaseConnectionDetailTypes databaseConnectionDetailTypes = table.Database.DbConnectionDetailColType;
            // Every connection detail type other than Odbc is opened as OleDB when the cached path
            // is used.
            DFDataAccess.DataSourceTypes databaseType = DFDataAccess.DataSourceTypes.OleDB;
            if (databaseConnectionDetailTypes == DatabaseConnectionDetailTypes.Odbc)
                databaseType = DFDataAccess.DataSourceTypes.Odbc;

            string datahubConnectString = "";
            try
            {

                // Hub connections connect directly with their stored connect string and do not use
                // the cache. All other connections use ConnectWithCache with the DSN name, source
                // type and main window handle.
                if (table.Database.DbConnectionDetailColType.ToString() == DatabaseConnectionDetailTypes.FendeVelHub.ToString())
                {
                    datahubConnectString = (table.Database as DataHubConnectionObject).ConnectString;
                    oConnection = (DFConnection)oSource.Connect(datahubConnectString);
                }
                else
                    oConnection = (DFConnection)oSource.ConnectWithCache(dsn, databaseType, _dbsvcConnection.MainWindowHandle);
            }
            catch (DFDataAccessException exp)
            {
                log.Error("DFDataAccessException: ", exp);
                oConnection = null;

                return null;
            }
            return oConnection;
        }

        /// <summary>
        /// Returns false only for a null connection. Otherwise it disposes the connection, which
        /// must not be used again.
        /// </summary>
        public bool Disconnect(DFConnection connection)
        {
            if (connection == null)
                return false;
            connection.Dispose();
            return true;

        }
        /// <summary>
        /// The connection must be non-null; the type comes straight from the DBMS behind it.
        /// </summary>
        public DatabaseTypes GetDatabaseType(DFConnection connection)
        {
            DatabaseTypes oSourceType =
             connection.GetDBMSType();
            return oSourceType;
        }
        /// <summary>
        /// Lists tables filtered by the table's catalog, schema and name with a null table type,
        /// and returns true on the first row. A null connection throws DFDataAccessException. Any
        /// failure while listing is rethrown as DFDataAccessException carrying only the original
        /// message.
        /// </summary>
        public bool DoesTableExist(ITable table, DFConnection connection)
        {
            if (connection == null)
            {
                throw new DFDataAccessException("Connection unavailable");
            }

            IDatabaseConnection databaseObject = table.Database;
            IDatabaseContainer databaseContainer = table.Schema;


            string catalog = null;
            string schema = null;
            string tablename = table.Name;
            string tableType = null;
            DFDataAccess.DFDacCursor dacCursor = null;
            // Without a container, catalog and schema stay null, so the listing is filtered by
            // name alone.
            if (databaseContainer != null)
            {
                catalog = databaseContainer.Catalog;
                schema = databaseContainer.Name;
            }

            try
            {
                dacCursor = (DFDataAccess.DFDacCursor)connection.GetTableListEx(tableType, catalog, schema, tablename);
                while (dacCursor.Next() == DFDataAccess.CursorNextTypes.CR_SUCCESS)
                {
                    dacCursor.Dispose();
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (dacCursor != null)
                {
                    dacCursor.Dispose();
                }

                throw new DFDataAccessException("Error fetching table " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Opens a connection just for this refresh and disconnects afterwards. If no connection
        /// can be made, the inner Refresh logs and returns with the table unchanged.
        /// </summary>
        public void Refresh(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to refresh as the table is missing.");
                return;
            }
            DFConnection connection = GetConnection(table);
            Refresh(connection, table);
            Disconnect(connection);
        }

        /// <summary>
        /// Clears every stored metadata list, because the getters return stored values and would
        /// otherwise skip the database. It then reloads columns, primary key, linked tables (which
        /// also load foreign keys in both directions) and indexes, in that order, since the later
        /// steps look columns up by name.
        /// </summary>
        public void Refresh(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to refresh as the table is missing.");
                return;
            }
            if (connection == null)
            {
                log.Debug("TableService: The connection passed into the refresh method is null");
                return;
            }

            table.Columns = null;
            table.PrimaryKey = null;
            table.UniqueKeys = null;
            table.AssociatedForeignKeys = null;
            table.ForeignKeys = null;
            table.LinkedTables = null;
            table.Indexes = null;
            GetColumns(connection, table);
            // A table with no columns, for example one that does not exist or could not be read,
            // stops the refresh here, and the connection is disposed at this point.
            if (table.Columns.Count == 0)
            {
                log.Debug("No Columns found for this table, closing connection");
                Disconnect(connection);
                return;
            }

            GetPrimaryKey(connection, table);

            GetAllLinkedTables(connection, table);

            GetIndexesForTable(connection, table);
        }

        /// <summary>
        /// Returns the stored columns without connecting when they are already loaded. It returns
        /// null when the table is null or no connection can be made.
        /// </summary>
        public IList<IColumn> GetColumns(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get the columns as the table is missing.");
                return null;
            }
            if (table.Columns != null)
            {
                return table.Columns;
            }
            DFConnection connection = GetConnection(table);
            if (connection == null)
            {
                return null;
            }
            GetColumns(connection, table); //this will connect to the DB and will fill in the Columns in the table object.
            Disconnect(connection);
            return table.Columns;
        }

        /// <summary>
        /// Sets Columns to an empty list before querying. From then on, later calls return the
        /// stored list even when the query failed or stopped partway.
        /// </summary>
        public IList<IColumn> GetColumns(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get the columns as the table is missing.");
                return null;
            }
            if (table.Columns != null)
            {
                return table.Columns;
            }
            if (connection == null)
            {
                log.Debug("TableService:  connection for table was passed into the GetColumns is null: " + table.Name);
                return null;
            }

            table.Columns = new List<IColumn>();
            try
            {
                string catalog = string.Empty;
                // The catalog is passed only when it is non-empty; otherwise an empty string is
                // sent.
                if (table.Schema != null)
                {
                    if (table.Schema.Catalog != null && table.Schema.Catalog.Length > 0)
                        catalog = table.Schema.Catalog;
   
                }

                // Each row is read by fixed positions: 3 name, 4 SQL type code, 5 type name, 6
                // length, 8 decimal digits, 11 description and 17 nullability text. Name and type
                // name lose trailing spaces.
                DFDataAccess.DFDacCursor cursorColumns = (DFDataAccess.DFDacCursor)connection.GetTableInfo(table.Name, table.SchemaName, catalog);

                while (cursorColumns.Next() == DFDataAccess.CursorNextTypes.CR_SUCCESS)
                {
                    IColumn column = new Objects.Column();

                    column.Name = cursorColumns.GetStringValue(3).TrimEnd();
                    column.Table = table;
                    column.DataTypeName = cursorColumns.GetStringValue(5).TrimEnd();
                    column.Length = cursorColumns.GetIntegerValue(6);
                    column.DecimalDigits = cursorColumns.GetIntegerValue(8);
                    column.Description = cursorColumns.GetStringValue(11);
                    column.Nullable = cursorColumns.GetStringValue(17);

                    // The SQL type code, length and digits are mapped to a data-access type and
                    // collapsed into four categories: Integer, DateTime, Float or Double as
                    // Numeric, and everything else as String.
                    DFDataAccess.DFDataTypes dataType = DFDataAccess.DFDataAccess.GetTypeFromSQLType3(
                            cursorColumns.GetIntegerValue(4), column.Length, column.DecimalDigits);
           
                    if (dataType == DFDataAccess.DFDataTypes.Integer)
                    {
                        column.DataType = DataType.Integer;
                    }
                    else if (dataType == DFDataAccess.DFDataTypes.DateTime)
                    {
                        column.DataType = DataType.DateTime;
                    }
                    else if (dataType == DFDataAccess.DFDataTypes.Float || dataType == DFDataAccess.DFDataTypes.Double)
                    {
                        column.DataType = DataType.Numeric;
                    }
                    else
                    {
                        column.DataType = DataType.String;
                    }

                    table.Columns.Add(column);
                }
                cursorColumns.Dispose();
            }
            catch (Exception exp)
            {
                // Any exception is logged and swallowed; the columns added before the failure stay
                // on the table.
                log.Error("TableService: Error accessing the DAC for Table, " + table.Name, exp);
            }
            return table.Columns;
        }

        /// <summary>
        /// Always opens a connection, even when the key is already stored, and the inner call
        /// returns the stored key in that case.
        /// </summary>
        public IKey GetPrimaryKey(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get primary key as the table is missing");
                return null;
            }
            DFConnection connection = GetConnection(table);
            IKey primaryKey = GetPrimaryKey(connection, table);
            Disconnect(connection);

            return primaryKey;
        }

        /// <summary>
        /// Returns the stored key if present. Otherwise it builds it through GetPrimaryKeyCols and
        /// returns whatever that left in table.PrimaryKey, which stays null when the database
        /// reports no key columns.
        /// </summary>
        public IKey GetPrimaryKey(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get primary key as the table is missing");
                return null;
            }
            if (table.PrimaryKey != null)
                return table.PrimaryKey;

            if (connection == null)
            {
                log.Debug("TableService: the connection passed into the GetPrimaryKey is null");
                return null;
            }
            GetPrimaryKeyCols(connection, table);
            return table.PrimaryKey;
        }

        /// <summary>
        /// Returns key column names. It opens and closes its own connection, and the same call also
        /// fills table.PrimaryKey as a side effect.
        /// </summary>
        public IList<string> GetPrimaryKeyColNames(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get primary key columns as the table is missing");
                return null;
            }
            DFConnection connection = GetConnection(table);
            IList<string> primaryKeyColNames = GetPrimaryKeyCols(connection, table);
            Disconnect(connection);
            return primaryKeyColNames;
        }

        /// <summary>
        /// With a stored key, returns its column names without querying. Otherwise it reads the key
        /// column names, loads columns if needed, and builds one key named "PrimaryKey" from the
        /// table columns whose names match exactly. The returned list holds every reported name,
        /// even those with no matching column.
        /// </summary>
        private IList<string> GetPrimaryKeyCols(DFConnection connection, ITable table)
        {
            IList<string> uniqueKeyColNames = new List<string>();
            if (table.PrimaryKey != null)
            {
                foreach (IColumn col in table.PrimaryKey.PrimaryTableColumns)
                {
                    uniqueKeyColNames.Add(col.Name);
                }
                return uniqueKeyColNames;
            }
            // UniqueKeys is replaced with an empty list even when the connection turns out to be
            // null, in which case null is returned.
            table.UniqueKeys = new List<IKey>();
            if (connection == null)
            {
                log.Debug("TableService:GetPrimaryKeyCols:  connection for table was passed in as null: " + table.Name);
                return null;
            }
            try
            {
                string catalog = string.Empty;
                if (table.Schema != null)
                {
                    if (table.Schema.Catalog != null && table.Schema.Catalog.Length > 0)
                        catalog = table.Schema.Catalog;
   
                }

                DFDataAccess.DFTableDef colDef = (DFDataAccess.DFTableDef)connection.GetTableDef(table.Name, table.SchemaName, catalog);

                // Position 3 of each primary-key row is taken as the column name, trimmed of
                // trailing spaces.
                DFDataAccess.DFDacCursor colCursor = (DFDataAccess.DFDacCursor)connection.GetPrimaryKeys(table.Name, table.SchemaName, catalog);
                while (colCursor.Next() == DFDataAccess.CursorNextTypes.CR_SUCCESS)
                {
                    uniqueKeyColNames.Add(colCursor.GetStringValue(3).TrimEnd());

                }
                colCursor.Dispose();
            }
            catch (DFDataAccess.DFDataAccessException exp)
            {
                // Only DFDataAccessException is caught and logged; names gathered before it are
                // still used to build the key.
                log.Info("TableService, Getting the primary key: ", exp);
            }

            // Columns are loaded over the same connection when missing, since the key is made from
            // the table's own column objects.
            if (table.Columns == null)
            {
                GetColumns(connection, table);
            }

            // Now we populate our primary key
            IKey key = null;
            // Key columns are added in the order of table.Columns, not in the order the database
            // reports them.
            foreach (IColumn column in table.Columns)
            {
                foreach (string colName in uniqueKeyColNames)
                {
                    if (column.Name == colName)
                    {
                        column.PrimaryKey = true;
                        // The first matching column creates the key and registers it as both the
                        // primary key and a unique key. Each further match only adds the column
                        // and links the key into that column's Keys.
                        if (key == null)
                        {
                            key = new Objects.Key();

                            column.Keys.Add(key);

                            key.Name = "PrimaryKey";
                            key.PrimaryTable = table;
                            key.PrimaryTableColumns = new List<IColumn>();
                            key.PrimaryTableColumns.Add(column);
                            key.TypeOfKey = KeyTypeConstants.kPrimaryKey;
                            table.UniqueKeys.Add(key);
                            table.PrimaryKey = key;
                        }
                        else
                        {
                            column.Keys.Add(key);
                            key.PrimaryTableColumns.Add(column);
                        }
                    }
                }
                // Stops scanning once every reported name is matched. Example: names
                // ["ID","REGION"] over columns ID, NAME, REGION stop after REGION, when the key
                // holds 2 columns.
                if (key != null && key.PrimaryTableColumns.Count == uniqueKeyColNames.Count)
                {
                    break;
                }
            }

            return uniqueKeyColNames;
        }

        /// <summary>
        /// Opens its own connection and returns keys in which this table holds the referencing
        /// columns.
        /// </summary>
        public IList<IKey> GetForeignKeysFromTable(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get foreign keys as the table is missing");
                return null;
            }
            DFConnection connection = GetConnection(table);
            IList<IKey> foreignKeys = GetForeignKeysFromTable(connection, table);
            Disconnect(connection);
            return foreignKeys;
        }

        /// <summary>
        /// Caches the result in ForeignKeys, so an empty list from a failed or null connection is
        /// also kept and not retried.
        /// </summary>
        public IList<IKey> GetForeignKeysFromTable(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get foreign keys as the table is missing");
                return null;
            }
            if (table.ForeignKeys != null)
                return table.ForeignKeys;

            table.ForeignKeys = GetForeignKeys(connection, table, false);

            return table.ForeignKeys;
        }

        /// <summary>
        /// Opens its own connection and returns keys from other tables that reference this table.
        /// </summary>
        public IList<IKey> GetForeignKeysToTable(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get foreign keys as the table is missing");
                return null;
            }
            DFConnection connection = GetConnection(table);
            IList<IKey> foreignKeys = GetForeignKeysToTable(connection, table);
            Disconnect(connection);
            return foreignKeys;
        }

        /// <summary>
        /// Caches the result in AssociatedForeignKeys; like the outbound list, an empty result is
        /// kept and not retried.
        /// </summary>
        public IList<IKey> GetForeignKeysToTable(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: unable to get foreign keys as the table is missing");
                return null;
            }
            if (table.AssociatedForeignKeys != null)
                return table.AssociatedForeignKeys;

            table.AssociatedForeignKeys = GetForeignKeys(connection, table, true);

            return table.AssociatedForeignKeys;
        }

        /// <summary>
        /// Reads foreign-key rows, sorts them, and groups them into keys in which PrimaryTable is
        /// always the given table and SecondaryTable is the other side. A null connection returns
        /// an empty list, never null.
        /// </summary>
        private List<IKey> GetForeignKeys(DFConnection connection, ITable table, bool toTable)
        {
            List<IKey> ForeignKeys = new List<IKey>();
            if (connection == null)
            {
                log.Debug("TableService:GetForeignKeys:  connection for table was passed in as null: " + table.Name);
                return ForeignKeys;
            }
           
            string catalog = string.Empty;
            if (table.Schema != null)
            {
                if (table.Schema.Catalog != null && table.Schema.Catalog.Length > 0)
                    catalog = table.Schema.Catalog;
   
            }

            List<ForeignKeyInfo> ForeignKeysTemp = new List<ForeignKeyInfo>();
            try
            {
                // The direction flag is passed to the cursor. Positions 1–3 are read as the
                // referenced schema, table and column, 5–7 as the referencing ones, and 8 as the
                // column's sequence within the key.
                DFDataAccess.DFDacCursor foreignCursor = (DFDataAccess.DFDacCursor)connection.GetForeignKeys(table.Name, table.SchemaName, catalog, toTable);
                while (foreignCursor.Next() == DFDataAccess.CursorNextTypes.CR_SUCCESS)
                {
                    ForeignKeyInfo foreignKey;
                    foreignKey.PKSchema = foreignCursor.GetStringValue(1).TrimEnd();
                    foreignKey.PKTable = foreignCursor.GetStringValue(2).TrimEnd();
                    foreignKey.PKColumn = foreignCursor.GetStringValue(3).TrimEnd();
                    foreignKey.FKSchema = foreignCursor.GetStringValue(5).TrimEnd();
                    foreignKey.FKTable = foreignCursor.GetStringValue(6).TrimEnd();
                    foreignKey.FKColumn = foreignCursor.GetStringValue(7).TrimEnd();
                    foreignKey.ColSequence = foreignCursor.GetIntegerValue(8);

                    // The sort key names the other table. Inbound keys use the referencing side
                    // and outbound keys the referenced side. Example: schema "dbo" with table
                    // "Customers" gives "dbo.Customers", and an empty schema gives "Customers".
                    if (toTable == true)
                    {
                        foreignKey.SortKey = foreignKey.FKSchema;
                        if (foreignKey.SortKey.Length > 0)
                            foreignKey.SortKey += ".";
                        foreignKey.SortKey += foreignKey.FKTable;
                    }
                    else
                    {
                        foreignKey.SortKey = foreignKey.PKSchema;
                        if (foreignKey.SortKey.Length > 0)
                            foreignKey.SortKey += ".";
                        foreignKey.SortKey += foreignKey.PKTable;
                    }

                    ForeignKeysTemp.Add(foreignKey);
                }
                foreignCursor.Dispose();
                // Sorting by other table and then sequence puts each key's rows together in column
                // order, which the grouping below relies on.
                ForeignKeysTemp.Sort(CompareForeignKeys);
                foreach (ForeignKeyInfo foreignKeyInfo in ForeignKeysTemp)
                {
                    IKey foreignKey = null;
                    // Sequence 1 starts a new key. Any other sequence adds its pair to the key
                    // created last.
                    if (foreignKeyInfo.ColSequence == 1)
                    {
                        foreignKey = new Objects.Key();
                        foreignKey.TypeOfKey = KeyTypeConstants.kForeignKey;
                        foreignKey.PrimaryTable = table;
                        foreignKey.PrimaryTableColumns = new List<IColumn>();
                        foreignKey.SecondaryTableColumns = new List<IColumn>();
                        string schemaType = string.Empty;

                        // The other table's container copies this table's container type, or
                        // "Schema" when this table has none.
                        if (table.Schema != null)
                        {
                            schemaType = table.Schema.Type;
                        }
                        else
                        {
                            schemaType = "Schema";
                        }

                        if (toTable == true)
                        {
                            // A new table object is made for the other side of each key, with this
                            // table's database and catalog. Separate keys to the same table
                            // therefore get separate objects.
                            foreignKey.SecondaryTable = new Objects.Table(foreignKeyInfo.FKTable, this, table.Database, "", "", "");

                            foreignKey.SecondaryTable.Schema = new Objects.DatabaseContainerObject(foreignKeyInfo.FKSchema.TrimEnd(), table.Database, schemaType, catalog);
                        }
                        else
                        {
                            foreignKey.SecondaryTable = new Objects.Table(foreignKeyInfo.PKTable, this, table.Database, "", "", "");

                            foreignKey.SecondaryTable.Schema = new Objects.DatabaseContainerObject(foreignKeyInfo.PKSchema, table.Database, schemaType, catalog);
                        }

                        // The other table's columns are loaded now so that FindColumn can match
                        // its side of the pairs.
                        GetColumns(connection, foreignKey.SecondaryTable);
                        string primaryTableName = foreignKey.PrimaryTable.Name;
                        string secondaryTableName = foreignKey.SecondaryTable.Name;
                        // The key is named "this.other", for example "Orders.Customers".
                        foreignKey.Name = primaryTableName + "." + secondaryTableName;
                        ForeignKeys.Add(foreignKey);
                    }
                    else
                    {
                        // Rows after the first in a key are skipped when no key has been started
                        // yet.
                        if (ForeignKeys.Count <= 0) continue;
                        foreignKey = ForeignKeys[ForeignKeys.Count - 1];
                    }

                    IColumn primaryColumn = null;
                    IColumn secondaryColumn = null;

                    // For inbound keys, this table supplies the referenced column and the other
                    // table the referencing column, which is flagged ForeignKey. For outbound
                    // keys, this table's column is flagged ForeignKey and the other table's is
                    // flagged PrimaryKey. A column not found becomes a new Column carrying only
                    // its name.
                    if (toTable == true)
                    {
                        primaryColumn = FindColumn(foreignKey.PrimaryTable, foreignKeyInfo.PKColumn);
                        if (primaryColumn == null)
                        {
                            primaryColumn = new Objects.Column();
                            primaryColumn.Name = foreignKeyInfo.PKColumn;
                        }

                        secondaryColumn = FindColumn(foreignKey.SecondaryTable, foreignKeyInfo.FKColumn);
                        if (secondaryColumn == null)
                        {
                            secondaryColumn = new Objects.Column();
                            secondaryColumn.Name = foreignKeyInfo.FKColumn;
                        }

                        secondaryColumn.ForeignKey = true;
                    }
                    else
                    {
                        primaryColumn = FindColumn(foreignKey.PrimaryTable, foreignKeyInfo.FKColumn);
                        if (primaryColumn == null)
                        {
                            primaryColumn = new Objects.Column();
                            primaryColumn.Name = foreignKeyInfo.FKColumn;
                        }
                        primaryColumn.ForeignKey = true;

                        secondaryColumn = FindColumn(foreignKey.SecondaryTable, foreignKeyInfo.PKColumn);
                        if (secondaryColumn == null)
                        {
                            secondaryColumn = new Objects.Column();
                            secondaryColumn.Name = foreignKeyInfo.PKColumn;
                        }

                        secondaryColumn.PrimaryKey = true;
                    }

                    // Pairs are appended to both column lists together, so entry i of
                    // PrimaryTableColumns matches entry i of SecondaryTableColumns.
                    primaryColumn.Keys.Add(foreignKey);
                    foreignKey.PrimaryTableColumns.Add(primaryColumn);
                    foreignKey.SecondaryTableColumns.Add(secondaryColumn);
                }
            }
            catch (DFDataAccess.DFDataAccessException exp)
            {
                // On a data-access error, the keys completed so far are returned and then cached
                // by the caller.
                log.Info("TableService, Getting the foreign keys: ", exp);
                return ForeignKeys;
            }
            return ForeignKeys;
        }

        /// <summary>
        /// The table must be non-null. Links are computed only when the table has a primary key, at
        /// least one outbound foreign key, and inbound keys not yet loaded; otherwise the stored
        /// empty list stays. Each linked table then gets its own primary key and outbound keys
        /// loaded.
        /// </summary>
        public IList<ITable> GetAllLinkedTables(DFConnection connection, ITable table)
        {
            if (table.LinkedTables != null)
                return table.LinkedTables;

            table.LinkedTables = new List<ITable>();
            Dictionary<string, int> insertedTables = new Dictionary<string, int>();
            if (table.ForeignKeys == null)
            {
                GetForeignKeysFromTable(connection, table);
            }
            if (table.PrimaryKey != null)
            {
                if ((table.ForeignKeys != null) && (table.ForeignKeys.Count > 0))
                {
                    if (table.AssociatedForeignKeys == null)
                    {
                        GetForeignKeysToTable(connection, table);

                        // Inbound keys come first, so a table linked in both directions keeps the
                        // object taken from its inbound key.
                        List<IKey> joinedKeys = new List<IKey>(table.AssociatedForeignKeys);
                        joinedKeys.AddRange(table.ForeignKeys);

                        foreach (IKey key in joinedKeys)
                        {
                            // Tables are told apart by "schema.name", for example "sales.Orders",
                            // or "Orders" when the schema is empty.
                            string tableName = key.SecondaryTable.SchemaName;
                            if (tableName.Length > 0)
                                tableName += ".";
                            tableName += key.SecondaryTable.Name;
                            if (!insertedTables.ContainsKey(tableName))
                            {
                                table.LinkedTables.Add(key.SecondaryTable);
                                insertedTables[tableName] = 1;
                            }
                        }

                        // Loading each linked table's key and outbound keys can also load its
                        // columns over the same connection.
                        foreach (ITable tempTable in table.LinkedTables)
                        {
                            GetPrimaryKey(connection, tempTable);
                            GetForeignKeysFromTable(connection, tempTable);
                        }
                    }

                }
            }

            return table.LinkedTables;
        }

        /// <summary>
        /// Opens its own connection and returns the indexes, or null when the table is null or no
        /// connection is made.
        /// </summary>
        public IList<IIndex> GetIndexesForTable(ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: the table is missing unable to get indexes");
                return null;
            }
            DFConnection connection = GetConnection(table);
            IList<IIndex> indexes = GetIndexesForTable(connection, table);
            Disconnect(connection);
            return indexes;
        }

        /// <summary>
        /// Unlike the other getters, this one is not cached: every call with a connection rebuilds
        /// Indexes from the database.
        /// </summary>
        public IList<IIndex> GetIndexesForTable(DFConnection connection, ITable table)
        {
            if (table == null)
            {
                log.Debug("TableService: the table is missing unable to get indexes");
                return null;
            }
            if (connection == null)
            {
                log.Debug("TableService: the connection passed into the GetIndexesForTable is null");
                return null;
            }
            // A null connection returns before this point, leaving any existing Indexes untouched.
            table.Indexes = new List<IIndex>();

            try
            {
                string catalog = string.Empty;
                if (table.Schema != null)
                {
                    if (table.Schema.Catalog != null && table.Schema.Catalog.Length > 0)
                        catalog = table.Schema.Catalog;
   
                }

                DFDataAccess.DFDacCursor statisticsCursor = (DFDataAccess.DFDacCursor)(connection.GetStatistics(DFDataAccess.StatisticsIndexTypes.Index, DFDataAccess.StatisticsSearchTypes.Value, table.Name,
                       table.SchemaName, catalog));

                while (statisticsCursor.Next() == DFDataAccess.CursorNextTypes.CR_SUCCESS)
                {
                    int type = statisticsCursor.GetIntegerValue(7);
                    // By ORDINAL_POSITION: 0 (the table's statistics row) is skipped, 1 starts a new
                    // index, and any other position adds its column to the index created last. This
                    // depends on the cursor returning an index's rows together in order.
                    if (type > 0)
                    {
                        if (type == 1)
                        {
                            // The index's first column comes from position 8. If no table column
                            // has that name, no index is created for that row.
                            IColumn column = FindColumn(table, statisticsCursor.GetStringValue(8).TrimEnd());
                            if (column != null)
                            {
                                column.Indexed = true;
                                IIndex index = new Objects.Index();
                                index.Columns = new List<IColumn>();
                                index.Columns.Add(column);
                                column.Indexes.Add(index);
                                index.Name = statisticsCursor.GetStringValue(5).TrimEnd();
                                // Position 3 equal to 0 marks the index unique; any other value
                                // marks it non-unique.
                                if (statisticsCursor.GetIntegerValue(3) == 0)
                                    index.IsUnique = true;
                                else
                                    index.IsUnique = false;
                                // Position 6 is parsed by its number as an IndexType, and
                                // Enum.Parse accepts a numeric string even when it names no
                                // defined member.
                                index.TypeOfIndex = (IndexType)Enum.Parse(typeof(IndexType),
                                                                            statisticsCursor.GetIntegerValue(6).ToString());
                                // Positions 9, 4 and 12 give the sort sequence, qualifier and
                                // filter condition, kept untrimmed.
                                index.SortSequence = statisticsCursor.GetStringValue(9);
                                index.Qualifier = statisticsCursor.GetStringValue(4);
                                index.FilterCondition = statisticsCursor.GetStringValue(12);
                                table.Indexes.Add(index);
                            }
                        }
                        else
                        {
                            IColumn column =
                                             FindColumn(table, statisticsCursor.GetStringValue(8).TrimEnd());
                            // A continuation row is used only when its column exists and an index
                            // has already been started.
                            if (column != null && table.Indexes.Count > 0)
                            {
                                IIndex index = table.Indexes[table.Indexes.Count - 1];
                                column.Indexed = true;
                                index.Columns.Add(column);
                            }
                        }
                    }
                }

                // On a data-access error the cursor is not reached here, and the indexes built so
                // far are returned.
                statisticsCursor.Dispose();
            }
            catch (DFDataAccess.DFDataAccessException exp)
            {
                log.Info("TableService, Getting the indexes: ", exp);
            }
            return table.Indexes;
        }

        /// <summary>
        /// Asks every repository whether a profile report exists for the table's DSN, catalog,
        /// schema and name, and keeps the URL with the latest time. Table.Database must be
        /// non-null. Returns true when any URL was found.
        /// </summary>
        public bool GetMostRecentProfileReport(ITable table, out PathURL jobURL)
        {
            jobURL = null;
            string dsn = table.Database.Name;
            string tableName = table.Name;
            string catalog = "";
            string schema = "";
            if (table.Schema != null)
            {
                catalog = table.Schema.Catalog;
                schema = table.Schema.Name;
            }

            DateTime maxTime = DateTime.MinValue;
            IList<IRepository> repositories = _svcRepository.Repositories;
            ProfileEngine engine = new ProfileEngine();
            string tempUrl = null;
            DateTime tempTime = default(DateTime);
            // The same ref variables are reused for each repository.
            foreach (IRepository repo in repositories)
            {
                IntPtr pInstance = repo.GetRepositoryInstance();
                if (engine.ReportExists(pInstance, dsn, catalog, schema, tableName, ref tempUrl, ref tempTime))
                {
                    // Only a strictly later time replaces the current result, so for equal times
                    // the first repository wins. A report without a URL is ignored.
                    if (tempTime > maxTime)
                    {
                        if (tempUrl != null)
                        {
                            jobURL = PathURL.ParsePathURL(tempUrl);
                            maxTime = tempTime;
                        }
                    }
                }
            }
            return (jobURL != null);
        }

        //Utility Functions
        private IColumn FindColumn(ITable table, string name)
        {
            // Missing columns are loaded through the connection-opening GetColumns. Matching is
            // exact and case-sensitive, and the first column with the name wins.
            if (table.Columns == null)
                GetColumns(table);

            foreach (IColumn column in table.Columns)
            {
                if (column.Name == name)
                    return column;
            }
            return null;
        }

        /// <summary>
        /// Wraps Connect, logs DFDataAccessException and a failed connection, and returns null in
        /// those cases. Callers pass the result to Disconnect.
        /// </summary>
        private DFConnection GetConnection(ITable table)
        {
            DFConnection connection = null;
            try
            {
                connection = Connect(table);

            }
            catch (DFDataAccess.DFDataAccessException exp)
            {
                log.Error("Error trying to get data source from DAC", exp);
            }

            if (connection == null)
            {
                log.Debug("Unable to make a connection for table: " + table.Name);
                return null;
            }
            
            return connection;
        }

        /// <summary>
        /// Orders foreign-key rows by other table and then by column sequence within it.
        /// </summary>
        private static int CompareForeignKeys(ForeignKeyInfo key1, ForeignKeyInfo key2)
        {
            // String.CompareTo uses a culture-sensitive comparison. Equal sort keys fall through
            // to sequence, so 1 comes before 2 for the same table.
            int comp = key1.SortKey.CompareTo(key2.SortKey);
            if (comp != 0)
                return comp;
            if (key1.ColSequence > key2.ColSequence)
                return 1;
            else if (key1.ColSequence < key2.ColSequence)
                return -1;
            return 0;
        }

        // INavigationService Implementation
        #region INavigationService<IEntity> Members

        public IList<IEntity> GetChildren(IEntity parent)
        {
            // Only tables have children, namely their columns; any other entity gets an empty
            // list. Getting the columns may open a connection the first time.
            IList<IEntity> entities = new List<IEntity>();
            if (parent is ITable)
            {
                ITable table = (ITable)parent;
                IList<IColumn> columns = this.GetColumns(table);
                // GetColumns returns null when no connection can be made; the table then has no
                // children.
                if (columns == null)
                    return entities;
                foreach (IColumn column in columns)
                {
                    entities.Add(column);
                }
            }
            return entities;
        }

        /// <summary>
        /// Returns true only for tables, matching the parents that GetChildren handles.
        /// </summary>
        public bool AllowsChildren(IEntity item)
        {
            if (item is ITable)
                return true;
            return false;
        }

        /// <summary>
        /// Returns null for every item, so this service never reports a parent.
        /// </summary>
        public IEntity GetParent(IEntity item)
        {
            return null;
        }

        #endregion
    }
}
