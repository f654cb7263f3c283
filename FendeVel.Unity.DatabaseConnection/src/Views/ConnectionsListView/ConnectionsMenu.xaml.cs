/*
 * Code-behind for a menu control whose Commands property is its DataContext, so the menu's
 * bindings resolve against whatever command object is assigned.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView
{
	/// <summary>
	/// Interaction logic for ConnectionsMenu.xaml
	/// </summary>
	public partial class ConnectionsMenu : UserControl
	{
		#region Constructor
		public ConnectionsMenu()
		{
			this.InitializeComponent();
		}
		#endregion
		#region IConnectionsMenu Member

		public object Commands
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		#endregion
	}
}
