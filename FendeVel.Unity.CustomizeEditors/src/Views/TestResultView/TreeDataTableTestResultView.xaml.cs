/*
 * Outer view for tree data table test results. It binds the result as DataContext and fills
 * TreeDataTableContentRegion with a sub-view chosen by the result's ResultViewKey. That sub-view
 * gets the same object as its Model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for TreeDataTableTestResultView.xaml
    /// </summary>
    public partial class TreeDataTableTestResultView : UserControl, ITestResultView
    {
        private IUnityContainer container;
        public TreeDataTableTestResultView(IUnityContainer container)
        {
            InitializeComponent();

            this.container = container;
        }

        public object Model
        {
            set
            {
                this.DataContext = value;
                // The hard cast throws for any value that is not an ITestResult. ResultViewKey is
                // the registration name of the ITreeDataTableTestView to resolve.
                ITreeDataTableTestView subView = this.container.Resolve<ITreeDataTableTestView>
                    (((FendeVel.Unity.CustomizeEditors.PresentationModels.ITestResult)value).ResultViewKey);
                subView.Model = value;
                this.TreeDataTableContentRegion.Content = subView;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
           
        }

        #endregion
    }
}
