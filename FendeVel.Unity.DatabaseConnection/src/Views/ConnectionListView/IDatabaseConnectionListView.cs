/*
 * Lets a presenter set an IDatabaseConnectionListPM and a commands object on a connection list
 * view and ask it to redraw through UpdateView; the view raises selection, connection-click and
 * visibility events, and VisualToPrint gives the element used for printing.
 */
using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.ConnectionListView
{
	public interface IDatabaseConnectionListView
	{
		IDatabaseConnectionListPM Model { set; }
		object Commands { get; set; }

		void UpdateView();
		FrameworkElement VisualToPrint { get; }
		event SelectionEventHandler SelectionChanged;
		event DefaultActionEventHandler ConnectionClicked;
		event DependencyPropertyChangedEventHandler IsVisibleChanged;
	}
}
