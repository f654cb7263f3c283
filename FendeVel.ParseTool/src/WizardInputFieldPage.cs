/////////////////////////////////////////////////////////////////////////
// WizardInputFieldPage.cs

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using FendeVel.ParseTool.Properties;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    public partial class WizardInputFieldPage : UserControl, IPropertyPage
    {
        /// <summary>
        /// Engine that FillFieldsFromDSN and FillFieldsFromQuery ask for field names. It is set
        /// through ArchEngine and must be assigned before OnSetActive runs for those input types.
        /// </summary>
        private ArchitectEngine         archEngine;
        /// <summary>
        /// Wizard state read on every activation. Its InputType decides which controls are shown
        /// and how the lists are filled, so it must be set through WizardInfo before OnSetActive.
        /// </summary>
        private WizardInfo              wizInfo;

        /// <summary>
        /// Stays -1 unless the input type is ProfileReport, where it is taken from the selected
        /// ReportItemInfo.
        /// </summary>
        private int                     fieldID = -1;
        /// <summary>
        /// Last chosen field name, saved by OnWizardBack and OnWizardFinish. OnSetActive uses it to
        /// reselect the same entry when the page is shown again; an empty string means there is
        /// nothing to restore.
        /// </summary>
        private string                  fieldName = "";
        /// <summary>
        /// Saved database choice for ProfileReport input, used by FillDatabasesFromProfileReport to
        /// preselect an entry. schemaName and tableName do the same for the schema and table lists.
        /// </summary>
        private string                  dsnName = "";
        private string                  schemaName = "";
        private string                  tableName = "";

        /// <summary>
        /// Every table returned for the selected database. fieldComboBox_SelectionChangeCommitted
        /// fills it, and schemaComboBox_SelectionChangeCommitted filters it per schema without
        /// another lookup.
        /// </summary>
        private List<ReportItemInfo>    tableList = new List<ReportItemInfo>();

        public WizardInputFieldPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called each time the page is shown. It arranges the controls for the current input type,
        /// refills the lists, and then tries to reselect the field saved from an earlier visit.
        /// </summary>
        public void OnSetActive()
        {
            // ProfileReport reuses the first combo box as a database list and shows the schema,
            // table and second field lists. Other types hide them, so only one field list is
            // visible.
            if (wizInfo.InputType == DataSourceType.ProfileReport)
            {
                fieldLabel.Text = "&Database:";
                // The schema controls are re-enabled here because an earlier selection may have
                // disabled them when a database had no schema names.
                schemaLabel.Enabled = true;
                schemaComboBox.Enabled = true;
                schemaLabel.Visible = true;
                schemaComboBox.Visible = true;
                tableLabel.Visible = true;
                tableComboBox.Visible = true;
                fieldLabel2.Visible = true;
                fieldComboBox2.Visible = true;
            }
            else
            {
                fieldLabel.Text = "&Field name:";
                schemaLabel.Visible = false;
                schemaComboBox.Visible = false;
                tableLabel.Visible = false;
                tableComboBox.Visible = false;
                fieldLabel2.Visible = false;
                fieldComboBox2.Visible = false;
            }

            // DataSet and DataSetQuery use the DSN and Query fillers with the flag set to true.
            // Any unlisted type is left with an empty list.
            switch (wizInfo.InputType)
            {
                case DataSourceType.DSN:
                    FillFieldsFromDSN(false);
                    break;
                case DataSourceType.Query:
                    FillFieldsFromQuery(false);
                    break;
                case DataSourceType.TextFile:
                case DataSourceType.FixedWidthFile:
                    FillFieldsFromTextFile();
                    break;
                case DataSourceType.DataSet:
                    FillFieldsFromDSN(true);
                    break;
                case DataSourceType.DataSetQuery:
                    FillFieldsFromQuery(true);
                    break;
                case DataSourceType.ProfileReport:
                    FillDatabasesFromProfileReport();
                    break;
                default:
                    fieldComboBox.Items.Clear();
                    break;
            }

            // The restore runs after the fill, so it only succeeds if the saved name is among the
            // new items. FindStringExact gives -1 otherwise, and the selection is left alone. For
            // ProfileReport the match is made in fieldComboBox2, whose items were filled by the
            // chained selection handlers during the fill.
            if (fieldName.Length > 0)
            {
                if (wizInfo.InputType == DataSourceType.ProfileReport)
                {
                    int     i = fieldComboBox2.FindStringExact(fieldName);

                    if (i != -1)
                        fieldComboBox2.SelectedIndex = i;
                }
                else
                {
                    int     i = fieldComboBox.FindStringExact(fieldName);

                    if (i != -1)
                        fieldComboBox.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Saves every current selection so that a later OnSetActive can restore it, then returns a
        /// value chosen by input type.
        /// </summary>
        public int OnWizardBack()
        {
            if (wizInfo.InputType == DataSourceType.ProfileReport)
            {
                // An unselected list is stored as an empty string, which the restore code treats
                // as nothing to reselect. With no DisplayMember set, the stored ToString text is
                // the same text FindStringExact later matches.
                if (fieldComboBox.SelectedIndex == -1)
                    dsnName = "";
                else
                    dsnName = fieldComboBox.SelectedItem.ToString();

                if (schemaComboBox.SelectedIndex == -1)
                    schemaName = "";
                else
                    schemaName = schemaComboBox.SelectedItem.ToString();

                if (tableComboBox.SelectedIndex == -1)
                    tableName = "";
                else
                    tableName = tableComboBox.SelectedItem.ToString();

                if (fieldComboBox2.SelectedIndex == -1)
                {
                    fieldName = "";
                    fieldID = -1;
                }
                else
                {
                    // Items in the second field list are ReportItemInfo objects, so both the name
                    // and the ID come from the item itself.
                    ReportItemInfo      rii = (ReportItemInfo)fieldComboBox2.SelectedItem;

                    fieldName = rii.Name;
                    fieldID = rii.ID;
                }
            }
            else
            {
                if (fieldComboBox.SelectedIndex == -1)
                    fieldName = "";
                else
                    fieldName = fieldComboBox.SelectedItem.ToString();

                // Non-ProfileReport input has no field ID, so it is reset to -1.
                fieldID = -1;
            }

            // Each input type maps to its own value, from 7 for DSN down to 1 for ProfileReport.
            // Any other type gives 0.
            switch (wizInfo.InputType)
            {
                case DataSourceType.DSN:
                    return 7;
                case DataSourceType.Query:
                    return 6;
                case DataSourceType.TextFile:
                    return 5;
                case DataSourceType.FixedWidthFile:
                    return 4;
                case DataSourceType.DataSet:
                    return 3;
                case DataSourceType.DataSetQuery:
                    return 2;
                case DataSourceType.ProfileReport:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Always returns 0 and saves nothing. Selections are stored only by OnWizardBack and
        /// OnWizardFinish.
        /// </summary>
        public int OnWizardNext()
        {
            return 0;
        }

        /// <summary>
        /// Validates and stores the final choice. If the relevant list has no selection, it shows a
        /// warning, focuses that list and returns false.
        /// </summary>
        public bool OnWizardFinish()
        {
            if (wizInfo.InputType == DataSourceType.ProfileReport)
            {
                if (fieldComboBox2.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select a field", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fieldComboBox2.Focus();
                    return false;
                }

                ReportItemInfo      rii = (ReportItemInfo)fieldComboBox2.SelectedItem;

                fieldName = rii.Name;
                fieldID = rii.ID;
            }
            else
            {
                if (fieldComboBox.SelectedIndex == -1)
                {
                    MessageBox.Show("Please select a field", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    fieldComboBox.Focus();
                    return false;
                }

                fieldName = fieldComboBox.SelectedItem.ToString();
                fieldID = -1;
            }

            return true;
        }

        public WizardInfo WizardInfo
        {
            set                 { wizInfo = value; }
        }

        public ArchitectEngine ArchEngine
        {
            set                 { archEngine = value; }
        }

        /// <summary>
        /// FieldName and FieldID reflect what OnWizardFinish or OnWizardBack last stored.
        /// </summary>
        public string FieldName
        {
            get                 { return fieldName; }
        }

        public int FieldID
        {
            get                 { return fieldID; }
        }

        /// <summary>
        /// garretraMode is true for DataSet input. On failure the list stays empty after the message.
        /// The cursor is reset before the message box so the dialog is not shown with the wait
        /// cursor.
        /// </summary>
        private void FillFieldsFromDSN(bool garretraMode)
        {
            // The list is cleared before the lookup, so a failed lookup leaves it empty instead of
            // showing names from a previous source.
            fieldComboBox.Items.Clear();
            ParentForm.Cursor = Cursors.WaitCursor;

            string      errorMsg;
            List<string>     fnList = new List<string>();

            if (!archEngine.GetFieldNames(wizInfo.DSNName, wizInfo.CatalogName, wizInfo.SchemaName, wizInfo.TableName,
                wizInfo.ConnectString, garretraMode, fnList, out errorMsg))
            {
                ParentForm.Cursor = Cursors.Default;

                MessageBox.Show("Unable to retrieve field list:\n\n" + errorMsg, Resources.AppTitle, 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            // The combo box is Sorted, so the names appear in alphabetical order whatever order
            // GetFieldNames returns.
            foreach (string fieldName in fnList)
                fieldComboBox.Items.Add(fieldName);

            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Works like FillFieldsFromDSN, but the names are looked up from the DSN, the connect
        /// string and wizInfo.SQLQuery instead of a catalog, schema and table.
        /// </summary>
        private void FillFieldsFromQuery(bool garretraMode)
        {
            fieldComboBox.Items.Clear();
            ParentForm.Cursor = Cursors.WaitCursor;

            string      errorMsg;
            List<string>     fnList = new List<string>();

            if (!archEngine.GetFieldNames(wizInfo.DSNName, wizInfo.ConnectString, wizInfo.SQLQuery,
                garretraMode, fnList, out errorMsg))
            {
                ParentForm.Cursor = Cursors.Default;

                MessageBox.Show("Unable to retrieve field list:\n\n" + errorMsg, Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            foreach (string fieldName in fnList)
                fieldComboBox.Items.Add(fieldName);

            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Text and fixed-width input take their names directly from wizInfo.FieldInfo, with no
        /// lookup and no error path. An empty FieldInfo gives an empty list.
        /// </summary>
        private void FillFieldsFromTextFile()
        {
            fieldComboBox.Items.Clear();
            ParentForm.Cursor = Cursors.WaitCursor;

            foreach (TextFileFieldInfo tffInfo in wizInfo.FieldInfo)
            {
                fieldComboBox.Items.Add(tffInfo.name);
            }

            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loads the report and lists its databases. When one can be chosen, it cascades through
        /// the selection handlers to fill the schema, table and field lists. All four lists and
        /// tableList are cleared first, so nothing from a previous report remains if a step fails.
        /// </summary>
        private void FillDatabasesFromProfileReport()
        {
            fieldComboBox.Items.Clear();
            schemaComboBox.Items.Clear();
            tableComboBox.Items.Clear();
            fieldComboBox2.Items.Clear();

            tableList.Clear();
            ParentForm.Cursor = Cursors.WaitCursor;

            string      errorMsg;

            // ReportType 0 loads by report name alone. Any other value also passes
            // wizInfo.ReposName.
            if (wizInfo.ReportType == 0)
            {
                if (!wizInfo.ProfView.LoadReport(wizInfo.ReportName, out errorMsg))
                {
                    ParentForm.Cursor = Cursors.Default;

                    MessageBox.Show(errorMsg, Resources.AppTitle, MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);

                    return;
                }
            }
            else
            {
                if (!wizInfo.ProfView.LoadReport(wizInfo.ReposName, wizInfo.ReportName, out errorMsg))
                {
                    ParentForm.Cursor = Cursors.Default;

                    MessageBox.Show(errorMsg, Resources.AppTitle, MessageBoxButtons.OK, 
                        MessageBoxIcon.Exclamation);

                    return;
                }
            }

            List<ReportItemInfo>    dsnList = new List<ReportItemInfo>();

            // GetDSNList takes errorMsg by ref, reusing the variable that LoadReport assigned.
            if (!wizInfo.ProfView.GetDSNList(dsnList, ref errorMsg))
            {
                ParentForm.Cursor = Cursors.Default;

                MessageBox.Show(errorMsg, Resources.AppTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return;
            }

            foreach (ReportItemInfo dsn in dsnList)
                fieldComboBox.Items.Add(dsn);

            ParentForm.Cursor = Cursors.Default;

            // The saved dsnName wins if it is still present; otherwise a lone database is chosen
            // automatically. For example, with no saved name and one database, index becomes 0.
            // With two databases and no saved name, nothing is selected.
            int         index = -1;

            if (dsnName.Length > 0)
                index = fieldComboBox.FindStringExact(dsnName);

            if (index == -1 && dsnList.Count == 1)
                index = 0;

            if (index != -1)
            {
                fieldComboBox.SelectedIndex = index;
                // The handler is called directly to fill the schema and table lists for the chosen
                // database. It does not read its arguments, so null is passed for both.
                fieldComboBox_SelectionChangeCommitted(null, null);
            }
        }

        /// <summary>
        /// Runs when the user picks an item and when called directly. It does nothing for
        /// non-ProfileReport input, where this list holds plain field names.
        /// </summary>
        private void fieldComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (wizInfo.InputType != DataSourceType.ProfileReport)
                return;

            schemaLabel.Enabled = true;
            schemaComboBox.Enabled = true;

            schemaComboBox.Items.Clear();
            tableComboBox.Items.Clear();
            fieldComboBox2.Items.Clear();

            // The downstream lists and tableList are cleared before any early return. An empty
            // selection or a failed lookup therefore leaves them empty instead of showing the old
            // database's contents.
            tableList.Clear();

            if (fieldComboBox.SelectedIndex == -1)
                return;

            ParentForm.Cursor = Cursors.WaitCursor;

            ReportItemInfo  dsnInfo = (ReportItemInfo)fieldComboBox.SelectedItem;
            string          errorMsg;

            if (!wizInfo.ProfView.GetTableList(dsnInfo.ID, tableList, out errorMsg))
            {
                ParentForm.Cursor = Cursors.Default;

                MessageBox.Show(errorMsg, Resources.AppTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return;
            }

            // Gathers distinct non-empty schema names. Tables with an empty Schema add nothing.
            Dictionary<string,int>  schemaDict = new Dictionary<string,int>();

            foreach (ReportItemInfo tblInfo in tableList)
            {
                if (tblInfo.Schema.Length > 0 && !schemaDict.ContainsKey(tblInfo.Schema))
                    schemaDict[tblInfo.Schema] = tblInfo.ID;
            }

            // If no table has a schema, the schema list is disabled and every table goes straight
            // into the table list. Otherwise the user picks a schema, and its handler filters the
            // tables.
            if (schemaDict.Count == 0)      // No schema names
            {
                schemaLabel.Enabled = false;
                schemaComboBox.Enabled = false;

                foreach (ReportItemInfo tblInfo in tableList)
                    tableComboBox.Items.Add(tblInfo);

                int         index = -1;

                if (tableName.Length > 0)
                    index = tableComboBox.FindStringExact(tableName);

                // Same rule as for databases: the saved tableName first, otherwise the only table.
                if (index == -1 && tableList.Count == 1)
                    index = 0;

                if (index != -1)
                {
                    tableComboBox.SelectedIndex = index;
                    tableComboBox_SelectionChangeCommitted(null, null);
                }
            }
            else                            // Fill schema
            {
                foreach (KeyValuePair<string,int> kvp in schemaDict)
                    schemaComboBox.Items.Add(kvp.Key);

                int         index = -1;

                if (schemaName.Length > 0)
                    index = schemaComboBox.FindStringExact(schemaName);

                // Example: tables in schemas "a" and "b" with no saved schemaName give two entries
                // and no selection. If every table shares one schema, that schema is selected and
                // its tables are listed at once.
                if (index == -1 && schemaDict.Count == 1)
                    index = 0;

                if (index != -1)
                {
                    schemaComboBox.SelectedIndex = index;
                    schemaComboBox_SelectionChangeCommitted(null, null);
                }
            }

            // The cursor is reset here at the end, after any chained handlers have run.
            ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fills the table list from the cached tableList by exact schema match, with no new
        /// lookup. It then applies the same preselect-and-cascade rule as the other lists.
        /// </summary>
        private void schemaComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            tableComboBox.Items.Clear();
            fieldComboBox2.Items.Clear();

            if (schemaComboBox.SelectedIndex == -1)
                return;

            ParentForm.Cursor = Cursors.WaitCursor;

            string          sn = schemaComboBox.SelectedItem.ToString();

            foreach (ReportItemInfo tblInfo in tableList)
            {
                if (tblInfo.Schema == sn)
                    tableComboBox.Items.Add(tblInfo);
            }

            ParentForm.Cursor = Cursors.Default;

            int             index = -1;

            if (tableName.Length > 0)
                index = tableComboBox.FindStringExact(tableName);

            // Counts the filtered items rather than tableList, so only this schema's tables count
            // toward the single-table rule.
            if (index == -1 && tableComboBox.Items.Count == 1)
                index = 0;

            if (index != -1)
            {
                tableComboBox.SelectedIndex = index;
                tableComboBox_SelectionChangeCommitted(null, null);
            }
        }

        /// <summary>
        /// Lists only the fields for which ProfView reports a frequency distribution, checking each
        /// field in turn.
        /// </summary>
        private void tableComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            fieldComboBox2.Items.Clear();

            if (tableComboBox.SelectedIndex == -1)
                return;

            ParentForm.Cursor = Cursors.WaitCursor;

            string                          errorMsg;
            List<ReportItemInfo>            fieldList = new List<ReportItemInfo>();
            ReportItemInfo                  tableInfo = (ReportItemInfo)tableComboBox.SelectedItem;

            if (!wizInfo.ProfView.GetFieldList(tableInfo.ID, fieldList, out errorMsg))
            {
                ParentForm.Cursor = Cursors.Default;

                MessageBox.Show(errorMsg, Resources.AppTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return;
            }

            foreach (ReportItemInfo fieldInfo in fieldList)
            {
                if (wizInfo.ProfView.HasFrequencyDistribution(fieldInfo.ID))
                    fieldComboBox2.Items.Add(fieldInfo);
            }

            ParentForm.Cursor = Cursors.Default;

            // A table with no qualifying fields shows this warning and leaves the list empty.
            // OnWizardFinish will then reject the page until another table is chosen.
            if (fieldComboBox2.Items.Count == 0)
            {
                MessageBox.Show("There are no fields in the selected table that have a frequency distribution",
                    Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return;
            }

            // A single qualifying field is selected automatically. With several, OnSetActive can
            // still reselect the saved fieldName after the cascade finishes.
            if (fieldComboBox2.Items.Count == 1)
                fieldComboBox2.SelectedIndex = 0;
        }
    }
}
