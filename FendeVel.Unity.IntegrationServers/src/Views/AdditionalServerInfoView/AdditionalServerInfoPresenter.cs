/*
 * Builds a dialog presenter that shows the library versions, database versions and repository
 * entries of one server. The presenter fetches them once, in its constructor, from the management
 * servers service. It then becomes both the view's model and the dialog's content, and it
 * collapses the inherited Cancel and Help buttons.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.AdditionalServerInfoView
{
    internal class AdditionalServerInfoPresenter : AbstractDialogPresenter, INotifyPropertyChanged
    {
        private IUnityContainer _container;
        private IIconService _iconSvc;
        private IISEntity _entity;
        private IManagementServersService _serverSvc;

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        public IList<string> LibraryList { get; set; }
        public IList<string> DatabaseList { get; set; }

        public IList<IDMSRepositoryInfo> RepositoryList { get; set; }

        public AdditionalServerInfoPresenter(IISEntity serverPM, IManagementServersService serverSvc, IAdditionalServerInfoView view,
                                            IIconService iconSvc, IUnityContainer container)
            : base(container)
        {
            _container = container;
            _iconSvc = iconSvc;
            _entity = serverPM;
            _serverSvc = serverSvc;

            // The lists are filled only here. Nothing in this class refreshes them or raises
            // PropertyChanged, so the view shows what was fetched at construction.
            IServerVersionInfoEx versionEx = _serverSvc.GetAdditionalInformationForServer(_entity);
            if (versionEx != null)
            {
                LibraryList = versionEx.LibraryVersions;
                DatabaseList = versionEx.DatabaseVersions;
                RepositoryList = versionEx.RepositoryInfoColl;
            }
            else
            {
                // A null result still gives the view empty, non-null lists to bind to.
                LibraryList = new List<string>();
                DatabaseList = new List<string>();
                RepositoryList = new List<IDMSRepositoryInfo>();
            }

            // Model maps to the view's DataContext, so the view's bindings read LibraryList,
            // DatabaseList and RepositoryList from this presenter.
            view.Model = this;
            Content = view;

            //to hide these out of the dialog for this UI
            Cancel.Visibility = Visibility.Collapsed;
            Help.Visibility = Visibility.Collapsed;
        }
    }
}
