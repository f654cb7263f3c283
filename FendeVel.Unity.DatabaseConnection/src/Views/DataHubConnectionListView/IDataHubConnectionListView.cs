/*
 * A selectable DataHub connection list view that is also a WPF input element. A presenter sets its
 * IDatabaseConnectionListPM, commands, icon and title, then calls UpdateView to redraw it. The
 * view raises ConnectionClicked and exposes a printable element and its parent window.
 */
using System.Windows;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView
{
    public interface IDataHubConnectionListView : ISelectionProvider, IInputElement
    {
        IDatabaseConnectionListPM Model { set; }

        object Commands { get; set; }

        ImageSource Icon { get; set; }

        string Title { get; set; }

        void UpdateView();
        FrameworkElement VisualToPrint { get; }
        event DefaultActionEventHandler ConnectionClicked;
        Window GetParentWindow { get; }

    }
}
