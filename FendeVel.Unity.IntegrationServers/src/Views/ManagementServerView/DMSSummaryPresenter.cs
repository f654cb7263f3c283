/*
 * Builds the summary tab for one management server. The constructor copies the entity's name and
 * icon into the header fields, then resolves an identification portlet and a details portlet and
 * hands both the same entity. It places them in a portlets container whose view becomes this
 * presenter's View. Header, names and View are set only at construction, since their setters are
 * private.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    public class DMSSummaryPresenter : IDMSSummaryPresenter
    {
        private IISEntity _serverPM;
        private IIconService _iconSvc;
        private IManagementServersService _serverSvc;
        private IUnityContainer _container;
        private ImageSource _icon;

        public DMSSummaryPresenter(IUnityContainer container, IIconService iconSvc, IManagementServersService serverSvc, IISEntity serverPM)
        {
            _serverPM = serverPM;
            _iconSvc = iconSvc;
            _serverSvc = serverSvc;
            _container = container;

            Header = Resources.ManagementServerSummaryHeader;

            // ShortName and LongName both take the entity's Name as it is at construction, so a
            // later rename is not reflected here.
            ShortName = serverPM.Name;
            LongName = serverPM.Name;
            
            SmallIcon = serverPM.Icon;
            LargeIcon = serverPM.Icon;

            // Each portlet presenter is resolved from the container, which supplies its view;
            // identification reports Left as its Side and details reports Right.
            var idPresenter = container.Resolve<DMSIdentificationPortletPresenter>();
            idPresenter.Server = serverPM;
            var detailsPresenter = container.Resolve<DMSDetailsPortletPresenter>();
            detailsPresenter.Server = serverPM;
            var presenter = container.Resolve<IPortletsContainerPresenter>();
            // List order puts identification before details; both portlets share the one serverPM
            // instance.
            presenter.Portlets = new List<IPortletPresenter> { idPresenter, detailsPresenter };
            View = presenter.View;
        }

        #region IViewPresenter Members

        public event PropertyChangedEventHandler PropertyChanged;
        
        public object View
        {
            get;
            private set;
        }

        #endregion

        #region IHeader Members

        public object Header
        {
            get;
            private set;
        }

        public string ShortName
        {
            get;
            private set;
        }

        public string LongName
        {
            get;
            private set;
        }

        #endregion

        #region IIconic Members

        public ImageSource SmallIcon
        {
            get;
            private set;
        }

        /// <summary>
        /// The getter always returns the icon service's Navigation/IntegrationServer24.png image,
        /// while the value assigned in the constructor is stored only in _icon.
        /// </summary>
        public ImageSource LargeIcon
        {
            get
            {
                return _iconSvc.GetIcon("Navigation/IntegrationServer24.png");
            }
            set
            {
                _icon = value;
            }
        }
        #endregion
    }
}
