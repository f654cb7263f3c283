/*
 * Code-behind for the source field grid. Each selection change in dgSourceFields is passed on as
 * SourceFieldSelectionChanged with the grid's current SelectedItems, and Model wraps the
 * DataContext.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage
{
    /// <summary>
    /// Interaction logic for ColumnSelectionWizardPageView.xaml
    /// </summary>
    public partial class ColumnSelectionWizardPageView : UserControl
    {
        public event SelectionEventHandler SourceFieldSelectionChanged;

        public ColumnSelectionWizardPageView()
        {
            InitializeComponent();
        }

        public object Model
        {
        get
        {
            return DataContext;
        }
        set
        {
            DataContext = value;
        }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing is raised when no handler is attached; the args carry the whole current
            // selection, not just the added or removed items.
            if (SourceFieldSelectionChanged != null)
            {
                SourceFieldSelectionChanged(this, new SelectionEventArgs(dgSourceFields.SelectedItems));
            }
        }
  }
}
