/*
 * Rename dialog view: the presenter sets the name model as DataContext through Model and the
 * prompt text through Label. When loaded, the name field takes focus, and if it already holds
 * text, all of it is selected so typing replaces the old name.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg
{
    /// <summary>
    /// Interaction logic for RenameQKBEntityDialogView.xaml
    /// </summary>
    public partial class RenameQKBEntityDialogView : UserControl, ILabeldRenameQKBEntityDialogView
    {
        public RenameQKBEntityDialogView()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(OnViewLoadedHandler);
        }

        private void OnViewLoadedHandler(object sender, RoutedEventArgs e)
        {
            tokenFld.Focus();
            if (!string.IsNullOrEmpty(tokenFld.Text))
                tokenFld.Select(0, tokenFld.Text.Length);
        }

        #region IRenameQKBEntityDialogView Members

        public object Model { set { DataContext = value; } }

        public string Label
        {
            set
            {
                labelControl.Text = value;
            }
        }

        #endregion
    }
}
