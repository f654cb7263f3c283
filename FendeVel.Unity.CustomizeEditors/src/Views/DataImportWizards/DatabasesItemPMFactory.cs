/*
 * Tree items for browsing database connections. Each item asks the database service whether it has
 * children and what they are, then turns each child into an item through the factory. The factory
 * picks a table item for entities typed "Table" and a generic item otherwise, and gives every item
 * the entity's ID and marks it non-editable. Table items list their columns from the table service
 * instead, and they expand only when the owning tree's IncludeFields was true when the item was
 * created.
 */
using System;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    public class DatabasesItemPM : AbstractTreeViewItemPM<IEntity>
    {
        #region Private Fields
        IUnityContainer _container;
        IDatabaseConnectionService _dbSvc;
        IDatabaseConnectionPathURIService _uriSvc;
        ITreeViewPM _treeModel;
        IIconTypeCacheService _iconSvc;
        #endregion

        public DatabasesItemPM(IEntity entity
                , IDatabaseConnectionService dbSvc
                , IIconTypeCacheService iconSvc
                , ITreeViewPM treeModel
            , ITreeViewItemPM parent)
            : base(treeModel, parent, true)
        {
            _iconSvc = iconSvc;
            _dbSvc = dbSvc;
            _uriSvc = _dbSvc.getURIService();


            this.Entity = entity;
            this.Name = entity.Name;
            this.Icon = _iconSvc.GetTypeIcon(entity.Type);

            this._treeModel = treeModel;
        }

        #region override

        public IEntity Entity { get; private set; }

        protected override bool AllowsChildren()
        {
            // Without a service the item shows as a leaf.
            if (_dbSvc == null) return false;

            return _dbSvc.AllowsChildren(Entity);
        }

        protected override IEnumerable<IEntity> LoadChildren()
        {
            return _dbSvc.GetChildren(Entity);
        }

        protected override ITreeViewItemPM CreateChildPM(IEntity child)
        {
            // Children go through the factory so that table entities get the column-listing
            // behavior.
            return DatabasesItemPMFactory.Create(child, _dbSvc, _iconSvc, _treeModel, this);
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
        }
        #endregion
    }

    public class TableItemPM : DatabasesItemPM
    {
        private ITableService tableSvc;
        public TableItemPM(IEntity entity
                , IDatabaseConnectionService dbSvc
                , IIconTypeCacheService iconSvc
                , ITreeViewPM treeModel
                , ITreeViewItemPM parent)
            : base(entity, dbSvc, iconSvc, treeModel, parent)
        {
            this.tableSvc = dbSvc.getTableService();

            // Trees of any other kind leave IncludeFields at false, so their table items never
            // expand.
            if (treeModel is IDataConnectionsTreeViewPM)
            {
                this.IncludeFields = (treeModel as IDataConnectionsTreeViewPM).IncludeFields;
            }
        }

        protected override bool AllowsChildren()
        {
            return this.IncludeFields;
        }
        protected override IEnumerable<IEntity> LoadChildren()
        {
            // A null column list becomes an empty one. The columns are upcast to IEntity for the
            // base tree.
            return (tableSvc.GetColumns(Entity as ITable) ?? new List<IColumn>()).Select(entity => (IEntity)entity).ToList();
        }

        public bool IncludeFields { get; set; }
    }

    public class DatabasesItemPMFactory
    {
        public static DatabasesItemPM Create(IEntity entity
                , IDatabaseConnectionService dbSvc
                , IIconTypeCacheService iconSvc
                , ITreeViewPM treeModel
                , ITreeViewItemPM parent)
        {
            DatabasesItemPM pm;

            // Matched on the exact, case-sensitive type string. Anything else, including other
            // casings of "Table", becomes a generic item.
            switch (entity.Type)
            {
                case "Table":

                    pm = new TableItemPM(entity,dbSvc, iconSvc, treeModel,parent);
                    break;

                default:
                    pm = new DatabasesItemPM(entity,dbSvc, iconSvc, treeModel,parent);
                    break;
            }
            pm.ID = entity.ID;
            pm.IsEditable = false;

            return pm;
        }
    }
}
