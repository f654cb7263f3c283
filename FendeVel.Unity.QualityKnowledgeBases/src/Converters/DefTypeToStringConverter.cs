/*
 * Turns a QKBDefinitionTypes value into a display name for one-way WPF binding. The converter
 * parameter picks the form: "Singular" gives the singular name, SUFFIX gives the plural name
 * wrapped in the suffix format, and anything else gives the plural name. The names come from
 * DefinitionsListPM.
 */
using System;
using System.Windows.Data;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    public class DefTypeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Parameter value that bindings pass to ask for the suffix-formatted name. The "Singular"
        /// key has no matching constant.
        /// </summary>
        public const String SUFFIX = "Suffix";

        #region IValueConverter Members

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Boolean pluralForm = true;
            Boolean suffix = false; 

            // A null value or a non-definition-type value gives the localized unknown string
            // instead of throwing.
            if (value == null || !(value is QKBDefinitionTypes))
                return Resources.UnkownString;

            QKBDefinitionTypes type = (QKBDefinitionTypes)value;
            // When given, the parameter is cast to String, so it must be a string. The suffix
            // option leaves pluralForm true, so the suffix always wraps the plural name.
            if (parameter != null)
                switch ((String)parameter)
                {
                    case "Singular":
                        pluralForm = false;
                        break;
                    case SUFFIX:
                        suffix = true;
                        break;
                    default:
                        pluralForm = true;
                        break;
                }

            String name = pluralForm ?
                DefinitionsListPM.GetTypeNamePlural(type)
                : DefinitionsListPM.GetTypeName(type);

            if (suffix)
            {
                name = String.Format(Resources.DefinitionTypeSuffixFmt, name);
            }
            return name;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
