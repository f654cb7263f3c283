/*
 * Shows a regex-guess test on a single node as one table row of input, count and score. Its label
 * says whether a string was found.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeLibRegexGuessTestResult : DataTableTestResultBase<OutputNodeLibRegexGuess>
    {
        public NodeLibRegexGuessTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // A count of 0 means nothing matched, so the result is unchanged.
            IsChanged = output.GetCount() != 0;
                        
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof(string), false));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnCount, "Count", typeof(uint), false));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnScore, "Score", typeof(double), false));

            AddColumns(ColumnsMetaData);

            // The values are passed in the same order as the three columns just added.
            DataTable.Rows.Add(
                                output.GetInput(),
                                output.GetCount(),
                                output.GetScore());
        }

        /// <summary>
        /// The choice depends on IsChanged, so this reflects the most recent LoadResult.
        /// </summary>
        public override string Label
        {
            get
            {
                if (!IsChanged)
                {
                    return Resources.TestResultPaneNoChangedLabel;
                }
                else
                {
                    return Resources.TestResultPaneStringFoundLabel;
                }
            }
        }
    }
}
