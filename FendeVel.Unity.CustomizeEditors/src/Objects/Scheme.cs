/*
 * Represents one scheme and loads or saves its properties and options through
 * ICustomizeDataAccessService. InitOptions fetches a packed option word and unpacks it into
 * ApplyType, IsCaseSensitive, IsTrimSpace and MatchDefinitionID, and SaveSettings packs them back.
 * The service finds the file by QKBPath, ShortName and handleLocale, a locale that moves only on
 * first assignment or after a successful save. Only the injection constructor sets svcDataAccess,
 * so the service-backed members need an instance built that way.
 */
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class Scheme : IScheme
    {
        #region Fields
        /// <summary>
        /// Bit flags of the packed option word; TransBitToOption and TransOptionToBit translate
        /// between these bits and the properties.
        /// </summary>
        private const UInt32 DF_SCHEME_OPT_ELEMENT = 1;
        private const UInt32 DF_SCHEME_OPT_CASE_INS = 2;
        private const UInt32 DF_SCHEME_OPT_MATCH_DEF = 4;
        private const UInt32 DF_SCHEME_OPT_NO_TRIM = 512;

        IUnityContainer container;
        ICustomizeDataAccessService svcDataAccess;
        string name;
        string locale;
        /// <summary>
        /// The locale under which the service currently finds the scheme file; it can lag behind
        /// Locale until SaveSettings completes.
        /// </summary>
        string handleName;
        string handleLocale;
        IList<StringPair> entries;
        #endregion
        #region Constructors
        public Scheme()
        {
        }

        /// <summary>
        /// ID is built as Type plus FilePath; Type is the constant Scheme, so a path p.sch gives
        /// Schemep.sch.
        /// </summary>
        public Scheme(string filePath)
        {
            FilePath = filePath;
            ID = Type + FilePath;
        }

        public Scheme(string name, string qkbPath, string shortFileName, string filePath)
        {
            this.Name = name;
            this.handleName = name;
            this.QKBPath = qkbPath;
            this.ShortName = shortFileName;
            this.FilePath = filePath;
            this.ID = Type + FilePath;
        }

        [InjectionConstructor]
        public Scheme(IUnityContainer container, ICustomizeDataAccessService svcDataAccess)
        {
            this.container = container;
            this.svcDataAccess = svcDataAccess;
        }
        #endregion
        #region Functions
        private IList<StringPair> LoadEntries()
        {
            string errMsg;
            return svcDataAccess.LoadSchemeEntries(QKBPath, this.handleLocale, ShortName, out errMsg);
        }
        #endregion

        #region IScheme Members
        public ApplyTypes ApplyType { get; set; }

        public string ChopTableID { get; set; }

        public string MatchDefinitionID { get; set; }

        public bool IsCaseSensitive { get; set; }

        public bool IsTrimSpace { get; set; }

        public int Sensitivity { get; set; }

        public bool InitOptions(out string errMsg)
        {
            errMsg = string.Empty;
            UInt32 options = 0;
            string matchDefinitionStr = string.Empty;
            UInt32 sensitivity = 0;
            if (!string.IsNullOrEmpty(ShortName))
            {
                if (!svcDataAccess.GetSchemeOptions(QKBPath, this.handleLocale, ShortName, out options, out matchDefinitionStr, out sensitivity, out errMsg))
                {
                    errMsg = "Unable to get scheme options due to:" + errMsg;
                    return false;
                }
            }
            else
            {
                // Defaults used when there is no short name: 1032 has none of bits 1, 2, 4 or 512
                // set, so the result is Phrase, case sensitive, trimmed, with no match definition
                // and sensitivity 85.
                options = 1032;
                sensitivity = 85;
            }
            // This must come before TransBitToOption, which resets MatchDefinitionID to null when
            // the match-definition bit is clear.
            this.MatchDefinitionID = matchDefinitionStr;
            this.Sensitivity = (int)sensitivity;
            TransBitToOption(options);
            return true;
        }
        public bool SaveSettings(out string errMsg)
        {
            // An empty FilePath marks a scheme not yet created; a null FilePath does not take this
            // branch.
            if (this.FilePath == "")
            {
                this.FilePath = svcDataAccess.GetSchemeFilePath(this.QKBPath, out errMsg);
                if (!this.svcDataAccess.CreateNewScheme(this.QKBPath, this.Locale, this.FilePath, this.Name, out errMsg))
                {
                    errMsg = "Unable to create new scheme due to: " + errMsg;
                    return false;
                }
                // The new file is addressed by its short name from now on.
                this.ShortName = System.IO.Path.GetFileName(this.FilePath);

                SetHandleLocale(this.Locale);
            }

            uint options = TransOptionToBit();



            // Passes both the handle locale, to find the file, and Locale, the value to store: a
            // scheme loaded as en-US and then set to fr-FR is found under en-US and saved as
            // fr-FR.
            if (!svcDataAccess.SaveSchemeSettings(this.QKBPath, this.handleLocale, this.ShortName, this.Locale, this.Name, this.Description, options, this.MatchDefinitionID, (uint)this.Sensitivity, out errMsg))
            {
                errMsg = "Unable to save scheme settings due to: " + errMsg;
                return false;
            }

            // The handle follows Locale only after a successful save, so later loads and saves
            // find the file under its stored locale.
            SetHandleLocale(this.Locale);

            return true;

        }

        /// <summary>
        /// Unpacks the option word; for example 7 gives Element, case insensitive and trimmed, and
        /// keeps MatchDefinitionID because bit 4 is set.
        /// </summary>
        private void TransBitToOption(UInt32 options)
        {
            if ((options & DF_SCHEME_OPT_ELEMENT) == DF_SCHEME_OPT_ELEMENT)
                ApplyType = ApplyTypes.Element;
            else
                ApplyType = ApplyTypes.Phrase;
            if ((options & DF_SCHEME_OPT_MATCH_DEF) == 0)
                MatchDefinitionID = null;

            if ((options & DF_SCHEME_OPT_CASE_INS) != 0)
                IsCaseSensitive = false;
            else
                IsCaseSensitive = true;

            if ((options & DF_SCHEME_OPT_NO_TRIM) != 0)
                IsTrimSpace = false;
            else
                IsTrimSpace = true;
        }

        /// <summary>
        /// Inverse of TransBitToOption: Element, not case sensitive, trimmed and with a match
        /// definition packs bits 1, 2 and 4, giving 7.
        /// </summary>
        private uint TransOptionToBit()
        {
            UInt32 options = 0;
            if (ApplyType == ApplyTypes.Element)
                options |= DF_SCHEME_OPT_ELEMENT;
            // A null MatchDefinitionID, like "(None)", leaves the match-definition bit clear.
            if (this.MatchDefinitionID != null && this.MatchDefinitionID != "(None)")
                options |= DF_SCHEME_OPT_MATCH_DEF;
            if (!IsCaseSensitive) options |= DF_SCHEME_OPT_CASE_INS;
            if (!IsTrimSpace) options |= DF_SCHEME_OPT_NO_TRIM;

            return options;
        }
        #endregion
        #region IQKBEditorEntity Members

        public string Name { get; set; }

        public string Type { get { return "Scheme"; } }

        public string ID { get; set; }

        public IList<StringPair> Entries
        {
            get
            {
                // Loaded once and copied into a new list; later reads return the cached list, and
                // SaveEntries does not refresh it.
                if (entries == null)
                {
                    entries = new List<StringPair>();
                    foreach (StringPair entry in LoadEntries())
                        entries.Add(entry);
                }
                return entries;
            }
        }

        public bool SaveEntries(IList<StringPair> currentList, out string errMsg)
        {
            return svcDataAccess.SaveScheme(this.QKBPath, this.handleLocale, this.ShortName, currentList, out errMsg);
        }

        public string Description { get; set; }

        public string QKBPath { get; set; }

        public string ShortName { get; set; }

        public string FilePath { get; set; }

        public string Locale
        {
            get
            {
                return locale;
            }
            set
            {
                locale = value;
                // Only the first assignment moves the handle; later changes wait for SaveSettings,
                // so the existing file can still be found.
                if (string.IsNullOrEmpty(handleLocale))
                    SetHandleLocale(value);
            }
        }

        private void SetHandleLocale(string handleValue)
        {
            this.handleLocale = handleValue;
        }
        #endregion

    }
}
