/*
 * Lists the per-entity scores of a node entity test from highest to lowest, next to each entity's
 * description looked up by abbreviation. LoadResult builds an identity column and a score column,
 * adds a description column straight to the table, writes one row per score entry, and then
 * replaces the table with a sorted copy. AllEntities is filled during LoadResult and exposed
 * through IEntitiesMappingProvider.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeEntityTestResult : DataTableTestResultBase<OutputNodeEntity>, IEntitiesMappingProvider
    {
        /// <summary>
        /// Taken from the entity passed to the constructor; LoadResult reads its DefType to label
        /// the first column.
        /// </summary>
        private IQKBDefinition qkbDef;

        public IList<AbbrevDescInfo> AllEntities { get; set; }

        public NodeEntityTestResult(IUnityContainer container, FendeVel.Unity.Common.Objects.IEntity entity)
            : base(container)
        {
            this.qkbDef = entity as IQKBDefinition;
        }

        protected override void LoadResult()
        {
            base.LoadResult();
            // Always marked changed, whatever the scores are.
            IsChanged = true;

            ResultList.Add(new KeyValuePair<string, string>(Resources.DefinitionTestResultResultLabel, this.output.GetIdentity()));

            // Gender definitions label the first column Gender, and every other type uses
            // Identity.
            string identityLabel = qkbDef.DefType == QKBDefinitionTypes.Gender ? "Gender" : "Identity";
            string descriptionField = "EntityDescription";

            var cmd = new ColumnMetaData(qkbDef.DefType == QKBDefinitionTypes.Gender
                                                 ? Resources.DefinitionTestResultColumnGender
                                                 : Resources.DefinitionTestResultColumnIdentity, identityLabel, descriptionField,
                                         typeof(string), false);

            ColumnsMetaData.Add(cmd);
            ColumnsMetaData.Add(new ColumnMetaData(Resources.DefinitionTestResultColumnScore, "Score", typeof(int), false));

            AddColumns(ColumnsMetaData);
            // Added after AddColumns, so this column sits at index 2, which is where row[2] writes
            // below.
            DataTable.Columns.Add(descriptionField, typeof(string));

            AllEntities = GetAllEntities(this.NodePM as PresentationModels.DefinitionNodePM.NodePM);
            foreach (var score in output.GetScores())
            {
                DataRow row = DataTable.NewRow();
                row[0] = score.Key;
                row[1] = score.Value.ToString();
                // SingleOrDefault throws when two entities share an abbreviation; when none
                // matches, the description cell is left unset.
                if (AllEntities.SingleOrDefault(item => item.Abbreviation == score.Key) != null)
                {
                    row[2] = AllEntities.SingleOrDefault(item => item.Abbreviation == score.Key).Description;
                }
                DataTable.Rows.Add(row);
            }

            // The sort refers to the column by the name Score. ToTable then copies the rows in
            // that order, so DataTable itself ends up sorted, not only its view.
            DataTable.DefaultView.Sort = "Score DESC";
            DataTable = DataTable.DefaultView.ToTable();

        }

        public override string Label
        {
            get { return ""; }
        }
    }


}
