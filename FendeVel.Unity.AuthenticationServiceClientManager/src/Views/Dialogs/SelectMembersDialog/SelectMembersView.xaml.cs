using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.SelectMembersDialog
{
	/// <summary>
	/// Interaction logic for SelectMembersView.xaml
	/// </summary>
	public partial class SelectMembersView : UserControl, ISelectMembersView
	{
		public SelectMembersView()
		{
			InitializeComponent();
		}

		#region ISelectMembersView Members

		/// <summary>
		/// Gets or sets the view's data context.
		/// </summary>
		public object Model
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		/// <summary>
		/// Gets or sets the selection mode.
		/// </summary>
		public SelectionMode SelectionMode
		{
			get
			{
				// Only Extended and Single are mapped; any other grid mode throws.
				if (_members.SelectionMode == DataGridSelectionMode.Extended)
				{
					return SelectionMode.Extended;
				}
				else if (_members.SelectionMode == DataGridSelectionMode.Single)
				{
					return SelectionMode.Single;
				}
				else
				{
					throw new InvalidOperationException("_members SelectionMode is incorrrect");
				}
			}
			set
			{
				if (value == SelectionMode.Extended)
				{
					_members.SelectionMode = DataGridSelectionMode.Extended;
				}
				else if (value == SelectionMode.Single)
				{
					_members.SelectionMode = DataGridSelectionMode.Single;
				}
				else
				{
					throw new ArgumentException("Selection mode can only be Extended or Single");
				}
			}
		}

		/// <summary>
		/// Occurs when the default action event should occur.
		/// </summary>
		public event DefaultActionEventHandler DefaultAction;

		/// <summary>
		/// Occurs when the Loaded event is fired.
		/// </summary>
		public event EventHandler Loaded;

		/// <summary>
		/// Occurs when the selection changed.
		/// </summary>
		public event SelectionEventHandler SelectionChanged;

		/// <summary>
		/// Gets the selected items; setting them is not supported.
		/// </summary>
		public IList SelectedItems
		{
			get { return (IList)_members.SelectedItems; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		public IList Items
		{
			get { return _members.Items; }
		}

		/// <summary>
		/// Scrolls the line of data into view.
		/// </summary>
		/// <param name="item">A DataGridRow, a line of the DataGrid</param>
		public void ScrollIntoView(object item)
		{
			_members.ScrollIntoView(item);
		}

		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		public object SelectedItem
		{
			get { return _members.SelectedItem; }
			set { _members.SelectedItem = value; }
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Forwards the grid's current selection so the presenter can enable or disable Membership.
		/// </summary>
		private void _members_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new SelectionEventArgs(SelectedItems));
			}
		}

		/// <summary>
		/// Raised from each row's double-click, so the sender is the row that was just
		/// clicked.
		/// </summary>
		private void _members_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			DataGridRow row = sender as DataGridRow;
			object item = row != null ? row.Item : SelectedItem;
			if (DefaultAction != null && item != null)
			{
				DefaultAction(this, new DefaultActionEventArgs(item));
			}
		}

		/// <summary>
		/// Re-raised as a plain event so the presenter does not depend on WPF routed events.
		/// </summary>
		private void _members_Loaded(object sender, RoutedEventArgs e)
		{
			if (Loaded != null)
			{
				Loaded(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
