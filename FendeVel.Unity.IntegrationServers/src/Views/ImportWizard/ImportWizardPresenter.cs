/*
 * Runs the import wizard over three pages in order: item selection, target location and status.
 * All three are resolved from a child Unity container where this wizard is registered as the
 * ITransportWizardPresenter they share. The selection page fills the transport service's entities,
 * the location page sets its target folder and options, and the status page runs the import. A
 * caller sets TransportService after construction; the setter links the progress manager to the
 * wizard window and marks the transport as importing. TransportInProgress, raised by the status
 * page, decides whether Cancel stops the transfer or closes the wizard.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportWizardPresenter : AbstractWizardPresenter, ITransportWizardPresenter, INotifyPropertyChanged
    {
        // Fields //
        private IUnityContainer _childContainer;
        private IWizardPagePresenter _treePage;
        private ImportLocationPagePresenter _locationPage;
        private IWizardPagePresenter _statusPage;
        private ITransportService _transportService;


        // Constructors //
        public ImportWizardPresenter(IUnityContainer container)
            : base(container)
        {
            Title = Resources.ImportWizardPresenterTitle;

            Height = 450.0;
            Width = 500.0;
            Finish.Text = Resources.ImportWizardPresenterFinishText;

            _childContainer = container.CreateChildContainer();
            // Both registrations must come before the Resolve calls, because the pages take the
            // container and this wizard through their constructors. The externally controlled
            // lifetime keeps the container from disposing them.
            _childContainer.RegisterInstance(_childContainer, new ExternallyControlledLifetimeManager());
            _childContainer.RegisterInstance<ITransportWizardPresenter>(this, new ExternallyControlledLifetimeManager());

            _treePage = _childContainer.Resolve<ImportTreePagePresenter>();
            _locationPage = _childContainer.Resolve<ImportLocationPagePresenter>();
            _statusPage = _childContainer.Resolve<ImportStatusPagePresenter>();
            Pages = new List<IWizardPagePresenter>() { _treePage, _locationPage, _statusPage };
        }


        // Properties //
        public ITransportService TransportService
        {
            get { return _transportService; }
            set {
                    _transportService = value;

                    // When the service or its progress manager is null, the setter only stores the
                    // value.
                    if (_transportService != null && _transportService.ProgressMgr != null)
                    {
                        _transportService.ProgressMgr.ProgressUIWindow = _window;    
                        _transportService.IsImporting = true;
                    }
                }
        }

        public System.Collections.Generic.IList<IDMSEntity> DMSEntities
        {
            // Null until a transport service has been set.
            get { return _transportService != null ? _transportService.DMSEntities : null; }
        }

        public string DMSServerName
        {
            get { return _locationPage.DMSServerName; }
        }
        
        // Used to hide the cancel button while transporting on the status page.
        public bool TransportInProgress { get; set; }


        // Events //
        public override void OnCancel()
        {
            // If we are transporting, cancel it.
            // Otherwise, close the window.
            if (TransportInProgress)
            {
                // Disabling Cancel prevents repeated stop requests. The status page enables it
                // again when the import completes.
                TransportService.ProgressMgr.RequestCancel();
                Cancel.IsEnabled = false;
            }
            else
            {
                base.OnCancel();
            }
        }

        public override void Dispose()
        {
            if (_childContainer != null)
            {
                // The child container is disposed first. It does not dispose the instances
                // registered with externally controlled lifetimes, this wizard among them.
                _childContainer.Dispose();
            }

            base.Dispose();
        }
        

        // INotifyPropertyChanged Implementation //
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
