/*
 * Presenter for the last export page, which runs the export as soon as the page is entered. It
 * shows an indeterminate progress bar, and Back and Next stay disabled. While the export runs, the
 * wizard's Cancel button is disabled and TransportInProgress is set. When the ExportHandler
 * reports completion, Finish is enabled and relabelled Close. The user can also save the export
 * log to a file named after the last archive.
 */
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Transport;
using FendeVel.QKBDIME;
using System;
using System.Windows;
using Microsoft.Practices.Unity;
using System.Windows.Forms;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	public class ExportStatusPagePresenter : AbstractWizardPagePresenter {
		#region Fields
		private ExportStatusPageView _view;
		private IQKBExportProjectParams _wizard;
		private IUnityContainer _container;
		private ExportHandler _exporter;
		/// <summary>
		/// Stays false until OnExportComplete, so Finish cannot be used while the export runs.
		/// </summary>
		private bool canFinish = false;
		#endregion

		#region Constructors
		public ExportStatusPagePresenter(ExportStatusPageView view, IQKBExportProjectParams wizard, IUnityContainer container) {
			this.View = _view = view;
			this._wizard = wizard;
			this._container = container;
			Title = Resources.ExportDefinitionsWizardPage3Title;
			// The progress bar is indeterminate and its cancel button is hidden, so the export
			// cannot be stopped from this view.
			IProgressIndicatorPresenter pbarPresenter = _container.Resolve<IProgressIndicatorPresenter>();
			pbarPresenter.IsIndeterminate = true;
			pbarPresenter.DetailsVisible = true;
			pbarPresenter.CancelButtonVisibility = Visibility.Collapsed;
			pbarPresenter.Title = Resources.Exporting;
			_view.ProgressBarView = pbarPresenter.View;

			_view.BrowseLogFile += this.HandleBrowseLogSaveFile;
		}
		#endregion

		public override void OnNextTo() {
			((ITransportWizardPresenter)_wizard).TransportInProgress = true;
			_wizard.Cancel.IsEnabled = false;
			_exporter = new ExportHandler();
			_view.DataContext = _exporter; // this has to happen before Export to get redraws.
			// Subscribing before Export ensures the completion is seen even if it is raised during
			// the call.
			_exporter.ExportComplete += this.OnExportComplete;
			// Project and Logger come from SetExportParams, which the package page calls when it
			// is left.
			_exporter.Export(_wizard.Project, _wizard.Logger);
		}

		public void OnExportComplete(object sender, EventArgs e) {
			_wizard.Finish.Text = Resources.Close;
			// canFinish is set before Finish is enabled, so CanFinish already reports true when
			// the button becomes active.
			canFinish = true;
			_wizard.Finish.IsEnabled = true;
			((ITransportWizardPresenter)_wizard).TransportInProgress = false;
		}

		private void HandleBrowseLogSaveFile(object sender, EventArgs e) {
			System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
			fileDialog.RestoreDirectory = true;
			fileDialog.Filter = Resources.ExpImpDefinitionsLogFileFilter;
			fileDialog.OverwritePrompt = true;
			if (!string.IsNullOrEmpty(Settings.Default.MostRecentQKBExportArchive)) {
				// Generate the name of the log file, based on the name of the last archive file exported.
				string fname = Settings.Default.MostRecentQKBExportArchive;
				// For example, "C:\x\kb.qar" becomes "C:\x\kb" followed by the suffix and the log
				// extension. The match is case-sensitive, so "KB.QAR" keeps its full name.
				int index = fname.LastIndexOf(@".qar");
				if (index != -1) {
					fname = fname.Substring(0, index);
				}
				fname = fname + Resources.ExportLogSuffix + Resources.ExpImpLogExtension;
				fileDialog.FileName = fname;
			} else {
				fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			if (fileDialog.ShowDialog() == DialogResult.OK) {
				// _exporter is assigned only in OnNextTo, so saving depends on this page having
				// been entered.
				_exporter.SaveLog(fileDialog.FileName);
			}
		}

		#region ICanGoNext, ICanGoBack, ICanFinish, ICanCancel Members
		/// <summary>
		/// Both are always false, so only Finish leads away from this page.
		/// </summary>
		public override bool CanBack {
			get { return false; }
		}

		public override bool CanNext {
			get { return false; }
		}

		public override bool CanFinish {
			get { return this.canFinish; }
		}
		#endregion

		#region Methods
		public override void OnHelp() {
			// display help for this subtab
			IHelpPresenter help = _container.Resolve<IHelpPresenter>();
			help.Book = HelpBooks.DataMgmtCustomize;
			help.File = @"DMCust_QKB_Export3.html";
			help.Show();
		}
		#endregion
	}
}
