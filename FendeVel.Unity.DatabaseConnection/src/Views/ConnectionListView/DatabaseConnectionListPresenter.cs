/*
 * Shows the database connections in a list view and turns the user's selection into enabled,
 * visible commands. The constructor builds the VisualCommands and registers four of them with the
 * shared global commands. It also wires the view's selection, click and visibility events and
 * subscribes to the refresh event, then loads the connections, sorted by name, into the list
 * model. Each selection change runs UpdateCommands, which recomputes each selection-dependent
 * command from the selected connection types. Most actions only publish an event-aggregator event
 * for other modules to handle; ODBC connections go to the native ODBC administrator dialog
 * instead. Dispose undoes each registration, subscription and region entry that the constructor
 * and View set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Security;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;
using FendeVel.Unity.Repository;
using FendeVel.Unity.Serializer;
using FendeVel.Windows.Forms.Objects;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

using CommonResources = FendeVel.Unity.Common.Properties.Resources;


namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionListView
{
	/// <summary>
	/// Also serves as the header source through IHeader (names and icons) and as the command source
	/// for the view, which receives this instance through view.Commands.
	/// </summary>
	public class DatabaseConnectionListPresenter : IEntityDetailsPresenter, IViewPresenter, IDatabaseConnectionListPresenter, INotifyPropertyChanged, IHeader, IDisposable
	{
		#region Consts
		/// <summary>
		/// The logger is named after the namespace of this class; here it only records the
		/// exception swallowed when Dispose removes the count label from the header region.
		/// </summary>
		private ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
		#endregion


		#region Fields
		private IDatabaseConnectionListView view;
		private IRegionManager mgrRegion;
		private IUnityContainer container;
		private IEventAggregator eventAggregator;
		private IIconService svcIcon;
		private IDatabaseConnectionService svcDatabase;
		/// <summary>
		/// A single label instance holds the total-count text in the details header region; the
		/// same object is added, activated, deactivated and removed so that each region call finds
		/// it.
		/// </summary>
		private Label _countValue;
		/// <summary>
		/// Backing field for VisualToPrint; PrintConnection publishes view.VisualToPrint, not this
		/// field.
		/// </summary>
		private FrameworkElement _visualToPrint;
		#endregion


		#region Constructors
		/// <summary>
		/// Order matters here: SelectedItems must be assigned before UpdateCommands reads its
		/// Count, and Model must be set before SetConnectionItems fills it.
		/// </summary>
		public DatabaseConnectionListPresenter(IUnityContainer container, IDatabaseConnectionListView view, IEventAggregator eventAggregator, IRegionManager mgrRegion, IIconService svcIcon, IDatabaseConnectionService svcDatabase, IDatabaseConnectionListPM listPM, ICommands commands)
		{
			// get a handle on our view.
			// controls the visual data grid.
			this.view = view;
			this.Commands = commands;
			// get a handle to the icon service.
			this.svcIcon = svcIcon;

			this.eventAggregator = eventAggregator;
			this.container = container;
			this.mgrRegion = mgrRegion;

			// Get a handle to the container!
			// Used for child views that we don't want to have to newly create everytime.
			this.container = container;

			// store the database service.
			this.svcDatabase = svcDatabase;

			// setup our actions...
			this.view.SelectionChanged += new SelectionEventHandler(HandleSelection);
			// A default action on a connection publishes FindInDataEvent for the selected item,
			// the same as CmdFind.
			this.view.ConnectionClicked += new DefaultActionEventHandler(FindConnection);
            // Visibility decides whether CmdRefresh is active and whether the count label stays
            // active in the header.
            this.view.IsVisibleChanged += new DependencyPropertyChangedEventHandler(HandleIsVisibleChanged);

			// attach the activation handler
			ActivationManager.SetActivationChangedListener(view, HandleActivationChanged);

			// opens the ODBC data source administrator...
			CmdLaunchODBC = new VisualCommand(
				LaunchOdbc,
				CommonResources.CommandsNewODBCConnectionText,
				svcIcon.GetActionIcon("DatabaseODBCNew16.png"),
				CommonResources.CommandsNewODBCConnectionToolTip)
			{
				IsEnabled = true
			};

			// opens the selected item...
			CmdOpen = new VisualCommand(
				OpenCommand,
				CommonResources.CommandsEditItemText,
				svcIcon.GetActionIcon("Properties16.png"),
				CommonResources.CommandsEditItemToolTip);

			// explore the selected item...
			CmdExplore = new VisualCommand(
				ExploreData,
				CommonResources.CommandsExploreDataText,
				svcIcon.GetActionIcon("ExplorationNew16.png"),
				CommonResources.CommandsExploreDataToolTip);

			// refreshes the changes that were made elsewhere throughout the system
			CmdRefresh = new VisualCommand(
				RefreshDataHandler,
				CommonResources.CommandsRefreshText,
				svcIcon.GetActionIcon("Refresh16.png"),
				CommonResources.CommandsRefreshToolTip)
			{
				IsEnabled = true
			};

			// permanently deletes the selected item...
			CmdDelete = new VisualCommand(
				DeleteItem,
				CommonResources.CommandsDeleteText,
				svcIcon.GetActionIcon("Delete16.png"),
				CommonResources.CommandsDeleteToolTip);

			// opens a dialog to print the current selection...
			CmdPrint = new VisualCommand(
				PrintConnection,
				CommonResources.CommandsPrintText,
				svcIcon.GetActionIcon("Print16.png"),
				CommonResources.CommandsPrintToolTip)
			{
				IsEnabled = true
			};

            // a command for executing the clearing of the cached credentials
            CmdClearCachedCredentials = new VisualCommand(
                ClearCachedCredentials,
                CommonResources.CommandsClearCachedCredentialsText)
            {
                IsEnabled = true
            };

			// opens a dialog to find the selected item...
			CmdFind = new VisualCommand(
				FindInData,
				CommonResources.CommandsFindInDataText,
				svcIcon.GetActionIcon("FindIn16.png"),
				CommonResources.CommandsFindInDataTooltip);

			// performs the credentials clear action...
            CmdClearCredentials = new VisualCommand(
                ClearCredentials,
                CommonResources.CommandsClearConnectionText, 
				svcIcon.GetActionIcon("CredentialsClear16.png"),
				CommonResources.CommandsClearConnectionToolTip);

			// filters the selected item...
			CmdFilter = new VisualCommand(
				FilterConnection,
				CommonResources.CommandsFilterText,
				svcIcon.GetActionIcon("Filter16.png"),
				CommonResources.CommandsFilterToolTip);

			// performs the credentials save action...
			CmdSaveCredentials = new VisualCommand(
				SaveCredentials,
                CommonResources.CommandsSaveConnectionText,
				svcIcon.GetActionIcon("CredentialsSave16.png"),
				CommonResources.CommandsSaveConnectionToolTip);

			// The three "new connection" commands are registered with no global command; they
			// reach the UI only through the view reading this presenter's properties.
			CmdNewDomainOdbcDsnConnection = new VisualCommand(
                    NewDomainOdbcDsn,
                    CommonResources.ConnNewDomainOdbcDsnMenuText,
					svcIcon.GetActionIcon("DatabaseODBCDomainNew16.png"));

			CmdNewCustomDsnConnection = new VisualCommand(
                    NewCustomDsn,
                    CommonResources.ConnNewCustomDsnMenuText,
				svcIcon.GetActionIcon("DatabaseTKTSNew16.png"));

			CmdNewGarretraDsnConnection = new VisualCommand(
                    NewGarretraDsn,
                    CommonResources.ConnNewGarretraDsnMenuText, 
					svcIcon.GetActionIcon("DatabaseGARRETRANew16.png"));
			// These stay enabled because creating a connection does not depend on the selection,
			// and UpdateCommands never changes them.
			CmdNewDomainOdbcDsnConnection.IsEnabled = true;
			CmdNewCustomDsnConnection.IsEnabled = true;
			CmdNewGarretraDsnConnection.IsEnabled = true;

			// add the commands to the main delegate commands
			// allows for users to execute the command from the UI or the main menu
			// or via keyboard shortcuts.
			this.Commands.Refresh.RegisterCommand(CmdRefresh);
			// Registering with the shared composite commands lets the main menu and shortcuts
			// trigger these, and Dispose unregisters the same four.
			this.Commands.Print.RegisterCommand(CmdPrint);
			this.Commands.ClearCachedCredentials.RegisterCommand(CmdClearCachedCredentials);
            this.Commands.Delete.RegisterCommand(CmdDelete);
			
			// The view binds its buttons and menus to the Cmd properties of this presenter.
			view.Commands = this;
			// Binds the Delete key gesture on the view to the global Delete command; Dispose
			// removes this binding before it clears Commands.
			this.Commands.AddKeyBinding(view, this.Commands.Delete);

			// Delivered on the UI thread because RefreshData updates the view; the entity payload
			// is ignored.
			eventAggregator.GetEvent<RefreshDatabaseConnections>().Subscribe(RefreshDataEvent, ThreadOption.UIThread);
			
			// our model, the thing holding the data...
			this.Model = listPM;
			// The view and the presenter share one model instance, so RefreshItems on it changes
			// what the view shows.
			view.Model = this.Model;
			
			_countValue = new Label();
			// An empty list gives Count 0, so the first UpdateCommands call disables every
			// selection-dependent command.
			SelectedItems = new ArrayList();

			// With nothing selected, Open, Find, Explore, Filter, Delete and both credential
			// commands are disabled, and all of them except Open and Find are collapsed.
			UpdateCommands();

			SetConnectionItems();
		}
		#endregion


		#region Action Handlers
		/// <summary>
		/// Only the selection-based commands follow activation; CmdRefresh follows visibility
		/// instead, and the ODBC launch and "new" commands are left as they are.
		/// </summary>
		private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
		{
			CmdOpen.IsActive = e.IsActive;
			CmdExplore.IsActive = e.IsActive;
			CmdFind.IsActive = e.IsActive;
			CmdDelete.IsActive = e.IsActive;
			CmdPrint.IsActive = e.IsActive;
			CmdClearCredentials.IsActive = e.IsActive;
			CmdFilter.IsActive = e.IsActive;
			CmdSaveCredentials.IsActive = e.IsActive;
            CmdClearCachedCredentials.IsActive = e.IsActive;
		}


        private void HandleIsVisibleChanged(object src, DependencyPropertyChangedEventArgs e)
        {
            if (CmdRefresh != null)
            {
                // NewValue arrives boxed; a value that is not a bool becomes null and then false,
                // which deactivates refresh.
                CmdRefresh.IsActive = (e.NewValue as bool?).GetValueOrDefault();
            }
            // Deactivating leaves the label in the region; the next read of View removes it, adds
            // it back and activates it through SetupRegions.
            if (!(e.NewValue as bool?).GetValueOrDefault())
            {
                // let go of the header
                mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Deactivate(_countValue);
            }
        }
		#endregion


		#region IDisposable
		/// <summary>
		/// Tears down in this order: key binding and global command registrations, header label,
		/// refresh subscription, model tree, and finally the view's event handlers.
		/// </summary>
		public void Dispose()
		{
			if (view != null)
			{
				ActivationManager.ClearActivationChangedListener(view);
			}

			// Remove key bindings
            if (Commands != null)
			{
                // This must run while Commands is still set, because the Delete command is read
                // from it.
                Commands.RemoveKeyBinding(view, this.Commands.Delete);

                // for the global commands, remove the registered commands
				Commands.Refresh.UnregisterCommand(CmdRefresh);
				Commands.Print.UnregisterCommand(CmdPrint);
				Commands.ClearCachedCredentials.UnregisterCommand(CmdClearCachedCredentials);

				this.Commands.Delete.UnregisterCommand(CmdDelete);
	
                CmdRefresh = null;
                CmdPrint = null;
                CmdClearCachedCredentials = null;
                Commands = null;
			}

			// Remove commands
			CmdLaunchODBC = null;

			CmdOpen = null;
			CmdExplore = null;
			CmdRefresh = null;
			CmdDelete = null;
			CmdPrint = null;
			CmdClearCachedCredentials = null;
			CmdFind = null;
			CmdClearCredentials = null;
			CmdFilter = null;
			CmdSaveCredentials = null;
			CmdNewDomainOdbcDsnConnection = null;
			CmdNewCustomDsnConnection = null;
			CmdNewGarretraDsnConnection = null;

			try
			{
                if (mgrRegion != null)
                {
                    // The region lookup or the removal may throw when the label is not present;
                    // the exception is only logged at debug level.
                    mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
                }
			}
			catch (Exception e)
			{
				log.Debug(e.Message);
			}

            // Stop listening for refresh events
			if (eventAggregator != null)
			{
				// Passing the same method as a delegate matches the one given to Subscribe.
				eventAggregator.GetEvent<RefreshDatabaseConnections>().Unsubscribe(RefreshDataEvent);
				eventAggregator = null;
			}

			mgrRegion = null;
			svcDatabase = null;

			if (Model != null)
			{
				// The model releases its items before the reference is dropped.
				Model.DisposeFromTree();
				Model = null;
			}

			// remove the handlers from the view
			if (view == null) { return; }

			// New delegate instances still remove the handlers, because delegate equality compares
			// the target object and the method.
			view.SelectionChanged -= new SelectionEventHandler(HandleSelection);
			view.ConnectionClicked -= new DefaultActionEventHandler(FindConnection);
            view.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(HandleIsVisibleChanged);
		}
		#endregion



		#region Actions
		/// <summary>
		/// The ODBC installer API opens the ODBC Data Source Administrator as a dialog owned by the
		/// given window and returns false if it fails.
		/// </summary>
		[DllImport("ODBCCP32.dll", EntryPoint = "SQLManageDataSources")]
		private static extern Boolean SQLManageDataSources(IntPtr hwnd);
		private void LaunchOdbc()
		{
			// The Win32 handle of the parent WPF window becomes the owner of the native dialog.
			var window = WindowHelper.GetParentWindow(view);
			var wih = new WindowInteropHelper(window);
			var handle = wih.Handle;

			// Only on success does the list reload and RefreshDatabasesTree go out, with a null
			// payload, so that other views reload too.
			if (ManageDatasources(handle))
			{
				RefreshData();
				eventAggregator.GetEvent<RefreshDatabasesTree>().Publish(null);
			}
		}

		/// <summary>
		/// A public wrapper around the native call.
		/// </summary>
		public bool ManageDatasources(IntPtr hwnd)
		{
			return SQLManageDataSources(hwnd);
		}

		/// <summary>
		/// Like the other single-item actions, this does nothing when no connection is selected and
		/// leaves the work to subscribers of the event.
		/// </summary>
		private void ClearCredentials()
		{
			if (SelectedItem != null)
			{
				eventAggregator.GetEvent<ClearCredentialsFromListEvent>().Publish(SelectedItem);
			}
		}

        private void ClearCachedCredentials()
        {
            if (SelectedItem != null)
            {
                eventAggregator.GetEvent<ClearCachedCredentialsEvent>().Publish(SelectedItem);
            }
        }

		private void FindInData()
		{
			if (SelectedItem != null)
			{
				// Publishes the connection's PathURI rather than the object itself.
				eventAggregator.GetEvent<FindInDataEvent>().Publish(SelectedItem.PathURI);
			}
		}

		private void FilterConnection()
		{
			if (SelectedItem != null)
			{
				eventAggregator.GetEvent<FilterConnectionEvent>().Publish(SelectedItem);
			}
		}
		
		private void NewDomainOdbcDsn()
		{
			ShowDomainOdbcDsnDialog(true, null, null, null, null);
		}
		/// <summary>
		/// A new presenter is resolved from the container for each dialog, and Dispose is called as
		/// soon as Show returns.
		/// </summary>
		private void ShowDomainOdbcDsnDialog(bool isNew, string dsnName, string description, string connString, string domain)
		{
			// create then new dialog...
			var domainOdbcDsnPresenter = container.Resolve<IDomainOdbcDsnPresenter>();
			// set the dialog to show if is new or an update...
			if (!isNew)
			{
				// When editing, the existing DSN values are passed in, with null and false for the
				// second and third arguments.
				domainOdbcDsnPresenter.SetConnection(dsnName, null, false, description, connString, domain);
			}
			else
			{
				domainOdbcDsnPresenter.SetNewConnection();
			}
			// show the dialog...
			domainOdbcDsnPresenter.Show();
			// bye bye dialog...
			domainOdbcDsnPresenter.Dispose();
		}

		private void NewCustomDsn()
		{
			// Always starts a new connection, so the remaining arguments are null and unused.
			ShowCustomDsnDialog(true, null, null, null, null);
		}
		private void ShowCustomDsnDialog(bool isNew, string dsnName, string description, string connString, string domain)
		{
			// create then new dialog...
			var customDsnPresenter = container.Resolve<ICustomDsnPresenter>();
			if (!isNew)
			{
				customDsnPresenter.SetConnection(dsnName, null, false, description, connString, domain);
			}
			else
			{
				customDsnPresenter.SetNewConnection();
			}
			customDsnPresenter.Show();
			customDsnPresenter.Dispose();
		}
		
		private void NewGarretraDsn()
		{
			// Follows the same resolve, set, show and dispose sequence as the other DSN dialogs.
			ShowGarretraDsnDialog(true, null, null, null, null);
		}
		private void ShowGarretraDsnDialog(bool isNew, string dsnName, string description, string connString, string domain)
		{
			// create then new dialog...
			var garretraDsnPresenter = container.Resolve<IGarretraDsnPresenter>();
			if (!isNew)
			{
				garretraDsnPresenter.SetConnection(dsnName, null, false, description, connString, domain);
			}
			else
			{
				garretraDsnPresenter.SetNewConnection();
			}
			garretraDsnPresenter.Show();
			garretraDsnPresenter.Dispose();
		}
		
		private void ExploreData()
		{
            // Copies the untyped selection into a typed list; the foreach cast throws
            // InvalidCastException for any element that is not an IDatabaseConnection.
            IList<IDatabaseConnection> conList = new List<IDatabaseConnection>();

            if (SelectedItems != null && SelectedItems.Count > 0)
            {
                foreach (IDatabaseConnection conn in SelectedItems)
                {
                    conList.Add(conn);
                }
            }

			if (conList.Count > 0)
			{
				// The default name comes from the primary selection: a connection named Sales
				// gives "Sales DataExploration".
				var args = new CreateInitializedEntityEventArgs
				{
					Type = "DataExploration",
					Data = conList,
					DefaultName = SelectedItem.Name + " DataExploration"
				};

				eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(args);
			}
		}
		
		private void OpenCommand()
		{
			if (SelectedItem != null)
			{
				// An ODBC connection opens the ODBC administrator instead of publishing an open
				// event.
				if (SelectedItem.DbConnectionDetailColType.Equals(DatabaseConnectionDetailTypes.ODBC))
				{
					LaunchOdbc();
				}
				else
				{
					eventAggregator.GetEvent<OpenDatabaseConnectionEvent>().Publish(SelectedItem);
				}
			}
		}
		
		private void DeleteItem()
		{
			MessageBoxResult answer;
			// The plural confirmation text is used when more than one item is selected.
			if (SelectedItems.Count > 1)
			{
				answer = MessageBox.Show(Resources.DatabaseConnectionsListPresenterConfirmDeletes, "", MessageBoxButton.YesNo);
			}
			else
			{
				answer = MessageBox.Show(Resources.DatabaseConnectionsListPresenterConfirmDelete, "", MessageBoxButton.YesNo);
			}
			if (answer.Equals(MessageBoxResult.Yes))
			{
				// Compares the type names as strings; if the primary selection is ODBC, it
				// publishes LaunchODBCEvent for that item instead of deleting the selection.
				if (!SelectedItem.DbConnectionDetailColType.ToString().Equals(DatabaseConnectionDetailTypes.ODBC.ToString()))
				{
					eventAggregator.GetEvent<DeleteConnectionEvent>().Publish(SelectedItems);
				}
				else
				{
					eventAggregator.GetEvent<LaunchODBCEvent>().Publish(SelectedItem);
				}
			}
		}
		
		private void FindConnection(object src, DefaultActionEventArgs e)
		{
			if (SelectedItem != null)
			{
				eventAggregator.GetEvent<FindInDataEvent>().Publish(SelectedItem.PathURI);
			}
		}
		
		private void PrintConnection()
		{
			// Sends the view's printable element to the print handler, whatever is selected.
			eventAggregator.GetEvent<PrintConnectionEvent>().Publish(view.VisualToPrint);
		}

		private void SaveCredentials()
		{
			if (SelectedItem != null)
			{
				eventAggregator.GetEvent<SaveCredentialsFromListEvent>().Publish(SelectedItem);
			}
		}

		private void RefreshDataHandler()
		{
			// The entry point for the command, which takes no arguments; RefreshDataEvent is the
			// entry point for the aggregated event.
			RefreshData();
		}

		private void RefreshDataEvent(IEntity entity)
		{
			RefreshData();
		}
		#endregion


		#region IPresenter Methods
		/// <summary>
		/// Reading View has side effects: it rewrites the count text (resource text, a space, then
		/// Model.ItemCount, so 12 items end in " 12") and puts the label back in the header region.
		/// </summary>
		public object View
		{
			get
			{
				if (Model != null)
				{
					// Update the count
					_countValue.Content = string.Concat(
						Resources.DatabaseConnectionsGridViewTotalCount,
						" ",
						Model.ItemCount);
				}

                // Make sure all regions are setup
                SetupRegions();

				return view;
			}
		}
		#endregion


		#region INotify pn
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion



		#region Private Properties
		/// <summary>
		/// HandleSelection replaces this list as a whole; UpdateCommands and ExploreData cast each
		/// element to IDatabaseConnection.
		/// </summary>
		private IList SelectedItems
		{
			get;
			set;
		}

		/// <summary>
		/// Null when nothing is selected or when the selected item is not a
		/// DatabaseConnectionObject, because HandleSelection assigns it with an "as" cast.
		/// </summary>
		private DatabaseConnectionObject SelectedItem
		{
			get;
			set;
		}

		private IDatabaseConnectionListPM Model
		{
			get;
			set;
		}

		/// <summary>
		/// Example: two items selected, one of them ODBC, none WEB, gives isSingleItem false,
		/// isSelected true and hasOdbcConnection true, so only Explore ends up enabled; Delete,
		/// Filter and the credential commands are collapsed, and Open and Find stay visible but
		/// disabled.
		/// </summary>
		private void UpdateCommands()
		{
			bool isSingleItem = SelectedItems.Count == 1;
			bool isSelected = SelectedItems.Count >= 1;

			// find out if there is an ODBC connection
			bool hasOdbcConnection = false;

			// find out if there is a WS connection
			bool hasWeapiConnection = false;

			// Scans every selected item, so a single ODBC or WEB item among many still changes the
			// result.
			foreach (IDatabaseConnection conn in SelectedItems)
			{
				if (conn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.ODBC)
				{
					hasOdbcConnection = true;
				}

				if (conn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.WEB)
				{
					hasWeapiConnection = true;
				}
			}

			// support the credential commands for ODBC connections, domain supported
			// connections without a domain and SAP connections ..
			var areCredentialCommandsSupported = false;

			// Credentials apply to ODBC connections, to domain-supported connections with an empty
			// domain, and to connections whose DbDACType is CUSTOM only when Description is
			// exactly "SAP".
			if (SelectedItem != null)
			{
                if (SelectedItem.DbConnectionDetailColType == DatabaseConnectionDetailTypes.ODBC)
                {
                    areCredentialCommandsSupported = true;
                }
                else if (SelectedItem.IsDomainSupported && string.IsNullOrEmpty(SelectedItem.Domain))
                {
                    areCredentialCommandsSupported = true;
                }
				else if (SelectedItem.DbDACType == DatabaseConnectionDetailTypes.CUSTOM)
				{
					areCredentialCommandsSupported = SelectedItem.Description.Equals("SAP");
				}				                
			}

			// the credentials are saved if supported and flagged as saved...
			var credentialsAreSaved = areCredentialCommandsSupported &&
					SelectedItem.SavedCredentials == "yes";

			CmdOpen.IsEnabled = isSingleItem;
			CmdFind.IsEnabled = isSingleItem;
			// Save and Clear never both apply: for a single supported item, exactly one of them is
			// enabled, depending on the saved flag.
			CmdSaveCredentials.IsEnabled = isSingleItem &&
				areCredentialCommandsSupported && !credentialsAreSaved;
			CmdClearCredentials.IsEnabled = isSingleItem &&
				areCredentialCommandsSupported && credentialsAreSaved;
			CmdExplore.IsEnabled = isSelected && !hasWeapiConnection;
			CmdFilter.IsEnabled = isSingleItem && !hasWeapiConnection;
			CmdDelete.IsEnabled = isSelected && !(hasOdbcConnection || hasWeapiConnection);

			// These five are collapsed whenever disabled; Open and Find stay visible but greyed
			// out.
			CmdSaveCredentials.Visibility = CmdSaveCredentials.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
			CmdClearCredentials.Visibility = CmdClearCredentials.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
			CmdExplore.Visibility = CmdExplore.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
			CmdFilter.Visibility = CmdFilter.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
			CmdDelete.Visibility = CmdDelete.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion

		public void UpdateView()
		{
			// Guards against a call made after the view is gone.
			if (view != null)
			{
				view.UpdateView();
			}
		}
		
		private void HandleSelection(object src, SelectionEventArgs e)
		{
			// Updates both selection properties before recomputing the commands, since
			// UpdateCommands reads each of them.
			SelectedItem = e.SelectedItem as DatabaseConnectionObject;
			SelectedItems = e.SelectedItems;

			UpdateCommands();
		}
		/// <summary>
		/// Reloads the shared model and then redraws the view; it is used by the refresh command,
		/// the refresh event and the ODBC launch.
		/// </summary>
		private void RefreshData()
		{
			if (Model != null)
			{
				Model.RefreshItems();
			}
			UpdateView();
		}


		#region IDatabaseConnectionListPresenter Members

		public FrameworkElement VisualToPrint
		{
			get
			{
				return this._visualToPrint;
			}
			set
			{
				this._visualToPrint = value;
			}
		}

		#endregion
		#region IHeader


		/// <summary>
		/// Header texts come from resources; the icons below are fetched from the icon service on
		/// each read.
		/// </summary>
		public string ShortName
		{
			get { return Resources.DatabaseConnectionListPresenterShortName; }
		}

		public string LongName
		{
			get { return Resources.DatabaseConnectionListPresenterLongName; }
		}

		public ImageSource SmallIcon
		{
			get
			{
				return svcIcon.GetIcon("Navigation/Data16.png");
			}
		}

		public ImageSource LargeIcon
		{
			get
			{
				return svcIcon.GetIcon("Navigation/DatabaseAll24.png");
			}
		}

		#endregion
		#region Properties

		#region Addtl. Commands

		/// <summary>
		/// After Dispose mgrRegion is null and nothing happens; otherwise the remove-then-add
		/// sequence makes sure only one Add of the same label instance reaches the region.
		/// </summary>
		private void SetupRegions()
		{
			if (mgrRegion == null)
			{
				return;
			}

			try
			{
				// attempt to remove the content from the header, if it's there
				mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
			}
			catch (Exception)
			{
				// it was easier to just catch the exception rather than
				// go through all possible controls to find out if it's
				// there to begin with
			}


			// Activation makes the label shown in the header; HandleIsVisibleChanged deactivates
			// it again when the view is hidden.
			mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Add(_countValue);
            mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Activate(_countValue);
		}

		/// <summary>
		/// The setters let Dispose null each command, and the view binds to these properties after
		/// view.Commands is set.
		/// </summary>
		public VisualCommand CmdLaunchODBC { get; set; }
		public VisualCommand CmdOpen { get; set; }
		public VisualCommand CmdExplore { get; set; }
		public VisualCommand CmdRefresh { get; set; }
		public VisualCommand CmdDelete { get; set; }
		public VisualCommand CmdPrint { get; set; }
		public VisualCommand CmdFind { get; set; }
		public VisualCommand CmdFilter { get; set; }
        public VisualCommand CmdClearCachedCredentials { get; set; }
		public VisualCommand CmdClearCredentials { get; set; }
		public VisualCommand CmdSaveCredentials { get; set; }
		public VisualCommand CmdNewDomainOdbcDsnConnection { get; set; }
		public VisualCommand CmdNewCustomDsnConnection { get; set; }
		public VisualCommand CmdNewGarretraDsnConnection { get; set; }
		#endregion


		#region Commands
		/// <summary>
		/// The shared global commands that the refresh, print, cached-credentials and delete
		/// commands are registered with.
		/// </summary>
		public ICommands Commands { get; set; }
		#endregion
		#endregion



		#region Private Methods
		private void SetConnectionItems()
		{
			// Clears the model before the new list is set.
			Model.ClearItems();
			// Set before DatabaseConnections is read.
			svcDatabase.ExpandFedDsnConnections = false;

			// OrderBy uses the default culture-aware string comparer, so "alpha" sorts before
			// "Beta"; Cast throws if any connection is not an IDatabaseConnection.
			IList<IDatabaseConnection> items = new List<IDatabaseConnection>(svcDatabase.DatabaseConnections.OrderBy(srtName => srtName.Name).Cast<IDatabaseConnection>());

			Model.SetItems(items);

			// Called only from the constructor; later reloads go through Model.RefreshItems in
			// RefreshData.
			view.UpdateView();
		}
		#endregion
	}
}
