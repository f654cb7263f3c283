/*
 * Drives a details tab that lists the columns of one table. The constructor wires the view, a
 * column report panel with a data sample tab, the two commands, a count label in the details
 * header region and event subscriptions. Column data is fetched lazily, the first time the view's
 * IsVisibleChanged fires. Selection changes in the grid enable the Profile Data and Show Column
 * Report commands, fill the collection menu presenter and refresh the report. InitCommands must
 * run before the report presenter receives ShowColumnReport as its close command. Dispose undoes
 * the subscription, the command registration and the header label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Plugins;
using FendeVel.Unity.Common.Repository;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.DataCollection;
using FendeVel.Unity.Common.Views.DataSample;
using FendeVel.Unity.Common.Views.DataView;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesView
{
    public class ColumnsPresenter
        : IColumnsPresenter
        , IEntityDetailsTabPresenter
        , IDisposable
        , INotifyPropertyChanged
    {
        #region Private Members

        private IRegionManager mgrRegion;

        /// <summary>
        /// Header label that shows the field count once columns are loaded; it is empty until then.
        /// </summary>
        private Label _countValue;

        /// <summary>
        /// Guards the one-time load in OnIsVisibleChanged.
        /// </summary>
        private bool IsInited;

        private FendeVel.Unity.Common.Commands.ICommands commonCommands;
        private ITableService tblService;
        private IEventAggregator eventAggregator;
        private IColumnsView view;
        private ICollectionContextMenuPresenter collMenuPresenter;
        private IColumnReportPresenter columnReportPresenter;
        private IDataSamplePresenter dataSamplePresenter;
        private IIconService svcIcon;
        /// <summary>
        /// Toggled by each execution of ShowColumnReport and copied into that command's IsChecked.
        /// </summary>
        private bool showReport;
        /// <summary>
        /// Created in InitCommands and registered with the shared ProfileData command from
        /// ICommands; Dispose unregisters it.
        /// </summary>
        public FendeVel.Unity.Common.Commands.VisualCommand ProfileData { get; set; }
        protected IUnityContainer Container { get; private set; }

        #endregion

        #region Protected Members

        protected ITableService TableService
        {
            get { return this.tblService; }
        }

        protected ILog Log
        {
            get { return this.log; }
        }

        #endregion

        /// <summary>
        /// Logger named after the namespace of the declaring type; Dispose uses it to record
        /// failures at debug level.
        /// </summary>
        private ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// Toggle command for the report panel. It is also handed to the report presenter as its
        /// close command, so closing from there toggles the same state.
        /// </summary>
        public VisualCommand ShowColumnReport { get; set; }

        /// <summary>
        /// Set to Visible in the constructor; assignments raise no change notification.
        /// </summary>
        public Visibility ToolbarVisibility { get; set; }

        public ColumnsPresenter(
            IUnityContainer container,
            IColumnsView columnsView,
            IEntity model,
            IRegionManager mgrRegion,
            ICommands commands,
            IDatabaseConnectionService svcDB,
            IIconService svcIcon,
            IEventAggregator eventAggregator,
            ICollectionContextMenuPresenter collMenuPresenter,
            IColumnReportPresenter columnReportPresenter,
            IDataSamplePresenter dataSamplePresenter)
        {
            this.Container = container;

            // set the view MVP models
            columnsView.Model = this;
            // The `as` cast yields null when the model is not a table, and OnIsVisibleChanged then
            // skips loading.
            this.Table = model as ITable;
            _countValue = new Label();
            _countValue.Content = "";
            this.commonCommands = commands;
            columnsView.SelectionChanged += this.OnViewSelectionChanged;
            this.Model = model;
            this.view = columnsView;
            this.svcIcon = svcIcon;
            this.eventAggregator = eventAggregator;
            this.collMenuPresenter = collMenuPresenter;
            this.mgrRegion = mgrRegion;

            this.columnReportPresenter = columnReportPresenter;
            this.dataSamplePresenter = dataSamplePresenter;
            this.dataSamplePresenter.SampleSize = 50;

            // The data sample is shown as an extra tab inside the column report presenter, not as
            // a separate panel.
            TabItem sampleTab = new TabItem();;
            sampleTab.Header = this.dataSamplePresenter.Header;
            sampleTab.Content = this.dataSamplePresenter.View;
            this.columnReportPresenter.AddTabItem(sampleTab);

            tblService = svcDB.getTableService();

            // The label is added only when the header region exists. Dispose wraps its removal in
            // a try so that failures there are only logged.
            if (mgrRegion.Regions.ContainsRegionWithName(Common.RegionNames.DetailsHeaderExtraContent))
            {
                this.mgrRegion.Regions[Common.RegionNames.DetailsHeaderExtraContent].Add(this._countValue);
                this.mgrRegion.Regions[Common.RegionNames.DetailsHeaderExtraContent].Activate(this._countValue);
            }


            // Must precede the next line: ShowColumnReport is null until InitCommands creates it.
            this.InitCommands();

            this.columnReportPresenter.CloseColumnReport = ShowColumnReport;
            // Activation of the view sets IsActive on both commands through
            // HandleActivationChanged.
            ActivationManager.SetActivationChangedListener((DependencyObject)View, this.HandleActivationChanged);
            this.eventAggregator.GetEvent<Common.Events.SelectColumnEvent>().Subscribe(this.SelectColumnHandler);

            // Only a concrete ColumnsView gets the visibility hook. Because OnIsVisibleChanged is
            // the only place columns are loaded, any other view never receives columns.
            var colsView = View as ColumnsView;
            if (colsView != null)
                colsView.IsVisibleChanged += this.OnIsVisibleChanged;

            // One menu presenter view fills both the action menu and the grid's context menu.
            this.view.CollActionMenu = this.collMenuPresenter.View;
            this.view.CollContextMenu = this.collMenuPresenter.View;
            this.view.CollButton = this.collMenuPresenter.Button;

            ToolbarVisibility = Visibility.Visible;
        }


        public object Model { get; private set; }
        public object View { get { return this.view; } }
        public object Header { get { return this.GetHeaderImp(); } }
        public ITable Table { get; set; }

        #region VISIBILITY PROPERTIES

        /// <summary>
        /// Each visibility property below passes straight through to the view's ColumnVisibility
        /// and stores nothing here. Change notifications therefore come from that object, not from
        /// this presenter.
        /// </summary>
        public Visibility NameColumnVisible
        {
            get { return this.view.ColumnViz.Name; }
            set { this.view.ColumnViz.Name = value; }
        }

        public Visibility RoleColumnVisible
        {
            get { return this.view.ColumnViz.Role; }
            set { this.view.ColumnViz.Role = value; }
        }

        public Visibility TypeColumnVisible
        {
            get { return this.view.ColumnViz.Type; }
            set { this.view.ColumnViz.Type = value; }
        }

        public Visibility LengthColumnVisible
        {
            get { return this.view.ColumnViz.Length; }
            set { this.view.ColumnViz.Length = value; }
        }

        public Visibility DecimalDigitsColumnVisible
        {
            get { return this.view.ColumnViz.Decimal; }
            set { this.view.ColumnViz.Decimal = value; }
        }

        public Visibility NullableColumnVisible
        {
            get { return this.view.ColumnViz.Nullable; }
            set { this.view.ColumnViz.Nullable = value; }
        }

        public Visibility DescriptionColumnVisible
        {
            get { return this.view.ColumnViz.Description; }
            set { this.view.ColumnViz.Description = value; }
        }

        #endregion


        public void Dispose()
        {
            if (this.columnReportPresenter != null)
            {
                this.columnReportPresenter.Dispose();
            }

            if (this.dataSamplePresenter != null)
            {
                this.dataSamplePresenter.Dispose();
            }

            this.eventAggregator.GetEvent<Common.Events.SelectColumnEvent>().Unsubscribe(this.SelectColumnHandler);

            // A failure in either call is logged at debug level and swallowed, so Dispose does not
            // throw from here. If unregistering fails, the label removal is skipped.
            try
            {
                this.commonCommands.ProfileData.UnregisterCommand(this.ProfileData);
                this.mgrRegion.Regions[Common.RegionNames.DetailsHeaderExtraContent].Remove(this._countValue);
            }
            catch (Exception ex)
            {
                this.log.Debug(ex.Message);
            }
        }

        /// <summary>
        /// Virtual, so a derived presenter can supply a different tab header. By default it returns
        /// the resource title.
        /// </summary>
        protected virtual object GetHeaderImp()
        {
            return FendeVel.Unity.DatabaseConnection.Properties.Resources.ColumnsPresenterTitle;
        }

        /// <summary>
        /// Both commands are enabled only while at least one row is selected. The report is
        /// refreshed from the first selected row, and the selected rows' IColumn objects become the
        /// menu presenter's entity list.
        /// </summary>
        private void OnViewSelectionChanged(object source, SelectionEventArgs e)
        {
            var canActivateCommands = ((IColumnsView)this.View).SelectedItems.Count > 0;
            ((VisualCommand)this.ProfileData).IsEnabled = canActivateCommands;
            ((VisualCommand)this.ShowColumnReport).IsEnabled = canActivateCommands;

            this.RefreshReportView();

            if (canActivateCommands)
            {
                IList<Common.Objects.IEntity> selectedEntities = new List<Common.Objects.IEntity>();
                foreach (object selected in this.view.SelectedItems)
                {
                    selectedEntities.Add((selected as ColumnInGrid).Column);
                }

                this.collMenuPresenter.SelectedEntities = selectedEntities;
            }
        }

        private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
        {
            ((VisualCommand)this.ProfileData).IsActive = e.IsActive;
            ((VisualCommand)this.ShowColumnReport).IsActive = e.IsActive;
        }

        /// <summary>
        /// Forwards the column name to the view, which holds it as a pending selection if the grid
        /// is still empty.
        /// </summary>
        private void SelectColumnHandler(string colName)
        {
            this.view.SelectColumn(colName);
        }

        /// <summary>
        /// Profile Data starts disabled and inactive until selection and activation change it. Show
        /// Column Report starts disabled, and each execution toggles the report panel.
        /// </summary>
        private void InitCommands()
        {
            // profile data command
            this.ProfileData = new VisualCommand(
                              this.ExecuteProfileData,
                              FendeVel.Unity.DatabaseConnection.Properties.Resources.ColumnsView_ProfileDataMenuText,
                              this.commonCommands.ProfileData.Icon,
                              FendeVel.Unity.DatabaseConnection.Properties.Resources.ColumnsView_ProfileDataMenuToolTip);
            ((VisualCommand)this.ProfileData).IsEnabled = false;
            ((VisualCommand)this.ProfileData).IsActive = false;
            this.commonCommands.ProfileData.RegisterCommand(this.ProfileData);

            // show column report command
            ShowColumnReport = new VisualCommand(
                ShowReport,
                FendeVel.Unity.DatabaseConnection.Properties.Resources.ColumnsViewShowFieldReportText,
                this.svcIcon.GetIcon("DataViewer/ColumnReportPane16.png"),
                FendeVel.Unity.DatabaseConnection.Properties.Resources.ColumnsViewShowFieldReportToolTip
                );
            ((VisualCommand)ShowColumnReport).IsEnabled = false;
        }

        /// <summary>
        /// Each selected column that has a table becomes its own new table with that table's name,
        /// database and schema plus only that one column. Selecting two columns of one table thus
        /// yields two one-column tables. Columns without a table are skipped, and the event is
        /// published even when the resulting list is empty.
        /// </summary>
        private void ExecuteProfileData()
        {
            IList<ITable> selectedTables = new List<ITable>();
            foreach (object obj in (this.View as IColumnsView).SelectedItems)
            {
                IColumn col = ((ColumnInGrid)obj).Column;
                if (col.Table != null)
                {
                    ITable newTable = this.tblService.MakeTable(col.Table.Name, col.Table.Database, col.Table.Schema, "", "", "");
                    List<IColumn> cols = new List<IColumn> {col};
                    newTable.Columns = cols;
                    selectedTables.Add(newTable);
                }
            }
            var eventArgs = new CreateInitializedEntityEventArgs { Type = "ProfileJob", Data = selectedTables, DefaultName = FendeVel.Unity.DatabaseConnection.Properties.Resources.Profile
            };
            this.eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(eventArgs);
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!this.IsInited)
            {
                // The flag is set before loading, so no later visibility change reloads, even if
                // this load throws.
                this.IsInited = true;
                var colsView = this.View as IColumnsView;
                var tblModel = this.Table;
                if (colsView != null && tblModel != null)
                {
                    var cols = new System.Collections.ObjectModel.ObservableCollection<IColumn>();
                    using (new Common.Miscellaneous.WaitCursor())
                    {
                        // The return value of GetColumns is not used; the columns are read from
                        // tblModel.Columns afterwards. The primary key is requested only when at
                        // least one index is returned.
                        this.tblService.GetColumns(tblModel);
                        var indexes = this.tblService.GetIndexesForTable(tblModel);
                        if (indexes != null && indexes.Count > 0)
                            this.tblService.GetPrimaryKey(tblModel);
                        this.tblService.GetForeignKeysFromTable(tblModel);
                    }

                    var columns = tblModel.Columns;
                    if (columns != null)
                    {
                        foreach (var col in columns)
                        {
                            cols.Add(col);
                        }
                    }
                    // For example, twelve columns give "Field count: 12". When Columns is null,
                    // the label stays empty and the view gets an empty collection.
                    if (tblModel.Columns != null)
                        _countValue.Content = "Field count: " + tblModel.Columns.Count;

                    // An ObservableCollection<IColumn> is an IList<IColumn>, so the view's Columns
                    // setter takes its wrapping branch.
                    colsView.Columns = cols;
                }
            }
        }

        /// <summary>
        /// Flips the toggle. Turning it on refreshes the report before showing it; turning it off
        /// passes null, which collapses the panel in the view.
        /// </summary>
        private void ShowReport()
        {
            this.showReport = !this.showReport;
            ShowColumnReport.IsChecked = this.showReport;

            if (ShowColumnReport.IsChecked)
            {
                this.RefreshReportView();
                view.ReportView = columnReportPresenter.View;
            }
            else
                view.ReportView = null;
        }

        /// <summary>
        /// Does nothing unless the report is on and a row is selected. Only the first selected row
        /// is used, and a column without a table leaves the report and sample unchanged.
        /// </summary>
        private void RefreshReportView()
        {
            if (ShowColumnReport.IsChecked && view.SelectedItems != null && view.SelectedItems.Count > 0)
            {
                IColumn selectedColumn = (view.SelectedItems[0] as ColumnInGrid).Column;
                if (selectedColumn != null && selectedColumn.Table != null)
                {
                    columnReportPresenter.SetSelectedColumn(selectedColumn);
                    dataSamplePresenter.Table = selectedColumn.Table;
                    dataSamplePresenter.Column = selectedColumn;
                }
            }
        }

        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string properyName)
        {
            var eventLocal = this.PropertyChanged;
            if (eventLocal != null)
                eventLocal(this, new PropertyChangedEventArgs(properyName));
        }

        #endregion
    }
}
