using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.ProgressLog
{
    public partial class ProgressLogView : UserControl
    {
        /// <summary>
        /// Binds to a ProgressLogPresenter that is set as its DataContext.
        /// </summary>
        public ProgressLogView()
        {
            InitializeComponent();
        }
    }
}
