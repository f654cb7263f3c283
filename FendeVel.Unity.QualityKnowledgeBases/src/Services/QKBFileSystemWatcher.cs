using System;
using System.Collections.Generic;
using System.IO;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using System.Windows;
using System.Reflection;
using RenamedEventArgs = System.IO.RenamedEventArgs;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
	/// <summary>
	/// Monitors the QKB file alterations.
	/// </summary>
	public class QKBFileSystemWatcher : IDisposable
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="QKBFileSystemWatcher"/> class.
		/// </summary>
		/// <param name="aggregator">Event aggregator.</param>
        /// <param name="svcMsg">Message box service.</param>
        /// <param name="svcLocale">Locale service.</param>
        /// <param name="localeCache">The dictionary of IQKBLocale.</param>
        public QKBFileSystemWatcher(IEventAggregator aggregator, IMessageBoxService svcMsg, QKBLocaleService svcLocale, IDictionary<string, IQKBLocale> localeCache)
		{
            this.aggregator = aggregator;
            this.svcMsg = svcMsg;
            this.svcLocale = svcLocale;
            this.localeCache = localeCache;

            this.fileWatchers = new List<FileSystemWatcher>();

            // Both subscriptions are released in Dispose; without that the aggregator keeps this
            // instance alive.
            this.aggregator.GetEvent<PreviewQKBImportedEvent>().Subscribe(OnPreviewQKBImported);
            this.aggregator.GetEvent<QKBImportedEvent>().Subscribe(OnQKBImported);
		}

		#endregion

		#region Private fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        /// <summary>
        /// One watcher is made per pattern, because a FileSystemWatcher holds a single filter.
        /// </summary>
        private IList<string> FILTERS = new List<string>() { "*.qkb", "*.qkv", "*.bfd", "*.bfv", "*.lck" };

		private IDMSQKB qkb;
		private IList<FileSystemWatcher> fileWatchers;
        private FileSystemWatcher folderWatchers;
		private IEventAggregator aggregator;
		private IMessageBoxService svcMsg;
        private QKBLocaleService svcLocale;
        private IDictionary<string, IQKBLocale> localeCache;

		#endregion

		#region Public properties

		/// <summary>
		/// Gets or sets the QKB monitored.
		/// </summary>
		/// <value>The QKB.</value>
		public IDMSQKB QKB
		{
			get { return this.qkb; }

			set
			{
				// Watchers are cleared whenever a QKB was set, so LoadWatcher never adds a second
				// set.
				if (this.qkb != null)
				{
					// ClearWatchers also sets qkb to null, which the next line overwrites.
					this.ClearWatchers();
				}

				this.qkb = value;

				if (this.qkb != null)
				{
					this.LoadWatcher();
				}
			}
		}

		#endregion

		#region Private methods

        /// <summary>
        /// Loads a new file watcher.
        /// </summary>
        private void LoadWatcher()
        {
            string folderFullPath = this.qkb.Path;
            DirectoryInfo folder = new DirectoryInfo(folderFullPath);
            var parentFolder = folder.Parent;
            if (parentFolder != null && parentFolder.Exists)
            {
                // Watch whether the qkb folder itself has been modified
                try
                {
                    // Deleting or renaming the QKB folder raises no event from watchers placed
                    // inside it, so its parent folder is watched for directory-name changes.
                    this.folderWatchers = new FileSystemWatcher(parentFolder.FullName);
                    this.folderWatchers.NotifyFilter = NotifyFilters.DirectoryName;
                    this.folderWatchers.Deleted += OnQKBFolderDeleted;
                    this.folderWatchers.Renamed += OnQKBFolderRenamed;

                    this.folderWatchers.EnableRaisingEvents = true;
                }
                catch (Exception)
                {
                    log.ErrorFormat("Failure occurs while creating file watchers for the {0} QKB.", this.qkb.Name);
                }
            }

            // Content watchers are only made when the folder exists; a missing folder leaves the
            // QKB set with no file watchers.
            if (folder != null && folder.Exists)
            {
                // Watch the content of the qkb folder.
                foreach (string filter in FILTERS)
                {
                    try
                    {
                        FileSystemWatcher watcher = new FileSystemWatcher(folderFullPath, filter);
                        // Subdirectories are included so entity files below the QKB root are
                        // reported as well.
                        watcher.IncludeSubdirectories = true;
                        watcher.Deleted += OnDeleted;
                        watcher.Created += OnCreated;
                        watcher.Renamed += OnRenamed;

                        watcher.EnableRaisingEvents = true;

                        this.fileWatchers.Add(watcher);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Failure occurs while creating file watchers for the {0} QKB. Exception - {1}", this.qkb.Name, ex);
                    }
                }

                if (this.fileWatchers != null && this.fileWatchers.Count > 0)
                {
                    log.InfoFormat("Initial file watchers for the {0} QKB.", this.qkb.Name);
                }
            }
        }

		private void OnPreviewQKBImported(IDMSQKB qkbToImport)
		{
			// The QKB about to be imported stops being watched, so files written during the import
			// raise no events.
			if (this.QKB != null && this.QKB.Equals(qkbToImport))
			{
				this.QKB = null;
			}
		}

		private void OnQKBImported(QKBImportedEventArgs args)
		{
			this.QKB = args.QKB;
		}

        /// <summary>
        /// The QKB folder deleted handler.
        /// When the qkb folder may be deleted or moved to another place out of the scope of the monitoring,
        /// no event will be raised for the file system watchers and the qkb folder information becomes
        /// incorrect. Thus when the qkb folder is suspected of missing, the damaged qkb folder handler should
        /// be invoked and the qkb folder information should be refreshed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.IO.FileSystemEventArgs"/> instance containing the event data.</param>
        private void OnQKBFolderDeleted(object sender, FileSystemEventArgs e)
        {
            // FileSystemWatcher events come on a thread-pool thread; QKB may already be null after
            // ClearWatchers, so it is read once and checked.
            IDMSQKB current = this.QKB;
            if (current != null && e.FullPath == current.Path)
            {
                this.OnQKBFolderDamaged();
            }
        }

        /// <summary>
        /// The QKB folder renamed handler.
        /// When the qkb folder may be renamed, no event will be raised for the file system watchers and the qkb
        /// folder information becomes incorrect. Thus when the qkb folder is suspected of missing, the damaged
        /// qkb folder handler should be invoked and the qkb folder information should be refreshed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.IO.RenamedEventArgs"/> instance containing the event data.</param>
        private void OnQKBFolderRenamed(object sender, RenamedEventArgs e)
        {
            IDMSQKB current = this.QKB;
            if (current != null && e.OldFullPath == current.Path)
            {
                this.OnQKBFolderDamaged();
            }
        }

        private void OnQKBFolderDamaged()
        {
            // The dialog is shown before publishing, so the event is raised only after the user
            // closes it.
            this.svcMsg.Show(Resources.QKBFolderDamagedMsgContent, Resources.QKBFolderDamagedMsgTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            // Subscribers are told the QKB changed so they can reload its folder information.
            this.aggregator.GetEvent<QKBModifiedEvent>().Publish(this.QKB);
        }

		#region Handlers of the file operations

		private void OnCreated(object sender, FileSystemEventArgs e)
		{
			// The file might not be created because of:
			// 1. Application mkdir the folder for a new QKB
			// 2. TempWorkingDirectory created for every operation
			// 3. Some files are extracted from the .zip.tmp in the TempWorkingDirectory
			// If the category file is created, the qkb content can block the progress. So it's denied to double operation.
			if (QKBPhysicalFileHelper.IsVaultFile(e.Name) && e.Name.Contains(".lck"))
			{
				this.PublishEvent<QKBEntityLockedEvent>(CreateNewEvent(e), false);
			}
		}

        private static FileSystemEventArgs CreateNewEvent(FileSystemEventArgs e)
        {
            // Non-lock paths pass through unchanged.
            if (!e.Name.EndsWith(".lck"))
            {
                return e;
            }
            FileInfo info = new FileInfo(e.FullPath);
            // The .lck suffix is stripped so the event names the locked entity, e.g. "a.bfd.lck"
            // becomes "a.bfd" in the same folder.
            return new FileSystemEventArgs(WatcherChangeTypes.Changed, info.Directory.FullName, info.Name.Remove(info.Name.Length - ".lck".Length));
        }

		private void OnDeleted(object sender, FileSystemEventArgs e)
		{
			// The file might not be deleted because of:
			// 1. TempWorkingDirectory deleted for every operation
			if (QKBPhysicalFileHelper.IsVaultFile(e.Name) && e.Name.Contains(".lck"))
			{
				this.PublishEvent<QKBEntityUnlockedEvent>(CreateNewEvent(e), false);
			}
		}

		private void OnRenamed(object sender, RenamedEventArgs e)
		{
			// Renames still queued after the watchers were cleared are ignored.
			if (this.QKB == null) return;

			// No topic holder operation.
			if (QKBPhysicalFileHelper.IsVaultFile(e.Name) && QKBPhysicalFileHelper.IsVaultFile(e.OldName))
			{
				// The entity keeps its old path so listeners can match it; its type and locale are
				// taken from the new path, which exists by now.
				this.aggregator.GetEvent<QKBEntityFileRenamedEvent>().Publish(new FileRenamedEventArgs(this.PopulateFileFromPath(e.OldFullPath, e.FullPath), e.FullPath));
			}
			else if (QKBPhysicalFileHelper.IsVaultFile(e.OldName) && !QKBPhysicalFileHelper.IsVaultFile(e.Name))
			{
				// Renaming out of the vault is reported as a delete, and renaming into it as an
				// add, both built from the QKB root path and the relative name.
				FileSystemEventArgs temp = new FileSystemEventArgs(WatcherChangeTypes.Deleted, qkb.Path, e.OldName);
				this.PublishEvent<QKBEntityDeletedEvent>(temp, true);
			}
			else if (!QKBPhysicalFileHelper.IsVaultFile(e.OldName) && QKBPhysicalFileHelper.IsVaultFile(e.Name))
			{
				FileSystemEventArgs temp = new FileSystemEventArgs(WatcherChangeTypes.Created, qkb.Path, e.Name);
				this.PublishEvent<QKBEntityAddedEvent>(temp, true);
			}
		}

        private IQKBFileEntity PopulateFileFromPath(string fullpath, bool needLocale)
        {
            IQKBLocale locale = null;

            // The non-short-circuit & means File.Exists runs even when no locale is needed.
            if (File.Exists(fullpath) & needLocale)
            {
                string localeISOName = PopulateLocaleISO(fullpath);
                string localeId = QKBLocale.GetID(this.QKB, localeISOName);

                // A locale not in the cache leaves the entity with a null locale.
                locale = this.localeCache.ContainsKey(localeId) ? this.localeCache[localeId] : null;
            }

            return new QKBFileEntity(QKBPhysicalFileHelper.GetEntityType(fullpath), fullpath, locale);
        }

        private IQKBFileEntity PopulateFileFromPath(string oldPath, string newPath)
        {
            IQKBLocale locale = null;

            if (File.Exists(newPath))
            {
                string localeISOName = PopulateLocaleISO(newPath);
                string localeId = QKBLocale.GetID(this.QKB, localeISOName);

                locale = this.localeCache.ContainsKey(localeId) ? this.localeCache[localeId] : null;
            }

            return new QKBFileEntity(QKBPhysicalFileHelper.GetEntityType(newPath), oldPath, locale);
        }

		private string PopulateLocaleISO(string fullpath)
		{
			FileInfo fi = new FileInfo(fullpath);
			return this.svcLocale.GetLocaleISONameFor(fi.Name);
		}

		private void PublishEvent<T>(FileSystemEventArgs e, bool needLocale) where T : CompositePresentationEvent<IQKBEntity>
		{
			// No event is published once the QKB has been cleared.
			if (this.QKB != null)
				this.aggregator.GetEvent<T>().Publish(this.PopulateFileFromPath(e.FullPath, needLocale));
		}

		#endregion

        /// <summary>
		/// Clears the file watchers.
		/// The watchers are stopped and disposed.
		/// </summary>
		public void ClearWatchers()
		{
            if (this.qkb != null)
            {
                log.InfoFormat("Dispose file watchers for the {0} QKB.", this.qkb.Name);
            }

			// qkb is cleared before the handlers are detached, so events already in flight see a
			// null QKB.
			this.qkb = null;
            // The handlers are detached and the watchers are stopped and disposed.
            foreach (FileSystemWatcher watcher in this.fileWatchers)
            {
                watcher.EnableRaisingEvents = false;
                watcher.Deleted -= this.OnDeleted;
                watcher.Created -= this.OnCreated;
                watcher.Renamed -= this.OnRenamed;
                watcher.Dispose();
            }
            this.fileWatchers.Clear();

            if (this.folderWatchers != null)
            {
                this.folderWatchers.EnableRaisingEvents = false;
                this.folderWatchers.Deleted -= OnQKBFolderDeleted;
                this.folderWatchers.Renamed -= OnQKBFolderRenamed;
                this.folderWatchers.Dispose();
            }
            this.folderWatchers = null;
        }
        #endregion

        #region IDisposable members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.ClearWatchers();

            this.aggregator.GetEvent<PreviewQKBImportedEvent>().Unsubscribe(this.OnPreviewQKBImported);
            this.aggregator.GetEvent<QKBImportedEvent>().Unsubscribe(this.OnQKBImported);
        }

        #endregion
    }
}
