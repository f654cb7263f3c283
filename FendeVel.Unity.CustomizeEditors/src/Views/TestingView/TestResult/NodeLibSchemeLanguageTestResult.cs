/*
 * Fills a three-column table with the n-grams from the output: text, frequency and corpus
 * frequency. It marks the result as changed when any n-gram has a positive weight.
 */
using System.Data;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    /// <summary>
    /// NodeLibSchemeLanguageTestResult
    /// </summary>
    public class NodeLibSchemeLanguageTestResult : DataTableTestResultBase<BlueFusionPP.OutputNodeLibSchemeLanguage>
    {
        /// <summary>
        /// Initializes a NodeLibSchemeLanguageTestResult
        /// </summary>
        /// <param name="container"></param>
        public NodeLibSchemeLanguageTestResult(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// Load test result.
        /// </summary>
        protected override void LoadResult()
        {
            // The base load must run first, before any columns or rows are added.
            base.LoadResult();

            bool isChanged = false;

            ColumnsMetaData.Add(new Objects.ColumnMetaData(Properties.Resources.DefinitionTestResultColumnNGram, "N-Gram", typeof(string), false));
            ColumnsMetaData.Add(new Objects.ColumnMetaData(Properties.Resources.DefinitionTestResultColumnFrequency, "Frequency", typeof(uint), false));
            // The third column holds each n-gram's Weight under a fixed, unlocalized header.
            ColumnsMetaData.Add(new Objects.ColumnMetaData("Corpus Frequency", "Corpus Frequency", typeof(uint), false));
            
            AddColumns(ColumnsMetaData);
            // Column order matters: the row cells below are set by position 0, 1 and 2 to match
            // the three columns added above.
            foreach (BlueFusionPP.OutputNgram ngram in output.Result())
            {
                DataRow currentRow = DataTable.NewRow();
                currentRow[0] = ngram.Ngram;
                currentRow[1] = ngram.Frequency;
                currentRow[2] = ngram.Weight;

                // If any weight is above zero the flag is set; once it is true, the check is
                // skipped for the rest of the loop.
                if (!isChanged && ngram.Weight > 0) 
                    isChanged = true;

                DataTable.Rows.Add(currentRow);
            }
            this.IsChanged = isChanged;
        }

        public override string Label
        {
            get
            {
                // The label is fixed and does not depend on the loaded data.
                return "Analysis:";
            }
        }
    }

}
