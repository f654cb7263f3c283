using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// A tree node of an entity whose children come from a navigation service: its name, ID and type icon come
    /// from the entity, and each child entity gets a node of the same kind.
    /// </summary>
    public class NavigableEntityPM : NavigableEntityPM<IEntity>
    {
        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel)
            : this(entity, navSvc, iconSvc, treeModel, null, true)
        {
        }

        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : this(entity, navSvc, iconSvc, treeModel, parent, true)
        {
        }

        public NavigableEntityPM(IEntity entity, INavigationService<IEntity> navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent, bool lazyLoadChildren)
            : base(entity, navSvc, iconSvc, treeModel, parent, lazyLoadChildren)
        {
        }

        protected override ITreeViewItemPM CreateChildPM(IEntity child)
        {
            return new NavigableEntityPM(child, _svc, _iconSvc, TreeModel, this);
        }
    }
}
