/*
 * Drives the dialog for managing saved ODBC credentials on a management server. The constructor
 * makes itself the view's data context, subscribes to the view's selection and click events, and
 * builds New, Edit and Delete commands. LoadOdbcDsnConnections must run next: it stores the server
 * entity and the management-server service that every command uses afterwards. Each command either
 * opens a save-credentials dialog or deletes entities, then rebuilds the list and hands the new
 * collection to the view. Selection from the view flows through HandleSelection into the
 * SelectedItem setter, which turns Edit and Delete on or off.
 */
using Microsoft.Practices.Unity;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Framework.Views.Help;

// The file imports both FendeVel.Framework and FendeVel.Unity.Common namespaces that hold a AbstractDialogPresenter; it means the studio's (which derives from the framework's).
using AbstractDialogPresenter = FendeVel.Unity.Common.Views.AbstractDialog.AbstractDialogPresenter;
namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsDialogs
{
	public class ManageOdbcCredentialsPresenter : AbstractDialogPresenter,
		IManageOdbcCredentialsPresenter

	{
		#region Fields

		private IUnityContainer _container;
		private IManageOdbcCredentialsView _view;
		private IIconService _svcIcon;
		private IDatabaseConnectionService _svcDatabase;
		/// <summary>
		/// Server entity and service whose saved credentials are listed. Both stay null until
		/// LoadOdbcDsnConnections runs, so no command may fire before then.
		/// </summary>
		private IISEntity _serverPM;
		private IManagementServersService _svcManagementServer;
		private Collection<IOdbcSaveCredentialsInfo> _odbcSavedConnections;
		private IOdbcSaveCredentialsInfo _selectedItem;
		/// <summary>
		/// The selection list passed in by the view's SelectionEventArgs; LaunchDelete iterates it
		/// when the count is not exactly one.
		/// </summary>
		private IList _selectedItems;

		#endregion
		#region Properties

		public Collection<IOdbcSaveCredentialsInfo> OdbcSavedConnections
		{
			get { return _odbcSavedConnections; }
			set { _odbcSavedConnections = value; }
		}

		#endregion
		#region Constructors

		public ManageOdbcCredentialsPresenter(IUnityContainer container, IManageOdbcCredentialsView view,
			IIconService svcIcon, IDatabaseConnectionService svcDatabase)
			: base(container)
		{
			_view = view;
			_svcIcon = svcIcon;
			_container = container;
			_svcDatabase = svcDatabase;

			// The view becomes the dialog content. Setting its Model below makes this presenter
			// its data context, so the view's bindings resolve against this object.
			Content = _view;			
			Title = Properties.Resources.ManageOdbCredentialsText;
		    Width = 500.0;
		    Height = 350.0;

			Model = this;
			_view.Model = Model;
			view.SelectionChanged += HandleSelection;
			view.ConnectionClicked += HandleClickEvent;

			CmdChange = new VisualCommand(LaunchChange,Properties.Resources.OdbEditCredentialsText,
					svcIcon.GetActionIcon("Edit16.png"), Properties.Resources.OdbEditCredentialsText);
			CmdDelete = new VisualCommand(LaunchDelete,Properties.Resources.OdbDeleteCredentialsText,
					svcIcon.GetActionIcon("CredentialsClear16.png"), Properties.Resources.OdbDeleteCredentialsText);
			CmdNew = new VisualCommand(LaunchNew,Properties.Resources.OdbNewCredentialsText,
					svcIcon.GetActionIcon("CredentialsNew16.png"), Properties.Resources.OdbNewCredentialsText);

			// Only New is enabled here; Edit and Delete depend on the SelectedItem setter because
			// both act on a selected entry.
			CmdNew.IsEnabled = true;
					
			HelpBook = HelpBooks.BIP;
			HelpFile = "dis_ui_man_odbc.html";
		}

	
		public bool LoadOdbcDsnConnections(IISEntity serverPM, IManagementServersService managementServerSvc)
		{
			_serverPM = serverPM;
			_svcManagementServer = managementServerSvc;

			OdbcSavedConnections = new Collection<IOdbcSaveCredentialsInfo>();

			// Each saved-credentials entity, sorted by Name, is wrapped with the entity kept for
			// later edit or delete calls. The method always returns true.
			foreach (IDMSEntity entity in _svcManagementServer.GetOdbcSavedCredentials(_serverPM).OrderBy(srtName => srtName.Name))
			{
				OdbcSavedConnections.Add(
					new OdbcSaveCredentialInfo(entity.Name, entity.Path, entity));
			}
			
			_view.OdbcSavedConnections = OdbcSavedConnections;

			return true;
		}

		private bool  ReLoadOdbcDsnConnections()
		{
		  // Builds a fresh collection from the stored server and service, in the order the service
		  // returns it, and replaces the view's list. Runs after every change.
		  OdbcSavedConnections = new Collection<IOdbcSaveCredentialsInfo>();

			foreach (IDMSEntity entity in _svcManagementServer.GetOdbcSavedCredentials(_serverPM))
			{
				OdbcSavedConnections.Add(
					new OdbcSaveCredentialInfo(entity.Name, entity.Path, entity));
			}
			
			_view.OdbcSavedConnections = OdbcSavedConnections;

			return true;
		}

		#endregion
		#region Event Handlers

		void HandleSelection(object src, SelectionEventArgs e)
		{
			// The cast yields null for anything that is not a saved-credentials entry, and the
			// setter then disables Edit and Delete.
			IOdbcSaveCredentialsInfo objODBC = e.SelectedItem as IOdbcSaveCredentialsInfo;

			SelectedItem = objODBC;
			SelectedItems = e.SelectedItems;
		}

		void HandleClickEvent(object src, DefaultActionEventArgs e)
		{
		}

		#endregion
		#region IRSSConnectionsDialogPresenter Members

		public IManageOdbcCredentialsPresenter Model { get; private set; }

		public IOdbcSaveCredentialsInfo SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				// Edit and Delete are enabled only while the selection is non-null, so a reload
				// that clears the selection disables them again.
				CmdChange.IsEnabled = _selectedItem != null;
				CmdDelete.IsEnabled = _selectedItem != null;
			}
		}

		public IList SelectedItems
		{
			get { return _selectedItems; }
			set { _selectedItems = value; }
		}
		#endregion

		#region IRSSConnectionsDialogPresenter Members

		private void LaunchChange()
		{
			// A new save-credentials dialog is resolved for each launch. The list is reloaded only
			// when Show returns true, so a cancelled edit leaves it as it was.
			ISaveCredentialsPresenter dialog1 = _container.Resolve<ISaveCredentialsPresenter>();
			dialog1.SetConnection(SelectedItem.Entity, _serverPM, _svcManagementServer);

			bool result = dialog1.Show();
			if (result)
			{
				//Now that the list has been created, reload it
				ReLoadOdbcDsnConnections();
			}

		}

		private void LaunchDelete()
		{
			// With exactly one entry selected, SelectedItem's entity is deleted; otherwise each
			// entry in SelectedItems is deleted, and an empty list deletes nothing. The list is
			// reloaded either way.
			if (SelectedItems.Count == 1)
			{
				_svcManagementServer.DeleteEntity(SelectedItem.Entity);
			}
			else
			{
				foreach (IOdbcSaveCredentialsInfo item in SelectedItems)
				{
					_svcManagementServer.DeleteEntity(item.Entity);
				}
			}

			ReLoadOdbcDsnConnections();
		}

		private void LaunchNew()
		{
			ISaveCredentialsPresenter dialog1 = _container.Resolve<ISaveCredentialsPresenter>();
			// Unlike LaunchChange, no existing entity is passed to the dialog.
			dialog1.SetConnection(null, _serverPM, _svcManagementServer);

			bool result = dialog1.Show();
			if (result)
			{
				//Now that the list has been created, reload it
				ReLoadOdbcDsnConnections();
			}
		}


		public VisualCommand CmdNew { get; set; }

		public VisualCommand CmdDelete { get; set; }

		public VisualCommand CmdChange { get; set; }


		#endregion
		
		#region OdbcSaveCredentialInfo Class
		/// <summary>
		/// Represents a set of saved ODBC credentials that needs to be rendered as part of
		/// a list.
		/// </summary>
		public class OdbcSaveCredentialInfo : IOdbcSaveCredentialsInfo, INotifyPropertyChanged
		{
			/// <summary>
			/// This constructor will create an instance of the OdbcSaveCredentialInfo class
			/// </summary>
			/// <param name="name">The Name.</param>
			/// <param name="path">The Path.</param>
			/// <param name="entity">The entity.</param>
			public OdbcSaveCredentialInfo(string name, string path, IDMSEntity entity)
			{
				// Entity is kept so that the presenter can hand it back to the management-server
				// service; Name and Path are its values at load time.
				Name = name;
				Path = path;
				Entity = entity;
			}


			/// <summary>
			/// The Name.
			/// </summary>
			public string Name { get; set; }
			public string Path { get; set; }
			/// <summary>
			/// The entity type
			/// </summary>
			public IDMSEntity Entity { get; set; }

			#region INotifyPropertyChanged Members

			/// <summary>
			/// Property change event.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged;

			#endregion //INotifyPropertyChanged Members
		}
		#endregion //ODBCSaveCredentialInfo Class

	}
}
