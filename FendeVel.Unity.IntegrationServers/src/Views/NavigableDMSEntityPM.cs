using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views
{
    /// <summary>
    /// Tree node of a server entity whose children come from the management servers service.
    /// </summary>
    public class NavigableDMSEntityPM : NavigableEntityPM<IDMSEntity>
    {
        public NavigableDMSEntityPM(IDMSEntity entity, IManagementServersService navSvc, IIconService iconSvc, ITreeViewPM treeModel, ITreeViewItemPM parent)
            : base(entity, navSvc, iconSvc, treeModel, parent, true)
        {
        }

        protected override ITreeViewItemPM CreateChildPM(IDMSEntity child)
        {
            return new NavigableDMSEntityPM(child, (IManagementServersService)_svc, _iconSvc, TreeModel, this);
        }
    }
}
