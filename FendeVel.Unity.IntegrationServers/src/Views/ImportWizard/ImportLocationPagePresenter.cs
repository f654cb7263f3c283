/*
 * Drives the wizard page where the user picks a target server and folder in an embedded transport
 * tree, then hands that choice to the wizard's transport service. Initialize runs each time the
 * page is entered. It chooses a server from the service's target folder or from the last
 * remembered server name, then selects the folder in the tree. OnNextFrom requires a selected
 * folder, stores the server name in the user settings and writes the folder and the two option
 * flags into the service. The service must be an ImportFromRepositoryService, because every access
 * to it casts it to that type.
 */
using System.ComponentModel;
using System.Windows;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.TransportView;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportLocationPagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged
    {
        // Fields //

        private ITransportPresenter _presenter;
        private ITransportWizardPresenter _wizard;
        private IMessageBoxService _msgSvc;
        private IUnityContainer _container;


        // Constructors //
        public ImportLocationPagePresenter(IUnityContainer container, ITransportPresenter presenter,
            ImportLocationPageView view, ITransportWizardPresenter wizard,
            IMessageBoxService msgSvc)
        {
            _container = container;
            _presenter = presenter;
            _wizard = wizard;
            _msgSvc = msgSvc;

            // The transport presenter's own view is exposed so that this page's view can host it.
            TransportView = presenter.View;

            // The view takes this presenter as its data context.
            view.Model = this;
            View = view;
            Title = Resources.ImportLocationPagePresenterTitle;
            Description = Resources.ImportLocationPageViewDescriptionText;
            BackAvailable = true;
        }


        // Properties //
        public object TransportView { get; private set; }

        public ITransportPresenter TransportPresenter
        {
            get { return _presenter; }
        }

        public string Description { get; set; }
        public bool FolderStructure { get; set; }
        public bool CopyAndReplaceImportObject { get; set; }
        public bool BackAvailable { get; set; }

        public string DMSServerName
        {
            get
            {
                if (_presenter.Server == null)
                {
                    return null;
                }

                return _presenter.Server.Name;
            }
        }

        /// <summary>
        /// Finish is always available and Next never is. OnFinish turns Finish into a move to the
        /// following page.
        /// </summary>
        public override bool CanBack { get { return BackAvailable; } }
        public override bool CanNext { get { return false; } }
        public override bool CanFinish { get { return true; } }


        // Initializer //
        public override void Initialize()
        {
            // When the target folder is itself an IISEntity, it serves as the server, and neither
            // search below changes it.
            IDMSEntity targetFolder = ((ImportFromRepositoryService)_wizard.TransportService).TargetFolder;
            IISEntity targetServer = targetFolder as IISEntity;
            System.Collections.Generic.IList<IISEntity> servers
                = ((ImportFromRepositoryService)_wizard.TransportService).ManagementServersService.GetServers();

            // With no target folder, the server whose Name equals the saved name is chosen,
            // otherwise the first in the list. For servers A and B with B saved, B is chosen; with
            // an unknown saved name, A is chosen. An empty list leaves the server null.
            if (targetFolder == null && servers.Count > 0)
            {
                // Get the last used sever if it exists in the list.
                // Otherwise, default to the first one.
                var lastUsedServer = Settings.Default.ImportLocationPagePresenterSelectedServer;

                foreach (var server in servers)
                {
                    if (server.Name == lastUsedServer)
                    {
                        targetServer = server;
                        break;
                    }
                }

                if (targetServer == null)
                {
                    targetServer = servers[0];
                }
            }

            // A target folder that is not itself a server is matched to the server with the same
            // SvcID. If none matches, the server stays null and is set that way.
            if (targetFolder != null && targetServer == null)
            {
                // Fixes server switching bug.
                foreach (var server in servers)
                {
                    if (server.SvcID == targetFolder.SvcID)
                    {
                        targetServer = server;
                        break;
                    }
                }
            }

            _presenter.Server = targetServer;
            _presenter.FindInTree(targetFolder);
        }


        // INotifyPropertyChanged Implementation //
        public event PropertyChangedEventHandler PropertyChanged;


        // Events //
        public override bool OnFinish()
        {
            // Finish acts as Next here: the wizard's OnNext moves on, and false is returned
            // instead of finishing.
            _wizard.OnNext();
            return false;
        }

        public override void OnNextTo()
        {
            // The server and folder choice is redone on every entry, so a TargetFolder changed
            // since the last visit is picked up.
            Initialize();
        }

        public override bool OnNextFrom()
        {
            // Without a selected folder, an error box is shown and returning false keeps the user
            // on this page.
            if (_presenter.GetSelectedFolder() == null)
            {
                _msgSvc.Show(
                    Window.GetWindow((DependencyObject)View),
                    Resources.ImportLocationPagePresenterSelectionError,
                    Resources.ImportLocationPagePresenterErrorTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                    
                return false;
            }

            // Save the new default selection.
            Settings.Default.ImportLocationPagePresenterSelectedServer = _presenter.Server.Name;
            // Saving persists the server name, which Initialize looks for the next time no target
            // folder is given.
            Settings.Default.Save();

            ((ImportFromRepositoryService)_wizard.TransportService).FolderStructure = FolderStructure;
            ((ImportFromRepositoryService)_wizard.TransportService).CopyAndReplace = CopyAndReplaceImportObject;
            ((ImportFromRepositoryService)_wizard.TransportService).TargetFolder = _presenter.GetSelectedFolder();

            return true;
        }

        public override void OnHelp()
        {
            var presenter = _container.Resolve<IHelpPresenter>();
            presenter.File = "dis_ui_imp_rep_loc.html";
            presenter.Show();
        }
    }
}
