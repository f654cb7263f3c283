/*
 * Collects a GARRETRA data set directory and an SQL query and stores them with the connect string
 * in the shared WizardInfo. LoadTree rebuilds a tree of the directory and its data sets on load,
 * on Enter in the directory box for an existing directory, after a folder is browsed to, or on
 * Refresh. It marks the directory node connected when ArchitectEngine.GetTableList returns a
 * connect string. checkButton_Click and OnWizardNext both look only at that second-level node,
 * never at the tree selection, and refuse to go on unless it is connected and a query is present.
 * Check Syntax hands the query to TestSQLQuery; OnWizardNext returns 2 on success and 0 otherwise.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using FendeVel.Platform;

namespace FendeVel.Controls.Wizard
{
	/// <summary>
	/// Wizard page that connects to a directory of GARRETRA data sets and collects an SQL query to run
	/// against it.
	/// </summary>
	public class WizardDataSetQueryPage : System.Windows.Forms.UserControl, IPropertyPage
	{
		/// <summary>
		/// Set by PreviewKeyDown and consumed by the KeyPress that follows, so only the character
		/// produced by Enter triggers a reload.
		/// </summary>
		private bool enterWasPressed = false;
		/// <summary>
		/// Supplies both the data set listing in LoadTree and the query test in checkButton_Click.
		/// </summary>
		private FendeVel.Platform.ArchitectEngine archEngine = null;
		/// <summary>
		/// Shared wizard state, written only by OnWizardNext.
		/// </summary>
		private WizardInfo wizInfo = null;
		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Button locationButton;
		private System.Windows.Forms.TreeView dataSetTree;
		private System.Windows.Forms.TextBox locationTextBox;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox queryText;
		private System.Windows.Forms.ImageList dataSetImages;
		private System.Windows.Forms.FolderBrowserDialog browseForFolder;
		private System.Windows.Forms.Label queryLabel;
		private System.Windows.Forms.Button checkButton;
		private System.Windows.Forms.Button refreshButton;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// NodeSorter must be assigned after InitializeComponent, which is where dataSetTree is
		/// created.
		/// </summary>
		public WizardDataSetQueryPage(FendeVel.Controls.Wizard.WizardInfo WizardInfo, FendeVel.Platform.ArchitectEngine ArchEngine)
		{
			wizInfo = WizardInfo;
			archEngine = ArchEngine;

			InitializeComponent();
			// Create an instance of a TreeView sorter and set the TreeViewNodeSorter property.
			this.dataSetTree.TreeViewNodeSorter = new NodeSorter();
		}

		public void OnSetActive()
		{
		}

		/// <summary>
		/// Returns 6 unconditionally; neither the directory nor the query is checked when going
		/// back.
		/// </summary>
		public int OnWizardBack()
		{
			return 6;
		}

		public int OnWizardNext()
		{
			// The data set must be connected
			NodeInfo info = (NodeInfo)dataSetTree.Nodes[0].FirstNode.Tag;

			// The || short-circuits, so ConnectString is read only when Connected is true, and
			// LoadTree sets Connected only together with a non-null connect string; the
			// placeholder and a directory whose listing failed both stop here.
			if (!info.Connected || info.ConnectString.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please enter a valid data set directory", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				locationTextBox.Focus();

				return 0;
			}

			// Validate SQL Statement.
			if (queryText.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please enter a SQL query", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				queryText.Focus();

				return 0;
			}

			// The query is stored exactly as typed; only an empty string is rejected above, so
			// whitespace-only text passes.
			wizInfo.DSNName = info.ItemName;
			wizInfo.ConnectString = info.ConnectString;
			wizInfo.SQLQuery = queryText.Text;

			return 2;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		private void WizardDataSetQueryPage_Load(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		private void locationTextBox_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			// Cleared on every key, so an earlier Enter cannot trigger a reload on a later
			// character.
			enterWasPressed = false;

			if (e.KeyCode == Keys.Enter)
			{
				// Marking Enter as an input key delivers it to the text box instead of letting the
				// form handle it as a dialog key, so KeyPress sees it.
				e.IsInputKey = true;
				enterWasPressed = true;
			}
		}

		private void locationTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (enterWasPressed)
			{
				// Only an existing directory reloads the tree; otherwise the previous tree and its
				// connection state stay as they are.
				if (Directory.Exists(locationTextBox.Text))
				{
					LoadTree();
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Directory does not exist", "",
						System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}

				// Handled is set whether or not the directory exists, so the Enter character never
				// reaches the text box's own processing.
				e.Handled = true;
			}
		}

		/// <summary>
		/// The browser starts at the typed path or, when the box is empty, at the directory read
		/// from the ini file's Environment section; cancelling changes nothing.
		/// </summary>
		private void locationButton_Click(object sender, System.EventArgs e)
		{
			// Display Browse For Folder dialog
			browseForFolder.Description = "Select a directory that contains GARRETRA data sets.";

			// If no GARRETRA Data directory exists in location textbox
			if (locationTextBox.Text.Length == 0)
				browseForFolder.SelectedPath = FendeVel.Platform.DFRegistryAccess.ReadIniFile("Environment", "LastGARRETRADatasetDir");
			// Use current location that is in the textbox control
			else
				browseForFolder.SelectedPath = locationTextBox.Text;

			browseForFolder.ShowNewFolderButton = false;
			if (browseForFolder.ShowDialog() != DialogResult.OK)
				return;

			locationTextBox.Text = browseForFolder.SelectedPath;

			// Refresh tables in DSN.
			LoadTree();
		}

		/// <summary>
		/// Repeats OnWizardNext's connection and empty-query checks, then asks the engine to test
		/// the query against the directory's connect string and reports either its error text or
		/// success; nothing is written to WizardInfo.
		/// </summary>
		private void checkButton_Click(object sender, System.EventArgs e)
		{
			// The data set must be connected
			NodeInfo info = (NodeInfo)dataSetTree.Nodes[0].FirstNode.Tag;

			if (!info.Connected || info.ConnectString.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please enter a valid data set directory", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				locationTextBox.Focus();

				return;
			}

			if (queryText.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Empty SQL statement", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

				return;
			}

			this.ParentForm.Cursor = Cursors.WaitCursor;

            string errStr;
			if (!archEngine.TestSQLQuery(info.ConnectString, queryText.Text, true, out errStr))
			{
				// The cursor is restored before either message box, so it does not stay busy while
				// the box is open.
				this.ParentForm.Cursor = Cursors.Default;
				System.Windows.Forms.MessageBox.Show("Invalid SQL statement:\n\n" + errStr, "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

				return;
			}

			this.ParentForm.Cursor = Cursors.Default;
			System.Windows.Forms.MessageBox.Show("Test completed successfully", "",
				System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		// Load the selected GARRETRA Dataset directory.
		private void LoadTree()
		{
			// Here the wait cursor is set on this control itself, and no button state is updated
			// because nothing on this page uses the tree selection.
			this.Cursor = Cursors.WaitCursor;

			// Clear the Treeview control
			dataSetTree.Nodes.Clear();

			// Add the main GARRETRA Data Sets node
			TreeNode garretraTreeNode = dataSetTree.Nodes.Add("GARRETRA Data Sets", "GARRETRA Data Sets", 0, 0);
			NodeInfo info = new NodeInfo();
			info.NodeType = ConnType.Unknown;
			garretraTreeNode.Tag = info;

			// No GARRETRA data set directory specified
			if (locationTextBox.Text.Length == 0)
			{
				// Add a placeholder node
				TreeNode noneTreeNode = garretraTreeNode.Nodes.Add("None Specified", "None Specified", 1, 1);
				// The placeholder is left unconnected, so OnWizardNext and Check Syntax both
				// reject it.
				info = new NodeInfo();
				info.NodeType = ConnType.DSN;
				info.ItemName = "None Specified";
				info.ItemDesc = "None Specified";
				info.Connected = false;
				noneTreeNode.Tag = info;

				garretraTreeNode.Expand();

				this.Cursor = Cursors.Default;
				return;
			}

			TreeNode dsnTreeNode = garretraTreeNode.Nodes.Add(locationTextBox.Text, locationTextBox.Text, 1, 1);
			info = new NodeInfo();
			info.NodeType = ConnType.DSN;
			info.ItemName = locationTextBox.Text;
			info.ItemDesc = locationTextBox.Text;
			info.Connected = false;
			dsnTreeNode.Tag = info;

			// Retrieve the data sets
			string connStr;
			string errStr;
			System.Collections.Generic.List<TableInfo> tableList = new System.Collections.Generic.List<TableInfo>();
			// Fills tableList with the directory's data sets and may return its connect string in
			// connStr.
			if (!archEngine.GetTableList(locationTextBox.Text, (int)ConnType.GARRETRADataSet, tableList, out connStr, out errStr))
			{
				// After a failure the directory node stays unconnected, so Next and Check Syntax
				// reject it until a later reload succeeds.
				this.Cursor = Cursors.Default;
				System.Windows.Forms.MessageBox.Show("Unable to retrieve data set list:\n\n" + errStr, "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				return;
			}

			// Add the retrieved data sets to the tree
			foreach (TableInfo currTable in tableList)
			{
				TreeNode childTreeNode = dsnTreeNode.Nodes.Add(currTable.name, currTable.name, 2, 2);
				info = new NodeInfo();
				info.NodeType = ConnType.Table;
				info.ItemName = currTable.name;
				info.ItemDesc = currTable.name;
				childTreeNode.Tag = info;
			}

			// Sort and expand the tree
			dataSetTree.Sort();
			dsnTreeNode.Expand();
			garretraTreeNode.Expand();

			// Mark the parent node as connected
			if (connStr != null)
			{
				// A null connStr leaves the node unconnected even when data sets were listed.
				NodeInfo parentInfo = (NodeInfo)dsnTreeNode.Tag;
				parentInfo.ConnectString = connStr;
				parentInfo.Connected = true;
				dsnTreeNode.Tag = parentInfo;
			}

			this.Cursor = Cursors.Default;
		}

		#region Required Designer Code
		/// <summary>
		/// Disposing components also disposes dataSetImages, which was created inside that
		/// container.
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

		/// <summary>
		/// Builds the controls; the tree has no selection handler, and the query box is multiline
		/// with AcceptsReturn, so Enter adds a line there instead of reaching the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDataSetQueryPage));
			this.mainLabel = new System.Windows.Forms.Label();
			this.locationButton = new System.Windows.Forms.Button();
			this.dataSetTree = new System.Windows.Forms.TreeView();
			this.dataSetImages = new System.Windows.Forms.ImageList(this.components);
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.locationLabel = new System.Windows.Forms.Label();
			this.queryText = new System.Windows.Forms.TextBox();
			this.browseForFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.queryLabel = new System.Windows.Forms.Label();
			this.checkButton = new System.Windows.Forms.Button();
			this.refreshButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mainLabel
			// 
			this.mainLabel.AutoSize = true;
			this.mainLabel.Location = new System.Drawing.Point(0, 0);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(311, 13);
			this.mainLabel.TabIndex = 0;
			this.mainLabel.Text = "Select a data set directory and data set, then enter a SQL query.";
			// 
			// locationButton
			// 
			this.locationButton.Location = new System.Drawing.Point(266, 46);
			this.locationButton.Name = "locationButton";
			this.locationButton.Size = new System.Drawing.Size(24, 23);
			this.locationButton.TabIndex = 3;
			this.locationButton.Text = "...";
			this.locationButton.UseVisualStyleBackColor = true;
			this.locationButton.Click += new System.EventHandler(this.locationButton_Click);
			// 
			// dataSetTree
			// 
			this.dataSetTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataSetTree.ImageIndex = 0;
			this.dataSetTree.ImageList = this.dataSetImages;
			this.dataSetTree.Location = new System.Drawing.Point(324, 96);
			this.dataSetTree.Name = "dataSetTree";
			this.dataSetTree.SelectedImageIndex = 0;
			this.dataSetTree.Size = new System.Drawing.Size(128, 163);
			this.dataSetTree.TabIndex = 6;
			// 
			// dataSetImages
			// 
			this.dataSetImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dataSetImages.ImageStream")));
			this.dataSetImages.TransparentColor = System.Drawing.Color.Transparent;
			this.dataSetImages.Images.SetKeyName(0, "odbc.ico");
			this.dataSetImages.Images.SetKeyName(1, "dsn.ico");
			this.dataSetImages.Images.SetKeyName(2, "table.ico");
			// 
			// locationTextBox
			// 
			this.locationTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.locationTextBox.Location = new System.Drawing.Point(3, 48);
			this.locationTextBox.Name = "locationTextBox";
			this.locationTextBox.Size = new System.Drawing.Size(260, 20);
			this.locationTextBox.TabIndex = 2;
			this.locationTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.locationTextBox_PreviewKeyDown);
			this.locationTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.locationTextBox_KeyPress);
			// 
			// locationLabel
			// 
			this.locationLabel.AutoSize = true;
			this.locationLabel.Location = new System.Drawing.Point(0, 32);
			this.locationLabel.Name = "locationLabel";
			this.locationLabel.Size = new System.Drawing.Size(93, 13);
			this.locationLabel.TabIndex = 1;
			this.locationLabel.Text = "&Data set directory:";
			// 
			// queryText
			// 
			this.queryText.AcceptsReturn = true;
			this.queryText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.queryText.Location = new System.Drawing.Point(3, 96);
			this.queryText.Multiline = true;
			this.queryText.Name = "queryText";
			this.queryText.Size = new System.Drawing.Size(315, 163);
			this.queryText.TabIndex = 5;
			this.queryText.WordWrap = false;
			// 
			// queryLabel
			// 
			this.queryLabel.AutoSize = true;
			this.queryLabel.Location = new System.Drawing.Point(0, 80);
			this.queryLabel.Name = "queryLabel";
			this.queryLabel.Size = new System.Drawing.Size(38, 13);
			this.queryLabel.TabIndex = 4;
			this.queryLabel.Text = "&Query:";
			// 
			// checkButton
			// 
			this.checkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.checkButton.Location = new System.Drawing.Point(125, 265);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new System.Drawing.Size(85, 23);
			this.checkButton.TabIndex = 7;
			this.checkButton.Text = "&Check Syntax";
			this.checkButton.UseVisualStyleBackColor = true;
			this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.Location = new System.Drawing.Point(330, 265);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(85, 23);
			this.refreshButton.TabIndex = 8;
			this.refreshButton.Text = "&Refresh";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// WizardDataSetQueryPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.checkButton);
			this.Controls.Add(this.queryText);
			this.Controls.Add(this.locationButton);
			this.Controls.Add(this.dataSetTree);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.locationLabel);
			this.Controls.Add(this.mainLabel);
			this.Controls.Add(this.queryLabel);
			this.Name = "WizardDataSetQueryPage";
			this.Size = new System.Drawing.Size(455, 291);
			this.Load += new System.EventHandler(this.WizardDataSetQueryPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
