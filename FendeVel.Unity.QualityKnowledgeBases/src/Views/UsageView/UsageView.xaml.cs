/*
 * Code-behind of the usage grid control. Write-only properties let the presenter set the data
 * context of the toolbar and context menu, the grid data and the progress region. Grid selection,
 * row double-clicks and visibility changes are forwarded as plain events.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageView
{
	/// <summary>
	/// Interaction logic for UsageView.xaml
	/// </summary>
	public partial class UsageView :  UserControl, IUsageView, Common.ISelectionProvider
	{
		public UsageView()
		{
			InitializeComponent();
		}

		public object Commands
		{
			set
			{
				this.toolbar.DataContext = value;
				this.gridContextMenu.DataContext = value;
			}
		}

		public object Usages
		{
			set { this.DGUsage.DataContext = value; }
		}

		public object ProgressBarView
		{
			set { this.PBarRegion.Content = value; }
		}

		public bool IsSearching
		{
			set
			{
				// Exactly one of the progress container and the grid is visible at a time.
				this.pbContainer.Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
				this.DGUsage.Visibility = (!value) ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public bool IsActionMenuVisible
		{
			set
			{
				this.ActionMenu.Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
				this.Separator.Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		private void OnUsageSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
			{
				SelectionChanged(this, new Common.SelectionEventArgs(this));
			}
		}

		public event EventHandler DoubleClickOnRow;
		private void OnUsageMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (DoubleClickOnRow != null)
			{
				DoubleClickOnRow(sender, e);
			}
		}

		private void OnLoaded(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (Loaded != null)
			{
				// Raises Loaded only when the handler's property change has a new value of true
				// and the control's Visibility is Visible.
				if ((Visibility == Visibility.Visible) && ((bool)e.NewValue))
				{
					Loaded(this, null);
				}
			}
		}

		public event EventHandler Loaded;

		public event Common.SelectionEventHandler SelectionChanged;

		public DataGrid UsageDataGrid
		{
			get{ return this.DGUsage; }
		}

		/// <summary>
		/// Returns the grid's live selection collection; assigning to it throws
		/// NotSupportedException.
		/// </summary>
		public IList SelectedItems
		{
			get { return this.DGUsage.SelectedItems; }

			set
			{
				throw new NotSupportedException();
			}
		}
	}
}
