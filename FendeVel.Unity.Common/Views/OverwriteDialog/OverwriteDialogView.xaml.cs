using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.OverwriteDialog
{
    public partial class OverwriteDialogView : UserControl, IOverwriteDialogView
    {
        public OverwriteDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the DataContext, so the XAML binds to the presenter set here.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
