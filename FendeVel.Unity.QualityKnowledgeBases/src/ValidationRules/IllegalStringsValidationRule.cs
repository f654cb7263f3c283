using System.Windows.Controls;
using System.Globalization;
using System.Text;

namespace FendeVel.Unity.QualityKnowledgeBases.ValidationRules
{
    /// <summary>
    /// This <see cref="ValidationRule"/> class checks that the supplied string doesn't contain
    /// illegal strings.
    /// </summary>
    public class IllegalStringsValidationRule : ValidationRule
    {
        /// <summary>
        /// Gets or sets the blocked strings. Not allowed values.
        /// </summary>
        /// <value>The blocked strings.</value>
        public string IllegalStrings { get; set; }

        /// <summary>
        /// Gets or sets the spliter, multi-word.
        /// </summary>
        /// <value>The spliter.</value>
        public string WithSpliter { get; set; }

        /// <summary>
        /// Gets or sets the specified error message.
        /// </summary>
        /// <value>The specified error message.</value>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Performs validation checks on a value.
        /// </summary>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
        /// </returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // FormKD folds compatibility forms (full-width letters, ligatures) so they compare
            // equal to their plain forms. The value must not be null, since ToString is called on
            // it.
            string str = value.ToString().Normalize(NormalizationForm.FormKD);
            // A null splitter becomes an empty one; Split with no separator characters splits on
            // whitespace, so the list is then read as space-separated words.
            if (WithSpliter == null) WithSpliter = "";
            string[] ills = IllegalStrings.Split(WithSpliter.ToCharArray());

            for (int i = 0; i < ills.Length; i++)
            {
                // Whole-value, case-sensitive match only: a value that merely contains a forbidden
                // string passes. The forbidden strings are not normalized, so they should already
                // be in FormKD.
                if (str == ills[i])
                {
                    return new ValidationResult(false, ErrorMessage);
                }
            }

            return new ValidationResult(true, null);
        }

    }

}
