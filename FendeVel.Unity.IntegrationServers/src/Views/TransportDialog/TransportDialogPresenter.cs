/*
 * Dialog presenter that hosts a transport presenter's view in a fixed 400 by 400 dialog. The
 * hosted presenter is exposed through TransportView so callers can reach it.
 */
using System.Collections.Generic;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Objects.Filters;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common;
using FendeVel.Unity.IntegrationServers.Views.TransportView;
using Microsoft.Practices.Unity;
using FendeVel.Unity.IntegrationServers.Services;
using System.Collections;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Events;
using System.Windows;
using FendeVel.Unity.Common.Utils;
using FendeVel.Unity.Common.Views.AuthenticationAuthorization;
using FendeVel.Unity.Common.Views.MetadataOptions;
using FendeVel.Unity.Common.Views.Security;
using FendeVel.Unity.Common.Views.Workspaces;
using FendeVel.Unity.Common.Views.PropertyRules;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.IntegrationServers.Views.TransportDialog
{
    /// <summary>
    /// Dialog that hosts the transport view.
    /// </summary>
    public class TransportDialogPresenter : AbstractDialogPresenter, ITransportDialogPresenter
    {
        private ITransportPresenter _presenter;
        private ISingleServerTreeView _treeView;
        private SingleServerTreeViewPM _treeModel;
        private IManagementServersService _service;
        private IMessageBoxService _svcMsg;
        private IIconService _svcIcons;
        private IUnityContainer _container;
        private IList<IISEntity> _lServers;

        /// <summary>
        /// Both arguments are expected from the container; the base class receives the container to
        /// set up the dialog itself.
        /// </summary>
        public TransportDialogPresenter(ITransportPresenter presenter, IUnityContainer container)
            :
            base(container)
        {
            _presenter = presenter;
            _container = container;

            Height = 400;
            Width = 400;
            // The dialog shows the transport presenter's view directly as its content, so that
            // view must be ready when this constructor runs.
            Content = _presenter.View;
        }
        #region public properties
        /// <summary>
        /// Returns the hosted transport presenter rather than a view object, despite the property's
        /// name.
        /// </summary>
        public ITransportPresenter TransportView
        {
            get
            {
                return _presenter;
            }
        }
        #endregion
    }
}
