/*
 * A WPF user control whose write-only Model property just sets DataContext, so whatever object is
 * passed in drives its XAML bindings; Dispose does nothing.
 */
using System;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView
{
    public partial class TestResultView : UserControl, ITestResultView, IDisposable
    {
        public TestResultView()
        {
            InitializeComponent();
        }

        #region ITestResultView interface
        public object Model
        {
            set
            {
                DataContext = value;
            }
        }
        #endregion

        public void Dispose()
        {   
        }
    }
}
