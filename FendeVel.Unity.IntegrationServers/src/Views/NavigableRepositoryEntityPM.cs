using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views
{
    /// <summary>
    /// Tree node of a repository entity whose children come from a navigation service.
    /// </summary>
    public class NavigableRepositoryEntityPM : NavigableEntityPM<IRepositoryEntity>
    {
        public NavigableRepositoryEntityPM(IRepositoryEntity entity, INavigationService<IRepositoryEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : base(entity, navSvc, iconSvc, treeModel, parent, true)
        {
        }

        /// <summary>The navigation service the children come from (the import tree's nodes read it under this name).</summary>
        protected INavigationService<IRepositoryEntity> _navSvc
        {
            get { return _svc; }
        }

        /// <summary>True for a folder of the repository.</summary>
        public bool IsFolder
        {
            get { return Entity != null && Entity.Type == "Folder"; }
        }

        protected override ITreeViewItemPM CreateChildPM(IRepositoryEntity child)
        {
            return new NavigableRepositoryEntityPM(child, _navSvc, _iconSvc, TreeModel, this);
        }
    }
}
