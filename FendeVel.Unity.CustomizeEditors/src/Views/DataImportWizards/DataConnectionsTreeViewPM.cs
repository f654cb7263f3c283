/*
 * Builds the root level of a database connection tree, with one non-editable item for each
 * connection the database service reports. IncludeFields is on by default, so table items below
 * can list their columns.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

using System;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards
{
    #region DataConnectionsTreeViewPM

    public class DataConnectionsTreeViewPM : AbstractTreeViewPM, IDataConnectionsTreeViewPM, IDisposable
    {
        #region Fields
        private IDatabaseConnectionService _svcDB;
        private IIconTypeCacheService _svcIcon;
        #endregion

        #region IDataConnectionsTreeViewPM
        public bool IncludeFields { get; set; }
        #endregion

        public DataConnectionsTreeViewPM(
                IDatabaseConnectionService svcDB
                , IIconTypeCacheService svcIcon)
        {
            this._svcDB = svcDB;
            this._svcIcon = svcIcon;

            this.IncludeFields = true;

            LoadRootItems();
        }

        #region Private

        protected override void LoadRootItems()
        {
            // Cleared first so a reload does not duplicate connections.
            RootItems.Clear();
            foreach (IEntity entity in _svcDB.DatabaseConnections)
            {
                RootItems.Add(CreateRootItem(entity));
            }

        }

        /// <summary>
        /// Roots have no parent. The tree itself is passed so that descendant table items can read
        /// its IncludeFields.
        /// </summary>
        private DatabasesItemPM CreateRootItem(IEntity entity)
        {
            DatabasesItemPM pm = new DatabasesItemPM(entity, _svcDB, _svcIcon, this, null);
            pm.ID = entity.ID;
            pm.IsEditable = false;

            return pm;
        }
        #endregion
    }

    #endregion
}
