/*
 * Reads delimited text files for the import wizard. The constructor stores the delimiter,
 * qualifier and header-row count. It then samples the file to guess how many fields it has and
 * offers one UTF-8 string field per guessed column as AvailableFields. Import runs on a background
 * worker: it builds a table sized to ImportedFields and loads each chosen field's values in a
 * separate pass over the file. It marks the import complete whether or not it succeeded, and
 * errors are passed on through ErrorMsg and ImportSucceed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using FendeVel.Framework.Logging;
using FendeVel.Platform;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.FileImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class DelimiterFileImporter : AbstractFileImporter
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private const string COLUMN_NAME = "Column";
        /// <summary>
        /// Number of rows sampled when guessing the field count.
        /// </summary>
        private const int SAMPLYROWCOUNT = 100;

        private char delimiter;

        public char Delimiter
        {
            get
            {
                return delimiter;
            }
            set
            {
                if(!object.Equals(delimiter, value))
                {
                    delimiter = value;
                }
            }
        }

        /// <summary>
        /// Field names come from the column-name format with indexes starting at 0. The same string
        /// serves as ID, name and description.
        /// </summary>
        private IList<IField> GetFieldInfosFromFile()
        {
            int columnCount = GetFieldsCount();
            IList<IField> ret = new List<IField>();

            string columnName = Resources.DataImporterWizardColumnsDefinitionColumnName;
            for (int i = 0; i < columnCount; i++)
            {
                string name = string.Format(columnName, i);
                ret.Add(new ColumnChooserWizardPage.Field()
                {
                    ID = name,
                    Name = name,
                    Description = name,
                    Type = FendeVel.Unity.Common.Objects.DataType.DT_UTF8String
                });
            }
            return ret;
        }

        private int GetFieldsCount()
        {
            string errorMsg = string.Empty;
            List<TextFileFieldInfo> fields = new List<TextFileFieldInfo>();
            // The delimiter and qualifier chars are passed as their UTF-16 code units. A positive
            // skipped-header count is passed as the flag that the file has a header row.
            if (!DFHelpers.GuessTextFileFields(
                        path
                        , (ushort)Delimiter
                        , (ushort)Qualifier
                        , SAMPLYROWCOUNT
                        , MAXFIELDLENGTH
                        , SkipedHeaderRowCount > 0
                        , encoding.Encoding
                        , true
                        , fields
                        , out errorMsg))
            {
                // On failure the error is kept and ImportSucceed is cleared. The count of whatever
                // fields were filled in is still returned, and it may be 0.
                ErrorMsg = errorMsg;
                ImportSucceed = false;
            }

            return fields.Count;
        }

        public char Qualifier { get; set; }

        private IList<IField> importedFields;

        public override IList<IField> ImportedFields
        {
            get
            {
                return importedFields;
            }
            set
            {
                importedFields = value;
            }
        }

        public DelimiterFileImporter(string path, EncodingInfoPM encoding
            , int skipedHeaderRowCount
            , char delimiter, char qualifier)
            : base(path, encoding)
        {
            // These must be set before GetFieldInfosFromFile, because the field guess reads the
            // delimiter, qualifier and header count.
            this.SkipedHeaderRowCount = skipedHeaderRowCount;
            this.Delimiter = delimiter;
            this.Qualifier = qualifier;
            this.AvailableFields = this.GetFieldInfosFromFile();
        }

        protected override void Import(object sender, DoWorkEventArgs e)
        {
            try
            {
                data = CreateDataTable(ImportedFields.Count);
                // ImportSucceed comes only from FillData. An exception is logged and leaves
                // ImportSucceed as it was.
                ImportSucceed = FillData(data);
            }
            catch (System.Exception error)
            {
                log.ErrorFormat("Failed to import file {0}:{1}", this.path, error.Message);
            }
            finally
            {
                // Set in every case, so anything waiting on isImportComplete sees the end of the
                // import even after an error.
                isImportComplete = true;
            }
        }

        private bool FillData(DataTable table)
        {
            // Every available field is described to the loader, with no fixed start position and
            // the maximum length. This way the whole file layout is known even when only some
            // fields are imported.
            List<TextFileFieldInfo> fields = new List<TextFileFieldInfo>();
            foreach (IField item in AvailableFields)
            {
                fields.Add(new TextFileFieldInfo()
                {
                    length = MAXFIELDLENGTH,
                    name = item.Name,
                    startPos = -1,
                    type = "STRING"
                });
            }

            System.Collections.Specialized.StringCollection colData = new System.Collections.Specialized.StringCollection();
            string errorMsg = null;
            int i = 0;
            // One load runs per imported field. Each pass reads just the column named after that
            // field, and i is the table column it fills, so table column order follows
            // ImportedFields. Each imported field must be found in AvailableFields, because its
            // index picks the column name. The first failed load stops the import with its error
            // message.
            foreach (IField item in ImportedFields)
            {
                if (archengine.LoadFromTxtFile(path
                    , fields
                    , Delimiter.ToString()
                    , Qualifier.ToString()
                    , SkipedHeaderRowCount
                    , false
                    , 0
                    , true
                    , encoding.Encoding
                    , fields[AvailableFields.IndexOf(item)].name
                    , MaxRowCount
                    , colData
                    , out errorMsg))
                {
                    LoadValues2Table(colData, i, table);
                    i++;
                }
                else
                {
                    ErrorMsg = errorMsg;
                    return false;
                }
            }
            // Marks the filled rows as unchanged.
            table.AcceptChanges();
            return true;
        }
    }
}
