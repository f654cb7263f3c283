using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Show QKB file locale selection page.
    /// </summary>
    public partial class QKBLocaleSelectionView : UserControl
    {
        // The constructor stands in QKBLocaleSelectionView.xaml.cs. The page takes its model
        // through DataContext, which the presenter sets.
    }
}
