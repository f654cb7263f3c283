using System;
using System.Collections.Generic;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.IntegrationServers.Views.ManagementServersListView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.PresentationModels
{
    /// <summary>
    /// Root tree node of the management servers. Its children are the configured servers, with their folders,
    /// jobs and services below them as the management servers service lists them. Selecting it shows the servers
    /// list; a server shows its details.
    /// </summary>
    public class ManagementServersRootPM : AbstractTreeViewItemPM<IISEntity>, IAdministrationItem, IViewPresenterProvider, ITreePopulateExceptionHandler
    {
        private readonly IUnityContainer _container;
        private readonly IManagementServersService _serversSvc;
        private readonly IIconService _iconSvc;

        public ManagementServersRootPM(IUnityContainer container, IManagementServersService serversSvc, IIconService iconSvc, ITreeViewPM treeModel)
            : base(treeModel, null, true)
        {
            _container = container;
            _serversSvc = serversSvc;
            _iconSvc = iconSvc;
            Name = Properties.Resources.ManagementServersItemPMName;
            Icon = iconSvc.GetIcon("Navigation/IntegrationServerAll16.png");
            PopulateExceptionCallback = ResetUnbrowsable;
        }

        protected override IEnumerable<IISEntity> LoadChildren()
        {
            return _serversSvc.GetServers();
        }

        protected override ITreeViewItemPM CreateChildPM(IISEntity child)
        {
            return new ManagementServerItemPM(child, this, _container, _serversSvc, _iconSvc, TreeModel);
        }

        public IViewPresenter ViewPresenter
        {
            get
            {
                // The list shows the definitions that loading the servers reads.
                _serversSvc.GetServers();
                IManagementServersListPresenter list = _container.Resolve<IManagementServersListPresenter>();
                return new DetailsPresenter(list, list.View);
            }
        }

        #region IAdministrationItem implementation
        public object ToolBar
        {
            get { return null; }
        }

        public void HandleActivationChanged(object sender, ActivationChangedEventArgs e)
        {
        }

        public void HandleSelectionChanged(object sender, SelectionEventArgs e)
        {
        }

        public void HandleDefaultAction(object sender, DefaultActionEventArgs e)
        {
        }
        #endregion

        #region ITreePopulateExceptionHandler Members
        public PopulateExceptionCallbackDelegate PopulateExceptionCallback { get; set; }

        /// <summary>
        /// A server not connected yet, or of an unsupported version, refuses to be browsed ("ResetChildren"): its
        /// node is reset, so it can be expanded again once connected.
        /// </summary>
        private bool ResetUnbrowsable(Exception e, ITreeViewItemPM parentNode)
        {
            if (!(e is InvalidOperationException) || e.Message != "ResetChildren")
                return false;
            parentNode.Reset();
            return true;
        }
        #endregion

        /// <summary>
        /// A presenter of this tree's details as the studio shows it: its view, read once (reading a server's
        /// details view starts connecting to it), and the presenter, disposed when the studio shows another.
        /// </summary>
        internal class DetailsPresenter : IViewPresenter, IDisposable
        {
            private readonly IDisposable _presenter;

            public DetailsPresenter(IDisposable presenter, object view)
            {
                _presenter = presenter;
                View = view;
            }

            public object View { get; private set; }

            public void Dispose()
            {
                _presenter.Dispose();
            }
        }
    }
}
