/*
 * Code-behind for the find pane. The presenter passes itself in through Model, which becomes the
 * DataContext that the XAML bindings read.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.FindPane
{
    /// <summary>
    /// Interaction logic for FindPaneView.xaml
    /// </summary>
    public partial class FindPaneView : UserControl, IFindPaneView
    {
        public FindPaneView()
        {
            InitializeComponent();
        }
        #region IFindPaneView Members

        public object Model
        {
            set { this.DataContext = value; }
        }
        #endregion
    }
}
