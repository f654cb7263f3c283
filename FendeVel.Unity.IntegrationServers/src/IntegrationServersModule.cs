/*
 * Registers this module's views, presenters, services and data objects with the Unity container
 * when the composite application loader initialises the module. The constructor keeps the
 * container it is given, and Initialize logs around a single call to RegisterViewsAndServices,
 * which does all the work in one pass. Most entries are plain interface-to-class mappings, so each
 * resolve builds a new object. A few services are resolved once and registered as instances, so
 * every consumer shares them. The second half stores lists of presenter types under keys made of
 * an entity type name plus a tabs or portlets suffix, and several keys share one list object.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.Common.Views.ProfileRunJobView;
using FendeVel.Unity.Common.Views.TableView;
using FendeVel.Unity.IntegrationServers.Commands;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.IntegrationServers.Views.ConfigDialog;
using FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView;
using FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityInformationPortletView;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityLastRunPortletView;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityListView;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView;
using FendeVel.Unity.IntegrationServers.Views.IncorrectServerVersionView;
using FendeVel.Unity.IntegrationServers.Views.LoadedServicesView;
using FendeVel.Unity.IntegrationServers.Views.ManagementServersListView;
using FendeVel.Unity.IntegrationServers.Views.ManagementServerView;
using FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections;
using FendeVel.Unity.IntegrationServers.Views.PermissionsDialog;
using FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView;
using FendeVel.Unity.IntegrationServers.Views.ServerInformationView;
using FendeVel.Unity.IntegrationServers.Views.ServerSecurityView;
using FendeVel.Unity.IntegrationServers.Views.TransportView;
using FendeVel.Unity.IntegrationServers.Views.ExportStatusDialog;
using FendeVel.Unity.IntegrationServers.Views.TransportDialog;
using FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.IntegrationServers.Views.AdditionalServerInfoView;
using FendeVel.Unity.IntegrationServers.Views.DMSRunHistoryLogView;
using FendeVel.Unity.IntegrationServers.Views.DMSOptions;
using System.Reflection;
using FendeVel.Unity.IntegrationServers.Views.DataSelectionView;
using FendeVel.Unity.IntegrationServers.Views.DMSServiceStatusPortletView;
using FendeVel.Unity.Common.Views.VariablesView;
using FendeVel.Unity.IntegrationServers.Views.SelectDMSJob;
using FendeVel.Unity.IntegrationServers.PresentationModels;

namespace FendeVel.Unity.IntegrationServers
{
    /// <summary>
    /// Module entry point: the loader creates it through the container, which supplies the
    /// constructor argument, and then calls Initialize.
    /// </summary>
    public class IntegrationServersModule : IModule
    {
        /// <summary>
        /// Logger named after this class's namespace; GetCurrentMethod runs inside the static field
        /// initializer, so DeclaringType is this class and the logger name is the
        /// IntegrationServers namespace.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// Container that every registration in this class writes into; set once by the constructor
        /// and never replaced.
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// Unity can inject the container itself here, so registrations land in the same container
        /// that built the module.
        /// </summary>
        public IntegrationServersModule ( IUnityContainer container )
        {
            _container = container;
        }

	    /// <summary>
	    /// Registration runs synchronously inside Initialize, so once it returns the module's
	    /// mappings are in place for any later resolve.
	    /// </summary>
	    public void Initialize ( )
	    {
            log.Debug ( "Integration Servers module initializing" );

            RegisterViewsAndServices ( );

            // If any registration throws, this second message is never logged, which shows that
            // initialisation stopped part-way.
            log.Debug ( "Integration Servers module initialized" );
	    }

        #region Registation

        /// <summary>
        /// Order matters only where the method resolves something mid-way: an object built here can
        /// only receive constructor dependencies registered above that point, or concrete classes
        /// Unity can build directly. Plain RegisterType calls can come in any order, because
        /// nothing is constructed until a later resolve. Registering the same interface twice
        /// without a name replaces the earlier mapping.
        /// </summary>
        private void RegisterViewsAndServices ( )
        {
            #region Object registrations

            // No lifetime manager is given, so each resolve of IDMSRunHistory or IISEntity returns
            // a fresh object and no two callers share run-history or entity state.
            _container.RegisterType<IDMSRunHistory, DMSRunHistory>();
            _container.RegisterType<IISEntity, DMSDefinition>();

            #endregion Object registrations

            #region View Registration

            // Management server details view
            _container.RegisterType<IManagementServerDetailsPresenter, ManagementServerDetailsPresenter> ( new InjectionMember[] { } );
            // An empty InjectionMember array adds no constructor, property or method injection
            // settings; these calls behave like the parameterless overloads used elsewhere, and
            // Unity chooses the constructor by its usual rules.
            _container.RegisterType<IManagementServerCommands, ManagementServerCommands> ( new InjectionMember[] { } );
            // Transient mapping: each resolve of the job service interface builds a new
            // DataMgmtServerService.
            _container.RegisterType<IDataMgmtServerJobService, DataMgmtServerService> ( new InjectionMember[] { } );


            // Management server summary presenter
            _container.RegisterType<FendeVel.Unity.IntegrationServers.Views.ManagementServerView.IDMSSummaryPresenter, FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DMSSummaryPresenter> ( new InjectionMember[] { } );

            // Management server transport objects
            _container.RegisterType<IDmsServerNetworkInfo, DmsServerNetworkInfo>();
            // These info types are transient, so each resolve hands out a separate object and
            // nothing set on one is seen through another.
            _container.RegisterType<IDmsInitializeInfo, DmsInitializeInfo>();
            _container.RegisterType<IDmsCredentialsInfo, DmsCredentialsInfo>();

            // Server information
            _container.RegisterType<IServerInformationView, ServerInformationView> ( new InjectionMember[] { } );            
            _container.RegisterType<IManagementServerDetailsView, ManagementServerDetailsView> ( new InjectionMember[] { } );

            // Management server definitions service
            IManagementServerDefinitionsService managementServerDefinitionsService
                = _container.Resolve<ManagementServerDefinitionsService> ( );

            // The concrete class was resolved directly, not through an interface mapping, and that
            // one object becomes the instance for its interface; from here on every resolve of
            // IManagementServerDefinitionsService returns it, so any state it holds is shared by
            // all consumers.
            _container.RegisterInstance<IManagementServerDefinitionsService> (
                managementServerDefinitionsService );

            // Management server service
            IManagementServersService managementServersService
                = _container.Resolve<ManagementServersService> ( );

            // Same pattern as the definitions service: one ManagementServersService is built now
            // and shared. Because it is built at this point, any interface its constructor asks
            // for must already be registered above; mappings added further down are not yet
            // visible to it.
            _container.RegisterInstance<IManagementServersService> (
                managementServersService );

            _container.RegisterType<IDmsSecurityAdminService, DmsSecurityAdminService> ( );
            // The job view service interface lives in FendeVel.Unity.Common.Services.Job, which is
            // not imported, so it is written with its full name.
            _container.RegisterType<FendeVel.Unity.Common.Services.Job.IDMSJobViewService, DMSJobViewService> ( );

            // Registering security related types
            _container.RegisterType<IDMSSecurityAccountDescriptor, DMSSecurityAccountDescriptor> ( );
            // Security descriptor and access-control types are transient, so each list or element
            // resolved is a separate object.
            _container.RegisterType<IDMSCmdPermissionElement, DMSCmdPermissionElement> ( );
            _container.RegisterType<IDMSSecurityACList, DMSSecurityACList> ( );
            _container.RegisterType<IDMSObjectDefinition, DMSObjectDefinition> ( );
            _container.RegisterType<IDMSSecurityACElement, DMSSecurityACElement> ( );
                
            
            // Registering the TimerService
            _container.RegisterType<ITimerService, TimerService> ( );
            // The run-history timer service stays a plain type mapping; unlike ITimerService
            // below, each resolve builds a new one.
            _container.RegisterType<FendeVel.Unity.Common.Services.IRunHistoryTimerService, RunHistoryTimerService> ( );

            // Builds one TimerService through the mapping registered just above.
            ITimerService _timerService = _container.Resolve<ITimerService> ( );
            // Registering that object as the instance replaces the type mapping for ITimerService,
            // so every later resolve, including constructor injection into presenters and
            // services, receives this single timer. Moving this pair above the TimerService
            // mapping would make the resolve fail, because Unity cannot construct the
            // ITimerService interface on its own.
            _container.RegisterInstance<ITimerService>(_timerService);

            _container.RegisterType<IConfigDialogView, ConfigDialogView> ( );
            
            _container.RegisterType<IManagementServersListPresenter, ManagementServersListPresenter> ( new InjectionMember[] { } );
            // The servers' root in the studio's navigation tree: selecting it shows the servers list above.
            _container.RegisterType<IAdministrationItem, ManagementServersRootPM> ( "Integration Servers" );

            // Entity list presenter
            _container.RegisterType<IDMSEntityListPresenter, DMSEntityListPresenter> ( new InjectionMember[] { } );

            // Entity run history presenter
            _container.RegisterType<IDMSEntityRunHistoryPresenter, DMSEntityRunHistoryPresenter> ( new InjectionMember[] { } );

            // Views
            _container.RegisterType<IDMSEntityListView, DMSEntityListView> ( new InjectionMember[] { } );
            _container.RegisterType<IDMSEntityRunHistoryView, DMSEntityRunHistoryView> ( new InjectionMember[] { } );

            // Entity Information Perspective Portlet
            _container.RegisterType<IDMSEntityIdentificationPortletView, DMSEntityIndentificationPortletView> ( new InjectionMember[] { } );
            // The identification and last-run portlet presenters are transient; the portlet lists
            // registered further down name these interfaces, and each container resolve of them
            // yields a new presenter.
            _container.RegisterType<IDMSEntityIdentificationPortletPresenter, DMSEntityIdentificationPortletPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IDMSEntityLastRunPortletView, DMSEntityLastRunPortletView> ( new InjectionMember[] { } );
            _container.RegisterType<IDMSEntityLastRunPortletPresenter, DMSEntityLastRunPortletPresenter> ( new InjectionMember[] { } );

            // Incorrect server Version view
            _container.RegisterType<IIncorrectServerVersionView, IncorrectServerVersionView> ( new InjectionMember[] { } );

            // DMS Permissions View
            _container.RegisterType<IDMSEntityPermissionsView, DMSEntityPermissionsView> ( new InjectionMember[] { } );
            _container.RegisterType<IDMSEntityPermissionsPresenter, DMSEntityPermissionsPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IEntityPermissionPM, EntityPermissionPM> ( new InjectionMember[] { } );

            // Registering Management Server Commands Object
            _container.RegisterType<IManagementServerCommandBehaviors, ManagementServerCommandBehaviors> ( new InjectionMember[] { } );

            // DMS DSN Connections View
            _container.RegisterType<IDMSConnectionsView, DMSConnectionsView> ( new InjectionMember[] { } );
            _container.RegisterType<FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections.IDMSConnectionsPresenter, FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections.DMSConnectionsPresenter> ( new InjectionMember[] { } );

            // Stop run view
            _container.RegisterType<IStopRunPresenter, StopRunPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IStopRunView, StopRunView> ( new InjectionMember[] { } );

            // Run job options view
            _container.RegisterType<IRunJobOptionsView, RunJobOptionsView> ( new InjectionMember[] { } );
            _container.RegisterType<IRunJobVariablesDialogPresenter, RunJobVariablesDialogPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IRunJobVariablesPresenter, RunJobVariablesPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IRunJobVariableNameDialogPresenter, RunJobVariableNameDialogPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IMessagePromptDialogPresenter, MessagePromptDialogPresenter> ( new InjectionMember[] { } );

            // Data inputs/outputs dialog
            _container.RegisterType<IDataVariablesDialogPresenter, DataVariablesDialogPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IDataVariablesPresenter, DataVariablesPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IDataVariablesView, DataVariablesView> ( new InjectionMember[] { } );
            _container.RegisterType<IDataInputsOutputsPresenter, DataInputsOutputsPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IDataInputsOutputsView, DataInputsOutputsView> ( new InjectionMember[] { } );
            _container.RegisterType<IDataPresenter, DataPresenter> ( new InjectionMember[] { } );
            // ITableView comes from the common views but is mapped here; an unnamed ITableView
            // registration made later by any other code would replace this mapping for the whole
            // container.
            _container.RegisterType<ITableView, TableView> ( new InjectionMember[] { } );

            // Analyze job variables dialog
            _container.RegisterType<IVariablesInputsOutputsPresenter, VariablesInputsOutputsPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IVariablesInputsOutputsView, VariablesInputsOutputsView> ( new InjectionMember[] { } );

            // Generic variables presenter and view
            _container.RegisterType<IVariablesPresenter, VariablesPresenter> ( new InjectionMember[] { } );
            _container.RegisterType<IVariablesView, VariablesView> ( new InjectionMember[] { } );
            
            // Profile job execution
            _container.RegisterType<IRunJobDialogView, RunJobDialogView> ( new InjectionMember[] { } );
            _container.RegisterType<IRunJobDialogPresenter, RunJobDialogPresenter> ( new InjectionMember[] { } );

            // Additional server info
            _container.RegisterType<IAdditionalServerInfoView, AdditionalServerInfoView> ( new InjectionMember[] { } );

            // Run History Log View
            _container.RegisterType<IDMSRunHistoryLogView, DMSRunHistoryLogView> ( new InjectionMember[] { } );

            // Options panel
            _container.RegisterType<IOptionsPanelPresenter, DMSOptionsPresenter> ("Data Management Server", new InjectionMember[] { } );
            // The options presenter just above is registered under a name, so it sits alongside
            // other IOptionsPanelPresenter registrations instead of replacing the default mapping;
            // its view is an ordinary unnamed mapping.
            _container.RegisterType<IDMSOptionsView, DMSOptionsView> ( new InjectionMember[] { } );

            // Loaded Services Perspective Folder
            _container.RegisterType<ILoadedServicesView, LoadedServicesView> ( new InjectionMember[] { } );
            _container.RegisterType<ILoadedServicesPresenter, LoadedServicesPresenter> ( new InjectionMember[] { } );

            // Service Status Perspective Portlet
            _container.RegisterType<IDMSServiceStatusPortletView, DMSServiceStatusPortletView> ( new InjectionMember[] { } );
            _container.RegisterType<IDMSServiceStatusPortletPresenter, DMSServiceStatusPortletPresenter> ( new InjectionMember[] { } );

            // Register the folder presenters
            IList<Type> presenters = new List<Type>();
            // The list holds presenter types rather than instances; the container only stores the
            // list, and whoever looks it up decides when to resolve each type. A list keeps
            // insertion order, so the entity list presenter comes before the run-history presenter
            // for anyone enumerating it.
            presenters.Add(typeof(IDMSEntityListPresenter));
            presenters.Add(typeof(IDMSEntityRunHistoryPresenter));

            // The key is an entity type name followed by the tabs suffix constant, while the same
            // name plus EntitySummaryKeys.Portlets names a separate list, so one entity type can
            // have both without the keys clashing.
            _container.RegisterInstance<IList<Type>>("DMSRequiredFolder" + EntityDetailsTabsKeys.Tabs, presenters);
            // The same list object is registered under a second name, so the required and ordinary
            // folder keys resolve to one shared list; adding a type to it later would change both.
            _container.RegisterInstance<IList<Type>>("DMSFolder" + EntityDetailsTabsKeys.Tabs, presenters);

            IList<Type> servicePrensenters = new List<Type>();
            servicePrensenters.Add(typeof(IDMSEntityListPresenter));
            servicePrensenters.Add(typeof(ILoadedServicesPresenter));

            // Data service folders list the entity list and loaded-services presenters; again the
            // required and ordinary keys share one list object.
            _container.RegisterInstance<IList<Type>>("DMSRequiredDataServiceFolder" + EntityDetailsTabsKeys.Tabs, servicePrensenters);
            _container.RegisterInstance<IList<Type>>("DMSDataServiceFolder" + EntityDetailsTabsKeys.Tabs, servicePrensenters);

            IList<Type> processServicePresenters = new List<Type>();
            processServicePresenters.Add(typeof(IDMSEntityListPresenter));

            // Process service folders get a one-entry list holding only the entity list presenter,
            // shared by both keys.
            _container.RegisterInstance<IList<Type>>("DMSRequiredProcessServiceFolder" + EntityDetailsTabsKeys.Tabs, processServicePresenters);
            _container.RegisterInstance<IList<Type>>("DMSProcessServiceFolder" + EntityDetailsTabsKeys.Tabs, processServicePresenters);

            // DMS Process Job details presenter
            IList<Type> jobPresenters = new List<Type> ( );
            jobPresenters.Add ( typeof ( IEntitySummaryPresenter ) );
            jobPresenters.Add ( typeof ( IDMSEntityRunHistoryPresenter ) );
            jobPresenters.Add ( typeof ( IDMSEntityPermissionsPresenter ) );

            // One three-entry job list serves process, data and architect jobs; profile jobs get
            // their own two-entry list below, without the permissions presenter.
            _container.RegisterInstance<IList<Type>> ( "DMSProcessJob" + EntityDetailsTabsKeys.Tabs, jobPresenters ); 
            _container.RegisterInstance<IList<Type>> ( "DMSDataJob" + EntityDetailsTabsKeys.Tabs, jobPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectJob" + EntityDetailsTabsKeys.Tabs, jobPresenters );

            // DMS Profile Job details presenter
            IList<Type> profileJobPresenters = new List<Type> ( );
            profileJobPresenters.Add ( typeof ( IEntitySummaryPresenter ) );
            profileJobPresenters.Add ( typeof ( IDMSEntityRunHistoryPresenter ) );

            _container.RegisterInstance<IList<Type>> ( "DMSProfileJob" + EntityDetailsTabsKeys.Tabs, profileJobPresenters );

            // Identification presenter for DMS Process Job
            IList<Type> jobPortletPresenters = new List<Type> ( );
            jobPortletPresenters.Add ( typeof ( IDMSEntityIdentificationPortletPresenter ) );
            jobPortletPresenters.Add ( typeof ( IDMSEntityLastRunPortletPresenter ) );

            // All four job kinds, profile jobs included, share this same two-entry portlet list.
            _container.RegisterInstance<IList<Type>> ( "DMSProcessJob" + EntitySummaryKeys.Portlets, jobPortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSProfileJob" + EntitySummaryKeys.Portlets, jobPortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSDataJob" + EntitySummaryKeys.Portlets, jobPortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectJob" + EntitySummaryKeys.Portlets, jobPortletPresenters );

            // DMS Process Service
            IList<Type> dataProcessPresenters = new List<Type>();
            dataProcessPresenters.Add ( typeof ( IEntitySummaryPresenter ) );
            dataProcessPresenters.Add ( typeof ( IDMSEntityPermissionsPresenter ) );

            // Data, process and architect process services share a summary-plus-permissions list
            // whose entries match the other-category list below, though it is a separate object.
            _container.RegisterInstance<IList<Type>> ( "DMSDataProcessService" + EntityDetailsTabsKeys.Tabs, dataProcessPresenters ); 
            _container.RegisterInstance<IList<Type>> ( "DMSProcessProcessService" + EntityDetailsTabsKeys.Tabs, dataProcessPresenters ) ;
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectProcessService" + EntityDetailsTabsKeys.Tabs, dataProcessPresenters ) ;

            // Other entity types
            IList<Type> otherCategoryPresenters = new List<Type> ( );
            otherCategoryPresenters.Add ( typeof ( IEntitySummaryPresenter ) );
            otherCategoryPresenters.Add ( typeof ( IDMSEntityPermissionsPresenter ) );
            
            // This is for installation servers which do not list a category folder.
            _container.RegisterInstance<IList<Type>> ( "DMSOther" + EntityDetailsTabsKeys.Tabs, otherCategoryPresenters );

            // For other entity types
            IList<Type> otherCategoryPortletPresenters = new List<Type> ( );
            // Single-entry portlet list holding only the identification presenter; it is reused
            // for the other category and for the three process-service portlet keys.
            otherCategoryPortletPresenters.Add ( typeof ( IDMSEntityIdentificationPortletPresenter ) );
            
            // This is for installation servers which do not list a category folder.
            _container.RegisterInstance<IList<Type>> ( "DMSOther" + EntitySummaryKeys.Portlets, otherCategoryPortletPresenters );

            // Registering for ProcessService
            _container.RegisterInstance<IList<Type>> ( "DMSProcessProcessService" + EntitySummaryKeys.Portlets, otherCategoryPortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectProcessService" + EntitySummaryKeys.Portlets, otherCategoryPortletPresenters );

            // Registering for  DataServices
            _container.RegisterInstance<IList<Type>> ( "DMSDataProcessService" + EntitySummaryKeys.Portlets, otherCategoryPortletPresenters );

            // DMS Data/Arch Service details presenter
            IList<Type> dataservicePresenters = new List<Type>();
            // Data service details add the loaded-services presenter between summary and
            // permissions.
            dataservicePresenters.Add ( typeof ( IEntitySummaryPresenter ) );
            dataservicePresenters.Add ( typeof ( ILoadedServicesPresenter ) );
            dataservicePresenters.Add ( typeof ( IDMSEntityPermissionsPresenter ) );
            
            _container.RegisterInstance<IList<Type>> ( "DMSDataDataService" + EntityDetailsTabsKeys.Tabs, dataservicePresenters ) ;
            _container.RegisterInstance<IList<Type>> ( "DMSProcessDataService" + EntityDetailsTabsKeys.Tabs, dataservicePresenters ) ;
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectDataService" + EntityDetailsTabsKeys.Tabs, dataservicePresenters );


            // Identification presenter for Data/Arch-Service
            IList<Type> dataservicePortletPresenters = new List<Type>();
            // The data-service portlet list adds the service status presenter after
            // identification.
            dataservicePortletPresenters.Add ( typeof ( IDMSEntityIdentificationPortletPresenter ) );
            dataservicePortletPresenters.Add ( typeof ( IDMSServiceStatusPortletPresenter ) );

            _container.RegisterInstance<IList<Type>> ( "DMSDataDataService" + EntitySummaryKeys.Portlets, dataservicePortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSProcessDataService" + EntitySummaryKeys.Portlets, otherCategoryPortletPresenters );
            _container.RegisterInstance<IList<Type>> ( "DMSArchitectDataService" + EntitySummaryKeys.Portlets, dataservicePortletPresenters );

            // Server Permissions
            _container.RegisterType<IParticipantPM, ParticipantPM> ( new InjectionMember[] { } );
            // Server permission presentation models and the security view and presenter are all
            // transient mappings.
            _container.RegisterType<IServerPermissionPM, ServerPermissionPM> ( new InjectionMember[] { } );
            _container.RegisterType<IServerSecurityView, ServerSecurityView> ( new InjectionMember[] { } );
            _container.RegisterType<IServerSecurityPresenter, ServerSecurityPresenter> ( new InjectionMember[] { } );

            // Transport Dialog
            _container.RegisterType<ITransportDialogPresenter, TransportDialogPresenter> ( new InjectionMember[] { } );

            // Transport View
            _container.RegisterType<ISingleServerTreeView, SingleServerTreeView> ( new InjectionMember[] { } );
            _container.RegisterType<ITransportView, TransportView> ( new InjectionMember[] { } );
            _container.RegisterType<ITransportPresenter, TransportPresenter> ( new InjectionMember[] { } );

            // Export Status Dialog
            _container.RegisterType<IExportStatusDialogPresenter, ExportStatusDialogPresenter> ( new InjectionMember[] { } );

            // Permission Dialog
            _container.RegisterType<IPermissionsDialogPresenter, PermissionsDialogPresenter> ( new InjectionMember[] { } );

            // Service to create IRtCommClient
            _container.RegisterInstance<IDmsRtCommClientFactory>(DmsRtCommClientFactory.Instance);

            // Select Task
            _container.RegisterType<ISelectDMSJobDialogView, SelectDMSJobDialogView> ( new InjectionMember[] { } );

            // Last registration: the job-selection presenter paired with the view registered just
            // above; the empty injection array again adds no configuration.
            _container.RegisterType<ISelectDMSJobDialogPresenter, SelectDMSJobDialogPresenter> ( new InjectionMember[] { } );

            #endregion // View Registration
        }

        #endregion // Registation
    }
}
