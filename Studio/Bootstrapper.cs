using System.Windows;
using System.Windows.Interop;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.Common.Visuals;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Unity.Lifetime;

namespace FendeVel.Unity.Studio
{
    /// <summary>
    /// Starts the studio: creates the Unity container, registers the event aggregator, the region manager and the
    /// shared services that the modules resolve and don't register themselves, creates the main window (its
    /// handle exists before the modules start, some of them take it), initialises the modules of the catalog in
    /// order, then fills and shows the main window.
    /// </summary>
    public class Bootstrapper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Bootstrapper).Namespace);

        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// The modules, in the order they are initialised: one line per module whose part is in the build (and a
        /// ProjectReference to its project in FendeVel.Unity.Studio.csproj). Modules that resolve another module's
        /// services come after it (quality knowledge bases before customize editors, database connections before
        /// integration servers).
        /// </summary>
        protected virtual void ConfigureModuleCatalog(ModuleCatalog catalog)
        {
            catalog.AddModule(typeof(FendeVel.Unity.QualityKnowledgeBases.QualityKnowledgeBasesModule));
            catalog.AddModule(typeof(FendeVel.Unity.CustomizeEditors.CustomizeEditorsModule));
            catalog.AddModule(typeof(FendeVel.Unity.DatabaseConnection.DatabaseConnectionModule));
            catalog.AddModule(typeof(FendeVel.Unity.IntegrationServers.IntegrationServersModule));
            catalog.AddModule(typeof(FendeVel.Unity.AuthenticationServiceClientManager.AscmModule));
        }

        /// <summary>
        /// The services every module may resolve. Singletons are shared by the whole studio; the others give a new
        /// object on each resolve (an undo manager per editor, a progress indicator per view).
        /// </summary>
        protected virtual void ConfigureContainer(IUnityContainer container)
        {
            var aggregator = new EventAggregator();
            container.RegisterInstance<IEventAggregator>(aggregator);
            container.RegisterInstance(aggregator);

            var regionManager = new RegionManager();
            container.RegisterInstance<IRegionManager>(regionManager);

            var icons = new IconService();
            container.RegisterInstance<IIconService>(icons);
            container.RegisterInstance<IIconTypeCacheService>(icons);
            container.RegisterSingleton<IMessageBoxService, MessageBoxService>();
            container.RegisterSingleton<ICommands, Commands>();
            container.RegisterSingleton<IVisualsManager, VisualsManager>();
            container.RegisterSingleton<IRepositoryService, RepositoryService>(new InjectionConstructor());
            container.RegisterSingleton<IOMRServerDefinitionsService, OMRServerDefinitionsService>(new InjectionConstructor());

            // Integration servers: the repository folders, file names, value prompts, progress log and
            // the sign-in, overwrite, repository browser and metadata sign-in dialogs its services and views resolve.
            container.RegisterSingleton<IFoldersService, FoldersService>();
            container.RegisterSingleton<IFileService, FileService>();
            container.RegisterType<FendeVel.Unity.Common.Views.Message.IMessagePromptView, FendeVel.Unity.Common.Views.Message.MessagePromptView>();
            container.RegisterType<FendeVel.Unity.Common.Views.Message.IMessagePromptPresenter, FendeVel.Unity.Common.Views.Message.MessagePromptPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.ProgressLog.IProgressLogPresenter, FendeVel.Unity.Common.Views.ProgressLog.ProgressLogPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.AuthenticationDialog.IAuthenticationDialogView, FendeVel.Unity.Common.Views.AuthenticationDialog.AuthenticationDialogView>();
            container.RegisterType<FendeVel.Unity.Common.Views.AuthenticationDialog.IAuthenticationDialogPresenter, FendeVel.Unity.Common.Views.AuthenticationDialog.AuthenticationDialogPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.OverwriteDialog.IOverwriteDialogView, FendeVel.Unity.Common.Views.OverwriteDialog.OverwriteDialogView>();
            container.RegisterType<FendeVel.Unity.Common.Views.OverwriteDialog.IOverwriteDialogPresenter, FendeVel.Unity.Common.Views.OverwriteDialog.OverwriteDialogPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.IEntitiesDialogView, FendeVel.Unity.Common.Views.EntitiesDialogView>();
            container.RegisterType<FendeVel.Unity.Common.Views.IEntitiesDialogPresenter, FendeVel.Unity.Common.Views.EntitiesDialogPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.MetadataOptions.IMetadataOptionsPresenter, FendeVel.Unity.Common.Views.MetadataOptions.MetadataOptionsPresenter>();

            container.RegisterType<IUndoManager, UndoManager>();
            container.RegisterType<FendeVel.Unity.Common.IDebugData, FendeVel.Unity.Common.DebugData>();
            container.RegisterType<FendeVel.Unity.Common.Views.Message.IMessagePresenter, FendeVel.Unity.Common.Views.Message.MessagePresenter>();
            container.RegisterType<IHelpPresenter, HelpPresenter>(new InjectionConstructor());
            container.RegisterType<IProgressIndicatorPresenter, ProgressIndicatorPresenter>();
            container.RegisterType<ITreeGridPM, TreeGridPM>();
            container.RegisterSingleton<FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter.IApplicationClosingVoterManager, FendeVel.Unity.Common.Miscellaneous.ApplicationClosingVoter.ApplicationClosingVoterManager>();
            container.RegisterSingleton<IDataGridPrintService, DataGridPrintService>();
            container.RegisterType<FendeVel.Unity.Common.Views.PortletsContainerView.IPortletsContainerPresenter, FendeVel.Unity.Common.Views.PortletsContainerView.PortletsContainerPresenter>();
            // An entity's summary tab (the portlets its module lists), the collection menu of lists, and the data
            // viewers' commands (the database connections' table windows).
            container.RegisterType<FendeVel.Unity.Common.Views.IEntitySummaryPresenter, FendeVel.Unity.Common.Views.EntitySummaryPresenter>();
            container.RegisterType<FendeVel.Unity.Common.Views.ICollectionContextMenuPresenter, FendeVel.Unity.Common.Views.CollectionContextMenuPresenter>();
            container.RegisterSingleton<IDataViewerCommands, DataViewerCommands>();

            container.RegisterInstance<ITreeViewPM>(new NavigationTreePM(container));
        }

        public void Run()
        {
            log.Info("Studio starting");
            Container = new UnityContainer();
            ConfigureContainer(Container);

            var shell = new MainWindow(Container);
            RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());
            Application.Current.MainWindow = shell;
            new WindowInteropHelper(shell).EnsureHandle();

            var catalog = new ModuleCatalog();
            ConfigureModuleCatalog(catalog);
            Container.RegisterInstance(catalog);
            new ModuleManager(catalog, Container).Run();

            shell.LoadNavigation((NavigationTreePM)Container.Resolve<ITreeViewPM>());
            shell.Show();
            log.Info("Studio started");
        }
    }
}
