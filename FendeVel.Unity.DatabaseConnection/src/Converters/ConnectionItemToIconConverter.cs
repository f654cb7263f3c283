/*
 * Maps a bound database connection object to its icon for WPF bindings. Convert checks that the
 * target is ImageSource, hands connection objects to ConnTypeToImageConverter with unchanged
 * arguments and returns null for any other value. Converting back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using FendeVel.Unity.Common.Objects;
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters
{
    public class ConnectionItemToIconConverter : IValueConverter
    {
        private IValueConverter dataTypeConverter;

        public ConnectionItemToIconConverter()
        {
            // The cast with as leaves this field null when the resource is not an IValueConverter.
            dataTypeConverter = Application.Current.Resources["ColumnDataTypeToIcon"] as IValueConverter;
        }

        /// <exception cref="ArgumentException"></exception>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A wrong target type raises ArgumentException rather than returning null as other
            // inputs do.
            if (targetType != typeof(ImageSource))
            {
                throw new ArgumentException("target type must be ImageSource");
            }

            DatabaseConnectionObject dbConnObj = value as DatabaseConnectionObject;

            // Null or non-connection values give no icon.
            if (dbConnObj == null)
            {
                return null;
            }

            var converter = new ConnTypeToImageConverter();

            // The connection's icon comes from its detail type.
            return converter.Convert(dbConnObj, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
