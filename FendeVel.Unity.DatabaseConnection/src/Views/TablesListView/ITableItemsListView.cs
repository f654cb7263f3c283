/*
 * A selectable table list view that is also a WPF input element and builds on IDBItemsListView. A
 * presenter sets its IDBItemsListSubPresenter, icon, title and commands, and the view raises
 * ConnectionClicked.
 */
using System.Windows;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Views.DBItemsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.TablesListView
{
    public interface ITableItemsListView : ISelectionProvider,
                                         System.Windows.IInputElement,
                                         DBItemsListView.IDBItemsListView
    {
        IDBItemsListSubPresenter Model { set; }
        ImageSource Icon { get; set; }
        string Title { get; set; }

        object Commands { get; set; }

        /// <summary>
        /// The new keyword hides the IDBItemsListView members of the same type, here and on
        /// GetParentWindow; one public property in a class serves both.
        /// </summary>
        new FrameworkElement VisualToPrint { get; }
        event DefaultActionEventHandler ConnectionClicked;
        new Window GetParentWindow { get; }
    }
}
