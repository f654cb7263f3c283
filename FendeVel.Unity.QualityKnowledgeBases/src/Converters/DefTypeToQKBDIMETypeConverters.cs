/*
 * Maps between the QKBDefinitionTypes values and the QKBDIME ItemType values in both directions.
 * Ten definition types have a counterpart, sometimes under a different name: Extraction/Extract,
 * Identification/Identify, Standardization/Standardize. Those ten round-trip unchanged through
 * ConvertToDIMEType and then ConvertFromDIMEType. Each direction has a catch-all result for values
 * it does not map: Unspecified going to ItemType, AllDefinitions coming back.
 */
using System;
using FendeVel.QKBDIME.Item;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    internal class DefTypeToQKBDIMETypeConverters
    {
        public ItemType ConvertToDIMEType(QKBDefinitionTypes type)
        {
            // Unmapped values, such as QKBDefinitionTypes.AllDefinitions, keep this default and
            // come out as ItemType.Unspecified.
            var convertedType = ItemType.Unspecified;

            switch (type)
            {
                case QKBDefinitionTypes.Case:
                    convertedType = ItemType.Case;
                    break;
                case QKBDefinitionTypes.Extraction:
                    convertedType = ItemType.Extract;
                    break;
                case QKBDefinitionTypes.Gender:
                    convertedType = ItemType.Gender;
                    break;
                case QKBDefinitionTypes.Identification:
                    convertedType = ItemType.Identify;
                    break;
                case QKBDefinitionTypes.LanguageGuess:
                    convertedType = ItemType.LanguageGuess;
                    break;
                case QKBDefinitionTypes.LocaleGuess:
                    convertedType = ItemType.LocaleGuess;
                    break;
                case QKBDefinitionTypes.Match:
                    convertedType = ItemType.Match;
                    break;
                case QKBDefinitionTypes.Parse:
                    convertedType = ItemType.Parse;
                    break;
                case QKBDefinitionTypes.PatternAnalysis:
                    convertedType = ItemType.PatternAnalysis;
                    break;
                case QKBDefinitionTypes.Standardization:
                    convertedType = ItemType.Standardize;
                    break;
            }

            return convertedType;
        }

        /// <summary>
        /// Takes a plain Enum and casts it to ItemType, so callers pass a boxed ItemType.
        /// </summary>
        public QKBDefinitionTypes ConvertFromDIMEType(Enum type)
        {
            // AllDefinitions is the fallback, so ItemType.Unspecified or any other unlisted
            // ItemType converts to QKBDefinitionTypes.AllDefinitions. This means AllDefinitions ->
            // Unspecified -> AllDefinitions also round-trips.
            var convertedType = QKBDefinitionTypes.AllDefinitions;

            switch ((ItemType)type)
            {
                case ItemType.Case:
                    convertedType = QKBDefinitionTypes.Case;
                    break;
                case ItemType.Extract:
                    convertedType = QKBDefinitionTypes.Extraction;
                    break;
                case ItemType.Gender:
                    convertedType = QKBDefinitionTypes.Gender;
                    break;
                case ItemType.Identify:
                    convertedType = QKBDefinitionTypes.Identification;
                    break;
                case ItemType.LanguageGuess:
                    convertedType = QKBDefinitionTypes.LanguageGuess;
                    break;
                case ItemType.LocaleGuess:
                    convertedType = QKBDefinitionTypes.LocaleGuess;
                    break;
                case ItemType.Match:
                    convertedType = QKBDefinitionTypes.Match;
                    break;
                case ItemType.Parse:
                    convertedType = QKBDefinitionTypes.Parse;
                    break;
                case ItemType.PatternAnalysis:
                    convertedType = QKBDefinitionTypes.PatternAnalysis;
                    break;
                case ItemType.Standardize:
                    convertedType = QKBDefinitionTypes.Standardization;
                    break;
            }

            return convertedType;
        }
    }
}
