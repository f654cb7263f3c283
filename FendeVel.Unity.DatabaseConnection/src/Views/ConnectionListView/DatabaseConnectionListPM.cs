using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Windows.Forms.Objects;

using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionListView
{
	/// <summary>
	/// Defines a display model for database connection list.
	/// </summary>
	public class DatabaseConnectionListPM : IDatabaseConnectionListPM
    {
		#region Private Variables
		private IDatabaseConnectionService svcDatabase;
		private IIconService iconService;
		private IEntity entity;
		private IList<IDatabaseConnection> _databaseConnectionItems;
		private ReadOnlyCollection<IDatabaseConnection> _databaseConnectionItemsColl;
		private Int32 _itemCount;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="svcDatabase"></param>
		public DatabaseConnectionListPM(IDatabaseConnectionService svcDatabase)
		{
			this.svcDatabase = svcDatabase;
			this._databaseConnectionItems = new List<IDatabaseConnection>();
		}
		
		/// <summary>
		/// Sets internal list to than that is passed in
		/// </summary>
		/// <param name="items"></param>
		public void SetItems(IList<IDatabaseConnection> items)
		{
			// The caller's list is kept by reference, so a later ClearItems or LoadItems empties
			// that same list.
			this._databaseConnectionItems = items;
			// The setter ignores the value it is given and wraps the current
			// _databaseConnectionItems, so the order of these two lines matters.
			this.DatabaseConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(_databaseConnectionItems);
			this.ItemCount = _databaseConnectionItems.Count;
		}

		/// <summary>
		/// Loads the collection of database connection items 
		/// </summary>
		public void LoadConnectionItems()
		{
			this._databaseConnectionItems = LoadItems();
			// ItemCount is set inside LoadItems, so it is already current here.
			this.DatabaseConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(_databaseConnectionItems);
		}

		/// <summary>
		/// Clears database connection items
		/// </summary>
		public void ClearItems()
		{
			// The list is null after DisposeFromTree, so clearing is skipped then.
			if (_databaseConnectionItems != null)
			{
				_databaseConnectionItems.Clear();
			}
		}

		#region Model Support Methods
		/// <summary>
		/// Queries the external service for output field information and constructs
		/// the view model.
		/// </summary>
		/// <returns></returns>
		private IList<IDatabaseConnection> LoadItems()
		{
			// Clears in place and refills the same list, so any collection wrapping it sees the
			// new contents.
			if (_databaseConnectionItems != null)
			{
				_databaseConnectionItems.Clear();
			}

			// Don't expand FedServer connections when opening Data Selection wizard - Defect S0016068
			svcDatabase.ExpandFedDsnConnections = false;
			// Connections are added sorted by Name, which gives the grid its alphabetical order.
			foreach (DatabaseConnectionObject item in svcDatabase.DatabaseConnections.OrderBy(srtName => srtName.Name))
			{
				var srtName = item.Name;
				var type = item.Type;
				var alias = item.SavedCredentials;
				var desc = item.Description;

				this._databaseConnectionItems.Add(item);
			}

			ItemCount = _databaseConnectionItems.Count;
			return _databaseConnectionItems;
		}
		#endregion
		#region IDatabaseConnectionListPM Member

		/// <summary>
		/// Gets a new read-only collection containing values of the outputfield list, thus avoiding the outputfield list is being modified, since 
		/// ReadOnlyCollection will raise an exception
		/// </summary>
		public ReadOnlyCollection<IDatabaseConnection> DatabaseConnectionItems
		{
			get
			{
				return this._databaseConnectionItemsColl;
			}
			set
			{
				if (_databaseConnectionItemsColl != null)
				{
					_databaseConnectionItemsColl = null;
				}
				// A new wrapper is built on each set so the view can detect a changed ItemsSource
				// when it is reassigned; the incoming value is discarded.
				_databaseConnectionItemsColl = new ReadOnlyCollection<IDatabaseConnection>(_databaseConnectionItems);
			}
		}
		
		/// <summary>
		/// Gets the number of items in the collection
		/// </summary>
		public Int32 ItemCount
		{
			get
			{
				return this._itemCount;
			}
			set
			{
				this._itemCount = value;
			}
		} 

		/// <summary>
		/// Refreshes the model list.
		/// </summary>
		public void RefreshItems()
		{
			this.DatabaseConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(LoadItems());
		}
		#endregion
		#region IPresentationModel Member
		public void DisposeFromTree()
		{
			// After this, LoadItems and RefreshItems throw because svcDatabase is null.
			this._databaseConnectionItems = null;
			this._databaseConnectionItemsColl = null;
			this.svcDatabase = null;
			this.iconService = null;
			this.entity = null;
		}

		#endregion
	}
}
