/*
 * Declares IPatternContentView, an interface that adds nothing to ITestResultView, and a user
 * control implementing it. The control only stores the assigned model as its DataContext, so its
 * XAML bindings do all display, and its Dispose does nothing.
 */
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    public interface IPatternContentView : ITestResultView
    {
    }
    /// <summary>
    /// Interaction logic for PatternExtractionIntroContentView.xaml
    /// </summary>
    public partial class PatternExtractionIntroContentView : UserControl, IPatternContentView
    {
        public PatternExtractionIntroContentView()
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
