/*
 * Turns a vocabulary-noise node's test output into a rule-filtered table with Rule, Input, Output,
 * Suggestion Score, All Noise? and Filtered Words columns. GetRuleCount and IsSkipDefaultRule pass
 * rule information from the output to the rule-aware base. LoadRuleResult then reads
 * output.Result() together with the AllNoise() and FilteredWords() lists, indexing all three by
 * the same position i. Rows of changed rules go into ChangedRowIndexes, and the last four columns
 * are flagged only for a non-group node where some shown rule changed.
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
    public class NodeLibVocabNoiseTestResult : DataTableWithRuleTestResultBase<OutputNodeLibVocabNoise>
    {
        public NodeLibVocabNoiseTestResult(IUnityContainer container)
            : base(container)
        {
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
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnAllNoise, "All Noise?", typeof (string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnFilteredWords, "Filtered Words", typeof (string)));

            // Add columns
            AddColumns(ColumnsMetaData);

            // populate data table
            List<OutputPhraseTransform> result = output.Result();
            // AllNoise() and FilteredWords() are read at index i, so they need at least as many
            // entries as Result(). Their entries line up with the result at the same position.
            for (int i = 0; i < result.Count; i++)
            {
                
                var phraseTransform = result[i];
                // A row is kept when its rule equals RuleIndex, or when RuleIndex equals
                // RuleCount, which selects rows of every rule.
                if (phraseTransform.Rule == RuleIndex || RuleIndex == RuleCount)
                {
                    bool isChanged = output.Changed(phraseTransform.Rule);
                    // IsChanged only moves from false to true here, so one changed rule among the
                    // shown rows marks the whole result as changed.
                    if (isChanged && !IsChanged)
                    {
                        IsChanged = true;
                    }
                    DataRow dataRow = DataTable.NewRow();
                    dataRow[0] = GetRuleName((int) phraseTransform.Rule);
                    dataRow[1] = phraseTransform.In;
                    dataRow[2] = phraseTransform.Out;
                    // The score goes in as text with two decimals; for example, 0.8567 becomes
                    // "0.86".
                    dataRow[3] = phraseTransform.Score.ToString("F02");
                    if (output.AllNoise()[i])
                    {
                        dataRow[4] = "Yes";
                    }
                    else
                    {
                        dataRow[4] = "No";
                    }
                    // Joins the filtered words with " | ". For ["a", "b", "c"], the loop writes "a
                    // | " and "b | ", leaving j at 2, and the last word is then appended, giving
                    // "a | b | c". With no filtered words, the cell stays unset.
                    string filteredWordsString = string.Empty;
                    int j = 0;
                    if (output.FilteredWords()[i].Count > 0)
                    {                        
                        for (; j < output.FilteredWords()[i].Count - 1; j++)
                        {
                            filteredWordsString = filteredWordsString + output.FilteredWords()[i][j] + " | ";
                        }
                        filteredWordsString += output.FilteredWords()[i][j];
                        dataRow[5] = filteredWordsString;
                    }
                    DataTable.Rows.Add(dataRow);
                    if (isChanged)
                    {
                        // Rows.Count - 1 is the index of the row just added.
                        ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                    }
                }
            }
            // Rule and Input are never flagged, and a group node never gets flagged columns.
            bool enableChangedColumns = IsChanged && !(NodePM is IGroupNodePM);
            ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged
                = ColumnsMetaData[4].IsChanged = ColumnsMetaData[5].IsChanged = enableChangedColumns;
        }
    }
}
