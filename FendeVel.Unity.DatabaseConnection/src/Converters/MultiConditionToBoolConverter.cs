using System;
using System.Windows.Data;

namespace FendeVel.Unity.DatabaseConnection.Converters {
	/// <summary>
	/// Multiple bool or type converter
	/// </summary>
	public class MultiConditionToBoolConverter : IMultiValueConverter {
		#region IMultiValueConverter Members

		/// <summary>
		/// Convert
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// A null array, or values that are not bool, give false, but fewer than two values
			// throw at the indexing below.
			if (values == null) {
				return false;
			}

			bool first = (values[0] as bool?) == true;
			bool second = (values[1] as bool?) == true;

			// Only the first two values count; any further bindings are ignored.
			if (first & second) {
				return true;
			}

			return false;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}

		#endregion
	}
}
