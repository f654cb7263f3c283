using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    /// <summary>
    /// chooser a file data source to import data literally.
    /// </summary>
    public partial class FileChooseWizardPageView : UserControl
    {
        /// <summary>
        /// Layout and bindings are defined in the XAML; the data context is set by the presenter.
        /// </summary>
        public FileChooseWizardPageView()
        {
            InitializeComponent();
        }
    }
}
