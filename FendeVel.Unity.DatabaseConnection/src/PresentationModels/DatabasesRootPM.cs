using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using FendeVel.Framework.Commands;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Controls;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.Windows;
using FendeVel.Unity.Common.Properties;
using FendeVel.Unity.Repository;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.DatabaseConnection.Properties;

// The file imports both FendeVel.Framework and FendeVel.Unity.Common namespaces that hold a IVisualCommand; it means the studio's (which derives from the framework's).
using IVisualCommand = FendeVel.Unity.Common.Commands.IVisualCommand;
namespace FendeVel.Unity.DatabaseConnection.PresentationModels
{
	/// <summary>
	///  The presentation model of the root of the database
	///  connections tree.
	///  All of the event handling and population of the  
	///  expandable tree nodes and providing the right 
	///  commands is done here.
	/// </summary>
	public class DatabasesRootPM : AbstractTreeViewItemPM<IEntity>, IDatabasesRootPM
	{
		/// <summary>
		/// List of connection types used to populate the tree. When null, all connections are loaded.
		/// </summary>
		public IList<DatabaseConnectionDetailTypes> ConnectionTypes;

		/// <summary>
		/// Instance of DatabasesService 
		/// Used to find the RootItem
		/// </summary>
		private readonly IDatabaseConnectionService _databasesSvc;
		private IDatabaseConnectionPathURIService _uriSvc;

		private readonly List<IVisualCommand> _newConnectionCommands;
		private readonly List<IVisualCommand> _generalCommands;
		private IUnityContainer _container;
		private EventAggregator _aggregator;
		private ICommands _commands;
		private IIconTypeCacheService _iconSvc;
		// property made publically accessible
		public IDatabaseConnectionCommands DBCommands { get; set; }
		
		// this is the tree that this node belongs to; stored for refreshing purposes
		private DatabaseConnectionsTreeViewPM _treeModel { get; set; }

		/// <summary>
		/// Constructor for Presentationmodel DatabasesRootPM
		/// </summary>
		/// <param name="databasesSvc"> Instance of databases service that traverses the tree nodes </param>
		/// <param name="iconSvc"> Instance of IconCache to populate all icons </param>
		/// <param name="dbCommands"> Commands</param>
		/// <param name="treeModel"> Instance of the tree view model</param>
		public DatabasesRootPM(IDatabaseConnectionService databasesSvc, IIconTypeCacheService iconSvc,
							   IDatabaseConnectionCommands dbCommands, ICommands commands, IUnityContainer container, ITreeViewPM treeModel, EventAggregator aggregator, DatabaseConnectionsTreeViewPM connTree)
			: base(treeModel, null, true)
		{
			_databasesSvc = databasesSvc;
			_iconSvc = iconSvc;
			
			_treeModel = connTree;
			_treeModel.SetRootItem(this);
			
			_container = container;
			_commands = commands;
			DBCommands = dbCommands;
			DBCommands.SetRootPM(this);

			_aggregator = aggregator;
			// get the Uri service that is used to compare the datauris
			_uriSvc = _databasesSvc.getURIService();
			// find the database root
			Entity = databasesSvc.GetRootItem();
			

			// data root
			Name = Properties.Resources.DataTreeName;
			Icon = iconSvc.GetIcon("Navigation/DatabaseAll16.png");
			ID = "/Data";
			IsEditable = false;

			// A null entry is not a command: the menu builders turn it into a separator, so nulls
			// here set the grouping of the general context menu.
			_generalCommands = new List<IVisualCommand>
			{
				DBCommands.CmdProperties,
				DBCommands.CmdFilter,
				DBCommands.CmdSaveCredentials,
				DBCommands.CmdClearCredentials,
				null,
				DBCommands.CmdDelete,
				null,
				DBCommands.CmdOpenTable,
				null,
				DBCommands.CmdQueryTable,
				DBCommands.CmdExplore,
				DBCommands.CmdNewProfile,
				null,
				DBCommands.CmdOpenExistingProfile
			};

			_newConnectionCommands = new List<IVisualCommand>
			{
				DBCommands.CmdLaunchODBC,
				DBCommands.CmdNewCustomDsnConnection,
				DBCommands.CmdNewGarretraDsnConnection,
				DBCommands.CmdNewDomainOdbcDsnConnection
			};

			// The subscription is undone in Dispose; without that the aggregator would keep
			// calling this node after the tree is torn down.
			aggregator.GetEvent<FindInDataEvent>().Subscribe(FindInDataTree);
		}

		public void HandleActivationChanged(object sender, ActivationChangedEventArgs e)
		{
			DBCommands.IsActive = e.IsActive;
		}
		
		private void FindInDataTree(IDataURI uri)
		{
			ITreeViewItemPM foundItem = FindUriItem(uri);
			if (foundItem != null)
			{
				foundItem.IsSelected = true;
				// The column is published only after the table node has been selected, so a
				// listener sees the column once its table is current.
				if(string.IsNullOrEmpty(uri.Column) == false)
				{
					_aggregator.GetEvent<SelectColumnEvent>().Publish(uri.Column);
				}
			}
		}
		
		/// <summary>
		/// Database root of the tree. 
		/// </summary>
		public IEntity Entity { get; private set; }

		public object Header
		{
			get { return "Database Root"; }
		}

		/// <summary>
		/// This calls the databases service to populate the path to each database item
		/// that is available
		/// </summary>
		/// <returns></returns>
		protected override IEnumerable<IEntity> LoadChildren()
		{
			// A null ConnectionTypes means every connection is shown; otherwise only connections
			// of the listed types are loaded. Either way Connections is rebuilt as a fresh copy of
			// what is returned, so it matches the loaded children.
			if(ConnectionTypes == null)
			{
				// Federated DSN connections are not expanded when the unfiltered list is loaded.
				_databasesSvc.ExpandFedDsnConnections = false;
				var conns = _databasesSvc.DatabaseConnections;
				Connections = new List<IEntity>();
				foreach (IEntity conn in conns)
				{
					Connections.Add(conn);
				}
				return conns;
			}
			else
			{
				var rtn_conns = _databasesSvc.GetDatabaseConnectionsByType(ConnectionTypes);
				Connections = new List<IEntity>();
				foreach (IEntity conn in rtn_conns)
				{
					Connections.Add(conn);
				}
				return rtn_conns;
			}
		}


		/// <summary>
		/// Takes effect only at the next LoadChildren, so an already populated tree keeps its old
		/// filter until it is refreshed.
		/// </summary>
		public void SetDatabaseConnectionsByType(IList<DatabaseConnectionDetailTypes> lTypes)
		{
			ConnectionTypes = lTypes;
		}

		// child lookup

		/// <summary>
		/// Determines whether to expand and show it's children
		/// </summary>
		/// <returns></returns>
		protected override bool AllowsChildren()
		{
			return true;
		}

		/// <summary>
		/// Each of the child item that is created when you expand the 
		/// appropriate tree nodes are passed here to be made into PMs
		/// </summary>
		/// <param name="child"></param>
		/// <returns></returns>
		protected override ITreeViewItemPM CreateChildPM(IEntity child)
		{
			return new DatabasesItemPM(child, _databasesSvc, _iconSvc, _treeModel, this)
			{
				ID = child.ID,
				IsEditable = false
			};
		}


		/// <summary>
		/// Used to create all of the first level children for lazy loading (CreateChildPM only handles the first level)
		/// </summary>
		/// <param name="child"></param>
		/// <param name="parentItem"></param>
		/// <returns></returns>
		private ITreeViewItemPM CreateChildrenPM(IEntity child, ITreeViewItemPM parentItem)
		{
			return new DatabasesItemPM(child, _databasesSvc, _iconSvc, _treeModel, parentItem)
			{
				ID = child.ID,
				IsEditable = false
			};
		}


		/// <summary>
		/// This is the property that is used to bind the root node
		/// </summary>
		public IList<IEntity> Connections { get; set; }

		/// <summary>
		/// Connections is cleared without a null check, so this needs LoadChildren to have run at
		/// least once.
		/// </summary>
		public void ResetValuesDuringRefresh()
		{
			Children.Clear();
			Connections.Clear();
			Entity = null;
		}

		public void Dispose()
		{
			_treeModel = null;

			// The service cache is refreshed before the node drops its children and entity, so a
			// tree built afterwards reloads connections from the service.
			_databasesSvc.RefreshCache();
			Children.Clear();
			if (Connections != null)
			{
				Connections.Clear();
			}
			Entity = null;
			if(DBCommands != null)
			{
				DBCommands.Dispose();
			}
			DBCommands = null;
			_aggregator.GetEvent<FindInDataEvent>().Unsubscribe(FindInDataTree);
		}

		public void HandleSelectionChanged(object sender, SelectionEventArgs e)
		{
			List<IEntity> lSelItems = new List<IEntity>();
			_selectedItem = e.SelectedItem;
			
			// handle the no selection option
			if (e.SelectedItem is DatabasesItemPM)
			{
				var item = e.SelectedItem as DatabasesItemPM;
				lSelItems.Add(item.Entity);
				DBCommands.SelectedItems = lSelItems; 
				// Every connection type listed here gets the connection toolbar; a table gets the
				// table toolbar; anything else falls back to the connection toolbar too.
				if (item.Entity.Type == DatabaseConnectionDetailTypes.Mysql.ToString() 
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Domain_Odbc_dsn.ToString() 
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Mssql.ToString() 
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Postgres.ToString()  
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Custom_Odbc_dsn.ToString() 
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Db2.ToString()
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Garretra_Dsn.ToString()
					|| item.Entity.Type == DatabaseConnectionDetailTypes.Oracle.ToString())
				{
					ToolBar = ConnectionToolbar;
				}
				else if(item.Entity is ITable)
				{
					ToolBar = TableToolbar;
				}
				else
				{
					ToolBar = ConnectionToolbar;
				}
			}
			else if(e.SelectedItem == this)
			{
				// Commands treat a null selection, not an empty list, as the root being selected.
				DBCommands.SelectedItems = null;	// The command canExecute() is checking explicitly for a null
				ToolBar = RootToolbar;
			}
		}

		public void HandleDefaultAction(object sender, DefaultActionEventArgs e)
		{
		}

		public List<IVisualCommand> ContextMenuCommands { get; private set; }

		#region Toolbar Models

		public object ToolBar { get; private set; }

		/// <summary>
		/// Each read builds a new toolbar with new menus, so command visibility and text are read
		/// again every time ToolBar is assigned.
		/// </summary>
		private Object RootToolbar
		{
			get
			{
				System.Windows.Controls.ToolBar toolBar = new System.Windows.Controls.ToolBar()
				{
					Items = 
					{
						new Button
								{
									Style = Application.Current.FindResource("ActionMenuToolButtonStyle") as Style,
									ContextMenu = CreateCascadingContextMenu(_newConnectionCommands, _generalCommands)
								},
						new SuperSeparator(),
						new Button
								{
									Style = Application.Current.FindResource("DbNewToolButtonStyle") as Style,
									ContextMenu = CreateContextMenu(_newConnectionCommands)
								}
					}
				};
				return toolBar;
			}
		}
		private ContextMenu CreateContextMenu(List<IVisualCommand> commandList)
		{
			ContextMenu cm = new ContextMenu();
			foreach (IVisualCommand menuItem in commandList)
			{
				if (menuItem != null)
				{
					MenuItem m = new MenuItem()
					{
						Command = menuItem,
						Header = menuItem.Text,
						ToolTip = menuItem.ToolTip,
						Visibility = menuItem.Visibility,
						Style = Application.Current.FindResource("BoundMenuItemStyle") as Style,
						Icon = new System.Windows.Controls.Image { Source = menuItem.Icon }
					};
					cm.Items.Add(m);
				}
				else
				{
					cm.Items.Add(new SuperSeparator());
				}


			}
			return cm;
		}

		private Object ConnectionToolbar
		{
			get
			{
				System.Windows.Controls.ToolBar toolBar = new System.Windows.Controls.ToolBar()
				{
					Items = 
					{
						new Button
								{
									Style = Application.Current.FindResource("ActionMenuToolButtonStyle") as Style,
									ContextMenu = CreateCascadingContextMenu(_newConnectionCommands, _generalCommands)
								},
						new SuperSeparator(),
						new Button
								{
									Style = Application.Current.FindResource("DbNewToolButtonStyle") as Style,
									ContextMenu = CreateContextMenu(_newConnectionCommands)
								},
						new SuperSeparator(),
						new Button
								{
									DataContext = DBCommands.CmdProperties,
									Style= Application.Current.FindResource("BoundIconToolButtonStyle") as Style,
								}	
					}
				};
				return toolBar;
			}
		}


		private Object TableToolbar
		{
			get
			{
				System.Windows.Controls.ToolBar toolBar = new System.Windows.Controls.ToolBar()
				{
					Items = 
					{
						new Button
								{
									Style = Application.Current.FindResource("ActionMenuToolButtonStyle") as Style,
									ContextMenu = CreateCascadingContextMenu(_newConnectionCommands, _generalCommands)
								},
						new SuperSeparator(),
						new Button
								{
									Style = Application.Current.FindResource("DbNewToolButtonStyle") as Style,
									ContextMenu = CreateContextMenu(_newConnectionCommands)
								},
						new SuperSeparator(),
						new Button
								{
									DataContext = DBCommands.CmdOpenTable,
									Style= Application.Current.FindResource("BoundIconToolButtonStyle") as Style,
								}	
					}
				};
				return toolBar;
			}
		}

		private ContextMenu CreateCascadingContextMenu(List<IVisualCommand> cascadeCommandList, List<IVisualCommand> commandList)
		{
			ContextMenu cm = new ContextMenu();
			MenuItem newConnectionMI = new MenuItem
			{
				Header = Common.Properties.Resources.CommandsNewConnection,
				ToolTip = _commands.NewConnection.ToolTip,
				Icon = new System.Windows.Controls.Image() { Source = _commands.NewConnection.Icon }
			};
			// Non-null commands go into the cascading "new connection" submenu, while a null entry
			// adds a separator to the outer menu ahead of that submenu.
			foreach (IVisualCommand menuItem in cascadeCommandList)
			{
				if (menuItem != null)
				{
					MenuItem m = new MenuItem()
					{
						Command = menuItem,
						Header = menuItem.Text,
						ToolTip = menuItem.ToolTip,
						Visibility = menuItem.Visibility,
						Style = Application.Current.FindResource("BoundMenuItemStyle") as Style,
						Icon = new System.Windows.Controls.Image { Source = menuItem.Icon }
					};

					newConnectionMI.Items.Add(m);
				}
				else
				{
					cm.Items.Add(new SuperSeparator());
				}
			}
			cm.Items.Add(newConnectionMI);
			cm.Items.Add(new SuperSeparator());
			foreach (IVisualCommand menuItem in commandList)
			{
				if (menuItem != null)
				{
					MenuItem m = new MenuItem()
					{
						Command = menuItem,
						Header = menuItem.Text,
						ToolTip = menuItem.ToolTip,
						Visibility = menuItem.Visibility,
						Style = Application.Current.FindResource("BoundMenuItemStyle") as Style,
						Icon = new System.Windows.Controls.Image { Source = menuItem.Icon }
					};

					cm.Items.Add(m);
				}
				else
				{
					cm.Items.Add(new SuperSeparator());
				}
			}
			return cm;
		}

		#endregion
		public IViewPresenter ViewPresenter
		{
			get { return ViewHandler(); }
		}

		private IViewPresenter ViewHandler()
		{
			return _container.Resolve<IDatabaseConnectionListPresenter>();
		}

		
		public void AddDatabaseItem(IEntity dbEntityItem)
		{
			// Nothing is added before the children are loaded; the item will appear when the lazy
			// load reads from the service.
			if (IsPopulated)
			{
				ITreeViewItemPM dbItemPM = this.CreateChildrenPM(dbEntityItem, this);
				Children.Add(dbItemPM);
				dbItemPM.IsSelected = true;
			}
		}

		public void DeleteDatabaseItem(IConnectionEventInfo info)
		{
			//if the tree is not populated, we have nothing to delete from
			if (!IsPopulated)
			{
				return;
			}

			ITreeViewItemPM item = null;

			// Only the first node at the path is removed; the loop ends after one match.
			foreach (ITreeViewItemPM childItem in FindUriItems(info.NewPathURI))
			{
				item = childItem;
				// We also need to remove the entry from the cache... just in case the item is re-added.
				DatabasesItemPM pmd = item as DatabasesItemPM;
				if (pmd != null)
				{
					IDatabaseConnection dbConn = pmd.Entity as IDatabaseConnection;
					// The service dictionary entry is updated so that a connection re-added under
					// the same ID is not treated as already present.
					_databasesSvc.UpdateDictionaryItem(dbConn.ID, dbConn.Type);
				}
				break;
			}
			
			if (item != null)
			{
				Children.Remove(item);
			}
		}

		public bool DeleteConnection(string dsnName, String type)
		{
			return _databasesSvc.DeleteSavedConnection(dsnName, type);
		}

		/// <summary>
		/// The old node is found by the old path, but the renamed node is always added and selected
		/// even when no old node was found.
		/// </summary>
		public void RenameDatabaseItem(IConnectionEventInfo info)
		{
			//if the tree is not populated, we have nothing to rename from
			if (!IsPopulated)
			{
				return;
			}

			ITreeViewItemPM item = null;
			IEntity refreshedItem = info.Entity;

			foreach (ITreeViewItemPM childItem in FindUriItems(info.OldPathURI))
			{
				item = childItem;

				// We also need to remove the entry from the cache... just in case the item is re-added.
				DatabasesItemPM item_pm = item as DatabasesItemPM;
				if (item_pm != null)
				{
					IDatabaseConnection dbConn = item_pm.Entity as IDatabaseConnection;
					_databasesSvc.UpdateDictionaryItem(dbConn.ID, dbConn.Type);
				}

				// we have the child item, so remove it
				Children.Remove(item);
				break;
			}

			// insert the renamed item
			ITreeViewItemPM newItem = CreateChildrenPM(refreshedItem, this);
			Children.Add(newItem);
			newItem.IsSelected = true;
		}

		public void UpdateCredentialsContextMenu(IConnectionEventInfo info)
		{
			UpdateDatabaseItem(info, false, false);
		}

		public void UpdateDatabaseItem(IConnectionEventInfo info, bool isSelectItem, bool isCredentials)
		{
			// The node is looked up by the new path, but the update acts on the node at the old
			// path; uriItem is only used to confirm the new path exists and to select it.
			ITreeViewItemPM uriItem = FindUriItem(info.NewPathURI);
			if (uriItem == null)
				return;

			UpdateDatabaseItem(FindUriItem(info), info.NewPathURI, info.Entity, isSelectItem, isCredentials);

			uriItem.IsSelected = true; // this will also expand the parent

		}

		public void UpdateDatabaseItem(IDataURI newUri, IEntity entity, bool isSelectItem, bool isCredentials)
		{
			ITreeViewItemPM uriItem = FindUriItem(newUri);
			if(uriItem == null)
			{
				return;
			}

			this.UpdateDatabaseItem(uriItem, newUri, entity, isSelectItem, isCredentials);

			uriItem.IsSelected = true; // this will also expand the parent
		}


		public void UpdateDatabaseItem(ITreeViewItemPM item, IDataURI newPathURI, IEntity entity, bool isSelectItem, bool isCredentials)
		{
			// If the item is already in the tree (i.e. a rename), an update the tree text only
			// to avoid refreshing large sections of the tree.
			if (item != null)
			{
				// Force no refresh on rename
				if (item.ID.Substring(0, 6) == "dff://")
				{
					// get the guid and remove from delete cache
					if (item is DatabasesItemPM)
					{
						DatabasesItemPM pmd = item as DatabasesItemPM;
						if (pmd != null)
						{
							IDatabaseConnection dbConn = pmd.Entity as IDatabaseConnection;
							if (dbConn != null)
							{
								_databasesSvc.UpdateDictionaryItem(dbConn.ID, dbConn.Type);
							}
						}
					}
					// we have the child item, so remove it
					ITreeViewItemPM parent = item.Parent;
					parent.Children.Remove(item);

					// insert that item again
					ITreeViewItemPM newItem = CreateChildrenPM(entity, parent);
					parent.Children.Add(newItem);
					
					// select it
					newItem.IsSelected = isSelectItem;

					return;
				}
				
				// A credentials change only copies SavedCredentials onto the existing entity, so
				// the node and its expanded children stay in place.
				if (isCredentials)
				{ 
					// refresh the credentails on the item
					DatabasesItemPM item_pm = item as DatabasesItemPM;
					IDatabaseConnection newConn = entity as IDatabaseConnection;
					(item_pm.Entity as IDatabaseConnection).SavedCredentials = newConn.SavedCredentials;
				}
				else
				{
					// We found the item, remove it and add it back. (cant just update to the endpoint, or binding messes up.
					this.Children.Remove(item);

					// We also need to remove the entry from the cache... just in case the item is re-added.
					DatabasesItemPM item_pm = item as DatabasesItemPM;
					if (item_pm != null)
					{
						IDatabaseConnection dbConn = item_pm.Entity as IDatabaseConnection;
						_databasesSvc.UpdateDictionaryItem(dbConn.ID, dbConn.Type);
					}

					ITreeViewItemPM newItem = CreateChildrenPM(entity, this);
					this.Children.Add(newItem);
					newItem.IsSelected = isSelectItem;
				}
			}
		}

		object _selectedItem;
		public ContextMenu ContextMenu 
		{
			get
			{
				ContextMenu newContext = null;
				// Selecting the root gives the menu with the cascading "new connection" submenu;
				// any other selection gives only the general commands.
				if(_selectedItem is DatabasesRootPM)
				{
					newContext = CreateCascadingContextMenu(_newConnectionCommands, _generalCommands);
				}
				else
				{
					newContext =  CreateContextMenu(_generalCommands);
				}
				return newContext;
			}
		}



		public ITreeViewItemPM FindUriItem(IConnectionEventInfo info)
		{
			return FindUriItem(info.OldPathURI);
		}

		/// <summary>
		/// Finding the item in the data tree assumes we have just updated an item that was touched by a SQLBrowseConnect
		/// </summary>
		/// <param name="searchUri"></param>
		/// <returns></returns>
		private ITreeViewItemPM FindUriItem(IDataURI searchUri)
		{
			// Only the first match is taken, and it is selected as a side effect, so every caller
			// of this lookup also moves the tree selection.
			IEnumerable<ITreeViewItemPM> foundItems = FindUriItems(searchUri);
			ITreeViewItemPM foundItem = null;
			foreach (ITreeViewItemPM item in foundItems)
			{
				item.IsSelected = true;
				foundItem = item;
				break;
			}
			return foundItem;
		}

		public Boolean FindInDataItem(Object id, Boolean recursive)
		{
			IDataURI theUri = id as IDataURI;
			if (theUri == null)
				return false;
			String searchString = theUri.ToString();
			foreach (ITreeViewItemPM uriItem in FindUriItems(theUri))
			{
				uriItem.IsSelected = true;
				// Returns after the first match, so at most one node is selected and no further
				// nodes are expanded.
				return true; // we only do this once
			}
			return false;
		}

		public IEnumerable<ITreeViewItemPM> FindUriItems(IDataURI uri)
		{
			IList<ITreeViewItemPM> rootList = new List<ITreeViewItemPM>();
			rootList.Add(this);
			return FindUriItems(uri, rootList, true);
		}

		/// <summary>
		/// Lazy search: children are expanded on demand, and only the data root or nodes whose path
		/// is a parent of the target are descended into, so unrelated connections are never loaded.
		/// Results are yielded as found, so callers that stop at the first match avoid further
		/// expansion.
		/// </summary>
		public IEnumerable<ITreeViewItemPM> FindUriItems(IDataURI uri, IEnumerable<ITreeViewItemPM> itemsToSearch, Boolean bRecursive)
		{
			// walk through the list of tree items
			foreach (ITreeViewItemPM item in itemsToSearch)
			{
				Boolean bTable = false;
				IDataURI itemUri = null;
				if (item is DatabasesRootPM)
				{
					DatabasesRootPM root = item as DatabasesRootPM;
					if (root.Entity is IDatabaseConnection)
					{
						IDatabaseConnection connection = root.Entity as IDatabaseConnection;
						itemUri = connection.PathURI;
					}
				}
				else if (item is DatabasesItemPM)
				{
					DatabasesItemPM child = item as DatabasesItemPM;
					if (child.Entity is IDatabaseConnection) // what the user sees
					{
						IDatabaseConnection connection = child.Entity as IDatabaseConnection;
						itemUri = connection.PathURI;
					}
					else if (child.Entity is IDatabaseContainer)
					{
						IDatabaseContainer childDatabase = child.Entity as IDatabaseContainer;
						itemUri = childDatabase.PathURI;
					}
					else if (child.Entity is ITable)
					{
						ITable childTable = child.Entity as ITable;
						itemUri = childTable.PathURI;
						bTable = true;
					}
				}
				// Check for the exact Uri match (normal case)
				if (itemUri != null && uri != null && itemUri.ToString() == uri.ToString())
				{
					yield return item;
				}

				// A table node is also returned when its path is a parent of the search path, so a
				// location that names a column inside a table still resolves to that table's node.
				if (bTable && _uriSvc.IsParentUri(uri, itemUri))
				{
					yield return item;		// return the child if it was a parent uri
				}

				// Continue walking only from the data root
				//   -or-
				//   from children that are part of the search uri
				if (_uriSvc.IsDataRoot(itemUri) || _uriSvc.IsParentUri(uri, itemUri))
				{
					// ExpandAndWait runs before Children is read, because a collapsed node may not
					// have loaded its children yet and the walk would find nothing under it.
					if (item.IsExpanded == false)
					{
						item.ExpandAndWait();
					}

					if (bRecursive == true)
					{
						foreach (ITreeViewItemPM ivi in FindUriItems(uri, item.Children, true))
						{
							yield return ivi;
						}
					}
				}
			}
		}

		public String Label { get; set; }
		public Predicate<Object> Filter { get; set; }

	}
}
