using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// A tree node of an entity whose children come from a navigation service: its name, ID and type icon come
    /// from the entity, and each child entity gets a node of the same kind.
    /// </summary>
    public class NavigableEntityPM : AbstractTreeViewItemPM<IEntity>
    {
        /// <summary>The navigation service the children come from (derived nodes of part 009 read it as _svc).</summary>
        protected readonly INavigationService<IEntity> _svc;
        /// <summary>The icon service (derived nodes of part 009 read it as _iconSvc).</summary>
        protected readonly IIconService _iconSvc;

        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel)
            : this(entity, navSvc, iconSvc, treeModel, null, true)
        {
        }

        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : this(entity, navSvc, iconSvc, treeModel, parent, true)
        {
        }

        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent, bool lazyLoadChildren)
            : base(treeModel, parent, lazyLoadChildren)
        {
            Entity = entity;
            _svc = navSvc;
            _iconSvc = iconSvc;
            if (entity != null)
            {
                Name = entity.Name;
                ID = entity.ID;
                if (iconSvc != null) Icon = iconSvc.GetTypeIcon(entity.Type);
            }
        }

        public IEntity Entity { get; private set; }

        protected override bool AllowsChildren()
        {
            return _svc != null && _svc.AllowsChildren(Entity);
        }

        protected override IEnumerable<IEntity> LoadChildren()
        {
            return _svc.GetChildren(Entity);
        }

        protected override ITreeViewItemPM CreateChildPM(IEntity child)
        {
            return new NavigableEntityPM(child, _svc, _iconSvc, TreeModel, this);
        }
    }
}
