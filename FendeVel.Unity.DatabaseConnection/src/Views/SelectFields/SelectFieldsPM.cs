using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectFields
	{
	public class SelectFieldsPM :
		AbstractTreeViewPM,
		ISelectFieldsPM,
		INavigationService<IEntity>
		{
		// ==============================================================
		//  Fields
		// ------------------------------------------
		private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

		private readonly IDatabaseConnectionService _service;
		private readonly IIconService _svcIcons;
		private readonly ITableService _svcTables;
		private IDatabaseConnection _database;
		private IList<IColumn> _checkedFields;

		private bool _isLoadingTables;
		private bool _isErrorLoadingTables;
		private int _currentThread;

		// ==============================================================
		//  Constructors
		// ------------------------------------------
		public SelectFieldsPM(IDatabaseConnectionService service, IIconService svcIcons)
			{
			this._service = service;
			this._svcIcons = svcIcons;
			this._svcTables = service.getTableService();
			}

		// ==============================================================
		//  Properties
		// ------------------------------------------
		public IDatabaseConnection DatabaseConnection
			{
			get { return this._database; }
			set
				{
				if (this._database == value)
					return;
				this._database = value;
				this.FirePropertyChanged("DatabaseConnection");
				LoadRootItems();
				}
			}

		// ==============================================================
		//  Methods
		// ------------------------------------------
		protected override void LoadRootItems()
			{
			RootItems.Clear();
			this.IsLoadingTables = true;
			this.IsErrorLoadingTables = false;
			// Each load takes a new generation number; any older background load that finishes
			// later sees a mismatch and drops its result, so only the latest connection's tables
			// reach the tree.
			new Action<int>(LoadTables).BeginInvoke(++this._currentThread, null, null);
			}

		private void LoadTables(int iThread)
			{
			// There is no cancel of a thread, so running threads needs to abort.
			if (iThread != this._currentThread)
				return;

			try
				{
				IList<IEntity> tables = this._service.GetChildren(this.DatabaseConnection);
				// A null result from the service is treated as an empty connection, so the loading
				// state still ends.
				if (tables == null)
					tables = new List<IEntity>();

				// Most likely, the user reclicked OK and a new thread kicked off while we were gathering the tables.
				if (iThread != this._currentThread)
					return;
				
				// Results go back through the dispatcher because RootItems is bound to the tree
				// and may only be changed on the UI thread.
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<IList<IEntity>, int>(TablesLoaded), tables, iThread);
				}
			catch (Exception ex)
				{
				// Most likely, the user reclicked OK and a new thread kicked off while we were erroring.
				if (iThread != this._currentThread)
					return;
				log.Error("Error getting children:" + DatabaseConnection, ex);
				System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<string, int>(ErrorLoadingTables), ex.Message, iThread);
				}
			}

		private void TablesLoaded(IList<IEntity> tables, int iThread)
			{
			// There is no cancel of a thread, so running threads needs to abort.
			if (iThread != this._currentThread)
				return;

			foreach (IEntity table in tables)
			 	RootItems.Add(new NavigableEntityPM(table, this, this._svcIcons, this) { IsChecked = false });

			this.IsLoadingTables = false;
			// Fields handed in before the tables arrived are re-applied here, once the tree has
			// nodes to expand into.
			SelectFields(this._checkedFields);
			this.FirePropertyChanged("RootItems");
			}

		private void SelectFields(IList<IColumn> fields)
			{
			if (fields == null || fields.Count == 0)
				return;

			bool first = true;
			foreach (var field in fields)
				{
				// See if the item exists
				ITreeViewItemPM pm = null;
				// Paths leave out the schema segment when the table has none, e.g. "/Orders/Id"
				// against "/dbo/Orders/Id".
				if (String.IsNullOrEmpty(field.Table.SchemaName))
					pm = ExpandToItem("/" + field.Table.Name + "/" + field.Name);
				else
					pm = ExpandToItem("/" + field.Table.SchemaName + "/" + field.Table.Name + "/" + field.Name);

				if (pm != null)
					{
					pm.IsChecked = true;
					// Only the first field that is found gets selected, so one node ends up
					// highlighted however many are checked.
					if (first)
						pm.IsSelected = true;
					first = false;
					}
				}
			}

		private void ErrorLoadingTables(string message, int iThread)
			{
			// There is no cancel of a thread, so running threads needs to abort.
			if (iThread != this._currentThread)
				return;

			this.IsLoadingTables = false;
			this.IsErrorLoadingTables = true;
			}

		// ==============================================================
		//  ISelectFieldsPM Implementation
		// ------------------------------------------
		public IList<IColumn> CheckedFields
			{
			get { return EnumerateCheckedFields(this.RootItems).ToList(); }
			set
				{
				// The list is applied right away for a tree that is already loaded and also kept
				// for TablesLoaded to apply after a reload.
				SelectFields(value);
				this._checkedFields = value;
				}
			}

		public IList<ITable> CheckedTables
			{
			get { return EnumerateCheckedTables(this.RootItems).ToList(); }
			}

		// ==============================================================
		//  INavigationService Implementation
		// ------------------------------------------
		public bool AllowsChildren(IEntity item)
			{
			// Tables are expandable here even where the service says not, because this dialog
			// shows their columns as children.
			return this._service.AllowsChildren(item) || item.Type == "Table";
			}

		public IList<IEntity> GetChildren(IEntity parent)
			{
			var table = parent as ITable;
			if (table != null)
				{
				// For the most part, we want colums here.
				this._svcTables.GetColumns(table);
				if (table.Columns != null)
					{
					var kids = new List<IEntity>(table.Columns.Count);
					kids.AddAll(table.Columns);
					return kids;
					}
				return null;
				}

			return this._service.GetChildren(parent);
			}

		public IEntity GetParent(IEntity item)
			{
			return this._service.GetParent(item);
			}

		// ==============================================================
		//  Loading State
		// ------------------------------------------
		public bool IsLoadingTables
			{
			get { return this._isLoadingTables; }
			set
				{
				if (this._isLoadingTables == value)
					return;
				this._isLoadingTables = value;
				this.FirePropertyChanged("IsLoadingTables");
				}
			}

		public bool IsErrorLoadingTables
			{
			get { return this._isErrorLoadingTables; }
			set
				{
				if (this._isErrorLoadingTables == value)
					return;
				this._isErrorLoadingTables = value;
				this.FirePropertyChanged("IsErrorLoadingTables");
				}
			}

		// ==============================================================
		//  Helpers
		// ------------------------------------------
		private IEnumerable<IColumn> EnumerateCheckedFields(IEnumerable<ITreeViewItemPM> items)
			{
			// We need to look through all items, but we don't need to look through children/descendants of a checked item.
			foreach (NavigableEntityPM item in items.OfType<NavigableEntityPM>())
				{
				// See if we're a entity of interest.
				if (item.IsChecked == true)
					{
					// A checked item that is not a column is still walked through below, so
					// ticking a table returns all of its columns.
					if (item.Entity is IColumn)
						yield return item.Entity as IColumn;

					// Expand and wait if necessary so we can enumrate the children below.
					if (!item.IsPopulated)
						item.ExpandAndWait();
					}

				// Return values up the chain
				if (item.IsPopulated)
					{
					foreach (var checkedItem in EnumerateCheckedFields(item.Children))
						yield return checkedItem;
					}
				}
			}

		private IEnumerable<ITable> EnumerateCheckedTables(IEnumerable<ITreeViewItemPM> items)
			{
			// We need to look through all items, but we don't need to look through children/descendants of a checked item.
			foreach (NavigableEntityPM item in items.OfType<NavigableEntityPM>())
				{
				// See if we're a entity of interest.
				if (item.IsChecked.HasValue)
					{
					if (item.IsChecked.Value && item.Entity is ITable)
						yield return item.Entity as ITable;
					}

				// Return values up the chain
				foreach (var checkedItem in EnumerateCheckedTables(item.Children))
					yield return checkedItem;
				}
			}
		}
	}
