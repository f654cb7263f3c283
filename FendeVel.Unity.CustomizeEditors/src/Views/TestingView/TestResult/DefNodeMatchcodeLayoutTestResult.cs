/*
 * Builds a two-level tree of matchcode test results from the output's matchcode pairs. Each pair
 * becomes one root row showing its rule label and matchcode, with one child row per input/token
 * pair. LoadResult fills the tree in two passes, so default-rule rows come before numbered-rule
 * rows. Both passes honour the output's show-only-passed and skip-default-rule switches.
 * Non-duplicate pairs are counted in nodups, which drives IsChanged and the changed text.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.PresentationModels.TreeGrid;
using myModel = FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    /// Plain holder for one row of the tree; the same type serves both a rule header row and an
    /// input/token child row.
    /// </summary>
    public class RuleMatchcodeStringPairInfo
    {
        public RuleMatchcodeStringPairInfo(string rule, string input, string token, string matchcode, bool isAffected)
        {
            Rule = rule;
            Input = input;
            Token = token;
            Matchcode = matchcode;
            IsAffected = isAffected;
        }
        public string Rule { get; set; }
        public string Input { get; set; }
        public string Token { get; set; }
        public string Matchcode { get; set; }
        public bool IsAffected { get; set; }
    }

    /// <summary>
    /// Tree item that acts as a header when children is non-null and as a leaf when children is
    /// null; the getters below blank out the fields that do not apply to each role.
    /// </summary>
    public class RuleMatchcodeStringPairTreeGridItemPM : AbstractTreeGridItemPM<RuleMatchcodeStringPairInfo>
    {
        private RuleMatchcodeStringPairInfo model;
        private System.Collections.Generic.IList<RuleMatchcodeStringPairInfo> children;

        public override string Name
        {
            // Only headers show a name; leaves return an empty string.
            get { return children == null ? "" : this.model.Rule; }
        }

        public string Input
        {
            get { return children == null ? this.model.Input : ""; }
        }
        public string Token
        {
            get { return children == null ? this.model.Token : ""; }
        }
        public string Matchcode
        {
            get { return this.model.Matchcode; }
        }
        /// <summary>
        /// Only leaves can be flagged as affected; a header always reports false even if its model
        /// says true.
        /// </summary>
        public bool IsAffected
        {
            get { return (children == null) && this.model.IsAffected; }
        }

        public RuleMatchcodeStringPairTreeGridItemPM(RuleMatchcodeStringPairInfo model, System.Collections.Generic.IList<RuleMatchcodeStringPairInfo> children)
            : base(null)
        {
            this.model = model;
            this.children = children;
            // An empty child list gives a header that cannot be expanded, though it still counts
            // as a header for the getters above.
            this.IsExpandable = this.children != null && this.children.Count != 0;
        }

        protected override System.Collections.Generic.IList<RuleMatchcodeStringPairInfo> LoadChildren()
        {
            return this.children;
        }

        protected override ITreeGridItemPM CreateChildPM(RuleMatchcodeStringPairInfo child)
        {
            // Children are wrapped with a null list, so every child is a leaf and the tree is
            // never deeper than two levels.
            return new RuleMatchcodeStringPairTreeGridItemPM(child, null);
        }
    }

    /// <summary>
    /// DefNodeMatchcodeLayoutTestResult
    /// </summary>
    public class NodeMatchcodeLayout_DefNodeMatchcodeLayoutTestResult : TreeDataTableTestResultBase<BlueFusionPP.OutputNodeMatchcodeLayout>
        , myModel.TestResult.ITreeDataTableMatchcodeLayoutTestResult
    {
        /// <summary>
        /// Count of non-duplicate pairs added by AddRuleItem; read by IsChanged and ChangedText.
        /// </summary>
        private int nodups;

        /// <summary>
        /// Initializes a DefNodeMatchcodeLayoutTestResult.
        /// </summary>
        /// <param name="container"></param>
        public NodeMatchcodeLayout_DefNodeMatchcodeLayoutTestResult(IUnityContainer container)
            : base(container, typeof(myModel.TestResult.ITreeDataTableMatchcodeLayoutTestResult).ToString())
        {
        }

        protected override void LoadResult()
        {
            // The base call resolves a fresh treeGridPM from the container, so RootItems must not
            // be touched before it.
            base.LoadResult();           
            // read from bluefusion output
            foreach (BlueFusionPP.OutputMatchcodeStringPair p in output.Matchcodes())
            {
                // The last rule index is the default rule; with Rules() = 3, pairs with rule 2 are
                // added here as "Default rule" ahead of all other rows.
                if (p.rule == output.Rules() - 1 && !output.SkipDefaultRule())
                {
                    // With show-only-passed off every pair is added; with it on only pairs whose
                    // passed flag is set.
                    if (!output.ShowOnlyPassed() || p.passed)
                    {
                        this.AddRuleItem(p, "Default rule");
                    }
                }
            }
            foreach (BlueFusionPP.OutputMatchcodeStringPair p in output.Matchcodes())
            {
                // Labels are one-based, so rule 0 shows as "Rule 1" and rule 1 as "Rule 2".
                string displayRule = "Rule " + (p.rule + 1).ToString();
                // Excludes the default rule, which the first pass already handled or skipped.
                if (p.rule < output.Rules() - 1)
                {
                    if (!output.ShowOnlyPassed() || p.passed)
                    {
                        this.AddRuleItem(p, displayRule);
                    }
                }
            }
            // expand
            foreach (FendeVel.Unity.Common.PresentationModels.TreeGrid.ITreeGridItemPM rootItem in this.treeGridPM.RootItems)
            {
                rootItem.IsExpanded = true;
            }
            // The result counts as changed as soon as at least one non-duplicate matchcode was
            // added.
            this.IsChanged = this.nodups > 0;
        }

        /// <summary>
        ///     Add rule item.
        /// </summary>
        private void AddRuleItem(BlueFusionPP.OutputMatchcodeStringPair p, string displayRule)
        {
            
            // The header keeps the unencoded matchcode and leaves input and token blank.
            RuleMatchcodeStringPairInfo h = new RuleMatchcodeStringPairInfo(displayRule, "", "", p.unencoded, false);
            IList<RuleMatchcodeStringPairInfo> children = new List<RuleMatchcodeStringPairInfo>();
            // Pairs inputs[i] with tokens[i], so tokens must hold at least as many entries as
            // inputs.
            for (int i = 0; i < p.inputs.Count; ++i)
            {
                // Child rows carry no matchcode; they are marked affected only when the whole pair
                // is not a duplicate.
                children.Add(new RuleMatchcodeStringPairInfo("", p.inputs[i], p.tokens[i], "", !p.isDuplicate));
            }
            if (!p.isDuplicate)
            {
                ++nodups;
            }
            this.treeGridPM.RootItems.Add(new RuleMatchcodeStringPairTreeGridItemPM(h, children));
        }

        /// <summary>
        /// Gets changed text.
        /// </summary>
        protected override string ChangedText
        {
            get
            {
                // Shows the nodups count, for example "Number of unique matchcodes that were
                // output: 4".
                return string.Format("Number of unique matchcodes that were output: {0}", this.nodups.ToString());
            }
        }

    }
}
