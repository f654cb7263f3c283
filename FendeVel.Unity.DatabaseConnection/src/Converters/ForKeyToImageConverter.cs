/*
 * Turns a bool into an image for an ImageSource target: true loads KeyForeign10.png from
 * Unity.Common and false loads EmptyImage16.gif from this assembly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters {
    public class ForKeyToImageConverter : IValueConverter {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The target type is compared exactly, so other target types get null before the value
            // is looked at.
            if (targetType != typeof(ImageSource)) {
                return null;
            }

            // Null and non-bool values give null, not the placeholder image.
            if (value is bool == false) {
                return null;
            }

            BitmapImage result = new BitmapImage();

            // UriSource has to be set between BeginInit and EndInit, and EndInit starts loading
            // the image from that URI.
            result.BeginInit();
            if ((bool)value) {
                result.UriSource = new Uri("pack://application:,,,/Unity.Common;component/Images/DataViewer/KeyForeign10.png");
            }
            else {
                // no image
                result.UriSource = new Uri("pack://application:,,,/Unity.DatabaseConnection;component/Images/EmptyImage16.gif");
            }
            result.EndInit();

            return result;
        }

        /// <summary>
        /// One-way only; this throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
