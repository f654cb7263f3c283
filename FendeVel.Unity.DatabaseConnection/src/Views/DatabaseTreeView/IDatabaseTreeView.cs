/*
 * A selectable database tree view: it takes a model object and connection commands, raises
 * DefaultAction for an item's default action, and raises the WPF Loaded event.
 */
using System.Windows;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseTreeView
{
    public interface IDatabaseTreeView : ISelectionProvider
    {
        object Model { set; }
        event DefaultActionEventHandler DefaultAction;
        IDatabaseConnectionCommands DBCommands { get; set; }
        event RoutedEventHandler Loaded;
    }
}
