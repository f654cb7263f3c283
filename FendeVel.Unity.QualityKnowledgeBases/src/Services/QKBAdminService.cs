/*
 * Keeps an in-memory list of quality knowledge bases (QKBs) and mirrors it into a system-level and
 * a user-level configuration store under the QKB section. The constructor loads the list in one of
 * two ways: it migrates the legacy saved settings, or it reads system entries and then merges user
 * entries onto them. It then picks the QKB active for the app and writes that QKB's path back.
 * Each store holds a delimiter-separated list of entry keys, one value per key, and a PATH key for
 * the active QKB. AddQKB and RemoveQKB finish with SaveQKBs, which rewrites the stores, recomputes
 * the active QKB, publishes a change event and reloads the locale singleton; permission and lock
 * checks probe the QKB folder on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    /// <summary>
    /// Service used to administor Qualtiy Knowledge Bases (QKB).
    /// </summary>
    public class QKBAdminService : IQKBAdminService
    {
        #region Fields

        /// <summary>
        /// Every setting this class reads or writes lives in this section of the system or user
        /// store.
        /// </summary>
        private const string SECTION_QKB = "QKB";
        private const string KEY_QKBLIST = "QKBLIST";
        /// <summary>
        /// Prefix for entry keys; SaveQKBInfos numbers them from 1, so two entries give QKBKEY_1
        /// and QKBKEY_2 and a list value of QKBKEY_1;QKBKEY_2.
        /// </summary>
        private const string QKBKEY = "QKBKEY_";
        private const string QKB_PATH_KEY = "PATH";
        private const string KEY_LOCCACHELIST = "LOCCACHELIST";
        private const string KEY_LOCCACHE_PREFIX = "LOCCACHEKEY_";
        /// <summary>
        /// Split form of DELIMITER, used both for the key list and for the fields inside each entry
        /// value.
        /// </summary>
        private readonly char[] delimiterChars = { DELIMITER };
        private const char DELIMITER = ';';
        /// <summary>
        /// File inside the QKB folder that the read and edit permission checks try before searching
        /// the folder for any other file.
        /// </summary>
        private const string FILENAME_FOR_TESTING = "dfx.meta";
        private readonly IUnityContainer container;
        private readonly IMessageBoxService svcMsg;
        private readonly IQKBLocaleService svcLocale;
        private readonly IEventAggregator aggregator;
        /// <summary>
        /// The single list shared by every member; the IsActiveForAllUser, IsActiveForCurrentUser
        /// and IsActiveForApp flags on its items carry all active-QKB state.
        /// </summary>
        private IList<IDMSQKB> qkbList;
        #endregion

        #region Contructor

        /// <summary>
        /// The order matters: LoadQKBs runs while CanWriteSystemSettings still holds its default
        /// false. A legacy migration's SaveQKBs therefore skips the system store.
        /// RewriteActiveQKBPath runs last because it needs both the loaded flags and the probe
        /// result.
        /// </summary>
        public QKBAdminService(IUnityContainer container, IQKBLocaleService localeService, IEventAggregator aggregator, IMessageBoxService svcMsg)
        {
            this.container = container;
            this.svcLocale = localeService;
            this.svcMsg = svcMsg;
            this.aggregator = aggregator;

            this.qkbList = new List<IDMSQKB>();
            this.LoadQKBs();            
            this.CanWriteSystemSettings = this.GetCanWriteSystemSettings();
            this.RewriteActiveQKBPath();
        }

        #endregion

        #region Privates

        /// <summary>
        /// Probes write access by writing the current PATH value, and then the current QKBLIST
        /// value, back to the system store unchanged, with an empty read passed as null. The second
        /// write is tried only if the first succeeds, so true means both writes reported success.
        /// </summary>
        private bool GetCanWriteSystemSettings()
        {
            bool canWriteSystemSettings = true;
            string testValue;
            //Get system config information
            testValue = FendeVel.Unity.DotNetCurVer.DFCurVer.ReadSystemConfigSetting(SECTION_QKB, QKB_PATH_KEY);

            canWriteSystemSettings = this.WriteSystemSetting(SECTION_QKB, QKB_PATH_KEY, testValue == "" ? null : testValue);

            if (canWriteSystemSettings)
            {
                testValue = FendeVel.Unity.DotNetCurVer.DFCurVer.ReadSystemConfigSetting(SECTION_QKB, KEY_QKBLIST);
                canWriteSystemSettings = this.WriteSystemSetting(SECTION_QKB, KEY_QKBLIST, testValue == "" ? null : testValue);
            }

            return canWriteSystemSettings;
        }

        /// <summary>
        /// Fills the list from the legacy saved settings when they exist. Otherwise it reads the
        /// system store first and the user store second. That order is required because the user
        /// pass matches shared user entries against system entries already in the list.
        /// </summary>
        private void LoadQKBs()
        {
            this.qkbList.Clear();

            if (Properties.Settings.Default.SavedQualityKnowledgeBases != null)
            {
                LoadQKBsFromSettings(Properties.Settings.Default.SavedQualityKnowledgeBases);
            }
            else
            {
                this.LoadQKBsFromSystemConfig();
                this.LoadQKBsFromUserConfig();
            }

            DecideActiveQKBForApp();
        }

        /// <summary>
        /// Migrates legacy entries: each gets a null key and keeps its stored name, directory and
        /// default flag. The legacy setting is then set to null and saved, so later starts take the
        /// config-store path. SaveQKBs writes the migrated list out and assigns keys.
        /// </summary>
        private void LoadQKBsFromSettings(SavedQualityKnowledgeBases savedQKBs)
        {

            foreach (QualityKnowledgeBase oldQKB in savedQKBs.QualityKnowledgeBases)
            {
                this.qkbList.Add(new DMSQKB(null, oldQKB.Name, oldQKB.Directory, oldQKB.Default));
            }

            //clear settings, so that we can trying load QKB from config the next time.
            Properties.Settings.Default.SavedQualityKnowledgeBases = null;
            // Persists the cleared legacy setting before SaveQKBs runs.
            Properties.Settings.Default.Save();

            this.SaveQKBs();
        }


        /// <summary>
        /// Appends system entries that the list doesn't already contain, judged by the items'
        /// Equals, and returns how many were added; LoadQKBs ignores the count.
        /// </summary>
        private int LoadQKBsFromSystemConfig()
        {
            int result = 0;
            foreach (IDMSQKB item in this.ReadQKBsFromSetting(true))
            {
                if (!this.qkbList.Contains(item))
                {
                    this.qkbList.Add(item);
                    result++;
                }
            }

            return result;
        }


        /// <summary>
        /// Shared user entries are never added. They only copy their key into the matching system
        /// entry's SecondaryKey and set that entry's per-user active flag; with no matching system
        /// entry they are dropped. Private user entries are appended and counted.
        /// </summary>
        private int LoadQKBsFromUserConfig()
        {
            int result = 0;
            foreach (IDMSQKB userQKB in this.ReadQKBsFromSetting(false))
            {
                if (!userQKB.IsPrivate)
                {

                    // Matching uses the user entry's Equals against each item already loaded from
                    // the system store.
                    IDMSQKB systemQKB = this.qkbList.FirstOrDefault(item => userQKB.Equals(item));

                    if (systemQKB != null)
                    {
                        systemQKB.SecondaryKey = userQKB.Key;
                        systemQKB.IsActiveForCurrentUser = userQKB.IsActiveForCurrentUser;
                    }
                }
                else
                {
                    this.qkbList.Add(userQKB);
                    result++;
                }
            }

            return result;
        }


        /// <summary>
        /// Parses one store, then lets that store's PATH value override which parsed entry is
        /// active at that store's level.
        /// </summary>
        private IList<IDMSQKB> ReadQKBsFromSetting(bool isSystem)
        {
            IList<IDMSQKB> qkbList = this.ReadQKBsFromUIConfig(isSystem);

            // Update the Active property of the QKBs met the path in App.config
            this.UpdateActiveQKBBasedOnAppConfig(qkbList, isSystem);
            return qkbList;
        }

        /// <summary>
        /// Splits the list value into entry keys and each key's value into fields. For example,
        /// list QKBKEY_1 with value Sales;D:\qkb;True gives key QKBKEY_1, name Sales, path D:\qkb
        /// and active true. Keys whose value is empty are skipped, and an empty list returns an
        /// empty result.
        /// </summary>
        private IList<IDMSQKB> ReadQKBsFromUIConfig(bool isSystem)
        {
            IList<IDMSQKB> qkbList = new List<IDMSQKB>();
            string qkblist = this.ReadSetting(isSystem, SECTION_QKB, KEY_QKBLIST);

            if (string.IsNullOrEmpty(qkblist))
            {
                return qkbList;
            }

            // Gets QKB entries from the App.Config file
            string[] qkbs = qkblist.Split(delimiterChars);
            foreach (var qkbKey in qkbs)
            {
                string qkbValue = this.ReadSetting(isSystem, SECTION_QKB, qkbKey);
                if (!string.IsNullOrEmpty(qkbValue))
                {
                    string[] qkbValues = qkbValue.Split(delimiterChars);
                    // Attempt to resolve the name of the QKB path or use the full path for the display name
                    IDMSQKB qkb = new DMSQKB(qkbKey, qkbValues[0], qkbValues[1]);
                    if (isSystem)
                    {
                        // System entries are always shared. A missing or unparsable third field
                        // leaves them inactive, since TryParse sets the out value to false on
                        // failure.
                        qkb.IsPrivate = false;
                        bool isActive = false;
                        if (qkbValues.Length >= 3)
                        {
                            bool.TryParse(qkbValues[2], out isActive);
                        }
                        qkb.IsActiveForAllUser = isActive;
                        
                    }
                    else
                    {
                        // User entries default to private only when the fourth field is absent. A
                        // fourth field that is present but unparsable gives false, because
                        // TryParse overwrites the default.
                        bool isPrivate = true;

                        if (qkbValues.Length >= 4)
                        {
                            bool.TryParse(qkbValues[3], out isPrivate);
                        }

                        qkb.IsPrivate = isPrivate;


                        bool isActive = false;

                        if (qkbValues.Length >= 3)
                        {
                            bool.TryParse(qkbValues[2], out isActive);
                        }

                        qkb.IsActiveForCurrentUser = isActive;
                    }
                    qkbList.Add(qkb);
                }
            }
            return qkbList;
        }

        /// <summary>
        /// Acts only when the store's PATH is non-empty and the first entry active at either level
        /// doesn't already have that path. It then marks the last entry with that path active at
        /// this store's level and clears this level's flag on the other entries. Paths compare
        /// ordinally and case-sensitively, so D:\QKB does not match d:\qkb.
        /// </summary>
        private void UpdateActiveQKBBasedOnAppConfig(IList<IDMSQKB> qbkEntities, bool isSystem)
        {
            //Read the active path of qkb
            string activeQKBPath = this.ReadSetting(isSystem, SECTION_QKB, QKB_PATH_KEY);
            
            IDMSQKB currentActiveQKB = qbkEntities.FirstOrDefault(item => item.IsActiveForAllUser || item.IsActiveForCurrentUser);
            //Update the Active property

            //There is active path of qkb. if already have system active qkb, then no need update
            if (!string.IsNullOrEmpty(activeQKBPath))
            {
                if (currentActiveQKB == null || (currentActiveQKB != null && !string.Equals(currentActiveQKB.Path, activeQKBPath)))
                {
                    // LastOrDefault makes the later entry win when two entries share the PATH
                    // value.
                    currentActiveQKB = qbkEntities.LastOrDefault(item => item.Path == activeQKBPath);

                    if (currentActiveQKB != null)
                    {
                        if (isSystem)
                        {
                            currentActiveQKB.IsActiveForAllUser = true;
                        }
                        else
                        {
                            currentActiveQKB.IsActiveForCurrentUser = true;
                        }
                    }

                    foreach (IDMSQKB qkb in qbkEntities)
                    {
                        if (!qkb.Equals(currentActiveQKB))
                        {
                            if (isSystem)
                            {
                                qkb.IsActiveForAllUser = false;
                            }
                            else
                            {
                                qkb.IsActiveForCurrentUser = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the app's active QKB: the first item active for the current user, otherwise the
        /// first active for all users. IsActiveForApp becomes true on items equal to it and false
        /// on the rest. When neither flag is set anywhere, IsActiveForApp keeps whatever values it
        /// had.
        /// </summary>
        private void DecideActiveQKBForApp()
        {
            IEnumerable<IDMSQKB> currentUserQKBs = this.qkbList.Where(item => item.IsActiveForCurrentUser);

            if (currentUserQKBs != null && currentUserQKBs.Count() > 0)
            {
                foreach (var qkb in this.qkbList)
                {
                    qkb.IsActiveForApp = qkb.Equals(currentUserQKBs.ElementAt(0));
                }
            }
            else
            {
                currentUserQKBs = this.qkbList.Where(item => item.IsActiveForAllUser);
                if (currentUserQKBs != null && currentUserQKBs.Count() > 0)
                {
                    foreach (var qkb in this.qkbList)
                    {
                        qkb.IsActiveForApp = qkb.Equals(currentUserQKBs.ElementAt(0));
                    }
                }
            }
        }


        /// <summary>
        /// Writes the app-active QKB's path to the PATH key of the store its flag comes from,
        /// checking the per-user flag first. An all-user QKB is written only when the system store
        /// is writable, and nothing is written without an active QKB.
        /// </summary>
        private void RewriteActiveQKBPath()
        {
            IDMSQKB activeQKB = this.qkbList.FirstOrDefault(item => item.IsActiveForApp);
            if (activeQKB == null)
            {
                return;
            }

            if (activeQKB.IsActiveForCurrentUser)
            {
                this.WriteSetting(false, SECTION_QKB, QKB_PATH_KEY, activeQKB.Path);
            }
            else if (activeQKB.IsActiveForAllUser && this.CanWriteSystemSettings)
            {
                this.WriteSetting(true, SECTION_QKB, QKB_PATH_KEY, activeQKB.Path);
            }
        }
        

        #endregion

        #region IQKBAdminService

        public IDMSQKB CurrentActiveQKB
        {
            get
            {
                // Computed on every read from the flags; null when no item is active for the app.
                return this.qkbList.FirstOrDefault(item=>item.IsActiveForApp);
            }
        }

        /// <summary>
        /// Set once in the constructor from the write probe and not re-evaluated afterwards.
        /// </summary>
        public bool CanWriteSystemSettings
        {
            get;
            private set;
        }


        /// <summary>
        /// Gets all the QKBs.
        /// </summary>
        public IList<IDMSQKB> QKBs
        {
            // Every read touches the disk: it refreshes read permission and lock state for each
            // QKB, and may publish lock events. It then returns the live list itself, so callers
            // see and change the service's state.
            get
            {
                foreach (IDMSQKB qkb in this.qkbList)
                {
                    this.RefreshIsLockedByAnotherProcess(qkb);
                }

                return this.qkbList;
            }
        }


        #endregion

        #region IDMSQKBAdminService

        /// <summary>
        /// Add a DMS Quality Knowledge Base.
        /// </summary>
        /// <param name="qkb">A DMSQKB.</param>
        public void AddQKB(IDMSQKB qkb)
        {
            // No duplicate check; SaveQKBs assigns the new entry's key from its position in the
            // list.
            this.qkbList.Add(qkb);
            this.SaveQKBs();
        }


        /// <summary>
        /// Returns false when the QKB isn't in the list, or when it is shared and the system store
        /// isn't writable; the second case first shows a message. Otherwise it removes the QKB and
        /// deletes its entry in its own store. For a shared QKB the user has active, it also
        /// deletes the user-store entry under SecondaryKey, which needs no system write access.
        /// </summary>
        public bool RemoveQKB(IDMSQKB qkb)
        {
            if (!this.qkbList.Contains(qkb))
            {
                return false;
            }

            //Check if we need to write system settings
            if (!qkb.IsPrivate && !this.CanWriteSystemSettings)
            {
                this.ShowErrorSaveMsgBox();
                return false;
            }

            this.qkbList.Remove(qkb);

            //Clear up the key from sys config or user config
            if (!string.IsNullOrEmpty(qkb.Key))
            {
                // A null or empty Key means no stored entry was assigned, so there is nothing to
                // delete.
                this.WriteSetting(!qkb.IsPrivate, SECTION_QKB, qkb.Key, null);

                // clear user config for active shared qkb do not require write permission of system
                if (!qkb.IsPrivate && qkb.IsActiveForCurrentUser)
                {
                    this.WriteUserSetting(SECTION_QKB, qkb.SecondaryKey, null);
                }
            }
            

            this.SaveQKBs();

            return true;
        }

        /// <summary>
        /// Save the change back to application's configuration file.
        /// </summary>
        public void SaveQKBs()
        {
            // Captured before saving so the event can carry the old and new active QKB. The later
            // comparison goes through Object.Equals, which uses the items' Equals.
            var oldActiveQKB = this.CurrentActiveQKB;

            //Save to appropriate config level depends on the permission
            if (this.CanWriteSystemSettings)
            {
                // The system store is written only with write access, but the user store below is
                // written either way.
                this.SaveQKBsToSystemConfig();
            }

            this.SaveQKBsToUserConfig();


            //Update the active qkb property
            this.DecideActiveQKBForApp();
            //update the path in app.config
            this.RewriteActiveQKBPath();


            //publish active qkb changed event
            if (!Object.Equals(oldActiveQKB, this.CurrentActiveQKB))
            {
                this.aggregator.GetEvent<Events.QKBActiveChangedEvent>().Publish(new Events.QKBActiveChangedPayLoad { NewValue = this.CurrentActiveQKB, OldValue = oldActiveQKB });
            }

            //refresh locale to use latest active qkb.
            DotNetBlueFusion.UnityBlueFusionSingleton.Reload();
        }


        private void SaveQKBsToSystemConfig()
        {
            // Only shared QKBs belong in the system store.
            IEnumerable<IDMSQKB> systemQKBs = this.qkbList.Where(qkb => qkb.IsPrivate == false);
            this.SaveQKBsToConfig(true, systemQKBs);
        }

        private void SaveQKBsToUserConfig()
        {
            // The user store gets private QKBs plus shared ones the current user has active. Their
            // user entries carry the per-user flag that LoadQKBsFromUserConfig later copies back
            // onto the system entry.
            IEnumerable<IDMSQKB> userQKBs = this.qkbList.Where(qkb => qkb.IsPrivate || qkb.IsActiveForCurrentUser);
            this.SaveQKBsToConfig(false, userQKBs);
        }

        /// <summary>
        /// With no entries, only the list and PATH keys are cleared. Otherwise it writes PATH,
        /// deletes every entry key named in the old list, and writes the new numbered entries. Keys
        /// are therefore renumbered on every save and can change after a removal.
        /// </summary>
        private void SaveQKBsToConfig(bool isSystem, IEnumerable<IDMSQKB> qkbEntities)
        {
            if (qkbEntities.Count() == 0)
            {
                this.WriteSetting(isSystem, SECTION_QKB, KEY_QKBLIST, null);
                this.WriteSetting(isSystem, SECTION_QKB, QKB_PATH_KEY, null);
                return;
            }

            this.SaveActiveQKBPath(isSystem, qkbEntities);
            this.ClearQKBInfos(isSystem);

            //Save Qualtiy Knowledge Bases in qkbList
            this.SaveQKBInfos(isSystem, qkbEntities);
        }

        /// <summary>
        /// Writes this store's PATH from the first entry active at the store's level. When there is
        /// none, it clears PATH only if it currently holds a value.
        /// </summary>
        private void SaveActiveQKBPath(bool isSystem, IEnumerable<IDMSQKB> qkbEntities)
        {
            if (isSystem)
            {
                IDMSQKB systemDefault = qkbEntities.FirstOrDefault(qkb => qkb.IsPrivate == false && qkb.IsActiveForAllUser == true);

                if (systemDefault != null)
                {
                    this.WriteSetting(true, SECTION_QKB, QKB_PATH_KEY, systemDefault.Path);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.ReadSetting(true, SECTION_QKB, QKB_PATH_KEY)))
                    {
                        this.WriteSetting(true, SECTION_QKB, QKB_PATH_KEY, null);
                    }
                }
            }
            else
            {
                IDMSQKB userDefault = qkbEntities.FirstOrDefault(qkb => qkb.IsActiveForCurrentUser == true);

                if (userDefault != null)
                {
                    this.WriteSetting(false, SECTION_QKB, QKB_PATH_KEY, userDefault.Path);
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.ReadSetting(false, SECTION_QKB, QKB_PATH_KEY)))
                    {
                        this.WriteSetting(false, SECTION_QKB, QKB_PATH_KEY, null);
                    }
                }
            }

        }

        /// <summary>
        /// Deletes each key named in the stored list, then the list itself; an empty or missing
        /// list means there is nothing to delete.
        /// </summary>
        private void ClearQKBInfos(bool isSystem)
        {
            // Save Knowledge Base to Application Settings
            string currentKBList = this.ReadSetting(isSystem, SECTION_QKB, KEY_QKBLIST);

            if (string.IsNullOrEmpty(currentKBList))
            {
                return;
            }

            string[] currentKBs = currentKBList.Split(delimiterChars);

            // Clear all QKBs in the config file
            foreach (var qkb in currentKBs)
            {
                this.WriteSetting(isSystem, SECTION_QKB, qkb, null);
            }
            this.WriteSetting(isSystem, SECTION_QKB, KEY_QKBLIST, null);
        }

        /// <summary>
        /// Numbers entries from 1 in enumeration order and builds the new list value. System
        /// entries and private user entries store the number in Key. Shared entries written to the
        /// user store store it in SecondaryKey, so their Key still points at the system entry.
        /// </summary>
        private void SaveQKBInfos(bool isSystem, IEnumerable<IDMSQKB> qkbEntities)
        {
            StringBuilder sb = new StringBuilder();
            // qkbEntities is a lazy Where over qkbList, so Count and ElementAt re-run the filter
            // on each pass. Setting Key or SecondaryKey doesn't change which items match.
            for (int index = 0; index < qkbEntities.Count(); index++)
            {
                // Save the list of QKBs
                IDMSQKB qkb = qkbEntities.ElementAt(index);
                string currentKey = QKBKEY + (index + 1).ToString();
                string value = string.Empty;
                if (isSystem || qkb.IsPrivate)
                {
                    qkb.Key = currentKey;
                }
                else
                {
                    qkb.SecondaryKey = currentKey;
                }

                if (isSystem)
                {
                    // The system format is Name;Path;IsActiveForAllUser, and the user format adds
                    // IsPrivate, as in Sales;D:\qkb;True;False. Names and paths must not contain
                    // the delimiter, or reading them back shifts the fields.
                    value = qkb.Name + DELIMITER + qkb.Path + DELIMITER + qkb.IsActiveForAllUser.ToString();
                }
                else
                {
                    value = qkb.Name + DELIMITER + qkb.Path + DELIMITER + qkb.IsActiveForCurrentUser.ToString() + DELIMITER + qkb.IsPrivate.ToString();
                }
                this.WriteSetting(isSystem, SECTION_QKB, currentKey, value);

                sb.Append(currentKey);
                if (index != qkbEntities.Count() - 1)
                {
                    sb.Append(DELIMITER);
                }
            }

            this.WriteSetting(isSystem, SECTION_QKB, KEY_QKBLIST, sb.ToString());
        }

        /// <summary>
        /// Checkes to ensure a KnowledgeBase with the specified name exists in the collection
        /// </summary>
        /// <param name="name">The name of the knowledgebase</param>
        /// <returns>returns true if the knowledgebase with the given name exists in the collection</returns>
        public bool Exists(string name)
        {
            // Case-insensitive under the current culture, across private and shared QKBs alike.
            return this.qkbList.Any(o => (string.Equals(o.Name, name, StringComparison.CurrentCultureIgnoreCase)));
        }

        /// <summary>
        /// Checkes to ensure a KnowledgeBase with the specified name exists in the collection and has matched permission
        /// </summary>
        /// <param name="name">The name of the knowledgebase</param>
        /// <returns>returns true if the knowledgebase with the given name exists in the collection</returns>
        public bool Exists(string name, bool isPrivate)
        {
            // Same name match, limited to QKBs whose IsPrivate equals the argument.
            return this.qkbList.Any(qkb => (string.Equals(qkb.Name, name, StringComparison.CurrentCultureIgnoreCase) && qkb.IsPrivate == isPrivate));
        }

        /// <summary>
        /// Changes flags in memory only; a later SaveQKBs persists them. If qkb is active for all
        /// users and the system store is writable, both active flags are cleared on every other
        /// active QKB. Otherwise, if qkb is active for the user, only the other QKBs' per-user flag
        /// is cleared. Other QKBs are found by reference, not by Equals.
        /// </summary>
        public void ClearDefault(IDMSQKB qkb)
        {
            if (qkb.IsActiveForAllUser && this.CanWriteSystemSettings)
            {
                foreach (var item in this.qkbList)
                {
                    if (item != qkb)
                    {
                        if (item.IsActiveForAllUser || item.IsActiveForCurrentUser)
                        {
                            item.IsActiveForAllUser = false;
                            item.IsActiveForCurrentUser = false;
                        }
                    }
                }
            }
            else if (qkb.IsActiveForCurrentUser)
            {
                foreach (var item in this.qkbList)
                {
                    if (item != qkb && item.IsActiveForCurrentUser)
                    {
                        item.IsActiveForCurrentUser = false;
                    }
                }
            }
        }

        /// <summary>
        /// Check if in this QKB at least one file exists.
        /// </summary>
        /// <param name="qkb">A QKB.</param>
        /// <returns>Return true, if in the QKB at least one file exists. Otherwise, return fasle.</returns>
        public bool ExistsOnDisk(IDMSQKB qkb)
        {
            // True only when the folder exists and GetFileInfo finds a file in it, or, if it has
            // no files of its own, in a subfolder. Any exception during the search gives false.
            DirectoryInfo folder = new DirectoryInfo(qkb.Path);

            //Dir not exists
            if (!folder.Exists)
            {
                return false;
            }

            //Dir is emupty
            try
            {
                FileInfo file = this.GetFileInfo(folder, 0, false);
                //Dir is emupty
                if (file == null)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception)
            {
                //ignored
            }
            //Default return value
            return false;
        }


        /// <summary>
        /// Check if you have (administrator) permission to read  a QKB's file.
        /// </summary>
        /// <param name="qkb">a QKB.</param>
        public void RefreshHasPermissionToRead(IDMSQKB qkb)
        {
            // Tries to open the test file for reading first: success means readable, and denied
            // access means not readable. If the test file is missing or fails another way, it
            // tries the files GetFileInfo returns at index 0, 1, 2 and so on until one opens,
            // access is denied or none is left.
            DirectoryInfo folder = new DirectoryInfo(qkb.Path);

            //Dir not exists
            if (!folder.Exists)
            {
                qkb.HasPermissionToRead = false;
                return;
            }

            //Try the metafile first
            try
            {
                FileInfo testFile = this.GetTestFile(qkb);
                if (testFile.Exists)
                {
                    using (testFile.OpenRead())
                    {
                        qkb.HasPermissionToRead = true;
                    }
                    return;
                }
            }
            catch (System.Exception testFileError)
            {
                if (testFileError is System.UnauthorizedAccessException)
                {
                    qkb.HasPermissionToRead = false;
                    return;
                }
            }

            //Otherwise, choose a readable file to check the permission
            bool? value = null;
            // index is the start position passed to GetFileInfo, so each pass moves one file
            // further through the same listing.
            int index = 0;
            while (value == null)
            {
                FileInfo file = null;
                try
                {
                    file = this.GetFileInfo(folder, index, false);
                    //Dir is emupty
                    if (file == null)
                    {
                        value = false;
                        break;
                    }

                    using (file.OpenRead())
                    {
                        value = true;
                        break;
                    }
                }
                catch (System.Exception getFileError)
                {
                    // Errors opening a file, other than denied access, move on to the next index;
                    // denied access or a failed listing ends the check as not readable.
                    if (getFileError is System.UnauthorizedAccessException || file == null)
                    {
                        value = false;
                        break;
                    }
                }
                index++;
            }
            qkb.HasPermissionToRead = value == true;
        }


        /// <summary>
        /// Check if you have (administrator) permission to edit a QKB.
        /// </summary>
        /// <param name="qkb">Specify a QKB.</param>
        public void RefreshHasPermissionToEdit(IDMSQKB qkb)
        {
            // Same approach as the read check but opening for writing. The test file is used only
            // when it exists and isn't read-only, and GetFileInfo is asked to skip read-only
            // files. OpenWrite doesn't truncate, and the stream is closed without writing.
            DirectoryInfo folder = new DirectoryInfo(qkb.Path);

            //Dir not exists
            if (!folder.Exists)
            {
                qkb.HasPermissionToEdit = false;
                return;
            }

            //Try the metafile first
            try
            {
                FileInfo testFile = this.GetTestFile(qkb);
                if (testFile.Exists && !testFile.IsReadOnly)
                {
                    using (testFile.OpenWrite())
                    {
                        qkb.HasPermissionToEdit = true;
                    }
                    return;
                }
            }
            catch (System.Exception testFileError)
            {
                if (testFileError is System.UnauthorizedAccessException)
                {
                    qkb.HasPermissionToEdit = false;
                    return;
                }
            }

            //Otherwise, choose a writable file to check the permission
            bool? value = null;
            int index = 0;
            while (value == null)
            {
                FileInfo file = null;
                try
                {
                    file = this.GetFileInfo(folder, index, true);
                    //Dir is emupty
                    if (file == null)
                    {
                        value = false;
                        break;
                    }

                    using (file.OpenWrite())
                    {
                        value = true;
                        break;
                    }
                }
                catch (System.Exception getFileError)
                {
                    // Same stop rule as the read check: denied access or a failed listing ends as
                    // not editable, and other open errors move on to the next index.
                    if (getFileError is System.UnauthorizedAccessException || file == null)
                    {
                        value = false;
                        break;
                    }
                }
                index++;
            }
            qkb.HasPermissionToEdit = value == true;
        }

        private FileInfo GetTestFile(IDMSQKB qkb)
        {
            return new FileInfo(Path.Combine(qkb.Path, FILENAME_FOR_TESTING));
        }

        /// <summary>
        /// Returns the first file at or after position index in dir's listing, skipping read-only
        /// files when asked. For files a, b and c, index 1 gives b and index 3 gives null. Only a
        /// folder with no files at all is searched into, depth-first with the same index. A folder
        /// that has files but no match returns null without visiting its subfolders.
        /// </summary>
        private FileInfo GetFileInfo(DirectoryInfo dir, int index, bool isNotReadOnly)
        {
            FileInfo fileInfo = null;

            if (dir.GetFiles().Count() <= 0)
            {
                var dirs = dir.GetDirectories();
                foreach (var d in dirs)
                {
                    fileInfo = this.GetFileInfo(d, index, isNotReadOnly);
                    if (fileInfo != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                var fileInfos = dir.GetFiles();
                for (int i = index; i < fileInfos.Length; i++)
                {
                    if (isNotReadOnly && fileInfos[i].IsReadOnly)
                    {
                        continue;
                    }
                    else
                    {
                        fileInfo = fileInfos[i];
                        break;
                    }
                }
            }
            return fileInfo;
        }

        /// <summary>
        /// Checkes to see if the selected knowledgebase is locked by another process
        /// </summary>
        /// <param name="qkb">The knowledgebase to evaluate.</param>
        public void RefreshIsLockedByAnotherProcess(IDMSQKB qkb)
        {
            // Only QKBs that are readable and not opened by the locale service are re-checked.
            // IsLocked is read before and after IsLockedByAnotherProcess is set, and the QKB is
            // published only when IsLocked changed.
            this.RefreshHasPermissionToRead(qkb);

            if (qkb.HasPermissionToRead)
            {
                if (!this.svcLocale.IsOpened(qkb))
                {
                    var oldIsLocked = qkb.IsLocked;
                    qkb.IsLockedByAnotherProcess = this.svcLocale.IsLockedByAnotherProcess(qkb);

                    if (qkb.IsLocked != oldIsLocked)
                    {
                        //publish locked changed event
                        this.aggregator.GetEvent<Events.QKBLockChangedEvent>().Publish(qkb);
                    }
                }

            }
        }

        #endregion

        #region Helper mthods.

        private void ShowErrorSaveMsgBox()
        {
            // Shown by RemoveQKB when a shared QKB can't be removed because the system store isn't
            // writable.
            this.svcMsg.Show(Properties.Resources.QKBServiceNeedPermissionToSaveChange, Properties.Resources.QKBServiceNeedPermissionToSaveChangeTitle, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
        }


        /// <summary>
        /// Routes a read to the system or user store based on the flag.
        /// </summary>
        private string ReadSetting(bool isSystem, string section, string key)
        {
            if (isSystem)
            {
                return FendeVel.Unity.DotNetCurVer.DFCurVer.ReadSystemConfigSetting(section, key);
            }
            else
            {
                return FendeVel.Unity.DotNetCurVer.DFCurVer.ReadUserConfigSetting(section, key);
            }
        }

        /// <summary>
        /// Routes a write to the system or user store; a null value is passed through unchanged.
        /// </summary>
        private bool WriteSetting(bool toSystem, string section, string key, string value)
        {
            if (toSystem)
            {
                return WriteSystemSetting(section, key, value);
            }
            else
            {
                return WriteUserSetting(section, key, value);
            }
        }

        private bool WriteUserSetting(string section, string key, string value)
        {
            // A nonzero result from the store call counts as success.
            return FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting(section, key, value) != 0;
        }

        private bool WriteSystemSetting(string section, string key, string value)
        {
            return FendeVel.Unity.DotNetCurVer.DFCurVer.WriteSystemSetting(section, key, value) != 0;
        }

        #endregion

        #region Released version code

        /// <summary>
        /// Logger named after the declaring type's namespace.
        /// </summary>
        private static readonly FendeVel.Framework.Logging.ILog log = FendeVel.Framework.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        #endregion

    }
}
