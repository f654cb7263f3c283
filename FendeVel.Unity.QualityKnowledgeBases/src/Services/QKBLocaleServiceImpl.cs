/*
 * Wraps one locale of a quality knowledge base so callers can list, create, copy, remove and check
 * the names of its data types, definitions and library files, and find what uses them. Data types
 * and definitions go through a lazily activated engine locale (PPLocale), while library files go
 * through a session locale (LocaleForFile). Each engine object is wrapped in an app object tied to
 * an IQKBLocale taken from a caller-supplied cache, and its lock state comes from a
 * caller-supplied list of locked IDs. The constructor activates the locale at once, collects load
 * errors for ErrorLog and updates the QKB's lock flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.QualityKnowledgeBases.Base;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.Specialized;
using FendeVel.Framework.Logging;
using Definition = FendeVel.BlueFusionPP.Definition;

namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    public class QKBLocaleServiceImpl : IDisposable
    {
        #region Private Members

        /// <summary>
        /// The logger is named after the namespace of the declaring type, so every class in that
        /// namespace that does the same shares one logger name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private FendeVel.Unity.Common.Services.IMessageBoxService svcMsg;
        private IEventAggregator aggregator;
        private IQKBLocaleService svcLocale;
        /// <summary>
        /// The locale this instance serves. Its ISOName drives engine activation, file lookups and
        /// cache IDs, and its QKB is the owner of every cache entry created here.
        /// </summary>
        internal IQKBLocale qkbLocale;
        private const int NameStartIndex = 1;
        /// <summary>
        /// Supplied by the caller and keyed by QKBLocale.GetID(QKB, isoName). Entries added here
        /// are visible to every other holder of the same dictionary.
        /// </summary>
        private IDictionary<string, IQKBLocale> localeCache;
        /// <summary>
        /// IDs of entities that count as locked. PopulateFile copies membership in this list into
        /// each file entity's IsLocked.
        /// </summary>
        private IList<string> lockedEntityIDList;
        /// <summary>
        /// Messages from the most recent activation attempt, with the engine prefix stripped.
        /// ActiveLocale clears the list before each attempt, so it never mixes errors from
        /// different attempts.
        /// </summary>
        private IList<string> loadErrors;

        private Locale ppLocale = null;
        private FendeVel.QKB.ISession session;
        private FendeVel.QKB.ILocale localeForFile;
        /// <summary>
        /// Fetched lazily from the session and cached once obtained. If the lookup throws, the
        /// error is logged and null is returned, so the next access tries again. File methods treat
        /// null as "nothing to do".
        /// </summary>
        internal FendeVel.QKB.ILocale LocaleForFile
        {
            get
            {
                if (localeForFile == null)
                {
                    try
                    {
                        localeForFile = session.QKB.GetLocale(qkbLocale.ISOName, true);
                    }
                    catch (Exception ex)
                    {
                        localeForFile = null;
                        // Engine exceptions carry their text in GetMessage(), so that text is used
                        // in place of Message when it is available.
                        log.ErrorFormat("Failure occurs while getting ILocale file via dfgDotNetQKB. Exception - {0}", (ex is BFExceptionSingle) ? ((BFExceptionSingle)ex).GetMessage() : ex.Message);
                    }
                }
                return localeForFile;
            }
        }

        /// <summary>
        /// Activates on first use if the constructor's attempt left ppLocale null. It can still
        /// return null when activation fails again, and the reasons are then in loadErrors.
        /// </summary>
        private Locale PPLocale
        {
            get
            {
                if(ppLocale == null)
                {
                    ActiveLocale();
                }
                return ppLocale;
            }
        }


        /// <summary>
        /// Guard for the data type and definition methods. When the locale is missing or
        /// unlicensed, they return null, false or an empty list without touching the engine.
        /// </summary>
        private bool IsAvailable
        {
            get
            {
                return qkbLocale != null && qkbLocale.IsLicensed;
            }
        }

        #endregion

        #region Constructor

        public QKBLocaleServiceImpl(IMessageBoxService svcMsg, IEventAggregator aggregator, IQKBLocaleService svcLocale, FendeVel.QKB.ISession session, IQKBLocale locale, IDictionary<string, IQKBLocale> localeCache, IList<string> lockedEntityIDList)
        {
            this.svcMsg = svcMsg;
            this.aggregator = aggregator;
            this.svcLocale = svcLocale;
            this.session = session;
            this.qkbLocale = locale;
            this.localeCache = localeCache;
            this.lockedEntityIDList = lockedEntityIDList;
            loadErrors = new List<string>();
            ActiveLocale();
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Does nothing once ppLocale is set. Otherwise it activates the engine locale by ISO name
        /// and records every load error, whether the activation returned them or threw a single or
        /// multiple engine exception. Afterwards it recomputes the lock flags on the locale's QKB.
        /// </summary>
        private void ActiveLocale()
        {
            if (ppLocale == null)
            {
                loadErrors.Clear();
                IDMSQKB dmsqkb = this.qkbLocale.QKB;
                try
                {
                    ppLocale = Qkb.Instance(false).ActivateLocale(qkbLocale.ISOName);
                    StringCollection errList = ppLocale.GetLoadErrors().GetErrors();
                    if (errList.Count > 0)
                    {
                        foreach (string errInfo in errList)
                        {
                            loadErrors.Add(RemoveBlueFusionPrefix(errInfo));
                        }
                    }
                }
                catch (BFExceptionSingle es)
                {
                    loadErrors.Add(RemoveBlueFusionPrefix(es.GetMessage()));
                }
                catch (BFExceptionMultiple em)
                {
                    StringCollection errList = em.GetErrors();
                    if (errList.Count > 0)
                    {
                        foreach (string errInfo in errList)
                        {
                            loadErrors.Add(RemoveBlueFusionPrefix(errInfo));
                        }
                    }
                }
                catch(Exception ex)
                {
                    loadErrors.Add(ex.Message);
                }
                // This process holds the lock only when activation produced a locale that is not
                // read-only. A failed activation therefore clears the flag.
                dmsqkb.IsLockedByThisProcess = ppLocale != null && !ppLocale.GetIsReadOnly();

                // The other-process lock is queried only when neither flag is set yet. Subscribers
                // are told through QKBLockChangedEvent only when that query finds a lock, so an
                // already-known lock is not published again.
                if (!dmsqkb.IsLockedByAnotherProcess && !dmsqkb.IsLockedByThisProcess)
                {
                    dmsqkb.IsLockedByAnotherProcess = svcLocale.IsLockedByAnotherProcess(dmsqkb);
                    if (dmsqkb.IsLockedByAnotherProcess)
                    {
                        aggregator.GetEvent<QKBLockChangedEvent>().Publish(qkbLocale.QKB);
                    }
                }
            }
        }

        /// <summary>
        /// Strips an engine tag such as "[E123] BlueFusion Missing file" down to "Missing file".
        /// Null or empty input gives an empty string, and text without a match is returned
        /// unchanged.
        /// </summary>
        private string RemoveBlueFusionPrefix(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return string.Empty;
            }

            // ".*" is greedy, so the match runs from the first '[' to the last ']' that is
            // followed by optional whitespace and "BlueFusion". Any whitespace after "BlueFusion"
            // is removed as well.
            Regex regex = new Regex(@"\[.*\](\s)*BlueFusion(\s)*");
            Match m = regex.Match(message);
            if (m == null || string.IsNullOrEmpty(m.Value))
            {
                return message;
            }

            // Replace removes every occurrence of the matched text, not only the first one.
            return message.Replace(m.Value, "");
        }

        /// <summary>
        /// Returns the shared cached locale for an ISO name within this locale's QKB. On a miss it
        /// creates one and adds it to the cache, using the engine's description for that ISO name.
        /// A miss therefore needs PPLocale.
        /// </summary>
        private IQKBLocale GetLocaleFromCache(string isoName)
        {
            string id = QKBLocale.GetID(qkbLocale.QKB, isoName);
            if (!localeCache.ContainsKey(id))
            {
                localeCache.Add(id, new QKBLocale(qkbLocale.QKB, isoName, PPLocale.GetDescriptionFromISO(isoName)));
            }
            return localeCache[id];
        }

        /// <summary>
        /// Maps the file-type strings used by the UI to library types. Any unknown string,
        /// including null, falls back to Chopper, the same result as "ChopTable".
        /// </summary>
        public static FendeVel.QKB.LibraryType StringTypeToLibraryType(string type)
        {
            switch (type)
            {
                case "ChopTable":
                    return FendeVel.QKB.LibraryType.Chopper;
                case "Grammar":
                    return FendeVel.QKB.LibraryType.Grammar;
                case "Phonetics":
                    return FendeVel.QKB.LibraryType.Phonetx;
                case "Regex":
                    return FendeVel.QKB.LibraryType.Regex;
                case "Scheme":
                    return FendeVel.QKB.LibraryType.Scheme;
                case "Vocab":
                    return FendeVel.QKB.LibraryType.Vocab;
            }
            return FendeVel.QKB.LibraryType.Chopper;
        }

        /// <summary>
        /// Builds a file entity from library info, the form returned by listing queries. Like the
        /// other overloads, it attaches the cached locale for the library's ISO name and marks the
        /// entity locked when its ID is in lockedEntityIDList.
        /// </summary>
        private IQKBFileEntity PopulateFile(FendeVel.QKB.ILibraryInfo libraryInfo, string fileType)
        {
            IQKBLocale locale = GetLocaleFromCache(libraryInfo.LocaleISO);
            QKBFileEntity logicalFile = new QKBFileEntity(fileType, libraryInfo.Name, libraryInfo.Description, libraryInfo.Path, libraryInfo.Owner, this, locale);
            logicalFile.IsLocked = IsLocked(logicalFile);
            return logicalFile;
        }

        /// <summary>
        /// Builds a file entity from a library object, as returned when a library is created.
        /// </summary>
        private IQKBFileEntity PopulateFile(FendeVel.QKB.ILibrary library, string fileType)
        {
            IQKBLocale locale = GetLocaleFromCache(library.Locale.ISOName);
            QKBFileEntity logicalFile = new QKBFileEntity(fileType, library, locale);
            logicalFile.IsLocked = IsLocked(logicalFile);
            return logicalFile;
        }

        /// <summary>
        /// Builds a file entity from a library object with an explicit file path. DuplicateFile
        /// passes the source file's path here.
        /// </summary>
        private IQKBFileEntity PopulateFile(FendeVel.QKB.ILibrary library, string fileType, string filePath)
        {
            IQKBLocale locale = GetLocaleFromCache(library.Locale.ISOName);
            QKBFileEntity logicalFile = new QKBFileEntity(fileType, filePath, library, locale);
            logicalFile.IsLocked = IsLocked(logicalFile);
            return logicalFile;
        }

        /// <summary>
        /// Wraps an engine data type with the cached locale of the locale that owns it, which may
        /// be a parent locale rather than this one.
        /// </summary>
        private QKBDataType PopulateDataType(Datatype ppDataType)
        {
            string isoName = ppDataType.GetLocale().GetISOName();
            return new QKBDataType(GetLocaleFromCache(isoName), ppDataType);
        }

        /// <summary>
        /// Merges the users of an item into Usage records. Loaded users supply a node name and
        /// resolve their locale by name. Not-loaded users resolve their locale by ISO code and get
        /// the "unknown" text as node name. Duplicate IDs are then dropped.
        /// </summary>
        private IList<Usage> PopualteUsage(IList<UserOfFileLoaded> loadedUsage, IList<UserOfFileNotLoaded> notLoadedUsage)
        {
            IList<Usage> usageList = new List<Usage>();
            foreach (UserOfFileLoaded ppLoadUser in loadedUsage)
            {
                string nodeName = string.Empty;
                // Failing to read a node name must not abort the whole usage search, so the error
                // is logged and the record keeps an empty node name.
                try
                {
                    nodeName = ppLoadUser.GetNodeName();
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Failure occurs while getting node name via dfgDotNetQKB. Exception - {0}", (ex is BFExceptionSingle) ? ((BFExceptionSingle)ex).GetMessage() : ex.Message);
                }

                // The locale is matched by display name among cached locales, so it is null when
                // no locale with that name has been cached for this QKB yet.
                usageList.Add(new Usage(ppLoadUser.GetDefinitionName(), "Definition", GetLocaleByName(ppLoadUser.GetLocaleName()), QKBLocaleService.GetQKBDefType(ppLoadUser.GetDefinitionType()), ppLoadUser.token, nodeName));
            }
            
            foreach (UserOfFileNotLoaded ppNonLoadUser in notLoadedUsage)
            {
                usageList.Add(new Usage(ppNonLoadUser.definition, "Definition", GetLocaleFromCache(ppNonLoadUser.locale), QKBLocaleService.GetQKBDefType(ppNonLoadUser.type), ppNonLoadUser.token, Resources.UnkownString));
            }

            // Distinct keeps the first record for each ID. Because loaded users are added first, a
            // loaded record wins over a not-loaded record with the same ID.
            return usageList.Distinct(new UsageComparer()).ToList();
        }

        /// <summary>
        /// Treats two Usage records as equal when their IDs are equal. A null Usage hashes like an
        /// empty ID but equals only another null.
        /// </summary>
        class UsageComparer : IEqualityComparer<Usage>
        {
            public bool Equals(Usage x, Usage y)
            {
                if (ReferenceEquals(x, y))
                    return true;
                if (x == null || y == null)
                    return false;
                return x.ID == y.ID;
            }
            public int GetHashCode(Usage obj)
            {
                string strToCompare = obj == null ? string.Empty : obj.ID;
                return strToCompare.GetHashCode();
            }
        }

        /// <summary>
        /// Searches the cache by locale Name, not ISO code, limited to locales of the same QKB. It
        /// returns null when nothing matches.
        /// </summary>
        private IQKBLocale GetLocaleByName(string name)
        {
            return localeCache.Values.FirstOrDefault(item => (item.QKB == qkbLocale.QKB) && (item.Name == name));
        }

        private bool IsLocked(IQKBEntity entity)
        {
            return entity != null && lockedEntityIDList.Contains(entity.ID);
        }

        /// <summary>
        /// Wraps an engine definition with the cached locale that owns it and with the given data
        /// type and definition type.
        /// </summary>
        private IQKBDefinition PopulateDefinition(Definition ppDef, IQKBDataType dataType, QKBDefinitionTypes defType)
        {
            string isoName = ppDef.GetLocale().GetISOName();
            IQKBLocale defLocale = GetLocaleFromCache(isoName);

            return new Objects.Definition(ppDef, defLocale, dataType, defType);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns an empty string when the last activation had no errors. Otherwise it returns a
        /// header naming "QKBName/full/locale/path", followed by each error on its own line.
        /// </summary>
        public string ErrorLog
        {
            get
            {
                if (loadErrors.Count > 0)
                {
                    StringBuilder stb = new StringBuilder();
                    stb.AppendFormat(Properties.Resources.QKBLoadingLocaleErrorLogText, string.Format("{0}/{1}", this.qkbLocale.QKB.Name, GetFullPath(this.qkbLocale)));
                    foreach (string logEntry in loadErrors)
                    {
                        stb.Append(Environment.NewLine);
                        stb.Append(logEntry);
                    }
                    return stb.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the path by walking up the Parent chain. For example, a locale "B" whose parent
        /// is "A" and has no parent gives "A/B".
        /// </summary>
        private string GetFullPath(IQKBLocale locale)
        {
            if(locale.Parent != null)
            {
                return string.Format("{0}/{1}", GetFullPath(locale.Parent), locale.Name);
            }
            return locale.Name;
        }

        /// <summary>
        /// Creates the definition in the engine, sets its owner to the current user and wraps it.
        /// The wrapper's data type is rebuilt from the engine definition rather than taken from the
        /// argument. The argument must be a QKBDataType.
        /// </summary>
        public IQKBDefinition AddDefinition(IQKBDataType datatype, QKBDefinitionTypes type, string newName)
        {
            IQKBDefinition definition = null;
            if (IsAvailable)
            {
                QKBDataType appDatatype = datatype as QKBDataType;
                Definition ppDefinition = PPLocale.AddDefinition(appDatatype.ppDatatype, QKBLocaleService.GetPPDefType(type), newName);
                ppDefinition.SetOwner(Environment.UserName);
                definition = PopulateDefinition(ppDefinition, PopulateDataType(ppDefinition.GetDatatype()), type);
            }

            return definition;
        }

        /// <summary>
        /// Makes a deep engine copy and then renames it. The suffix passed to the copy is the tick
        /// count of the default DateTime, which is "0". The final name comes only from SetName on
        /// the result.
        /// </summary>
        public IQKBDataType DuplicateDataType(IQKBDataType dataType, string name)
        {
            IQKBDataType returnDataType = null;
            if (IsAvailable)
            {
                Datatype appDatatype = (dataType as QKBDataType).ppDatatype;
                if (appDatatype != null)
                {
                    Datatype ppDatatype = PPLocale.CopyDatatypeDeep(appDatatype, string.Empty, new DateTime().Ticks.ToString());
                    returnDataType = PopulateDataType(ppDatatype);
                    (returnDataType as QKBDataType).ppDatatype.SetName(name);
                }
            }

            return returnDataType;
        }

        /// <summary>
        /// CreateDefaultCopyDefinitionName returns the original name followed by a free copy
        /// suffix, so Substring past the original name's length leaves just the suffix. For
        /// example, with "Phone" (length 5), only the characters after "Phone" are used. The copy
        /// is then renamed to the given name and owned by the current user, and it keeps the
        /// source's data type and definition type.
        /// </summary>
        public IQKBDefinition DuplicateDefinition(IQKBDefinition definition, string name)
        {
            IQKBDefinition returnDefinition = null;
            if (IsAvailable)
            {
                Objects.Definition oldDefinition = definition as Objects.Definition;
                string copySuffix = this.CreateDefaultCopyDefinitionName(definition);
                int definitionNameLength = definition.Name.Length;
                Definition newDefinition = PPLocale.CopyDefinition(oldDefinition.ppDef, string.Empty, copySuffix.Substring(definitionNameLength));
                newDefinition.SetName(name);
                newDefinition.SetOwner(Environment.UserName);

                returnDefinition = PopulateDefinition(newDefinition, definition.DataType, definition.DefType);
            }

            return returnDefinition;
        }

        /// <summary>
        /// Copies a library under a new short name built from the display name, the type's
        /// extension and the type's folder. It returns null when the session locale could not be
        /// obtained.
        /// </summary>
        public IQKBFileEntity DuplicateFile(IQKBFileEntity file, string name)
        {
            IQKBFileEntity returnFile = null;
            if (LocaleForFile != null)
            {
                string typeExtension = QKBPhysicalFileHelper.GetTypeExtension(file.Type);
                string newShortName = QKBFileEntity.GenerateShortNameFor(name, typeExtension, GetFolderPath(file.Type));

                FendeVel.QKB.ILibrary newfile = LocaleForFile.DuplicateLibrary(file.ShortName, newShortName, name, StringTypeToLibraryType(file.Type), false);
                returnFile = PopulateFile(newfile, file.Type, file.FilePath);
            }

            return returnFile;
        }

        /// <summary>
        /// Appends a numbered copy suffix, starting at 1, and raises the number until no existing
        /// file of the same type has that name. For example, if the names for 1 and 2 are taken,
        /// the one for 3 is returned.
        /// </summary>
        public string CreateDefaultCopyQKBFileName(IQKBFileEntity file)
        {
            int start = 1;
            string copyFileName = file.Name + string.Format(Resources.DefaultCopyNameSuffixFmt, start);
            IList<string> fileNameList = GetFiles(file.Type).Select(item => item.Name).ToList<string>();
            while (fileNameList.Contains(copyFileName))
            {
                start++;
                copyFileName = file.Name + string.Format(Resources.DefaultCopyNameSuffixFmt, start);
            }
            return copyFileName;
        }

        /// <summary>
        /// Same search as CreateDefaultCopyQKBFileName, but it compares against all definitions of
        /// the same definition type across all data types, including inherited ones.
        /// </summary>
        public string CreateDefaultCopyDefinitionName(IQKBDefinition definition)
        {
            int start = 1;
            string copyFileName = definition.Name + string.Format(Resources.DefaultCopyNameSuffixFmt, start);
            IList<string> fileNameList = GetDefinitions(null, definition.DefType, false).Select(item => item.Name).ToList<string>();
            while (fileNameList.Contains(copyFileName))
            {
                start++;
                copyFileName = definition.Name + string.Format(Resources.DefaultCopyNameSuffixFmt, start);
            }
            return copyFileName;
        }

        /// <summary>
        /// The result is true when the engine call returns without throwing while the locale is
        /// available, and false only when it is unavailable.
        /// </summary>
        public bool RemoveDataType(string name)
        {
            bool returnCode = false;
            if (IsAvailable)
            {
                PPLocale.RemoveDatatype(name, true);
                returnCode = true;
            }

            return returnCode;
        }

        public bool RemoveDefinition(IQKBDefinition definition)
        {
            bool returnCode = false;
            if (IsAvailable)
            {
                PPLocale.RemoveDefinition(QKBLocaleService.GetPPDefType(definition.DefType), definition.Name, true);
                returnCode = true;
            }

            return returnCode;
        }

        /// <summary>
        /// The availability check is the licensed-locale check, but the deletion goes through the
        /// session locale.
        /// </summary>
        public bool RemoveQKBFile(IQKBFileEntity file)
        {
            bool returnCode = false;
            if (IsAvailable)
            {
                LocaleForFile.DeleteLibrary(file.ShortName, StringTypeToLibraryType(file.Type));
                returnCode = true;
            }

            return returnCode;
        }

        /// <summary>
        /// Fills the resource format with the type's display name and a number, and returns the
        /// first number from 1 upward whose name is not yet used by a file of that type.
        /// </summary>
        public string CreateDefaultQKBFileName(string type)
        {
            int start = 1;
            string fileFormat = FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DefaultQKBFileNameFmt; 
            IList<string> fileNameList = GetFiles(type).Select(item => item.Name).ToList<string>();

            while (fileNameList.Contains(string.Format(fileFormat, ConvertTypeToTypeName(type), start)))
            {
                start++;
            }
            
            return string.Format(fileFormat, ConvertTypeToTypeName(type), start);
        }

        /// <summary>
        /// An unknown type gives an empty display name, unlike StringTypeToLibraryType, which falls
        /// back to Chopper.
        /// </summary>
        public static string ConvertTypeToTypeName(string type)
        {
            switch (type)
            {
                case "ChopTable":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFileChopTableTypeName;
                case "Grammar":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFileGrammarTypeName;
                case "Phonetics":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFilePhonetixTypeName;
                case "Regex":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFileRegexTypeName;
                case "Scheme":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFileSchemeTypeName;
                case "Vocab":
                    return FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.QKBFileVocabTypeName;

            }

            return string.Empty;
        }

        /// <summary>
        /// The definition name format takes only the number. Existing names are gathered from every
        /// data type, including inherited ones.
        /// </summary>
        public string CreateDefaultDefintionName(QKBDefinitionTypes type)
        {
            int start = 1;
            string fileFormat = FendeVel.Unity.QualityKnowledgeBases.Properties.Resources.DefaultDefinitionNameFmt;
            IList<string> fileNameList = GetDefinitions(null, type, false).Select(item => item.Name).ToList<string>();

            while (fileNameList.Contains(string.Format(fileFormat, start)))
            {
                start++;
            }

            return string.Format(fileFormat, start);
        }

        /// <summary>
        /// Wraps every data type sorted by name, optionally including those inherited from parent
        /// locales. It then links each one to the entry in the same list that overrides it. It
        /// never returns null: an unavailable locale gives an empty list.
        /// </summary>
        public IList<IQKBDataType> GetDataTypes(bool includeParentDatatypes)
        {
            IList<IQKBDataType> returnDataTypes = null;
            if (IsAvailable)
            {
                List<QKBDataType> qkbDataTypes =
                        (from ppdts in PPLocale.GetDatatypes(includeParentDatatypes).OrderBy(ppdts => ppdts.GetName()) select PopulateDataType(ppdts)).ToList();

                foreach(QKBDataType qkbDataType in qkbDataTypes)
                {
                    QKBDataType overrideBy = QKBLocaleService.FindOverriddenBy<QKBDataType>(qkbDataType, qkbDataTypes);
                    if(overrideBy != null)
                    {
                        qkbDataType.OverriddenBy = overrideBy;
                    }
                }

                returnDataTypes = qkbDataTypes.Cast<IQKBDataType>().ToList();
            }

            if (returnDataTypes == null)
            {
                returnDataTypes = new List<IQKBDataType>();
            }

            return returnDataTypes;
        }

        /// <summary>
        /// Looks only at this locale's own data types, not inherited ones, and returns the first
        /// one whose name matches exactly, or null.
        /// </summary>
        public IQKBDataType GetDataType(string name)
        {
            IQKBDataType returnDataType = null;
            if (IsAvailable)
            {
                List<QKBDataType> qkbDataTypes =
                        (from ppdt in PPLocale.GetDatatypes(false) where ppdt.GetName() == name select PopulateDataType(ppdt)).ToList();
                if (qkbDataTypes != null && qkbDataTypes.Count > 0)
                {
                    returnDataType = qkbDataTypes[0];
                }
            }

            return returnDataType;
        }

        /// <summary>
        /// Collects definitions for every pair of data type and definition type. The data types are
        /// all of them, including inherited ones, when the argument is null or AllDataType;
        /// otherwise only the given one. Results are grouped by data type in name order, then by
        /// definition type.
        /// </summary>
        public IList<IQKBDefinition> GetDefinitions(IQKBDataType datatype, QKBDefinitionTypes type, bool includeParentDefinitions)
        {
            List<IQKBDefinition> definitions = null;
            if (IsAvailable)
            {
                List<QKBDefinitionTypes> defTypes = new List<QKBDefinitionTypes>();
                List<IQKBDataType> dataTypes = new List<IQKBDataType>();

                if (type == QKBDefinitionTypes.AllDefinitions)
                {
                    foreach(QKBDefinitionTypes aType in System.Enum.GetValues(typeof(QKBDefinitionTypes)))
                    {
                        defTypes.Add(aType);
                    }
                    // Enum.GetValues returns members ordered by value. Removing index 0 drops the
                    // lowest-valued member and keeps all the others.
                    defTypes.RemoveAt(0);
                }
                else
                {
                    defTypes.Add(type);
                }

                if (datatype == null || datatype == QKBDataType.AllDataType)
                {
                    dataTypes.AddRange(GetDataTypes(true));
                }
                else
                {
                    dataTypes.Add(datatype);
                }

                definitions = new List<IQKBDefinition>();

                foreach (IQKBDataType dat in dataTypes)
                {
                    QKBDataType appDat = dat as QKBDataType;
                    foreach(QKBDefinitionTypes det in defTypes)
                    {
                        try
                        {
                            definitions.AddRange
                                (
                                    (from ppdef in PPLocale.GetDefinitions(appDat.ppDatatype, QKBLocaleService.GetPPDefType(det), includeParentDefinitions)
                                        select PopulateDefinition(ppdef, dat, det)
                                    ).ToList<IQKBDefinition>()
                                );
                        }
                        catch(Exception ex)
                        {
                            string name = dat.Name;
                            throw ex;
                        }
                    }
                }
            }

            if (definitions == null)
            {
                definitions = new List<IQKBDefinition>();
            }

            return definitions;
        }

        /// <summary>
        /// Searches the data types in name order and returns the first definition of the given type
        /// and name. The search stops at the first data type that holds one.
        /// </summary>
        public IQKBDefinition GetDefinition(IQKBDataType dataType, QKBDefinitionTypes defType, string name)
        {
            // AllDefinitions is rejected before the availability check, so it throws even when
            // the locale isn't loaded.
            if (defType == QKBDefinitionTypes.AllDefinitions)
            {
                throw new Exception("Invalid argument");
            }

            IQKBDefinition returnDef = null;
            if (IsAvailable)
            {
                List<IQKBDataType> dataTypes = new List<IQKBDataType>();
                if (dataType == null || dataType == QKBDataType.AllDataType)
                {
                    dataTypes.AddRange(GetDataTypes(true));
                }
                else
                {
                    dataTypes.Add(dataType);
                }

                foreach (IQKBDataType dat in dataTypes)
                {
                    QKBDataType ppDatatype = dat as QKBDataType;
                    try
                    {
                        Definition ppDef = PPLocale.FindDefinitionByName(ppDatatype.ppDatatype, QKBLocaleService.GetPPDefType(defType), name);
                        if (ppDef != null)
                        {
                            returnDef = PopulateDefinition(ppDef, dat, defType);
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string typeName = dat.Name;
                        throw ex;
                    }
                }
            }

            return returnDef;
        }

        /// <summary>
        /// Creates an empty library whose short name is generated from the display name, extension
        /// and folder. It returns null when the session locale is unavailable.
        /// </summary>
        public IQKBFileEntity AddFile(string type, string newName, string description)
        {
            if (LocaleForFile != null)
            {
                string folderPath = GetFolderPath(type);
                string typeExtension = QKBPhysicalFileHelper.GetTypeExtension(type);
                string shortName = QKBFileEntity.GenerateShortNameFor(newName, typeExtension, folderPath);

                FendeVel.QKB.ILibrary file = LocaleForFile.CreateLibrary(shortName, newName, description, StringTypeToLibraryType(type));
                return PopulateFile(file, type);
            }

            return null;
        }

        /// <summary>
        /// Both separators are backslashes and the result ends with one, for example the QKB path,
        /// "\", the type's folder name, then "\".
        /// </summary>
        private string GetFolderPath(string type)
        {
            return qkbLocale.QKB.Path + "\\" + FendeVel.Unity.QualityKnowledgeBases.Objects.QKBPhysicalFileHelper.GetFolderName(type) + "\\";
        }

        /// <summary>
        /// By default both distributed and custom libraries of this locale are listed.
        /// </summary>
        public IList<IQKBFileEntity> GetFiles(string fileType)
        {
            return GetFiles(fileType, VaultFileFilter.SearchForDistributedAndCustom);
        }

        /// <summary>
        /// SearchForRoot queries libraries of the type without an ISO code. Any other filter
        /// queries this locale, and the final flag is true only for SearchForDistributedAndCustom.
        /// Results are sorted by locale ISO and then by name, and an unavailable locale gives an
        /// empty list.
        /// </summary>
        public IList<IQKBFileEntity> GetFiles(string fileType, VaultFileFilter filter)
        {
            List<IQKBFileEntity> files = null;
            
            if (LocaleForFile != null)
            {
                IList<FendeVel.QKB.ILibraryInfo> availableLibraryInfoes = null;

                if(filter == VaultFileFilter.SearchForRoot)
                {
                    availableLibraryInfoes = session.QKB.GetAvailableLibraryInfo(StringTypeToLibraryType(fileType));
                }
                else
                {
                    availableLibraryInfoes = session.QKB.GetAvailableLibraryInfo(qkbLocale.ISOName, StringTypeToLibraryType(fileType), filter == VaultFileFilter.SearchForDistributedAndCustom);
                }
                
                if (availableLibraryInfoes != null)
                {
                    files = (from lib in availableLibraryInfoes.OrderBy(lib => lib.LocaleISO).ThenBy(lib => lib.Name) select PopulateFile(lib, fileType)).ToList<IQKBFileEntity>();
                }
            }
            
            if (files == null)
            {
                files = new List<IQKBFileEntity>();
            }
            
            return files;
        }

        /// <summary>
        /// The new data type is wrapped with this instance's locale directly, not with a cached
        /// one.
        /// </summary>
        public IQKBDataType AddDataType(string newName)
        {
            IQKBDataType returnDataType = null;
            if (IsAvailable)
            {
                returnDataType = new QKBDataType(qkbLocale, PPLocale.AddDatatype(newName));
            }

            return returnDataType;
        }

        /// <summary>
        /// Asks the engine for users of the library by short name and the file's locale ISO code.
        /// The engine fills the two lists through the ref arguments.
        /// </summary>
        public IList<Usage> FindUsageImpl(IQKBFileEntity file)
        {
            string fileString = file.ShortName;
            IList<Usage> usageList = new List<Usage>();
            List<UserOfFileLoaded> loadedUsage = new List<UserOfFileLoaded>();
            List<UserOfFileNotLoaded> notLoadedUsage = new List<UserOfFileNotLoaded>();
            Qkb.Instance(false).UsageOfLibrary(fileString, file.Locale.ISOName, false, ref loadedUsage, ref notLoadedUsage);

            return PopualteUsage(loadedUsage, notLoadedUsage);
        }

        /// <summary>
        /// Same search as the file overload, for callers that have only a short name and an ISO
        /// code.
        /// </summary>
        public IList<Usage> FindUsageImpl(string fileShortName, string LocaleISOName)
        {
            IList<Usage> usageList = new List<Usage>();
            List<UserOfFileLoaded> loadedUsage = new List<UserOfFileLoaded>();
            List<UserOfFileNotLoaded> notLoadedUsage = new List<UserOfFileNotLoaded>();
            Qkb.Instance(false).UsageOfLibrary(fileShortName, LocaleISOName, false, ref loadedUsage, ref notLoadedUsage);

            return PopualteUsage(loadedUsage, notLoadedUsage);
        }

        /// <summary>
        /// The argument must be a Definition wrapper, because its engine definition reports its own
        /// users.
        /// </summary>
        public IList<Usage> FindUsageImpl(IQKBDefinition definition)
        {
            IList<Usage> usageList = new List<Usage>();
            List<UserOfFileLoaded> loadedUsage = new List<UserOfFileLoaded>();
            List<UserOfFileNotLoaded> notLoadedUsage = new List<UserOfFileNotLoaded>();
            Definition ppDefinition = (definition as Objects.Definition).ppDef;
            ppDefinition.UsedBy(false, ref loadedUsage, ref notLoadedUsage);
            
            return PopualteUsage(loadedUsage, notLoadedUsage);
        }

        /// <summary>
        /// The argument must be a QKBDataType, because its engine data type reports its own users.
        /// </summary>
        public IList<Usage> FindUsageImpl(IQKBDataType datatype)
        {
            IList<Usage> usageList = new List<Usage>();
            List<UserOfFileLoaded> loadedUsage = new List<UserOfFileLoaded>();
            List<UserOfFileNotLoaded> notLoadedUsage = new List<UserOfFileNotLoaded>();
            Datatype ppDatatype = (datatype as QKBDataType).ppDatatype;
            ppDatatype.UsedBy(false, ref loadedUsage, ref notLoadedUsage);

            return PopualteUsage(loadedUsage, notLoadedUsage);
        }

        /// <summary>
        /// Definition and data type names are checked by the engine locale, so these checks need
        /// PPLocale.
        /// </summary>
        public CheckNameResult CheckDefinitionName(DefinitionType type, string newName)
        {
            return PPLocale.CheckDefinitionName(type, newName);
        }

        public CheckNameResult CheckDatatypeName(string newName)
        {
            return PPLocale.CheckDatatypeName(newName);
        }

        public CheckNameResult CheckDatatypeTokenName(string datatypeName, string tokenName)
        {
            return PPLocale.CheckDatatypeTokenName(datatypeName, tokenName);
        }

        /// <summary>
        /// File names are checked by the session's QKB for the library type, and the result is
        /// mapped to the app's enum.
        /// </summary>
        public CheckNameResult CheckFileName(string fileName, string fileType)
        {
            return Convert(session.QKB.CheckLibraryName(fileName, StringTypeToLibraryType(fileType)));
        }

        /// <summary>
        /// Maps values by name. Any value not listed falls through to Valid.
        /// </summary>
        private CheckNameResult Convert(FendeVel.QKB.IQKB.CheckNameResult result)
        {
            switch (result)
            {
                case FendeVel.QKB.IQKB.CheckNameResult.Duplicate:
                    return CheckNameResult.Duplicate;
                case FendeVel.QKB.IQKB.CheckNameResult.EndsWithPeriod:
                    return CheckNameResult.EndsWithPeriod;
                case FendeVel.QKB.IQKB.CheckNameResult.Error:
                    return CheckNameResult.Error;
                case FendeVel.QKB.IQKB.CheckNameResult.TooLong:
                    return CheckNameResult.TooLong;
                case FendeVel.QKB.IQKB.CheckNameResult.Valid:
                    return CheckNameResult.Valid;
                case FendeVel.QKB.IQKB.CheckNameResult.WarningReserved:
                    return CheckNameResult.WarningReserved;
            }
            return CheckNameResult.Valid;
        }

        public void Dispose()
        {
        }

        #endregion
    }
}
