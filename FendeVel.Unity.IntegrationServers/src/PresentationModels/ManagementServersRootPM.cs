using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.IntegrationServers.Commands;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Views;
using FendeVel.Unity.IntegrationServers.Views.ManagementServersListView;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.PresentationModels
{
    /// <summary>
    /// Root tree node of the management servers. Its children are the configured servers, with their folders,
    /// jobs and services below them as the management servers service lists them. Selecting it shows the servers
    /// list; a server shows its details. Refresh (the command and the refresh timer) reloads the loaded nodes,
    /// keeping the expanded ones expanded; expand all expands a server; find in left pane selects an entity's node.
    /// While the selection is in its tree, the server commands (run, delete, test, WSDL, ...) act on it.
    /// </summary>
    public class ManagementServersRootPM : AbstractTreeViewItemPM<IISEntity>, IAdministrationItem, IViewPresenterProvider, ITreePopulateExceptionHandler
    {
        private readonly IUnityContainer _container;
        private readonly IManagementServersService _serversSvc;
        private readonly IIconService _iconSvc;
        private readonly IManagementServerCommands _commands;

        public ManagementServersRootPM(IUnityContainer container, IManagementServersService serversSvc, IIconService iconSvc, ITreeViewPM treeModel, IEventAggregator aggregator, IManagementServerCommands commands)
            : base(treeModel, null, true)
        {
            _container = container;
            _serversSvc = serversSvc;
            _iconSvc = iconSvc;
            _commands = commands;
            Name = Properties.Resources.ManagementServersItemPMName;
            Icon = iconSvc.GetIcon("Navigation/IntegrationServerAll16.png");
            PopulateExceptionCallback = ResetUnbrowsable;
            aggregator.GetEvent<RefreshDMSEvent>().Subscribe(o => Reload(), ThreadOption.UIThread, true);
            aggregator.GetEvent<ExpandDMSEntityInDMSTreeEvent>().Subscribe(e => Expand(Find(e)), ThreadOption.UIThread, true);
            aggregator.GetEvent<FindDMSEntityInDMSTreeEvent>().Subscribe(e => Select(Find(e)), ThreadOption.UIThread, true);
        }

        private void Reload()
        {
            var expanded = new HashSet<string>();
            CollectExpanded(this, expanded);
            Reset();
            if (IsExpanded) Reexpand(this, expanded);
        }

        private static void CollectExpanded(ITreeViewItemPM node, HashSet<string> expanded)
        {
            if (!node.IsPopulated) return;
            foreach (ITreeViewItemPM child in node.Children)
            {
                if (child.IsExpanded && child.ID != null) expanded.Add(child.ID);
                CollectExpanded(child, expanded);
            }
        }

        /// <summary>Expands a node, which loads its children anew, and again those of them that were expanded.</summary>
        private static void Reexpand(ITreeViewItemPM node, HashSet<string> expanded)
        {
            node.IsExpanded = true;
            foreach (ITreeViewItemPM child in node.Children.ToList())
            {
                if (child.ID != null && expanded.Contains(child.ID)) Reexpand(child, expanded);
            }
        }

        /// <summary>The node of an entity, loading the nodes above it as the service gives its parents.</summary>
        private ITreeViewItemPM Find(IDMSEntity entity)
        {
            var path = new List<IDMSEntity>();
            for (IDMSEntity current = entity; current != null; current = _serversSvc.GetParent(current)) path.Insert(0, current);
            ITreeViewItemPM node = this;
            foreach (IDMSEntity step in path)
            {
                node.ExpandAndWait();
                node = node.Children.FirstOrDefault(child => child.ID == step.ID);
                if (node == null) return null;
            }
            return node == this ? null : node;
        }

        private static void Expand(ITreeViewItemPM node)
        {
            if (node != null) node.IsExpanded = true;
        }

        private static void Select(ITreeViewItemPM node)
        {
            if (node != null) node.IsSelected = true;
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
            _commands.IsActive = e.IsActive;
            _commands.RefreshActive = e.IsActive;
        }

        public void HandleSelectionChanged(object sender, SelectionEventArgs e)
        {
            // The server tree's commands act on the selected server, folder, job or service.
            var node = e.SelectedItem as NavigableDMSEntityPM;
            _commands.SelectedItems = node == null ? new List<IDMSEntity>() : new List<IDMSEntity> { node.Entity };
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
