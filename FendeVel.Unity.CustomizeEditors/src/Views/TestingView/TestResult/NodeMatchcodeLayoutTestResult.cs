/*
 * Builds the test result table for matchcode-related nodes, with one row per matchcode the output
 * reports, labelled by rule and marked unique or not. LoadResult picks one of three builders by
 * comparing the node's type string with the full names of the layout, score threshold and encoding
 * definition types. Each builder adds its columns, lists the default rule's rows first and then
 * the numbered rules, and counts non-duplicate rows in nodups. That count sets IsChanged, decides
 * whether the matchcode columns are highlighted, and appears in ChangedText.
 */
using System;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using Microsoft.Practices.Unity;
using System.Data;
using FendeVel.Unity.CustomizeEditors.Properties;


namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeMatchcodeLayoutTestResult : DataTableTestResultBase<OutputNodeMatchcodeLayout>
    {
        /// <summary>
        /// Number of non-duplicate matchcode rows the builders have added; IsChanged and
        /// ChangedText are derived from it.
        /// </summary>
        private int nodups;

        public NodeMatchcodeLayoutTestResult(IUnityContainer container)
            : base(container)
        {
        }
        protected override void LoadResult()
        {
            base.LoadResult();

            // Change marking is per cell, and each builder records the indexes of the rows that
            // hold unique matchcodes.
            this.ChangeUnit = ChangeUnits.Cell;
            // The node type is compared with the type's full name as a string. A node type
            // matching none of the three gets no columns and no rows.
            if (NodePM.Type == typeof(DefNodeMatchcodeLayout).ToString())
            {
                MakeResultForMatchcodeLayout();
            }
            else if (NodePM.Type == typeof(DefNodeMatchScoreThreshold).ToString())
            {
                MakeResultForMatchScoreThreshold();
            }
            else if (NodePM.Type == typeof(DefNodeMatchEncoding).ToString())
            {

                MakeResultForMatchEncoding();
            }
        }

        /// <summary>
        /// Five columns: rule, first input, unencoded matchcode, score and uniqueness.
        /// </summary>
        private void MakeResultForMatchcodeLayout()
        {
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRule, "Rule", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnMatchcode, "Matchcode", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnSuggestionScore, "Suggestion Score", typeof(double)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnUnique, "Unique", typeof(string)));

            AddColumns(ColumnsMetaData);
            foreach (var item in output.Matchcodes())
            {
                // The last rule index, Rules() - 1, is the default rule, and this first pass
                // places its rows at the top unless the output says to skip it. With Rules() at 3,
                // rows for rule 2 appear here as Default rule.
                if (item.rule == output.Rules() - 1 && !output.SkipDefaultRule())
                {
                    // When only passed matchcodes are to be shown, a failed one gets no row and is
                    // not counted.
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row = DataTable.NewRow();
                    row[0] = "Default rule";
                    // Only the first input is shown; an item with no inputs gets an empty cell.
                    row[1] = item.inputs.Count > 0 ? item.inputs[0] : "";
                    row[2] = item.unencoded;
                    // The score is written as text with two decimals, so 0.5 becomes 0.50.
                    row[3] = item.score.ToString("F02");
                    // Yes means the matchcode is not a duplicate; No means it is.
                    row[4] = item.isDuplicate ? "No" : "Yes";
                    if (!item.isDuplicate) ++nodups;
                    DataTable.Rows.Add(row);
                    // Recorded after the add, so Rows.Count - 1 is the index of the row just
                    // added.
                    if (!item.isDuplicate) this.ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            foreach (var item in output.Matchcodes())
            {
                // Rule numbers are shown one-based, so rule 0 becomes Rule 1.
                string RuleName = "Rule " + (item.rule + 1).ToString();
                // The second pass takes every rule below the default in the order Matchcodes()
                // returns them. The default rule never appears here, even when the first pass
                // skipped it.
                if (item.rule < output.Rules() - 1)
                {
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row2 = DataTable.NewRow();
                    row2[0] = RuleName;
                    row2[1] = item.inputs.Count > 0 ? item.inputs[0] : "";
                    row2[2] = item.unencoded;
                    row2[3] = item.score.ToString("F02");
                    row2[4] = item.isDuplicate ? "No" : "Yes";
                    if (!item.isDuplicate) ++nodups;
                    DataTable.Rows.Add(row2);
                    if (!item.isDuplicate) this.ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            // A single unique matchcode is enough to make the result changed.
            IsChanged = (nodups > 0) ? true : false;
            // Highlighting is never applied on group nodes.
            bool isOutputCharChanged = IsChanged && !(NodePM is IGroupNodePM);
            // For unique
            ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged = ColumnsMetaData[4].IsChanged = isOutputCharChanged;
        }

        /// <summary>
        /// Runs the same two passes as the layout builder, but with four columns and no input
        /// column. The matchcode therefore sits at index 1, and columns 1 to 3 are highlighted.
        /// </summary>
        private void MakeResultForMatchScoreThreshold()
        {
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRule, "Rule", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnMatchcode, "Matchcode", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnSuggestionScore, "Suggestion Score", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnUnique, "Unique", typeof(string)));

            AddColumns(ColumnsMetaData);
            foreach (var item in output.Matchcodes())
            {
                if (item.rule == output.Rules() - 1 && !output.SkipDefaultRule())
                {
                    // Failed matchcodes are skipped here too when only passed ones are to be
                    // shown.
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row = DataTable.NewRow();
                    row[0] = "Default rule";
                    row[1] = item.unencoded;
                    row[2] = item.score.ToString("F02");
                    row[3] = item.isDuplicate ? "No" : "Yes";
                    if (!item.isDuplicate) ++nodups;
                    DataTable.Rows.Add(row);
                    if (!item.isDuplicate) this.ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            foreach (var item in output.Matchcodes())
            {
                string RuleName = "Rule " + (item.rule + 1).ToString();
                if (item.rule < output.Rules() - 1)
                {
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row2 = DataTable.NewRow();
                    row2[0] = RuleName;
                    row2[1] = item.unencoded;
                    row2[2] = item.score.ToString("F02");
                    row2[3] = item.isDuplicate ? "No" : "Yes";
                    if (!item.isDuplicate) ++nodups;
                    DataTable.Rows.Add(row2);
                    if (!item.isDuplicate) this.ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            IsChanged = (nodups > 0) ? true : false;
            bool isOutputCharChanged = IsChanged && !(NodePM is IGroupNodePM);
            // For unique
            ColumnsMetaData[1].IsChanged = ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged = isOutputCharChanged;
        }

        /// <summary>
        /// Runs the same passes as the other builders but shows both the unencoded and the encoded
        /// matchcode. All four columns after Rule are highlighted when the result changed.
        /// </summary>
        private void MakeResultForMatchEncoding()
        {
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnRule, "Rule", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnUnencodedMatchcode, "Unencoded Matchcode", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnEncodedMatchcode, "Encoded Matchcode", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnSuggestionScore, "Suggestion Score", typeof(string)));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnUnique, "Unique", typeof(string)));

            AddColumns(ColumnsMetaData);
            foreach (var item in output.Matchcodes())
            {
                if (item.rule == output.Rules() - 1 && !output.SkipDefaultRule())
                {
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row = DataTable.NewRow();
                    row[0] = "Default rule";
                    row[1] = item.unencoded;
                    row[2] = item.encoded;
                    row[3] = item.score.ToString("F02");
                    row[4] = item.isDuplicate ? "No" : "Yes";
                    if (!item.isDuplicate) ++nodups;
                    DataTable.Rows.Add(row);
                    if (!item.isDuplicate) this.ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            foreach (var item in output.Matchcodes())
            {
                string RuleName = "Rule " + (item.rule + 1).ToString();
                if (item.rule < output.Rules() - 1)
                {
                    if (output.ShowOnlyPassed() && !item.passed) continue;

                    DataRow row2 = DataTable.NewRow();
                    row2[0] = RuleName;
                    row2[1] = item.unencoded;
                    row2[2] = item.encoded;
                    row2[3] = item.score.ToString("F02");
                    row2[4] = item.isDuplicate ? "No" : "Yes";

                    if (!item.isDuplicate) ++nodups;

                    DataTable.Rows.Add(row2);
                    if (!item.isDuplicate) ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                }
            }

            IsChanged = (nodups > 0) ? true : false;
            bool isOutputCharChanged = IsChanged && !(NodePM is IGroupNodePM);
            // For unique
            ColumnsMetaData[1].IsChanged = ColumnsMetaData[2].IsChanged = ColumnsMetaData[3].IsChanged = ColumnsMetaData[4].IsChanged = isOutputCharChanged;
        }

        /// <summary>
        /// Built from nodups, so three non-duplicate rows give the text ending in 3.
        /// </summary>
        protected override string ChangedText
        {
            get
            {
                return string.Format("Number of unique matchcodes that were output: {0}", nodups.ToString());
            }
        }
    }
}
