/*
 * Supplies the shared table-shaped test result. LoadResult gives each load an empty ResultList,
 * ColumnsMetaData, DataTable and ChangedRowIndexes, with the change unit set to Column. Subclasses
 * then fill ColumnsMetaData, call AddColumns to turn it into DataTable columns, and write row
 * cells by position in that column order. WordVocabStructInfo only holds word, category,
 * likelihood, gender and fuzzy text plus an IsAffected flag.
 */
using System.Collections.Generic;
using System.Data;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public abstract class DataTableTestResultBase<T> : TestResultBase<T>, IDataTableTestResult
    {
        public DataTableTestResultBase(IUnityContainer container)
            : base(container, typeof(IDataTableTestResult).ToString())
        {
        }

        /// <summary>
        /// The overrides in this document call this first, so a reload starts from empty
        /// collections. Without the reset, AddColumns would re-add existing column names, which
        /// DataTable rejects with DuplicateNameException.
        /// </summary>
        protected override void LoadResult()
        {
            ResultList = new List<KeyValuePair<string, string>>();
            ColumnsMetaData = new List<ColumnMetaData>();
            DataTable = new DataTable();
            ChangedRowIndexes = new List<int>();
            ChangeUnit = ChangeUnits.Column;
        }

        public IList<KeyValuePair<string, string>> ResultList { get; protected set; }

		public DataTable DataTable{ get; protected set; }

        public IList<ColumnMetaData> ColumnsMetaData { get; protected set; }

        public IList<int> ChangedRowIndexes{ get; protected set; }

		public ChangeUnits ChangeUnit { get; protected set; }

		public string Description { get; protected set; }

		/// <summary>
		/// Adds columns in list order, so ColumnsMetaData[k] describes DataTable column k and rows
		/// can be filled by index. Each column is named by BindingPathName and typed by Type.
		/// </summary>
		protected void AddColumns(IList<ColumnMetaData> columnsMetaData)
        {
            foreach (var metaData in columnsMetaData)
            {
                DataTable.Columns.Add(metaData.BindingPathName, metaData.Type);
            }
        }
    }
    public class WordVocabStructInfo
    {
        public string Word { get; set; }

        public string Category { get; set; }

        public string CategoryDescription { get; set; }

        public string Likelihood { get; set; }

        public string GenderDescription { get; set; }

        public string Fuzzy { get; set; }

        public bool IsAffected { get; set; }

        #region Constructors

        public WordVocabStructInfo(string word, string category, string categoryDescription, string likelihood, string fuzzy)
        {
            Word = word;
            Category = category;
            CategoryDescription = categoryDescription;
            Likelihood = likelihood;
            GenderDescription = Likelihood;
            Fuzzy = fuzzy;
        }

        /// <summary>
        /// Chains to the five-argument constructor with gender in the likelihood slot, so
        /// Likelihood holds the gender value. GenderDescription, first set from that value, is then
        /// replaced by genderDescription.
        /// </summary>
        public WordVocabStructInfo(string word, string category, string categoryDescription, string gender,
            string genderDescription, string fuzzy)
            : this(word, category, categoryDescription, gender, fuzzy)
        {
            GenderDescription = genderDescription;
        }

        #endregion Constructors
    }
}
