using System.Configuration;

using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AuthenticationDialog;
using Microsoft.Practices.Composite.Events;
using Unity;

namespace FendeVel.Unity.Common.Views.MetadataOptions
{
    /// <summary>
    /// Signs in to the metadata server the application's configuration names, asking for the
    /// user name and password; a sign-in is announced with OMRUserChangedEvent.
    /// </summary>
    public class MetadataOptionsPresenter : IMetadataOptionsPresenter
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _aggregator;

        public MetadataOptionsPresenter(IUnityContainer container, IEventAggregator aggregator)
        {
            _container = container;
            _aggregator = aggregator;
        }

        public void Connect()
        {
            string url = ConfigurationManager.AppSettings[MetadataOptionsUtil.MetadataServerSetting];
            IAuthenticationServerService authService = _container.Resolve<IAuthenticationServerService>();
            AuthenticationDialogPresenter dialog = _container.Resolve<AuthenticationDialogPresenter>();
            dialog.Title = url;
            dialog.SignIn = (user, password) =>
            {
                string error;
                return authService.Connect(url, user, password, out error) ? null : error;
            };
            if (dialog.Show())
            {
                _aggregator.GetEvent<OMRUserChangedEvent>().Publish(dialog.UserName);
            }
        }
    }
}
