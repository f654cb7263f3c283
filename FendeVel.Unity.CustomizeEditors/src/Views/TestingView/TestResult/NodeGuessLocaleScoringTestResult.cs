/*
 * Shows how the locale guess score is built from three parts. After the base load it records the
 * total and defines four columns. It then adds one row each for the language guess, the regex
 * match and the pattern search. Each row gives the raw score, the weighted score and a running sum
 * of the weighted scores up to that row, so the last row's cumulative value is the sum of all
 * three weighted parts.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class NodeGuessLocaleScoringTestResult : DataTableTestResultBase<OutputNodeGuessLocaleScoring>
    {
        public NodeGuessLocaleScoringTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Always marked changed, whatever the scores are.
            IsChanged = true;

            ResultList.Add(new KeyValuePair<string, string>("Total score:", output.GetCombinedScore().ToString()));

            // The row-label column has an empty header text.
            ColumnsMetaData.Add(new ColumnMetaData("", "ScoreType", typeof(string), false, false));
            ColumnsMetaData.Add(new ColumnMetaData(Properties.Resources.DefinitionTestResultColumnRawScore, "Raw Score", typeof(double), false, false));
            ColumnsMetaData.Add(new ColumnMetaData(Properties.Resources.DefinitionTestResultColumnWeightedScore, "Weighted Score", typeof(double), false, false));
            ColumnsMetaData.Add(new ColumnMetaData(Properties.Resources.DefinitionTestResultColumnCumulativeScore, "Cumulative Score", typeof(double), false, false));
            AddColumns(ColumnsMetaData);

            //load language guess
            double languageGuessRawScore = output.GetLangScore();
            double languageGuessWeightedScore = output.GetWeightedLangScore();
            double cumulativeScore = languageGuessWeightedScore;
            this.DataTable.Rows.Add(new object[] { "Language Guess", languageGuessRawScore, languageGuessWeightedScore, cumulativeScore });

            //load regex score
            double regexRawScore = output.GetRegexScore();
            double regexWeightedScore = output.GetWeightedRegexScore();
            double regexCumulativeScore = cumulativeScore + regexWeightedScore;
            this.DataTable.Rows.Add(new object[] { "Regex Match", regexRawScore, regexWeightedScore, regexCumulativeScore});

            //load word analysis score
            double wordAnalysisRawScore = output.GetWordAnalysisScore();
            double wordAnalysisWeightedScore = output.GetWeightedWordAnalysisScore();
            // The sum starts again from the first weight rather than from regexCumulativeScore.
            // With weighted scores 0.4, 0.3 and 0.2, the three rows show cumulative values of 0.4,
            // 0.7 and 0.9.
            double wordAnalysisCumulativeScore = cumulativeScore + regexWeightedScore + wordAnalysisWeightedScore;
            this.DataTable.Rows.Add(new object[] { "Pattern Search", wordAnalysisRawScore, wordAnalysisWeightedScore, wordAnalysisCumulativeScore });
        }

        public override string Label
        {
            get
            {
                // No caption; the total score appears in ResultList instead.
                return "";

            }
        }
    }
}
