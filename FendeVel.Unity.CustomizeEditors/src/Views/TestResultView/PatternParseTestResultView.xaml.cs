/*
 * Shows a pattern parse result by setting it as DataContext and filling PatternContentRegion with
 * a sub-view. The sub-view is resolved from the container by the ViewKey of the result's
 * SLNsContent and receives that content as its Model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;
using Microsoft.Practices.Unity;
using System.Windows.Threading;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for PatternParseTestResultView.xaml
    /// </summary>
    public partial class PatternParseTestResultView : UserControl, ITestResultView
    {
        private IUnityContainer container;
        private IPatternParseTestResult result;

        public PatternParseTestResultView(IUnityContainer container)
        {
            InitializeComponent();

            this.container = container;
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
                // This local, not the field of the same name, is what the lines below use. A value
                // that is not an IPatternParseTestResult leaves it null.
                IPatternParseTestResult result  = value as IPatternParseTestResult;
                
                IPatternContentView subView = container.Resolve<IPatternContentView>(result.SLNsContent.ViewKey);
                subView.Model = result.SLNsContent;
                this.PatternContentRegion.Content = subView;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
           
        }

        #endregion
    }
}
