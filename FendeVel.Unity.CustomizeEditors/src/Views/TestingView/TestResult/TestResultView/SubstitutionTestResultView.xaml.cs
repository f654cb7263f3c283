/*
 * A WPF user control that takes its data only through the write-only Model property, which becomes
 * its DataContext so its XAML bindings resolve against it; Dispose releases nothing.
 */
using System;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView
{
    public partial class SubstitutionTestResultView : UserControl, ITestResultView, IDisposable
    {
        public SubstitutionTestResultView()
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
