using System.Windows;

namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView
{
    public interface IDBItemsListView
    {
        /// <summary>
        ///     Sets and retrieves the control's visibility.
        /// </summary>
        Visibility Visibility { get; set; }

        /// <summary>
        /// Raised when the rendered visibility changes, which can differ from the Visibility
        /// property.
        /// </summary>
        event DependencyPropertyChangedEventHandler IsVisibleChanged;
    }
}
