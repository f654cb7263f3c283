/*
 * Tree data table view for library vocabulary test results. Setting Model binds the result as
 * DataContext, shows the fuzzy column only when the result has fuzzy entries, and takes the third
 * column's header from the result.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Interaction logic for TreeDataTableLibVocabTestView.xaml
    /// </summary>
    public partial class TreeDataTableLibVocabTestView : UserControl, ITreeDataTableTestView, System.IDisposable
    {
        public TreeDataTableLibVocabTestView()
        {
            this.InitializeComponent();
        }

        #region ITreeDataTableTestView Members

        public object Model
        {
            set
            {
                this.DataContext = value;
                // Both casts assume the value is an ITreeDataTableLibVocabTestResult, and any
                // other value makes them fail.
                this.ColFuzzy.Visibility = (value as FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult.ITreeDataTableLibVocabTestResult).ContainsFuzzy ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.ColThird.Header = (value as FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult.ITreeDataTableLibVocabTestResult).ThirdColumnName;
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
           
        }

        #endregion
    }
}
