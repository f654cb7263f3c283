using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters
{
    /// <summary>
    /// Converter to convert data type to the image
    /// </summary>
    [ValueConversion(typeof(DataType), typeof(ImageSource))]
    public class ColTypeToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Overridden. Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            // Any other target type, or a value that is not a DataType, gives null and no image.
            if(targetType != typeof(ImageSource)) return null;
            if(!(value is DataType)) return null;

            BitmapImage img = new BitmapImage();
            img.BeginInit();
            // Any DataType other than Bool, DateTime or Numeric falls back to the character icon.
            switch ((DataType)value)
            {
                case DataType.Bool:
                    img.UriSource = new System.Uri("pack://application:,,,/Unity.DatabaseConnection;component/Images/TypeBoolean16.gif");
                    break;
                case DataType.DateTime:
                    img.UriSource = new System.Uri("pack://application:,,,/Unity.DatabaseConnection;component/Images/TypeDate16.gif");
                    break;
                case DataType.Numeric:
                    img.UriSource = new System.Uri("pack://application:,,,/Unity.DatabaseConnection;component/Images/TypeNumeric16.gif");
                    break;
                default:
                    img.UriSource = new System.Uri("pack://application:,,,/Unity.DatabaseConnection;component/Images/TypeCharacter16.gif");
                    break;
            }
            // UriSource has to be set between BeginInit and EndInit, and the image loads only once
            // EndInit runs.
            img.EndInit();

            return img;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, 
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
