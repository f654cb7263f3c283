/*
 * Presents a management server's details as a right-side portlet and opens an
 * additional-information dialog on request. Setting Server pushes the entity into the view as its
 * data model. The view's AdditionalInfoSelected event drives HandleAdditionalInformation, which
 * builds a dialog presenter from a child container holding that server and pauses the timer
 * service while the dialog is shown. Server must be set before the view's button is used, because
 * the handler reads Server.Name.
 */
using System;
using System.ComponentModel;
using System.Windows;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.AdditionalServerInfoView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    public class DMSDetailsPortletPresenter : IPortletPresenter, INotifyPropertyChanged
    {
        private DMSDetailsPortletView _view;
        private IUnityContainer _container;
        private IISEntity _server;

        public DMSDetailsPortletPresenter(DMSDetailsPortletView view, IUnityContainer container)
        {
            _view = view;
            _container = container;

            // Subscribed once for the presenter's lifetime, so each raise of the event opens a new
            // dialog.
            _view.AdditionalInfoSelected += HandleAdditionalInformation;
        }

        public IISEntity Server
        {
            get { return _server; }
            set
            {
                _server = value;
                _view.Model = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region IPortletPresenter Members

        public PortletsContainerSide Side
        {
            get { return PortletsContainerSide.Right; }
        }

        public object Header
        {
            get { return Resources.DMSDetailsPortletPresenterHeader; }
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
            // Assigned values are ignored, so the portlet always reports itself as expanded.
            set {  }
        }

        #endregion

        void HandleAdditionalInformation(object source, EventArgs args)
        {
            // The child container keeps the Server registration local to this one dialog and is
            // disposed once Show returns, so the parent container's registrations are untouched.
            using (var child = _container.CreateChildContainer())
            {
                child.RegisterInstance(Server);

                var presenter = child.Resolve<AdditionalServerInfoPresenter>();
                presenter.Title = string.Format(Resources.AdditionalServerInfoDetailsLabel, Server.Name);
                presenter.Width = 500;
                presenter.Height = 600;

                var timerSvc = _container.Resolve<ITimerService>();
                try
                {
                    // The timer is stopped around Show and restarted in finally, so it resumes
                    // even if Show throws.
                    timerSvc.Stop();  
                    presenter.Show();
                }
                finally
                {
                    timerSvc.Start();
                }
            }
        }
    }
}
