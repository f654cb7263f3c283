/*
 * Runs a dialog in which the user picks one database connection and then one or more of its
 * tables, and returns them as table objects or as their path URIs. The chosen connection is passed
 * to the tree model (TablesModel) only after the view has loaded, so callers can set it early;
 * HandleLoaded makes that deferred hand-over. IsSingleSelect decides whether the result comes from
 * the tree's current item or from the model's checked tables. OK is refused while nothing is
 * selected, and on disposal the connection's ID is saved to the settings so the next dialog starts
 * with it.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Repository;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Windows.Forms.FilterConnectionView;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectTables
{
    public class SelectTablesDialogPresenter : AbstractDialogPresenter, ISelectTablesDialogPresenter
    {
        #region Constructor (1)

        public SelectTablesDialogPresenter(ISelectTablesView view, IDatabaseConnectionService service, 
                ISelectTablesPM tablesModel, IUnityContainer container) : base(container)
        {
            _view = view;
            _service = service;
            _container = container;

            // Both commands must exist before SelectedDatabaseConnection and
            // CanDatabaseConnectionChange are assigned further down, because those setters write
            // the commands' IsEnabled.
            SelectDatabaseConnection = new VisualCommand(ExecuteSelectDatabaseConnection,
                    (ImageSource)null, Resources.SelectTablesDialogPresenterSelectDatabaseConnectionToolTip);
            SetFilter = new VisualCommand(ExecuteSetFilter, Resources.SelectTablesDialogPresenterFilterText);

            TablesModel = tablesModel;

            // Starts on the connection whose ID Dispose saved last time, or on null when none
            // matches, which leaves SetFilter disabled.
            SelectedDatabaseConnection = DefaultDatabaseConnection;
            // _canDatabaseConnectionChange starts false, so assigning true gets past the setter's
            // equality check and enables the SelectDatabaseConnection command.
            CanDatabaseConnectionChange = true;

            // The view binds to this presenter and reports loading, tree selection, filter clicks
            // and its default action through these events.
            _view.Model = this;
            _view.Loaded += HandleLoaded;
            _view.SelectionChanged += HandleSelectionChanged;
            _view.FilterClicked += HandleFilterClicked;
            _view.DefaultAction += HandleDefaultAction;

            Title = Resources.SelectTablesDialogPresenterTitle;
            Content = _view;
            Help.Visibility = Visibility.Collapsed;
            Width = 500;
            Height = 500;
        }

        #endregion

        #region Fields

        private IDatabaseConnection _selectedDatabaseConnection;
        private ITable _selectedTable;
        private bool _canDatabaseConnectionChange;
        private bool _isSingleSelect;

        private ISelectTablesView _view;
        private IDatabaseConnectionService _service;
        private IUnityContainer _container;
        /// <summary>
        /// False until the view's Loaded event; while it is false, connection changes are only
        /// stored and not forwarded to TablesModel.
        /// </summary>
        private bool _isLoaded;

        #endregion Fields

        #region Private Methods and Properties

        /// <summary>
        /// Scans the service's connections in order and returns the first one whose ID equals the
        /// ID stored in the application settings, or null when none matches.
        /// </summary>
        private IDatabaseConnection DefaultDatabaseConnection
        {
            get
            {
                foreach (IDatabaseConnection connection in _service.DatabaseConnections)
                {
                    if (connection.ID == Settings.Default.SelectTablesDialogPresenterDefaultDatabaseConnection)
                    {
                        return connection;
                    }
                }
                return null;
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// When true, results come from SelectedTable (zero or one table); when false, they come
        /// from the tree model's checked tables.
        /// </summary>
        public bool IsSingleSelect
        {
            get { return _isSingleSelect; }
            set
            {
                _isSingleSelect = value;
            }
        }

        /// <summary>
        /// Locks or unlocks the connection picker by enabling or disabling its command; assigning
        /// the current value again does nothing.
        /// </summary>
        public bool CanDatabaseConnectionChange
        {
            get
            {
                return _canDatabaseConnectionChange;
            }
            set
            {
                if (_canDatabaseConnectionChange == value)
                    return;

                _canDatabaseConnectionChange = value;
                SelectDatabaseConnection.IsEnabled = value;
            }
        }

        public IList<ITable> SelectedTables
        {
            get
            {
                // In single-select mode a new list with zero or one element is built from
                // SelectedTable; otherwise the model's CheckedTables is returned as it is.
                if (IsSingleSelect)
                {
                    List<ITable> tables = new List<ITable>();

                    if (SelectedTable != null)
                        tables.Add(SelectedTable);

                    return tables;
                }
                else
                {
                    return TablesModel.CheckedTables;
                }
            }
            set
            {
                // Only the first table's DSN chooses the connection, and a connection with no
                // matching name becomes null; a null or empty list leaves the connection unchanged
                // but is still passed to the model.
                if (value != null && value.Count > 0)
                {
                    SelectedDatabaseConnection = FindDatabase(value[0].PathURI);
                }

                TablesModel.CheckedTables = value;
            }
        }

        public IList<IDataURI> SelectedTableURIs
        {
            get
            {
                // Uses the same source as SelectedTables, but reduces each table to its PathURI; a
                // new list is built in both modes.
                if (IsSingleSelect)
                {
                    List<IDataURI> uris = new List<IDataURI>();

                    if (SelectedTable != null)
                        uris.Add(SelectedTable.PathURI);

                    return uris;
                }
                else
                {
                    List<IDataURI> uris = new List<IDataURI>();

                    foreach (ITable table in TablesModel.CheckedTables)
                        uris.Add(table.PathURI);

                    return uris;
                }
            }
            set
            {
                // A null list changes nothing.
                if (value != null)
                {
                    IDatabaseConnectionService service = _container.Resolve<IDatabaseConnectionService>();

                    ITableService tableService = service.getTableService();
                    IDatabaseConnectionPathURIService uriService = service.getURIService();

                    IList<ITable> tables = new List<ITable>();

                    // A URI whose DSN names a known connection is turned into a table by the table
                    // service, and a null result is skipped; a URI with an unknown DSN clears the
                    // connection. SelectedTables then picks the connection again from the first
                    // built table. For example, if the first URI names an unknown DSN and the
                    // second a known one, the connection is cleared and then set back from the
                    // second URI's table.
                    foreach (IDataURI uri in value)
                    {
                        if (FindDatabase(uri) != null)
                        {
                            ITable table = tableService.MakeTable(uri.ToString(), uriService);
                            if (table != null)
                                tables.Add(table);
                        }
                        else
                        {
                            SelectedDatabaseConnection = null;
                        }
                    }
                    SelectedTables = tables;
                }
            }
        }

        /// <summary>
        /// Resolves the connection service from the container on every call and returns the first
        /// connection whose Name equals the URI's DSN, or null; OfType skips entries that are not
        /// IDatabaseConnection.
        /// </summary>
        private IDatabaseConnection FindDatabase(IDataURI uri)
        {
            // find the database with the same name as the DSN
            IEnumerable<IDatabaseConnection> dbs = _container.Resolve<IDatabaseConnectionService>().DatabaseConnections.OfType<IDatabaseConnection>();
            foreach (IDatabaseConnection db in dbs)
            {
                if (db.Name == uri.DSN)
                {
                    return db;
                }
            }
            return null;
        }


        public IDatabaseConnection SelectedDatabaseConnection
        {
            get { return _selectedDatabaseConnection; }
            set
            {
                _selectedDatabaseConnection = value;
                // Filtering needs a connection, so SetFilter is enabled only when one is set.
                SetFilter.IsEnabled = (value != null);
                // Before the view has loaded the value is only stored; HandleLoaded hands it to
                // TablesModel later.
                if (_isLoaded)
                {
                    TablesModel.DatabaseConnection = value;
                }
                FirePropertyChanged("SelectedDatabaseConnection");
            }
        }

        public ITable SelectedTable
        {
            get { return _selectedTable; }
            set
            {
                _selectedTable = value;
                // Passes the new table to the table service's GetColumns before the change
                // notification is raised; the table is null when the tree selection is not a
                // table.
                _service.getTableService().GetColumns(_selectedTable);
                FirePropertyChanged("SelectedTable");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Tree model for the chosen connection; its CheckedTables holds the multi-select result.
        /// </summary>
        public ISelectTablesPM TablesModel { private set; get; }

        public VisualCommand SelectDatabaseConnection { private set; get; }
        public VisualCommand SetFilter { private set; get; }

        #endregion

        #region Command Handlers

        /// <summary>
        /// Opens the connection picker owned by this dialog; the connection changes only when the
        /// picker returns true, so cancelling keeps the current one.
        /// </summary>
        private void ExecuteSelectDatabaseConnection()
        {
            ISelectDatabaseConnectionDialogPresenter db = _container.Resolve<ISelectDatabaseConnectionDialogPresenter>();
            db.Owner = AsWindow();
            if (db.Show())
            {
                SelectedDatabaseConnection = db.DatabaseConnection;
            }
        }

        /// <summary>
        /// Opens the connection filter for the current connection. When it is confirmed, the tree
        /// is refreshed through ITreeViewPM (the cast throws if TablesModel does not implement it)
        /// and SelectedDatabaseConnection is announced again so bindings read it again.
        /// </summary>
        private void ExecuteSetFilter()
        {
            FilterConnectionPresenter filterView = _container.Resolve<FilterConnectionPresenter>();
            filterView.Owner = this.AsWindow();
            filterView.setSelectedItem(SelectedDatabaseConnection);
            if (filterView.Show())
            {
                ((ITreeViewPM) TablesModel).Refresh();
                FirePropertyChanged("SelectedDatabaseConnection");
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Marks the view as loaded and hands over whatever connection was chosen before loading,
        /// including null.
        /// </summary>
        private void HandleLoaded(object source, RoutedEventArgs e)
        {
            _isLoaded = true;
            TablesModel.DatabaseConnection = SelectedDatabaseConnection;
        }

        private void HandleSelectionChanged(object source, SelectionEventArgs e)
        {
            // Any selection that is not a NavigableEntityPM wrapping an ITable clears
            // SelectedTable.
            NavigableEntityPM item = e.SelectedItem as NavigableEntityPM;
            SelectedTable = item != null ? item.Entity as ITable : null;
        }

        private void HandleFilterClicked(object source, System.EventArgs e)
        {
            ExecuteSetFilter();
        }

        private void HandleDefaultAction(object source, DefaultActionEventArgs e)
        {
            // The view's default action goes through ExecuteOK, so it is refused when nothing is
            // selected, just like OK.
            ExecuteOK();
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Saves the chosen connection's ID for DefaultDatabaseConnection; a null connection leaves
        /// the stored ID unchanged.
        /// </summary>
        protected override void Dispose()
        {
            if (SelectedDatabaseConnection != null)
            {
                Settings.Default.SelectTablesDialogPresenterDefaultDatabaseConnection = SelectedDatabaseConnection.ID;
                Settings.Default.Save();
            }
            base.Dispose();
        }

        protected override void ExecuteOK()
        {
            // In either selection mode, an empty result shows an error and returns without calling
            // the base OK.
            if (SelectedTables.Count == 0)
            {
                _container.Resolve<IMessageBoxService>().Show(AsWindow(), Resources.SelectTablesDialogPresenterNoTablesSelectedErrorMessage,
                    Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            base.ExecuteOK();
        }

        #endregion
    }
}
