/*
 * Runs and reports the import on the last wizard page. On entry it locks the wizard by marking
 * transport in progress and disabling Cancel. It then starts an ImportHandler on the wizard's
 * project and logger and binds the view to that handler. Completion re-enables Finish as a Close
 * button, clears the in-progress flag and records whether the knowledge base needs reloading. The
 * view's save-log request is answered with a save dialog whose file name is derived from the most
 * recent archive path.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    using System;
    using System.Windows;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Unity;
    using Framework.Views.AbstractWizard;
    using Common.Views.ProgressIndicatorView;
    using Events;
    using Framework.Views.Help;
    using Services;
    using Transport;
    using FendeVel.Framework.Views.FolderBrowser;

    public class ImportStatusPagePresenter : AbstractWizardPagePresenter
    {
        #region - Services -
        #endregion

        #region - Views -

        ImportStatusPageView _view;

        #endregion

        #region - Wizards -

        IQKBImportProjectParams _wizard;

        #endregion

        #region - DI -

        IUnityContainer _container;

        #endregion

        ImportHandler _importer;

        /// <summary>
        /// Initializes a new instance of the ImportStatusPagePresenter type.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="wizard"></param>
        /// <param name="container"></param>
        /// 
        public ImportStatusPagePresenter(ImportStatusPageView view, IQKBImportProjectParams wizard, IUnityContainer container)
        {
            View = _view = view;
            _wizard = wizard;
            _container = container;

            this.Title = Properties.Resources.ImportDefinitionsWizardPage3Title;

            IProgressIndicatorPresenter p = _container.Resolve<IProgressIndicatorPresenter>();

            p.IsIndeterminate = true;
            p.DetailsVisible = true;
            p.CancelButtonVisibility = Visibility.Hidden;
            p.Title = Properties.Resources.Importing;
            _view.ProgressBarView = p.View;

            _view.BrowseLogFile += HandleBrowseLogSaveFile;
        }

        /// <summary>
        /// Set in OnImportComplete. It is true only when a project exists and reports that its
        /// knowledge base needs a reload.
        /// </summary>
        public bool IsHasAffected { get; private set; } = false;

        #region - AbstractWizardPagePresenter -

        /// <summary>
        /// The wizard must also implement ITransportWizardPresenter, or the cast yields null and
        /// the assignment throws. Cancel is disabled before the import starts, so the run cannot be
        /// abandoned partway.
        /// </summary>
        public override void OnNextTo()
        {
            (_wizard as ITransportWizardPresenter).TransportInProgress = true;
            _wizard.Cancel.IsEnabled = false;

            // A new handler is created on each entry, and the view's DataContext points at it so
            // counts and log text come from the current run. The completion handler is attached
            // before Import is called.
            _importer = new ImportHandler();
            _view.DataContext = _importer;
            _importer.ImportComplete += OnImportComplete;

            // Publishes the start event with the current knowledge base before the import begins.
            _container.Resolve<IEventAggregator>().GetEvent<QKBImportStartEvent>().Publish(_container.Resolve<IQKBLocaleService>().CurrentQKB);

            // Execute the import.
            _importer.Import(_wizard.Project, _wizard.Logger);
        }

        /// <summary>
        /// Finish becomes the only way out, relabelled Close. canFinish makes CanFinish report true
        /// from this point on.
        /// </summary>
        public void OnImportComplete(object sender, EventArgs e)
        {
            _wizard.Finish.Text = Properties.Resources.Close;
            canFinish = true;
            _wizard.Finish.IsEnabled = true;

            (_wizard as ITransportWizardPresenter).TransportInProgress = false;

            // If no project, then there was no povided archive. We want to avoid accessing properties of a non-existant project.
            IsHasAffected = _wizard.Project != null && _wizard.Project.QKBNeedsReload();
        }

        /// <summary>
        /// Offers to save the import log. With a recent archive such as "C:\d\pkg.qar", the
        /// suggested name is "C:\d\pkg" followed by the import log suffix and the log extension.
        /// The last ".qar" is cut even when it is not at the end of the path.
        /// </summary>
        void HandleBrowseLogSaveFile(object sender, System.EventArgs e)
        {
            var d = new System.Windows.Forms.SaveFileDialog();
            d.RestoreDirectory = true;
            d.Filter = Properties.Resources.ExpImpDefinitionsLogFileFilter;
            d.OverwritePrompt = true;

            if (!string.IsNullOrEmpty(Properties.Settings.Default.MostRecentQKBImportArchive))
            {
                string path = Properties.Settings.Default.MostRecentQKBImportArchive;

                int qarLocation = path.LastIndexOf(".qar"); //this check is needed...data holder may reference the package folder; not file if this was a new save
                if (qarLocation != - 1)
                    path = path.Substring(0, qarLocation);

                path += (Properties.Resources.ImportLogSuffix + Properties.Resources.ExpImpLogExtension);

                d.FileName = path;
            }
            else
                d.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // The log is written only when the dialog is confirmed. _importer exists only after
            // OnNextTo has run.
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                _importer.SaveLog(d.FileName);
        }

        /// <summary>
        /// Back and Next stay off, and Finish stays off until OnImportComplete sets canFinish.
        /// </summary>
        public override bool CanBack => false;
        public override bool CanNext => false;
        bool canFinish;
        public override bool CanFinish => canFinish;

        public override void OnHelp()
        {
            var h = _container.Resolve<IHelpPresenter>();
            h.Book = HelpBooks.user;
            h.File = "DMCust_QKB_Import3.html";
            h.Show();
        }

        #endregion
    }
}
