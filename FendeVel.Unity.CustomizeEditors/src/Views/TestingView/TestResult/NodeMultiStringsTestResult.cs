/*
 * Shows a multi-string test as an Input/Output table in which one input can produce several output
 * rows; the input text appears only on the first of those rows. Loading stops after the base step
 * when the base reports that no processing is needed. IsTokenProceessed tells the base whether the
 * output processed the token.
 */
using System.Collections.Specialized;
using System.Data;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Services.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeMultiStringsTestResult : TokenProcessDataTableTestResultBase<OutputNodeMultiStrings>
    {
        private bool isExistSkipped = false;

        public NodeMultiStringsTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();

            // When processing is not needed, no columns are added and the table stays empty.
            if (!this.IsNeedProceessing) return;

            IsChanged = output.Changed();
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof(string), false, false));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput, "Output", typeof(string), false, false));

            AddColumns(ColumnsMetaData);
            foreach (var pair in output.Result())
            {
                string inputString = pair.Key;
                StringCollection outputStrings = pair.Value;
                // An input that splits into more than one output string marks the result changed,
                // even if Changed() reported false.
                if (outputStrings.Count > 1) IsChanged = true;
                for (int i = 0; i < outputStrings.Count; ++i)
                {
                    DataRow row = DataTable.NewRow();
                    // Later rows for the same input leave the input cell blank. For example, A
                    // mapped to B and C gives a row of A and B, then a row of blank and C.
                    row[0] = i == 0 ? inputString : string.Empty;
                    row[1] = outputStrings[i];
                    DataTable.Rows.Add(row);
                }
            }

            // Only the output column can be highlighted, and never on a group node.
            bool isOutputCharChanged = IsChanged && !(NodePM is IGroupNodePM);
            ColumnsMetaData[1].IsChanged = isOutputCharChanged;
        }

        /// <summary>
        /// Inverts TokenNotProcessed so the base receives a processed flag.
        /// </summary>
        protected override bool IsTokenProceessed()
        {
            return !output.TokenNotProcessed();
        }
    }

}
