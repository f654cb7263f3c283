/*
 * A wizard page where the user picks a data source and types a SQL query, which OnWizardNext then
 * copies into the shared WizardInfo. The ArchEngine and WizardInfo setters must be called before
 * Load, which fills the combo box and a name-to-type map through FillDataSourceList. Committing a
 * selection resolves a connect string through the engine and caches it with the source name in
 * dsnName and connectString. The Query Builder, Check Syntax and Next actions all read those
 * cached fields, and an empty connectString marks a failed connection. Refresh clears the engine's
 * connect strings and the cached fields, then refills the list.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;
using FendeVel.Unity.DataAccess;
#endregion

namespace FendeVel.ParseTool
{
	public class WizardSQLQueryPage : UserControl, IPropertyPage
	{
        #region WinForm Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.TextBox queryText;
		private System.Windows.Forms.Button checkButton;
		private System.Windows.Forms.Label queryLabel;
		private System.Windows.Forms.Button builderButton;
		private System.Windows.Forms.ComboBox dataSourceList;
		private System.Windows.Forms.Label dataSourceLabel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button refreshButton;
        #endregion

        #region Private Attributes
        private ArchitectEngine archEngine;
		private WizardInfo wizInfo;

		private string dsnName = "";
		private string connectString = "";

		/// <summary>
		/// Maps each listed data source name to its type value. It is rebuilt together with the
		/// combo items and read when a selection is committed.
		/// </summary>
		private Dictionary<string, int> dsnametypemap = new();
        #endregion

        #region Initialization and Destruction
        public WizardSQLQueryPage()
		{
			InitializeComponent();
		}
        #endregion

        #region IPropertyPage Interface
        public void OnSetActive()
		{
		}

		public int OnWizardBack()
		{
			return (int)WizardForm.PreviousPage.CSV_FILENAME_PAGE;
		}

		public int OnWizardNext()
		{
			if (this.dataSourceList.SelectedIndex == -1)
			{
                MessageBox.Show("Please select a data source", Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				dataSourceList.Focus();
				return (int)WizardForm.FailedPageAction.FORCE_NO_CHANGE;
			}

			if (this.queryText.Text.Length == 0)
			{
                MessageBox.Show("Please enter a SQL query", Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				queryText.Focus();
				return (int)WizardForm.FailedPageAction.FORCE_NO_CHANGE;
			}

			// connectString stays empty when the engine could not supply a connect string for the
			// committed selection, so Next is refused until a working source is chosen.
			if (connectString.Length == 0)
			{
                MessageBox.Show("Unable to connect to the selected data source", Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				dataSourceList.Focus();
				return (int)WizardForm.FailedPageAction.FORCE_NO_CHANGE;
			}

			// The selection, the query text and the connect string are checked above.
			wizInfo.DSNName = dsnName;
			wizInfo.ConnectString = connectString;
			wizInfo.SQLQuery = queryText.Text;

			return (int)WizardForm.NextPage.OUTPUT_FILENAME_PAGE;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		public WizardInfo WizardInfo
		{
			set { wizInfo = value; }
		}

		public ArchitectEngine ArchEngine
		{
			set { archEngine = value; }
        }
        #endregion

        #region Event Handlers
        private void WizardSQLQueryPage_Load(object sender, EventArgs e)
		{
			FillDataSourceList();
		}

		private void dataSourceList_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (this.dataSourceList.SelectedIndex == -1)
			{
				dsnName = "";
				connectString = "";
				return;
			}

			// Committing the same name again with a cached connect string skips the lookup; after
			// a failed attempt the string is empty, so the lookup is retried.
			if (this.dataSourceList.Text == dsnName && connectString.Length > 0)
				return;

			dsnName = this.dataSourceList.Text;

			// The combo items and this map are filled from the same list, so every listed name has
			// an entry here.
			int type = dsnametypemap[dsnName];
			// Type values other than DSN and FileBased leave the builder button as it was.
			switch (type)
			{
				case (int)DataSourceTypes.DSN:
					builderButton.Enabled = true;
					break;

				case (int)DataSourceTypes.FileBased:
					builderButton.Enabled = false;
					break;
			}

			string localconstr;
			string errmsg;
			if (!archEngine.GetConnectString(dsnName, type, out localconstr, out errmsg))
			{
                MessageBox.Show("Unable to connect to data source:\n\n" + errmsg,
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				connectString = "";
				return;	// leave connectString empty for later error checking
			}

			connectString = localconstr; // localconstr derived from dsnName (via GetConnectString()),
			// thus we do not need to re-obtain the dsn either

            // If we are dealing with a csv or excel file, figure out
            // the actual name and cache that.
            if (type == (int)DataSourceTypes.FileBased)
            {
                // Any DFDataAccessException in this block is swallowed, and connectString keeps
                // the engine's value. The builder button is re-enabled only after the cache update
                // completes.
                try
                {
                    // If we have a csv with no schema, the connect string will be ODBC.
                    // If we get an ODBC connect string AND it's a csv, we can convert it
                    // and then treat it as if we had the "correct" CSV Work connect string,
                    // but we need to cache it that way too in order to have it work the next
                    // time during this session.
                    IDFDataSource du = DFDataAccess.GetDataSource();
                    if (du.ResolveConnection(connectString, out string resolvedConnectString, out bool isDfDecoded))
                    {
                        DFConnectStringInfo dc = du.AnalyzeConnectString(resolvedConnectString);
                        if (!string.IsNullOrEmpty(dc.origDSN) && isDfDecoded)
                        {
                            // We only want to cache this if the resolved connection should be cached.
                            du.UpdateCache(dc.dsnName, FendeVel.Unity.DataAccess.DataSourceTypes.File, resolvedConnectString);

                            // Now that we've converted ODBC to Work, we should enable the query builder since
                            // the connect string should be ok in the QB now.
                            builderButton.Enabled = true;
                        }
                    }
                }
                catch (DFDataAccessException) { /* suppress. not meant for gui. */ }
            }
        }

		private void refreshButton_Click(object sender, EventArgs e)
		{
			// Clearing the engine's stored connect strings forces a fresh lookup the next time a
			// source is committed.
			archEngine.ClearConnectStrings();

			dsnName = "";
			connectString = "";

			FillDataSourceList();
		}

		private void builderButton_Click(object sender, EventArgs e)
		{
			// An empty dsnName means no selection has been committed since load or the last
			// refresh.
			if (dsnName.Length == 0)
			{
                MessageBox.Show("Please select a data source",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				dataSourceList.Focus();
				return;
			}

            // Convert the partial connect string got from GetConnectString() to a full one using the unity API
            string errmsg, fullstr;
            if (!archEngine.GetFullConnectString(connectString, out fullstr, out errmsg))
            {
                MessageBox.Show("Unable to get full connect string:\n\n" + errmsg,
                    Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Use the full connect
            dfgDialogsCOMLib.QueryBuilderDialog qbDlg = new dfgDialogsCOMLib.QueryBuilderDialog();
            qbDlg.QueryText = queryText.Text;
            qbDlg.SetConnectStringDirect(fullstr);

            // A return value of 1 is the only case that replaces the query text; any other result
            // keeps the user's original query.
            if (qbDlg.ShowQueryBuilderDialog() == 1)
				queryText.Text = qbDlg.QueryText;
		}

		private void checkButton_Click(object sender, EventArgs e)
		{
			if (dsnName.Length == 0)
			{
                MessageBox.Show("Please select a data source",
                    Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				dataSourceList.Focus();
				return;
			}

			if (queryText.Text.Length == 0)
			{
                MessageBox.Show("Empty SQL statement",
                    Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			string errmsg;

			// The query is tested against the cached connect string, and both outcomes are
			// reported only through a message box; no page state changes.
			if (!archEngine.TestSQLQuery(connectString, queryText.Text, false, out errmsg))
			{
                MessageBox.Show("Invalid SQL statement:\n\n" + errmsg,
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			else
			{
				MessageBox.Show("Test completed successfully",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
        #endregion

        #region Private Methods
        private void FillDataSourceList()
		{
			// The cursor is set on ParentForm, so the page must already be hosted in a form when
			// it loads or refreshes.
			ParentForm.Cursor = Cursors.WaitCursor;

			dataSourceList.Items.Clear();
			// The combo items and the type map are cleared together so they stay in step.
			dsnametypemap.Clear();

			string err;
			List<DSNInfo> dsnList = [];
			if (!archEngine.GetDSNListLocalized(dsnList, out err))
			{
				// The default cursor is restored before the message box, because the method
				// returns early here.
				ParentForm.Cursor = Cursors.Default;

                MessageBox.Show("Unable to retrieve DSN list:\n\n" + err,
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//compute required width for drop-down list
			float extent = 0;
			using (Graphics g = dataSourceList.CreateGraphics())
			{
				foreach (DSNInfo info in dsnList)
				{
					dataSourceList.Items.Add(info.name);
					extent = Math.Max(extent, g.MeasureString(info.name, dataSourceList.Font).Width);
					// If two entries share a name, the last type wins in the map while the combo
					// still gets two items.
					dsnametypemap[info.name] = info.type;
				}
			}
			// The widest measured name gets 10 pixels of padding and is then rounded with decimal
			// rounding, which rounds halves to even; for example, a widest width of 183.4 becomes
			// 193.4 and then 193. The drop-down is only ever widened by this, never narrowed.
			extent += 10;

			// translate font width to pixels, round result
			int width = Decimal.ToInt32(Math.Round((decimal)extent));

			// set the minimum allowable width of the drop-down window, if needed
			if (width > dataSourceList.DropDownWidth)
				dataSourceList.DropDownWidth = width;

			ParentForm.Cursor = Cursors.Default;
        }
        #endregion

        #region windows form designer generated code
        protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.titleLabel = new System.Windows.Forms.Label();
			this.queryText = new System.Windows.Forms.TextBox();
			this.checkButton = new System.Windows.Forms.Button();
			this.queryLabel = new System.Windows.Forms.Label();
			this.builderButton = new System.Windows.Forms.Button();
			this.dataSourceList = new System.Windows.Forms.ComboBox();
			this.dataSourceLabel = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.refreshButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.titleLabel.AutoSize = true;
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(218, 13);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Select a data source and enter a SQL query.";
			this.queryText.AcceptsReturn = true;
			this.queryText.Location = new System.Drawing.Point(3, 80);
			this.queryText.Multiline = true;
			this.queryText.Name = "queryText";
			this.queryText.Size = new System.Drawing.Size(463, 160);
			this.queryText.TabIndex = 7;
			this.queryText.WordWrap = false;
			this.checkButton.Location = new System.Drawing.Point(237, 246);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new System.Drawing.Size(90, 23);
			this.checkButton.TabIndex = 9;
			this.checkButton.Text = "&Check Syntax";
			this.checkButton.UseVisualStyleBackColor = true;
			this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
			this.queryLabel.AutoSize = true;
			this.queryLabel.Location = new System.Drawing.Point(0, 64);
			this.queryLabel.Name = "queryLabel";
			this.queryLabel.Size = new System.Drawing.Size(38, 13);
			this.queryLabel.TabIndex = 6;
			this.queryLabel.Text = "&Query:";
			this.builderButton.Location = new System.Drawing.Point(141, 246);
			this.builderButton.Name = "builderButton";
			this.builderButton.Size = new System.Drawing.Size(90, 23);
			this.builderButton.TabIndex = 8;
			this.builderButton.Text = "Query &Builder...";
			this.builderButton.UseVisualStyleBackColor = true;
			this.builderButton.Click += new System.EventHandler(this.builderButton_Click);
			this.dataSourceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataSourceList.FormattingEnabled = true;
			this.dataSourceList.Location = new System.Drawing.Point(74, 32);
			this.dataSourceList.Name = "dataSourceList";
			this.dataSourceList.Size = new System.Drawing.Size(350, 21);
			this.dataSourceList.Sorted = true;
			this.dataSourceList.TabIndex = 2;
			this.dataSourceList.SelectionChangeCommitted += new System.EventHandler(this.dataSourceList_SelectionChangeCommitted);
			this.dataSourceLabel.AutoSize = true;
			this.dataSourceLabel.Location = new System.Drawing.Point(0, 35);
			this.dataSourceLabel.Name = "dataSourceLabel";
			this.dataSourceLabel.Size = new System.Drawing.Size(68, 13);
			this.dataSourceLabel.TabIndex = 1;
			this.dataSourceLabel.Text = "&Data source:";
			this.refreshButton.FlatAppearance.BorderSize = 0;
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.refreshButton.Image = global::FendeVel.ParseTool.Properties.Resources.refresh;
			this.refreshButton.Location = new System.Drawing.Point(430, 30);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(23, 23);
			this.refreshButton.TabIndex = 10;
			this.toolTip1.SetToolTip(this.refreshButton, "Refresh List");
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.dataSourceLabel);
			this.Controls.Add(this.dataSourceList);
			this.Controls.Add(this.builderButton);
			this.Controls.Add(this.queryLabel);
			this.Controls.Add(this.checkButton);
			this.Controls.Add(this.queryText);
			this.Controls.Add(this.titleLabel);
			this.Name = "WizardSQLQueryPage";
			this.Size = new System.Drawing.Size(469, 275);
			this.Load += new System.EventHandler(this.WizardSQLQueryPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
    }
}
