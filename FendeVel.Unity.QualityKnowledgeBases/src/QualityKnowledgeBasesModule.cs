/*
 * Wires the Quality Knowledge Bases component into a Unity dependency-injection container when
 * Initialize is called. The container arrives through the constructor and is kept for the single
 * registration pass that Initialize runs. Services are resolved at once and registered as
 * ready-made instances, so every later resolve of those interfaces shares one object. Presenters,
 * views and commands are registered as type mappings that Unity builds fresh on each resolve.
 * Several mappings carry a string name, so a caller picks an implementation by resolving with that
 * same name.
 */
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.FindPane2012;
using FendeVel.Unity.QualityKnowledgeBases.Commands;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.QualityKnowledgeBases.Views;
using FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager;
using FendeVel.Unity.QualityKnowledgeBases.Views.DefinitionListDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.ErrorLogDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.ChopTablesView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.GrammarsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.PhonticsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.RegexLibsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.SchemesView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.VocabulariesView;
using FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.Portlets;
using FendeVel.Unity.QualityKnowledgeBases.Views.Portlets.Identification;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBLocaleDetailsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBMakeActiveDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBPortletsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.QKBToolBar;
using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageView;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases
{
    /// <summary>
    /// A module for the Quality Knowledge Bases component. 
    /// </summary>
    public class QualityKnowledgeBasesModule : IModule
    {
        private IUnityContainer _container;
        /// <summary>
        /// Static logger named after this class's namespace, which is found by reflecting on the
        /// running method's declaring type instead of using a literal string.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// Constructs a new instance of the <see cref="QualityKnowledgeBasesModule"/> class.
        /// </summary>
        /// <param name="container">The IUnityContainer that represents the Dependency Injection container.</param>
        public QualityKnowledgeBasesModule(IUnityContainer container)
        {
            // Kept for RegisterViewsAndServices; nothing is registered until Initialize runs.
            _container = container;
        }

        /// <summary>
        /// Initializes the module.
        /// </summary>
        /// <see cref="IModule.Initialize"/>
        public void Initialize()
        {
            _log.Debug("Quality Knowledge Bases module initializing");
            // All registrations finish before the second debug line is written, so that line marks
            // a fully wired module.
            RegisterViewsAndServices();
            _log.Debug("Quality Knowledge Bases module initialized");
        }

        private void RegisterViewsAndServices()
        {   //-- Services
            // Each service is built by resolving its concrete class now, so its constructor
            // dependencies must already be resolvable at this point; RegisterInstance then maps
            // the interface to that one object. If a service below takes an interface registered
            // above it in its constructor, this order is what lets it receive the shared instance.
            _container.RegisterInstance<IQKBErrorService>(_container.Resolve<QKBErrorService>());
            _container.RegisterInstance<IQKBIconService>(_container.Resolve<QKBIconService>());
            _container.RegisterInstance<IQKBLocaleService>(_container.Resolve<QKBLocaleService>());
            _container.RegisterInstance<IQKBAdminService>(_container.Resolve<QKBAdminService>());
            _container.RegisterInstance<IFindViewsManager>(_container.Resolve<FindViewsManager>());
            _container.RegisterInstance<IDialogManager>(_container.Resolve<DialogManager>());

            //--- PresentationModels

            _container.RegisterType<IAdministrationItem, QKBItemsRootPM>("QualityKnowledgeBasesCustomize");
            // Unnamed mapping with no lifetime manager, so each resolve of
            // ISelectionConsumer<IEntity> builds a new QKBCommands.
            _container.RegisterType<ISelectionConsumer<IEntity>, QKBCommands>();

            //---- Views
            _container.RegisterType<IQKBDialogView, QKBDialogView>();

            // Views and presenters from here on are transient mappings, so every resolve yields a
            // new object.
            _container.RegisterType<IQKBMakeActiveDlgView, QKBMakeActiveDlgView>();

            _container.RegisterType<IQKBToolBarView, QKBToolBarView>();

            _container.RegisterType<IQKBPortletsPresenter, QKBPortletsPresenter>();

            _container.RegisterType<IQKBLocaleDetailsPresenter, QKBLocaleDetailsPresenter>();
            _container.RegisterType<IQKBLocaleDetailsView, QKBLocaleDetailsView>();

            _container.RegisterType<IErrorLogDlgPresenter, ErrorLogDlgPresenter>();
            _container.RegisterType<IErrorLogDlgView, ErrorLogDlgView>();

            _container.RegisterType<IDataTypeManagerView, DataTypeManagerView>();

            _container.RegisterType<INewDefinitionDlgView, NewDefinitionDlgView>();

            _container.RegisterType<IQKBFileListView, QKBFileListView>();
            _container.RegisterType<IDefinitionsDetailsView, DefinitionsDetailsView>();
            // The file-detail presenters share one interface and differ only by name; resolving
            // IQKBFileDetailsPresenter with "Vocab", for example, yields a VocabulariesPresenter,
            // while a name not listed here has no mapping.
            _container.RegisterType<IQKBFileDetailsPresenter, DefinitionsDetailsPresenter>("Definition");
            _container.RegisterType<IQKBFileDetailsPresenter, SchemesDetailsPresenter>("Scheme");
            _container.RegisterType<IQKBFileDetailsPresenter, ChopTablesPresenter>("ChopTable");
            _container.RegisterType<IQKBFileDetailsPresenter, PhonticsPresenter>("Phonetics");
            _container.RegisterType<IQKBFileDetailsPresenter, RegexLibsPresenter>("Regex");
            _container.RegisterType<IQKBFileDetailsPresenter, VocabulariesPresenter>("Vocab");
            _container.RegisterType<IQKBFileDetailsPresenter, GrammarsPresenter>("Grammar");

            // FindPanePresenter is mapped under two interfaces as separate transient
            // registrations, so resolving each interface gives its own instance, not one shared
            // presenter.
            _container.RegisterType<IFindPanePresenter, FindPanePresenter>();
            _container.RegisterType<IExtendableFindPanePresenter, FindPanePresenter>();
            _container.RegisterType<IFindPaneView, FindPaneView>();

            _container.RegisterType<IDefinitionListDialogPresenter, DefinitionListDialogPresenter>();
            _container.RegisterType<IDefinitionListDialogView, DefinitionListDialogView>();

            // These use the same names as the file-detail presenters above: "Definition" gets the
            // definition-specific presenter, and all six file kinds map to
            // RenameQKBFileDialogPresenter.
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBDefinitionDialogPresenter>("Definition");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("Scheme");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("ChopTable");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("Phonetics");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("Regex");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("Vocab");
            _container.RegisterType<IRenameQKBEntityDialogPresenter, RenameQKBFileDialogPresenter>("Grammar");
            // One unnamed view mapping serves every rename presenter, whichever name was used to
            // resolve it.
            _container.RegisterType<ILabeldRenameQKBEntityDialogView, RenameQKBEntityDialogView>();

            // This portlet presenter can only be reached by the name "identification"; an unnamed
            // resolve of IQKBPortletPresenter has no mapping here.
            _container.RegisterType<IQKBPortletPresenter, QKBIdentificationPortletPresenter>("identification");
            _container.RegisterType<IQKBIdentificationPortletView, QKBIdentificationPortletView>();

            _container.RegisterType<IUsageView, UsageView>();
            _container.RegisterType<IUsagePresenter, UsagePresenter>();
            _container.RegisterType<IUsageDialogView, UsageDialogView>();

            _container.RegisterType<IAffectedDefinitionsDialogPresenter, AffectedDefinitionsDialogPresenter>();
            _container.RegisterType<IAfffectedDefinitionsDialogView, AfffectedDefinitionsDialogView>();
        }


    }
}
