using System;
using System.ComponentModel;

using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.ProgressLog;

namespace FendeVel.Unity.Common.Views.ProgressWizardPage
{
    /// <summary>
    /// Wizard page showing the progress and log of a progress manager.
    /// </summary>
    public class ProgressWizardPagePresenter : AbstractWizardPagePresenter
    {
        private ProgressWizardPageView _view;
        private IProgressLogPresenter _log;
        private ProgressManager _progressMgr;

        public ProgressWizardPagePresenter(ProgressWizardPageView view, IProgressLogPresenter log)
        {
            _view = view;
            _log = log;
            // The log presenter's view is shown inside this page.
            view.LogView = log.View;
            View = view;
        }

        public ProgressManager ProgressMgr
        {
            get { return _progressMgr; }
            set
            {
                if (_progressMgr != null)
                    _progressMgr.ProgressChanged -= HandleProgressChanged;
                _progressMgr = value;
                // The log follows the same manager, so progress and log never come from two
                // different managers.
                _log.ProgressManager = value;
                if (_progressMgr != null)
                    _progressMgr.ProgressChanged += HandleProgressChanged;
            }
        }

        private void HandleProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Action update = () =>
            {
                // Any other user state leaves the last text in place.
                if (e.UserState is string)
                    _view.ProgressText = (string)e.UserState;
                _view.ProgressValue = e.ProgressPercentage;
            };
            // The view's controls may only be touched on the view's thread, so events raised on a
            // worker thread are posted there.
            if (_view.Dispatcher.CheckAccess())
                update();
            else
                _view.Dispatcher.BeginInvoke(update);
        }
    }
}
