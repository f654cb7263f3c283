using System;
using System.ComponentModel;
using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using Microsoft.Practices.Unity;
using FendeVel.QKBDIME;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Framework.Views.AbstractWizard;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ImportWizard
{
    /// <summary>
    /// The presenter for the import wizard
    /// </summary>
    public class ImportWizardPresenter
        : AbstractWizardPresenter, IQKBImportProjectParams, ITransportWizardPresenter, INotifyPropertyChanged
    {
        #region Fields (7)

        private IUnityContainer _childContainer
;
        private ImportDefinitionsPagePresenter _defPg;
        private ImportPackagePagePresenter _packPg
;
        private ImportStatusPagePresenter _statPg;
        private bool _isShowingLastPage = false;
        private string _targetQkbPath;
        private ITransportHandler _transportHandler;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Constructs a new instance of <see cref="ImportWizardPresenter"/>.
        /// </summary>
        /// <param name="container">The dependency injection container.</param>
        public ImportWizardPresenter(IUnityContainer container)
            : base(container)
        {
            Title = Properties.Resources.ImportDefinitionsWizardTitle;
            Height = 500;
            Width = 900;

            // A child container keeps the wizard's registrations, including the temporary IDMSQKB
            // added later, out of the parent; Dispose releases it.
            _childContainer = container.CreateChildContainer();
            _childContainer.RegisterInstance<IUnityContainer>(_childContainer, new ExternallyControlledLifetimeManager());
            _childContainer.RegisterInstance<IQKBImportProjectParams>(this, new ExternallyControlledLifetimeManager());

            _childContainer.RegisterType<IQKBFileDetailsPresenter, ImportDefinitionsPagePresenter>();
            _childContainer.RegisterType<IQKBDetailSubView, ImportDefinitionsPageView>();

            // Pages are resolved from the child container so they receive this wizard as
            // IQKBImportProjectParams and the child container itself, not the parent's
            // registrations.
            _packPg = _childContainer.Resolve<ImportPackagePagePresenter>();
            _defPg = _childContainer.Resolve<ImportDefinitionsPagePresenter>();
            _statPg = _childContainer.Resolve<ImportStatusPagePresenter>();

            // The status page is not listed here; it is appended only when the wizard reaches its
            // last page, so it never shows as a normal step.
            Pages = new List<IWizardPagePresenter> {_packPg, _defPg};
        }

        #endregion Constructors

        #region Properties (4)

        /// <summary>
        /// The project file for the import package
        /// </summary>
        public ImportProject Project { get; private set; }

        /// <summary>
        /// The logger for import process
        /// </summary>
        public FileLogger Logger { get; private set; }

        /// <summary>
        /// Indicate if the QKB changes after import
        /// </summary>
        public bool IsHasAffected
        {
            get { return _statPg.IsHasAffected; }
        }

        /// <summary>
        /// The target QKB path where the import package will be imported
        /// </summary>
        public string TargetQKBPath
        {
            get { return _targetQkbPath; }
            set
            {
                if (_targetQkbPath != value)
                {
                    _targetQkbPath = value;
                }
            }
        }

        #endregion Properties

        #region Methods (7)

        // Public Methods (6) 

        /// <summary>
        /// Sets the import parameters and expands the import package
        /// </summary>
        /// <param name="packageFile">The location of the import package</param>
        public void SetImportParams(string packageFile)
        {
            using (new WaitCursor())
            {
                Logger = new FileLogger();
                string result = null;

                // Any failure while building the project is treated the same as a failed
                // expansion: Project stays null and the wizard skips to the status page.
                try
                {
                    Project = new ImportProject(TargetQKBPath, packageFile, Logger);
                }
                catch (Exception)
                {
                    Project = null;
                }

                if (Project != null)
                {
                    // If the project is expanded error, it will return null
                    result = Project.ExpandIntoTempQkb();
                }

                // A null result covers both a project that could not be built and one that failed
                // to expand.
                if (result == null)
                {
                    // Cannot extract the expand files, remove the wizard page and show last page
                    Pages.Remove(_defPg);
                    _isShowingLastPage = true;
                    Pages.Add(_statPg);
                    _view.StepLabelText = "";
                }
                else
                {
                    // Registration the DMSQKB instance with the temp QKB folder, which contains the import definitions
                    DMSQKB tempQkb = new DMSQKB(string.Empty, string.Empty, result, false);
                    _childContainer.RegisterInstance<IDMSQKB>(tempQkb);
                }
            }
        }

        /// <summary>
        /// Releases all the resources that the project possesses.
        /// </summary>
        public void ReleaseImportParams()
        {
            using (new WaitCursor())
            {
                // Safe to call more than once; both fields are nulled after release so a later
                // Dispose does not release them again.
                if (Project != null)
                {
                    Project.Release();
                    Project = null;
                }

                if (Logger != null)
                {
                    Logger.Release();
                    Logger = null;
                }
            }
        }

        // Private Methods (1) 

        /// <summary>
        /// Displays the last page of the wizard
        /// </summary>
        private void ShowLastPage()
        {
            // The status page is appended before OnNext so that there is a page to advance to.
            _isShowingLastPage = true;
            Pages.Add(_statPg);
            OnNext();
            _view.StepLabelText = "";
        }

        #region >>> import definition with transport handler <<<

        /// <summary>
        /// Gets or sets the transport handler.
        /// </summary>
        public ITransportHandler TransportHandler
        {
            get { return _transportHandler; }
            set
            {
                _transportHandler = value;
                if (_transportHandler != null
                    && _transportHandler.ProgressMgr != null)
                {
                    // Sets the progress window parent to the wizard window.               
                    _transportHandler.ProgressMgr.ProgressUIWindow = _window;
                }
            }
        }

        /// <summary>
        /// Indicate whether the transport task is in progress
        /// </summary>
        public bool TransportInProgress { get; set; }

        #endregion

        #endregion Methods

        #region IAbstractWizardPresenter Members

        /// <summary>
        /// Called when the cancel button is pressed and cancels the wizard.
        /// </summary>
        public override void OnCancel()
        {
            // If the transport task is still in progress, 
            // then only cancel the transport task
            if (TransportInProgress)
            {
                // While a transport runs, Cancel only asks the transport to stop and leaves the
                // wizard open; the button is disabled so a second request cannot be made.
                if (TransportHandler != null)
                {
                    TransportHandler.ProgressMgr.RequestCancel();
                }

                // Disable the cancel button to avoid a second cancel request.
                Cancel.IsEnabled = false;
            }
            else
            {
                base.OnCancel();
            }
        }

        /// <summary>
        /// Called when the finish button is clicked and finishes the wizard.
        /// </summary>
        public override void OnFinish()
        {
            // The first Finish runs the current page's finish step and then moves to the status
            // page; only a Finish pressed on the status page closes the wizard.
            if (!_isShowingLastPage)
            {
                CurrentPage.OnFinish();
                ShowLastPage();
            }
            else
            {
                base.OnFinish();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose the memory released if necessary
        /// </summary>
        public override void Dispose()
        {
            if (_childContainer != null)
            {
                _childContainer.Dispose();
            }

            // Project and Logger are released here but not nulled; calling ReleaseImportParams
            // first avoids a second release.
            if (Project != null)
            {
                Project.Release();
            }

            if (Logger != null)
            {
                Logger.Release();
            }

            base.Dispose();
        }

        #endregion IDisposable Members

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
