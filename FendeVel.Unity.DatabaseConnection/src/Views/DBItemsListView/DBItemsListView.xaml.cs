/*
 * A WPF user control that shows its content in a named ContentPresenter, exposes that content as
 * the element to print, and finds the Window hosting it.
 */
using System.Windows;
using System.Windows.Controls;


namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView
{
    /// <summary>
    ///     Interaction logic for DBItemsListView.xaml
    /// </summary>
    public partial class DBItemsListView : UserControl, IDBItemsListView
    {
        public DBItemsListView()
        {
            InitializeComponent();
        }

        public object Content
        {
            get { return this.ContentPresenter.Content; }
            set { this.ContentPresenter.Content = value; }
        }

        public FrameworkElement VisualToPrint
        {
            get
            { 
                return this.ContentPresenter.Content as FrameworkElement;
            }
        }

        public Window GetParentWindow
        {
            get
            {
                // Climbs the logical Parent chain from the presented content to the topmost
                // FrameworkElement and returns it as a Window, or null when that element is not a
                // Window or the content has no parent.
                FrameworkElement parent = this.VisualToPrint.Parent as FrameworkElement;
                FrameworkElement lastParent = parent; 
                while(parent != null)
                {
                    lastParent = parent;
                    parent = lastParent.Parent as FrameworkElement;
                }

                return lastParent as Window;
            }
        }
    }
}
