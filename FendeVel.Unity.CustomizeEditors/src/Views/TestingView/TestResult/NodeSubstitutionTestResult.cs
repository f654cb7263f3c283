/*
 * Shows a substitution or scheme-identification node's single word transform as one row: Input
 * beside an Output or Identity column. The result label is worded differently for identification
 * nodes. LoadResult resets the table through the base, sets IsChanged from the output, and builds
 * the columns and row. Label reads IsChanged, so its text reflects the last load.
 */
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
    public class NodeSubstitutionTestResult : DataTableTestResultBase<OutputNodeSubstitution>
    {
        public NodeSubstitutionTestResult(IUnityContainer container)
            : base(container)
        {
            
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            IsChanged = output.Changed();
            // Identification node types bind the second column as "Identity" and use the identity
            // header; all others use "Output" and the output header. The header choice below
            // repeats the same type test.
            string secondColumnName = "Output";
            
            Type nodeType = output.GetNodeType();
            if (nodeType.Equals(typeof(DefNodeLibSchemeIdentification)) ||
                    nodeType.Equals(typeof(GroupLibSchemeIdentification)))
            {
                secondColumnName = "Identity";
            }

            // Add Column Info
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof(string), false));
            // Only the second column can be flagged, and only when the output changed and the node
            // isn't a group.
            ColumnsMetaData.Add(new ColumnMetaData(nodeType.Equals(typeof(DefNodeLibSchemeIdentification)) ||
                    nodeType.Equals(typeof(GroupLibSchemeIdentification)) ? Resources.DefinitionTestResultColumnIdentity : Resources.DefinitionTestResultColumnOutput, 
                    secondColumnName, typeof(string), IsChanged && !(NodePM is IGroupNodePM)));

            AddColumns(ColumnsMetaData);
        
            OutputWordTransform wordTransform = output.Result();
            // A null result leaves the columns in place with no rows.
            if (wordTransform != null)
            {
                DataRow dataRow = DataTable.NewRow();
                dataRow[0] = wordTransform.Word;
                dataRow[1] = wordTransform.Transform;
                DataTable.Rows.Add(dataRow);
            }
        }

        public override string Label
        {
            get
            {
                // Only identification nodes get a custom label; other types fall back to the base
                // label.
                Type nodeType = output.GetNodeType();
                if (nodeType.Equals(typeof(DefNodeLibSchemeIdentification)) ||
                        nodeType.Equals(typeof(GroupLibSchemeIdentification)))
                {
                    var groupNodePM = NodePM as IGroupNodePM;
                    if (groupNodePM != null)
                    {
                        // A group with at least one child gets a format filled with LastChildName,
                        // chosen by IsChanged. A childless group or a non-group node falls through
                        // to the plain changed or unchanged text.
                        if (groupNodePM.NodeCount > 0)
                        {
                            return string.Format(IsChanged
                                                ? Resources.TestResultPaneChangedLabelForGroupFmt
                                                : Resources.TestResultPaneNoChangedLabelForGroupFmt,
                                                groupNodePM.LastChildName);
                        }
                    }
                    if (!IsChanged)
                    {
                        return Resources.TestResultPaneNoChangedLabel;
                    }
                    return "Data type identified. Result:";
                }
                return base.Label;
            }
        }
    }
}
