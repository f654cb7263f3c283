/*
 * Backs a view in which the user picks an integration server, browses its folders and creates new
 * ones. The constructor loads the server list, builds the CreateFolder command and becomes the
 * model of both the outer view and the tree view; the tree reaches its nodes through RootItems and
 * TreeModel. Setting Server hands the server to SingleServerTreeViewPM, which rebuilds the tree.
 * Tree selection events update the folder that GetSelectedFolder returns. ExecuteCreateFolder asks
 * for a name with NewFolderDialogPresenter, creates the folder under the selected folder, adds it
 * to the tree and selects it with FindInTree. The shared timer is stopped throughout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using FendeVel.Framework.Patterns;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;

using Microsoft.Practices.Unity;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    public class TransportPresenter: ITransportPresenter, INotifyPropertyChanged
    {
        #region Private Members

        private ITransportView _view;
        private ISingleServerTreeView _treeView;
        private SingleServerTreeViewPM _treeModel;
        private IManagementServersService _service;
        private IMessageBoxService _svcMsg;
        private IIconService _svcIcons;
        private IUnityContainer _container;
        private IList<IISEntity> _lServers;
        private IDMSEntity _folder;
        private IList<IRepositoryEntity> _reposEntities;
        private IISEntity _server;

        #endregion

        #region Constructors

        public TransportPresenter(
            ITransportView view,
            ISingleServerTreeView treeView,
            SingleServerTreeViewPM treeModel,
            IManagementServersService service,
            IMessageBoxService svcMsg,
            IIconService svcIcons,
            IUnityContainer container)
        {
            _view = view;
            _treeView = treeView;
            _treeModel = treeModel;
            _service = service;
            _svcMsg = svcMsg;
            _svcIcons = svcIcons;
            _container = container;

            // The server list is fetched once here; Servers wraps a fresh copy of it on every
            // read.
            _lServers = _service.GetServers();

            // IsEnabled is set once and not changed in this class. ExecuteCreateFolder itself does
            // nothing when the selection is not a folder node.
            CreateFolder = new VisualCommand(
                    ExecuteCreateFolder,
                    Resources.TransportDialogPresenterCommandNewFolderText,
                    svcIcons.GetActionIcon("FolderNew16.png"),
                    Resources.TransportDialogPresenterCommandNewFolderTooltip)
                {
                    IsEnabled = true
                };

            _view.Model = this;
            _treeView.Model = this;
            // _folder stays null until the first selection event arrives from the tree view.
            _treeView.SelectionChanged += HandleTreeSelectionChanged;
        }
        #endregion

        #region Methods

        #region ITransportDialogPresenter Members

        public Object View
        {
            get { return _view as Object; }
        }

        public IDMSEntity GetSelectedFolder()
        {
            return _folder;
        }

        public IList<IRepositoryEntity> RepositoryEntities
        {
                get { return _reposEntities; }
                // Stores the list without raising PropertyChanged.
                set
                {
                    if(_reposEntities == value)
                    {
                        return;
                    }

                    _reposEntities = value;
                }
        }

        public void FindInTree(IDMSEntity entity)
        {
            // The wait cursor covers the whole recursive expansion. When the node is found it is
            // selected and the tree gets focus; when it is not, nothing changes.
            using (new WaitCursor())
            {
                ITreeViewItemPM item = _treeModel.ExpandToItem(entity);

                if (item != null)
                {
                    item.IsSelected = true;
                    _treeView.FocusContents();
                }
            }
        }

        public SingleServerTreeViewPM TreeModel
        {
            get { return _treeModel; }
        }

        public IList<ITreeViewItemPM> RootItems
        {
            // Delegates to the tree model, so it always shows the folders of the server assigned
            // most recently.
            get { return _treeModel.RootItems; }
        }

        public object LocationView
        {
            get { return _treeView; }
        }

        public ReadOnlyObservableCollection<IISEntity> Servers
        {
            // Each read wraps a new ObservableCollection copy of _lServers. The setter stores the
            // given collection itself and notifies under the name "Servers".
            get { return new ReadOnlyObservableCollection<IISEntity>(new ObservableCollection<IISEntity>(_lServers)); }
            set
            {
                _lServers = value;
                FirePropertyChanged(ServersPropertyName);
            }
        }

        public IISEntity Server
        {
            get { return _server; }
            set
            {
                // The same server reference returns early. Otherwise the tree reloads through
                // ServerEntity before PropertyChanged for "Server" is raised.
                if (_server == value)
                {
                    return;
                }
                _server = value;
                if (_treeModel != null)
                {
                    _treeModel.ServerEntity = _server;
                }

                FirePropertyChanged(ServerPropertyName);
            }
        }

        #endregion
        #endregion
        #region Properties

        #region ISelectionProvider Members

        public ISelectionProvider TreeSelectionProvider
        {
            get { return _treeView; }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


        #region CreateFolder

        private void HandleTreeSelectionChanged(object sender, SelectionEventArgs e)
        {
            // For example, selecting a FolderItemPM stores its Entity, and selecting a plain
            // IDMSEntity stores it directly. A null item, or one that is neither type, sets
            // _folder to null.
            if (_treeView.SelectedItems.Count < 1)
            {
                return;
            }

            IDMSEntity folder = null;
            if (_treeView.SelectedItems[0] is NavigableDMSEntityPM)
            {
                folder = ((NavigableDMSEntityPM)_treeView.SelectedItems[0]).Entity;
            }
            else if (_treeView.SelectedItems[0] is IDMSEntity)
            {
                folder = _treeView.SelectedItems[0] as IDMSEntity;
            }

            _folder = folder;
        }

        public VisualCommand CreateFolder { get; private set; }

        private void ExecuteCreateFolder()
        {
            if (_treeView.SelectedItems.Count < 1)
            {
                return;
            }

            // Only FolderItemPM nodes can receive a new folder; any other selection ends the
            // command without a message.
            SingleServerTreeViewPM.FolderItemPM parentPM = _treeView.SelectedItems[0] as SingleServerTreeViewPM.FolderItemPM;

            if (parentPM == null)
            {
                return;
            }

            var presenter = _container.Resolve<NewFolderDialogPresenter>();

            // The timer is stopped before the dialog opens and started again in finally, so it
            // resumes after a cancel, a failure or an exception.
            var timer = _container.Resolve<ITimerService>();
            timer.Stop();
            try
            {
                if (presenter.Show())
                {
                    using (new WaitCursor())
                    {
                        // The new path joins the selected folder's Path and the entered name. For
                        // example, "Root\Jobs" and "Daily" give "Root\Jobs\Daily" with the Windows
                        // separator.
                        string path = System.IO.Path.Combine(_folder.Path, presenter.Name);

                        // A null result counts as failure and falls through to the error message
                        // below.
                        var entity = DMSCommon.CreateFolderEntity(_container, _folder.SvcID, path, _folder.ContainerType);

                        if (entity != null)
                        {
                            // On success the node is added to the parent in memory and then found
                            // again with FindInTree, which selects and focuses it; the return
                            // skips the failure message.
                            _treeModel.AddNewFolder(parentPM, entity);
                            FindInTree(entity);
                            return;
                        }

                        _svcMsg.Show("Unable to create the new folder");
                    }
                }
            }
            finally
            {
                timer.Start();
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            // Raises PropertyChanged only when there are subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #endregion

        #region Property Names

        #region Server member

        /// <summary>
        /// Gets the name of the servers property.
        /// </summary>
        /// <remarks>Intended for use in data binding.</remarks>
        private static string ServersPropertyName = "Servers";

        /// <summary>
        /// Gets the name of the server property.
        /// </summary>
        /// <remarks>Intended for use in data binding.</remarks>
        private static string ServerPropertyName = "Server";

        #endregion

        #endregion
    }
}
