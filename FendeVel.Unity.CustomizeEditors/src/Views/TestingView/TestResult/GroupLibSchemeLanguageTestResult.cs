/*
 * Shows the n-gram breakdown of a scheme-language test on a group definition. It builds a
 * three-column table with one row per n-gram item from the output and adds the raw score to the
 * result list. The result counts as changed when at least one item carries a positive weight.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Data;


namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class GroupLibSchemeLanguageTestResult : DataTableTestResultBase<OutputGroupLibSchemeLanguage>
    {
        public GroupLibSchemeLanguageTestResult(IUnityContainer container)
            : base(container)
        {

        }

        protected override void LoadResult()
        {
            base.LoadResult();
            bool isChanged = false;
            // Column metadata is added before AddColumns builds the table, so the row indexes 0 to
            // 2 below follow this order.
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnNGram, "N-Gram", typeof(string), false));
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnFrequency, "Frequency", typeof(uint), false));
            // This column is filled from each item's Weight.
            ColumnsMetaData.Add(new ColumnMetaData("Cumulative Corpus Frequency", "Cumulative Corpus Frequency", typeof(uint), false));

            AddColumns(ColumnsMetaData);
            foreach (var item in output.GetResult())
            {
                DataRow row = DataTable.NewRow();
                row[0] = item.Ngram;
                row[1] = item.Frequency;
                row[2] = item.Weight;
                // Once a positive weight is seen the flag stays true; an empty result leaves it
                // false and so marks nothing changed.
                if (!isChanged && item.Weight > 0)
                {
                    isChanged = true;
                }
                DataTable.Rows.Add(row);
            }
            IsChanged = isChanged;

            ResultList.Add(new KeyValuePair<string, string>(Resources.DefinitionTestResultScoreLabel, output.GetRawScore().ToString()));
        }

        public override string Label
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
