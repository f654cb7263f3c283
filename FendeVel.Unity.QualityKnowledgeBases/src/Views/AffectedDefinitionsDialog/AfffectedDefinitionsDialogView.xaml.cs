/*
 * Code-behind for the affected-definitions dialog content: it builds the XAML UI, and its
 * write-only Model becomes the DataContext.
 */
using FendeVel.Unity.Common.Visuals;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.AffectedDefinitionsDialog
{
    /// <summary>Interaction logic for AfffectedDefinitionsDialogView.xaml</summary>
    public partial class AfffectedDefinitionsDialogView : UserControl, IAfffectedDefinitionsDialogView
    {
        #region Constructor & Destructor
        /// <summary>Constructs a new instance of VIEW.</summary>
        public AfffectedDefinitionsDialogView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Setting null, as the presenter's Dispose does, clears the bindings' source.
        /// </summary>
        public object Model
        {
            set { DataContext = value; }
        }
        #endregion
    }
}
