/*
 * Runs an export wizard with two pages, a location page followed by a status page. Both pages are
 * resolved from a child Unity container in which this wizard is registered as the
 * ITransportWizardPresenter they share. A caller sets TransportService after construction. Its
 * setter points the progress manager at the wizard window, marks the transport as not importing
 * and, when there is exactly one entity, narrows the location tree to batch containers. The status
 * page raises TransportInProgress while the transfer runs, and OnCancel reads that flag to decide
 * between stopping the transfer and closing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.ImportWizard;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;

namespace FendeVel.Unity.IntegrationServers.Views.ExportToDMSWizard
{
    public class ExportToDMSWizardPresenter : AbstractWizardPresenter, ITransportWizardPresenter, INotifyPropertyChanged
    {
        // Fields //
        private IUnityContainer _childContainer;
        private ImportLocationPagePresenter _locationPage;
        private IWizardPagePresenter _statusPage;
        private ITransportService _transportService;


        // Constructors //
        public ExportToDMSWizardPresenter(IUnityContainer container)
            : base(container)
        {
            Title = Resources.ExportToDMSWizardPresenterTitle;

            Height = 450.0;
            Width = 500.0;
            Finish.Text = Resources.ExportToDMSWizardPresenterFinishText;

            // Pages resolved from the child container receive the child container itself and this
            // wizard as their ITransportWizardPresenter, so both registrations must come before
            // the Resolve calls below. The externally controlled lifetime keeps the container from
            // disposing these instances.
            _childContainer = container.CreateChildContainer();
            _childContainer.RegisterInstance(_childContainer, new ExternallyControlledLifetimeManager());
            _childContainer.RegisterInstance<ITransportWizardPresenter>(this, new ExternallyControlledLifetimeManager());

            _locationPage = _childContainer.Resolve<ImportLocationPagePresenter>();
            _locationPage.Title = Resources.ExportToDMSWizardPresenterLocationPaneText;
            _locationPage.Description = Resources.ExportToDMSWizardPresenterLocationPaneDescription;
            // Back is turned off because the location page is the first page of this wizard.
            _locationPage.BackAvailable = false;

            _statusPage = _childContainer.Resolve<ImportStatusPagePresenter>();
            _statusPage.Title = Resources.ExportToDMSWizardPresenterStatusPaneText;

            // The location page handles Finish by calling the wizard's OnNext instead of
            // finishing, so the status page, where the transfer starts, has to come after it.
            Pages = new List<IWizardPagePresenter> { _locationPage, _statusPage };
        }


        // Properties //
        public ITransportService TransportService
        {
            get { return _transportService; }
            set {
                _transportService = value;

                // When the service or its progress manager is null, the setter only stores the
                // value. The setter also relies on the constructor having already created
                // _locationPage.
                if (_transportService != null && _transportService.ProgressMgr != null)
                {
                    _transportService.ProgressMgr.ProgressUIWindow = _window;    
                    _transportService.IsImporting = false;

                    // With exactly one entity, the location tree shows only batch containers. With
                    // none or with two or more, the tree's filter is left as it was.
                    if (_transportService.Entities.Count == 1)
                    {
                        _locationPage.TransportPresenter.TreeModel.Filter = BatchContainerFilter;
                    }
                }
            }
        }

        private bool BatchContainerFilter<T>(T obj)
        {
            var itemPM = obj as NavigableDMSEntityPM;

            // Items that are not NavigableDMSEntityPM, null among them, are rejected.
            return itemPM != null && itemPM.Entity.ContainerType == DmsConstants.BatchContainerType;
        }

        public System.Collections.Generic.IList<IDMSEntity> DMSEntities
        {
            // Returns null until a transport service has been set.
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
                // Cancel is disabled so a second press can't repeat the request. The status page's
                // completion handler enables it again.
                TransportService.ProgressMgr.RequestCancel();
                Cancel.IsEnabled = false;
            }
            else
            {
                base.OnCancel();
            }
        }

        public override void OnHelp()
        {
            // Resolving through the child container gives the help presenter the same
            // registrations the pages see.
            var presenter = _childContainer.Resolve<IHelpPresenter>();
            presenter.File = "dis_ui_exp_rep.html";
            presenter.Show();
        }

        public override void Dispose()
        {
            if (_childContainer != null)
            {
                // The child container is disposed before the base class. Instances registered with
                // an externally controlled lifetime, this wizard included, are not disposed by it.
                _childContainer.Dispose();
            }

            base.Dispose();
        }
        

        // INotifyPropertyChanged Implementation //
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
