using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.Repository;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Runs the copy of the selected repository entities to the management server on a background
    /// worker and reports the outcome through ImportFromRepositoryComplete, with the transport
    /// result stored in the worker's Result.
    /// </summary>
    public class ImportFromRepositoryService : AbstractTransportService
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
        /// <summary>
		/// Return status for a successful operation.
		/// </summary>
		private static int STATUS_OK = 0;

        /// <summary>
        /// Return status for a warning during an operation.
        /// </summary>
        private static int STATUS_WARN = 1;

        /// <summary>
        /// Return status for an error during an operation.
        /// </summary>
        private static int STATUS_ERROR = 2;

        // This is the event that marks the completion of the transport
        // operations
        public event RunWorkerCompletedEventHandler ImportFromRepositoryComplete;

        public static string BATCH_JOBS = "batch_jobs";

        public static string DATA_SERVICES = "data_services";

        public static string PROCESS_SERVICES = "process_services";

        public ImportFromRepositoryService(IRepositoryService reposSvc, IFoldersService fldSvc, IUnityContainer container)
            : base(reposSvc, fldSvc, container)
        {
            // This service always imports, so the IsImporting checks below pick the import texts
            // and the export branches do not run for it.
            this.IsImporting = true;
        }

        public bool FolderStructure
        {
            get;
            set;
        }

        public IDMSEntity TargetFolder
        {
            get;
            set;
        }
        public bool CopyAndReplace
        {
            get;
            set;
        }

        /// <summary>
        /// Begins the process of transporting objects from the Repository to
        /// the Data Management Server.
        /// </summary>
        /// <returns>A BackgroundWorker object that is performing the progress
        /// for this operation. This may be useful if the user wants to cancel
        /// the operation.</returns>
        public BackgroundWorker ImportFromRepository()
        {
            // Cancellation is not checked on the worker itself; the loop only stops when the
            // progress manager reports CancelRequested.
            var worker = new BackgroundWorker { 
                WorkerSupportsCancellation = true 
            };

            // When the worker is finished, raise the event back to the caller
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    // The completed handler raises the event only if someone has subscribed, and
                    // the result it passes on is whatever DoWork put in e.Result.
                    if (this.ImportFromRepositoryComplete != null)
                    {
                        this.ImportFromRepositoryComplete(this, e);
                    }
                });

            // Subscribe to the event before starting the worker
            worker.DoWork += new DoWorkEventHandler(ImportFromRepository_DoWork);

            // DoWork is attached before this call, so the work can't start with no handler.
            worker.RunWorkerAsync();

            return worker;
        }

        /// <summary>
        /// Any status other than OK becomes Error, cancellation becomes Canceled, and any other
        /// exception becomes Aborted. The summary is logged whatever the outcome.
        /// </summary>
        private void ImportFromRepository_DoWork(object sender, DoWorkEventArgs e)
        {
            int status = STATUS_OK;
            TransportOperationResult returnResult = TransportOperationResult.Success;

            try
            {
                // We are going to get all the entities
                this.ProgressMgr.ReportProgress(-1, Resources.ProgressManagerReadingObjectsText);

                // The counter spans 0 to 100 over every entity, including the types that are
                // skipped later, so the bar may not reach the top before the final report of 100.
                this.ProgressMgr.InitializeItemCounter(0, 100,
                    this.Entities.Count);


                TransportFromRepository(
                    this.Entities,
                    this.TargetFolder,
                    this.CopyAndReplace,
                    out status);

                if (status != STATUS_OK)
                {
                    returnResult = TransportOperationResult.Error;
                }
            }
            catch (OperationCanceledException)
            {
                returnResult = TransportOperationResult.Canceled;
            }
            catch (Exception ex)
            {
                string excMsg = Resources.ImportFromRepositoryServiceErrorText;
                if (!this.IsImporting)
                {
                    excMsg = Resources.ExportToRepositoryServiceErrorText;
                }

                string msg = String.Format(excMsg, ex.Message);

                this.ProgressMgr.AddLogEntry(FendeVel.Unity.Common.Miscellaneous.LogLevel.Error, msg);
                log.Error(msg, ex);

                returnResult = TransportOperationResult.Aborted;
            }

            // Create a friendly message showing the result of this operation
            string friendlyResult;
            if (returnResult == TransportOperationResult.Success)
            {
                if (this.IsImporting)
                {
                    friendlyResult = Resources.ImportFromRepositoryServiceSuccessResultText;
                }
                else
                {
                    friendlyResult = Resources.ExportToRepositoryServiceSuccessResultText;
                }
            }
            else if (returnResult == TransportOperationResult.Canceled)
            {
                if (this.IsImporting)
                {
                    friendlyResult = Resources.ImportFromRepositoryServiceCancelResultText;
                }
                else
                {
                    friendlyResult = Resources.ExportToRepositoryServiceCancelResultText;
                }
            }
            else if (returnResult == TransportOperationResult.Error)
            {
                if (this.IsImporting)
                {
                    friendlyResult = Resources.ImportFromRepositoryServiceErrorResultText;
                }
                else
                {
                    friendlyResult = Resources.ExportToRepositoryServiceErrorResultText;
                }
            }
            else 
            {
                if (this.IsImporting)
                {
                    friendlyResult = Resources.ImportFromReposiotyrServiceAbortedResultText;
                }
                else
                {
                    friendlyResult = Resources.ExportToReposiotyrServiceAbortedResultText;
                }
            }

            this.ProgressMgr.AddLogEntry(FendeVel.Unity.Common.Miscellaneous.LogLevel.Information, friendlyResult);
            // The final report of 100 happens on every path, so the progress display always closes
            // out even after an abort.
            this.ProgressMgr.ReportProgress(100, friendlyResult);

            e.Result = returnResult;
        }

        /// <summary>
        /// Transport a list of objects from the Repository to the 
        /// Data Management Server.
        /// </summary>
        /// <param name="items">The list of objects to transport.</param>
        /// <param name="parentFolder">The parent folder on the Data Management
        /// server.</param>
        /// <param name="copyAndReplace">Indicates to replace existing items on
        /// the Data Management server</param>
        /// <param name="status">The status indicating if the transport was
        /// a success.</param>
        private void TransportFromRepository(IList<IRepositoryEntity> items,
            IDMSEntity parentFolder, 
            bool copyAndReplace, 
            out int status)
        {
            // Status stays OK only if no entity fails. A failing entity sets ERROR and the loop
            // moves on, except for transport errors, which return at once.
            status = STATUS_OK;

            // Without a management server service nothing can be transported, so this ends as an
            // error before any entity is touched.
            if (this.ManagementServersService == null)
            {
                status = STATUS_ERROR;
                return;
            }

            foreach (IRepositoryEntity entity in items)
            {
                try
                {
                    // Cancellation is checked once per entity, so an entity already being
                    // transported finishes before the loop stops.
                    if (this.ProgressMgr.CancelRequested)
                    {
                        // Cancellation was requested, so stop everything
                        throw new OperationCanceledException();
                    }

                    // These repository types are never copied and do not raise the transported
                    // count.
                    if (entity.Type == "ProfileJob" ||
                        entity.Type == "DataExploration" ||
                        entity.Type == "Task" ||
                        entity.Type == "Rule")
                    {
                        // Skip these object types
                        continue;
                    }

                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Information,
                        String.Format(Resources.ProgressManagerStartReadingText,
                        entity.Name));
                    this.ProgressMgr.IncrementProgress(String.Format(
                        Resources.ProgressManagerIncrementalText,
                        this.ProgressMgr.CurrentItemIndex,
                        this.ProgressMgr.TotalItemCount,
                        entity.Name,
                        entity.Path));

                    // Determine the path of the object in the DMS server. Get the 
                    // Repository path first.
                    string repositoryPath = this.GetRepositoryFilesystemPath(entity);
                    string dmsObjectPath = null;

                    // To keep the layout, the server path is the object's repository path with its
                    // own name cut off and the file name of the repository file put in its place.
                    if (this.FolderStructure)
                    {
                        IRepositoryObject ro = this._container.Resolve<IRepositoryService>().GetRepositoryObject(entity);
                        if (ro != null)
                        {
                            dmsObjectPath = ro.GetPath();
                            string repoPathName = Path.GetFileName(repositoryPath);
                            // This cuts off the path's last part, the object's own name and
                            // extension (a folder's name may itself hold a dot), so an earlier
                            // folder that contains the name does not cut the path. If ro is null,
                            // dmsObjectPath stays null and the code below needs a non-null value.
                            dmsObjectPath = dmsObjectPath.Substring(0,dmsObjectPath.Length - Path.GetFileName(dmsObjectPath).Length);
                            dmsObjectPath += repoPathName;
                            ro.Dispose();
                        }

                        // TargetFolder must not be null here, because Path is read without a
                        // check.
                        if( this.TargetFolder.Path.Length == 0 )
                        {
                           //No Target Folder selected, means dmsObjectPath will be #{BatchJobs}, # {ProcessServices}, or
                           //#{DataServices} and must remove the path
                            if( dmsObjectPath.IndexOf(BATCH_JOBS) == 0 )
                            {
                                // A path such as "batch_jobsFolder/Job" becomes "Folder/Job". Any
                                // separator left after the prefix is kept.
                                dmsObjectPath = dmsObjectPath.Substring(dmsObjectPath.IndexOf(BATCH_JOBS) + BATCH_JOBS.Length);
                            }
                            else if (dmsObjectPath.IndexOf(PROCESS_SERVICES) == 0)
                            {
                                dmsObjectPath = dmsObjectPath.Substring(dmsObjectPath.IndexOf(PROCESS_SERVICES) + PROCESS_SERVICES.Length);
                            }
                            else if (dmsObjectPath.IndexOf(DATA_SERVICES) == 0)
                            {
                                dmsObjectPath = dmsObjectPath.Substring(dmsObjectPath.IndexOf(DATA_SERVICES) + DATA_SERVICES.Length);
                            }
                        }
                        else{
                            dmsObjectPath = Path.Combine(this.TargetFolder.Path, dmsObjectPath);
                        }
                    }
                    else
                    {
                        dmsObjectPath = GetNewItemPath(repositoryPath);
                    }

                    // A null path means there is no target folder, and the entity is skipped
                    // without counting as an error.
                    if (dmsObjectPath == null)
                    {
                        // Skip this item
                        continue;
                    }

                    IDMSEntity newItem = null;
                    string errorMsg;
                    int forceTransportAsFolder;
                    string replaceExistingContainer;

                    // We can use the same method for files, folders, and containers.
                    newItem = this.ManagementServersService.TransportRepositoryEntityToDMS(
                        repositoryPath,
                        this.TargetFolder.SvcID,
                        this.TargetFolder.ContainerType,
                        dmsObjectPath,
                        copyAndReplace,
                        out errorMsg,
                        out forceTransportAsFolder, out replaceExistingContainer);

                    // An error with the "1" flag means the name is already taken, and the clash
                    // rules decide what happens. Any other error stops the whole run.
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        if (replaceExistingContainer == "1")
                        {
                            TransportOverwriteAction action = this.HandleFileExistsAction(dmsObjectPath, repositoryPath);

                            // Overwrite deleted the existing item in HandleFileExistsAction, so
                            // the same path is tried again.
                            if (action == TransportOverwriteAction.Overwrite)
                            {
                                newItem = this.ManagementServersService.TransportRepositoryEntityToDMS(
                                    repositoryPath,
                                    this.TargetFolder.SvcID,
                                    this.TargetFolder.ContainerType,
                                    dmsObjectPath,
                                    copyAndReplace,
                                    out errorMsg,
                                    out forceTransportAsFolder, out replaceExistingContainer);

                                if (!String.IsNullOrEmpty(errorMsg))
                                {
                                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Error, errorMsg);
                                    log.Error(errorMsg);

                                    status = STATUS_ERROR;
                                    return;
                                }
                            }
                            else if (action != TransportOverwriteAction.KeepBoth)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Error, errorMsg);
                            log.Error(errorMsg);

                            status = STATUS_ERROR;
                            return;
                        }
                    }

                    if (newItem != null)
                    {
                        this.DMSEntities.Add(newItem);

                        // Increment count of items transported
                        this.NumberTransportedSuccessfully++;
                    }

                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Information,
                        String.Format(Resources.ProgressManagerFinishedWritingText, entity.Name));

                    log.Debug(String.Format(Resources.ProgressManagerFinishedWritingText, entity.Name));
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is thrown again so the catch below does not treat it as an item
                    // error, and DoWork sees it as Canceled.
                    throw;
                }
                catch (Exception ex)
                {
                    string msg2 = String.Format(Resources.ProgressManagerErrorWritingText, entity.Name, ex.Message);

                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Error, msg2);
                    log.Error(msg2, ex);

                    status = STATUS_ERROR;
                }
            }
        }

        /// <summary>
        /// Flattens the layout: the item goes directly under the target folder using only its file
        /// name.
        /// </summary>
        private string GetNewItemPath(string repositoryPath)
        {
            // If no target folder, the return nothing
            if (this.TargetFolder == null)
            {
                return null;
            }

            // Create a name as the default, but later the DMS service will
            // replace it with a different name if one exists.
            string repositoryName = System.IO.Path.GetFileName(repositoryPath);
            return System.IO.Path.Combine(this.TargetFolder.Path, repositoryName);
        }

        /// <summary>
        /// Uses DefaultOverwriteAction when one is set and asks the user only when it is NotSet.
        /// Cancel ends the whole run by throwing.
        /// </summary>
        private TransportOverwriteAction HandleFileExistsAction(string path, string repositoryPath)
        {
            string tempMsg = String.Format(Resources.AbstractTransportServiceItemExistsText, path);
            log.Warn(tempMsg);

            // Log that an item already exists on the server.
            this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Warning,
                String.Format(Resources.AbstractTransportServiceItemExistsText, path));

            this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Information,
                String.Format(Resources.AbstractTransportServiceDeplicateFoundText, path));

            TransportOverwriteAction action = this.DefaultOverwriteAction;
            if (action == TransportOverwriteAction.NotSet)
            {
                // Prompt for what action to do
                action = this.PromptForOverwriteAction(path);
            }

            switch (action)
            {
                case TransportOverwriteAction.Overwrite:
                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Warning,
                        String.Format(Resources.AbstractTransportServiceOverwritingText, path));

                    // The item is deleted only if the path gives an entity. Otherwise the retry
                    // may hit the clash again and fail.
                    IDMSEntity existingFile = DMSCommon.CreateFileEntity(this._container,
                        this.TargetFolder.SvcID, path, this.TargetFolder.ContainerType);

                    if (existingFile != null)
                    {
                        this.ManagementServersService.DeleteEntity(existingFile);
                    }
                    break;

                case TransportOverwriteAction.KeepBoth:
                    this.GenerateUniqueName(path, repositoryPath);
                    break;

                case TransportOverwriteAction.Skip:
                    this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Warning,
                        String.Format(Resources.AbstractTransportServiceSkippingText, path));
                    break;

                case TransportOverwriteAction.Cancel:
                    throw new OperationCanceledException();

                default:
                    throw new InvalidOperationException(
                        "Unexpected state for overwrite action: " + action);
            }

            return action;
        }
        /// <summary>
        /// Keeps trying numbered names while the server keeps reporting the "1" clash flag. These
        /// attempts never replace anything, and there is no limit on how many are made.
        /// </summary>
        private void GenerateUniqueName(string path, string repositoryPath)
        {
            // Get the file name. Then get the parent dir.
            string dir = System.IO.Path.GetDirectoryName(path);
            string name = System.IO.Path.GetFileName(path);

            // Create the unique name, starting with the first one
            string newName = String.Format(Resources.AbstractTranportServiceDuplicateNameText, name);
            this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Warning,
                String.Format(Resources.AbstractTransportServiceRenamingText,
                    path, System.IO.Path.Combine(dir, newName)));

            // The first new name uses the unnumbered format, so numbering starts at 2 for the
            // second attempt.
            int dupNumber = 2;

            // Make multiple attempts to find a new name
            string errorMsg;
            int forceTransportAsFolder;
			string replaceExistingContainer;
            IDMSEntity newItem = this.ManagementServersService.TransportRepositoryEntityToDMS(
                repositoryPath,
                this.TargetFolder.SvcID,
                this.TargetFolder.ContainerType,
                System.IO.Path.Combine(dir, newName),
                false,
                out errorMsg,
                out forceTransportAsFolder, out replaceExistingContainer);

            // An error without the clash flag ends the loop and is reported as a failure below.
            while (replaceExistingContainer == "1")
            {
                // Create a new name
                newName = String.Format(Resources.AbstractTranportServiceDuplicateName2Text, dupNumber, name);
                this.ProgressMgr.AddLogEntry(Common.Miscellaneous.LogLevel.Warning,
                    String.Format(Resources.AbstractTransportServiceRenamingText,
                        path, System.IO.Path.Combine(dir, newName)));

                // Increment for the next try
                dupNumber++;

                newItem = this.ManagementServersService.TransportRepositoryEntityToDMS(
                    repositoryPath,
                    this.TargetFolder.SvcID,
                    this.TargetFolder.ContainerType,
                    System.IO.Path.Combine(dir, newName),
                    false,
                    out errorMsg,
                    out forceTransportAsFolder, out replaceExistingContainer);
            }

            if (!String.IsNullOrEmpty(errorMsg))
            {
                throw new InvalidOperationException(errorMsg);
            }

            if (newItem != null)
            {
                this.DMSEntities.Add(newItem);

                // Increment count of items transported since this item must
                // have transported successfully
                this.NumberTransportedSuccessfully++;
            }
        }
    }
}
