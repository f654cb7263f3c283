/*
 * Presents a server's identification as a left-side portlet that is always visible and expanded.
 * It has no behaviour beyond passing the assigned server entity to its view as the binding model.
 */
using System.ComponentModel;
using System.Windows;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    public class DMSIdentificationPortletPresenter : IPortletPresenter, INotifyPropertyChanged
    {
        private DMSIdentificationPortletView _view;
        private IISEntity _server;

        public DMSIdentificationPortletPresenter(DMSIdentificationPortletView view)
        {
            _view = view;
        }

        public IISEntity Server {
            get { return _server; }
            // The backing field and the view's model are updated together, so the view always
            // binds to the current Server.
            set {
                _server = value;
                _view.Model = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region IPortletPresenter Members

        public PortletsContainerSide Side {
            get { return PortletsContainerSide.Left; }
        }

        public object Header
        {
            get { return Resources.DMSIdentificationPortletPresenterHeader; }
        }

        public object View
        {
            get { return _view; }
        }

        public Visibility Visibility
        {
            get { return Visibility.Visible; }
        }

        public bool IsExpanded
        {
            get { return true; }
            // The setter ignores assigned values, so the portlet cannot be collapsed through this
            // property.
            set { }
        }

        #endregion
    }
}
