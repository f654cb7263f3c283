/*
 * Wizard host for exporting definitions. It builds a child container that registers the wizard as
 * IQKBExportProjectParams and maps the file-details interfaces to the export page types. It
 * resolves three page presenters, but at first it lists only the package and definitions pages.
 * The status page is appended when Finish succeeds, and a second Finish closes the wizard. The
 * wizard owns the ExportProject and FileLogger made by SetExportParams. While a transport runs,
 * Cancel requests cancellation instead of closing.
 */
using System.Collections.Generic;
using FendeVel.Framework.Views.AbstractWizard;
using QKTransport = FendeVel.Unity.QualityKnowledgeBases.Transport;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView;
using FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.DefinitionsView;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Unity;
using System.ComponentModel;
using FendeVel.QKBDIME;
using System.Windows;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.QualityKnowledgeBases.Views.ExportWizard {
	public class ExportWizardPresenter : AbstractWizardPresenter, IQKBExportProjectParams, ITransportWizardPresenter, INotifyPropertyChanged {
		public ExportProject Project { get; private set; }
		public FileLogger Logger { get; private set; }

		#region Fields
		private IUnityContainer _childContainer;
		private ExportDefinitionsPagePresenter _defPg;
		private ExportPackagePagePresenter _packPg;
		private ExportStatusPagePresenter _statPg;

		private bool _isShowingLastPage = false;
		private IQKBLocaleService svcLocale;
		private ITransportHandler _transportHandler;
		#endregion

		#region Constructors
		public ExportWizardPresenter(IUnityContainer container, IQKBLocaleService svcLocale)
			: base(container) {
			this.svcLocale = svcLocale;
			Title = Resources.ExportDefinitionsWizardTitle;
			Height = 500;
			Width = 900;

			_childContainer = container.CreateChildContainer();
			// With an externally controlled lifetime the container does not own these instances.
			// Dispose below disposes the child container itself.
			_childContainer.RegisterInstance<IUnityContainer>(_childContainer, new ExternallyControlledLifetimeManager());
			_childContainer.RegisterInstance<IQKBExportProjectParams>(this, new ExternallyControlledLifetimeManager());

			// I don't need a select presenter for export, but rather just a file details presenter.
			_childContainer.RegisterType<IQKBFileDetailsPresenter, ExportDefinitionsPagePresenter>();
			// Registered before the Resolve calls below, so any page that depends on these
			// interfaces receives the export types.
			_childContainer.RegisterType<IDefinitionsDetailsView, ExportDefinitionsPageView>();

			_packPg = _childContainer.Resolve<ExportPackagePagePresenter>();
			_defPg = _childContainer.Resolve<ExportDefinitionsPagePresenter>();
			_statPg = _childContainer.Resolve<ExportStatusPagePresenter>();
			// The status page is left out here and is added only by ShowLastPage.
			Pages = new List<IWizardPagePresenter> {
				_packPg,
				_defPg
			};
		}
		#endregion

		#region Methods
		/// <summary>
		/// Each call replaces Project and Logger with new instances built from the current
		/// knowledge base path.
		/// </summary>
		public void SetExportParams(string packageFile, string desc) {
			using (new WaitCursor()) {
				this.Logger = new FileLogger();
				this.Project = new ExportProject(svcLocale.CurrentQKB.Path, packageFile, desc, this.Logger);
			}
		}

		/// <summary>
		/// Nulls each reference after release, so calling this again does nothing.
		/// </summary>
		public void ReleaseExportParams() {
			using (new WaitCursor()) {
				if (this.Project != null) {
					this.Project.Release();
					this.Project = null;
				}

				if (this.Logger != null) {
					this.Logger.Release();
					this.Logger = null;
				}
			}
		}

		/// <summary>
		/// Appends the status page and advances to it, then clears the step label. The flag sends
		/// the next Finish to the base class.
		/// </summary>
		private void ShowLastPage() {
			_isShowingLastPage = true;
			Pages.Add(_statPg);
			OnNext();
			_view.StepLabelText = string.Empty;
		}
		#endregion

		#region ITransportWizardPresenter Members
		public ITransportHandler TransportHandler {
			get { return _transportHandler; }
			set {
				_transportHandler = value;
				// The progress UI is given the wizard window only when both the handler and its
				// progress manager exist.
				if (_transportHandler != null && _transportHandler.ProgressMgr != null) {
					_transportHandler.ProgressMgr.ProgressUIWindow = _window as Window;
				}
			}
		}

		public bool TransportInProgress { get; set; }
		#endregion

		#region AbstractWizardPresenter Members

		public override void OnCancel() {
			if (TransportInProgress) {
				if (TransportHandler != null) {
					TransportHandler.ProgressMgr.RequestCancel();
				}
				this.Cancel.IsEnabled = false;
			} else {
				base.OnCancel();
			}
		}

		public override void OnFinish() {
			// The first Finish runs the current page's OnFinish and shows the status page only if
			// it returns true. Later calls close the wizard through the base class.
			if (!_isShowingLastPage) {
				if (this.CurrentPage.OnFinish()) {
					ShowLastPage();
				}
			} else {
				base.OnFinish();
			}
		}

		/// <summary>
		/// Releases Project and Logger without nulling them, after disposing the child container.
		/// </summary>
		public override void Dispose() {
			if (_childContainer != null) { _childContainer.Dispose(); }

			if (this.Project != null) {
				this.Project.Release();
			}
			if (this.Logger != null) {
				this.Logger.Release();
			}
			base.Dispose();
		}
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
