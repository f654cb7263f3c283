/*
 * Turns a connection object into a localized description of its connection type for one-way
 * display bindings. Convert reads DbConnectionDetailColType from either a
 * DataHubDsnConnectionObject or a DatabaseConnectionObject, then maps that enum value to a string
 * from Properties.Resources; ConvertBack is not supported.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Globalization;

using FendeVel.Windows.Forms.Objects;
using FendeVel.Unity.DatabaseConnection.Helpers;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters {
    public class ConnTypeToDescriptiveTextConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            DatabaseConnectionDetailTypes colType;
            // The DataHubDsnConnectionObject test runs first, so an object matching both type
            // tests reads its column type through the DataHubConnectionObject cast.
            if (value is DataHubDsnConnectionObject) {
                colType = ((DataHubConnectionObject)(value as DataHubDsnConnectionObject)).DbConnectionDetailColType;
            }
            else if (value is DatabaseConnectionObject) {
                colType = (value as DatabaseConnectionObject).DbConnectionDetailColType;
            }
            else { 
                // Null and values of any other type yield null rather than a description.
                return null;
            }
            
            string result = "";
            // Each listed enum value has its own resource string, so adding a connection type
            // needs both a new case here and a matching resource entry.
            switch (colType) {
                case DatabaseConnectionDetailTypes.ODBCConnectionString:
                    result = Properties.Resources.TxtODBCText;
                    break;
                case DatabaseConnectionDetailTypes.DFTKServerConnectionString:
                    result = Properties.Resources.TxtDFTKText;
                    break;
                case DatabaseConnectionDetailTypes.FederationServerConnectionString:
                    result = Properties.Resources.TxtFederationServerText;
                    break;
                case DatabaseConnectionDetailTypes.LocalizedDSN: 
                    result = Properties.Resources.TxtLocalizedDSNText;
                    break;
                case DatabaseConnectionDetailTypes.FedServerDSNConnectionString:
                    result = Properties.Resources.TxtFederatedDSNText;
                    break;
                case DatabaseConnectionDetailTypes.DomainOdbcDsnConnectionObject:
                    result = Properties.Resources.TxtDomainOdbcDSNText;
                    break;
				case DatabaseConnectionDetailTypes.GARRETRA:
					result = Properties.Resources.GarretraConnectionText;
					break;
                case DatabaseConnectionDetailTypes.CustomConnectionString:
                    result = Properties.Resources.CustomConnectionText;
                    break;
                // Unlisted values get this fixed English text, which, unlike the other cases, is
                // not read from the resources.
                default:
                    result = "unknown connection type";
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {

            // Throws, so bindings using this converter must not be TwoWay or OneWayToSource.
            throw new NotImplementedException();
        }
    }
}
