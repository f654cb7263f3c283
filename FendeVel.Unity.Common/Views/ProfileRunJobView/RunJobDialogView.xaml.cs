using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.ProfileRunJobView
{
    public partial class RunJobDialogView : UserControl, IRunJobDialogView
    {
        public RunJobDialogView()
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
