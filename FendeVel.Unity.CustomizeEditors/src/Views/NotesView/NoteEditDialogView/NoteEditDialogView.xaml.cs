using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.NotesView.NoteEditDialogView
{
    /// <summary>
    /// Interaction logic for NoteEditDialogView.xaml
    /// </summary>
    public partial class NoteEditDialogView : UserControl, INoteEditDialogView
    {
        /// <summary>
        /// Initializes a new instance of the NoteEditDialogView class.
        /// </summary>
        public NoteEditDialogView()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Get or set data source.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            // The model is simply the data context, so bindings in the XAML resolve against
            // whatever is assigned here.
            set { DataContext = value; }
        }

        #endregion Properties
    }
}
