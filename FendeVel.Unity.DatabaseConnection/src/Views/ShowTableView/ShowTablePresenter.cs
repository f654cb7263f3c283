/*
 * Presents one database table as a detachable document with four tabs (data, columns, data model,
 * graph) and its own menu and toolbar, all bound to this presenter. Its commands turn the table
 * into new work items by publishing CreateInitializedEntityEvent or OpenAndInitializeEntityEvent
 * on the event aggregator: a query, a data exploration, a profile job, or the opening of the
 * latest profile report. It registers its Help command with the shared context-help command and
 * mirrors the view's activation onto it. It also listens for SelectColumnEvent so it can bring the
 * columns tab forward. Dispose undoes the subscription and the registration and disposes the tabs.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.ProfileJob;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public class ShowTablePresenter : IShowTablePresenter, IVisualPresenter
    {
        #region Fields (7)

        private IShowTableView _view;
        private IShowTableMenu _menu;
        private IShowTableToolBar _toolbar;
        private ObservableCollection<object> _tabs;
        private ITable _table;
        private ICommands _commands;
        private IDataViewerCommands _dataViewerCommands;
        private IEventAggregator _aggregator;
        private IUnityContainer _container;
        private ImageSource _icon;

        #endregion Fields
        #region Constructors (1)

        public ShowTablePresenter(IShowTableView view, IShowTableMenu menu, IShowTableToolBar toolbar,
            IColumnsPresenter viewColumns, DataModelTabPresenter viewModel, ITableDataPresenter viewData, ITableGraphPresenter viewGraph,
            ITable table, IDataViewerCommands dataViewerCommands, ICommands commands, IIconService svcIcons,
            IEventAggregator aggregator, IUnityContainer container)
        {
            _view = view;
            _menu = menu;
            _toolbar = toolbar;

            // Order matters: SelectColumnHandler uses _tabs[1] as the columns tab.
            _tabs = new ObservableCollection<object>();
            _tabs.Add(viewData);
            _tabs.Add(viewColumns);
            _tabs.Add(viewModel);
            _tabs.Add(viewGraph);
            
            _table = table;
            _dataViewerCommands = dataViewerCommands;
            _commands = commands;
            _aggregator = aggregator;
            _container = container;

            // View, menu and toolbar all bind to this presenter, so their commands and properties
            // come from here.
            _view.Model = this;
            _menu.Model = this;
            _toolbar.Model = this;

            Help = new VisualCommand(ExecuteHelp, commands.ContextHelp.Text, commands.ContextHelp.Icon, commands.ContextHelp.ToolTip, commands.ContextHelp.KeyGesture)
            {
                IsEnabled = true
            };

            QueryTable = new VisualCommand(ExecuteQueryTable, commands.QueryTable.Text, commands.QueryTable.Icon, commands.QueryTable.ToolTip, commands.QueryTable.KeyGesture)
            {
                IsEnabled = true
            };            

            ExploreTable = new VisualCommand(ExecuteExploreTable, commands.ExploreData.Text, commands.ExploreData.Icon, commands.ExploreData.ToolTip, commands.ExploreData.KeyGesture)
            {
                IsEnabled = true
            };

            // Unlike the other commands, Profile takes its tooltip from this module's resources
            // and not from the shared command definition.
            Profile = new VisualCommand(ExecuteProfile, commands.ProfileData.Text, commands.ProfileData.Icon, Resources.CommandsProfileDataTooltip, commands.ProfileData.KeyGesture)
            {
                IsEnabled = true
            };

            OpenProfile = new VisualCommand(ExecuteOpenProfile, commands.ProfileTable.Text, commands.ProfileTable.Icon, commands.ProfileTable.ToolTip, commands.ProfileTable.KeyGesture)
            {
                IsEnabled = true
            };

            // Help joins the shared context-help command, which is why Dispose unregisters it; the
            // key binding makes the help gesture work inside this view.
            _commands.ContextHelp.RegisterCommand(Help);
            //Add key bindings
            _commands.AddKeyBinding(_view, Help);

            //set ActivationManager to update context Help command
            ActivationManager.SetActivationChangedListener(_view as DependencyObject, HandleActivationChanged);

            //subscribe to selectColumnEvents in order to achieve receive column selection messages from ColumnsPM
            _aggregator.GetEvent<SelectColumnEvent>().Subscribe(SelectColumnHandler);

            // Resolved once here from the table's type and returned by Icon.
            _icon = svcIcons.GetTypeIcon(table.Type);
        }

        #endregion Constructors

        #region Methods (7)

        /// <summary>
        /// UnregisterCommand needs _commands, so it must run before the final Globals = null clears
        /// that field (which raises a Globals change if it was set). Only tabs that implement
        /// IDisposable are disposed.
        /// </summary>
        public void Dispose()
        {
            _aggregator.GetEvent<SelectColumnEvent>().Unsubscribe(SelectColumnHandler);

            foreach (object obj in _tabs)
            {
                IDisposable disp = obj as IDisposable;
                if (disp != null)
                    disp.Dispose();
            }

            _commands.ContextHelp.UnregisterCommand(Help);

            Globals = null;
        }

        public VisualCommand Help
        {
            get;
            private set;
        }

        public VisualCommand QueryTable
        {
            get;
            private set;
        }

        public VisualCommand ExploreTable
        {
            get;
            private set;
        }

        public VisualCommand Profile
        {
            get;
            private set;
        }

        public VisualCommand OpenProfile
        {
            get;
            private set;
        }

        /// <summary>
        /// Opens the table-view page of the default help book; the page name is fixed.
        /// </summary>
        public void ExecuteHelp()
        {
            IHelpPresenter help = _container.Resolve<IHelpPresenter>();
            help.Book = default(HelpBooks);
            help.File = "dfU_TableView.html";
            help.Show();
        }

        /// <summary>
        /// Unlike Explore and Profile, Data carries the table itself, not a list; the default name
        /// is formatted from the table's name.
        /// </summary>
        public void ExecuteQueryTable()
        {
            CreateInitializedEntityEventArgs arg = new CreateInitializedEntityEventArgs();
            arg.Type = "XMLSQLQuery";
            arg.Data = Table;
            arg.DefaultName = string.Format(Resources.ShowTablePresenterDefaultQueryName, Table.Name);

            _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(arg);
        }

        /// <summary>
        /// Wraps the table in a one-element list as Data, with Type DataExploration.
        /// </summary>
        public void ExecuteExploreTable()
        {
            IList<ITable> tables = new List<ITable>();
            tables.Add(Table);

            CreateInitializedEntityEventArgs arg = new CreateInitializedEntityEventArgs();
            arg.Type = "DataExploration";
            arg.Data = tables;
            arg.DefaultName = string.Format(Resources.ShowTablePresenterDefaultExplorationName, Table.Name);

            _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(arg);
        }

        /// <summary>
        /// Has the same shape as ExecuteExploreTable, but with Type ProfileJob and the profile
        /// default name.
        /// </summary>
        public void ExecuteProfile()
        {
            IList<ITable> tables = new List<ITable>();
            tables.Add(Table);

            CreateInitializedEntityEventArgs arg = new CreateInitializedEntityEventArgs();
            arg.Type = "ProfileJob";
            arg.Data = tables;
            arg.DefaultName = string.Format(Resources.ShowTablePresenterDefaultProfileName, Table.Name);

            _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(arg);
        }

        /// <summary>
        /// Opens the newest profile report of this table and does not create a new one. The table
        /// service returns its URL through the out parameter. When the service returns false, an
        /// error box naming the table is shown, owned by the window that holds this view, and no
        /// event is published.
        /// </summary>
        public void ExecuteOpenProfile()
        {
            PathURL url;

            IDatabaseConnectionService database = _container.Resolve<IDatabaseConnectionService>();
            ITableService tableService = database.getTableService();

            if(!tableService.GetMostRecentProfileReport(Table, out url))
            {
                IMessageBoxService message = _container.Resolve<IMessageBoxService>();
                message.Show(Window.GetWindow(_view as DependencyObject), 
                    String.Format(Resources.ShowTablePresenterNoProfileErrorText, Table.Name),
                    Resources.ShowTablePresenterNoProfileErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            OpenAndInitializeEntityEventArgs arg = new OpenAndInitializeEntityEventArgs();
            arg.Type = "ProfileJob";
            arg.Data = Table;
            arg.EntityURL = url;

            _aggregator.GetEvent<OpenAndInitializeEntityEvent>().Publish(arg);
        }

        /// <summary>
        /// Mirrors the view's activation state onto Help.IsActive.
        /// </summary>
        private void HandleActivationChanged(object source, ActivationChangedEventArgs e)
        {
            Help.IsActive = e.IsActive;
        }

        /// <summary>
        /// Every open table presenter subscribes to this event, so each one switches to its columns
        /// tab when the event is published.
        /// </summary>
        private void SelectColumnHandler(string columnName)
        {
            //Pull up the ColumnsView
            foreach (object obj in _tabs)
            {
                if (obj is IColumnsPresenter)
                {
                    // Selects the tab by position, relying on the constructor's placing of the
                    // columns presenter at index 1.
                    IColumnsPresenter presenter = (IColumnsPresenter) _tabs[1];
                    _view.SelectedItem = presenter;
                    return;
                }
            }
        }

        #endregion Methods
        #region Properties (13)

        /// <summary>
        /// Exposes the shared command set to bindings. Assigning anything that is not ICommands
        /// stores null, and an unchanged value raises no notification.
        /// </summary>
        public object Globals
        {
            get
            {
                return _commands;
            }
            set
            {
                ICommands newValue = value as ICommands;

                if (_commands == newValue)
                    return;

                _commands = newValue;
                OnPropertyChanged("Globals");
            }
        }

        public object DataViewerCommands
        {
            get
            {
                return _dataViewerCommands;
            }
        }

        public object MainMenu
        {
            get
            {
                return _menu;
            }
        }

        public object MainToolBar
        {
            get
            {
                return _toolbar;
            }
        }

        public ObservableCollection<object> Tabs
        {
            get
            {
                return _tabs;
            }
        }

        public ITable Table
        {
            get
            {
                return _table;
            }
        }

        public IUnityContainer Container
        {
            get
            {
                return _container;
            }
        }

        /// <summary>
        /// Closing is never vetoed, and detaching and attaching are always allowed.
        /// </summary>
        public bool CanClose()
        {
            return true;
        }

        public bool IsDetachable
        {
            get
            {
                return true;
            }
        }

        public bool IsAttachable
        {
            get
            {
                return true;
            }
        }

        public IVisualView View
        {
            get
            {
                return _view;
            }
        }

        public ImageSource Icon
        {
            get
            {
                return _icon;
            }
        }

        public string Title
        {
            get
            {
                // Read from the table on every access.
                return Table.Name;
            }
        }
        #endregion Properties

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only by the Globals setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged; 
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
