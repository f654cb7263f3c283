using System;
using System.Windows.Data;
using FendeVel.Unity.QualityKnowledgeBases.Properties;

namespace FendeVel.Unity.QualityKnowledgeBases.Converters
{
    /// <summary>
    /// Convert boolean value to import/export status string.
    /// </summary>
    internal class BooleanToStatusConverter : IValueConverter
    {
        /// <summary>
        /// Convert boolean value to import/export status string.
        /// </summary>
        /// <param name="value">Boolean value.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter">Domain Type {'Import' / 'Export'}</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string convertedVal = string.Empty;
			// Any parameter other than "Import", null included, gives the export labels.
			if(parameter as string == "Import")
			{
				// The cast throws when value is null or not a bool, so bindings must supply a
				// bool.
				convertedVal = (bool)value ? Resources.LabelImportStatusOK :Resources.LabelImportStatusFail;
				convertedVal = (bool)value ? Resources.LabelImportStatusOK : Resources.LabelImportStatusFail;
			}
			else
			{
				convertedVal = (bool)value ? Resources.LabelExportStatusOK : Resources.LabelExportStatusFail;
			}
            return convertedVal;
        }

        /// <summary>
        /// Convert status back to boolean.
        /// Not supported.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; two-way bindings throw on write-back.
            throw new NotSupportedException();
        }
    }
}
