/*
 * Picks a type icon for an ITable from its TableType string, loading it from the Unity.Common
 * assembly's images/Types folder; ConvertBack is not supported.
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

using FendeVel.Unity.DatabaseConnection.Helpers;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters {
    public class TableTypeToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Null or non-ITable values, and any target type other than exactly ImageSource, give
            // null.
            ITable table = value as ITable;
            if (table == null) {
                return null;
            }

            if (targetType != typeof(ImageSource)) {
                return null;
            }

            string img = "";
            // Matching is exact and case-sensitive: VIEW and TABLE get their own icons, while
            // view, SYSTEM TABLE or a null TableType all fall to Table16.png.
            switch (table.TableType) {
                case "VIEW":
                    img = "TablePhysicalView16.png";
                    break;
                case "TABLE":
                    img = "TablePhysical16.png";
                    break;
                default:
                    img = "Table16.png";
                    break;
            }

            return BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/Types/" + img));
        }

        #region IValueConverter Members

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
