/*
 * Shows a multi-word transform node's output as a two-column table of each word and its transform.
 * It sets ChangeUnit to Cell and records the rows whose word changed in ChangedRowIndexes. The
 * second column's header and binding name depend on the node type the output reports, and nothing
 * is loaded when IsNeedProceessing is false. IsTokenProceessed gives the base the inverse of the
 * output's TokenNotProcessed flag.
 */
using System.Collections.Generic;
using System.Data;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;
using System;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeMultiWordTransformTestResult : TokenProcessDataTableTestResultBase<OutputNodeMultiWordTransform>
    {
        public NodeMultiWordTransformTestResult(IUnityContainer container)
            : base(container)
        {
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Assigned after base.LoadResult, so this value replaces whatever unit the base set.
            ChangeUnit = ChangeUnits.Cell;
            if (IsNeedProceessing)
            {
                IsChanged = output.Changed();
                // Only the second column can receive this flag; the Input column always gets
                // false.
                bool enableChangedColumns = IsChanged && !(NodePM is IGroupNodePM);
                ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof (string), false));
                Type nodeType = output.GetNodeType();
                // Scheme-extraction nodes get a Token column, regex-normalization nodes a
                // Normalized Form column, and every other type an Output column. Cells are written
                // by position, so the row code below is the same for all three.
                if (nodeType.Equals(typeof(DefNodeLibSchemeExtraction))
                    || nodeType.Equals(typeof(GroupLibSchemeExtraction)))
                {
                    ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnToken, "Token", typeof (string), enableChangedColumns));
                }
                else if (nodeType.Equals(typeof(GroupLibRegexNormalization))
                         || nodeType.Equals(typeof(DefNodeLibRegexNormalization)))
                {
                    ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnNormalizedForm, "Normalized Form", typeof (string), enableChangedColumns));
                }
                else
                {
                    ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput, "Output", typeof (string), enableChangedColumns));
                }
                AddColumns(ColumnsMetaData);

                List<OutputWordTransform> results = output.Result();
                foreach (OutputWordTransform wordTransform in results)
                {
                    DataRow dataRow = DataTable.NewRow();
                    dataRow[0] = wordTransform.Word;
                    dataRow[1] = wordTransform.Transform;
                    DataTable.Rows.Add(dataRow);
                    // Only rows whose word changed are listed, by the index of the row just added.
                    if (wordTransform.WordChanged)
                    {
                        ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                    }
                }
            }
        }

        
        protected override bool IsTokenProceessed()
        {
            return !output.TokenNotProcessed();
        }
    }
}
