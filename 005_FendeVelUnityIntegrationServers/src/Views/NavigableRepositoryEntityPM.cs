using System.Collections.Generic;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views
{
    /// <summary>
    /// Tree node of a repository entity whose children come from a navigation service.
    /// </summary>
    public class NavigableRepositoryEntityPM : AbstractTreeViewItemPM<IRepositoryEntity>
    {
        protected INavigationService<IRepositoryEntity> _navSvc;
        protected IIconService _iconSvc;

        public NavigableRepositoryEntityPM(IRepositoryEntity entity, INavigationService<IRepositoryEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : base(treeModel, parent, true)
        {
            Entity = entity;
            _navSvc = navSvc;
            _iconSvc = iconSvc;
            if (entity != null)
            {
                Name = entity.Name;
                ID = entity.ID;
                if (iconSvc != null) Icon = iconSvc.GetTypeIcon(entity.Type);
            }
        }

        public IRepositoryEntity Entity { get; private set; }

        /// <summary>True for a folder of the repository.</summary>
        public bool IsFolder
        {
            get { return Entity != null && Entity.Type == "Folder"; }
        }

        protected override bool AllowsChildren()
        {
            return _navSvc != null && _navSvc.AllowsChildren(Entity);
        }

        protected override IEnumerable<IRepositoryEntity> LoadChildren()
        {
            return _navSvc.GetChildren(Entity);
        }

        protected override ITreeViewItemPM CreateChildPM(IRepositoryEntity child)
        {
            return new NavigableRepositoryEntityPM(child, _navSvc, _iconSvc, TreeModel, this);
        }
    }
}
