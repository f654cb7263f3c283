using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.IntegrationServers.Views;
using FendeVel.Unity.IntegrationServers.Views.ManagementServerView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.PresentationModels
{
    /// <summary>
    /// Tree node of a management server below the servers' root. Selecting it shows its details: the connection,
    /// then the summary, DSN connections and security tabs.
    /// </summary>
    public class ManagementServerItemPM : NavigableDMSEntityPM, IViewPresenterProvider
    {
        private readonly IUnityContainer _container;

        public ManagementServerItemPM(IISEntity server, ManagementServersRootPM root, IUnityContainer container, IManagementServersService navSvc, IIconService iconSvc, ITreeViewPM treeModel)
            : base(server, navSvc, iconSvc, treeModel, root)
        {
            _container = container;
        }

        public IViewPresenter ViewPresenter
        {
            get
            {
                // The details and their tabs take the server from the container they are given, which the
                // details presenter disposes with itself.
                IUnityContainer child = _container.CreateChildContainer();
                child.RegisterInstance<IISEntity>((IISEntity)Entity, new ExternallyControlledLifetimeManager());
                IManagementServerDetailsPresenter details = child.Resolve<IManagementServerDetailsPresenter>();
                return new ManagementServersRootPM.DetailsPresenter(details, details.View);
            }
        }
    }
}
