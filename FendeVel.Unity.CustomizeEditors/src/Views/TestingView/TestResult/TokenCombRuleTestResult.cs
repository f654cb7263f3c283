/*
 * Two table-less results for token-combination rules. Each sets IsChanged from the output's rule
 * state in LoadResult and builds its Label from that state. Both pass the plain ITestResult type
 * name to the base, where the table results pass their own interface names.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupTokenCombRuleTestResult : TestResultBase<OutputGroupTokenCombRule>
    {
        public GroupTokenCombRuleTestResult(IUnityContainer container)
            : base(container, typeof(ITestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            // Changed means at least one user rule was satisfied.
            IsChanged = output.AnyUserRuleSatisfied();
        }

        public override string Label
        {
            get
            {
                // The first slot says whether user rules applied. The second says whether the
                // default token was evaluated, which is the case when SkipDefaultRule is false.
                // The output is queried again here rather than read from IsChanged.
                return string.Format(Resources.DefinitionTestResultRulesAppliedFmt,
                                     output.AnyUserRuleSatisfied()
                                         ? Resources.DefinitionTestResultRulesAppliedLabel
                                         : Resources.DefinitionTestResultNoRulesAppliedLabel,
                                     output.SkipDefaultRule()
                                         ? Resources.DefinitionTestResultDefaultTokenNotEvaluatedLabel
                                         : Resources.DefinitionTestResultDefaultTokenEvaluatedLabel);
            }
        }
    }

    public class NodeTokenCombRuleTestResult : TestResultBase<OutputNodeTokenCombRule>
    {
        public NodeTokenCombRuleTestResult(IUnityContainer container)
            : base(container, typeof(ITestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            IsChanged = output.Satisfied();
        }

        public override string Label
        {
            get
            {
                // Chooses the text from IsChanged, which LoadResult sets from Satisfied().
                return IsChanged
                    ? "This rule applied. Result:"
                    : "This rule will not be applied. Result:";
            }
        }
    }


}
