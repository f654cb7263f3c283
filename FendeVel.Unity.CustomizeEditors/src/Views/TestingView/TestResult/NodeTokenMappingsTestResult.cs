/*
 * Shows a token-mapping node's output as a flat table with one row per token pair. Gender, Match
 * and DynamicCategorization definitions get an extra leading Input column, and only the first row
 * fills it. Rows whose mapped substring is not empty are recorded in ChangedRowIndexes, and cells
 * in changed columns are marked for bolding. Group nodes get no changed columns, so nothing is
 * bolded for them. The changed and no-change label texts also vary by definition type.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeTokenMappingsTestResult : DataTableTestResultBase<OutputNodeTokenMappings>
    {
        public NodeTokenMappingsTestResult(IUnityContainer container)
            : base(container)
        {
            
        }

        protected override string ChangedText
        {
            get
            {
                string text = "";
                // These four definition types show a bare "Result:" when something changed; every
                // other type announces that a solution was found.
                if(QKBDefType == QKBDefinitionTypes.DynamicCategorization ||
                    QKBDefType == QKBDefinitionTypes.Match ||
                    QKBDefType == QKBDefinitionTypes.Gender ||
                    QKBDefType == QKBDefinitionTypes.GeneralCategorization
                    )
                {
                    text = "Result:";
                }
                else
                {
                    text = "Solution found. Result:";
                }

                return text;
            }
        }

        protected override string NoChangedText
        {
            get
            {
                string text = "";
                // Only DynamicCategorization, Gender and Match replace the base text; every other
                // type falls back to the base class wording.
                if (QKBDefType == QKBDefinitionTypes.DynamicCategorization || QKBDefType == QKBDefinitionTypes.Gender)
                {
                    text = "No parse solution found and no processing will take place inside the token nodes. Result:";
                }
                else if (QKBDefType == QKBDefinitionTypes.Match)
                {
                    // InputValue is typed as object, so any non-string value, including null, gets
                    // the shorter "No processing" text.
                    if (InputValue is string)
                    {
                        text = "No parse solution found and there are no token mappings within the No Solution configuration.  No further processing will be performed.";
                    }
                    else
                    {
                        text = "No processing has been performed.";
                    }
                }
                else
                {
                    text = base.NoChangedText;
                }

                return text;
            }
        }

        protected override void LoadResult()
        {
            base.LoadResult();

            var tokrslt = output.Result();
            List<OutputTokenPair> tokens = tokrslt.TokenArray;
            IsChanged = output.Changed();

            // Cell mode tells the view to bold individual cells in changed columns instead of
            // whole rows.
            ChangeUnit = ChangeUnits.Cell;

            // With no tokens, no columns or rows are added, so the view ends up with an empty
            // column list.
            if (tokens.Count > 0)
            {
                // Group nodes never flag columns as changed, so their results show no bold cells
                // even when IsChanged is true.
                bool isChanged = IsChanged && !(NodePM is IGroupNodePM);

                // The optional Input column is added first, so its position matches the first
                // value passed to Rows.Add below.
                if (QKBDefType == QKBDefinitionTypes.Gender ||
                    QKBDefType == QKBDefinitionTypes.Match ||
                    QKBDefType == QKBDefinitionTypes.DynamicCategorization
                    )
                    ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnInput, "Input", typeof(string), false, false));

                

                // The column order here must match the order of values passed to Rows.Add.
                ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnToken, "Token", typeof(string), isChanged, false));
                ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnOutput, "Output", typeof(string), isChanged, false));

                AddColumns(ColumnsMetaData);

                // Only the first row carries the input. For example, three tokens produce the rows
                // (input, t1, s1), ("", t2, s2) and ("", t3, s3).
                bool addInput = true;
                foreach (OutputTokenPair pair in tokens)
                {                    
                    if (QKBDefType == QKBDefinitionTypes.Gender ||
                        QKBDefType == QKBDefinitionTypes.Match ||
                        QKBDefType == QKBDefinitionTypes.DynamicCategorization)
                    {
                        if (addInput)
                        {
                            DataTable.Rows.Add(tokrslt.Input, pair.Token, pair.Substring);
                            addInput = false;
                        }
                        else
                        {
                            DataTable.Rows.Add("", pair.Token, pair.Substring);
                        }
                    }
                    else
                    {
                        DataTable.Rows.Add(pair.Token, pair.Substring);
                    }

                    // The index recorded is that of the row just added, so it points into
                    // DataTable order, not the grid's sorted order.
                    if (!string.IsNullOrEmpty(pair.Substring))
                    {
                        ChangedRowIndexes.Add(DataTable.Rows.Count - 1);
                    }
                }
            } // end tokens.length   
        }
    }
}
