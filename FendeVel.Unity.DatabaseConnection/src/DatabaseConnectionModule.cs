/*
 * When the module loads, it fills the shared Unity container with what the database connection
 * features need. It first creates the connection service and handler and registers them as single
 * instances, then gives the service the main window's native handle. Next, it copies three filter
 * settings into the common settings once, guarded by a saved flag. After that come transient
 * interface-to-type mappings for views, presenters and models, and named IEntityDetailsPresenter
 * mappings keyed by detail-type strings. Last, it registers ordered lists of presenter types for
 * the tabs and portlets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Logging;
using System.Reflection;
using FendeVel.Unity.Common;
using Microsoft.Practices.Composite.Presentation.Regions;
using System.Windows;
using FendeVel.Unity.Common.Objects;
using System.Windows.Interop;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.DataSample;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.DatabaseConnection.Commands;
using FendeVel.Unity.DatabaseConnection.Models;
using FendeVel.Unity.DatabaseConnection.PresentationModels;
using FendeVel.Unity.DatabaseConnection.Services;
using FendeVel.Unity.DatabaseConnection.Views;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionListView;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;
using FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions;
using FendeVel.Unity.DatabaseConnection.Views.DatabaseTreeView;
using FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView;
using FendeVel.Unity.DatabaseConnection.Views.DataSample;
using FendeVel.Unity.DatabaseConnection.Views.DBItemsListView;
using FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView;
using FendeVel.Unity.DatabaseConnection.Views.SchemasListView;
using FendeVel.Unity.DatabaseConnection.Views.SelectDatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Views.SelectFields;
using FendeVel.Unity.DatabaseConnection.Views.SelectTables;
using FendeVel.Unity.DatabaseConnection.Views.ShowTableView;
using FendeVel.Unity.DatabaseConnection.Views.TablesListView;
using FendeVel.Unity.DatabaseConnection.Views.TablesView;

namespace FendeVel.Unity.DatabaseConnection
{
    public class DatabaseConnectionModule : IModule
    {
        /// <summary>
        /// The logger is named after this class's namespace, found by reflection, not after the
        /// class.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private readonly IUnityContainer container;

        /// <summary>
        /// The container comes in through constructor injection, and Initialize puts all its
        /// registrations into it.
        /// </summary>
        public DatabaseConnectionModule(IUnityContainer container)
        {
            this.container = container;
        }

        #region IModule Members

        public void Initialize()
        {
            log.Debug("DatabaseConnection module initializing");

            // Resolving the concrete class lets Unity build it with its dependencies. Registering
            // that object as the interface's instance then hands the same service to every later
            // resolve of IDatabaseConnectionService, including the one that gets the handle set
            // below.
            IDatabaseConnectionService databaseConnectionService = container.Resolve<DatabaseConnectionService>();
            container.RegisterInstance<IDatabaseConnectionService>(databaseConnectionService);

            // Same pattern as the service: one shared handler object for every resolve of the
            // interface.
            container.RegisterInstance<IDatabaseConnectionHandler>(container.Resolve<DatabaseConnectionHandlers>());

            // This needs Application.Current.MainWindow to exist already. If its native window has
            // not been created yet, Handle is IntPtr.Zero.
            var interopWindow = new WindowInteropHelper(Application.Current.MainWindow);
            var handle = interopWindow.Handle;
            databaseConnectionService.MainWindowHandle = handle;

            #region Migrate the filter settings to the common settings
            // Unqualified Settings is the common settings class, and the fully qualified one is
            // this module's own. The flag is set before Save so the copied values and the flag
            // persist together, and later starts skip this block.
            if (!Settings.Default.FilterWasMigrated)
            {
                Settings.Default.TableTypeFilter = FendeVel.Unity.DatabaseConnection.Properties.Settings.Default.TableTypeFilter;
                Settings.Default.DbDefaultFilterSize = FendeVel.Unity.DatabaseConnection.Properties.Settings.Default.DbDefaultFilterSize;
                Settings.Default.TablePrefixFilter = FendeVel.Unity.DatabaseConnection.Properties.Settings.Default.TablePrefixFilter;

                Settings.Default.FilterWasMigrated = true;
                Settings.Default.Save();
            }
            #endregion

            // RegisterType with no lifetime manager gives a transient mapping, so each resolve of
            // these interfaces builds a new object.
            container.RegisterType<IDatabaseConnectionListView, DatabaseConnectionListGridView>();
            container.RegisterType<IDatabaseConnectionListPM, DatabaseConnectionListPM>();
            container.RegisterType<IDatabaseConnectionListPresenter, DatabaseConnectionListPresenter>();
            container.RegisterType<IDataHubConnectionListView, DataHubConnectionListGridView>();

            // Database stuff
            container.RegisterType<IDBItemsListView, DBItemsListView>();
            container.RegisterType<ITableItemsListView, TablesListView>();
            container.RegisterType<ISchemasListView, SchemasListView>();
            container.RegisterType<IFederatedDsnView, FederationDsnView>();
            container.RegisterType<ILocalFederatedDsnView, LocalFederatedDsnView>();
            container.RegisterType<IConnectionView, CustomDsnView>();
            container.RegisterType<IGarretraDsnView, GarretraDsnView>();
            container.RegisterType<IDomainOdbcDsnView, DomainOdbcDsnView>();
            
            container.RegisterType<ISaveCredentialsView, SaveCredentialsView>();
            container.RegisterType<ISaveCredentialsPresenter, SaveCredentialsPresenter>();

            container.RegisterType<IManageOdbcCredentialsView, ManageOdbcCredentialsView>();
            container.RegisterType<IManageOdbcCredentialsPresenter, ManageOdbcCredentialsPresenter>();

            container.RegisterType<IFederatedDsnPresenter, FederatedDsnPresenter>();
            container.RegisterType<ILocalFederatedDsnPresenter, LocalFederatedDsnPresenter>();
            container.RegisterType<ICustomDsnPresenter, CustomDsnPresenter>();
            container.RegisterType<IGarretraDsnPresenter, GarretraDsnPresenter>();
            container.RegisterType<IDomainOdbcDsnPresenter, DomainOdbcDsnPresenter>();

            container.RegisterType<IDBConnectionPM, DBItemsListPM>();
            container.RegisterType<IDBItemsListPresenter, DBItemsListViewPresenter>();
            container.RegisterType<IDBItemsListSubPresenter, DBItemsListViewSubPresenter>();
            // Named registrations let a caller pick a presenter by detail-type string, e.g.
            // Resolve<IEntityDetailsPresenter>("Database") yields a DBItemsListViewPresenter.
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("Database");
            container.RegisterType<IColumnsPresenter, ColumnsPresenter>();

            container.RegisterType<IDhConnectionListView, DhConnectionListGridView>();
            container.RegisterType<IDhConnectionListPresenter, DhConnectionListPresenter>();
            container.RegisterType<IDhConnectionListSubPresenter, DhConnectionListSubPresenter>();
            // The name is the enum member's name as text, so callers must pass the same string
            // that ToString gives.
            container.RegisterType<IEntityDetailsPresenter, DhConnectionListPresenter>(DatabaseConnectionDetailTypes.DhDsn.ToString());

            container.RegisterType<IDhConnectionListPresenter, DhConnectionListPresenter>();

            container.RegisterType<ISchemasListView, SchemasListView>();

            container.RegisterType<ITableDetailsPortletView, TableDetailsPortletView>();
            container.RegisterType<ITableModelContentView, TableModelContentView>();
            container.RegisterType<ITableDetailsPortletModel, TableDetailsPortletModel>();
            container.RegisterType<ITableDetailsPortletService, TableDetailsPortletService>();
            container.RegisterType<ITableDetailsPortletView, TableDetailsPortletView>();
            container.RegisterType<IDataModelTabView, DataModelTabView>();
            container.RegisterType<IColumnsView, ColumnsView>();
            container.RegisterType<ITableIdentificationPortletView, TableIdentificationPortletView>();
            container.RegisterType<ITableIdentificationPorletPresenter, TableIdentificationPortletPresenter>();
            container.RegisterType<IImpactAnalysisPortletPresenter, ImpactAnalysisPortletPresenter>();
            container.RegisterType<IColumnReportPresenter, ColumnReportPresenter>();
            container.RegisterType<ITableDataView, TableDataView>();
            container.RegisterType<ITableDataPresenter, TableDataPresenter>();
            container.RegisterType<ITableGraphView, TableGraphView>();
            container.RegisterType<ITableGraphPresenter, TableGraphPresenter>();

            // The name "Data Connections" is this root item's key among IDataItem registrations.
            // Unity's ResolveAll returns only named registrations.
            container.RegisterType<IDataItem, DatabasesRootPM>("Data Connections");

            container.RegisterType<IDatabaseConnectionCommands, DatabaseConnectionCommands>();

            container.RegisterType<IDatabaseTreeView, DatabaseTreeView>();

            // List order is the order the table tabs are listed in: summary, data, columns, data
            // model, graph. Entries may be interfaces or concrete types such as
            // DataModelTabPresenter, and Unity can resolve a concrete class with no mapping.
            IList<Type> tableTabs = new List<Type>();
            tableTabs.Add(typeof(IEntitySummaryPresenter));
            tableTabs.Add(typeof(ITableDataPresenter));
            tableTabs.Add(typeof(IColumnsPresenter));
            tableTabs.Add(typeof(DataModelTabPresenter));
            tableTabs.Add(typeof(ITableGraphPresenter));

            // A database entry gets just one tab, the summary.
            IList<Type> dbTabs = new List<Type>();
            dbTabs.Add(typeof(IEntitySummaryPresenter));

            // Gives the three portlets on a table's summary tab in display order.
            IList<Type> originalOrder = new List<Type>();
            originalOrder.Add(typeof(ITableIdentificationPorletPresenter));
            originalOrder.Add(typeof(IImpactAnalysisPortletPresenter));
            originalOrder.Add(typeof(TableDetailsPortletPresenter));
            // The key is the prefix "Table" joined with the shared constant, so readers must build
            // the key the same way. The list is registered as an instance, so every resolver gets
            // this same object, and any change to it is seen by all.
            container.RegisterInstance<IList<Type>>("Table" + EntitySummaryKeys.Portlets, originalOrder);

            // Same key scheme for tabs: the entity kind followed by EntityDetailsTabsKeys.Tabs.
            container.RegisterInstance<IList<Type>>("Database" + EntityDetailsTabsKeys.Tabs, dbTabs);
            container.RegisterInstance<IList<Type>>("Table" + EntityDetailsTabsKeys.Tabs, tableTabs);

            container.RegisterType<IDatabaseConnectionOptionsView, DatabaseConnectionOptionsView>();
            // The name "DatabaseConnection" keys this module's panel among options panels.
            container.RegisterType<IOptionsPanelPresenter, DatabaseConnectionOptionsPresenter>("DatabaseConnection");

            container.RegisterType<IDataSamplePresenter, DataSamplePresenter>();
            container.RegisterType<IDataSampleView, DataSampleView>();

            container.RegisterType<IShowTableMenu, ShowTableMenu>();
            container.RegisterType<IShowTableToolBar, ShowTableToolBar>();
            container.RegisterType<IShowTableView, ShowTableView>();
            container.RegisterType<IShowTablePresenter, ShowTablePresenter>();
            // The manager is resolved only for what its construction does, and the result is not
            // kept here. It comes after the four ShowTable mappings above, so anything resolved
            // while it is built can use them.
            container.Resolve<ShowTableViewManager>();

            // These ten names all map to the same presenter, so each of these connection, catalog
            // and schema kinds shows the items list. Registering a type and name again replaces
            // the earlier mapping, so "Database" still resolves to the same class.
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("Database");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("ODBC");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("TKOD");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("CUSTOM");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("DFTK");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("LDSN");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("GARRETRA");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("HDSN");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("Catalog");
            container.RegisterType<IEntityDetailsPresenter, DBItemsListViewPresenter>("Schema");

            // The connection list root and the federated server list get their own list
            // presenters.
            container.RegisterType<IEntityDetailsPresenter, DatabaseConnectionListPresenter>("Data");
            container.RegisterType<IEntityDetailsPresenter, DataHubConnectionListPresenter>("FedServerList");

            container.RegisterType<IEntityDetailsPresenter, DhConnectionListPresenter>(DatabaseConnectionDetailTypes.DhDsn.ToString());

            // Each dialog below is registered as a presenter, view and, where it has one, a
            // presentation model, all transient, so each dialog opening resolves fresh objects.
            container.RegisterType<ISelectDatabaseConnectionDialogPresenter, SelectDatabaseConnectionDialogPresenter>();
            container.RegisterType<ISelectDatabaseConnectionView, SelectDatabaseConnectionView>();

            container.RegisterType<ISelectFieldsDialogPresenter, SelectFieldsDialogPresenter>();
            container.RegisterType<ISelectFieldsView, SelectFieldsView>();
            container.RegisterType<ISelectFieldsPM, SelectFieldsPM>();

            container.RegisterType<ISelectTablesDialogPresenter, SelectTablesDialogPresenter>();
            container.RegisterType<ISelectTablesView, SelectTablesView>();
            container.RegisterType<ISelectTablesPM, SelectTablesPM>();
        }
        #endregion
    }
}
