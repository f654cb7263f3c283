/*
 * Builds tree nodes for database connections and their contents. Each node makes children of its
 * own type, handing on the same navigation service, icon cache and tree model, and gives table
 * children a view or physical-table icon. It can also select the tree item that matches a data URI
 * by asking the owning DatabaseConnectionsTreeViewPM to search, which may expand nodes along the
 * way.
 */
using System;


using FendeVel.Unity.Common.PresentationModels;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Navigation;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.PresentationModels
{
    /// <summary>
    /// Base Presentation Model for the Connection Types Node Items
    /// </summary>
    public class DatabasesItemPM : NavigableEntityPM, IDatabasesItemPM, IDisposable
    {
        private INavigationService<IEntity> _svc;        
        private IUnityContainer _container;
        private IDatabaseConnectionService _dbSvc;
        private IDatabaseConnectionPathURIService _uriSvc;
                
        private ITreeViewPM _treeModel;
        private IIconTypeCacheService _iconSvc;

        #region Constructors

        public DatabasesItemPM(IEntity entity, INavigationService<IEntity> navSvc, IIconTypeCacheService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : base(entity, navSvc, iconSvc, treeModel, parent, true)
        {
            // Save off the services.
            _iconSvc = iconSvc;
            _svc = navSvc;
            _treeModel = treeModel;
            _dbSvc = navSvc as IDatabaseConnectionService;
            _svc = navSvc;
            // The navigation service must also implement IDatabaseConnectionService; otherwise the
            // cast above gives null and this call throws.
            _uriSvc = _dbSvc.getURIService();
            _svc = navSvc;
        }

        #endregion

        protected override ITreeViewItemPM CreateChildPM(IEntity child)
        {
            NavigableEntityPM pm = new DatabasesItemPM(child, _svc, _iconSvc, _treeModel, this);

            // Only table children get an icon here, and only when an icon cache was supplied.
            if((child is ITable) && (_iconSvc != null))
            {
                // The match is exact and case-sensitive: only "VIEW" gets the view icon, and any
                // other value, null included, gets the physical-table icon.
                if(((ITable)child).TableType == "VIEW")
                    pm.Icon = _iconSvc.GetTypeIcon("TablePhysicalView");
                else
                    pm.Icon = _iconSvc.GetTypeIcon("TablePhysical");
            }
            pm.ID = child.ID;
            pm.IsEditable = false;
            return pm;
        }

        //
        //IDatabasesItemPM Interface
        //
        public bool FindInDataItem(IDataURI pathURI, bool bVal)
        {
            IDataURI uri = pathURI;
            if (uri == null)
                return false;

            string sURI = uri.ToString();
            if (TreeModel is DatabaseConnectionsTreeViewPM)
            {
                DatabaseConnectionsTreeViewPM dbTree = TreeModel as DatabaseConnectionsTreeViewPM;
                // FindUriItems yields lazily, so returning on the first match stops the search
                // there: only that item is selected and no further nodes are expanded.
                foreach (ITreeViewItemPM item in dbTree.FindUriItems(uri))
                {
                    item.IsSelected = true;
                    return true;
                }
            }
            // Also reached when the tree model is not a DatabaseConnectionsTreeViewPM, in which
            // case no search is made.
            return false;
        }

        public void Dispose() { }
    }
}
