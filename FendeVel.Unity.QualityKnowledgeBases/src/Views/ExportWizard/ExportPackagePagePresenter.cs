/*
 * Presenter for the wizard page where the export archive path and its description are entered. The
 * path starts from the last saved export, and a browse dialog can replace it. Moving on from the
 * page checks that a path is set, adds a .qar extension, places relative paths in the Documents
 * folder, offers to create a missing folder and asks before overwriting. These prompts are skipped
 * after a Back visit if the name has not changed. On success the path is saved to settings and
 * passed with the description to the wizard's SetExportParams.
 */
using System;
using System.ComponentModel;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	public class ExportPackagePagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged {
		#region Fields
		private ExportPackagePageView _view;
		private IQKBExportProjectParams _wizard;
		private IMessageBoxService _msgSvc;
		private IUnityContainer _container;

		/// <summary>
		/// The setter stores this trimmed, with null turned into an empty string.
		/// </summary>
		private string _packageFile;
		#endregion

		#region Constructors
		public ExportPackagePagePresenter(ExportPackagePageView view, IQKBExportProjectParams wizard,
			IMessageBoxService msgSvc, IUnityContainer container
		) {
			this.View = _view = view;
			view.Model = this;
			this._wizard = wizard;
			this._msgSvc = msgSvc;
			this._container = container;

			Title = Resources.ExportDefinitionsWizardPage1Title;

			// Goes through the setter, so a missing setting becomes an empty string.
			PackageFile = Settings.Default.MostRecentQKBExportArchive;

			view.BrowsePackageFile += this.HandleBrowsePackageFile;
		}
		#endregion

		#region Properties
		public string PackageFile {
			get { return _packageFile; }
			set {
				// The check compares the raw value before trimming. If the field is "a.qar" and "
				// a.qar" is assigned, the two differ, so "a.qar" is stored again and
				// PropertyChanged is still raised.
				if (_packageFile == value) { return; }
				_packageFile = (value ?? string.Empty).Trim();
				FirePropertyChanged("PackageFile");
			}
		}

		public string Desc { get; set; }
		#endregion

		#region Event Handlers
		void HandleBrowsePackageFile(object sender, EventArgs e) {
			System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
			fileDialog.RestoreDirectory = true;
			fileDialog.Filter = Resources.ExpImpDefinitionsExpImpFileFilter;
			// Turned off so a new, not yet existing file can be named as the export target.
			// Overwriting is confirmed later in OnNextFrom.
			fileDialog.CheckFileExists = false;
			if (!string.IsNullOrEmpty(this.PackageFile)) {
				fileDialog.FileName = this.PackageFile;
			} else {
				fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				PackageFile = fileDialog.FileName;
			}
		}
		#endregion

		#region Methods
		public override void OnBackTo() {
			// Marks that the page was reached through Back. OnNextFrom uses this to skip the path
			// prompts.
			_fromBack = true;
			base.OnBackTo();
		}

		bool _fromBack = false;
		public override bool OnNextFrom() {
			// make sure the user chose a package file
			if (string.IsNullOrEmpty(this.PackageFile)) {
				_msgSvc.Show(
					System.Windows.Window.GetWindow(_view),
					Resources.ExportDefinitionsNoExportFileMsg,
					Resources.Error,
					System.Windows.MessageBoxButton.OK,
					System.Windows.MessageBoxImage.Hand
				);
				_view.packageFileTB.Focus();
				return false;
			}

			// Make sure we don't prompt the user about the file if he's endlessly going back and forth
			// between pages and the file name hasn't changed.
			if (!_fromBack || Settings.Default.MostRecentQKBExportArchive != this.PackageFile) {
				// Add an extension if it doesn't have one
				if (!System.IO.Path.HasExtension(this.PackageFile)) {
					// ChangeExtension adds the dot, so "report" becomes "report.qar".
					this.PackageFile = System.IO.Path.ChangeExtension(this.PackageFile, "qar");
				}

				// Put it in the user's documents folder if it isn't rooted
				if (!System.IO.Path.IsPathRooted(this.PackageFile)) {
					// For example, "exports\a.qar" becomes the Documents folder path joined with
					// "exports\a.qar".
					this.PackageFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.PackageFile);
				}

				// Make sure the folder to which it is to be exported exists.
				string dir = System.IO.Path.GetDirectoryName(this.PackageFile);
				if (!System.IO.Directory.Exists(dir)) {
					if (_msgSvc.Show(
						System.Windows.Window.GetWindow(_view),
						string.Format(Resources.ExportDefinitionsCreateFolderPrompt, dir),
						Resources.ExportDefinitionsCreateFolderTitle,
						System.Windows.MessageBoxButton.YesNo,
						System.Windows.MessageBoxImage.Question
					) == System.Windows.MessageBoxResult.Yes) {
						// CreateDirectory also creates any missing parent folders.
						System.IO.Directory.CreateDirectory(dir);
					} else {
						_view.packageFileTB.Focus();
						return false;
					}
				}

				// the file already exists. prompt them about overwriting
				if (System.IO.File.Exists(this.PackageFile)) {
					if (_msgSvc.Show(
						System.Windows.Window.GetWindow(_view),
						Resources.ExportDefinitionsFileExistsPrompt,
						Resources.ExportDefinitionsFileExistsTitle,
						System.Windows.MessageBoxButton.YesNo,
						System.Windows.MessageBoxImage.Question
					) == System.Windows.MessageBoxResult.No) {
						_view.packageFileTB.Focus();
						return false;
					}
				}
			}

			// store the most successfull export file
			Settings.Default.MostRecentQKBExportArchive = this.PackageFile;
			Settings.Default.Save();

			// Desc is bound from the view and may still be null here.
			_wizard.SetExportParams(this.PackageFile, this.Desc);

			return true;
		}

		public override void OnHelp() {
			// display help for this subtab
			IHelpPresenter help = _container.Resolve<IHelpPresenter>();
			help.Book = HelpBooks.DataMgmtCustomize;
			help.File = @"DMCust_QKB_Export1.html";
			help.Show();
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		private void FirePropertyChanged(string propertyName) {
			// Only fire the propertyChanged event if someone somewhere has hooked it up.
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
