/*
 * Code-behind for the package page view. Its browse button raises BrowsePackageFile, which the
 * presenter handles with a file dialog, and Model sets the DataContext for the rest of the page.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using QualityKnowledgeBases.Objects;
    using System.Windows.Controls;

    public partial class ImportPackagePageView : UserControl
    {
        #region - Relay Events -

        public event System.EventHandler BrowsePackageFile;

        #endregion
        public ImportPackagePageView()
        {
            InitializeComponent();
            // The label and browse button bind to the view itself rather than to the presenter,
            // which Model sets on the page's DataContext.
            fileLabel.DataContext = this;
            packageFileBrowseBtn.DataContext = this;
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
            }
        }

        #region - Relay Events -

        private void packageFileBrowseBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            BrowsePackageFile?.Invoke(this, new System.EventArgs());
        }

        #endregion
    }
}
