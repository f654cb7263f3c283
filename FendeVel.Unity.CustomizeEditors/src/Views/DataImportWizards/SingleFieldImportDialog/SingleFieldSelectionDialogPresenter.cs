/*
 * Shows a dialog where the user picks one database column from the data connections tree and, on
 * OK, imports up to 1000 rows of it. Tree selections are mapped to SelectedField, which enables OK
 * only while a column is chosen. OK builds a one-field TableImporter on that column's table and
 * stores the resulting table in ImportedTable for the import presenter interface. It reports a
 * failure in a message box and closes the dialog either way.
 */
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.TableImportWizard;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.Common;
using System.Data;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Controls.Tree;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.SingleFieldImportDialog
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class SingleFieldSelectionDialogPresenter : AbstractDialogPresenter, IDataImportPresenter
    {
        public const string IMPORTER_KEY_TABLE_SINGLE_FIELD = "TABLE_SINGLE_FIELD";
        public const int IMPORT_MAXIMUM_ROWS = 1000;
        private SingleFieldImportDialogView view;
        private IDatabaseConnectionService dbService;
        private IUnityContainer container;
        private IColumn selectedField;

        public SingleFieldSelectionDialogPresenter(SingleFieldImportDialogView view
            , IDatabaseConnectionService service
            , IDataConnectionsTreeViewPM dataConnectionsTreeViewPM
            , IUnityContainer container)
            : base(container)
        {
            this.view = view;
            this.dbService = service;
            this.container = container;
            this.DataConnectionsModel = dataConnectionsTreeViewPM;
            // The tree is asked to include fields, since a column is what this dialog selects.
            this.DataConnectionsModel.IncludeFields = true;
            this.view.Model = this;
            this.view.SelectionChanged += HandleSelectionChanged;
            base.Title = "Import Test Values";
            base.Content = this.view;
            this.Help.Visibility = Visibility.Collapsed;
            // Stays off until a column is selected. ExecuteOK depends on this, because it reads
            // SelectedField without a null check.
            this.OK.IsEnabled = false;
            this.Width = 500;
            this.Height = 500;
        }

        public IDataConnectionsTreeViewPM DataConnectionsModel { get; private set; }

        public IColumn SelectedField
        {
            get { return selectedField; }
            set
            {
                if (selectedField != value)
                {
                    selectedField = value;
                    base.OK.IsEnabled = selectedField != null;
                    FirePropertyChanged("SelectedField");
                }
            }
        }

        private void HandleSelectionChanged(object source, SelectionEventArgs e)
        {
            DatabasesItemPM databasesItemPM = e.SelectedItem as DatabasesItemPM;
            // Any node that is not a column, such as a table or database node, clears the
            // selection and disables OK.
            SelectedField = databasesItemPM != null ? databasesItemPM.Entity as IColumn : null;
        }
        protected override void ExecuteOK()
        {
            IList<IField> fields = new List<IField>();
            fields.Add(new ColumnChooserWizardPage.Field()
            {
                ID = SelectedField.ID,
                Name = SelectedField.Name,
                Description = SelectedField.Description,
                Type = SelectedField.DataType
            });

            // ImportData waits until the background import ends, so ImportedTable is set before
            // the dialog closes. Passing only the one field keeps the table to a single column.
            IImporter importer = new TableImportWizard.TableImporter(SelectedField.Table, dbService);
            importer.MaxRowCount = IMPORT_MAXIMUM_ROWS;
            importer.ImportedFields = fields;
            ImportedTable = importer.ImportData();
            // The dialog closes even after a failure, and ImportedTable then holds whatever the
            // importer returned.
            if (!importer.ImportSucceed)
            {
                string errorMsg = Resources.DataImporterWizardImportFailedErrorMessage;
                container.Resolve<IMessageBoxService>().Show(errorMsg
                , Resources.DataImporterWizardImportFailedErrorTitle
                , MessageBoxButton.OK
                , MessageBoxImage.Error);
            }
            base.ExecuteOK();
        }

        #region IDataImportPresenter implementation

        public DataTable ImportedTable
        {
            get;
            protected set;
        }

        /// <summary>
        /// Ignored, because the target is always the single imported field.
        /// </summary>
        public IList<IField> TargetFields { set { } }

        public IList<int> TargetFieldIndexes
        {
            // The imported table has exactly one column, so index 0 is the only target.
            get { return new List<int> { 0 }; }
        }

        #endregion
    }
}
