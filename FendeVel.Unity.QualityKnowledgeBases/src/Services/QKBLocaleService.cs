/*
 * Manages one currently open quality knowledge base through the BlueFusionPP Qkb singleton:
 * opening, unloading, reloading and saving it, and sending per-locale queries and edits to one
 * QKBLocaleServiceImpl per locale. Most public operations take the static mutex and check through
 * IsLocaleAvailable or IsLocaleBelong that the locale belongs to the current QKB and is licensed.
 * They then call the locale's service from GetLocaleService, which builds services from the root
 * down along the parent chain. Most failures are logged and shown through the error service, and
 * an empty or null result is returned; AddDataType, Delete of a data type and the first step of
 * LoadLocales rethrow instead. Dirty sources, locked IDs, not-yet-saved IDs, error logs and
 * services are dropped on unload, while the locale and locale-tree caches survive it, and state
 * changes are announced through the event aggregator.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Framework.Logging;
using FendeVel.QKB;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Visuals;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using FendeVel.Unity.DotNetBlueFusion;
using System.Windows.Media;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    public partial class QKBLocaleService : IQKBLocaleService, IDisposable
    {
        public const string LOCALHOST = "127.0.0.1";
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace); //use namespace here, otherwise it might invoke static member in superclass

        #region FIELD

        /// <summary>
        /// Used only to resolve IVisualsManager when listing the entities open in editors.
        /// </summary>
        private IUnityContainer container;
        private IMessageBoxService svcMsg;
        private IQKBIconService svcIcon;
        private IEventAggregator aggregator;
        private IQKBErrorService svcError;
        /// <summary>
        /// Backing field of CurrentQKB; it is assigned only inside that property's setter, but
        /// IsLocaleAvailable and the dirty handlers read it directly.
        /// </summary>
        private IDMSQKB currentQKB;
        /// <summary>
        /// Handed to every QKBLocaleServiceImpl and used by the library-info lookups; when null,
        /// GetLocaleISONameFor and GetLocaleDescriptionFor return empty strings. UnloadQKB disposes
        /// it and sets it back to null.
        /// </summary>
        private ISession session;

        //cache
        private IDictionary<string, QKBLocaleServiceImpl> serviceCache;
        /// <summary>
        /// Maps a QKB ID to the root locales of its locale tree, built once by LoadLocales.
        /// ClearCaches does not touch it; only ClearLocalesCache removes an entry, so a reopened
        /// QKB reuses its earlier tree.
        /// </summary>
        private Dictionary<string, IList<IQKBLocale>> dicILocaleTreeCache = new Dictionary<string, IList<IQKBLocale>>();
        /// <summary>
        /// Maps a locale ID (from QKBLocale.GetID of a QKB and an ISO name) to the locale object.
        /// The same dictionary instance is given to the file watcher and to every locale service.
        /// It holds locales of any QKB and is not emptied on unload.
        /// </summary>
        private IDictionary<string, IQKBLocale> localeCache;
        /// <summary>
        /// IDs of entities locked through LockEntity, kept free of duplicates. The same list is
        /// passed to each locale service and is emptied by ClearCaches.
        /// </summary>
        private IList<string> lockedEntityIDList;
        //To improve the performance, record QKB level Dirty settings(example: when load successfully, destroy, save, dirty on Rules and preffix)
        private IDictionary<QKBDirtySource, bool> dirtySources;
        /// <summary>
        /// IDs of definitions created by AddDefinition or Duplicate that have not been written yet.
        /// ExistsOnDisk reports false for them, Save clears the list, and a successful Delete drops
        /// its entry.
        /// </summary>
        private IList<string> notSavedOnDiskEntityIDList;

        /// <summary>
        /// Load errors gathered as locale services are created, one ErrorLog per locale whose
        /// service reported non-blank error text. It is internal, so other types in the assembly
        /// can read it, and it is emptied on unload.
        /// </summary>
        internal IList<ErrorLog> qkbErrorLogs;

        /// <summary>
        /// Watches the files of the current QKB. Its QKB property follows CurrentQKB, is set to
        /// null while unloading, and is attached again after a successful reload.
        /// </summary>
        private QKBFileSystemWatcher filesWatcher;

        #endregion

        #region PUB VARIABLE

        /// <summary>
        /// Lock object for every engine call and cache update. It is static, so all instances of
        /// this service share one lock. Monitor locks are re-entrant on the same thread, which lets
        /// nested calls such as Save into ReloadQKB into UnloadQKB take it again without blocking.
        /// </summary>
        private static byte[] mutex = new byte[0];

        #endregion

        #region CONSTRUCTOR & DESTRUCTOR

        /// <summary>
        /// Keeps the injected services, creates empty caches, subscribes to QKB events and starts
        /// the file watcher over the shared locale cache. No QKB is loaded until OpenQKB is called.
        /// </summary>
        public QKBLocaleService(IUnityContainer container, IEventAggregator aggregator, IMessageBoxService svcMsg, IQKBErrorService svcError, IQKBIconService svcIcon)
        {
            this.container = container;
            this.aggregator = aggregator;
            this.svcMsg = svcMsg;
            this.svcIcon = svcIcon;
            this.svcError = svcError;

            // One locale service per locale ID, created lazily by GetLocaleService and disposed in
            // ClearServiceCache.
            serviceCache = new Dictionary<string, QKBLocaleServiceImpl>();
            localeCache = new Dictionary<string, IQKBLocale>();
            lockedEntityIDList = new List<string>();
            dirtySources = new Dictionary<QKBDirtySource, bool>();
            notSavedOnDiskEntityIDList = new List<string>();
            qkbErrorLogs = new List<ErrorLog>();

            //Subscribe QKB Modified & Deleted Events
            this.aggregator.GetEvent<QKBModifiedEvent>().Subscribe(OnQKBModified, ThreadOption.UIThread);
            // Like the modified subscription above, the deleted and dirty-changed handlers are
            // dispatched on the UI thread, so they run serially with other UI-thread work.
            this.aggregator.GetEvent<QKBDeletedEvent>().Subscribe(OnQKBDeleted, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Subscribe(OnQKBEntityDirtyChanged, ThreadOption.UIThread);

            // The watcher gets the same localeCache instance, so locales added later by
            // LoadLocales or GetLocaleService are visible to it.
            filesWatcher = new QKBFileSystemWatcher(this.aggregator, this.svcMsg, this, localeCache);
        }

        /// <summary>
        /// A deleted QKB first gets the same handling as a modified one. Only when its ID matches
        /// the open QKB is the current QKB cleared, which makes the setter unload it.
        /// </summary>
        private void OnQKBDeleted(IDMSQKB payload)
        {
            OnQKBModified(payload);

            //If current qkb has been deleted, we need clean loaded qkb
            if (IsCurrentQKB(payload))
            {
                // Setting null goes through the setter, which calls UnloadQKB for the old value
                // and detaches the file watcher.
                CurrentQKB = null;
            }
        }


        private void OnQKBModified(IDMSQKB payload)
        {

        }

        /// <summary>
        /// Compares by ID, not by reference, so a different object for the same QKB still counts as
        /// current; it is false when either side is null.
        /// </summary>
        private bool IsCurrentQKB(IDMSQKB qkb)
        {
            return currentQKB != null
                    && qkb != null
                    && currentQKB.ID == qkb.ID;
        }

        //Refresh Current QKB/Locale Dirty status at QKB level
        private void OnQKBEntityDirtyChanged(EntityDirtyChangedEventArgs args)
        {
            // Upserts the flag for this source: each source keeps only its latest state. For
            // example, Rules set dirty and then clean leaves a false entry rather than removing
            // it.
            if (dirtySources.ContainsKey(args.Source))
            {
                dirtySources[args.Source] = args.IsDirty;
            }
            else
            {
                dirtySources.Add(args.Source, args.IsDirty);
            }

            if (CurrentQKB != null)
            {
                // The event carries the QKB, not the flag; listeners can read IsCurrentQKBDirty,
                // which is true if any source is still dirty.
                aggregator.GetEvent<QKBDirtyChangedEvent>().Publish(CurrentQKB);
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// The open QKB. Assigning a different value unloads the previous one first, under the
        /// mutex, and then points the file watcher at the new one.
        /// </summary>
        public IDMSQKB CurrentQKB
        {
            get
            { return currentQKB; }
            private set
            {
                // Reassigning the same instance does nothing. While no QKB is open, any
                // assignment, even null, enters and resets the watcher. A different instance,
                // including one with the same ID, unloads the old one.
                if (currentQKB == null
                     || currentQKB != value)
                {
                    // UnloadQKB runs while currentQKB still holds the old value, so its events
                    // carry the QKB being left.
                    lock (mutex)
                    {
                        //Check CurrentQbk is null
                        if (currentQKB != null)
                        {
                            //Publish QKBPreviewReleased Event
                            //Clear Cache and Release QKB from BlueFusionPP
                            UnloadQKB();
                        }

                        currentQKB = value;
                        filesWatcher.QKB = currentQKB;
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as one recorded source is dirty; with no sources recorded, for example
        /// right after load or save, it is false.
        /// </summary>
        public bool IsCurrentQKBDirty
        { get { return dirtySources.Values.Contains(true); } }

        public bool IsCurrentQKBAdminDirty
        {
            get
            {
                // A source that never reported counts as clean, so this is false until an Admin
                // dirty-change event arrives.
                return (dirtySources.ContainsKey(QKBDirtySource.Admin)
                        && dirtySources[QKBDirtySource.Admin]);
            }
        }
        #endregion

        #region METHOD
        /// <summary>
        /// Without an open QKB or an engine instance, no library can be loaded, so the engine is
        /// not asked.
        /// </summary>
        public bool IsLibraryLoaded(string fileShortName)
        {
            if (CurrentQKB == null
                 || !Qkb.InstanceExists())
            {
                return false;
            }

            return Qkb.Instance().LibraryIsLoaded(fileShortName);
        }

       
        /// <summary>
        /// Only the not-saved list is consulted, so any entity whose ID was never recorded,
        /// including files and data types, counts as existing on disk. The entity must not be null.
        /// </summary>
        public bool ExistsOnDisk(IQKBEntity entity)
        {
            return !notSavedOnDiskEntityIDList.Contains(entity.ID);
        }

        /// <summary>
        /// Rebuilds the whole list from the open editors on each read.
        /// </summary>
        public int OpenedQBKEntitiesCount
        {
            get
            {
                return OpenedQBKEntities.Count;
            }
        }

        public IList<IQKBEntity> OpenedQBKEntities
        {
            get
            {
                // Open entities are taken from the editors whose entity is a QKB entity, so this
                // reflects the views, not the loaded data.
                IList<IVisualPresenter> visuals = container.Resolve<IVisualsManager>().Visuals;
                // No visual manager list means no open entities, so an empty list is returned
                // rather than null.
                if (visuals == null)
                {
                    return new List<IQKBEntity>();
                }

                // Only editor presenters are kept, then only their entities that are QKB entities;
                // other visuals and non-QKB entities are dropped.
                return visuals.OfType<FendeVel.Unity.Common.Editor.IEditorPresenter>().Select(e => e.Entity).OfType<IQKBEntity>().ToList();
            }
        }

        /// <summary>
        /// Only the current QKB counts as opened, compared by ID.
        /// </summary>
        public bool IsOpened(IDMSQKB qkb)
        {
            return IsCurrentQKB(qkb);
        }


        /// <summary>
        /// Switches to the given QKB and returns the outcome of LoadQKB.
        /// </summary>
        public bool OpenQKB(IDMSQKB qkb)
        {
            // The target is reset before the switch so that it starts from a fresh state.
            qkb.Reset();
            //Check BlueFusion.QKb Instance whether exist
            if (Qkb.InstanceExists())
            {
                // Any engine instance is released before the setter runs, so the setter's
                // UnloadQKB for the previous QKB may find no instance. It then skips the release
                // events and the session disposal.
                Qkb.Instance().Release();
            }
            CurrentQKB = qkb;
            return LoadQKB();
        }
       
        /// <summary>
        /// Does nothing when no QKB is open. Otherwise it unloads through the setter and then
        /// refreshes whether another process holds the file.
        /// </summary>
        public void CloseQKB()
        {
            if (CurrentQKB != null)
            {
                IDMSQKB cur = CurrentQKB;
                // The reference is kept in cur because the setter call clears CurrentQKB and
                // unloads the engine data.
                CurrentQKB = null;

                // The lock state is compared before and after IsLockedByAnotherProcess is
                // refreshed. QKBLockChangedEvent is published only when IsLocked reads differently
                // afterwards.
                bool islocked = cur.IsLocked;
                cur.IsLockedByAnotherProcess = IsLockedByAnotherProcess(cur);
                if (islocked != cur.IsLocked)
                {
                    aggregator.GetEvent<QKBLockChangedEvent>().Publish(cur);
                }
            }
        }


        /// <summary>
        /// Drops state that belongs to the loaded QKB and disposes all locale services. localeCache
        /// and the locale-tree cache are left untouched.
        /// </summary>
        private void ClearCaches()
        {
            lockedEntityIDList.Clear();
            dirtySources.Clear();
            notSavedOnDiskEntityIDList.Clear();
            qkbErrorLogs.Clear();

            ClearServiceCache();
        }

        private void ClearServiceCache()
        {
            // Each service is disposed while the keys are enumerated; the dictionary is changed
            // only afterwards by Clear, so the enumeration stays valid.
            foreach (String key in serviceCache.Keys)
            {
                serviceCache[key].Dispose();
            }
            serviceCache.Clear();
        }
        /// <summary>
        /// Drops caches and releases the engine data of the current QKB, but leaves CurrentQKB set,
        /// so callers that keep the QKB, such as ReloadQKB, can load it again.
        /// </summary>
        public void UnloadQKB()
        {
            if (CurrentQKB == null)
            { return; }
            lock (mutex)
            {
                // Caches are cleared before the release, so dirty flags, locks and not-saved IDs
                // are lost even if the release below fails.
                ClearCaches();

                // The watcher is detached first so that file events are not handled while nothing
                // is loaded.
                filesWatcher.QKB = null;

                try
                {
                    //Check BlueFusion.QKb Instance
                    if (Qkb.InstanceExists())
                    {
                        // PreviewQKBReleasedEvent goes out while the engine data still exists;
                        // QKBReleasedEvent goes out only after the release and reset. When no
                        // engine instance exists, neither event is published and the session is
                        // left alone.
                        aggregator.GetEvent<PreviewQKBReleasedEvent>().Publish(CurrentQKB);
                        if (session != null)
                        {
                            // The session is disposed before the engine releases the QKB, then
                            // nulled so later lookups see no session.
                            session.Dispose();
                            session = null;
                        }

                        Qkb.Instance().Release();

                        CurrentQKB.Reset();

                        aggregator.GetEvent<QKBReleasedEvent>().Publish(CurrentQKB);
                    }
                }
                catch (Exception ex)
                {
                    // A failed release is logged and shown to the user, but not rethrown.
                    // CurrentQKB stays set and the caches are already empty.
                    svcError.LogError(log, "Failure occurs while releasing QKB via BlueFusionPP. Exception - {0}", ex);
                    svcError.PromptException("Release Error",
                       "Failure occurs while releasing QKB. It's better to restart the application: Error - {0}",
                       ex, MessageBoxButton.OK);
                }
            }
        }
        /// <summary>
        /// Unloads and loads the current QKB again under one lock, then reattaches the watcher and
        /// announces the reload. It returns false when nothing is open or loading fails.
        /// </summary>
        public bool ReloadQKB()
        {
            if (CurrentQKB == null)
            { return false; }

            // The dirty state is read before UnloadQKB, because ClearCaches empties dirtySources.
            // After the reload, IsCurrentQKBDirty is false, and this saved flag is the only record
            // that listeners must be told.
            bool isDirty = IsCurrentQKBDirty;
            bool result = false;
            lock (mutex)
            {
                // The lock state is refreshed between unload and load, and QKBLockChangedEvent is
                // published only if IsLocked changed.
                UnloadQKB();

                bool islocked = CurrentQKB.IsLocked;
                CurrentQKB.IsLockedByAnotherProcess = IsLockedByAnotherProcess(CurrentQKB);
                if (islocked != CurrentQKB.IsLocked)
                {
                    aggregator.GetEvent<QKBLockChangedEvent>().Publish(CurrentQKB);
                }

                // The watcher was detached by UnloadQKB and is attached again below only when
                // loading succeeded.
                result = LoadQKB();
            }
            if (result)
            {
                filesWatcher.QKB = CurrentQKB;
                aggregator.GetEvent<QKBReloadedEvent>().Publish(currentQKB);

                // For example, a reload of a QKB with unsaved Rules changes publishes
                // QKBReloadedEvent and then QKBDirtyChangedEvent. A clean reload publishes only
                // the first.
                if (isDirty)
                {
                    aggregator.GetEvent<QKBDirtyChangedEvent>().Publish(currentQKB);
                }
            }
            return result;
        }


        /// <summary>
        /// Asks the engine whether another process holds the QKB at its path. On any failure the
        /// error is logged and shown, and false is returned.
        /// </summary>
        public bool IsLockedByAnotherProcess(IDMSQKB qkbPM)
        {
            bool result = false;
            lock (mutex)
            {
                try
                {
                    result = Qkb.Instance().GetIsLockedByOther(qkbPM.Path);
                }
                catch (Exception ex)
                {
                    svcError.LogError(log, "Failure occurs while getting IsLockedByOther property for QKB({1}) via BlueFusionPP. Exception - {0}", ex, qkbPM.Path);
                    svcError.PromptException("Error",
                        "Failed to get lock status: Error - {0}",
                        ex, MessageBoxButton.OK);
                }
            }
            return result;
        }

        public IList<IQKBLocale> LoadLocales()
        {
            return LoadLocales(CurrentQKB);
        }
        /// <summary>
        /// Returns the root locales of the given QKB, building the tree from the engine only the
        /// first time per QKB ID. A null QKB gives null.
        /// </summary>
        public IList<IQKBLocale> LoadLocales(IDMSQKB qkb)
        {
            IList<IQKBLocale> imsLocales = null;
            lock (mutex)
            {
                if (qkb != null)
                {
                    // A cached tree is returned as is, so later changes in the engine are not seen
                    // until ClearLocalesCache removes the entry.
                    if (!HasLoadedLocales(qkb))
                    {
                        //Step 1. Call BlueFusionPP library load available list
                        List<LocalePair> isolocales = null;
                        try
                        {
                            // Engine errors are logged and rethrown, so callers of LoadLocales
                            // must handle them.
                            isolocales = Qkb.Instance().AvailableLocalesFromPath(qkb.Path, false, false);
                        }
                        catch (Exception ex)
                        {
                            svcError.LogError(log, "Failure occurs while getting available locales for QKB({1}) via BlueFusionPP. Exception - {0}", ex, qkb.Path);
                            throw ex;
                        }

                        //Step 2. Convert String Array into QKBLocale List
                        IList<QKBLocale> qkblocales = (from iso in isolocales
                                                       select new QKBLocale(qkb, iso)).ToList();

                        foreach (QKBLocale qkbLocale in qkblocales)
                        {
                            // Dictionary.Add throws on a duplicate key, so none of these locale
                            // IDs may already be in localeCache when a tree is built.
                            localeCache.Add(qkbLocale.ID, qkbLocale);
                        }

                        //Step 3. Compose all QKBLocales into Tree Structure
                        foreach (LocalePair iso in isolocales)
                        {
                            String isoCode = iso.GetISOName();
                            // Single throws unless exactly one converted locale has this ISO name,
                            // so ISO names must be unique within one QKB.
                            QKBLocale qkbLocale = qkblocales.Single(item => item.ISOName == isoCode);
                            qkbLocale.IsLicensed = iso.GetIsLicensed();
                            // A locale with no parent ISO name is a root and is left without a
                            // parent.
                            String parentISO = iso.GetParentISOName();
                            if (!String.IsNullOrEmpty(parentISO))
                            {
                                // The parent must be among the locales returned for this same QKB.
                                // For example, with "en" and "en-US" whose parent is "en", "en"
                                // gets "en-US" as a child and "en-US" gets "en" as its Parent.
                                QKBLocale parent = qkblocales.SingleOrDefault(item => item.ISOName == parentISO);
                                if (parent != null)
                                {
                                    parent.ChildrenLocale.Add(qkbLocale);
                                    qkbLocale.Parent = parent;
                                }
                                else
                                {
                                    // A parent that is not found is only logged. The child keeps a
                                    // null Parent and so appears among the roots below.
                                    log.ErrorFormat("Failure occurs while finding the parent locale of {0} for {1} in QKB {2}", parentISO, isoCode, qkb.Path);
                                }
                            }
                        }
                        // The roots are the locales without a parent; in the "en" and "en-US"
                        // example, only "en".
                        imsLocales = qkblocales.Where(locale => locale.Parent == null).Select(locale => (IQKBLocale)locale).ToList();

                        //Step 4. Record locales of current qkb
                        dicILocaleTreeCache.Add(qkb.ID, imsLocales);
                    }
                    else
                    {
                        // Repeated calls return the same cached list instance.
                        imsLocales = dicILocaleTreeCache[qkb.ID];
                    }
                }
            }
            return imsLocales;
        }

        /// <summary>
        /// Looks the locale up only among cached locales of the current QKB. It returns null when
        /// the locale was not loaded or when it is absent.
        /// </summary>
        public IQKBLocale GetLocale(string localeISO)
        {
            string id = QKBLocale.GetID(CurrentQKB, localeISO);
            if (!localeCache.ContainsKey(id))
            {
                return null;
            }
            return localeCache[id];
        }

        /// <summary>
        /// Forgets the tree and every cached locale of the given QKB so that the next LoadLocales
        /// asks the engine again. The matches are copied with ToList first, because removing from a
        /// dictionary while enumerating it throws.
        /// </summary>
        public void ClearLocalesCache(IDMSQKB qkb)
        {
            //Remove root
            dicILocaleTreeCache.Remove(qkb.ID);

            //Remove locales
            foreach (KeyValuePair<string, IQKBLocale> pair in localeCache.Where(kvp => String.Equals(kvp.Value.QKB.ID, qkb.ID)).ToList())
            {
                localeCache.Remove(pair.Key);
            }
        }

        /// <summary>
        /// True once a tree for this QKB ID is cached, even if the tree is empty.
        /// </summary>
        private bool HasLoadedLocales(IDMSQKB qkb)
        {
            return dicILocaleTreeCache.ContainsKey(qkb.ID);
        }
        /// <summary>
        /// Loads the tree if needed and returns its first root.
        /// </summary>
        public IQKBLocale GetRootLocale(IDMSQKB qkb)
        {
            lock (mutex)
            {
                if (!HasLoadedLocales(qkb))
                {
                    LoadLocales(qkb);
                }
            }
            // This indexes the first root after the lock is released, so the tree must have at
            // least one root locale.
            return dicILocaleTreeCache[qkb.ID][0];
        }

        /// <summary>
        /// Finds the locale ISO name of a library file by its name. It returns an empty string when
        /// the file type is unknown, no session exists, the lookup fails or no library info is
        /// found.
        /// </summary>
        public string GetLocaleISONameFor(string fileName)
        {
            string isoName = string.Empty;
            lock (mutex)
            {
                // The entity type comes from the file name and is turned into an engine
                // LibraryType.
                LibraryType type = QKBLocaleServiceImpl.StringTypeToLibraryType(QKBPhysicalFileHelper.GetEntityType(fileName));
                if (type != null
                     && session != null)
                {
                    ILibraryInfo info = null;
                    try
                    {
                        // Lookup failures are only logged; info stays null and the empty string is
                        // returned.
                        info = session.QKB.GetAvailableLibraryInfoFor(fileName, type);
                    }
                    catch (Exception ex)
                    {
                        svcError.LogError(log, "Failure occurs while getting Locale ISO name for library file via dfgDotNetQKB. Exception - {0}", ex);
                    }
                    if (info != null)
                    {
                        // Returning inside the lock is allowed; the lock is released on the way
                        // out.
                        return info.LocaleISO;
                    }
                }
            }
            return isoName;
        }

        /// <summary>
        /// Finds the display name of the locale that owns the library with the given friendly name
        /// and type. It returns an empty string when anything along the way is missing.
        /// </summary>
        public string GetLocaleDescriptionFor(string fileFriendlyName, string fileType)
        {
            string locale = string.Empty;
            lock (mutex)
            {
                // The type is resolved here but used only when the lookup runs.
                LibraryType type = QKBLocaleServiceImpl.StringTypeToLibraryType(fileType);
                if (fileType != null
                    && session != null)
                {
                    IList<ILibraryInfo> infoList = null;
                    try
                    {
                        // A failed lookup is logged and leaves infoList null, which gives the
                        // empty result.
                        infoList = session.QKB.GetAvailableLibraryInfo(type);
                    }
                    catch (Exception ex)
                    {
                        svcError.LogError(log, "Failure occurs while getting library list via dfgDotNetQKB. Exception - {0}", ex);
                    }

                    if (infoList != null)
                    {
                        // Library names are matched without regard to case, using the invariant
                        // culture.
                        ILibraryInfo libInfo = infoList.FirstOrDefault((ILibraryInfo lib) =>
                            string.Equals(lib.Name, fileFriendlyName, StringComparison.InvariantCultureIgnoreCase));

                        if (libInfo != null
                             && CurrentQKB != null)
                        {
                            // Only cached locales whose key contains the current QKB's ID are
                            // considered, and the first whose ISO name matches ordinally wins.
                            KeyValuePair<string, IQKBLocale> pair = localeCache.FirstOrDefault((pr) =>
                               string.Equals(pr.Value.ISOName, libInfo.LocaleISO) && pr.Key.Contains(CurrentQKB.ID));

                            // FirstOrDefault on key-value pairs yields a default pair with a null
                            // Value when nothing matches, so the Value is tested instead of the
                            // pair.
                            if (pair.Value != null)
                            {
                                locale = pair.Value.Name;
                            }
                        }
                    }
                }
            }
            return locale;
        }

        /// <summary>
        /// Icon lookup is left wholly to the icon service, with no lock or locale check.
        /// </summary>
        public ImageSource GetLocaleIcon(IQKBLocale locale)
        {
            return svcIcon.GetLocaleIcon(locale);
        }

        /// <summary>
        /// Returns the data types of a licensed locale of the current QKB, optionally with those
        /// inherited from parent locales. Any other locale, or a failure, gives an empty list;
        /// failures are also logged and shown.
        /// </summary>
        public IList<IQKBDataType> GetDataTypes(IQKBLocale locale, bool includeParentDatatypes)
        {
            IList<IQKBDataType> datatypes = new List<IQKBDataType>();
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        datatypes = GetLocaleService(locale).GetDataTypes(includeParentDatatypes);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while getting data types. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to get data types: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return datatypes;
        }

        /// <summary>
        /// Fetches a fresh copy of a definition from its locale services and carries over the
        /// IsNewDupped flag. Other entity kinds are returned unchanged.
        /// </summary>
        public IQKBEntity RefreshQKBEntity(IQKBEntity qkbEntity)
        {
            IQKBEntity refreshed = null;
            try
            {
                lock (mutex)
                {
                    if (qkbEntity is IQKBDefinition)
                    {
                        IQKBDefinition definition = qkbEntity as IQKBDefinition;
                        IQKBDataType datatype = null;

                        if (IsLocaleAvailable(definition.DataType.Locale))
                        {
                            // The data type is fetched from its own locale's service, which can
                            // differ from the definition's locale. If that locale is not
                            // available, datatype stays null and is passed on as such.
                            datatype = GetLocaleService(definition.DataType.Locale).GetDataType(definition.DataType.Name);
                        }

                        if (IsLocaleAvailable(definition.Locale))
                        {
                            // The definition is looked up by its kind and name within the
                            // refreshed data type.
                            refreshed = GetLocaleService(definition.Locale).GetDefinition(datatype, definition.DefType, definition.Name);
                        }
                        ((IQKBDefinition)refreshed).IsNewDupped = definition.IsNewDupped;
                    }
                    else
                    {
                        // Only definitions are re-fetched; files and data types pass through as
                        // the same object.
                        refreshed = qkbEntity;
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while refreshing QKB entity. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to refresh QKB entity: Error - {0}.", ex, MessageBoxButton.OK);

            }
            return refreshed;
        }

        public IQKBDefinition GetDefinition(IQKBLocale locale, QKBDefinitionTypes defType, string name)
        {
            IQKBDefinition definition = null;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        // The name lookup is not tied to one data type; QKBDataType.AllDataType is
                        // passed instead.
                        definition = GetLocaleService(locale).GetDefinition(QKBDataType.AllDataType, defType, name);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while getting defintion by name {1} . Exception - {0}", ex, name);
                svcError.PromptException("Error",
                    "Failed to load defintions: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return definition;
        }

        /// <summary>
        /// Returns the definitions of one kind in a licensed locale of the current QKB, optionally
        /// with those from parent locales. A null data type is passed through and is logged as
        /// "All".
        /// </summary>
        public IList<IQKBDefinition> GetDefinitions(IQKBLocale locale, IQKBDataType datatype, QKBDefinitionTypes type, bool includeParentDefinitions)
        {
            IList<IQKBDefinition> definitions = new List<IQKBDefinition>();
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        definitions = GetLocaleService(locale).GetDefinitions(datatype, type, includeParentDefinitions);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while loading defintions for {1} Data Type(s). Exception - {0}", ex, datatype == null ? "All" : datatype.Name);
                svcError.PromptException("Error",
                    "Failed to load defintions: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return definitions;

        }
        /// <summary>
        /// Same as the overload above with a null data type.
        /// </summary>
        public IList<IQKBDefinition> GetDefinitions(IQKBLocale locale, QKBDefinitionTypes type, bool includeParentDefinitions)
        {
            return GetDefinitions(locale, null, type, includeParentDefinitions);
        }

        /// <summary>
        /// Uses filter 0, which is cast to VaultFileFilter.
        /// </summary>
        public IList<IQKBFileEntity> GetFiles(IQKBLocale locale, String fileType)
        {
            return GetFiles(locale, fileType, 0);
        }

        public IList<IQKBFileEntity> GetFiles(IQKBLocale locale, String fileType, int filter)
        {
            IList<IQKBFileEntity> qkbFiles = new List<IQKBFileEntity>();
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        // The integer filter is cast straight to VaultFileFilter, so callers pass
                        // that enum's numeric values.
                        qkbFiles = GetLocaleService(locale).GetFiles(fileType, (VaultFileFilter)filter);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while loading files. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to load files: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return qkbFiles;
        }

        /// <summary>
        /// Creates a file in a licensed locale of the current QKB. It returns null when the locale
        /// is not available or creation fails.
        /// </summary>
        public IQKBFileEntity AddQKBFile(IQKBLocale locale, string type, string newName, string description)
        {
            IQKBFileEntity qkbFileEntity = null;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        qkbFileEntity = GetLocaleService(locale).AddFile(type, newName, description);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while adding file. Exception - {0}", ex);
                svcError.PromptException("Add Error",
                     "Failed to add the file: Error-{0}", ex, MessageBoxButton.OK);
            }
            return qkbFileEntity;
        }

        /// <summary>
        /// Creates a data type in a licensed locale of the current QKB and returns null when the
        /// locale is not available.
        /// </summary>
        public IQKBDataType AddDataType(IQKBLocale locale, string newName)
        {
            IQKBDataType datatype = null;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        datatype = GetLocaleService(locale).AddDataType(newName);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while adding the {1} data type. Exception - {0}", ex, newName);
                // Unlike most methods here, a failure is logged and rethrown rather than shown, so
                // the caller must handle it.
                throw ex;
            }
            return datatype;
        }

        /// <summary>
        /// Creates a definition in a licensed locale of the current QKB and records it as not yet
        /// saved. Failures are logged and shown, and null is returned.
        /// </summary>
        public IQKBDefinition AddDefinition(IQKBLocale locale, IQKBDataType datatype, QKBDefinitionTypes type, string newName)
        {
            IQKBDefinition definition = null;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        definition = GetLocaleService(locale).AddDefinition(datatype, type, newName);
                        // The new ID is recorded so that ExistsOnDisk reports false for it until
                        // Save clears the list.
                        notSavedOnDiskEntityIDList.Add(definition.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while adding the {1} defintion. Exception - {0}", ex, newName);
                svcError.PromptException("Error",
                    "Failed to add the defintion: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return definition;
        }

        /// <summary>
        /// Proposes a copy name for a file whose locale is available, and returns an empty string
        /// otherwise or on failure.
        /// </summary>
        public string CreateDefaultCopyName(IQKBFileEntity file)
        {
            string qkbFile = string.Empty;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleBelong(file))
                    {
                        qkbFile = GetLocaleService(file).CreateDefaultCopyQKBFileName(file);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while creating file name. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to create file name: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return qkbFile;
        }

        /// <summary>
        /// Proposes a copy name for a definition whose locale is available, and returns an empty
        /// string otherwise or on failure.
        /// </summary>
        public string CreateDefaultCopyName(IQKBDefinition definition)
        {
            string definitionName = string.Empty;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleBelong(definition))
                    {
                        definitionName = GetLocaleService(definition).CreateDefaultCopyDefinitionName(definition);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while creating defintion name. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to create defintion name: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return definitionName;
        }

        /// <summary>
        /// Proposes a default name for a new file of the given type, and returns an empty string
        /// when the locale is not available or on failure.
        /// </summary>
        public string CreateDefaultQKBFileName(IQKBLocale locale, String type)
        {
            string qkbFile = string.Empty;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        qkbFile = GetLocaleService(locale).CreateDefaultQKBFileName(type);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while creating default file name. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to create default file name: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return qkbFile;
        }

        /// <summary>
        /// Proposes a default name for a new definition of the given kind, and returns an empty
        /// string when the locale is not available or on failure.
        /// </summary>
        public string CreateDefaultDefintionName(IQKBLocale locale, QKBDefinitionTypes type)
        {
            string definitionName = string.Empty;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleAvailable(locale))
                    {
                        definitionName = GetLocaleService(locale).CreateDefaultDefintionName(type);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while creating definition name. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to create definition name: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return definitionName;
        }

        /// <summary>
        /// Copies a data type under a new name within its own locale, and returns null when its
        /// locale is not available or on failure.
        /// </summary>
        public IQKBDataType Duplicate(IQKBDataType dataType, string name)
        {
            IQKBDataType newDatatype = null;
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(dataType))
                    {
                        newDatatype = GetLocaleService(dataType).DuplicateDataType(dataType, name);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while duplicating data type. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to duplicate the data type: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return newDatatype;
        }

        /// <summary>
        /// Copies a definition under a new name within its own locale. Like AddDefinition, it
        /// records the copy as not yet saved.
        /// </summary>
        public IQKBDefinition Duplicate(IQKBDefinition definition, string name)
        {
            IQKBDefinition newDefinition = null;
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(definition))
                    {
                        newDefinition = GetLocaleService(definition).DuplicateDefinition(definition, name);
                    }

                    if (newDefinition != null)
                    {
                        // Only a copy that was actually created is recorded.
                        notSavedOnDiskEntityIDList.Add(newDefinition.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while duplicating definition. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to duplicate the definition: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return newDefinition;
        }

        /// <summary>
        /// Copies a file under a new name within its own locale, and returns null when its locale
        /// is not available or on failure.
        /// </summary>
        public IQKBFileEntity Duplicate(IQKBFileEntity file, string name)
        {
            IQKBFileEntity newFile = null;
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(file))
                    {
                        newFile = GetLocaleService(file).DuplicateFile(file, name);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while duplicating file. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to duplicate the file: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return newFile;
        }

        /// <summary>
        /// Lists where a file is used, asking the service of the file's own locale.
        /// </summary>
        public IList<Usage> FindUsage(IQKBFileEntity file)
        {
            IList<Usage> usages = new List<Usage>();
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(file))
                    {
                        usages = GetLocaleService(file).FindUsageImpl(file);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while searching usages for file. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to get the usages for the file: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return usages;
        }
        /// <summary>
        /// A vault file carries only an ISO name, so its locale is resolved from the cache under
        /// the current QKB. If it is not cached, the locale stays null and an empty list is
        /// returned.
        /// </summary>
        public IList<Usage> FindUsage(IQKBVaultFileEntity file)
        {
            IList<Usage> usages = new List<Usage>();
            IQKBLocale locale = null;
            // The cache is read outside the mutex; only the usage search below runs under the
            // lock.
            var localeId = QKBLocale.GetID(CurrentQKB, file.LocaleISOName);
            if (localeCache.ContainsKey(localeId))
            {
                locale = localeCache[localeId];
            }
            try
            {
                lock (mutex)
                {
                    if (IsLocaleAvailable(locale))
                    {
                        // The search is made by the file's short name and ISO name rather than by
                        // an entity.
                        usages = GetLocaleService(locale).FindUsageImpl(file.ShortName, file.LocaleISOName);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while searching usages for valut file. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to get the usages for the valut file: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return usages;
        }

        /// <summary>
        /// Lists where a definition is used, asking the service of its own locale.
        /// </summary>
        public IList<Usage> FindUsage(IQKBDefinition definition)
        {
            IList<Usage> usages = new List<Usage>();
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(definition))
                    {
                        usages = GetLocaleService(definition).FindUsageImpl(definition);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while searching usages for definition. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to get the usages for the definition: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return usages;
        }

        /// <summary>
        /// Lists where a data type is used, asking the service of its own locale.
        /// </summary>
        public IList<Usage> FindUsage(IQKBDataType datatype)
        {
            IList<Usage> usages = new List<Usage>();
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(datatype))
                    {
                        usages = GetLocaleService(datatype).FindUsageImpl(datatype);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while searching usages for data type. Exception - {0}", ex);
                svcError.PromptException("Error",
                    "Failed to get the usages for the data type: Error - {0}.", ex, MessageBoxButton.OK);
            }
            return usages;
        }

        /// <summary>
        /// Removes a data type by name from its locale. It returns false when the locale is not
        /// available.
        /// </summary>
        public bool Delete(IQKBDataType dataType)
        {
            bool removedSuccessful = false;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleBelong(dataType))
                    {
                        removedSuccessful = GetLocaleService(dataType).RemoveDataType(dataType.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure occurs while removing the {1} data type. Exception - {0}", ex, dataType.Name);
                // A failure is logged and rethrown rather than shown, so the caller must handle
                // it.
                throw ex;
            }
            return removedSuccessful;

        }

        /// <summary>
        /// Removes a definition. On success it also drops the definition's ID from the not-saved
        /// list, so a definition that is created and then deleted before saving leaves no trace
        /// there.
        /// </summary>
        public bool Delete(IQKBDefinition definition)
        {
            bool removedSuccessful = false;
            try
            {
                lock (mutex)
                { //Only retrieve value for licensed locale
                    if (IsLocaleBelong(definition))
                    {
                        string id = definition.ID;

                        //After remove the definition, the ID is empty
                        removedSuccessful = GetLocaleService(definition).RemoveDefinition(definition);
                        if (removedSuccessful)
                        {
                            // The ID captured before the removal is used here.
                            notSavedOnDiskEntityIDList.Remove(id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This failure goes only to the static logger, not to the error service log,
                // before the user is shown the error.
                log.ErrorFormat("Failure occurs while removing the {1} definition. Exception - {0}", ex, definition.Name);
                svcError.PromptException("Delete Error",
                  "Failure while deleting the definition: Error - {0}",
                  ex, MessageBoxButton.OK);
            }
            return removedSuccessful;
        }

        /// <summary>
        /// Removes a file from its locale, and returns false when the locale is not available or on
        /// failure.
        /// </summary>
        public bool Delete(IQKBFileEntity file)
        {
            bool removedSuccessful = false;
            try
            {
                lock (mutex)
                {
                    if (IsLocaleBelong(file))
                    {
                        removedSuccessful = GetLocaleService(file).RemoveQKBFile(file);
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure during delete QKB File. Exception - {0}", ex);
                svcError.PromptException("Delete Error",
                          "Failed to delete the file: Error - {0}",
                          ex, MessageBoxButton.OK);
            }
            return removedSuccessful;
        }

        /// <summary>
        /// Saves without reloading.
        /// </summary>
        public bool Save()
        {
            return Save(false);
        }

        /// <summary>
        /// Saves and then reloads the QKB; the result is false if either step fails.
        /// </summary>
        public bool SaveAndReload()
        {
            return Save(true);
        }

        /// <summary>
        /// Saves the whole QKB through the engine, then clears all dirty tracking and announces the
        /// save. The reload is optional, and the dirty change is announced when everything
        /// succeeded.
        /// </summary>
        private bool Save(bool reloadQKB)
        {
            bool result = false;
            lock (mutex)
            {
                Qkb qkb = null;
                try
                {
                    qkb = Qkb.Instance();

                    // If the engine save throws, the error is logged and shown, result stays false
                    // and none of the steps below run.
                    qkb.Save();
                    result = true;
                }
                catch (Exception ex)
                {
                    // CurrentQKB.Path is read in this handler, so a QKB must be open when Save is
                    // called.
                    svcError.LogError(log, "Failure occurs while saving the whole QKB({1}) via BlueFusionPP. Exception - {0}", ex, CurrentQKB.Path);
                    svcError.PromptException("Save Error",
                     "Failed to save the pending changes in the current QKB: Error - {0}",
                     ex, MessageBoxButton.OK);
                }

                if (result)
                {
                    try
                    {
                        // When the saved QKB is the one the application uses, the application-wide
                        // engine singleton is reloaded to pick up the saved content.
                        if (CurrentQKB.IsActiveForApp)
                        {
                            UnityBlueFusionSingleton.Reload();
                        }

                        // Engine dirty flags and this service's own dirty and not-saved records
                        // are cleared together, so IsCurrentQKBDirty is false and ExistsOnDisk is
                        // true for every entity afterwards.
                        qkb.ClearDirtyFlags();
                        //Clear all 
                        dirtySources.Clear();
                        notSavedOnDiskEntityIDList.Clear();

                        // QKBSavedEvent is published before any reload, while the current state is
                        // still loaded.
                        aggregator.GetEvent<QKBSavedEvent>().Publish(CurrentQKB);

                        if (reloadQKB)
                        {
                            // ReloadQKB reads IsCurrentQKBDirty, which was just cleared, so it
                            // does not publish the dirty change itself; the publication below
                            // covers it.
                            result = ReloadQKB();
                        }

                        if (result)
                        {
                            // Announces that the QKB is now clean; this is skipped when the reload
                            // failed.
                            aggregator.GetEvent<QKBDirtyChangedEvent>().Publish(CurrentQKB);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures after a successful save are only logged, and result keeps the
                        // value it last held.
                        svcError.LogError(log, "Failure occurs while clearing QKB via BlueFusionPP. Exception - {0}", ex);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Marks a file entity locked, records its ID once, and announces the lock. It always
        /// returns true if it does not throw.
        /// </summary>
        public bool LockEntity(IQKBEntity entity)
        {
            UpdateLockProp(entity, true);
            // The Contains check keeps the list free of duplicates when the same entity is locked
            // twice.
            if (!lockedEntityIDList.Contains(entity.ID))
            {
                lockedEntityIDList.Add(entity.ID);
            }
            aggregator.GetEvent<QKBEntityLockedEvent>().Publish(entity);
            return true;
        }

        /// <summary>
        /// Clears the lock flag, removes the ID if present and announces the unlock. Unlocking an
        /// entity that was never locked still publishes the event.
        /// </summary>
        public bool UnlockEntity(IQKBEntity entity)
        {
            UpdateLockProp(entity, false);
            lockedEntityIDList.Remove(entity.ID);

            aggregator.GetEvent<QKBEntityUnlockedEvent>().Publish(entity);

            return true;
        }

        /// <summary>
        /// Only QKBFileEntity instances can carry the lock flag.
        /// </summary>
        private void UpdateLockProp(IQKBEntity entity, bool value)
        {
            if (entity is QKBFileEntity)
            {
                (entity as QKBFileEntity).IsLocked = value;
            }
            else
            {
                // Lock and unlock call this first, so any other entity type throws before the
                // locked list or the events are touched.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Check the new file name is valid or not
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="newName"></param>
        /// <param name="fileType"></param>
        public CheckNameResult CheckFileName(IQKBLocale locale, string newName, string fileType)
        {
            // A null or empty name returns cnrNULL_NAME without asking the locale service. This
            // check runs without the mutex or the availability check, and the locale must not be
            // null.
            if (!string.IsNullOrEmpty(newName))
            {
                return GetLocaleService(locale).CheckFileName(newName, fileType);
            }
            return CheckNameResult.cnrNULL_NAME;
        }

        /// <summary>
        /// Check the new definition name is valid or not
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="definitionType"></param>
        /// <param name="newName"></param>
        public CheckNameResult CheckDefinitionName(IQKBLocale locale, QKBDefinitionTypes definitionType, string newName)
        {
            // The editor kind is mapped to the engine kind first; kinds without an engine
            // counterpart are passed as dntUNKNOWN.
            DefinitionType type = GetPPDefType(definitionType);
            return GetLocaleService(locale).CheckDefinitionName(type, newName);
        }

        /// <summary>
        /// Name checks go straight to the locale's service, creating it if needed, without the
        /// mutex or the availability check.
        /// </summary>
        public CheckNameResult CheckDatatypeName(IQKBLocale locale, string newName)
        {
            return GetLocaleService(locale).CheckDatatypeName(newName);
        }

        public CheckNameResult CheckDatatypeTokenName(IQKBLocale locale, string datatypeName, string tokenName)
        {
            return GetLocaleService(locale).CheckDatatypeTokenName(datatypeName, tokenName);
        }


        /// <summary>
        /// Find a definition that will override another definition.
        /// If there is a child locale definition with the same name in most recent locale, it will be chosen.
        /// If there are child locales definition with the same name in same locale, the definition in "Locale" type locale will be chosen.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T FindOverride<T>(string name, IQKBLocale locale, IEnumerable<T> list) where T : IQKBEntity
        {
            T result = default(T);

            // Candidates share the name, ignoring case under the current culture, and pass
            // QKBLocale.IsDescendant with the candidate's locale first and the given locale
            // second.
            IEnumerable<T> overrides = list.Where(overrideItem =>
                                String.Equals(overrideItem.Name, name, StringComparison.CurrentCultureIgnoreCase)
                                && QKBLocale.IsDescendant(overrideItem.Locale, locale));

            // Count and ElementAt re-run the filter over the list, so the source is enumerated
            // several times.
            if (overrides.Count() == 1)
            {
                result = overrides.ElementAt(0);
            }
            else if (overrides.Count() > 1)
            {
                //Find the locale type (instead of Language type).
                result = overrides.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale");
                // For example, with two candidates of types LocaleLanguage and LocaleLocale, the
                // LocaleLocale one is chosen. With no candidate of either type, or no candidate at
                // all, the result is default(T), which is null for reference types.
                if (result == null)
                {
                    result = overrides.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLanguage");
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the entity's own name and locale as the search key.
        /// </summary>
        public static T FindOverride<T>(T entity, IEnumerable<T> list) where T : IQKBEntity
        {
            return FindOverride<T>(entity.Name, entity.Locale, list);
        }

        /// <summary>
        /// The candidates are the data types of the type's locale together with its parents. They
        /// are cast to IQKBEntity for the generic search and the result is cast back.
        /// </summary>
        public IQKBDataType FindOverride(IQKBDataType dataType)
        {
            return (IQKBDataType)FindOverride(dataType, GetDataTypes(dataType.Locale, true).Cast<IQKBEntity>());
        }

        /// <summary>
        /// The candidates are definitions of the same data type and kind in the definition's locale
        /// together with its parents.
        /// </summary>
        public IQKBDefinition FindOverride(IQKBDefinition definition)
        {
            return (IQKBDefinition)FindOverride(definition, GetDefinitions(definition.Locale, definition.DataType, definition.DefType, true).Cast<IQKBEntity>());
        }

        /// <summary>
        /// Returns every match with the same name, ignoring case, where IsDescendant holds with the
        /// given locale first and the candidate's locale second: the reverse argument order of
        /// FindOverride.
        /// </summary>
        public static IList<T> FindAllOverriddenBy<T>(string name, IQKBLocale locale, IEnumerable<T> list) where T : IQKBEntity
        {
            return list.Where(overrideItem =>
                                String.Equals(overrideItem.Name, name, StringComparison.CurrentCultureIgnoreCase)
                                && QKBLocale.IsDescendant(locale, overrideItem.Locale)).ToList();
        }
        /// <summary>
        /// Find a definition that the current definition will override.
        /// The search order is: 
        /// 1. the definition in immediate parent locale of type "Locale"
        /// 2. the definition in immediate parent locale of type "Language"
        /// 3. the definition in further parent locales following the steps above (not used so far but may later)
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static T FindOverriddenBy<T>(string name, IQKBLocale locale, IEnumerable<T> list) where T : IQKBEntity
        {
            T result = default(T);

            // The filter uses the same argument order as FindAllOverriddenBy.
            IEnumerable<T> overridden = list.Where(overrideItem =>
                                String.Equals(overrideItem.Name, name, StringComparison.CurrentCultureIgnoreCase) 
                                && QKBLocale.IsDescendant(locale, overrideItem.Locale));

            if (overridden.Count() == 1)
            {
                result = overridden.ElementAt(0);
            }
            else if (overridden.Count() > 1)
            {
                // Among several matches, the first preference is a LocaleLocale candidate whose
                // parent locale is also LocaleLocale, then any LocaleLocale candidate, then a
                // LocaleLanguage one; otherwise default(T).
                result = overridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale" && oi.Locale.Parent.LocaleType == "LocaleLocale");
                if (result == null)
                {
                    result = overridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLocale");
                }

                if (result == null)
                {
                    result = overridden.FirstOrDefault(oi => oi.Locale.LocaleType == "LocaleLanguage");
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the entity's own name and locale as the search key.
        /// </summary>
        public static T FindOverriddenBy<T>(T entity, IEnumerable<T> list) where T : IQKBEntity
        {
            return FindOverriddenBy<T>(entity.Name, entity.Locale, list);
        }

        /// <summary>
        /// Searches the data types of the type's locale together with its parents, then casts the
        /// result back.
        /// </summary>
        public IQKBDataType FindOverriddenBy(IQKBDataType dataType)
        {
            return (IQKBDataType)FindOverriddenBy(dataType, GetDataTypes(dataType.Locale, true).Cast<IQKBEntity>());
        }

        /// <summary>
        /// Searches definitions of the same data type and kind, including those from parent
        /// locales.
        /// </summary>
        public IQKBDefinition FindOverriddenBy(IQKBDefinition definition)
        {
            return (IQKBDefinition)FindOverriddenBy(definition, GetDefinitions(definition.Locale, definition.DataType, definition.DefType, true).Cast<IQKBEntity>());
        }

        /// <summary>
        /// Makes sure the services of the locale and all its ancestors exist, since creating one
        /// records its load errors. It returns the whole error list, not only the entries for this
        /// locale.
        /// </summary>
        public IList<ErrorLog> GetLoadErrorLogs(IQKBLocale locale)
        {
            // If this locale already has an entry, the services were created earlier and the list
            // is returned without taking the lock.
            if (qkbErrorLogs.FirstOrDefault((o) => o.Locale == locale) != null)
            {
                return qkbErrorLogs;
            }

            try
            {
                lock (mutex)
                {
                    if (IsLocaleAvailable(locale))
                    {
                        IQKBLocale tmp = locale;
                        // Each call creates the services from the root down to tmp, so ancestors
                        // already created are skipped.
                        while (tmp != null)
                        {
                            GetLocaleService(tmp);
                            tmp = tmp.Parent;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                svcError.LogError(log, "Failure during get error logs. Exception - {0}", ex);
                svcError.PromptException("Error",
                          "Failed to get error logs: Error - {0}",
                          ex, MessageBoxButton.OK);
            }
            return qkbErrorLogs;
        }

        /// <summary>
        /// Marks every recorded load error as seen; the entries themselves are kept.
        /// </summary>
        public void ClearNewErrorLog()
        {
            foreach (ErrorLog log in qkbErrorLogs)
            {
                log.IsNew = false;
            }
        }

        /// <summary>
        /// A locale is usable only when it is non-null, belongs to the current QKB by ID and is
        /// licensed. With no QKB open, the result is always false.
        /// </summary>
        private bool IsLocaleAvailable(IQKBLocale locale)
        {
            if (locale == null)
            {
                return false;
            }

            bool belongQKB = currentQKB != null && locale.QKB.ID == currentQKB.ID;
            if (!belongQKB && currentQKB != null)
            {
                // A locale from another QKB is logged when a QKB is open. An unlicensed locale of
                // the current QKB is rejected silently.
                log.Error(String.Format("Locale {0} is not belong to current QKB {1}", locale.Name, currentQKB.Path));
            }
            return belongQKB && locale.IsLicensed;
        }

        /// <summary>
        /// A null entity is rejected; otherwise the entity's locale decides.
        /// </summary>
        private bool IsLocaleBelong(IQKBEntity entity)
        {
            return entity != null && IsLocaleAvailable(entity.Locale);
        }

        private QKBLocaleServiceImpl GetLocaleService(IQKBEntity entity)
        {
            return GetLocaleService(entity.Locale);
        }

        /// <summary>
        /// Returns the service for a locale, creating the missing services of all its ancestors
        /// first and caching each locale on the way. The locale must not be null.
        /// </summary>
        private QKBLocaleServiceImpl GetLocaleService(IQKBLocale locale)
        {
            //Keep Root->Minor Sequence, easy to retrieve
            IList<IQKBLocale> treeLocaleNodes = new List<IQKBLocale>();
            IQKBLocale loc = locale;
            // Each ancestor is inserted at the front, so a chain en-US to en gives the order en,
            // en-US; services are then created parents first.
            do
            {
                treeLocaleNodes.Insert(0, loc);
                loc = loc.Parent;
            } while (loc != null);

            // A locale reached through a Parent link but never loaded is added to localeCache
            // here.
            foreach (IQKBLocale node in treeLocaleNodes)
            {
                if (!localeCache.ContainsKey(node.ID))
                {
                    localeCache.Add(node.ID, node);
                }

                //Create Service for current node
                if (!serviceCache.ContainsKey(node.ID))
                {
                    //Create new instance for current locale
                    //For global, parent is null
                    QKBLocaleServiceImpl impl = new QKBLocaleServiceImpl(svcMsg, aggregator, this, session,
                                                      node, localeCache, lockedEntityIDList);
                    // The new service gets the current session and the shared locale cache and
                    // locked list, so a service created while no session exists keeps that null
                    // session.
                    serviceCache.Add(node.ID, impl);

                    // Blank or whitespace-only error text adds no entry; other text is stored
                    // trimmed against the node.
                    string error = impl.ErrorLog.Trim();
                    if (error.Length > 0)
                    {
                        qkbErrorLogs.Add(new ErrorLog(node, error));
                    }
                }
            }

            // Only the requested locale's service is returned; the ancestors' services stay cached
            // for later calls.
            return serviceCache[locale.ID];
        }

        /// <summary>
        /// Conver definition type between BlueFusion QKB data type & Quality KnowledgeBase data type 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static QKBDefinitionTypes? GetQKBDefType(DefinitionType type)
        {
            // Engine kinds sit one below this layer's kinds: engine value 3 maps to 4. dntUNKNOWN
            // maps to null.
            QKBDefinitionTypes? result = null;
            switch (type)
            {
                case DefinitionType.dntUNKNOWN: result = null; break;
                default: result = (QKBDefinitionTypes)((int)type + 1); break;
            }
            return result;
        }

        /// <summary>
        /// Inverse of GetQKBDefType for the kinds the engine knows: value 5 maps to engine value 4.
        /// </summary>
        public static DefinitionType GetPPDefType(QKBDefinitionTypes type)
        {
            DefinitionType result = DefinitionType.dntUNKNOWN;
            switch (type)
            {
                // The kinds only the customize editors name have no engine type: unknown to it too.
                case QKBDefinitionTypes.DynamicCategorization:
                case QKBDefinitionTypes.EmbeddedRules:
                case QKBDefinitionTypes.GeneralCategorization:
                case QKBDefinitionTypes.PatternRecognition:
                case QKBDefinitionTypes.QKBCustom:
                case QKBDefinitionTypes.QKBCustomMatch:
                case QKBDefinitionTypes.QKBCustomReference:
                case QKBDefinitionTypes.REGEX_NORMALIZATION:
                case QKBDefinitionTypes.TRANSFORM:
                // Value zero of QKBDefinitionTypes also maps to dntUNKNOWN, so none of the kinds
                // listed above can have value zero, or the switch would not compile.
                case default(QKBDefinitionTypes): result = DefinitionType.dntUNKNOWN; break;
                // Every remaining kind is shifted down by one without a range check, so the two
                // enums must stay aligned.
                default: result = (DefinitionType)((int)type - 1); break;
            }
            return result;
        }

        /// <summary>
        /// Unsubscribes the three event handlers and releases any engine instance.
        /// </summary>
        public void Dispose()
        {
            aggregator.GetEvent<QKBModifiedEvent>().Unsubscribe(OnQKBModified);
            aggregator.GetEvent<QKBDeletedEvent>().Unsubscribe(OnQKBDeleted);
            aggregator.GetEvent<QKBEntityDirtyChangedEvent>().Unsubscribe(OnQKBEntityDirtyChanged);

            if (Qkb.InstanceExists())
            {
                Qkb.Instance().Release();
            }
        }
        #endregion
    }

}
