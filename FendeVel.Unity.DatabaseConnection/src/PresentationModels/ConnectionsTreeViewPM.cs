using System.Collections.Generic;
using System.Linq;

using FendeVel.Unity.Common.PresentationModels;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.PresentationModels;

namespace FendeVel.Unity.DatabaseConnection.PresentationModels
{
    /// <summary>
    /// Presentation Model for the Connections Tree Panel
    /// </summary>
    public class ConnectionsTreeViewPM : AbstractTreeViewPM, IConnectionsTreeViewPM
    {
        // Services.
        private IDatabaseConnectionService _svcDB;
        private IIconTypeCacheService _svcIcon;
        private string _label;
        private IList<DatabaseConnectionDetailTypes> _connTypes;

        #region Constructors

        public ConnectionsTreeViewPM(IDatabaseConnectionService svcDB, IIconTypeCacheService svcIcon)
        {
            // Save off the database service.
            _svcDB = svcDB;
            _svcIcon = svcIcon;

            // LoadRootItems runs here, before any caller can set ConnectionTypes, so the first
            // load always includes every connection; a later change to ConnectionTypes has no
            // effect until LoadRootItems is called again.
            LoadRootItems();
        }

        #endregion

        #region Private methods

        // Populate the root items.
        protected override void LoadRootItems()
        {
            // Clear out the root items.
            RootItems.Clear();

            // There is no Root item for this view.

            IEnumerable<IEntity> dbCollection;
            
            if (ConnectionTypes == null || ConnectionTypes.Count == 0)
            {
                //when ConnectionTypes is null or empty, include them all.
                dbCollection = _svcDB.DatabaseConnections;
            }
            else
            {
                // Any non-empty list restricts the view to connections of those types; the result
                // is cast back to IEntity so both branches feed the same loop.
                dbCollection = _svcDB.GetDatabaseConnectionsByType(ConnectionTypes).Cast<IEntity>();
            }
            
            // Add each database connection.
            foreach (IEntity entity in dbCollection)
            {
                // Each connection becomes a top-level node with no parent, since this view has no
                // single root item.
                RootItems.Add(CreateRootItem(entity));
            }
        }

        private DatabasesItemPM CreateRootItem(IEntity entity)
        {
            DatabasesItemPM item;            
                            
            // The null parent marks the item as top-level, and _svcDB is passed as the navigation
            // service, which DatabasesItemPM casts back to IDatabaseConnectionService.
            item = new DatabasesItemPM(entity, _svcDB, _svcIcon, this, null);
            item.ID = entity.ID;
            item.IsEditable = false;

            return item;
        }
        #endregion

        #region Interface Implementation
        //
        //IConnectionsTreeViewPM
        //These are needed to properly define the module's settings for the view subset

        public string Label
        {
            get { return _label; }
            set
            {
                if (_label == value)
                {
                    return;
                }
                _label = value;
            }
        }

        // Gets or sets the list of types to show in this view.
        // If the list is empty or null, show them all.
        public IList<DatabaseConnectionDetailTypes> ConnectionTypes
        {
            get { return _connTypes; }
            set
            {
                // Assigning the same list instance is ignored; nothing here reloads the tree,
                // whether the value changes or not.
                if (_connTypes == value)
                {
                    return;
                }
                _connTypes = value;               
            }
        }

        #endregion

        #region Root Item

        /// <summary>
        /// Optional single root node labelled with the data tree name, whose children are the
        /// connections filtered the same way as LoadRootItems.
        /// </summary>
        public class RootItemPM : NavigableEntityPM
        {
            // DatabaseConnection service.
            private IDatabaseConnectionService _svc;
            private ConnectionsTreeViewPM _treePM;

            #region Constructors

            public RootItemPM(IEntity entity, INavigationService<IEntity> navSvc, IIconTypeCacheService iconSvc, ITreeViewPM treeModel)
                : base(entity, navSvc, iconSvc, treeModel, null, true)
            {
                // Save off the database service.
                _svc = (IDatabaseConnectionService)navSvc;
                // The tree model must be a ConnectionsTreeViewPM, or this cast throws; the filter
                // is read from it each time children load.
                _treePM = (ConnectionsTreeViewPM)treeModel;
                this.Name = FendeVel.Unity.DatabaseConnection.Properties.Resources.DataTreeName;
                this.Icon = iconSvc.GetIcon("Navigation/DatabaseAll16.png");
                // The fixed ID "/Data" identifies this node as the data root.
                ID = "/Data";
            }

            #endregion

            #region Protected methods
            /// <summary>
            /// Create a child PresentationModel from the item, to be injected as the child.
            /// </summary>
            /// <param name="child">The child item to be added.</param>
            /// <returns>PresentationModel based on the child item.</returns>
            protected override ITreeViewItemPM CreateChildPM(IEntity child)
            {
                // Child nodes share this node's tree model and take this node as parent, unlike
                // the parentless items built by CreateRootItem.
                return new DatabasesItemPM(child, _svc, _iconSvc as IIconTypeCacheService, this.TreeModel, this)
                {
                    ID = child.ID,
                    IsEditable = false
                };
            }


            protected override bool AllowsChildren()
            {
                // This folder always has children.
                return true;
            }

            protected override IEnumerable<IEntity> LoadChildren()
            {
                IEnumerable<IEntity> dbCollection = null;
                // ConnectionTypes is read at expand time, so a filter set after construction
                // applies here even though the flat root list is unaffected.
                if ((_treePM.ConnectionTypes == null) || (_treePM.ConnectionTypes.Count == 0))
                {
                    //when ConnectionTypes is null or empty, include them all.
                    dbCollection = _svc.DatabaseConnections;
                }
                else
                {
                    dbCollection = _svc.GetDatabaseConnectionsByType(_treePM.ConnectionTypes).Cast<IEntity>();
                }

                // Return the children.
                return dbCollection;
            }
            #endregion
        }
        #endregion
    }
}
