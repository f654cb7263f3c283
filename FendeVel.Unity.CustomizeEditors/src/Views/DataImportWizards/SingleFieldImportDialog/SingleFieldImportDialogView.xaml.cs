/*
 * Code-behind for the single-field import view. The tree's selected item is exposed directly, the
 * view's data context doubles as Model, and each tree selection change is re-raised as
 * SelectionChanged carrying the newly selected item.
 */
using FendeVel.Unity.Common;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.SingleFieldImportDialog
{
    /// <summary>
    /// Interaction logic for SingleFieldImportDialogView.xaml
    /// </summary>
    public partial class SingleFieldImportDialogView : UserControl
    {
        public SingleFieldImportDialogView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public object SelectedItem
        {
            get { return this.connectionsTree.SelectedItem; }
        }

        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Reads SelectedItem from the tree at the time of the event rather than from the event
        /// arguments. With no subscribers, nothing is raised.
        /// </summary>
        private void OnSelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionEventArgs(SelectedItem));
            }
        }
    }
}
