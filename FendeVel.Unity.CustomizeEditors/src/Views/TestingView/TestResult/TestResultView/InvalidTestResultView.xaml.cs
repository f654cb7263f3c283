/*
 * A minimal view for an invalid test result: setting Model only assigns it as the DataContext, so
 * all display comes from XAML bindings, and Dispose does nothing.
 */
using System.Windows;
using System.Windows.Controls;

using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView
{
    /// <summary>
    /// InvalidTestResultView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class InvalidTestResultView : UserControl, ITestResultView
    {
        public InvalidTestResultView()
        {
            InitializeComponent();
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
            }
        }

        public void Dispose()
        {
            
        }
    }
}
