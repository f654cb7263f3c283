/*
 * Converts between a Char and a string so that the null character '\0' and the empty string stand
 * for each other. Any other char becomes a one-character string. Going back, a longer string keeps
 * only its first character, so "ab" becomes 'a'. An empty string or non-string becomes '\0'.
 */
using System;
using System.Windows.Data;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    class EmptyCharToEmptyStringConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            String result = String.Empty;
            if (value is Char && (Char)value != '\0')
            {
                result = ((Char)value).ToString();
            }

            return result;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            Char result = '\0';
            if (value is String && ((String)value).Length > 0)
            {
                result = ((String)value)[0];
            }

            return result;
        }
    }
}
