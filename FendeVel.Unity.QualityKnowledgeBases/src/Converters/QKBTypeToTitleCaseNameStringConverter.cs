/*
 * Gives the title-case form of the singular display name for a QKB object type, for one-way
 * binding. It uses the same seven keys as QKBTypeToNameStringConverter and should stay in step
 * with them. Matching uses value.ToString() and is case-sensitive. Null or an unlisted type, such
 * as "Token", gives the localized unknown string.
 */
using System;
using System.Windows.Data;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    public class QKBTypeToTitleCaseNameStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String typeName = Resources.UnkownString;
            if (value != null)
            {
                // The text of the value picks the resource. For example, "Regex" gives
                // RegexLibrarySingularTitleCaseName, while "regex" falls through to the unknown
                // string.
                switch (value.ToString())
                {
                    case "Definition":
                        typeName = Resources.DefinitionSingularTitleCaseName;
                        break;
                    case "ChopTable":
                        typeName = Resources.ChopTableSingularTitleCaseName;
                        break;
                    case "Grammar":
                        typeName = Resources.GrammarSingularTitleCaseName;
                        break;
                    case "Regex":
                        typeName = Resources.RegexLibrarySingularTitleCaseName;
                        break;
                    case "Vocab":
                        typeName = Resources.VocabularyLibrarySingularTitleCaseName;
                        break;
                    case "Phonetics":
                        typeName = Resources.PhoneticsLibrarySingularTitleCaseName;
                        break;
                    case "Scheme":
                        typeName = Resources.SchemeLibrarySingularTitleCaseName;
                        break;
                }
            }

            return typeName;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a title-case name cannot be converted back to a type.
            throw new NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
