/*
 * Common members of the database item list views: settable content, an element to print, the
 * parent window and a visibility-changed event.
 */
using System.Windows;

namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView
{
    public interface IDBItemsListView
    {
        object Content { get; set; }
        FrameworkElement VisualToPrint { get; }
        Window GetParentWindow { get; }
        event DependencyPropertyChangedEventHandler IsVisibleChanged;
    }
}
