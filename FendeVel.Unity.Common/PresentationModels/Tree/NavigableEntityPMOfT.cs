using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// A tree node of an entity whose children come from a navigation service: its name, ID and type icon come
    /// from the entity. Derived nodes say which node each child entity gets.
    /// </summary>
    public abstract class NavigableEntityPM<T> : AbstractTreeViewItemPM<T> where T : IEntity
    {
        /// <summary>The navigation service the children come from.</summary>
        protected readonly INavigationService<T> _svc;
        /// <summary>The icon service.</summary>
        protected readonly IIconService _iconSvc;

        protected NavigableEntityPM(T entity, INavigationService<T> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent, bool lazyLoadChildren)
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

        public T Entity { get; private set; }

        protected override bool AllowsChildren()
        {
            return _svc != null && _svc.AllowsChildren(Entity);
        }

        protected override IEnumerable<T> LoadChildren()
        {
            return _svc.GetChildren(Entity);
        }
    }
}
