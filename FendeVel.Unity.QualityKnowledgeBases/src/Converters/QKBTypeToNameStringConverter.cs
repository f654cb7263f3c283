/*
 * Turns a QKB object type into its singular localized display name for one-way binding. It matches
 * on value.ToString(), so the input works as an enum value or a string whose text equals one of
 * the names, compared case-sensitively. Types not listed, such as "DataType", "Token" or "QKB",
 * and null keep the localized unknown string.
 */
using System;
using System.Windows.Data;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    public class QKBTypeToNameStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String typeName = Resources.UnkownString;
            if (value != null)
            {
                // Matching uses the text, not the type. For example, the string "Grammar" and an
                // enum member named Grammar both give GrammarSingularName.
                switch (value.ToString())
                {
                    case "Definition":
                        typeName = Resources.DefinitionSingularName;
                        break;
                    case "ChopTable":
                        typeName = Resources.ChopTableSingularName;
                        break;
                    case "Grammar":
                        typeName = Resources.GrammarSingularName;
                        break;
                    case "Regex":
                        typeName = Resources.RegexLibrarySingularName;
                        break;
                    case "Vocab":
                        typeName = Resources.VocabularyLibrarySingularName;
                        break;
                    case "Phonetics":
                        typeName = Resources.PhoneticsLibrarySingularName;
                        break;
                    case "Scheme":
                        typeName = Resources.SchemeLibrarySingularName;
                        break;
                }
            }

            return typeName;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a display name cannot be mapped back to a type.
            throw new NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
