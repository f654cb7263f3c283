/*
 * Code-behind that turns the tree control's selection change and double-click into
 * SelectionChanged and DefaultAction. Both events carry the tree's current SelectedItem. Model
 * maps straight onto DataContext, so whatever object is assigned becomes the binding source for
 * the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectDatabaseConnection
	{
	/// <summary>
	/// Interaction logic for SelectDatabaseConnectionView.xaml
	/// </summary>
	public partial class SelectDatabaseConnectionView : UserControl, ISelectDatabaseConnectionView
		{
		// ==============================================================
		//  Constructors
		// ------------------------------------------
		public SelectDatabaseConnectionView()
			{
			InitializeComponent();
			}

		// ==============================================================
		//  Event Handlers
		// ------------------------------------------
		public event SelectionEventHandler SelectionChanged;
		public event DefaultActionEventHandler DefaultAction;

		private void _tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
			{
			// With no subscriber the event is null, so the check stops the call from throwing.
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, new SelectionEventArgs(this.SelectedItem));
			}

		/// <summary>
		/// Raises DefaultAction with the current selection, not the element under the mouse, so the
		/// item may be null or a node that is not a connection.
		/// </summary>
		private void _tree_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
			{
			if (this.DefaultAction != null)
				this.DefaultAction(this, new DefaultActionEventArgs(this.SelectedItem));
			}

		// ==============================================================
		//  ISelectDatabaseConnectionView Members
		// ------------------------------------------
		public object Model
			{
			get { return this.DataContext; }
			set { this.DataContext = value; }
			}

		public object SelectedItem
			{
			// Reads straight from the tree, so this is the bound item object, not a visual
			// container.
			get { return this._tree.SelectedItem; }
			}
		}
	}
