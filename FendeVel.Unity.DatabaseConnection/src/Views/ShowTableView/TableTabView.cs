using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>
    /// What the data and graph tab views of an open table share: the presenter is the model, and it loads the
    /// first time the tab is shown.
    /// </summary>
    public class TableTabView : UserControl
    {
        public TableTabView()
        {
            IsVisibleChanged += View_IsVisibleChanged;
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var presenter = Model as TableTabPresenter;
            if (IsVisible && presenter != null && !presenter.IsLoaded)
            {
                using (new FendeVel.Unity.Common.Miscellaneous.WaitCursor())
                    presenter.Load();
            }
        }
    }
}
