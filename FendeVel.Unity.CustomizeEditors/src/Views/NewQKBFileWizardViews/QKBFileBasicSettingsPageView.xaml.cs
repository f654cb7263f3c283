using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.NewQKBFileWizardViews
{
    /// <summary>
    /// Interaction logic for QKBFileBasicSettingsPageView.xaml
    /// </summary>
    public partial class QKBFileBasicSettingsPageView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of QKBFileBasicSettingsPageView.
        /// </summary>
        public QKBFileBasicSettingsPageView()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// Put the caret at the end of the name after control loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.txtName.Focus();
            // The caret goes after any default name so the user can append to it.
            this.txtName.SelectionStart = this.txtName.Text.Length;
        }
    }
}
