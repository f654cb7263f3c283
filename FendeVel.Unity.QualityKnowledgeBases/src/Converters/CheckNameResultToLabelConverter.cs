/*
 * Turns a CheckNameResult into a short localized label taken from Resources, for one-way WPF
 * binding.
 */
using System;
using System.Windows.Data;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    public class CheckNameResultToLabelConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Starts as the empty string, so a non-CheckNameResult value, or a result with no case
            // below, is shown as an empty label.
            String result = String.Empty;
            if (value is CheckNameResult)
                switch ((CheckNameResult)value)
                {
                    case CheckNameResult.Duplicated:
                        result = Resources.NameValidationErrorLabelDupliated;
                        break;
                    case CheckNameResult.Empty:
                        result = Resources.NameValidationErrorLabelRequired;
                        break;
                    case CheckNameResult.InvalidCharacters:
                        result = Resources.NameValidationErrorLabelIllegalCharacter;
                        break;
                    case CheckNameResult.TooLong:
                        result = Resources.NameValidationErrorLabelTooLong;
                        break;
                    case CheckNameResult.OtherError:
                        result = Resources.NameValidationErrorLabelGeneralError;
                        break;
                }

            return result;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way: a label cannot be mapped back to a CheckNameResult.
            throw new NotSupportedException();
        }
    }
}
