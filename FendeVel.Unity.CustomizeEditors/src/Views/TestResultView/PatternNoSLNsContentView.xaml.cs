/*
 * Another IPatternContentView user control: assigning Model just replaces its DataContext, which
 * the XAML bindings read for display, and Dispose is empty.
 */
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for PatternNoSLNsContentView.xaml
    /// </summary>
    public partial class PatternNoSLNsContentView : UserControl, IPatternContentView
    {
        public PatternNoSLNsContentView()
        {
            InitializeComponent();
        }

        public object Model { set { DataContext = value; } }

        #region ITestResultView 成员


        public void Dispose()
        {
        }

        #endregion
    }
}
