/*
 * Presents a list of database items by delegating to an injected sub-presenter. The constructor
 * stores the injected services and entity, then hands itself to the sub-presenter as its Model so
 * the sub-presenter can reach this presenter. Both the View property and Dispose simply forward to
 * that sub-presenter.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Views.Demo;
using FendeVel.Unity.Common.Views.Factories;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DatabaseConnection.Views.TablesListView;
using FendeVel.Unity.DatabaseConnection.Views.TableDetailsView;


namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView
{
	public class DBItemsListViewPresenter : IEntityDetailsPresenter, IViewPresenter, IDBItemsListPresenter, IDisposable, INotifyPropertyChanged
	{
		#region Private Fields

		Microsoft.Practices.Composite.Regions.IRegionManager mgrRegion = null;
		FendeVel.Unity.Common.Commands.ICommands commands = null;
		IIconService svcIcon = null;
		IUnityContainer container = null;
		IDatabaseConnectionService svcDatabase = null;

		IEventAggregator eventAggregator = null;

		#endregion

		#region Public Properties

		IDBItemsListSubPresenter _subPresenter = null;

		/// <summary>
		/// Initialized from the entity passed to the constructor; since it is a plain field,
		/// assigning it raises no PropertyChanged.
		/// </summary>
		public Common.Objects.IEntity SelectedItem;

		#endregion

		#region Constructor, Destructor
		public DBItemsListViewPresenter(ITableItemsListView view, IEventAggregator eventAggregator, IDBItemsListSubPresenter subPresenter, IRegionManager mgrRegion, FendeVel.Unity.Common.Services.IIconService svcIcon, FendeVel.Unity.Common.Commands.ICommands commands, IEntity entity, FendeVel.Unity.Common.Services.IDatabaseConnectionService svcDatabase, IUnityContainer container)
		{
			this.commands = commands;
			this.svcIcon = svcIcon; 
			this.mgrRegion = mgrRegion;
			this.container   = container;
			this.svcDatabase = svcDatabase;
			this.eventAggregator = eventAggregator;
			SelectedItem = entity;
			_subPresenter = subPresenter;
			// Linking the sub-presenter last means every field here is already set when it
			// receives this presenter as its Model.
			_subPresenter.Model = this;
		}

		/// <summary>
		/// Clean up resources for presenter
		/// </summary>
		public void Dispose()
		{
			// Only the sub-presenter is disposed here; the injected services and container are
			// left as they are.
			_subPresenter.Dispose();
		}
		#endregion

		#region Implementation of INotifyPropertyChanged
		/// <summary>
		/// Notifies a UI element of a property change event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region public Methods
		/// <summary>
		/// Gets the view of the sub presenter.
		/// </summary>
		public object View
		{
			// Returns the sub-presenter's view rather than the view argument given to the
			// constructor, which is never stored.
			get { return _subPresenter.View; }
		}
		

		#endregion
	}
}
