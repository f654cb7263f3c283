/*
 * Shows transfer progress on the wizard's last page and starts the import as soon as the page is
 * entered. OnNextTo hides Back, Next and Finish, relabels Cancel as a stop button, raises the
 * wizard's TransportInProgress flag and links the page to the service's progress manager. A
 * completion handler later relabels Cancel as a close button, enables it and clears the flag, so
 * the wizard's OnCancel then closes instead of cancelling.
 */
using System.ComponentModel;
using System.Windows;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Views.ProgressLog;
using FendeVel.Unity.Common.Views.ProgressWizardPage;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Unity;


namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    public class ImportStatusPagePresenter : ProgressWizardPagePresenter, INotifyPropertyChanged
    {
        // Fields //

        private ITransportWizardPresenter _wizard;
        private IUnityContainer _container;


        // Constructors //
        public ImportStatusPagePresenter(IUnityContainer container, ProgressWizardPageView view, IProgressLogPresenter logView, ITransportWizardPresenter wizard)
            : base(view, logView)
        {
            _container = container;
            _wizard = wizard;
            Title = Resources.ImportStatusPagePresenterTitle;
        }

        // Initializer
        public override void OnNextTo()
        {
            _wizard.Back.Visibility = Visibility.Hidden;
            _wizard.Next.Visibility = Visibility.Hidden;
            _wizard.Finish.Visibility = Visibility.Hidden;

            // While the flag set below is raised, pressing Cancel asks the progress manager to
            // stop rather than closing the wizard.
            _wizard.Cancel.Text = Resources.TransportStatusPageStopButtonText;

            _wizard.TransportInProgress = true;

            ProgressMgr = _wizard.TransportService.ProgressMgr;

            var importService = (ImportFromRepositoryService) _wizard.TransportService;
            // The handler is attached before ImportFromRepository is called, so the completion
            // can't be missed.
            importService.ImportFromRepositoryComplete
                += new RunWorkerCompletedEventHandler(
                    (sender, e) =>
                    {
                        // Re-enabling Cancel undoes the wizard's OnCancel, which disables the
                        // button after a stop request.
                        _wizard.Cancel.Text = Resources.TransportStatusPageCloseButtonText;
                        _wizard.Cancel.IsEnabled = true;
                        _wizard.TransportInProgress = false;
                    });
            importService.ImportFromRepository();
        }

        // Properties //
        public override bool CanBack
        {
            // Back, Next and Finish are all refused on this page, leaving Cancel as the only
            // control.
            get { return false; }
        }

        public override bool CanNext
        {
            get { return false; }
        }

        public override bool CanFinish
        {
            get { return false; }
        }

        // INotifyPropertyChanged Implementation //
        public event PropertyChangedEventHandler PropertyChanged;


        // Events //
        public override void OnHelp()
        {
            var presenter = _container.Resolve<IHelpPresenter>();
            presenter.File = "dis_ui_imp_rep_sta.html";
            presenter.Show();
        }
    }
}
