/*
 * A selectable list view of DataHub DSN connections. A presenter sets its
 * IDhConnectionListSubPresenter, commands, icon, title and a progress indicator object, then calls
 * UpdateView to redraw it. The view raises connection-click and visibility events and gives an
 * element to print.
 */
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using System.Windows;
using System.Windows.Media;

namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    public interface IDhConnectionListView : ISelectionProvider
    {
        IDhConnectionListSubPresenter Model { set; }

        object Commands { get; set; }

        ImageSource Icon { get; set; }

        string Title { get; set; }
        
        object ProgressIndicator { get; set; }

        FrameworkElement VisualToPrint { get; }

        void UpdateView();
        event DefaultActionEventHandler ConnectionClicked;
        event DependencyPropertyChangedEventHandler IsVisibleChanged;
    }
}
