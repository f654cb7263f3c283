/*
 * Shows a tree of database connections in a dialog and records which one the user picks. The
 * constructor makes this presenter the view's model and subscribes to the view's selection and
 * double-click events. Each of those events stores the picked node's connection in
 * DatabaseConnection, or null when the node holds none. A double-click also runs ExecuteOK, which
 * stops with a message box while nothing is stored and otherwise hands over to the base dialog's
 * OK handling. The tree items come from the injected SelectDatabaseConnectionPM through RootItems.
 */
using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.Common.PresentationModels.Tree;
using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectDatabaseConnection
	{
	public class SelectDatabaseConnectionDialogPresenter :
		AbstractDialogPresenter,
		ISelectDatabaseConnectionDialogPresenter
		{
		// ==============================================================
		//  Fields
		// ------------------------------------------
		private readonly ISelectDatabaseConnectionView _view;
		/// <summary>
		/// Holds the tree of connection nodes; RootItems passes it straight through to the view.
		/// </summary>
		private readonly SelectDatabaseConnectionPM _pm;
		/// <summary>
		/// Kept so ExecuteOK can resolve the message box service at the moment it is needed.
		/// </summary>
		private readonly IUnityContainer _container;

		// ==============================================================
		//  Constructors
		// ------------------------------------------
		public SelectDatabaseConnectionDialogPresenter(ISelectDatabaseConnectionView view, SelectDatabaseConnectionPM pm, IUnityContainer container) : base(container)
			{
			this._view = view;
			this._pm = pm;
			this._container = container;

			// The view stores Model as its DataContext, so its bindings, RootItems among them,
			// resolve against this presenter.
			this._view.Model = this;
			this._view.SelectionChanged += HandleSelectionChanged;
			this._view.DefaultAction += HandleDefaultAction;

			this.Title = Resources.SelectDatabaseConnectionDialogPresenterTitle;

			// The view itself becomes the dialog body, shown at a fixed 260 by 360 with the help
			// control hidden.
			this.Content = this._view;
			this.Width = 260;
			this.Height = 360;
			this.Help.Visibility = System.Windows.Visibility.Collapsed;
			}

		// ==============================================================
		//  Properties
		// ------------------------------------------
		public IDatabaseConnection DatabaseConnection { get; private set; }

		// ==============================================================
		//  Methods
		// ------------------------------------------
		private void HandleSelectionChanged(object source, SelectionEventArgs e)
			{
			// A cleared selection, or a node that is not a connection, such as a gateway child,
			// leaves DatabaseConnection null.
			DatabaseConnection = (e.SelectedItem as NavigableEntityPM) != null ? (e.SelectedItem as NavigableEntityPM).Entity as IDatabaseConnection : null;
			}

		private void HandleDefaultAction(object source, DefaultActionEventArgs e)
			{
			// Reads the item carried by the double-click event rather than trusting the last
			// selection. A double-click on a node without a connection therefore sets null here,
			// and ExecuteOK shows its message.
			DatabaseConnection = (e.Item as NavigableEntityPM) != null ? (e.Item as NavigableEntityPM).Entity as IDatabaseConnection : null;
			ExecuteOK();
			}

		protected override void ExecuteOK()
			{
			// Both OK and a double-click reach this check, so neither can finish with a null
			// DatabaseConnection.
			if (DatabaseConnection == null)
				{
				this._container.Resolve<IMessageBoxService>().Show(this.AsWindow(), "A database connection is not selected.", this.Title, MessageBoxButton.OK, MessageBoxImage.Hand);
				// Returning before base.ExecuteOK leaves the dialog open so the user can pick
				// again.
				return;
				}

			base.ExecuteOK();
			}

		// ==============================================================
		//  ISelectDatabaseConnectionDialogPresenter Implementation
		// ------------------------------------------
		public IList<ITreeViewItemPM> RootItems
			{
			get { return this._pm.RootItems; }
			}
		}
	}
