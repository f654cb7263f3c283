/*
 * Row-level rule for a BindingGroup: asks every item in the group for its IDataErrorInfo.Error and
 * fails when any item reports one.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.ValidationRules
{
    public class RowDataInfoValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            BindingGroup grp = (System.Windows.Data.BindingGroup)value;
            StringBuilder sBud = null;
            // Items not implementing IDataErrorInfo, or with an empty Error, are skipped; messages
            // are joined with ", ", e.g. "A, B", and a group with no messages is valid.
            foreach (object obj in grp.Items)
            {
                IDataErrorInfo descriptInfo = obj as IDataErrorInfo;
                if (descriptInfo != null && !string.IsNullOrEmpty(descriptInfo.Error))
                {
                    if (sBud == null)
                    {
                        sBud = new StringBuilder();
                    }
                    sBud.Append((sBud.Length == 0 ? "" : ", ") + descriptInfo.Error);
                }
            }
            if (sBud != null)
            {
                return new ValidationResult(false, sBud.ToString());
            }
            return ValidationResult.ValidResult;
        }
    }
}
