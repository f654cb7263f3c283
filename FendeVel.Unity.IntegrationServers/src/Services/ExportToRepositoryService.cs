/*
 * Copies a list of DMS entities into a repository folder on a background thread and reports the
 * outcome. ExportToRepository starts a BackgroundWorker whose DoWork handler passes Entities and
 * TargetFolder to TransportToRepository. For each item, GetCombinedFilesystemPath builds a
 * destination path and ManagementServersService writes the item there. A failed item marks the run
 * as an error, but the loop goes on to the next item. A cancellation request seen through
 * ProgressMgr stops the loop and unwinds to DoWork. DoWork turns the outcome into a
 * TransportOperationResult and a matching message, then hands the result to
 * ExportToRepositoryComplete subscribers.
 */
namespace FendeVel.Unity.IntegrationServers.Services
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.ComponentModel;
    using System.Collections.Generic;

    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Miscellaneous;
    using LogLevel = FendeVel.Unity.Common.Miscellaneous.LogLevel;

    using Microsoft.Practices.Unity;
    using FendeVel.Framework.Logging;

    public class ExportToRepositoryService : AbstractTransportService
    {
        #region Fields

        /// <summary>
        /// The logger is named after the declaring type's namespace, not the full type name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        #endregion

        #region Constructors

        // ReSharper disable UnusedMemberInSuper.Global
		/// <summary>
		/// Creates a new ExportToRepositoryService instance
        /// </summary>
        /// <param name="reposSvc"> Repository service to be used </param>
        /// <param name="fldSvc"> Folder service to be used </param>
        /// <param name="container"> Container to be used </param>
        public ExportToRepositoryService (IRepositoryService reposSvc, IFoldersService fldSvc, IUnityContainer container)
            : base (reposSvc, fldSvc, container)
        {
            // In DoWork, IsImporting only chooses between import and export wording in messages;
            // false picks the export texts.
            IsImporting = false;
        }

        // ReSharper restore UnusedMemberInSuper.Global
        #endregion

        #region Public properties

        public IRepositoryEntity TargetFolder { get; set; }
        /// <summary>
        /// Entities is read on the worker thread, so set it and TargetFolder before calling
        /// ExportToRepository. If it is null, Entities.Count throws and the run ends as Fail.
        /// </summary>
        public IList<IDMSEntity> Entities { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Run in background
        /// </summary>
        public BackgroundWorker ExportToRepository()
        {
            // The work itself checks ProgressMgr.CancelRequested to notice cancellation.
            BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true};

            // This handler is attached before RunWorkerAsync, so it is in place before the work
            // can finish. Its e.Result carries the TransportOperationResult set at the end of
            // DoWork.
            worker.RunWorkerCompleted += 
                (sender, e) =>
                {
                    if (ExportToRepositoryComplete != null)
                    {
                        ExportToRepositoryComplete(this, e);
                    }
                };

            // DoWork runs on a thread-pool thread, so everything it touches through ProgressMgr is
            // reached from that thread.
            worker.DoWork += new DoWorkEventHandler(ExportToRepository_DoWork);
            worker.RunWorkerAsync();

            return worker;
        }

        private void ExportToRepository_DoWork(object sender, DoWorkEventArgs e)
        {
            int operationStatus = STATUS_OK;
            TransportOperationResult transportOperationResult = TransportOperationResult.Success;
            string resultMessageTemplate;

            try
            {
                ProgressMgr.ReportProgress(-1, Properties.Resources.ProgressManagerReadingObjectsText);
                // Sets a progress range of 0 to 100, spread over one counter step per entity.
                ProgressMgr.InitializeItemCounter(0, 100, Entities.Count);

                TransportToRepository(Entities, TargetFolder, out operationStatus);

                // A single failed item turns the whole run into Error, even if other items were
                // written. Fail is kept for exceptions that escape TransportToRepository.
                if (operationStatus != STATUS_OK)
                    transportOperationResult = TransportOperationResult.Error;
            }
            catch (OperationCanceledException)
            {
                // The cancel thrown in TransportToRepository or GetCombinedFilesystemPath ends up
                // here.
                transportOperationResult = TransportOperationResult.Canceled;
            }
            catch (Exception ex)
            {
                // The chosen template gets ex.Message as its argument.
                string baseMsg = Properties.Resources.ImportFromRepositoryServiceErrorText;

                if (!IsImporting)
                {
                    baseMsg = Properties.Resources.ExportToRepositoryServiceErrorText;
                }

                string msg = String.Format(baseMsg, ex.Message);
                ProgressMgr.AddLogEntry(LogLevel.Normal, msg);
                log.Error(msg, ex);

                transportOperationResult = TransportOperationResult.Fail;
            }
            
            // Fail, and any other value, falls through to the final branch and gets the aborted
            // wording.
            if (transportOperationResult == TransportOperationResult.Success)
            {
                if (IsImporting)
                {
                    resultMessageTemplate = Properties.Resources.ImportFromRepositoryServiceSuccessResultText;
                }
                else
                {
                    resultMessageTemplate = Properties.Resources.ExportToRepositoryServiceSuccessResultText;
                }
            }
            else if (transportOperationResult == TransportOperationResult.Canceled)
            {
                if (IsImporting)
                {
                    resultMessageTemplate = Properties.Resources.ImportFromRepositoryServiceCancelResultText;
                }
                else
                {
                    resultMessageTemplate = Properties.Resources.ExportToRepositoryServiceCancelResultText;
                }
            }
            else if (transportOperationResult == TransportOperationResult.Error)
            {
                if (IsImporting)
                {
                    resultMessageTemplate = Properties.Resources.ImportFromRepositoryServiceErrorResultText;
                }
                else
                {
                    resultMessageTemplate = Properties.Resources.ExportToRepositoryServiceErrorResultText;
                }
            }
            else
            {
                if (IsImporting)
                {
                    resultMessageTemplate = Properties.Resources.ImportFromReposiotyrServiceAbortedResultText;
                }
                else
                {
                    resultMessageTemplate = Properties.Resources.ExportToReposiotyrServiceAbortedResultText;
                }
            }

            // Log the final result
            ProgressMgr.AddLogEntry(LogLevel.Detailed, resultMessageTemplate);
            // Progress is set to 100 for every outcome, including cancel and failure.
            ProgressMgr.ReportProgress(100, resultMessageTemplate);

            // Stored for BackgroundWorker to pass into RunWorkerCompleted.
            e.Result = transportOperationResult;
        }

        /// <summary>
        /// status begins as OK and becomes ERROR when any item fails. Only cancellation leaves the
        /// loop early.
        /// </summary>
        private void TransportToRepository(IList<IDMSEntity> items, IRepositoryEntity parentFolder, out int status)
        {
            // Assume OK above
            status = STATUS_OK;

            // Confirm service association
            if (ManagementServersService == null)
            {
                // Without a management service nothing is written, and DoWork reports Error.
                status = STATUS_ERROR;
                return;
            }

            foreach (IDMSEntity item in items)
            {
                try
                {
                    // Handle cancel requested
                    if (ProgressMgr.CancelRequested)
                    {
                        // This is thrown inside the try, but the catch below rethrows it, so it
                        // leaves the loop.
                        throw new OperationCanceledException();
                    }

                    // Log the start of this item
                    ProgressMgr.AddLogEntry(LogLevel.Detailed, string.Format(Properties.Resources.ProgressManagerStartReadingText, item.Name));
                    // The current index, total count, name and path fill the incremental progress
                    // template.
                    ProgressMgr.IncrementProgress(string.Format(Properties.Resources.ProgressManagerIncrementalText, ProgressMgr.CurrentItemIndex, ProgressMgr.TotalItemCount, item.Name, item.Path));

                    string fileDest = GetCombinedFilesystemPath(TargetFolder, item);
                    // A null destination skips the item. It is neither counted as transported nor
                    // flagged as an error.
                    if (fileDest == null)
                        continue;

                    // Write entity from DMS to repository
                    string errorText;

                    // A non-empty errorText is the only failure signal from this call that does
                    // not come from an exception.
                    ManagementServersService.TransportDMSEntityToRepository(item, fileDest, out errorText);

                    if (!String.IsNullOrEmpty(errorText))
                    {
                        ProgressMgr.AddLogEntry(LogLevel.Normal, errorText);
                        log.Error(errorText);
                        status = STATUS_ERROR;
                    }
                    else
                    {
                        // Only items written without error text are counted.
                        NumberTransportedSuccessfully += 1;
                        ProgressMgr.AddLogEntry(
                            LogLevel.Detailed,
                            string.Format(Properties.Resources.ProgressManagerFinishedWritingText, item.Name));

                        // log to Log File
                        log.Debug(
                            string.Format(
                                Properties.Resources.ProgressManagerFinishedWritingText, 
                                item.Name));
                    }
                }
                catch (OperationCanceledException)
                {
                    // Rethrown so the general catch below does not log cancellation as a per-item
                    // error and carry on.
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other exception is logged against this item, marks the status as ERROR,
                    // and the loop moves on to the next item.
                    string message = string.Format(Properties.Resources.ProgressManagerErrorWritingText, item.Name, ex.Message);
                    ProgressMgr.AddLogEntry(LogLevel.Normal, message);
                    log.Error(message, ex);
                    status = STATUS_ERROR;
                }
            }
        }

        /// <summary>
        /// Checks for cancellation before touching the file system, so this also works as a cancel
        /// point.
        /// </summary>
        private string GetCombinedFilesystemPath(IRepositoryEntity folder, IDMSEntity item)
        {
            if (ProgressMgr.CancelRequested)
            {
                throw new OperationCanceledException();
            }

            string fileDest = GetRepositoryFilesystemPath(folder);
            var srcFile = new FileInfo(item.Path);
            // Only the file name of item.Path is kept. For example, folder "C:\Repo\Docs\" and
            // item "D:\work\a.txt" give "C:\Repo\Docs\a.txt". TrimEnd drops every trailing
            // backslash, so exactly one separator is added.
            fileDest = fileDest.TrimEnd('\\') + @"\" + srcFile.Name;

            if (File.Exists(fileDest))
            {
                // When the file already exists, whatever HandleFileExistsAction returns is used as
                // the destination. A null return leads the caller to skip the item.
                fileDest = HandleFileExistsAction(fileDest);
            }

            return fileDest;
        }

        #endregion

        #region Static Fields

        /// <summary>
        /// Status codes are compared by value against the out status from TransportToRepository.
        /// </summary>
        private static int STATUS_OK = 0;
        private static int STATUS_WARN = 1;
        private static int STATUS_ERROR = 2;

        #endregion

        #region Events

        /// <summary>
        /// Raised from the worker's RunWorkerCompleted handler, with the worker's completion
        /// arguments passed through unchanged.
        /// </summary>
        public event System.ComponentModel.RunWorkerCompletedEventHandler ExportToRepositoryComplete;

        #endregion
    }
}
