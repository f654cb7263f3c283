/*
 * Code-behind for the column-definition view; it only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    public partial class ColumnsDefinitionsView : UserControl
    {
        public ColumnsDefinitionsView()
        {
            InitializeComponent();
        }
    }
}
