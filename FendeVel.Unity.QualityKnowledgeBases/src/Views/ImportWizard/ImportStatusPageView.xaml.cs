/*
 * Code-behind for the import status view. It hosts the progress indicator in its region, reveals
 * the log box on request, and raises BrowseLogFile when save is clicked so the presenter can
 * choose the file and write the log.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using QualityKnowledgeBases.Objects;
    using System.Windows.Controls;

    public partial class ImportStatusPageView : UserControl
    {
        #region - Relay Events -
        public event System.EventHandler BrowseLogFile;

        #endregion

        public ImportStatusPageView()
        {
            InitializeComponent();

            // The warning and error captions and the log buttons bind to this view, while the
            // presenter sets the view's own DataContext to the import handler.
            TextCaptionNumWarnings.DataContext = this;
            TextCaptionNumErrors.DataContext = this;
            ButtonViewLog.DataContext = this;
            ButtonSaveLog.DataContext = this;
        }

        public object ProgressBarView
        {
            set
            {
                pBarRegion.Content = value;
            }
        }

        #region - Event Handling -
        /// <summary>
        /// Shows the log text box, which the view keeps hidden until this is clicked.
        /// </summary>
        public void OnClickView(object o, System.EventArgs e)
        {
            TextboxLog.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Does nothing when no handler is attached. The presenter attaches one in its constructor.
        /// </summary>
        public void OnClickSave(object o, System.EventArgs e)
        {
            if (BrowseLogFile != null)
                BrowseLogFile(this, new System.EventArgs());
        }

        #endregion
    }
}
