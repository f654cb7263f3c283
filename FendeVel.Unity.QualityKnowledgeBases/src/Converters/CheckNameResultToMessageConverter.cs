/*
 * Turns a CheckNameResult into a full localized validation message for one-way WPF binding. The
 * converter parameter can carry context that makes the message more specific. A
 * NameCheckDuplicateInfo adds the file name and locale to the duplicate message. A NameCheckInfo
 * adds the entity type and name to the too-long message, which GetMaxLength and
 * GetDetailedNameTooLongMessage build. Without a matching parameter, a generic resource string is
 * used; any other value gives the empty string.
 */
using System;
using System.Windows.Data;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    public class CheckNameResultToMessageConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String result = String.Empty;
            if (value is CheckNameResult)
                switch ((CheckNameResult)value)
                {
                    case CheckNameResult.Duplicated:
                        // Only a NameCheckDuplicateInfo parameter supplies the file name and
                        // locale that fill the unique-file-name format.
                        if (parameter is NameCheckDuplicateInfo)
                        {
                            result = String.Format(Resources.DataErrorInfoQKBFileNameMustBeUnique, ((NameCheckDuplicateInfo)parameter).FileName, ((NameCheckDuplicateInfo)parameter).Locale);
                        }
                        else
                        {
                            result = Resources.DataErrorInfoNameMustBeUnique;
                        }
                        break;
                    case CheckNameResult.Empty:
                        result = Resources.DataErrorInfoNameRequired;
                        break;
                    case CheckNameResult.InvalidCharacters:
                        result = Resources.DataErrorInfoNameContainsIllegalCharacter; 
                        break;
                    case CheckNameResult.TooLong:
                        // Only a NameCheckInfo parameter gives the entity type and name needed to
                        // count how many characters are over the limit.
                        if (parameter is NameCheckInfo)
                        {
                            result = GetDetailedNameTooLongMessage(((NameCheckInfo)parameter).EntityType, ((NameCheckInfo)parameter).EntityName);
                        }
                        else
                        {
                            result = Resources.DataErrorInfoNameTooLong; 
                        }
                        break;
                    case CheckNameResult.OtherError:
                        result = Resources.DataErrorInfoNameGeneralError;
                        break;
                }

            return result;
        }

        /// <summary>
        /// Builds a message with the shown name, the number of excess characters, a singular or
        /// plural "character" word and the limit, falling back to the generic message when the
        /// entity type has no known limit.
        /// </summary>
        private String GetDetailedNameTooLongMessage(String entityType, String name)
        {
            int maxLength = this.GetMaxLength(entityType);

            // Long names are cut for display only. For example, a 300-character name shows its
            // first 256 characters plus "...", while the excess count still uses the full length.
            String displayName = name.Length > 256 ? String.Format(@"{0}...", name.Substring(0, 256)) : name;

            // GetMaxLength returns 0 for unknown entity types, which selects the generic message
            // here.
            if (maxLength <= 0)
            {
                return Resources.DataErrorInfoNameTooLong;
            }
            else
            {
                // For example, a 90-character "Token" name has limit 80, giving 10 excess
                // characters and the plural word. An excess of exactly 1 picks the singular word.
                return String.Format(Resources.DataErrorInfoNameTooLongFormatString, displayName, name.Length - maxLength, (name.Length - maxLength) > 1 ? Resources.DataErrorInfoNameTooLongPlularCharacter : Resources.DataErrorInfoNameTooLongSingularCharacter, maxLength);
            }
        }

        /// <summary>
        /// Maps an entity type string to its name length limit by exact, case-sensitive match, with
        /// 0 meaning no known limit.
        /// </summary>
        private Int32 GetMaxLength(String entityType)
        {
            switch (entityType)
            {
                case "Definition":
                case "DataType":
                case "Token":
                    return 80;
                case "Scheme":
                case "Vocab":
                case "Grammar":
                case "Phonetics":
                case "ChopTable":
                case "Regex":
                case "QKB":
                    return 256;
                default:
                    return 0;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
