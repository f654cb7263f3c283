/*
 * Code-behind for the package page. Model sets the whole control's DataContext to the presenter,
 * while the two labels and the browse button are bound to the view itself. A click on the browse
 * button is raised as BrowsePackageFile, which the presenter handles with its file dialog.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	/// <summary>
	/// Interaction logic for ExportPackagePageView.xaml
	/// </summary>
	public partial class ExportPackagePageView : UserControl {
		public ExportPackagePageView() {
			InitializeComponent();

			descLabel.DataContext = this;
			fileLabel.DataContext = this;
			packageFileBrowseBtn.DataContext = this;
		}

		public object Model {
			set { this.DataContext = value; }
		}

		private void packageFileBrowseBtn_Click(object sender, System.Windows.RoutedEventArgs e) {
			if (this.BrowsePackageFile != null) {
				this.BrowsePackageFile(this, new EventArgs());
			}
		}
		public event EventHandler BrowsePackageFile;
	}
}
