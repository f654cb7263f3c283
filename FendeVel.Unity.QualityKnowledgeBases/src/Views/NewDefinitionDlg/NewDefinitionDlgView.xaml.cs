/*
 * Model becomes the data context of the whole control, while Commands becomes the data context of
 * mdtBtn only. Bindings on that button therefore resolve against the commands object rather than
 * the model.
 */
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.NewDefinitionDlg
{
    public partial class NewDefinitionDlgView : UserControl, INewDefinitionDlgView
    {
        #region Public Constructor
        /// <summary>
        /// Initializes a new instance of the NewDefinitionDlgView class.
        /// </summary>
        public NewDefinitionDlgView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties + Methods

        /// <summary>
        /// Model
        /// </summary>
        public new object Model
        {
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Commands 
        /// </summary>
        public object Commands
        {
            set { this.mdtBtn.DataContext = value; }
        }

        #endregion
    }
}
