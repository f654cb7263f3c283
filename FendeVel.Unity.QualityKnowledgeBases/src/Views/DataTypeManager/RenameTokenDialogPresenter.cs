/*
 * Validates a proposed token name for a rename dialog by layering token-specific checks on the
 * base presenter's name validation. The base check runs first, and only if it passes does the
 * locale service check the name against the entity's locale and name. The caller-supplied
 * ExistedNames list is then consulted whenever the service returns CheckOk or Duplicate, so it
 * must be set before validation runs.
 */
namespace FendeVel.Unity.QualityKnowledgeBases.Views.DataTypeManager
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    using FendeVel.BlueFusionPP;
    using FendeVel.Framework.Logging;
    using FendeVel.Unity.QualityKnowledgeBases.Objects;
    using FendeVel.Unity.QualityKnowledgeBases.Views.RenameQKBEntityDlg;

    using Microsoft.Practices.Unity;

    /// <summary>
    /// Presenter for rename token dialog
    /// </summary>
    public class RenameTokenDialogPresenter : RenameQKBEntityDialogPresenter<IQKBEntity>
    {
        /// <summary>
        /// Gets or sets ExistedNames.
        /// </summary>
        public IEnumerable<string> ExistedNames { private get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RenameTokenDialogPresenter"/> class.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        public RenameTokenDialogPresenter(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// The validate name.
        /// </summary>
        /// <returns>
        /// result
        /// </returns>
        protected override CheckNameResult ValidateName()
        {
            CheckNameResult nameResult = base.ValidateName();

            if (nameResult == CheckNameResult.CheckOk)
            {
                nameResult = this.svcLocale.CheckDatatypeTokenName(this.entity.Locale, this.entity.Name, this.Name);
                
                // Any case-insensitive match in ExistedNames makes the name a duplicate, unless it
                // equals InitialName under the case-sensitive != comparison.
                if (nameResult == CheckNameResult.CheckOk && this.ExistedNames.Any(en => string.Equals(en, this.Name, System.StringComparison.CurrentCultureIgnoreCase)) && this.Name != this.InitialName)
                {
                    nameResult = CheckNameResult.Duplicate;
                }
                else if (nameResult == CheckNameResult.Duplicate)
                {
                    // A Duplicate from the service is re-decided against ExistedNames alone,
                    // treating any run of whitespace between words as equal. For example, "New
                    // Token" splits into "New", "" and "Token"; the empty part is skipped, which
                    // gives the pattern New\s+Token.
                    string[] tmp = this.Name.Split(' ');
                    StringBuilder pattern = new StringBuilder();
                    for (int i = 0; i < tmp.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(tmp[i]))
                        {
                            // Each word is escaped so that regex metacharacters in a name match
                            // literally.
                            pattern.Append(Regex.Escape(tmp[i]));
                            if (i != tmp.Length - 1)
                            {
                                pattern.Append(@"\s+");
                            }
                        }
                    }

                    // The pattern is unanchored, so it also matches a stored name that only
                    // contains these words, such as "Old New Token".
                    Regex reg = new Regex(pattern.ToString());

                    // Names are trimmed before matching; any match keeps Duplicate, and no match
                    // turns the result into CheckOk.
                    nameResult = this.ExistedNames.FirstOrDefault(name => reg.IsMatch(name.Trim())) == null
                                ? CheckNameResult.CheckOk : CheckNameResult.Duplicate;
                }
            }

            return nameResult;
        }

        /// <summary>
        /// The get entity type.
        /// </summary>
        /// <returns>
        /// type
        /// </returns>
        protected override string GetEntityType()
        {
            return "Token";
        }
    }
}
