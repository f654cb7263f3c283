using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Show QKB file locale selection page.
    /// </summary>
    public partial class QKBLocaleSelectionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of QKBLocaleSelectionView
        /// </summary>
        public QKBLocaleSelectionView()
        {
            // The page takes its model through DataContext, which the presenter sets.
            InitializeComponent();
        }
    }
}
