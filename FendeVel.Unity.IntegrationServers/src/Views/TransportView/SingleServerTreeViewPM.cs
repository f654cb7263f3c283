/*
 * Presentation model for the folder tree of one server. Assigning ServerEntity clears and rebuilds
 * the root items. If the server has no Security yet, the rebuild first tries to connect, and falls
 * back to authenticated or credentialed reconnects when that connect throws. It then keeps only
 * the server's children of six folder types, as FolderItemPM nodes. Each FolderItemPM applies the
 * same type filter to the children it loads. ExpandToItem walks up the service's parent chain and
 * expands each level on the way back down to find the node for an entity. AddNewFolder attaches a
 * newly created folder under an existing node without a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Unity.DISComm.Client;
using FendeVel.Unity.DISComm.Client.Portal;
using Microsoft.Practices.Composite.Logging;


namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
    public class SingleServerTreeViewPM: AbstractTreeViewPM
    {
        #region Private Members

        private IIconService _iconSvc;
        private IUnityContainer _container;
        private IManagementServersService _svrSvc;
        private IEventAggregator _aggregator;
        /// <summary>
        /// The server whose folders are shown; it is replaced only through ServerEntity, which
        /// reloads the tree.
        /// </summary>
        private IISEntity _server;

        #endregion

        #region Constructors

        public SingleServerTreeViewPM(
            IUnityContainer container,
            IIconService iconSvc,
            IManagementServersService svcSvc,
            IEventAggregator aggregator)
        {
            _iconSvc = iconSvc;
            _container = container;
            _svrSvc = svcSvc;
            _aggregator = aggregator;

            // Puts this instance in the container as ITreeViewPM, so later resolutions of
            // ITreeViewPM from that container return this model.
            _container.RegisterInstance<ITreeViewPM>(this);
        }

        #endregion

        #region Properties

        public IISEntity ServerEntity
        {
            get { return _server; }
            set
            {
                // Reference comparison: setting the same server again does not reload, while any
                // other value, including null, calls LoadRootItems.
                if (_server == value)
                {
                    return;
                }
                _server = value;
                LoadRootItems();
            }
        }

        #endregion

        #region Methods

        public void AddNewFolder(FolderItemPM parent, IDMSEntity folder)
        {
            // Adds the node in memory only; the parent's children are not fetched again from the
            // service.
            parent.Children.Add(new FolderItemPM(folder, _svrSvc, _iconSvc, this, parent));
        }

        /// <summary>
        /// Recursive. It gets the entity's parent, resolves the parent's node first, expands it and
        /// waits, then looks the entity up by ID. For example, with root folder R containing A
        /// containing B, ExpandToItem(B) calls ExpandToItem(A), which calls ExpandToItem(R). R has
        /// a null or self parent, so it is found among the existing items. R is expanded to find A,
        /// and A is expanded to find B.
        /// </summary>
        public ITreeViewItemPM ExpandToItem(IDMSEntity entity)
        {
            if (entity == null)
            {
                return null;
            }

            var parent = _svrSvc.GetParent(entity);

            // A null parent, or an entity that reports itself as its own parent, ends the
            // recursion. Only the first item FindItems yields is returned, or null when nothing
            // matches.
            if (parent == null || parent == entity)
            {
                foreach (ITreeViewItemPM item in FindItems(entity.ID))
                {
                    return item;
                }
                return null;
            }

            // A null result means some ancestor could not be located, and that null is passed back
            // up unchanged.
            ITreeViewItemPM parentItem = ExpandToItem(parent);

            if (parentItem != null)
            {
                // The parent is expanded and waited on before the search, so the lookup of the
                // child runs only after expansion has finished.
                parentItem.ExpandAndWait();

                foreach (ITreeViewItemPM item in FindItems(entity.ID))
                {
                    return item;
                }
            }
            return null;
        }

        protected override void LoadRootItems()
        {
            // Clearing comes first, so a null ServerEntity leaves the tree empty.
            RootItems.Clear();

            if (ServerEntity != null)
            {
                // Connecting is attempted only while Security is null; a server that already has
                // Security goes straight to listing its children.
                if (ServerEntity.Security == null)
                {
                    string errMessage = null;

                    try
                    {
                        // An error reported through errMessage, without an exception, is shown to
                        // the user. The shared timer is stopped while the message box is open and
                        // started again afterwards.
                        _svrSvc.ConnectServer(ServerEntity, out errMessage);
                        if (!string.IsNullOrEmpty(errMessage))
                        {
                            var timer = _container.Resolve<ITimerService>();
                            timer.Stop();
                            _container.Resolve<IMessageBoxService>()
                                .Show(errMessage,
                                      Resources.ConfigDialogPresenterErrorLabel,
                                      MessageBoxButton.OK,
                                      MessageBoxImage.Hand);
                            timer.Start();
                        }

                    }
                    catch (Exception)
                    {
                        // On an exception, a server with a Domain or with RequiresGARRETRAToken
                        // first gets ConnectToServerWithAuth. A server without the token
                        // requirement then calls ReConnectServer(..., true) when it has no Domain
                        // or when reconnectMessage was set. For example, with a Domain set and
                        // reconnectMessage left null, the reconnect is skipped. A server that
                        // requires the token never reaches ReConnectServer.
                        string reconnectMessage = null;

                        //  Server connection failure
                        if (ServerEntity.Domain != null || ServerEntity.RequiresGARRETRAToken)
                        {
                            _svrSvc.ConnectToServerWithAuth(ServerEntity, out reconnectMessage);
                        }

                        if (!ServerEntity.RequiresGARRETRAToken) 
                        {
                            // Try and reconnect, this time with login credentials
                            if (ServerEntity.Domain == null ||
                                reconnectMessage != null)
                            {
                                _svrSvc.ReConnectServer(ServerEntity, true);
                            }
                        }
                    }
                }

                try
                {
                    // Children are listed even if the connection steps above did not succeed.
                    // Anything outside the six folder types, such as a non-folder entity, is left
                    // out of the tree.
                    foreach (IDMSEntity rootItem in _svrSvc.GetChildren(ServerEntity))
                    {
                        if (rootItem.Type == "DMSRequiredFolder" ||
                            rootItem.Type == "DMSFolder" ||
                            rootItem.Type == "DMSRequiredDataServiceFolder" ||
                            rootItem.Type == "DMSDataServiceFolder" ||
                            rootItem.Type == "DMSRequiredProcessServiceFolder" ||
                            rootItem.Type == "DMSProcessServiceFolder")
                        {
                            RootItems.Add(new FolderItemPM(rootItem, _svrSvc, _iconSvc, this));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // No exception from the listing leaves this method, and root items added
                    // before the failure stay in RootItems.
                    if (ex is InvalidOperationException)
                    {
                        if (ex.Message.Equals("ResetChildren"))
                        {
                            // User tried to browse another folder, another exception may occur here
                            // That is the user trying to decide which level to open.
                            // Don't want to bubble up this exception.
                        }
                    }
                }
            }
        }
        #endregion

        #region FolderItemPM

        /// <summary>
        /// Tree node for one folder. It keeps its own references to the services and the tree model
        /// so that CreateChildPM can hand them to every child it creates.
        /// </summary>
        public class FolderItemPM : NavigableDMSEntityPM
        {
            #region Private Members

            private IManagementServersService _navSvc;
            private IDMSEntity _entity;
            private ITreeViewPM _treeModel;
            private IIconService _iconSvc;
            #endregion

            #region Constructors

            public FolderItemPM(IDMSEntity entity,
                IManagementServersService navSvc,
                IIconService iconSvc,
                ITreeViewPM treeModel,
                ITreeViewItemPM parent = null)
                : base(entity, navSvc, iconSvc, treeModel, parent)
            {
                _navSvc = navSvc;
                _entity = entity;
                _treeModel = treeModel;
                _iconSvc = iconSvc;
            }
            #endregion

            #region Methods

            /// <summary>
            /// Takes the base class's children and keeps only the six folder types, in their
            /// original order. A null result from the base becomes an empty list rather than null.
            /// </summary>
            protected override IEnumerable<IDMSEntity> LoadChildren()
            {

                IList<IDMSEntity> folderList = new List<IDMSEntity>() ;

                var list = base.LoadChildren();

                if ( list != null)
                {
                    foreach (IDMSEntity entity in list)
                    {
                        if (entity.Type == "DMSRequiredFolder" ||
                            entity.Type == "DMSFolder" ||
                            entity.Type == "DMSRequiredDataServiceFolder" ||
                            entity.Type == "DMSDataServiceFolder" ||
                            entity.Type == "DMSRequiredProcessServiceFolder" ||
                            entity.Type == "DMSProcessServiceFolder")
                        {
                            folderList.Add(entity);
                        }
                    }
                }

                return folderList;
            }


            private FolderItemPM FindItem(string name)
            {
                return (FolderItemPM)Children.FirstOrDefault(item => item.Name == name);
            }


            protected override ITreeViewItemPM CreateChildPM(IDMSEntity child)
            {
                // Each child node built here is another FolderItemPM with this node as its parent,
                // so the folder-only filter applies at every depth.
                return new FolderItemPM(child, _navSvc, _iconSvc, _treeModel, this);
            }
            #endregion
        }
        #endregion
    }
}
