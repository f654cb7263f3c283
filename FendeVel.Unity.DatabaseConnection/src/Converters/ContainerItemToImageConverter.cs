/*
 * Picks a type icon for an IDatabaseContainer by building an image path from its entity Type name.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Converters {
    public class ContainerItemToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            IDatabaseContainer dbContainer = value as IDatabaseContainer;
            // This check comes before the target type check, so null or non-container values get
            // the generic database icon whatever the target type.
            if (dbContainer == null) {
                return BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/Types/Database16.png"));
            }

            if (targetType != typeof(System.Windows.Media.ImageSource)) {
                return null;
            }

            // The container must also be an IEntity or this cast throws; a Type of Schema, for
            // example, would load images/Types/Schema16.png.
            string img = ((IEntity)dbContainer).Type;
            return BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/Types/" + img + "16.png"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
