/*
 * Builds the status text of one run and shows it in an information box titled with the run's name.
 * Saved state is tried first. The call to the service must succeed before the state file is read.
 * Otherwise the service is asked about the executing job, and its error text is shown when no
 * reader comes back.
 */
using System.IO;
using System.Windows;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Shows the status of a run: its saved state when the run has one, else what the server says
    /// about the executing job.
    /// </summary>
    public class DMSJobViewService : IDMSJobViewService
    {
        private IManagementServersService _dmsSvc;
        private IMessageBoxService _msgSvc;

        public DMSJobViewService(IManagementServersService dmsSvc, IMessageBoxService msgSvc)
        {
            _dmsSvc = dmsSvc;
            _msgSvc = msgSvc;
        }

        public void ViewJob(IDMSRunHistory history)
        {
            _msgSvc.Show(GetStatusText(history), history.Name, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public string GetStatusText(IDMSRunHistory history)
        {
            string error;
            // Both conditions must hold. A run without state, or a failed state call, falls
            // through to the executing-job query.
            if (history.HasState && _dmsSvc.GetStateInformation(history, history.StateFileName, out error))
            {
                // The file named by StateFileName is read only after the service call has returned
                // true for that same name.
                return File.ReadAllText(history.StateFileName);
            }
            // The error from the first call is overwritten here. A using block with a null reader
            // disposes nothing.
            using (StreamReader reader = _dmsSvc.GetExecutingJobInfo(history, out error))
            {
                return reader == null ? error : reader.ReadToEnd();
            }
        }
    }
}
