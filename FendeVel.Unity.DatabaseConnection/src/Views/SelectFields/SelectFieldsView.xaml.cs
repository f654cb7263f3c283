/*
 * Code-behind for the field-selection tree. It raises SelectionChanged and DefaultAction from the
 * tree, both carrying the tree's SelectedItem, and FilterClicked when the filter description gets
 * a mouse press. It also exposes the control's own Loaded event through the ISelectFieldsView
 * interface, so code that holds only the interface can wait until the control has loaded. Model
 * maps to DataContext, which makes the assigned object the binding source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls.Tree;

namespace FendeVel.Unity.DatabaseConnection.Views.SelectFields
	{
	/// <summary>
	/// Interaction logic for SelectFieldsView.xaml
	/// </summary>
	public partial class SelectFieldsView : UserControl, ISelectFieldsView
		{
		// ==============================================================
		//  Constructors
		// ------------------------------------------
		public SelectFieldsView()
			{
			InitializeComponent();
			}

		// ==============================================================
		//  Event Handlers
		// ------------------------------------------
		public event SelectionEventHandler SelectionChanged;
		public event DefaultActionEventHandler DefaultAction;
		public event EventHandler FilterClicked;

		/// <summary>
		/// Explicit interface implementation that passes add and remove straight on to
		/// UserControl's Loaded routed event, so no separate event is kept.
		/// </summary>
		event RoutedEventHandler ISelectFieldsView.Loaded
			{
			add { this.Loaded += value; }
			remove { this.Loaded -= value; }
			}

		/// <summary>
		/// Fires on a press of any mouse button, not only a left click, and sends an empty
		/// EventArgs.
		/// </summary>
		private void _filterDescription_MouseDown(object sender, MouseButtonEventArgs e)
			{
			if (this.FilterClicked != null)
				this.FilterClicked(this, EventArgs.Empty);
			}

		private void _tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
			{
			if (this.SelectionChanged != null)
				this.SelectionChanged(this, new SelectionEventArgs(this.SelectedItem));
			}

		/// <summary>
		/// Reports the current SelectedItem, so a double-click raises DefaultAction with whichever
		/// node is selected at that moment.
		/// </summary>
		private void _tree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
			{
			if (this.DefaultAction != null)
				this.DefaultAction(this, new DefaultActionEventArgs(this.SelectedItem));
			}

		// ==============================================================
		//  ISelectFieldsView Members
		// ------------------------------------------
		public object Model
			{
			get { return this.DataContext; }
			set { this.DataContext = value; }
			}

		public object SelectedItem
			{
			// Returns the bound item, not the tree view item container.
			get { return this._tree.SelectedItem; }
			}
		}
	}
