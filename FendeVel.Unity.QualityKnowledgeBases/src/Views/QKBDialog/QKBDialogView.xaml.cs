using System;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.QKBDialog
{
    /// <summary>
    /// Interaction logic for QKBDialogView.xaml
    /// </summary>
    public partial class QKBDialogView : System.Windows.Controls.UserControl, IQKBDialogView
    {
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the QKBDialogView class.
        /// </summary>
        public QKBDialogView()
        {
            InitializeComponent();
        }

        #endregion

    #region Public Properties + Methods

        /// <summary>
        /// Model
        /// </summary>
        public new Object Model
        {
            // Hides the base Model member; the only effect is to make the given object the data
            // context that the name and folder boxes bind against.
            set { this.DataContext = value; }
        }

        #endregion
    }
}
