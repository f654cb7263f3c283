/*
 * Shows a table's data model diagram in an entity-details tab and drives the commands that act on
 * the selected tables. The constructor puts a progress indicator into the content view. The first
 * load, the first visibility change or an option toggle starts a BackgroundWorker that loads
 * linked tables off the UI thread, optionally walking every related table. On completion the
 * diagram is redrawn and swapped back in place of the progress indicator. The two display options
 * and the zoom level are read from and saved to user settings, and a separate print agent stays
 * registered with the shared print command until Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.DatabaseConnection.Objects;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Views.TablesView;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views 
{
    public class DataModelTabPresenter : IEntityDetailsTabPresenter, IDisposable, INotifyPropertyChanged
    {
        #region props
        private ILog log = LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IDatabaseConnectionService dbConnServ;
        /// <summary>
        /// Shared application commands; initCommand copies their text, icons and tooltips, so this
        /// must be assigned before it runs.
        /// </summary>
        private ICommands Commands;

        public VisualCommand Open { get; private set; }
        public VisualCommand Explore { get; private set; }
        public VisualCommand Profile { get; private set; }
        public VisualCommand FindInDC { get; private set; }

        public VisualCommand ZoomIn { get; private set; }
        public VisualCommand ResetZoom { get; private set; }
        public VisualCommand ZoomOut { get; private set; }

        public VisualCommand Print { get; private set; }
        public VisualCommand SaveAs { get; private set; }

        /// <summary>
        /// Set on the first visibility change so that only that first change starts a refresh.
        /// </summary>
        private bool IsInited = false;
        /// <summary>
        /// Replaced with a new worker for each refresh by SetupBackgroundWorker.
        /// </summary>
        private BackgroundWorker bw = null;

        /// <summary>
        /// Host whose Content alternates between the progress indicator's view while loading and
        /// the diagram view once loading completes.
        /// </summary>
        private ITableModelContentView _contentView = null;
        private IProgressIndicatorPresenter _progress = null;

        /// <summary>
        /// Current zoom factor, 1.0 until the constructor overwrites it from settings;
        /// ExecuteSaveAs passes it to the view.
        /// </summary>
        private double zoomValue = 1.0;

        private IDataModelTabView view;

        private bool showKeysOnly;
        /// <summary>
        /// Whether the diagram shows key columns only. A real change is saved to user settings and
        /// triggers a refresh. PropertyChanged is raised on every set, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsOnlyShowKeys 
        {
            get { return showKeysOnly; }
            set
            {
                if (showKeysOnly != value)
                {
                    showKeysOnly = value;
                    Properties.Settings.Default.TableModelShowKeysOnly = value;
                    Properties.Settings.Default.Save();
                    // The refresh runs in the background; if one is already running, this call
                    // returns without starting another.
                    SetupAndRunBackgroundWorker(this, null);
                }

                FirePropertyChanged("IsOnlyShowKeys");
            }
        }

        private bool showAllRelatedTables;
        /// <summary>
        /// Whether bw_DoWork walks every table reachable through links instead of only the direct
        /// ones. A change is saved and refreshed the same way as IsOnlyShowKeys.
        /// </summary>
        public bool IsShowAllRelatedTables 
        {
            get { return showAllRelatedTables; }
            set
            {
                if (showAllRelatedTables != value)
                {
                    showAllRelatedTables = value;
                    Properties.Settings.Default.TableModelShowAllRelatedTables = value;
                    Properties.Settings.Default.Save();
                    SetupAndRunBackgroundWorker(this, null);
                }

                FirePropertyChanged("IsShowAllRelatedTables");
            }
        }

        /// <summary>
        /// Write-only switch that enables or disables all nine visual commands at once; cmdPrint is
        /// not touched here.
        /// </summary>
        private bool isCommandsEnabled
        {
            set
            {
                Open.IsEnabled = value;
                Explore.IsEnabled = value;
                Profile.IsEnabled = value;
                FindInDC.IsEnabled = value;

                ZoomIn.IsEnabled = value;
                ZoomOut.IsEnabled = value;
                ResetZoom.IsEnabled = value;

                Print.IsEnabled = value;
                SaveAs.IsEnabled = value;
            }
        }

        private IEventAggregator eventAggregator;
        private IUnityContainer container;

        /// <summary>
        /// Print handler registered with the shared Print command; its IsActive flag follows this
        /// view's activation state.
        /// </summary>
        private AgentCommand2 cmdPrint;

        /// <summary>
        /// True from the start of a refresh until RunWorkerCompleted. While it is true, further
        /// refresh requests are dropped, not queued.
        /// </summary>
        private bool isRefreshing = false;
 
        #endregion

        #region ctor
        /// <summary>
        /// The table is cast to ITable, so any other IEntity throws InvalidCastException here.
        /// Order matters: settings are loaded before any refresh can start, Commands must be set
        /// before initCommand reads its texts, and cmdPrint exists only after initCommand, so
        /// registration comes after that call.
        /// </summary>
        public DataModelTabPresenter(
            IUnityContainer container,
            IDataModelTabView view,
            IEntity table,
            ICommands commands,
            ITableModelContentView contentView,
            IProgressIndicatorPresenter progress,
            DataModelTableViewContextMenu contextMenu,
            IEventAggregator eventAggregator,
            IDatabaseConnectionService dbConnServ)
        {
            this.dbConnServ = dbConnServ;

            showKeysOnly = Properties.Settings.Default.TableModelShowKeysOnly;
            showAllRelatedTables = Properties.Settings.Default.TableModelShowAllRelatedTables;
            zoomValue = Properties.Settings.Default.TableModelZoomLevel;

            this.container = container;
            this.Header = Properties.Resources.DataModelTabTitle;

            this.view = view;
            this.eventAggregator = eventAggregator;

            _contentView = contentView;
            // The first ViewLoaded starts a refresh; the handler then unsubscribes itself.
            _contentView.ViewLoaded += HandleViewLoaded;

            _progress = progress;
            _progress.IsIndeterminate = true;
            _progress.Title = Properties.Resources.FilterDialogRetrievingContents;
            _progress.CancelButtonVisibility = Visibility.Collapsed;
            // The progress indicator stays visible until the first background load finishes.
            _contentView.Content = _progress.View;

            // Hosts see the content view, not the diagram view, which is swapped into it later.
            this.View = _contentView;

            view.Model = (ITable)table;
            this.Commands = commands;

            initCommand();
            // Stays registered with the shared Print command until Dispose unregisters it.
            Commands.Print.RegisterCommand(cmdPrint);

            this.view.IsVisibleChanged += OnIsVisibleChanged;
            this.view.SelectionChanged += OnSelectionChanged;

            ActivationManager.SetActivationChangedListener(this.view, OnActivationChanged);

            // The view receives this presenter as its command source.
            this.view.Commands = this;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds each visual command from the matching shared command's text, icon and tooltip.
        /// SaveAs is the exception: it takes its text and tooltip from this module's resources and
        /// only its icon from the shared command.
        /// </summary>
        private void initCommand()
        {
            Open = new VisualCommand
            (
                new Action(ExecuteOpen),
                Commands.Open.Text,
                Commands.Open.Icon,
                Commands.Open.ToolTip
            );

            Explore = new VisualCommand
            (
                new Action(ExecuteExplore),
                Commands.ExploreData.Text,
                Commands.ExploreData.Icon,
                Commands.ExploreData.ToolTip
            );

            Profile = new VisualCommand
            (
                new Action(ExecuteProfile),
                Commands.ProfileData.Text,
                Commands.ProfileData.Icon,
                Commands.ProfileData.ToolTip
            );

            FindInDC = new VisualCommand
            (
                new Action(ExecuteFindInDC),
                Commands.FindInData.Text,
                Commands.FindInData.Icon,
                Commands.FindInData.ToolTip
            );

            ZoomIn = new VisualCommand
            (
                new Action(ExecuteZoomIn),
                Commands.ZoomIn.Text,
                Commands.ZoomIn.Icon,
                Commands.ZoomIn.ToolTip
            );

            ZoomOut = new VisualCommand
            (
                new Action(ExecuteZoomOut),
                Commands.ZoomOut.Text,
                Commands.ZoomOut.Icon,
                Commands.ZoomOut.ToolTip
            );

            ResetZoom = new VisualCommand
            (
                new Action(ExecuteZoomReset),
                Commands.ZoomReset.Text,
                Commands.ZoomReset.Icon,
                Commands.ZoomReset.ToolTip
            );

            Print = new VisualCommand
            (
                new Action(ExecutePrint),
                Commands.Print.Text,
                Commands.Print.Icon,
                Commands.Print.ToolTip
            );

            SaveAs = new VisualCommand
            (
                new Action(ExecuteSaveAs),
                FendeVel.Unity.DatabaseConnection.Properties.Resources.MenuSaveDiagramAsImage,
                Commands.SaveAs.Icon,
                FendeVel.Unity.DatabaseConnection.Properties.Resources.MenuSaveDiagramAsImage
            );

            cmdPrint = new AgentCommand2(new Action(ExecutePrint), true);
        }

        

        #endregion

        #region IEntityDetailsTabPresenter
        public object View
        {
            get;
            private set;
        }

        public object Header
        {
            get;
            private set;
        }

        #endregion

        #region BackgroundWorker

        /// <summary>
        /// Entry point for every refresh; the signature fits a routed event handler, but the
        /// arguments are not read. If a refresh is already running it returns at once. Otherwise it
        /// shows the progress view, builds a fresh worker and starts it.
        /// </summary>
        private void SetupAndRunBackgroundWorker(object sender, RoutedEventArgs eventArgs)
        {
            if (isRefreshing)
            {
                return;
            }

            isRefreshing = true;
            _contentView.Content = _progress.View;

            SetupBackgroundWorker();
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Creates a new worker and wires its two handlers, so each run gets its own instance.
        /// </summary>
        private void SetupBackgroundWorker()
        {
            bw = new BackgroundWorker();
            
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It loads the model's linked tables if they are not loaded
        /// yet. When all related tables are wanted, it seeds a visited map with the model's own key
        /// and walks outward from it.
        /// </summary>
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Refresh the table to get latest linked tables.
            if (view.Model.LinkedTables == null)
            {
                view.Model.Refresh();
            }
            
            if (showAllRelatedTables)
            {
                Dictionary<string, int> tableMap = new Dictionary<string, int>();
                // The key is "schema.name", or just the name when the schema is empty: schema
                // "dbo" and table "Orders" give "dbo.Orders", while an empty schema gives
                // "Orders".
                string schema_table = view.Model.SchemaName;

                if (schema_table.Length > 0)
                {
                    schema_table += ".";
                }
                schema_table += view.Model.Name;
                // Marking the start table first keeps links back to it from being walked again.
                tableMap[schema_table] = 1;

                fetchLinkedTableData(view.Model, tableMap);
            }
        }

        /// <summary>
        /// When the worker was started from the UI thread, this runs back on that thread, so the
        /// view can be updated here. It redraws with the current option values, swaps the diagram
        /// in for the progress view and clears isRefreshing so the next request can run.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs error)
        {
            view.Refresh(showKeysOnly, showAllRelatedTables);
            _contentView.Content = view; 

            isRefreshing = false;
        }

        /// <summary>
        /// Depth-first walk over linked tables, using the same "schema.name" keys as bw_DoWork. A
        /// key already in tableMap is skipped, so a cycle such as A to B to A ends after each table
        /// is visited once. A new table is marked, its links are loaded with Refresh while still
        /// null, and the walk descends into it only if links then exist.
        /// </summary>
        private void fetchLinkedTableData(ITable mainTable, Dictionary<string, int> tableMap)
        {
            foreach (ITable linkTable in mainTable.LinkedTables)
            {
                string schema_table = linkTable.SchemaName;
                if (schema_table.Length > 0)
                {
                    schema_table += ".";
                }
                schema_table += linkTable.Name;
                
                if (tableMap.ContainsKey(schema_table))
                {
                    continue;
                }
                else
                {
                    // Marking before descending stops the recursion from re-entering this table
                    // through a back link.
                    tableMap[schema_table] = 1;

                    if (showAllRelatedTables)
                    {
                        if (linkTable.LinkedTables == null)
                        {
                            linkTable.Refresh();
                        }

                        if (linkTable.LinkedTables != null)
                        {
                            fetchLinkedTableData(linkTable, tableMap);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Commands are enabled only while at least one item is selected; a null or empty selection
        /// disables them all.
        /// </summary>
        private void OnSelectionChanged(object source, SelectionEventArgs e)
        {
            isCommandsEnabled = view.SelectedItems != null &&
                view.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Only the first visibility change starts a refresh; later changes, including hiding, do
        /// nothing.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsInited)
            {
                IsInited = true;
                SetupAndRunBackgroundWorker(this, null);
            }
        }

        /// <summary>
        /// Mirrors the view's activation in the print agent's IsActive flag.
        /// </summary>
        private void OnActivationChanged(object view, ActivationChangedEventArgs args)
        {
            cmdPrint.IsActive = args.IsActive;
        }
        
        /// <summary>
        /// Unsubscribes before refreshing so this runs for the first load only. If a
        /// visibility-triggered refresh is already running, the isRefreshing guard drops this one.
        /// </summary>
        private void HandleViewLoaded(object src, EventArgs e)
        {
            _contentView.ViewLoaded -= HandleViewLoaded;
            SetupAndRunBackgroundWorker(this, null);
        }

        #region ICommands

        private void ExecutePrint()
        {
            IDataModelTabView v = view as IDataModelTabView;

            if (v != null)
            {
                v.PrintView();
            }
        }

        private void ExecuteSaveAs()
        {
            IDataModelTabView v = view as IDataModelTabView;

            if (v != null)
            {
                // The saved image uses the current ZoomValue.
                v.SaveAs(ZoomValue);
            }
        }

        /// <summary>
        /// Acts on the first selected item only, which is cast to Table. When the item has no ID,
        /// the ID is taken from its PathURI. The PathURI is built first if needed, from the object
        /// type, the table name, the schema name and catalog (empty strings when there is no
        /// schema), the database name and the server type.
        /// </summary>
        private void ExecuteOpen()
        {
            Table selectedTable = view.SelectedItems[0] as Table;
            
            if (selectedTable.ID == null)
            {
                if (selectedTable.PathURI == null)
                {
                    string tableSchemaStr = "", tableCatalogStr = "";

                    if (selectedTable.Schema != null)
                    {
                        tableSchemaStr = selectedTable.Schema.Name;
                        tableCatalogStr = selectedTable.Schema.Catalog;
                    }
                    
                    IDatabaseConnectionPathURIService pathuriService = 
                        dbConnServ.getURIService();

                    string serverType = selectedTable.Database.DbDACType.ToString();

                    // The server type string "DFTK" is passed on as "TKTS"; every other type is
                    // passed unchanged.
                    if (serverType == "DFTK")
                    {
                        serverType = "TKTS";
                    }

                    selectedTable.PathURI = 
                        pathuriService.BuildPathURI(DbObjectType.TABLE.ToString(), 
                            selectedTable.Name, tableSchemaStr, 
                            tableCatalogStr, selectedTable.Database.Name, serverType);
                }

                // The path URI's text becomes the ID of the entity published with OpenEntityEvent.
                selectedTable.ID = selectedTable.PathURI.ToString();
            }

            eventAggregator.GetEvent<OpenEntityEvent>().Publish(selectedTable);
        }

        /// <summary>
        /// Collects every selected item as ITable; an item of any other type is added as null.
        /// </summary>
        private IList<ITable> getSelectedTable() 
        {
            IList<ITable> tableList = new List<ITable>();

            foreach(object selectedTable in view.SelectedItems)
            {
                tableList.Add(selectedTable as ITable);
            }

            return tableList;
        }

        /// <summary>
        /// Publishes a request to create a "DataExploration" entity seeded with all selected
        /// tables.
        /// </summary>
        private void ExecuteExplore()
        {
            CreateInitializedEntityEventArgs args = new CreateInitializedEntityEventArgs()
            {
                Type = "DataExploration",
                Data = getSelectedTable(),
                DefaultName = Properties.Resources.Explore
            };

            eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(args);
        }
        
        /// <summary>
        /// Same as ExecuteExplore, but requests a "ProfileJob" entity.
        /// </summary>
        private void ExecuteProfile()
        {
            CreateInitializedEntityEventArgs args = new CreateInitializedEntityEventArgs()
            {
                Type = "ProfileJob",
                Data = getSelectedTable(),
                DefaultName = Properties.Resources.Profile
            };

            eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(args);
        }

        /// <summary>
        /// Acts on the first selected item only. It builds the item's PathURI the same way as
        /// ExecuteOpen when the URI is missing, then publishes it with FindInDataEvent. Unlike
        /// ExecuteOpen, it sets no ID.
        /// </summary>
        private void ExecuteFindInDC()
        {
            ITable selectedTable = view.SelectedItems[0] as ITable;

            if (selectedTable.PathURI == null)
            {
                string tableSchemaStr = "", tableCatalogStr = "";

                if (selectedTable.Schema != null)
                {
                    tableSchemaStr = selectedTable.Schema.Name;
                    tableCatalogStr = selectedTable.Schema.Catalog;
                }

                IDatabaseConnectionPathURIService pathuriService =
                    dbConnServ.getURIService();

                string serverType = selectedTable.Database.DbDACType.ToString();

                if (serverType == "DFTK")
                {
                    serverType = "TKTS";
                }

                selectedTable.PathURI =
                    pathuriService.BuildPathURI(DbObjectType.TABLE.ToString(),
                        selectedTable.Name, tableSchemaStr,
                        tableCatalogStr, selectedTable.Database.Name, serverType);
            }

            eventAggregator.GetEvent<FindInDataEvent>().Publish(selectedTable.PathURI);
        }

        private void ExecuteZoomReset()
        {
            IDataModelTabView v = view as IDataModelTabView;

            if (v != null)
            {
                v.ZoomReset();
            }
        }

        private void ExecuteZoomIn()
        {
            IDataModelTabView v = view as IDataModelTabView;

            if (v != null)
            {
                v.ZoomIn(1);
            }
        }

        private void ExecuteZoomOut()
        {
            IDataModelTabView v = view as IDataModelTabView;

            if (v != null)
            {
                v.ZoomOut(1);
            }
        }


        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a NullReferenceException.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void FirePropertyChanged(string propertyName)
        {

            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            OnPropertyChanged(args);
        }

        /// <summary>
        /// Zoom factor that ExecuteSaveAs uses. A real change is saved to user settings, but unlike
        /// the two display options it does not trigger a refresh. PropertyChanged is raised on
        /// every set.
        /// </summary>
        public double ZoomValue
        { 
            get { return zoomValue; }
            set
            {
                if (zoomValue != value)
                {
                    zoomValue = value;
                    Properties.Settings.Default.TableModelZoomLevel = value;
                    Properties.Settings.Default.Save();
                }

                FirePropertyChanged("ZoomValue");
            }
        }

        #endregion

        /// <summary>
        /// Unregisters the print agent from the shared Print command, undoing the constructor's
        /// registration.
        /// </summary>
        public void Dispose()
        {
            Commands.Print.UnregisterCommand(cmdPrint);
        }
    }
}
