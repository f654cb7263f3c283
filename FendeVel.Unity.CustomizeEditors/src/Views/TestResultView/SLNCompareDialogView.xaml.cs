/*
 * Dialog view for the solution comparison. The write-only Model is simply set as DataContext, so
 * the XAML bindings read from whatever object is assigned.
 */
using System.Windows.Controls;

using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    public partial class SLNCompareDialogView : UserControl, ISLNCompareDialogView
    {
        #region Constructors (1)

        public SLNCompareDialogView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region ISLNView Members

        public object Model
        {
            set { this.DataContext = value; }
        }

        #endregion
    }
}
