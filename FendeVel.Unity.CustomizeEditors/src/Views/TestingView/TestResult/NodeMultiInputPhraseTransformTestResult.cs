/*
 * Builds a rule-filtered table of Rule, Input, Output and Suggestion Score for a multi-input
 * phrase transform node, and notes whether any shown transform was skipped. LoadRuleResult fills
 * the table and sets isExistSkipped, which Label reads afterwards, so Label gives the skipped
 * message only once a load has run. This method adds no entries to ChangedRowIndexes; change is
 * marked by column only.
 */
using System.Collections.Generic;
using System.Data;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeMultiInputPhraseTransformTestResult : DataTableWithRuleTestResultBase<OutputNodeMultiInputPhraseTransform>
    {
        /// <summary>
        /// Set when any row added by LoadRuleResult came from a skipped transform. Nothing here
        /// clears it.
        /// </summary>
        bool isExistSkipped;

        public NodeMultiInputPhraseTransformTestResult(IUnityContainer container)
            : base(container)
        {
        }

        public override string Label
        {
            get
            {
                // Reading Label has a side effect. When a transform was skipped, it sets IsChanged
                // to false before returning the fixed message, so anything reading IsChanged after
                // Label sees no change.
                if (isExistSkipped)
                {
                    IsChanged =  false;
                    return "This node was skipped due to a result of a previous node.";
                }
                return base.Label;
            }
        }

        protected override int GetRuleCount()
        {
            return (int) output.Rules();
        }

        protected override bool IsSkipDefaultRule
        {
            get { return output.SkipDefaultRule(); }
        }

        protected override void LoadRuleResult()
        {
            // Add Column Info
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRule, "Rule", typeof (string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof (string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput, "Output", typeof (string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnSuggestionScore, "Suggestion Score", typeof (double)));

            // Add columns
            AddColumns(ColumnsMetaData);

            // populate data table
            List<OutputPhraseTransform> result = output.Result();
            for (int i = 0; i < result.Count; i++)
            {
                var phraseTransform = result[i];
                // Same filter as the other rule results: the row's rule must equal RuleIndex, or
                // RuleIndex must equal RuleCount to show all rules.
                if (phraseTransform.Rule == RuleIndex || RuleIndex == RuleCount)
                {
                    if (output.Changed(phraseTransform.Rule) && !IsChanged)
                    {
                        IsChanged = true;
                    }
                    DataRow dataRow = DataTable.NewRow();
                    dataRow[0] = GetRuleName((int) phraseTransform.Rule);
                    dataRow[1] = phraseTransform.In;
                    dataRow[2] = phraseTransform.Out;
                    dataRow[3] = phraseTransform.Score.ToString("F02");
                    DataTable.Rows.Add(dataRow);
                    // Only rows that passed the rule filter can set the skipped flag.
                    if (phraseTransform.Skipped)
                    {
                        isExistSkipped = true;
                    }
                }
            }
            ChangeUnit = ChangeUnits.Column;
            // Only Output and Suggestion Score can be flagged, and only when a shown rule changed
            // on a non-group node.
            bool enableChangedColumns = IsChanged && !(NodePM is IGroupNodePM);
            ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged = enableChangedColumns;
        }
    }
}
