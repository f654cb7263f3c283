using System;
using System.Collections.Generic;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// A wrapper for Blue Fusion PP Locale obj. 
    /// </summary>
    public class QKBLocale : IQKBLocale
    {
        /// <summary>
        /// Static instance for "All Locales":
        /// </summary>
        public static QKBLocale AllLocales = new QKBLocale();

        private bool isReadOnly;

        /// <summary>
        /// Builds the "All Locales" placeholder, which has no QKB and is always read-only.
        /// </summary>
        private QKBLocale()
        {
            this.Name = Resources.LocalesAll;
            this.ISOName = string.Empty;
            this.IsReadOnly = true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="qkb"></param>
        /// <param name="ppLocale"></param>
        public QKBLocale(IDMSQKB qkb, Locale ppLocale)
        {
            this.Init(qkb, ppLocale.GetISOName(), ppLocale.GetDescription());

            Locale parent = ppLocale.GetParent();
            if (parent != null)
            {
                // The parent chain is rebuilt recursively as new objects; the parent's
                // ChildrenLocale list does not get this locale added to it.
                this.Parent = new QKBLocale(qkb, parent);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="qkb"></param>
        /// <param name="pair"></param>
        public QKBLocale(IDMSQKB qkb, LocalePair pair)
        {
            this.Init(qkb, pair.GetISOName(), pair.GetDescription());
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="qkb"></param>
        /// <param name="isoName"></param>
        /// <param name="description"></param>
        public QKBLocale(IDMSQKB qkb, string isoName, string description)
        {
            this.Init(qkb, isoName, description);
        }

        private void Init(IDMSQKB qkb, string isoName, string description)
        {
            this.QKB = qkb;
            this.ISOName = isoName;
            this.Name = description;
            ChildrenLocale = new List<IQKBLocale>();
        }

        #region IQKBLocale Implementation

        /// <summary>
        /// Child locales of this locale.
        /// </summary>
        public IList<IQKBLocale> ChildrenLocale { get; private set; }

        /// <summary>
        /// Parent locale of this locale.
        /// </summary>
        public IQKBLocale Parent 
        { 
            get; 
            internal set; 
        }

        /// <summary>
        /// QKB this locale belongs to.
        /// </summary>
        public IDMSQKB QKB { get; private set; }

        /// <summary>
        /// ISO name of this locale.
        /// </summary>
        public string ISOName { get; private set; }
		
        /// <summary>
        /// Whether this locale is licensed.
        /// </summary>
        public bool IsLicensed
        {
            get;
            internal set;
        }

        /// <summary>
        /// Whether this entity is readonly.
        /// </summary>
        public bool IsReadOnly 
        {
            // A flag set to true on this locale wins; otherwise the owning QKB decides. A null QKB
            // throws here unless the flag is set.
            get { return isReadOnly ? isReadOnly : QKB.IsReadOnly; }
            set { isReadOnly = value; }
        }

        /// <summary>
        /// Type of locale.
        /// </summary>
        public string LocaleType
        {
            get 
            {
                string type = QKBEntityTypes.LocaleLocale;
                // Five-character ISO names count as full locales; any other length is global when
                // there is no parent and a language otherwise.
                if(this.ISOName.Length != 5)
                {
                    type = this.Parent == null ? QKBEntityTypes.LocaleGlobal : QKBEntityTypes.LocaleLanguage; 
                }
                return type;
            }
        }

        /// <summary>
        /// Name of this locale.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Type of this entity.
        /// </summary>
        public string Type 
        {
            get { return QKBEntityTypes.Locale; }
        }

        /// <summary>
        /// ID of this locale.
        /// </summary>
        public string ID
        {
            get { return GetID(this.QKB, this.ISOName); }
        }

        #endregion

        /// <summary>
        /// Locale name.
        /// </summary>
        /// <returns>Name of this locale.</returns>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Get entity id from QKB ID and iso name.
        /// </summary>
        /// <param name="qkb">QKB ID.</param>
        /// <param name="isoName">ISO Name</param>
        /// <returns>Entity ID.</returns>
        public static string GetID(IDMSQKB qkb, string isoName)
        {
            // With no QKB the ID is empty, so every locale without a QKB gets the same ID.
            return qkb != null ? qkb.ID + isoName : string.Empty;
        }

        /// <summary>
        /// Compare two locales to see which is higher level.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns>0 or less: second is higher or equal level; >0: first is higher level.</returns>
        public static int Compare(IQKBLocale first, IQKBLocale second)
        {
            // Ancestry is checked first and ranks by depth; only unrelated locales fall back to
            // the type levels.
            if (IsDescendant(first, second))
            {
                return CountLevelDifference(first, second);
            }

            if (IsDescendant(second, first))
            {
                return -CountLevelDifference(second, first);
            }

            // For example global (3) against locale (1) gives 2, so the first locale is higher.
            return GetLevel(first.LocaleType) - GetLevel(second.LocaleType);
        }

        private static int GetLevel(string localeType)
        {
            switch (localeType)
            {
                case QKBEntityTypes.LocaleGlobal: return 3;
                case QKBEntityTypes.LocaleLanguage: return 2;
                case QKBEntityTypes.LocaleLocale: return 1;
                default: return 0;
            }
        }

        /// <summary>
        /// Test whether first locale is descendant of second locale.
        /// </summary>
        /// <param name="highLevelLocal">Possible higher locale.</param>
        /// <param name="lowLevelLocale">Possible lower locale.</param>
        /// <returns>BOOL.</returns>
        public static bool IsDescendant(IQKBLocale highLevelLocal, IQKBLocale lowLevelLocale)
        {
            bool isDesc = false;
            // A null or childless high locale is never an ancestor, which also ends the recursion.
            if (highLevelLocal == null || lowLevelLocale == null || highLevelLocal.ChildrenLocale == null || highLevelLocal.ChildrenLocale.Count == 0)
            {
                return isDesc;
            }

            // Contains uses the locale's Equals, which QKBLocale does not override, so a match
            // must be the same object.
            if (highLevelLocal.ChildrenLocale.Contains(lowLevelLocale))
            {
                isDesc = true;
            }
            else
            {
                foreach (var childLocale in highLevelLocal.ChildrenLocale)
                {
                    if (IsDescendant(childLocale, lowLevelLocale))
                    {
                        isDesc = true;
                        break;
                    }
                }
            }

            return isDesc;
        }

        /// <summary>
        /// Returns the depth from the high locale down to the low one: 1 for a direct child, 2 for
        /// a grandchild, and 0 when the low locale is not below it.
        /// </summary>
        private static int CountLevelDifference(IQKBLocale highLevelLocal, IQKBLocale lowLevelLocale)
        {
            if (highLevelLocal == null || lowLevelLocale == null)
            {
                return 0;
            }

            if (highLevelLocal.ChildrenLocale.Contains(lowLevelLocale))
            {
                return 1;
            }

            int levelDiff = 0;
            foreach (var childLocale in highLevelLocal.ChildrenLocale)
            {
                var deepLevelDiff = CountLevelDifference(childLocale, lowLevelLocale);
                if (deepLevelDiff > 0)
                {
                    levelDiff += deepLevelDiff + 1;
                    break;
                }
            }
            return levelDiff;
        }
    }
}
