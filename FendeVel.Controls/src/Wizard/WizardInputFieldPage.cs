/*
 * A wizard page where the user picks one input field from the data source chosen earlier in the
 * shared WizardInfo, and sets a maximum row count. OnSetActive fills the field list according to
 * InputType. For a profile report it instead fills a chain of lists: database, then schema, then
 * table, then field. Each SelectionChangeCommitted handler clears the lists below it, fills the
 * next one, selects a remembered name or a lone entry, and then calls the next handler directly.
 * OnWizardBack and OnWizardFinish copy the selection into private fields. FieldName, FieldID and
 * MaxRows expose those fields, and OnSetActive uses them to reselect when the page is shown again.
 */
namespace FendeVel.Controls.Wizard
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The int results of OnWizardBack match the codes that WizardInputTypePage.OnWizardNext
	/// returns for the same input types.
	/// </summary>
	public class WizardInputFieldPage : System.Windows.Forms.UserControl, IPropertyPage
	{
		FendeVel.Platform.ArchitectEngine archEngine;
		WizardInfo wizInfo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox fieldComboBox;
		private System.Windows.Forms.Label fieldLabel;
		private System.Windows.Forms.ComboBox schemaComboBox;
		private System.Windows.Forms.Label schemaLabel;
		private System.Windows.Forms.Label tableLabel;
		private System.Windows.Forms.ComboBox tableComboBox;
		private System.Windows.Forms.Label fieldLabel2;
		private System.Windows.Forms.ComboBox fieldComboBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numericUpDownMaxRows;
		/// <summary>
		/// Stays -1 unless a profile-report field (a ReportItemInfo) was chosen; the other modes
		/// reset it to -1.
		/// </summary>
		int fieldID = -1;
		/// <summary>
		/// These remembered names are matched with FindStringExact when the lists are refilled, so
		/// a revisited page keeps its earlier choices when they still exist.
		/// </summary>
		string fieldName = "";
		string dsnName = "";
		string schemaName = "";
		string tableName = "";
		/// <summary>
		/// Tables of the selected database, cached so that a schema change can filter them without
		/// calling GetTableList again.
		/// </summary>
		List<FendeVel.Platform.ReportItemInfo> tableList = new List<FendeVel.Platform.ReportItemInfo>();
		/// <summary>
		/// Default applied to the control on first activation; the designer's initial value of 1 is
		/// overwritten. The control accepts 1 to 1000 in steps of 10.
		/// </summary>
		int maxrows = 100;

		public WizardInputFieldPage(WizardInfo WizardInfo, FendeVel.Platform.ArchitectEngine ArchEngine)
		{
			this.wizInfo = WizardInfo;
			this.archEngine = ArchEngine;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void OnSetActive()
		{
			// In profile-report mode fieldComboBox is reused as the database list, so its label
			// changes and the extra lists are shown.
			if(this.wizInfo.InputType == (DataSourceType)DataSourceType.ProfileReport)
			{
				this.fieldLabel.Text = "&Database:";
				this.schemaLabel.Enabled = true;
				this.schemaComboBox.Enabled = true;
				this.schemaLabel.Visible = true;
				this.schemaComboBox.Visible = true;
				this.tableLabel.Visible = true;
				this.tableComboBox.Visible = true;
				this.fieldLabel2.Visible = true;
				this.fieldComboBox2.Visible = true;
			}
			else
			{
				this.fieldLabel.Text = "&Field name:";
				this.schemaLabel.Visible = false;
				this.schemaComboBox.Visible = false;
				this.tableLabel.Visible = false;
				this.tableComboBox.Visible = false;
				this.fieldLabel2.Visible = false;
				this.fieldComboBox2.Visible = false;
			}

			// DataSet and DataSetQuery reuse the DSN and query fills with the flag set to true;
			// any unlisted type leaves the field list empty.
			switch(this.wizInfo.InputType)
			{
				case DataSourceType.DSN:
					this.FillFieldsFromDSN(false);
					break;
				case DataSourceType.Query:
					this.FillFieldsFromQuery(false);
					break;
				case DataSourceType.TextFile:
				case DataSourceType.FixedWidthFile: 
					this.FillFieldsFromTextFile();
					break;
				case DataSourceType.DataSet: 
					this.FillFieldsFromDSN(true);
					break;
				case DataSourceType.DataSetQuery: 
					this.FillFieldsFromQuery(true);
					break;
				case DataSourceType.ProfileReport:
					this.FillDatabasesFromProfileReport();
					break;
				default:
					this.fieldComboBox.Items.Clear();
					break;
			}

			// In profile mode the field list is only filled if the chain reached a table, so the
			// match can fail and leave nothing selected.
			if(this.fieldName.Length > 0)
			{
				if(this.wizInfo.InputType == (DataSourceType)DataSourceType.ProfileReport)
				{
					int index = fieldComboBox2.FindStringExact(this.fieldName);

					if(index != -1)
					{
						this.fieldComboBox2.SelectedIndex = index;
					}
				}
				else
				{
					int index = fieldComboBox.FindStringExact(this.fieldName);

					if(index != -1)
					{
						this.fieldComboBox.SelectedIndex = index;
					}
				}
			}

			// In profile-report mode maxrows is never read back from the control, so it keeps its
			// last non-profile value.
			this.numericUpDownMaxRows.Value = this.maxrows;
		}

		public int OnWizardBack()
		{
			// All four levels are saved, because the chain handlers use dsnName, schemaName and
			// tableName to reselect on the next activation.
			if(this.wizInfo.InputType == (DataSourceType)DataSourceType.ProfileReport)
			{
				if(this.fieldComboBox.SelectedIndex == -1)
				{
					this.dsnName = "";
				}
				else
				{
					this.dsnName = this.fieldComboBox.SelectedItem.ToString();
				}

				if(this.schemaComboBox.SelectedIndex == -1)
				{
					this.schemaName = "";
				}
				else
				{
					this.schemaName = this.schemaComboBox.SelectedItem.ToString();
				}

				if(this.tableComboBox.SelectedIndex == -1)
				{
					this.tableName = "";
				}
				else
				{
					this.tableName = this.tableComboBox.SelectedItem.ToString();
				}

				if(this.fieldComboBox2.SelectedIndex == -1)
				{
					this.fieldName = "";
					this.fieldID = -1;
				}
				else
				{
					// Items in this list are ReportItemInfo objects, so both the display name and
					// the ID are taken from the item itself.
					FendeVel.Platform.ReportItemInfo field = (FendeVel.Platform.ReportItemInfo)this.fieldComboBox2.SelectedItem;

					this.fieldName = field.Name;
					this.fieldID = field.ID;
				}
			}
			else
			{
				if(this.fieldComboBox.SelectedIndex == -1)
				{
					this.fieldName = "";
				}
				else
				{
					this.fieldName = this.fieldComboBox.SelectedItem.ToString();
				}

				this.fieldID = -1;
				this.maxrows = (int)this.numericUpDownMaxRows.Value;
			}

			// DataSet, DataSetQuery and ProfileReport all fall to the default 0.
			switch(this.wizInfo.InputType)
			{
				case DataSourceType.DSN:
					return(1);
				case DataSourceType.Query:
					return(2);
				case DataSourceType.TextFile:
					return(3);
				case DataSourceType.FixedWidthFile:
					return(4);
				default:
					return(0);
			}
		}

		public int OnWizardNext()
		{
			return(0);
		}

		/// <summary>
		/// Returns false after a warning, with focus on the empty list. Unlike OnWizardBack, it
		/// stores only the field, not the database, schema or table names.
		/// </summary>
		public bool OnWizardFinish()
		{
			if(this.wizInfo.InputType == (DataSourceType)DataSourceType.ProfileReport)
			{
				if(this.fieldComboBox2.SelectedIndex == -1)
				{
					MessageBox.Show("Please select a field", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.fieldComboBox2.Focus();
					return(false);
				}

				FendeVel.Platform.ReportItemInfo field = (FendeVel.Platform.ReportItemInfo)this.fieldComboBox2.SelectedItem;

				this.fieldName = field.Name;
				this.fieldID = field.ID;
			}
			else
			{
				if(this.fieldComboBox.SelectedIndex == -1)
				{
					MessageBox.Show("Please select a field", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.fieldComboBox.Focus();
					return(false);
				}

				this.fieldName = this.fieldComboBox.SelectedItem.ToString();
				this.fieldID = -1;
				this.maxrows = (int)this.numericUpDownMaxRows.Value;
			}

			return(true);
		}

		public string FieldName
		{
			get{return(this.fieldName);}
		}

		public int FieldID
		{
			get{return(this.fieldID);}
		}

		public int MaxRows
		{
			get{return(this.maxrows);}
		}

		/// <summary>
		/// Asks archEngine for the columns of the table described in wizInfo. On failure the cursor
		/// is reset before the message box, and the list stays empty. ParentForm must be non-null.
		/// </summary>
		void FillFieldsFromDSN(bool garretraMode)
		{
			this.fieldComboBox.Items.Clear();

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string error;
			List<string> fieldNames = new List<string>();
			
			if(!this.archEngine.GetFieldNames(this.wizInfo.DSNName, this.wizInfo.CatalogName, this.wizInfo.SchemaName, this.wizInfo.TableName, this.wizInfo.ConnectString,
				garretraMode, fieldNames, out error))
			{
				this.ParentForm.Cursor = Cursors.Default;

				MessageBox.Show("Unable to retrieve field list:\n\n" + error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// The combo box is Sorted, so names appear alphabetically rather than in engine order.
			foreach (string fieldName in fieldNames)
			{
				this.fieldComboBox.Items.Add(fieldName);
			}

			this.ParentForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same as FillFieldsFromDSN, but the columns come from wizInfo.SQLQuery instead of a named
		/// table.
		/// </summary>
		void FillFieldsFromQuery(bool garretraMode)
		{
			this.fieldComboBox.Items.Clear();

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string error;
			List<string> fieldNames = new List<string>();

			if(!this.archEngine.GetFieldNames(this.wizInfo.DSNName, this.wizInfo.ConnectString, this.wizInfo.SQLQuery, garretraMode, fieldNames, out error))
			{
				this.ParentForm.Cursor = Cursors.Default;

				MessageBox.Show("Unable to retrieve field list:\n\n" + error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			foreach (string fieldName in fieldNames)
			{
				this.fieldComboBox.Items.Add(fieldName);
			}

			this.ParentForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Field names come from wizInfo.FieldInfo, which is already in memory, so there is no
		/// engine call and no failure path.
		/// </summary>
		void FillFieldsFromTextFile()
		{
			this.fieldComboBox.Items.Clear();

			this.ParentForm.Cursor = Cursors.WaitCursor;

			foreach(FendeVel.Platform.TextFileFieldInfo field in this.wizInfo.FieldInfo)
			{
				this.fieldComboBox.Items.Add(field.name);
			}

			this.ParentForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Starts the profile-report chain: it clears every level and the cached tables, loads the
		/// report and lists its databases.
		/// </summary>
		void FillDatabasesFromProfileReport()
		{
			this.fieldComboBox.Items.Clear();
			this.schemaComboBox.Items.Clear();
			this.tableComboBox.Items.Clear();
			this.fieldComboBox2.Items.Clear();

			tableList.Clear();

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string error;

			// ReportType 0 loads the report by name alone; any other value also passes ReposName.
			if(this.wizInfo.ReportType == 0)
			{
				if(!this.wizInfo.ProfView.LoadReport(this.wizInfo.ReportName, out error))
				{
					this.ParentForm.Cursor = Cursors.Default;

					MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}
			}
			else
			{
				if(!this.wizInfo.ProfView.LoadReport(this.wizInfo.ReposName, this.wizInfo.ReportName, out error))
				{
					this.ParentForm.Cursor = Cursors.Default;

					MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return;
				}
			}

			List<FendeVel.Platform.ReportItemInfo> dsnList = new List<FendeVel.Platform.ReportItemInfo>();

			if(!this.wizInfo.ProfView.GetDSNList(dsnList, out error))
			{
				this.ParentForm.Cursor = Cursors.Default;

				MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// The items are ReportItemInfo objects shown by their ToString text. dsnName was saved
			// from that same text, so FindStringExact can match it.
			foreach (FendeVel.Platform.ReportItemInfo dsn in dsnList)
			{
				this.fieldComboBox.Items.Add(dsn);
			}

			this.ParentForm.Cursor = Cursors.Default;

			int idx = -1;

			if(this.dsnName.Length > 0)
			{
				idx = this.fieldComboBox.FindStringExact(this.dsnName);
			}

			// A remembered name wins; otherwise a lone database is picked. For example, two
			// databases and no remembered name select nothing, and the chain waits for the user.
			if(idx == -1 && dsnList.Count == 1)
			{
				idx = 0;
			}

			if(idx != -1)
			{
				this.fieldComboBox.SelectedIndex = idx;
				// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
				// handler is called directly with null arguments.
				this.fieldComboBox_SelectionChangeCommitted(null, null);
			}
		}

		private void fieldComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			if(this.wizInfo.InputType != (DataSourceType)DataSourceType.ProfileReport)
			{
				return;
			}

			// Re-enabled because a previously chosen database without schemas may have disabled
			// these controls.
			this.schemaLabel.Enabled = true;
			this.schemaComboBox.Enabled = true;

			this.schemaComboBox.Items.Clear();
			this.tableComboBox.Items.Clear();
			this.fieldComboBox2.Items.Clear();

			tableList.Clear();

			if(this.fieldComboBox.SelectedIndex == -1)
			{
				return;
			}

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string error;

			FendeVel.Platform.ReportItemInfo dsn = (FendeVel.Platform.ReportItemInfo)this.fieldComboBox.SelectedItem;

			if(!this.wizInfo.ProfView.GetTableList(dsn.ID, tableList, out error))
			{
				this.ParentForm.Cursor = Cursors.Default;

				MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// Collects the distinct non-empty schema names among the tables.
			Dictionary<string, int> schemaNames = new Dictionary<string, int>();

			foreach (FendeVel.Platform.ReportItemInfo table in tableList)
			{
				if(table.Schema.Length > 0 && !schemaNames.ContainsKey(table.Schema))
				{
					schemaNames[table.Schema] = table.ID;
				}
			}

			// When no table has a schema, the schema level is skipped: the tables go straight into
			// the table list and the schema controls are disabled.
			if(schemaNames.Count == 0)
			{
				this.schemaLabel.Enabled = false;
				this.schemaComboBox.Enabled = false;

				foreach (FendeVel.Platform.ReportItemInfo table in tableList)
				{
					this.tableComboBox.Items.Add(table);
				}

				int idx = -1;

				if(this.tableName.Length > 0)
				{
					idx = this.tableComboBox.FindStringExact(this.tableName);
				}

				// Here tableList.Count equals the number of table items, because every table was
				// added.
				if(idx == -1 && tableList.Count == 1)
				{
					idx = 0;
				}

				if(idx != -1)
				{
					this.tableComboBox.SelectedIndex = idx;
					this.tableComboBox_SelectionChangeCommitted(null, null);
				}
			}
			else
			{
				foreach(KeyValuePair<string, int> pair in schemaNames)
				{
					schemaComboBox.Items.Add(pair.Key);
				}

				int idx = -1;

				if(this.schemaName.Length > 0)
				{
					idx = schemaComboBox.FindStringExact(this.schemaName);
				}

				if(idx == -1 && schemaNames.Count == 1)
				{
					idx = 0;
				}

				if(idx != -1)
				{
					this.schemaComboBox.SelectedIndex = idx;
					this.schemaComboBox_SelectionChangeCommitted(null, null);
				}
			}

			this.ParentForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Lists the cached tables whose Schema equals the chosen name. When other tables have
		/// schemas, tables with an empty Schema appear under no entry.
		/// </summary>
		private void schemaComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this.tableComboBox.Items.Clear();
			this.fieldComboBox2.Items.Clear();

			if(this.schemaComboBox.SelectedIndex == -1)
			{
				return;
			}

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string schemaName = schemaComboBox.SelectedItem.ToString();

			foreach (FendeVel.Platform.ReportItemInfo table in tableList)
			{
				if(table.Schema == schemaName)
				{
					this.tableComboBox.Items.Add(table);
				}
			}

			this.ParentForm.Cursor = Cursors.Default;

			int idx = -1;

			if(this.tableName.Length > 0)
			{
				idx = this.tableComboBox.FindStringExact(this.tableName);
			}

			// Items.Count is used instead of tableList.Count because the list is filtered. For
			// example, 5 tables of which 1 is in this schema still auto-select.
			if(idx == -1 && this.tableComboBox.Items.Count == 1)
			{
				idx = 0;
			}

			if(idx != -1)
			{
				this.tableComboBox.SelectedIndex = idx;
				this.tableComboBox_SelectionChangeCommitted(null, null);
			}
		}

		/// <summary>
		/// Loads the fields of the chosen table and keeps only those for which
		/// HasFrequencyDistribution is true; that check runs once per field.
		/// </summary>
		private void tableComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this.fieldComboBox2.Items.Clear();

			if(this.tableComboBox.SelectedIndex == -1)
			{
				return;
			}

			this.ParentForm.Cursor = Cursors.WaitCursor;

			string error;

			List<FendeVel.Platform.ReportItemInfo> fieldNames = new List<FendeVel.Platform.ReportItemInfo>();

			FendeVel.Platform.ReportItemInfo table = (FendeVel.Platform.ReportItemInfo)this.tableComboBox.SelectedItem;

			if(!this.wizInfo.ProfView.GetFieldList(table.ID, fieldNames, out error))
			{
				this.ParentForm.Cursor = Cursors.Default;

				MessageBox.Show(error, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			foreach(FendeVel.Platform.ReportItemInfo field in fieldNames)
			{
				if(this.wizInfo.ProfView.HasFrequencyDistribution(field.ID))
				{
					this.fieldComboBox2.Items.Add(field);
				}
			}

			this.ParentForm.Cursor = Cursors.Default;

			if(this.fieldComboBox2.Items.Count == 0)
			{
				MessageBox.Show("There are no fields in the selected table that have a frequency distribution", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return;
			}

			// Only a lone field is auto-selected here; the remembered fieldName is matched
			// afterwards by OnSetActive.
			if(this.fieldComboBox2.Items.Count == 1)
			{
				this.fieldComboBox2.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.fieldComboBox = new System.Windows.Forms.ComboBox();
			this.fieldLabel = new System.Windows.Forms.Label();
			this.schemaComboBox = new System.Windows.Forms.ComboBox();
			this.schemaLabel = new System.Windows.Forms.Label();
			this.tableLabel = new System.Windows.Forms.Label();
			this.tableComboBox = new System.Windows.Forms.ComboBox();
			this.fieldLabel2 = new System.Windows.Forms.Label();
			this.fieldComboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownMaxRows = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxRows)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(103, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select an input field.";
			// 
			// fieldComboBox
			// 
			this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fieldComboBox.FormattingEnabled = true;
			this.fieldComboBox.Location = new System.Drawing.Point(67, 68);
			this.fieldComboBox.Name = "fieldComboBox";
			this.fieldComboBox.Size = new System.Drawing.Size(180, 21);
			this.fieldComboBox.Sorted = true;
			this.fieldComboBox.TabIndex = 2;
			this.fieldComboBox.SelectionChangeCommitted += new System.EventHandler(this.fieldComboBox_SelectionChangeCommitted);
			// 
			// fieldLabel
			// 
			this.fieldLabel.AutoSize = true;
			this.fieldLabel.Location = new System.Drawing.Point(0, 71);
			this.fieldLabel.Name = "fieldLabel";
			this.fieldLabel.Size = new System.Drawing.Size(61, 13);
			this.fieldLabel.TabIndex = 1;
			this.fieldLabel.Text = "&Field name:";
			// 
			// schemaComboBox
			// 
			this.schemaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.schemaComboBox.FormattingEnabled = true;
			this.schemaComboBox.Location = new System.Drawing.Point(67, 95);
			this.schemaComboBox.Name = "schemaComboBox";
			this.schemaComboBox.Size = new System.Drawing.Size(180, 21);
			this.schemaComboBox.Sorted = true;
			this.schemaComboBox.TabIndex = 4;
			this.schemaComboBox.SelectionChangeCommitted += new System.EventHandler(this.schemaComboBox_SelectionChangeCommitted);
			// 
			// schemaLabel
			// 
			this.schemaLabel.AutoSize = true;
			this.schemaLabel.Location = new System.Drawing.Point(0, 98);
			this.schemaLabel.Name = "schemaLabel";
			this.schemaLabel.Size = new System.Drawing.Size(49, 13);
			this.schemaLabel.TabIndex = 3;
			this.schemaLabel.Text = "&Schema:";
			// 
			// tableLabel
			// 
			this.tableLabel.AutoSize = true;
			this.tableLabel.Location = new System.Drawing.Point(0, 125);
			this.tableLabel.Name = "tableLabel";
			this.tableLabel.Size = new System.Drawing.Size(37, 13);
			this.tableLabel.TabIndex = 5;
			this.tableLabel.Text = "&Table:";
			// 
			// tableComboBox
			// 
			this.tableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tableComboBox.FormattingEnabled = true;
			this.tableComboBox.Location = new System.Drawing.Point(67, 122);
			this.tableComboBox.Name = "tableComboBox";
			this.tableComboBox.Size = new System.Drawing.Size(180, 21);
			this.tableComboBox.Sorted = true;
			this.tableComboBox.TabIndex = 6;
			this.tableComboBox.SelectionChangeCommitted += new System.EventHandler(this.tableComboBox_SelectionChangeCommitted);
			// 
			// fieldLabel2
			// 
			this.fieldLabel2.AutoSize = true;
			this.fieldLabel2.Location = new System.Drawing.Point(0, 152);
			this.fieldLabel2.Name = "fieldLabel2";
			this.fieldLabel2.Size = new System.Drawing.Size(56, 13);
			this.fieldLabel2.TabIndex = 7;
			this.fieldLabel2.Text = "&Database:";
			// 
			// fieldComboBox2
			// 
			this.fieldComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fieldComboBox2.FormattingEnabled = true;
			this.fieldComboBox2.Location = new System.Drawing.Point(67, 149);
			this.fieldComboBox2.Name = "fieldComboBox2";
			this.fieldComboBox2.Size = new System.Drawing.Size(180, 21);
			this.fieldComboBox2.Sorted = true;
			this.fieldComboBox2.TabIndex = 8;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 13);
			this.label2.TabIndex = 9;
			this.label2.Text = "&Maximum rows:";
			// 
			// numericUpDownMaxRows
			// 
			this.numericUpDownMaxRows.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numericUpDownMaxRows.Location = new System.Drawing.Point(86, 33);
			this.numericUpDownMaxRows.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.numericUpDownMaxRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownMaxRows.Name = "numericUpDownMaxRows";
			this.numericUpDownMaxRows.Size = new System.Drawing.Size(82, 20);
			this.numericUpDownMaxRows.TabIndex = 10;
			this.numericUpDownMaxRows.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// WizardInputFieldPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.numericUpDownMaxRows);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.fieldLabel2);
			this.Controls.Add(this.fieldComboBox2);
			this.Controls.Add(this.tableLabel);
			this.Controls.Add(this.tableComboBox);
			this.Controls.Add(this.schemaLabel);
			this.Controls.Add(this.schemaComboBox);
			this.Controls.Add(this.fieldLabel);
			this.Controls.Add(this.fieldComboBox);
			this.Controls.Add(this.label1);
			this.Name = "WizardInputFieldPage";
			this.Size = new System.Drawing.Size(254, 209);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxRows)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
	}
}
