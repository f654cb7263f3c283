/*
 * Runs a dialog that lets the user pick a database connection and then choose one field
 * (single-select) or several checked fields from it, with a small data-sample preview of the
 * currently selected field. The starting connection is looked up by the ID stored in user
 * settings, and that ID is saved back when the dialog is disposed. The connection is only passed
 * to the fields model once the view has raised Loaded; before that it is just stored. Callers can
 * preset or read the choice either as column objects or as data URIs, and the URI setter turns
 * each URI back into a column via the table service. OK is refused with a message while no field
 * is chosen.
 */
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Repository;
using FendeVel.Windows.Forms.FilterConnectionView;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IColumn = FendeVel.Unity.Common.Objects.IColumn;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectFields
{
    /// <summary>
    /// Presenter for the SelectFieldsView.
    /// </summary>
    public class SelectFieldsDialogPresenter : AbstractDialogPresenter, ISelectFieldsDialogPresenter
    {
        #region Fields

        private ISelectFieldsView _view;
        private FendeVel.Unity.Common.Views.DataSample.IDataSamplePresenter _viewSample;
        private IDatabaseConnectionService _service;
        private IUnityContainer _container;
        /// <summary>
        /// Stays false until the view raises Loaded; while false, connection changes are stored
        /// here but not pushed to FieldsModel.
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Chooses where SelectedFields and SelectedFieldURIs read from: the single SelectedField
        /// when true, otherwise FieldsModel.CheckedFields.
        /// </summary>
        private bool _isSingleSelect;
        private bool _canDatabaseConnectionChange;

        private IDatabaseConnection _selectedDatabaseConnection;
        private IColumn _selectedField;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectFieldsDialogPresenter"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="viewSample">The view sample.</param>
        public SelectFieldsDialogPresenter(
            ISelectFieldsView view,
            FendeVel.Unity.Common.Views.DataSample.IDataSamplePresenter viewSample,
            IDatabaseConnectionService service, 
            ISelectFieldsPM fieldsModel,
            IUnityContainer container)
            : base(container)
        {
            _view = view;
            _viewSample = viewSample;
            _service = service;
            _container = container;

            SelectDatabaseConnection = new VisualCommand(
                ExecuteSelectDatabaseConnection, 
                null,
                Properties.Resources.SelectFieldsDialogPresenterSelectDatabaseConnectionToolTip);
            
            // SetFilter must exist before SelectedDatabaseConnection is first assigned below,
            // because that setter writes SetFilter.IsEnabled.
            SetFilter = new VisualCommand(
                ExecuteSetFilter,
                Properties.Resources.SelectFieldsDialogPresenterFilterText);

            FieldsModel = fieldsModel;
            // May be null when no connection matches the saved ID, which leaves SetFilter
            // disabled.
            SelectedDatabaseConnection = DefaultDatabaseConnection;

            // The backing field starts false, so this passes the equality guard and enables the
            // SelectDatabaseConnection command created above.
            CanDatabaseConnectionChange = true;

            _viewSample.SampleSize = 20;
            _viewSample.IsSimpleView = true;

            _view.Model = this;
            _view.Loaded += new RoutedEventHandler(HandleLoaded);
            _view.SelectionChanged += new SelectionEventHandler(HandleSelectionChanged);
            _view.FilterClicked += new EventHandler(HandleFilterClicked);
            _view.DefaultAction += new DefaultActionEventHandler(HandleDefaultAction);
            Title = Properties.Resources.SelectFieldsDialogPresenterTitle;
            Content = _view;
            Help.Visibility = System.Windows.Visibility.Collapsed;
            Width = 500;
            Height = 500;

        } //  End constructor

        /// <summary>
        /// Linear search of the service's connections for the ID saved in settings; returns the
        /// first match, or null when none matches.
        /// </summary>
        private IDatabaseConnection DefaultDatabaseConnection
        {
            get
            {
                foreach (IDatabaseConnection database in _service.DatabaseConnections)
                {
                    if (database.ID == Properties.Settings.Default.SelectFieldsDialogPresenterDefaultDatabaseConnection)
                    {
                        return database;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Public Members
        public bool IsSingleSelect
        {
            get { return _isSingleSelect; }
            set
            {
                _isSingleSelect = value;
            }
        }

        public bool CanDatabaseConnectionChange
        {
            get { return _canDatabaseConnectionChange; }
            set
            {
                // Skips the command update when the value is unchanged.
                if (_canDatabaseConnectionChange == value)
                    return;

                _canDatabaseConnectionChange = value;
                this.SelectDatabaseConnection.IsEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected Fields.
        /// </summary>
        /// <value>The selected Fields.</value>
        public IList<IColumn> SelectedFields
        {
            // In single-select mode a fresh list of zero or one item is built on each read;
            // otherwise the model's own list is returned.
            get
            {
                if (IsSingleSelect)
                {
                    List<IColumn> list = new List<IColumn>();
                    if (SelectedField != null)
                    {
                        list.Add(SelectedField);
                    }
                    return list;
                }
                return FieldsModel.CheckedFields;
            } //  End get

            set
            {
                // Only the first field's table URI picks the connection; a null or empty list
                // leaves the connection as it was but is still passed on to the model.
                if (value != null && value.Count > 0)
                {
                    SelectedDatabaseConnection = FindDatabase(value[0].Table.PathURI);

                }
                FieldsModel.CheckedFields = value;
            } //  End set
        } //  End property


        /// <summary>
        /// Rebuilds the table's URI parts and appends the field name as the last part.
        /// </summary>
        IDataURI GetURIFromField(IColumn field)
        {
            return PathURL.GetDataURI(field.Table.PathURI.Scheme, field.Table.PathURI.DataHub, field.Table.PathURI.DSN, field.Table.PathURI.DSNType, field.Table.PathURI.Catalog, field.Table.PathURI.Schema, field.Table.PathURI.Table, field.Name);
        }

        /// <summary>
        /// Gets or sets the field URIs 
        /// </summary>
        /// <returns>a list of field URIs</returns>
        public IList<IDataURI> SelectedFieldURIs
        {
            // Both branches return a new list on every read, so editing the result changes nothing
            // in the dialog.
            get
            {
                List<IDataURI> result;
                if (IsSingleSelect)
                {
                    result = new List<IDataURI>();
                    if (SelectedField != null)
                    {
                        result.Add(GetURIFromField(SelectedField));
                    }
                    return result;
                }
                result = new List<IDataURI>();
                foreach (IColumn field in FieldsModel.CheckedFields)
                {
                    result.Add(GetURIFromField(field));
                }
                return result;
            } //  End get

            // A null value is ignored. Each URI whose DSN names a known connection is turned back
            // into a column; any URI with an unknown DSN clears the selected connection.
            set
            {
                if (value != null)
                {
                    IList<IColumn> fields = new List<IColumn>();

                    IDatabaseConnectionService dbService = _container.Resolve<IDatabaseConnectionService>();
                    ITableService tables = dbService.getTableService();
                    IDatabaseConnectionPathURIService uriService = dbService.getURIService();

                    foreach (IDataURI uri in value)
                    {
                        if (FindDatabase(uri) != null)
                        {
                            string colName = string.Empty;

                            // Starts as the whole URI text and is cut back to the part before the
                            // column name so it can be handed to MakeTable.
                            string tableName = uri.ToString();

                            if (string.IsNullOrEmpty(uri.Column))
                            {
                                // With no Column part, the column is the text after the first "/"
                                // in Table; for a Table of "orders/amount", colName becomes
                                // "amount" and tableName is cut before the first "amount" in the
                                // full URI text.
                                int pos = uri.Table.IndexOf("/");
                                if (pos != -1)
                                {
                                    colName = uri.Table.Substring(pos + 1);
                                    int pos2 = tableName.IndexOf(colName);
                                    if (pos2 != -1)
                                    {
                                        tableName = tableName.Substring(0, pos2);
                                    }
                                }
                            }
                            else
                            {
                                // Here the cut uses the last occurrence of the column name, so an
                                // earlier part with the same text does not shorten tableName.
                                colName = uri.Column;
                                int pos2 = tableName.LastIndexOf(colName);
                                if (pos2 != -1)
                                {
                                    tableName = tableName.Substring(0, pos2);
                                }
                            }

                            // URIs from which no column name can be taken leave colName empty and
                            // so add nothing here.
                            if (!string.IsNullOrEmpty(colName))
                            {
                                // The table is rebuilt from the trimmed text; GetColumns can
                                // return null, in which case this URI adds nothing.
                                ITable table = tables.MakeTable(tableName, uriService);
                                IList<IColumn> cols = tables.GetColumns(table);
                                if (cols != null)
                                {
                                    // Name match is exact and case-sensitive; when nothing
                                    // matches, nothing is added to the list.
                                    IColumn col = cols.FirstOrDefault((IColumn c) => c.Name.Equals(colName));
                                    if (col != null)
                                        fields.Add(col);
                                }
                            }
                        }
                        else
                        {
                            // A later URI with a known DSN does not undo this; only the
                            // SelectedFields assignment below can set a connection again.
                            SelectedDatabaseConnection = null;
                        }
                    }

                    // If any field was found, the SelectedFields setter reselects the connection
                    // from the first field's table before passing the list to the model.
                    SelectedFields = fields;
                }
            } //  End set
        } //  End property

        /// <summary>
        /// Matches the connection Name against the URI's DSN, unlike DefaultDatabaseConnection,
        /// which matches by ID. It resolves the service from the container on each call.
        /// </summary>
        private IDatabaseConnection FindDatabase(IDataURI uri)
        {
            IList<IDatabaseConnection> databases = _container.Resolve<IDatabaseConnectionService>().DatabaseConnections.OfType<IDatabaseConnection>().ToList();
            foreach (IDatabaseConnection databaseConnection in databases)
            {
                if (databaseConnection.Name == uri.DSN)
                {
                    return databaseConnection;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets or sets the selected column, or null.
        /// </summary>
        /// <value>The selected field.</value>
        public IColumn SelectedField
        {
            get
            {
                return _selectedField;
            } //  End get

            set
            {
                // Pass to the children
                _selectedField = value;

                // Fire events
                FirePropertyChanged("SelectedField");
                // Keeps the sample preview on the chosen field's table and column; a null field
                // clears both.
                _viewSample.Table = value != null ? value.Table : null;
                _viewSample.Column = value;
            } //  End set
        } //  End property


        /// <summary>
        /// Gets the selected connection.
        /// </summary>
        /// <value>The selected connection.</value>
        public IDatabaseConnection SelectedDatabaseConnection
        {
            get
            {
                return _selectedDatabaseConnection;
            } //  End get

            set
            {
                // Raises the change event even when the value is the same. Setting null disables
                // SetFilter.
                _selectedDatabaseConnection = value;
                SetFilter.IsEnabled = value != null;

                // Pass to the children
                if (_isLoaded)
                {
                    // Before Loaded the value is only stored; HandleLoaded pushes it to the model
                    // later.
                    FieldsModel.DatabaseConnection = value;
                }
                FirePropertyChanged("SelectedDatabaseConnection");
            } //  End set
        } //  End property


        /// <summary>
        /// Gets the sample view.
        /// </summary>
        /// <value>The sample view.</value>
        public object DataSampleView
        {
            get
            {
                return _viewSample.View;
            } //  End get
        } //  End property

        //  Gets the fields model
        public ISelectFieldsPM FieldsModel
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the SelectDatabaseConnection task.
        /// </summary>
        /// <value>The SelectDatabaseConnection task.</value>
        public VisualCommand SelectDatabaseConnection
        {
            get;
            private set;
        } //  End property

        /// <summary>
        /// Gets the task to set filters.
        /// </summary>
        /// <value>The SetFilter task.</value>
        public VisualCommand SetFilter
        {
            get;
            private set;
        } //  End property
        #endregion

        #region Internal Members

        /// <summary>
        /// Allows the user to select the fields connection
        /// </summary>
        private void ExecuteSelectDatabaseConnection()
        {
            ISelectDatabaseConnectionDialogPresenter presenter =
                _container.Resolve<ISelectDatabaseConnectionDialogPresenter>();
            presenter.Owner = AsWindow();
            // Show returns true only when the user confirms; on cancel the current connection is
            // kept.
            if (presenter.Show())
            {
                SelectedDatabaseConnection = presenter.DatabaseConnection;
            } //  End if - the user chose OK
        } //  End method

        /// <summary>
        /// Sets the filters used when view the tables.
        /// </summary>
        private void ExecuteSetFilter()
        {
            FilterConnectionPresenter presenter = _container.Resolve<FilterConnectionPresenter>();
            presenter.Owner = AsWindow();
            // Opens the filter dialog on the current connection; on confirm the model reloads and
            // the change event is raised again so bound views re-read the connection.
            presenter.setSelectedItem(SelectedDatabaseConnection);
            if (presenter.Show())
            {
                FieldsModel.Refresh();
                FirePropertyChanged("SelectedDatabaseConnection");
            } //  End if - the user chose OK
        } //  End method

        /// <summary>
        /// Hanldes the view being loaded.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void HandleLoaded(object source, RoutedEventArgs e)
        {
            // The flag is set first so that later connection changes go straight to the model; the
            // next line then pushes the connection chosen before loading.
            _isLoaded = true;
            FieldsModel.DatabaseConnection = SelectedDatabaseConnection;
        } //  End method

        /// <summary>
        /// Handles the view raising the select event.
        /// </summary>
        /// <param name="source">The source of the event.</param>
        /// <param name="e">The <see cref="FendeVel.Unity.Common.SelectionEventArgs"/> instance containing the event data.</param>
        private void HandleSelectionChanged(object source, SelectionEventArgs e)
        {
            // Selecting a node that is not a column, or not a navigable entity, leaves
            // SelectedField null, which also clears the sample.
            FendeVel.Unity.Common.PresentationModels.Tree.NavigableEntityPM entity = e.SelectedItem as FendeVel.Unity.Common.PresentationModels.Tree.NavigableEntityPM;
            SelectedField = entity != null ? entity.Entity as IColumn : null;
        }

        private void HandleFilterClicked(object source, EventArgs e)
        {
            ExecuteSetFilter();
        }

        private void HandleDefaultAction(object source, DefaultActionEventArgs e)
        {
            // A default action such as a double-click goes through the same empty-selection check
            // as the OK button.
            ExecuteOK();
        }

        protected override void Dispose()
        {
            // The ID is saved only when a connection is selected, so closing with none keeps the
            // previously saved default.
            if (SelectedDatabaseConnection != null)
            {
                Properties.Settings.Default.SelectFieldsDialogPresenterDefaultDatabaseConnection = SelectedDatabaseConnection.ID;
                Properties.Settings.Default.Save();
            }
            base.Dispose();
        }

        protected override void ExecuteOK()
        {
            // In single-select mode the count is 0 or 1; with 0 a message is shown and the dialog
            // stays open.
            if (this.SelectedFields.Count == 0)
            {
                _container.Resolve<IMessageBoxService>().Show(
                    AsWindow(),
                    Properties.Resources.SelectFieldsDialogPresenterNoFieldsSelectedErrorMessage,
                    Title,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
            else
            {
                base.ExecuteOK();
            }
        }

        #endregion
    } //  End class
} //  End namespace
