using System.Collections.Generic;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views
{
    /// <summary>
    /// Tree node of a server entity whose children come from the management servers service.
    /// </summary>
    public class NavigableDMSEntityPM : AbstractTreeViewItemPM<IDMSEntity>
    {
        protected IManagementServersService _navSvc;
        protected IIconService _iconSvc;

        public NavigableDMSEntityPM(IDMSEntity entity, IManagementServersService navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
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

        public IDMSEntity Entity { get; private set; }

        protected override bool AllowsChildren()
        {
            return _navSvc != null && _navSvc.AllowsChildren(Entity);
        }

        protected override IEnumerable<IDMSEntity> LoadChildren()
        {
            return _navSvc.GetChildren(Entity);
        }

        protected override ITreeViewItemPM CreateChildPM(IDMSEntity child)
        {
            return new NavigableDMSEntityPM(child, _navSvc, _iconSvc, TreeModel, this);
        }
    }
}
