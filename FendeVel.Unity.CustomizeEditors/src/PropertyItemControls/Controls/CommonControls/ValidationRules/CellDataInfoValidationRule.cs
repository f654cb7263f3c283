/*
 * Fails a single bound property when its source object's IDataErrorInfo indexer reports an error
 * for that binding's path.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.ValidationRules
{
    public class CellDataInfoValidationRule : ValidationRule
    {
        /// <summary>
        /// value must be the BindingExpression, as WPF passes for UpdatedValue and CommittedValue
        /// steps; the returned text becomes the message, and null or empty means valid.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            BindingExpression bindingExpression = value as BindingExpression;
            IDataErrorInfo src = bindingExpression.DataItem as IDataErrorInfo;
            string bindingPath = bindingExpression.ParentBinding.Path.Path;
            string error = src[bindingPath];
            if (!string.IsNullOrEmpty(error))
            {
                return new ValidationResult(false, error);
            }
            return ValidationResult.ValidResult;
        }
    }
}
