using FendeVel.Unity.CustomizeEditors.Editors;
using FendeVel.Unity.CustomizeEditors.Editors.QKBEditor.Definition;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;
using System.Data;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    ///     Base class of test result with using rules.
    /// </summary>
    /// <typeparam name="T">Output type.</typeparam>
    public abstract class DataTableWithRuleTestResultBase<T> : DataTableTestResultBase<T>, IRuleTestResultPM
    {
        /// <summary>
        ///     Gets the number of rules.
        /// </summary>
        /// <returns>RuleCount</returns>
        protected abstract int GetRuleCount();

        /// <summary>
        ///     Gets the rule name according to the index.
        /// </summary>
        /// <param name="index">rule index.</param>
        /// <returns>Rule name.</returns>
        protected string GetRuleName(int index)
        {
            string ruleName = string.Empty;
            // Indexes run 0 to RuleCount-2 for numbered rules, RuleCount-1 for the default rule
            // and RuleCount for all rules. Any other index gives an empty name. For example, with
            // RuleCount 3: 0 is Rule 1, 1 is Rule 2, 2 is Default and 3 is All.
            if (index == this.RuleCount)
            {
                ruleName = Properties.Resources.DefinitionTestViewAllRulesText;
            }
            else if (index == this.RuleCount - 1)
            {
                ruleName = Properties.Resources.DefinitionTestViewDefaultRulesText;
            }
            else if (index < this.RuleCount - 1 && index >= 0)
            {
                ruleName = string.Format(Properties.Resources.DefinitionTestViewRuleFmt, (index + 1).ToString());
            }

            return ruleName;
        }

        #region Methods

        /// <summary>
        /// Initializes a new instance of the DataTableWithRuleTestResultBase class.
        /// </summary>
        /// <param name="container">IUnityContainer instance.</param>
        public DataTableWithRuleTestResultBase(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        ///     Loads rule test result.
        /// </summary>
        protected abstract void LoadRuleResult();

        #endregion

        #region Properties

        /// <summary>
        /// Gets label
        /// </summary>
        public override string Label
        {
            get
            {
                // A skipped default rule has no results, so its label says it was not evaluated.
                if (IsSkipDefaultRule)
                {
                    if (this.RuleIndex == this.RuleCount - 1)
                    {
                        return Properties.Resources.DefinitionTestResultNotEvaluatedLabel;
                    }
                }
                return base.Label;
            }
        }

        /// <summary>
        /// Gets the rule count.
        /// </summary>
        public int RuleCount
        {
            get { return this.GetRuleCount(); }
        }

        /// <summary>
        /// Gets whether skips default rule.
        /// </summary>
        protected abstract bool IsSkipDefaultRule { get; }

        private int ruleIndex = 0;
        /// <summary>
        ///     Gets or sets the index of the rule.
        /// </summary>
        public int RuleIndex
        {
            get { return this.ruleIndex; }
            set
            {
                this.ruleIndex = value;
                // Base.LoadResult is called directly, not the overridden version, before the
                // results for the selected rule are loaded.
                base.LoadResult();
                // A skipped default rule loads no rule results and leaves ChangeUnit untouched.
                if (!IsSkipDefaultRule || value != RuleCount - 1)
                {
                    ChangeUnit = ChangeUnits.Cell;
                    LoadRuleResult();
                }
            }
            
        }
        #endregion
    }
}
