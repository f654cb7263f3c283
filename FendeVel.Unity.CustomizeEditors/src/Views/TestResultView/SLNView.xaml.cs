/*
 * Displays one solution. The write-only Model becomes its DataContext; PatternSLNsContentView
 * hands each ISLNView a SolutionPM this way.
 */
using System.Windows.Controls;

using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    public partial class SLNView : UserControl, ISLNView
    {
        #region Constructors (1)

        public SLNView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region ITestResultView Members

        public object Model
        {
            set { this.DataContext = value; }
        }

        #endregion        
    }
}
