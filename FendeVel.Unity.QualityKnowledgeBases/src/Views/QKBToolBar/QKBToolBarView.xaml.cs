/*
 * Toolbar view whose Model reads and writes DataContext, so whatever model the presenter assigns
 * becomes the source for the XAML bindings and can be read back.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.View;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBToolBar
{
    /// <summary>
    /// Interaction logic for QKBToolBarView.xaml
    /// </summary>
    public partial class QKBToolBarView : UserControl, IQKBToolBarView
    {
        public QKBToolBarView()
        {
            InitializeComponent();
        }


        #region IQKBToolbarView Members

        public object Model
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion
    }
}
