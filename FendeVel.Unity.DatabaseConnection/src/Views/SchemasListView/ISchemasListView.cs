/*
 * A selectable schema list view that builds on IDBItemsListView. A presenter sets its
 * IDBItemsListSubPresenter, icon, title and commands, and the view raises ConnectionClicked.
 */
using System.Windows;
using System.Windows.Media;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.DatabaseConnection.Views.DBItemsListView;

namespace FendeVel.Unity.DatabaseConnection.Views.SchemasListView
{
    public interface ISchemasListView : ISelectionProvider, DBItemsListView.IDBItemsListView
    {
        IDBItemsListSubPresenter Model { set; }
        ImageSource Icon { get; set; }
        string Title { get; set; }

        object Commands { get; set; }

        /// <summary>
        /// The new keyword hides IDBItemsListView's member of the same type; one public property in
        /// a class implements both.
        /// </summary>
        new FrameworkElement VisualToPrint { get; }
        event DefaultActionEventHandler ConnectionClicked;
        new Window GetParentWindow { get; }
    }
}
