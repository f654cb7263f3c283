using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView
{
    /// <summary>
    /// Interaction logic for DeprecateDialogView.xaml
    /// </summary>
    public partial class DeprecateDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeprecateDialogView"/> class.
        /// </summary>
        public DeprecateDialogView()
        {
            // Builds the combo box that binds to the presenter.
            InitializeComponent();
        }
    }
}
