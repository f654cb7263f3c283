using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.Portlets.Identification
{
    /// <summary>
    /// Interaction logic for QKBIdentificationPortletView.xaml
    /// </summary>
    public partial class QKBIdentificationPortletView : UserControl, IQKBIdentificationPortletView
    {
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the QKBIdentificationPortletView class.
        /// </summary>
        public QKBIdentificationPortletView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties + Methods

        /// <summary>
        /// Model  assigns the data context for this view.
        /// </summary>
        public new Object Model
        {
            // Hides the base Model member and sets the data context for the whole panel.
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Commands must be an IEnumerable of the desired commands to be wired up the toolbar
        /// </summary>
        public object Commands
        {
            // Only the toolbar's data context changes, so its ItemsSource binds to the command
            // collection while the rest of the panel stays bound to Model.
            set { this.toolbar.DataContext = value; }
        }
        #endregion
    }
}
