/*
 * Fills the language-guess scoring result in one of two layouts, chosen by the node's type name.
 * For an embedded guess-language definition it builds a one-row table of the input and its
 * combined score. For a guess-language scoring node it lists the n-gram, regex and combined scores
 * as label/value pairs. A node type that matches neither keeps only what the base LoadResult set.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodeGuessLanguageScoringTestResult : DataTableTestResultBase<OutputNodeGuessLanguageScoring>
    {
        public NodeGuessLanguageScoringTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            if (NodePM.Type == typeof(DefNodeEmbedDefinitionGuessLanguage).ToString())
            {
                // The result counts as changed only for a nonzero combined score; a score of 0
                // reads as unchanged.
                IsChanged = this.output.GetCombinedScore() != 0;

                ColumnsMetaData.Add(new ColumnMetaData(Properties.Resources.DefinitionTestResultColumnInput, "Input", typeof(string), false));
                ColumnsMetaData.Add(new ColumnMetaData(Properties.Resources.DefinitionTestResultColumnConfidenceScore, "Confidence Score", typeof(uint), false));
                
                // The table columns must exist before the row below is added, and the row's values
                // follow the order of ColumnsMetaData.
                foreach (ColumnMetaData metaData in ColumnsMetaData)
                {
                    DataTable.Columns.Add(metaData.BindingPathName, metaData.Type);
                }

                this.DataTable.Rows.Add(new object[] { output.GetInput(), output.GetCombinedScore() });
            }
            else if (NodePM.Type == typeof(DefNodeGuessLanguageScoring).ToString())
            {
                // The scoring layout always counts as changed, whatever the scores are.
                IsChanged = true;
                ResultList.Add(new KeyValuePair<string, string>("N-Gram score:", output.GetNGramScore().ToString()));
                ResultList.Add(new KeyValuePair<string, string>("Regex score:", output.GetRegexScore().ToString()));
                ResultList.Add(new KeyValuePair<string, string>("Combined score with bias:", output.GetCombinedScore().ToString()));
            }
        }

        public override string Label
        {
            get
            {
                // Only the embedded guess-language layout has a caption; every other node type
                // gets an empty label.
                string rr = String.Empty;
                if (this.NodePM.Type == typeof(DefNodeEmbedDefinitionGuessLanguage).ToString())
                {
                    rr = "Language guess confidence score:";
                }
                return rr;

            }
        }
    }
}
