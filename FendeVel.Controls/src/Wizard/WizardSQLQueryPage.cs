/*
 * Lets the user choose a data source from the list the ArchitectEngine reports and enter a SQL
 * query. On Next it stores the name, its connect string and the query in the shared WizardInfo.
 * Load fills the sorted combo box and a name-to-type map. Committing a selection looks up the
 * type, fetches the connect string through the engine, and caches both in dsnName and
 * connectString. Check Syntax and Query Builder work from that cached string. Refresh clears the
 * engine's and the page's caches before refilling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;
using FendeVel.Unity.DataAccess;

namespace FendeVel.Controls.Wizard
{
	public partial class WizardSQLQueryPage : UserControl, IPropertyPage
	{
		private string dsnName = "";
		private string connectString = "";

		/// <summary>
		/// Maps each listed name to its type, because the combo box is sorted and its indexes do
		/// not follow dsnList. A repeated name keeps the last type seen.
		/// </summary>
		private Dictionary<string, int> dsnametypemap = new Dictionary<string, int>();

	  private ArchitectEngine archEngine = null;
		private WizardInfo wizInfo = null;

		public WizardSQLQueryPage(WizardInfo WizardInfo, ArchitectEngine ArchEngine)
		{
			this.wizInfo = WizardInfo;
			this.archEngine = ArchEngine;

			InitializeComponent();
		}

		// IPropertyPage implementation

		public void OnSetActive()
		{
		}

		public int OnWizardBack()
		{
			return 0;
		}

		public int OnWizardNext()
		{
			// Check input fields

			if (this.dataSourceList.SelectedIndex == -1)
			{
				MessageBox.Show("Please select a data source", "",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.dataSourceList.Focus();
				return 0;
			}

			if (this.queryText.Text.Length == 0)
			{
				MessageBox.Show("Please enter a SQL query", "",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.queryText.Focus();
				return 0;
			}

			// Set wizard data

			wizInfo.DSNName = this.dsnName;
			wizInfo.ConnectString = this.connectString;
			wizInfo.SQLQuery = this.queryText.Text;

			return 7;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		private void WizardSQLQueryPage_Load(object sender, System.EventArgs e)
		{
		  FillDataSourceList();
		}

		private void dataSourceList_SelectionChangeCommitted(object sender,
      System.EventArgs e)
		{
			// Get connect string

			if (this.dataSourceList.SelectedIndex == -1)
			{
				this.dsnName = "";
				this.connectString = "";
				return;
			}

			// Re-committing the same name with a cached connect string skips the engine call.
			// After a failed lookup connectString is empty, so the next commit tries again.
			if (this.dataSourceList.Text == this.dsnName &&
				this.connectString.Length > 0)
			{
				return;
			}

			this.dsnName = this.dataSourceList.Text;
			int dsnType = this.dsnametypemap[this.dsnName];

			// Type 2 disables the builder until the check below finds a Unity connect string.
			// Types other than 1 and 2 leave the button as it was.
			if (dsnType == 1)
			{
				this.builderButton.Enabled = true;
			}
			else if (dsnType == 2)
			{
				this.builderButton.Enabled = false;
			}

			string connString;
			string error;

			if (this.archEngine.GetConnectString(this.dsnName,
				dsnType, out connString, out error) == false)
			{
				MessageBox.Show("Unable to connect to data source:\n\n" + error,
					"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.connectString = "";
				return;
			}

			this.connectString = connString;

			if (dsnType == 2)
			{
				// A DFDataAccessException from any step is ignored, leaving connectString as
				// fetched and the builder disabled.
				try
				{
					// Verify, potentially convert, DSN based connect string.
					string connStrDSN;
					bool haveUnityConnectString = false;
					IDFDataSource dataSource = DFDataAccess.GetDataSource();
					// Check first if full or partial connect string.
					if (dataSource.ResolveConnection(
						connectString, out connStrDSN,
						out haveUnityConnectString) == true)
					{
						DFConnectStringInfo info = dataSource.AnalyzeConnectString(connStrDSN);
						// Only a string resolved from a DSN that came with a Unity connect string
						// is cached under the analysed DSN name.
						if (!String.IsNullOrEmpty(info.origDSN) && haveUnityConnectString)
						{
							// Cache connect string.
							dataSource.UpdateCache(
								info.dsnName,
								DataSourceTypes.Unity,
								connStrDSN
							);
							this.builderButton.Enabled = true;
						}
					}
				}
				catch (DFDataAccessException)
				{
				}
			}
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			// Clearing both caches makes the next selection fetch a fresh connect string, even for
			// the same name.
			this.archEngine.ClearConnectStrings();
			this.dsnName = "";
			this.connectString = "";

			this.FillDataSourceList();
		}

		private void builderButton_Click(object sender, System.EventArgs e)
		{
			// Check data source

			if (dsnName.Length == 0)
			{
        MessageBox.Show("Please select a data source",
          "Data Management Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dataSourceList.Focus();
				return;
			}

			string error;
			string fullConnectString;

			if (this.archEngine.GetFullConnectString(this.connectString,
				out fullConnectString, out error) == false)
			{
				MessageBox.Show("Unable to get full connect string:\n\n" + error,
          "Data Management Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Launch Query Builder

			try
			{
				dfgDialogsCOMLib.QueryBuilderDialog qbDialog =
					new dfgDialogsCOMLib.QueryBuilderDialog();

				qbDialog.QueryText = this.queryText.Text;
				qbDialog.SetConnectStringDirect(fullConnectString);

				// Only a result of 1 copies the edited query back.
				if (qbDialog.ShowQueryBuilderDialog() == 1)
				{
					this.queryText.Text = qbDialog.QueryText;
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show("Unable to launch the Query Builder dialog." +
					"\r\n\r\nThe following error occurred:\r\n" + exp.Message,
          "Data Management Studio", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void checkButton_Click(object sender, System.EventArgs e)
		{
			// Check input fields

			if (dsnName.Length == 0)
			{
				MessageBox.Show("Please select a data source", "",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				dataSourceList.Focus();
				return;
			}

			if (queryText.Text.Length == 0)
			{
				MessageBox.Show("Empty SQL statement", "", MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}

			string error;

			if (this.archEngine.TestSQLQuery(this.connectString,
				this.queryText.Text, false, out error) == false)
			{
				MessageBox.Show("Invalid SQL statement:\n\n" + error, "",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			MessageBox.Show("Test completed successfully", "",
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void FillDataSourceList()
		{
		  // ParentForm must be non-null here, so the list can only be filled once the page is in a
		  // form. The wait cursor is reset on both the failure and success paths.
		  this.ParentForm.Cursor = Cursors.WaitCursor;
			this.dataSourceList.Items.Clear();
			this.dsnametypemap.Clear();

			string error;
			List<DSNInfo> dsnList = new List<DSNInfo>();

			if (this.archEngine.GetDSNListLocalized(dsnList, out error) == false)
			{
			  this.ParentForm.Cursor = Cursors.Default;
				MessageBox.Show("Unable to retrieve DSN list:\n\n" + error,
					"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			float fWidth = 0;
			Graphics g = this.dataSourceList.CreateGraphics();

			foreach (DSNInfo info in dsnList)
			{
				this.dataSourceList.Items.Add(info.name);

				fWidth = Math.Max(fWidth, g.MeasureString(info.name,
					this.dataSourceList.Font).Width);

				this.dsnametypemap[info.name] = info.type;
			}

			g.Dispose();

			// The drop-down is sized to the widest name plus 10, rounded. For example, 183.4 gives
			// 193.4 and then 193; Decimal.Round rounds halves to even, so 192.5 gives 192.
			fWidth += 10;
			decimal d = Decimal.Round((decimal)fWidth, 0);
			int width = (int)d;

			// The drop-down only grows; a list of shorter names keeps the earlier width.
			if (width > this.dataSourceList.DropDownWidth)
			{
				this.dataSourceList.DropDownWidth = width;
			}

		  this.ParentForm.Cursor = Cursors.Default;
		}
		}
}
