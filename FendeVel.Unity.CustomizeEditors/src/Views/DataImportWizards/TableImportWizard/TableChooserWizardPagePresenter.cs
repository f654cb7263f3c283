/*
 * Runs the wizard page where the user chooses a source table from the data connections tree. A
 * tree selection sets SelectedTable, which governs CanNext and announces the change so the owning
 * wizard can refresh. Leaving the page with Next creates a TableImporter for the table and reads
 * its columns as OutputFields. It also imports three sample rows to show example values in each
 * field's description. This work is redone only when the table differs from the one used on the
 * last Next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.ColumnChooserWizardPage;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common;
using System.ComponentModel;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Controls.Tree;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.CustomizeEditors.Views.DataImportWizards.TableImportWizard
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Presenter for importing table type
    /// </summary>
    public class TableChooserWizardPagePresenter : AbstractWizardPagePresenter, ISourceChooserWizardPagePresenter, INotifyPropertyChanged
    {
        private IUnityContainer container;
        private IImporter dataImporter;
        private IDatabaseConnectionService dbService;
        private ITableService tbService;
        private ITable oldSelectedTable;
        private bool canNext;
        private ITable selectedTable;

        public TableChooserWizardPagePresenter(IUnityContainer container
            , IDatabaseConnectionService dbService
            , TableChooserWizardPageView view
            , IDataConnectionsTreeViewPM dataConnectionsTreeViewPM
            )
        {
            this.container = container;
            this.dbService = dbService;
            this.tbService = this.dbService.getTableService();

            this.Title = Resources.DataImporterWizardSelectTable;
            this.DataConnectionsModel = dataConnectionsTreeViewPM;
            // Only tables, not their columns, are needed on this page.
            this.DataConnectionsModel.IncludeFields = false;
            view.Model = this;
            view.SelectionChanged += HandleSelectionChanged;
            this.View = view;
        }

        private void HandleSelectionChanged(object source, SelectionEventArgs e)
        {
            DatabasesItemPM databasesItemPM = e.SelectedItem as DatabasesItemPM;
            // Non-table nodes clear the selection, which disables Next.
            SelectedTable = databasesItemPM != null ? databasesItemPM.Entity as ITable : null;
        }

        #region IWizardPagePresenter implementation

        public override bool CanNext
        {
            get { return canNext; }
        }

        public ITable SelectedTable
        {
            get { return selectedTable; }
            set
            {
                if (selectedTable != value)
                {
                    selectedTable = value;
                    // CanNext is the only property notified, and only when the table actually
                    // changes.
                    canNext = SelectedTable != null;
                    OnPropertyChanged("CanNext");
                }
            }
        }

        #endregion

        private IList<IField> GetFieldsFromTable()
        {
            IList<IField> ret = new List<IField>();

            if (SelectedTable != null)
            {
                // A null column list from the table service is treated as empty, which gives no
                // fields.
                foreach (IColumn item in tbService.GetColumns(SelectedTable) ?? new List<IColumn>())
                {
                    IField fieldInfo = new ColumnChooserWizardPage.Field()
                    {
                        ID = item.ID,
                        Name = item.Name,
                        Description = item.Description,
                        Type = item.DataType,
                    };
                    ret.Add(fieldInfo);
                }
            }

            return ret;
        }

        #region IDataImportPresenter implementation

        public IList<IField> OutputFields
        {
            get;
            private set;
        }

        public IImporter DataImporter
        {
            get;
            private set;
        }

        public IDataConnectionsTreeViewPM DataConnectionsModel { get; private set; }
        #endregion

        public override bool OnNextFrom()
        {
            // Returning to this page and pressing Next on the same table keeps the earlier
            // importer and fields, including their sample descriptions. Choosing another table
            // rebuilds all three. Next is never refused here.
            if (oldSelectedTable != SelectedTable)
            {
                DataImporter = new TableImporter(SelectedTable, dbService);
                OutputFields = GetFieldsFromTable();
                MakeUpSampleData();
                oldSelectedTable = SelectedTable;
            }

            return true;
        }

        private void MakeUpSampleData()
        {
            DataImporter.ImportedFields = OutputFields;
            // Only three rows are fetched for the preview.
            DataImporter.MaxRowCount = 3;
            System.Data.DataTable sampleData = DataImporter.ImportData();
            // On failure or with no returned table, descriptions keep the values copied from the
            // columns.
            if (DataImporter.ImportSucceed && sampleData != null)
            {
                //the things in the left part
                for (int i = 0; i < OutputFields.Count; i++)
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder();

                    foreach (System.Data.DataRow row in sampleData.Rows)
                    {
                        builder.Append(row[i] != null ? row[i].ToString() : string.Empty);
                        builder.Append(", ");
                    }

                    // Values of field i are joined with ", " and the trailing separator is
                    // removed. For field "Age" with sample values 31, 45 and an empty value, the
                    // description becomes "Age (31, 45, )". With no rows it becomes "Age ()".
                    OutputFields[i].Description = string.Format("{0} ({1})", OutputFields[i].Name, builder.Length >= 2 ? builder.Remove(builder.Length - 2, 2).ToString() : string.Empty);
                }
            }
        }

        #region INotifyPropertyChanged
        /// <summary>
        /// TableDataImportWizardPresenter subscribes to this to refresh the wizard when CanNext
        /// changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
    }
}
