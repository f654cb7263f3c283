/*
 * Code-behind for the export status page. The caption texts and the log buttons are bound to the
 * view itself, while the presenter sets the rest of the DataContext to the ExportHandler. View
 * reveals the log text box. Save raises BrowseLogFile for the presenter.
 */
using System;
using System.Windows.Controls;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	/// <summary>
	/// Interaction logic for ExportStatusPageView.xaml
	/// </summary>
	public partial class ExportStatusPageView : UserControl {

		public ExportStatusPageView() {
			InitializeComponent();
			TextCaptionNumWarnings.DataContext = this;
			TextCaptionNumErrors.DataContext = this;
			ButtonViewLog.DataContext = this;
			ButtonSaveLog.DataContext = this;
		}

		public object ProgressBarView {
			set { pBarRegion.Content = value; }
		}

		public void OnClickView(object o, System.EventArgs e) {
			// Only shows the log box; this view never hides it again.
			this.TextboxLog.Visibility = System.Windows.Visibility.Visible;
		}

		public void OnClickSave(object o, System.EventArgs e) {
			// Let's let the presenter handle this.
			if (this.BrowseLogFile != null) {
				this.BrowseLogFile(this, new EventArgs());
			}
		}
		public event EventHandler BrowseLogFile;
	}
}
