/*
 * Shows a known-word test as an Input/Output table of each word and its transform, and marks the
 * rows whose word was found. Changes are tracked per cell. The output column is highlighted only
 * when the output reports a change and the node is not a group node.
 */
using System;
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
    public class NodeKnownWordTestResult : DataTableTestResultBase<OutputNodeKnownWord>
    {
        public NodeKnownWordTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();

            this.IsChanged = this.output.Changed();

            // Group nodes never get the output column highlighted, even when the result changed.
            bool isOutputCharChanged = this.IsChanged && !(this.NodePM is IGroupNodePM);

            this.ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput,
                                                         "Input",
                                                         typeof(string),
                                                         false));
            this.ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput,
                                                         "Output",
                                                         typeof(string),
                                                         isOutputCharChanged));

            this.AddColumns(this.ColumnsMetaData);

            this.ChangeUnit = ChangeUnits.Cell;
            foreach (KnownWord kw in this.output.Result())
            {
                DataRow row = this.DataTable.NewRow();
                row[0] = kw.Word;
                row[1] = kw.Transform;
                // Rows.Count is read before the row is added, so it equals the new row's index.
                // For example, with two rows already present, a found word is recorded as index 2.
                if (kw.Found) this.ChangedRowIndexes.Add(this.DataTable.Rows.Count);
                this.DataTable.Rows.Add(row);
            }

        }


    }
}
