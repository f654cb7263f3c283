/*
 * Code-behind for the usage dialog content: it builds the XAML UI, uses whatever is assigned to
 * the write-only Model as its DataContext, and activates its containing window once Grid1 has
 * loaded.
 */
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.UsageDialog
{
    /// <summary>Interaction logic for UsageDialogView.xaml</summary>
    public partial class UsageDialogView : UserControl, IUsageDialogView
    {
        #region Constructor & Destructor
        /// <summary>Constructs a new instance of VIEW.</summary>
        public UsageDialogView()
        {
            this.InitializeComponent();
            this.Grid1.Loaded += new RoutedEventHandler(OnGrid1Loaded);
        }


        #endregion
       
        #region Event Handler

        private void OnGrid1Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow finds the window hosting this control, so the dialog is brought to
            // the front once its grid is loaded.
            Window.GetWindow(this).Activate();
        }
        #endregion

        #region Public Properties
        public object Model
        {
            set { DataContext = value; }
        }
        #endregion
    }
}
