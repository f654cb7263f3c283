using System;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using FendeVel.Windows.Forms.FilterConnectionView;

namespace FendeVel.Unity.DatabaseConnection.Views.DatabaseConnectionOptions
{
    public class FilterValidationRule : ValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterValidationRule" /> class.
        /// </summary>
        public FilterValidationRule()
        {
            // Each instance creates its own service, and XAML creates one rule per binding.
            this._svcFilter = new DatabaseConnectionFilterService();
        }

        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>A <see cref="ValidationResult" /> object.</returns>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // FormKD folds compatibility characters into their plain forms before the check. A
            // null value throws here, so the rule expects a non-null value.
            string strFilterRule = value.ToString().Normalize(System.Text.NormalizationForm.FormKD);
            string strErrorMsg;

            if (!this._svcFilter.ValidateFilter(strFilterRule, out strErrorMsg))
            {
                // The service's message is appended directly after the fixed text, with no
                // separator between them.
                return new ValidationResult(false, "Filter is not valid " + strErrorMsg);
            }

            return new ValidationResult(true, null);
        }

        /// <summary>
        /// _svcFilter
        /// </summary>
        private DatabaseConnectionFilterService _svcFilter;
    }
}
