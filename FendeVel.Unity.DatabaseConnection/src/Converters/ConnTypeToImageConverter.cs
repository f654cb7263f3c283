/*
 * Picks a navigation icon for a DatabaseConnectionObject from its DbConnectionDetailColType.
 * Convert checks the value type, then the binding target type, maps the enum value to an image
 * file name and loads that file from the Unity.Common assembly's images/Navigation folder;
 * ConvertBack is not supported.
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
using FendeVel.Windows.Forms.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters {
    public class ConnTypeToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Anything other than a DatabaseConnectionObject, including null, gives null.
            DatabaseConnectionObject dbConnObj = value as DatabaseConnectionObject;
            if (dbConnObj == null) {
                return null;
            }

            DatabaseConnectionDetailTypes colType = dbConnObj.DbConnectionDetailColType;

            // The comparison is exact, so a binding whose target type is any type other than
            // ImageSource itself gets null.
            if (targetType != typeof(ImageSource)) {
                return null;
            }

            string img = "";

            // DFTKServerConnectionString and CustomConnectionString share DatabaseTKTS16.png, and
            // FedServerDSNConnectionString has no case here, so it shows the default icon.
            switch (colType) {
                case DatabaseConnectionDetailTypes.ODBCConnectionString:
                    img = "DatabaseODBC16.png";
                    break;
                case DatabaseConnectionDetailTypes.DFTKServerConnectionString:
                    img = "DatabaseTKTS16.png"; 
                    break;
                case DatabaseConnectionDetailTypes.FederationServerConnectionString:
                    img = "DataHub16.png";
                    break;
                case DatabaseConnectionDetailTypes.LocalizedDSN:
                    img = "LDSN16.png";
                    break;
                case DatabaseConnectionDetailTypes.DomainOdbcDsnConnectionObject:
                    img = "TKOD16.png";
                    break;
                case DatabaseConnectionDetailTypes.CustomConnectionString:
                    img = "DatabaseTKTS16.png";
                    break;
				 case DatabaseConnectionDetailTypes.GARRETRA:
                    img = "GARRETRA16.png";
					break;
                default:
                    img = "DatabaseAll16.png";
                    break;
            }

            // The pack URI resolves the file name inside the referenced Unity.Common assembly, for
            // example images/Navigation/LDSN16.png for a LocalizedDSN connection.
            return BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/Navigation/" + img));
        }

        #region IValueConverter Members

        /// <summary>
        /// Throws; the converter only works in the source-to-target direction.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        #endregion
    }
}
