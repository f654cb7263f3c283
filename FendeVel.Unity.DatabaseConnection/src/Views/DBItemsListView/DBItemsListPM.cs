/*
 * Loads the child entities of one selected database entity through the database connection service
 * and keeps them sorted by name. The branch taken depends on the entity: data hub connections and
 * Oracle/ODBC connections try catalogs first and fall back to schemas, schema, synonym and catalog
 * entities list schemas, and tables are fetched when that leaves nothing. The constructor only
 * stores the service and the entity, so LoadItems must run before GetEntityList returns loaded
 * data. HasCatalogs and HasTables record which level the list came from, and SetItems can replace
 * the list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DataAccess;
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView
{
    /// <summary>
    /// Presentationmodel to get all the entities for a specific selected db connection item. Used to populate tables/views/columns in dh connections.
    /// </summary>
    public class DBItemsListPM : IDBConnectionPM, IDisposable
    {
        // This is the set of results for the selected item.
        private IList<IEntity> _entityList;
        /// <summary>
        /// The entity whose children are listed; both its runtime type and its Type string choose
        /// the branch in LoadItems.
        /// </summary>
        private IEntity _selectedEntity;
        private IDatabaseConnectionService _svcDatabase;

        /// <summary>
        /// Nothing is fetched here; the first service call happens in LoadItems.
        /// </summary>
        public DBItemsListPM(IDatabaseConnectionService svcDatabase, IEntity selectedEntity)
        {
            this._svcDatabase = svcDatabase;
            this._selectedEntity = selectedEntity;
        }

        /// <summary>
        /// Takes the selected entity and retrieves all the sub-entities
        /// </summary>
        public void LoadItems()
        {
            // default no prompting
            this.LoadItems(false);
        }

        /// <summary>
        /// Example trace: an ODBC entity whose GetCatalogs returns an empty list falls back to
        /// GetSchemas; if that is also empty and no schema filter is defined, GetTables runs and
        /// HasTables becomes true. The prompt flag is passed to every service call except the first
        /// data hub catalog lookup. An entity matching none of the branches keeps the previous
        /// _entityList (null on a first call) and goes straight to the table step.
        /// </summary>
        public void LoadItems(bool prompt)
        {
            const string CATALOG = "Catalog";

            try
            {
                // try load dhubservers
                if ((this._selectedEntity is DataHubConnectionObject) || (this._selectedEntity is DataHubDsnConnectionObject))
                {
                    // The catalog lookup for data hub connections always passes false, so only the
                    // schema fallback can prompt.
                    this._entityList = this._svcDatabase.GetCatalogs(this._selectedEntity as DataHubConnectionObject, false);
                    if (this._entityList != null)
                    {
                        if (this._entityList.Count == 0)
                        {
                            this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity as DataHubConnectionObject, prompt);
                        }
                        else
                        {
                            // Neither flag is reset to false anywhere in this class, so a true
                            // value survives later loads.
                            this.HasCatalogs = true;
                        }
                    }
                    else
                    {
                        this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity as DataHubConnectionObject, prompt);
                    }
                }
                else if (this._selectedEntity.Type == DatabaseConnectionDetailTypes.Schema + "" ||
                        this._selectedEntity.Type == DatabaseConnectionDetailTypes.ORACLE_SYNONYM + "")
                {
                    // Schema and Oracle synonym entities ask for schemas of the entity itself.
                    this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity, prompt);
                }
                else if ((this._selectedEntity.Type == DatabaseConnectionDetailTypes.ORACLE + "") ||
                        (this._selectedEntity.Type == DatabaseConnectionDetailTypes.ODBC_SQLServer + "") ||
                        (this._selectedEntity.Type == DatabaseConnectionDetailTypes.ODBC_Teradata + "") ||
                        (this._selectedEntity.Type == DatabaseConnectionDetailTypes.ODBC + ""))
                {
                    this._entityList = this._svcDatabase.GetCatalogs(this._selectedEntity, prompt);
                    if (this._entityList != null)
                    {
                        if (this._entityList.Count == 0)
                        {
                            this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity, prompt);
                        }
                        else
                        {
                            this.HasCatalogs = true;
                        }
                    }
                    else
                    {
                        this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity, prompt);
                    }
                }
                else if (this._selectedEntity.Type == CATALOG)
                {
                    // A catalog entity's children are its schemas.
                    this._entityList = this._svcDatabase.GetSchemas(this._selectedEntity, prompt);
                }

                // Except for a "Schema" entity, tables are fetched only when the earlier steps
                // gave null or an empty list. They are fetched only if no schema filter is
                // defined; when one is defined, the list is left to become empty below.
                if (this._selectedEntity.Type != "Schema")
                {
                    if (this._entityList == null)
                    {
                        if (this._svcDatabase.IsSchemaFilterDefined(this._selectedEntity))
                        {
                            this._entityList = null;
                        }
                        else
                        {
                            this.HasTables = true;
                            this._entityList = this._svcDatabase.GetTables(this._selectedEntity, prompt);
                        }
                    }
                    else if (this._entityList.Count == 0)
                    {
                        if (this._svcDatabase.IsSchemaFilterDefined(this._selectedEntity))
                        {
                            this._entityList = null;
                        }
                        else
                        {
                            this.HasTables = true;
                            this._entityList = this._svcDatabase.GetTables(this._selectedEntity, prompt);
                        }
                    }
                }
                else
                {
                    // An entity whose Type is exactly "Schema" always lists tables, overwriting
                    // anything an earlier branch stored.
                    this.HasTables = true;
                    this._entityList = this._svcDatabase.GetTables(this._selectedEntity, prompt);
                }

                // A null result becomes an empty list so the sort below has a source and callers
                // get an empty list rather than null.
                if (this._entityList == null)
                {
                    this._entityList = new List<IEntity>(); ;
                }
            }
            catch (DFDataAccessException ex)
            {
                    // Data access exceptions from the service pass straight to the caller.
                    throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is turned into a DFDataAccessException carrying only its
                // message.
                throw new DFDataAccessException(ex.Message);
            }

            // The query's source is the list object present now, so replacing the field on the
            // next line does not empty it. Example: names "Orders", "Customers" come out as
            // "Customers", "Orders".
            var sortEntityList = from srtName in this._entityList
                                 orderby srtName.Name
                                 select srtName;

            // The sorted result always goes into a fresh List owned by this class, separate from
            // the list the service returned.
            this._entityList = new List<IEntity>();

            foreach (IEntity name in sortEntityList)
            {
                this._entityList.Add(name);
            }                       
        }
        
        /// <summary>
        /// Returns the internal list itself, not a copy; null before any LoadItems or SetItems and
        /// after Dispose.
        /// </summary>
        public IList<IEntity> GetEntityList()
        {
            return this._entityList;
        }

        public bool HasTables { get; private set; }
        public bool HasCatalogs { get; private set; }

        /// <summary>
        /// The given list is stored as is, without sorting and without touching HasTables or
        /// HasCatalogs.
        /// </summary>
        public void SetItems(IList<IEntity> list)
        {
            this._entityList = list;
        }

        #region IDisposable Members

        /// <summary>
        /// Only drops references; after this, LoadItems can no longer reach the service.
        /// </summary>
        public void Dispose()
        {
            this._entityList = null;
            this._svcDatabase = null;
            this._selectedEntity = null;
        }

        #endregion
    }
}
