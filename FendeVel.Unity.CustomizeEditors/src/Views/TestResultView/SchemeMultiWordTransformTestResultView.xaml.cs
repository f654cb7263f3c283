/*
 * A test result user control that binds the assigned model as its DataContext and, for one kind of
 * result, hides the third column of its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for SchemeMultiWordTransformTestResultView.xaml
    /// </summary>
    public partial class SchemeMultiWordTransformTestResultView : UserControl, ITestResultView
    {
        public SchemeMultiWordTransformTestResultView()
        {
            InitializeComponent();
        }

        public object Model
        {
            set
            {
                DataContext = value;
                // The column is collapsed only when the model is an
                // ISchemeMultiWordTransformTestResult whose node type string equals the full type
                // name of DefNodeLibSchemeExtraction; nothing here sets it back to visible, so
                // later models leave it collapsed.
                if (value is ISchemeMultiWordTransformTestResult && (value as ITestResult).NodePM.Type == typeof(BlueFusionPP.DefNodeLibSchemeExtraction).ToString())
                {
                    ColThird.Visibility = Visibility.Collapsed;
                }
            }
        }

        #region ITestResultView 成员


        public void Dispose()
        {
        }

        #endregion
    }
}
