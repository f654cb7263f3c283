/*
 * Shows the progress of an export in a dialog that hosts a progress wizard page with an embedded
 * progress log. Assigning ProgressMgr hands the manager to the log and subscribes to its progress
 * events, which are marshalled onto the view's dispatcher to update the bar and text. Assigning
 * TransportService points the service's progress manager at this dialog's window. While
 * TransportInProgress is true, Cancel becomes a stop request rather than a close. The caller calls
 * UpdateCancelButtonComplete at the end to swap Stop for an enabled Close button.
 */
using System;
using System.Windows;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Views.ProgressLog;
using FendeVel.Unity.Common.Views.ProgressWizardPage;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Framework.Commands;
using System.ComponentModel;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Framework.Views.Help;

namespace FendeVel.Unity.IntegrationServers.Views.ExportStatusDialog
{
    public class ExportStatusDialogPresenter : AbstractDialogPresenter, IExportStatusDialogPresenter
    {
        private ProgressWizardPageView _view;
        private IProgressLogPresenter _progressLog;
        private IUnityContainer _container;
        private ITransportService _transportService;

        public ExportStatusDialogPresenter(IUnityContainer container, ProgressWizardPageView view, IProgressLogPresenter progressLog)
            : base(container)
        {
            _progressLog = progressLog;
            // The log presenter's view is placed inside the wizard page, so both the log and the
            // progress bar appear as one piece of dialog content.
            view.LogView = progressLog.View;
            _view = view;
            _container = container;

            // OK acts as the Close button and stays disabled until UpdateCancelButtonComplete
            // runs, so it cannot be used while the export is still running.
            OK.IsEnabled = false;
            OK.Text = Resources.TransportStatusPageCloseButtonText;

            Cancel.Text = Resources.TransportStatusPageStopButtonText;
            Width = 600;
            Height = 600;
            Content = _view;

            Title = Resources.ExportStatusDialogPresenterTitle;
            Owner = Application.Current.MainWindow;
            HelpBook = HelpBooks.DISHelp;   
            HelpFile = "dis_ui_exp_rep_sta.html";
        }

        public ProgressManager ProgressMgr
        {
            set
            {
                _progressLog.ProgressManager = value;
                // The log and this presenter observe the same manager, and each assignment adds
                // one more handler to the manager it is given.
                value.ProgressChanged += HandleProgressChanged;
            }
        }

        /// <summary>
        /// Progress events can arrive on a worker thread; when already on the view's thread the
        /// update runs at once, otherwise BeginInvoke queues it without blocking the sender.
        /// </summary>
        private void HandleProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            Action action = () => UpdateStatus(e.ProgressPercentage, e.UserState as string);
            if (_view.Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                _view.Dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>
        /// A null text, or UserState that is not a string, leaves the previous message in place,
        /// while the percentage is applied on every call.
        /// </summary>
        private void UpdateStatus(int progressValue, string progressText)
        {
            if (progressText != null)
            {
                _view.ProgressText = progressText;
            }

            _view.ProgressValue = progressValue;
        }

        #region IExportStatusDialogPresenter Members

        public bool TransportInProgress { get; set; }

        public void UpdateCancelButtonComplete()
        {
            OK.IsEnabled = true;
            Cancel.IsEnabled = false;
            Cancel.Visibility = Visibility.Collapsed;
        }

        #endregion

        #region IDisposable Members
        protected override void Dispose()
        {
            var disposableView = _view as IDisposable;
            if (disposableView != null)
            {
                disposableView.Dispose();
            }
            base.Dispose();
        }
        #endregion

        #region IDialogPresenter Members

        /// <summary>
        /// While a transport runs, Cancel only asks the progress manager to cancel and disables
        /// itself so the request is not sent twice; TransportService and its ProgressMgr must
        /// already be set in that state.
        /// </summary>
        protected override void ExecuteCancel()
        {
            if (TransportInProgress)
            {
                TransportService.ProgressMgr.RequestCancel();
                Cancel.IsEnabled = false;
            }
            else
                base.ExecuteCancel();
        }
        #endregion

        public ITransportService TransportService
        {
            get
            {
                return _transportService;
            }
            set
            {
                // The service's progress manager gets this dialog as its progress window; the link
                // is skipped when the service or its manager is null.
                _transportService = value;
                if(_transportService != null && _transportService.ProgressMgr != null)
                    _transportService.ProgressMgr.ProgressUIWindow = this.AsWindow();
            }
        }
    }
}
