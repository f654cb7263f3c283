using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using FendeVel.Unity.Common;
using Microsoft.Practices.Unity;
using FendeVel.Framework.Logging;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Miscellaneous;
using LogLevel = FendeVel.Unity.Common.Miscellaneous.LogLevel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.OverwriteDialog;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.Repository;
using System.Windows.Threading;
using System.Threading;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// The base service for transport service implemenations
    /// </summary>
    public abstract class AbstractTransportService : ITransportService
    {
        protected IFoldersService _foldersSvc;
        protected IRepositoryService _repositorySvc;
        protected IUnityContainer _container;
        
        /// <summary>
        /// The application wide action to perform if a conflict should occur on transport.
        /// </summary>
        public TransportOverwriteAction DefaultOverwriteAction { get; set; }

        /// <summary>
        /// The progress manager used to report the status of the transport.
        /// </summary>
        public ProgressManager ProgressMgr { get; private set; }

        /// <summary>
        /// Service for working with the repository
        /// </summary>
        public IManagementServersService ManagementServersService { get; set; }

        /// <summary>
        /// The Repository objects to transport
        /// </summary>
        public IList<IRepositoryEntity> Entities { get; set; }

        /// <summary>
        /// The DMS objects to transport
        /// </summary>
        public IList<FendeVel.Unity.Common.Objects.IDMSEntity> DMSEntities { get; private set; }

        /// <summary>
        /// Specifies whether or not to perform an import or an export, true indicates an import
        /// </summary>
        public bool IsImporting { get; set; }

        #region Implementation details

        private int _successfulCount;

        /// <summary>
        /// Keeps track of how many fine successfully were imported
        /// </summary>
        public int NumberTransportedSuccessfully
        {
            get { return _successfulCount; }
            set { _successfulCount = value; }
        }

        /// <summary>
        /// Constructor for the transport service
        /// </summary>
        /// <param name="reposSvc">The repository service to use for the repository to transport entities to</param>
        /// <param name="fldSvc">The service to use when interacting with the folders service</param>
        /// <param name="container">Used to activate and resolve objects</param>
        public AbstractTransportService(IRepositoryService reposSvc, IFoldersService fldSvc, IUnityContainer container)
        {
            _repositorySvc = reposSvc;
            _foldersSvc = fldSvc;
            _container = container;

            // None means no application-wide choice has been made yet, so the first conflict
            // prompts the user.
            DefaultOverwriteAction = TransportOverwriteAction.None;
            ProgressMgr = new ProgressManager();

            DMSEntities = new List<IDMSEntity>();
        }

        /// <summary>
        /// Returns the filesystem path of the given Repository Object
        /// </summary>
        /// <param name="entity">The repository object to get the filesystem path of</param>
        /// <returns>The filesystem path to a repository object on the current repository</returns> 
        protected string GetRepositoryFilesystemPath(IRepositoryEntity entity)
        {

            //step one find our object
            string path = string.Empty;
            // The repository service is resolved from the container on each call, not taken from
            // the injected _repositorySvc field.
            IRepositoryObject ro = _container.Resolve<IRepositoryService>().GetRepositoryObject(entity);
            // If the entity has no repository object, the empty string is returned.
            if (ro != null)
            {
                //step two find the pathEtc/pathRemainder
                path = ro.GetFilesystemPath();
                // The object is disposed only after its path has been read; the path string stays
                // valid after disposal.
                ro.Dispose();
            }
            return path;

        }

        /// <summary>
        /// Handles import or export of an object that already exists.  Based on user input, an item can be overwritten,
        /// renamed, or skipped.
        /// </summary>
        /// <param name="path">Path to the object that already exists</param>
        /// <returns>Returns null if skip was selected, or the same path if overwrite was selected, or a new uniqueue path if rename was selected</returns>
        protected virtual string HandleFileExistsAction(string path)
        {
            string msg;

            msg = string.Format(Resources.AbstractTransportServiceItemExistsText, path);

            //Log an entry for when the file is exported or imported    
            log.Warn(msg);
            ProgressMgr.AddLogEntry(LogLevel.Warn, string.Format(Resources.AbstractTransportServiceItemExistsText, path));
            //Log an entry for when a duplicate exists.
            ProgressMgr.AddLogEntry(LogLevel.Info, string.Format(Resources.AbstractTransportServiceDeplicateFoundText, path));
            // A default set earlier through Apply to All skips the prompt for every later conflict
            // in this service's lifetime.
            TransportOverwriteAction overwriteAction = DefaultOverwriteAction;

            if (overwriteAction == TransportOverwriteAction.None)
            {
                overwriteAction = PromptForOverwriteAction(path);
            }

            

            // Overwrite returns the same path, Rename returns a new free path in the same folder,
            // Skip returns null, and callers must treat null as "do not transport this item".
            switch (overwriteAction)
            {
                case TransportOverwriteAction.Overwrite:

                    ProgressMgr.AddLogEntry(LogLevel.Warn, string.Format(Resources.AbstractTransportServiceOverwritingText, path));
                    return path;
                case TransportOverwriteAction.Rename:
                    string renamedPath = GenerateUniqueName(path);

                    ProgressMgr.AddLogEntry(LogLevel.Warn, string.Format(Resources.AbstractTransportServiceRenamingText, path, renamedPath));

                    return renamedPath;
                case TransportOverwriteAction.Skip:

                    ProgressMgr.AddLogEntry(LogLevel.Warn, string.Format(Resources.AbstractTransportServiceSkippingText, path));

                    return null;
                // Cancel throws instead of returning, so the whole transport stops and not just
                // the current item or its children.
                case TransportOverwriteAction.Cancel:

                    //It should be noted that when Cancel is selected, then we abort the entire process.
                    //
                    // In the past if a user selected cancel, the app would drop from future file exists checks in the current
                    // item being processed.  Then the application would move on to the next entity.  The concern
                    // in doing that is that in theory there could be more work with child entities that could have
                    // a future possibility of a file exists, and their is no good way to know how "deep" we are
                    // in such a cancelation (top of bottom level of a folder hierarchy)
                    //
                    throw new OperationCanceledException();
                // Reached for None if the prompt returns it, or for any value added to the enum
                // later.
                default:
                    throw new InvalidOperationException("Unexpected state for overwrite action: " + overwriteAction);
            }
        }

        /// <summary>
        /// Prompts the user for the appropraite overwrite conflict reconcile action
        /// </summary>
        /// <param name="path">The path of the object in conflict</param>
        /// <returns>The selected overwrite action</returns>
        protected TransportOverwriteAction PromptForOverwriteAction(string path)
        {
            // The dispatcher of the progress window decides which thread may show the modal
            // dialog.
            Dispatcher uiDispatcher = ProgressMgr.ProgressUIDispatcher;

            //This method can be called on the UI Thread, or a background thread.  Take what to do
            //path based on whether or not we are on the UI thread
            //
            if (!uiDispatcher.CheckAccess())
            {
                // When called from a background thread, the call is re-entered on the UI thread
                // and blocks until the user answers.
                return (TransportOverwriteAction)uiDispatcher.Invoke(new Func<string, TransportOverwriteAction>(PromptForOverwriteAction), path);
            }

            IOverwriteDialogPresenter presenter = _container.Resolve<IOverwriteDialogPresenter>();

            presenter.Owner = ProgressMgr.ProgressUIWindow;
            presenter.Item = path.ToString();
            // The presenter is read after Show returns, which assumes Show is modal and returns
            // only once the user has chosen.
            presenter.Show();

            TransportOverwriteAction action = presenter.OverwriteAction;

            // Apply to All stores the choice as DefaultOverwriteAction, so later
            // HandleFileExistsAction calls return it without prompting.
            if (presenter.ApplyToAll)
            {
                DefaultOverwriteAction = action;
            }                       

            return action;
        }

        /// <summary>
        /// Only file existence is checked, so a renamed path may still clash with a directory of
        /// the same name.
        /// </summary>
        private string GenerateUniqueName(string path)
        {
            //Example: I have a file located at c:\foo\bar\test.txt.  Once a duplicate makes it to this code
            //the first rename should look like     c:\foo\bar\Duplicate File - test.txt
            //
            // Any subsequent renames should look like     c:\foo\bar\Duplicate File - 2 - test.txt, etc
            FileInfo fileInfo = new FileInfo(path);

            string pathBase = fileInfo.Name;
            string renamedPath = string.Format(Resources.AbstractTranportServiceDuplicateNameText, fileInfo.Name);
            int index = 2;

            // The loop tries the first name without a number, then the numbered names from 2
            // upward, stopping at the first name that is not a file. For example, with test.txt
            // and both earlier names taken, it ends at the index 3 form.
            while (System.IO.File.Exists(fileInfo.DirectoryName.TrimEnd('\\') + "\\" + renamedPath))
            {
                renamedPath = string.Format(Resources.AbstractTranportServiceDuplicateName2Text, index, pathBase);

                index++;
            }

            // The trailing backslash is trimmed so a root folder such as c:\ does not produce a
            // doubled separator.
            return fileInfo.DirectoryName.TrimEnd('\\') + "\\" + renamedPath;
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public virtual void Dispose()
        {
        }

        #endregion Implementation details

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    }
}
