using System;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    /// <summary>
    /// Table test views take a model and are disposable.
    /// </summary>
    // ITreeDataTableTestView also stands in ISLNView.cs, with the same Model member its views
    // implement; that copy is built and this one is kept out.
#if ITREEDATATABLETESTVIEW_COPY
    public interface ITreeDataTableTestView : IDisposable
    {
        object Model { set; }
    }
#endif
    /// <summary>
    /// Interaction logic for TreeDataTableMatchcodeLayoutTestView.xaml
    /// </summary>
    public partial class TreeDataTableMatchcodeLayoutTestView : UserControl, ITreeDataTableTestView
    {
        public TreeDataTableMatchcodeLayoutTestView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view only holds the model as its data context; the XAML does all display.
        /// </summary>
        public object Model { set { DataContext = value; } }

        #region ITestResultView 成员

        public void Dispose()
        {
        }

        #endregion
    }
}
