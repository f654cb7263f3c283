/*
 * Presents the first import wizard page, where the user picks the package archive to import. The
 * path starts from the most recently used archive in the user settings, and can be typed or chosen
 * through a file dialog that the view raises. Leaving by Next checks the path, completes it and
 * confirms the file exists. It then saves the path as the new most recent archive and passes it to
 * the wizard through SetImportParams, which the later pages rely on.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using Microsoft.Practices.Unity;
    using Framework.Views.AbstractWizard;
    using Unity.Common.Services;
    using Framework.Views.Help;
    using QualityKnowledgeBases.Services;
    using Unity.Common.Views.ProgressIndicatorView;
    using QualityKnowledgeBases.Views.ImportSelectDefinitions;

    public class ImportPackagePagePresenter : AbstractWizardPagePresenter, INotifyPropertyChanged
    {
        #region - Views -

        ImportPackagePageView _view;

        #endregion

        #region - Wizards -

        IQKBImportProjectParams _wizard;
        #endregion

        #region - Message Box Dialogs -

        IMessageBoxService _msgSvc;

        #endregion

        #region - DI -

        IUnityContainer _container;

        #endregion

        /// <summary>
        /// Initializes a new instance of the ImportPackagePagePresenter type.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="wizard"></param>
        /// <param name="msgSvc"></param>
        /// <param name="container"></param>
        public ImportPackagePagePresenter(ImportPackagePageView view, IQKBImportProjectParams wizard, IMessageBoxService msgSvc, IUnityContainer container)
        {
            View = _view = view;
            view.Model = this;
            _wizard = wizard;
            _msgSvc = msgSvc;
            _container = container;
            
            this.Title = Properties.Resources.ImportDefinitionsWizardPage1Title;

            // Prefills the box with the archive from the last successful Next, which OnNextFrom
            // stores below.
            PackageFile = Properties.Settings.Default.MostRecentQKBImportArchive;

            view.BrowsePackageFile += HandleBrowsePackageFile;
        }

        #region - Property Change Handling -

        public event PropertyChangedEventHandler PropertyChanged;

        void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        string _packageFile;
        public string PackageFile
        {
            get
            {
                return _packageFile;
            }
            set
            {
                // The comparison uses the untrimmed value, so " a.qar " set over "a.qar" still
                // passes, is trimmed back to "a.qar" and raises a notification.
                if (_packageFile == value)
                    return;
                // A null value is stored as an empty string, so later checks on PackageFile never
                // see null.
                _packageFile = (value ?? string.Empty).Trim();
                FirePropertyChanged("PackageFile");
            }
        }

        public string Desc { get; set; }

        #region - Event Handling -

        /// <summary>
        /// Opens a file picker filtered for import archives. CheckFileExists is off, so a typed
        /// name that does not exist is accepted here and caught on Next.
        /// </summary>
        void HandleBrowsePackageFile(object sender, System.EventArgs e)
        {
            var d = new System.Windows.Forms.OpenFileDialog();
            d.RestoreDirectory = true;
            d.Filter   = Properties.Resources.ExpImpDefinitionsExpImpFileFilter;
            d.CheckFileExists = false;

            // Starts the dialog at the current path when there is one, and otherwise at the user's
            // documents folder.
            if (!string.IsNullOrEmpty(PackageFile))
                d.FileName = PackageFile;
            else
                d.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                PackageFile = d.FileName;
            }
        }

        #endregion

        #region - AbstractWizardPagePresenter -

        /// <summary>
        /// Checks and completes the path in order: empty is rejected, a missing extension becomes
        /// ".qar", and a relative path is placed under the documents folder before the existence
        /// check. For example, "defs" becomes "defs.qar", then the documents folder joined with
        /// "defs.qar". Returning false keeps the wizard on this page.
        /// </summary>
        public override bool OnNextFrom()
        {
            if (string.IsNullOrEmpty(PackageFile))
            {
                _msgSvc.Show(Window.GetWindow(_view), Properties.Resources.ImportDefinitionsNoImportFileMsg, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            if (!Path.HasExtension(PackageFile))
            {
                PackageFile = Path.ChangeExtension(PackageFile, "qar");
            }

            if (!Path.IsPathRooted(PackageFile))
                PackageFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PackageFile);

            if (!File.Exists(PackageFile))
            {
                _msgSvc.Show(Window.GetWindow(_view), Properties.Resources.ImportDefinitionsNoFileExistsMsg, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Hand);

                _view.packageFileTB.Focus();    // Might not be visible if minimized then reopened.
                return false;
            }

            // The path is saved only after it passed every check, so the next prefill points at a
            // file that existed.
            Properties.Settings.Default.MostRecentQKBImportArchive = PackageFile;
            Properties.Settings.Default.Save();

            // Hands the completed path to the wizard, which builds the project that the
            // definitions page reads in OnNextTo.
            _wizard.SetImportParams(PackageFile);

            return true;
        }

        public override void OnHelp()
        {
            var h = _container.Resolve<IHelpPresenter>();
            h.Book = HelpBooks.user;
            h.File = "DMCust_QKB_Import1.html";
            h.Show();
        }

        #endregion
    }
}
