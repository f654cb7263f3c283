/*
 * Shows a speller node's suggestions in a rule-filtered table of Rule, Input, Output, Raw Score
 * and Rule-Weighted Score, where each transform expands into one row per suggestion. Rows of
 * changed rules are recorded in ChangedRowIndexes. The three suggestion columns are flagged for a
 * non-group node with a changed rule, and Description carries the footnote for the starred
 * weighted-score column.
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
    public class NodeSpellerTestResult : DataTableWithRuleTestResultBase<OutputNodeSpeller>
    {
        public NodeSpellerTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override int GetRuleCount()
        {
            return (int)output.Rules();
        }

        protected override bool IsSkipDefaultRule
        {
            get { return output.SkipDefaultRule(); }
        }

        protected override void LoadRuleResult()
        {
            // Add Column Info
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRule, "Rule", typeof (string))
                                    {CanBeSorted = false});
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof (string))
                                    {CanBeSorted = false});
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput, "Output", typeof (string))
                                    {CanBeSorted = false});
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRawScore, "Raw Score", typeof (double))
                                    {CanBeSorted = false});
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRuleWeightedScore, "* Rule-Weighted Score", typeof (double))
                                    {CanBeSorted = false});

            // Add columns
            AddColumns(ColumnsMetaData);

            // populate data table
			List<OutputMultiOutputTransform> result = output.Result();
			for (int index = 0; index < result.Count; index++)
			{                
                var phraseTransform = result[index];
                // Rows are kept for the selected rule, or for every rule when RuleIndex equals
                // RuleCount.
                if (phraseTransform.Rule == RuleIndex || RuleIndex == RuleCount)
                {
                    bool isChanged = output.Changed(phraseTransform.Rule);
                    if (isChanged && !IsChanged)
                    {
                        IsChanged = true;
                    }
                    // A transform with three suggestions yields three rows, with Rule and Input
                    // written only on the first and empty strings on the rest, so row order
                    // carries the grouping. A transform with no suggestions adds no rows but can
                    // still set IsChanged.
                    for (int i = 0; i < phraseTransform.Suggestions.Count; i++)
                    {
                        DataRow dataRow = DataTable.NewRow();
                        dataRow[0] = i == 0 ? GetRuleName((int) phraseTransform.Rule) : "";
                        dataRow[1] = i == 0 ? phraseTransform.In : "";
                        dataRow[2] = phraseTransform.Suggestions[i].Out;
                        // Prewt fills Raw Score and Score fills the weighted column, both as
                        // two-decimal text, for example 1.236 as "1.24".
                        dataRow[3] = phraseTransform.Suggestions[i].Prewt.ToString("F02");
                        dataRow[4] = phraseTransform.Suggestions[i].Score.ToString("F02");
                        DataTable.Rows.Add(dataRow);
                        // Every suggestion row of a changed rule is listed, not only the first.
                        if (isChanged)
                        {
                            ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                        }
                    }
                }
            }
            bool enableChangedColumns = IsChanged && !(NodePM is IGroupNodePM);
            ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged = ColumnsMetaData[4].IsChanged = enableChangedColumns;
            // The leading "*" matches the asterisk in the weighted-score column's binding name.
            Description = "*-  Token combination rule-weighted score";
        }
    }
}
