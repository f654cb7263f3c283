/*
 * Loads the entities for a given entity from the database connection service and keeps them sorted
 * by Name for callers of GetEntityList. LoadItems must run before GetEntityList returns anything.
 * After DisposeFromTree, both lists are null and later reads return null. A failed load is logged
 * and rethrown as a plain Exception that carries the same message.
 */
namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    #region using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using FendeVel.Framework.Logging;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.DatabaseConnection;
    using FendeVel.Windows.Forms.Objects;

    using Microsoft.Practices.Composite.Presentation.Commands;

    #endregion

    public class DhConnectionListPM : IDhConnectionListPM
    {
        private IDatabaseConnectionService _svcDatabase;
        private IEntity _selectedEntity;
        private List<DataHubConnectionObject> _dsnConnectionItems;
        private IList<IEntity> EntityList;
        private ILog log;

        // containing commands for this
        private DelegateCommand<IDatabaseConnection> _contextCommand;

        /// <summary>
        /// iconSvc is accepted but not kept. selectedEntity is stored, but LoadItems works on the
        /// entity passed to it. The logger is named after this class's namespace.
        /// </summary>
        public DhConnectionListPM(IDatabaseConnectionService svcDatabase, IIconService iconSvc, IEntity selectedEntity)
        {
            this._selectedEntity = selectedEntity;
            this._svcDatabase = svcDatabase;
            log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
        }

        #region IDhConnectionListPM Members

        /// <summary>
        /// Fetches through GetDhDSN(entity, 0, entity.Name), orders the result by Name and copies
        /// it into a new List; names C, A, B come back as A, B, C. A null SelectedEntity fails on
        /// .Name inside the try block, so it is logged and rethrown like any service error.
        /// </summary>
        public void LoadItems(IEntity SelectedEntity)
        {
            try
            {
                this._dsnConnectionItems = new List<DataHubConnectionObject>();
                EntityList = this._svcDatabase.GetDhDSN(SelectedEntity, 0, SelectedEntity.Name);

                // OrderBy is deferred and keeps its reference to the fetched list. EntityList can
                // therefore be replaced on the next line while the loop still enumerates the
                // fetched entities.
                var sorted = EntityList.OrderBy(srtName => srtName.Name);

                this.EntityList = new List<IEntity>();
                foreach (IEntity ent in sorted)
                {
                    this.EntityList.Add(ent);
                }
            }
            catch (Exception ex)
            {
                this._dsnConnectionItems = new List<DataHubConnectionObject>();
                this.log.Error("Error retrieving federation server connections:  " + ex.Message);
                // Only the message is carried over. The original exception's type, stack trace and
                // inner exceptions are not attached.
                throw new Exception(ex.Message);
            }
        }

        public DelegateCommand<IDatabaseConnection> ContextCommand
        {
            get
            {
                return this._contextCommand;
            }
            set
            {
                this._contextCommand = value;
            }
        }

        public void DisposeFromTree()
        {
            this.EntityList = null;
            this._dsnConnectionItems = null;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IDhConnectionListPM Members


        public IList<IEntity> GetEntityList()
        {
            return EntityList;
        }

        #endregion
    }
}
