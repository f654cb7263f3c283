using System;
using System.Text;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// Collection of Qkb Entity Types.
    /// </summary>
    public class QKBEntityTypes
    {
        /// <summary>
        /// Locale Type.
        /// </summary>
        public const string Locale = "Locale";

        /// <summary>
        /// Locale Encoding Type.
        /// </summary>
        public const string LocaleEncoding = "LocaleEncoding";

        /// <summary>
        /// Global Locale Relationship Type.
        /// </summary>
        public const string LocaleGlobal = "LocaleGlobal";

        /// <summary>
        /// Language Locale Relationship Type.
        /// </summary>
        public const string LocaleLanguage = "LocaleLanguage";

        /// <summary>
        /// Locale Locale Relationship Type.
        /// </summary>
        public const string LocaleLocale = "LocaleLocale";

        /// <summary>
        /// Data Type Type.
        /// </summary>
        public const string DataType = "DataType";

        /// <summary>
        /// Token Type.
        /// </summary>
        public const string Token = "Token";

        /// <summary>
        /// QKB Type.
        /// </summary>
        public const string QKB = "QKB";

        /// <summary>
        /// Definition Type.
        /// </summary>
        public const string Definition = "Definition";

        /// <summary>
        /// Case Definition Type.
        /// </summary>
        public const string CaseDefinition = "CaseDefinition";

        /// <summary>
        /// Extraction Definition Type.
        /// </summary>
        public const string ExtractionDefinition = "ExtractionDefinition";

        /// <summary>
        /// Gender Definition Type.
        /// </summary>
        public const string GenderDefinition = "GenderDefinition";

        /// <summary>
        /// Identification Definition Type.
        /// </summary>
        public const string IdentificationDefinition = "IdentificationDefinition";

        /// <summary>
        /// Language Guess Definition Type.
        /// </summary>
        public const string LanguageGuessDefinition = "LanguageGuessDefinition";

        /// <summary>
        /// Locale Definition Type.
        /// </summary>
        public const string LocaleDefinition = "LocaleDefinition";

        /// <summary>
        /// Match Definition Type.
        /// </summary>
        public const string MarchDefinition = "MarchDefinition";

        /// <summary>
        /// Parse Definition Type.
        /// </summary>
        public const string ParseDefinition = "ParseDefinition";

        /// <summary>
        /// Pattern Analysis Definition Type.
        /// </summary>
        public const string PatternAnalysisDefinition = "PatternAnalysisDefinition";

        /// <summary>
        /// Standardization Definition Type.
        /// </summary>
        public const string StandardizationDefinition = "StandardizationDefinition";
    }
}
