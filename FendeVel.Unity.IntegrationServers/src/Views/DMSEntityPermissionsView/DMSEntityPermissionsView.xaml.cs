/*
 * Presents a WPF user control as a permissions view. The model is stored as the control's
 * DataContext so the XAML bindings resolve against it. Selection changes on the _permissions
 * control and the control's Loaded event are passed on as the view's own events.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
	/// <summary>
	/// Interaction logic for DMSEntityPermissionsView.xaml
	/// </summary>
	public partial class DMSEntityPermissionsView : UserControl, IDMSEntityPermissionsView
	{
		public event EventHandler<SelectionEventArgs> SelectionChanged;
		public event EventHandler ViewLoaded;

		/// <summary>
		/// Create a new DMSEntityPermissions view
		/// </summary>
		public DMSEntityPermissionsView()
		{
			InitializeComponent();
		}

		#region IDMSEntityPermissionsView members
		public Object Model
		{
			get { return DataContext; }
			// Setting DataContext makes the XAML bindings re-evaluate against the new model.
			set { DataContext = value; }
		}

		public IList SelectedItems
		{
			get { return _permissions.SelectedItems; }
		}
		#endregion

		#region Event Handlers
		private void _permissions_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (SelectionChanged != null)
			{
				// The event arguments are built from SelectedItems, so subscribers see the whole
				// current selection, not only the items added or removed.
				SelectionChanged(this, new SelectionEventArgs(SelectedItems));
			}
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire again when the control is re-added to the visual tree, so ViewLoaded
			// may be raised more than once.
			if (ViewLoaded != null) ViewLoaded(this, EventArgs.Empty);
		}
		#endregion
	}
}
