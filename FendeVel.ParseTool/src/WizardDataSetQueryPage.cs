/*
 * Lets the user pick a directory of GARRETRA data sets, see the tables found there, and type a SQL
 * query, then hands the chosen connection and query to the shared WizardInfo. LoadTree rebuilds
 * the tree from locationTextBox on Load, on Refresh, after the folder browser, and when Enter is
 * pressed on an existing directory; it asks ArchitectEngine for the table list and connect string.
 * The directory node is always the root's first child, and its NodeInfo Connected flag and
 * ConnectString gate both Check Syntax and OnWizardNext. ArchEngine must be assigned before a
 * directory is loaded, and WizardInfo before OnWizardNext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using FendeVel.Platform;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Wizard page for selecting a data set directory and entering a SQL query.
    /// </summary>
    public class WizardDataSetQueryPage : System.Windows.Forms.UserControl, IPropertyPage
    {
		/// <summary>
		/// Set by the PreviewKeyDown handler and read by the KeyPress handler that follows it, so
		/// KeyPress acts only on Enter and not on ordinary typing.
		/// </summary>
		private bool enterWasPressed;
		/// <summary>
		/// Supplies table lists and query tests; it must be set through ArchEngine before LoadTree
		/// runs with a non-empty directory.
		/// </summary>
		private ArchitectEngine archEngine;
		private WizardInfo wizInfo;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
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

		//----------------------------------------------------------------------------------

		public WizardDataSetQueryPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // This sorter decides the order that dataSetTree.Sort() gives the table nodes in
            // LoadTree.
            dataSetTree.TreeViewNodeSorter = new NodeSorter();

            // Load tree images
            dataSetImages.Images.Add(Properties.Resources.odbc);
			// The order of the images matters: LoadTree uses index 0 for the root, 1 for the
			// directory node and 2 for each table node.
			dataSetImages.Images.Add(Properties.Resources.dsn);
			dataSetImages.Images.Add(Properties.Resources.table);
		}

        //----------------------------------------------------------------------------------

        #region IPropertyPage Members

        public void OnSetActive()
		{
        }

		public int OnWizardBack() 
		{
			return (int) PageTypes.DATA_CONNECTION;
		}

		/// <summary>
		/// Checks that the directory node is connected and that a query is present. On failure it
		/// warns, focuses the offending box and returns ERROR instead of a page id, leaving wizInfo
		/// unchanged. Only the directory node is read, so selecting a table in the tree does not
		/// change the result.
		/// </summary>
		public int OnWizardNext()
		{
            // Get the selected data set
			NodeInfo nInfo = (NodeInfo) dataSetTree.Nodes[0].FirstNode.Tag;
			// LoadTree sets Connected to true only when GetTableList succeeded and returned a
			// connect string, so an empty or unreadable directory fails here.
			if (nInfo.Connected == false || nInfo.ConnectString.Length == 0)
			{
				MessageBox.Show("Please enter a valid data set directory", Properties.Resources.AppTitle, 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				locationTextBox.Focus();
				return (int) PageTypes.ERROR;
			}

			if (queryText.Text.Length == 0)
			{
				MessageBox.Show("Please enter a SQL query", Properties.Resources.AppTitle, 
								MessageBoxButtons.OK, MessageBoxIcon.Warning); 
				queryText.Focus();
				return (int) PageTypes.ERROR;
			}

			// This is the path as it stood when the tree was last loaded, which may differ from
			// what the text box holds now.
			wizInfo.DSNName = nInfo.ItemName;
			wizInfo.ConnectString = nInfo.ConnectString;
			wizInfo.SQLQuery = queryText.Text;	
			return (int) PageTypes.NEW_OUTPUT;
		}

	    public bool OnWizardFinish() {
	        return (true);
	    }

        #endregion

		public WizardInfo WizardInfo 
		{ 
			set {
				wizInfo = value;
			}
		}

		public ArchitectEngine ArchEngine 
		{ 
			set {
				archEngine = value;
			}
		}

		//----------------------------------------------------------------------------------

		private void WizardDataSetQueryPage_Load(object sender, System.EventArgs e)
		{	
            LoadTree();
		}
	
		private void locationTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
            // This is reset on every key, so an earlier Enter never carries into a later KeyPress.
            enterWasPressed = false;

            //  If the user presses ENTER in the EditBox control, treat it as an input key.
            if (e.KeyCode == Keys.Return)
            {
				// Marking Enter as an input key lets the text box receive it as a KeyPress, rather
				// than having the containing form handle it as a dialog key.
				e.IsInputKey = true;
				enterWasPressed = true;
            }
		}

		private void locationTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (enterWasPressed == true)
			{
				// Make sure the specified directory exists
				if (Directory.Exists(locationTextBox.Text))
                    LoadTree();
                else
                {
                    MessageBox.Show("Directory does not exist", Properties.Resources.AppTitle, 
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Handled is set whether or not the directory exists, so the Enter character is
                // never passed on to the text box.
                e.Handled = true; 
            }
		}

		private void locationButton_Click(object sender, System.EventArgs e)
		{
			browseForFolder.Description = "Select a directory that contains GARRETRA data sets.";
			// With no directory typed, the browser opens at the last data set directory stored in
			// the INI file's Environment section; otherwise it opens at the typed path.
			if (locationTextBox.Text.Length == 0)
				browseForFolder.SelectedPath = FendeVel.Platform.DFRegistryAccess.ReadIniFile("Environment", "LastGARRETRADatasetDir");
			else
				browseForFolder.SelectedPath = locationTextBox.Text;

			browseForFolder.ShowNewFolderButton = false;
			// Cancelling leaves both the text box and the tree as they were.
			if (browseForFolder.ShowDialog() != DialogResult.OK)
				return;

			locationTextBox.Text = browseForFolder.SelectedPath;
			LoadTree();
		}

		private void checkButton_Click(object sender, System.EventArgs e)
		{
			// These are the same connection checks as OnWizardNext, but an empty query gets its
			// own message and no change of focus.
			NodeInfo nInfo = (NodeInfo) dataSetTree.Nodes[0].FirstNode.Tag;
			if (nInfo.Connected == false || nInfo.ConnectString.Length == 0)
			{
				MessageBox.Show("Please enter a valid data set directory", Properties.Resources.AppTitle, 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
				locationTextBox.Focus();
				return;
			}

			if (queryText.Text.Length == 0)
			{
				MessageBox.Show("Empty SQL statement", Properties.Resources.AppTitle, 
								MessageBoxButtons.OK, MessageBoxIcon.Warning); 
				return;
			}
       
			// The wait cursor is reset on both outcomes before any message box is shown.
			ParentForm.Cursor = Cursors.WaitCursor;
			string errorMessage;
			if (archEngine.TestSQLQuery(nInfo.ConnectString, queryText.Text, true, out errorMessage) == false)
			{
				ParentForm.Cursor = Cursors.Default;
				MessageBox.Show("Invalid SQL statement:\n\n" + errorMessage, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			ParentForm.Cursor = Cursors.Default;
			MessageBox.Show("Test completed successfully", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		//----------------------------------------------------------------------------------

		private void LoadTree()
		{
			// Rebuilds the whole tree from scratch: a root node, then one directory node for
			// locationTextBox.Text, then one child for each table returned by GetTableList. The
			// directory node starts with Connected false and is marked connected only at the end.
			this.Cursor = Cursors.WaitCursor;

			// Clear the tree
			dataSetTree.Nodes.Clear();

			// Setup the root node
			TreeNode rootNode = dataSetTree.Nodes.Add("GARRETRA Data Sets", "GARRETRA Data Sets", 0, 0);
			NodeInfo nInfo = new NodeInfo();
			nInfo.NodeType = ConnType.Unknown;
			rootNode.Tag = nInfo;
			
			// Setup DSNs
			TreeNode dsnNode;
			// An empty path gives a placeholder node that can never pass validation, and no engine
			// call is made. This is the path taken on the initial Load, since the text box starts
			// empty.
			if (locationTextBox.Text.Length == 0)
			{
				dsnNode = rootNode.Nodes.Add("None Specified", "None Specified", 1, 1);
				nInfo = new NodeInfo();
				nInfo.NodeType = ConnType.DSN;
				nInfo.ItemName = "None Specified";
				nInfo.ItemDesc = "None Specified";
				nInfo.Connected = false;
				dsnNode.Tag = nInfo; 

				// Expand nodes and get outta here
				rootNode.Expand();
				this.Cursor = Cursors.Default;
				return;
			}
			else
			{
				dsnNode = rootNode.Nodes.Add(locationTextBox.Text, locationTextBox.Text, 1, 1);
				nInfo = new NodeInfo();
				nInfo.NodeType = ConnType.DSN;
				nInfo.ItemName = locationTextBox.Text;
				nInfo.ItemDesc = locationTextBox.Text;
				nInfo.Connected = false;
				dsnNode.Tag = nInfo;

				string connectString, errMsg;
				List<TableInfo> tableList = new List<TableInfo>();
				// On failure the tree keeps the root and an unconnected directory node, and
				// neither is expanded.
				if (archEngine.GetTableList(locationTextBox.Text, (uint) DSQueryTypes.DSQueryGetTables, tableList, out connectString, out errMsg) == false)
				{
					this.Cursor = Cursors.Default;
					MessageBox.Show("Unable to retrieve data set list:\n\n" + errMsg, Properties.Resources.AppTitle, 
									MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Setup data set nodes
				foreach (TableInfo tblInfo in tableList)
				{ 
					TreeNode tblNode = dsnNode.Nodes.Add(tblInfo.name, tblInfo.name, 2, 2);
					nInfo = new NodeInfo();
					nInfo.NodeType = ConnType.Table;
					nInfo.ItemName = tblInfo.name;
					nInfo.ItemDesc = tblInfo.name;
					tblNode.Tag = nInfo;
				}

				// Sort items
				dataSetTree.Sort();

				// Expand the tree items
				dsnNode.Expand();
				rootNode.Expand();

				// Save the connect string and mark this node as 'connected'
				if (connectString != null)
				{
					// nInfo was reused for the table nodes, so the directory node's NodeInfo is
					// fetched again before it is marked, then stored back in Tag. A null connect
					// string leaves the node unconnected even though its tables are listed.
					nInfo = (NodeInfo) dsnNode.Tag;
					nInfo.ConnectString = connectString;
					nInfo.Connected = true;
					dsnNode.Tag = nInfo;
				}
			}

			this.Cursor = Cursors.Default;
		}
									
        //----------------------------------------------------------------------------------

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainLabel = new System.Windows.Forms.Label();
			this.locationButton = new System.Windows.Forms.Button();
			this.dataSetTree = new System.Windows.Forms.TreeView();
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.locationLabel = new System.Windows.Forms.Label();
			this.queryText = new System.Windows.Forms.TextBox();
			this.dataSetImages = new System.Windows.Forms.ImageList(this.components);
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
			this.dataSetTree.ImageIndex = 0;
			this.dataSetTree.ImageList = this.dataSetImages;
			this.dataSetTree.Location = new System.Drawing.Point(324, 96);
			this.dataSetTree.Name = "dataSetTree";
			this.dataSetTree.SelectedImageIndex = 0;
			this.dataSetTree.Size = new System.Drawing.Size(160, 160);
			this.dataSetTree.TabIndex = 6;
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
			this.queryText.Location = new System.Drawing.Point(3, 96);
			this.queryText.Multiline = true;
			this.queryText.Name = "queryText";
			this.queryText.Size = new System.Drawing.Size(315, 160);
			this.queryText.TabIndex = 5;
			this.queryText.WordWrap = false;
			// 
			// dataSetImages
			// 
			this.dataSetImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.dataSetImages.ImageSize = new System.Drawing.Size(16, 16);
			this.dataSetImages.TransparentColor = System.Drawing.Color.Transparent;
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
			this.checkButton.Location = new System.Drawing.Point(125, 262);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new System.Drawing.Size(85, 23);
			this.checkButton.TabIndex = 7;
			this.checkButton.Text = "&Check Syntax";
			this.checkButton.UseVisualStyleBackColor = true;
			this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.Location = new System.Drawing.Point(362, 262);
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
			this.Controls.Add(this.queryLabel);
			this.Controls.Add(this.queryText);
			this.Controls.Add(this.locationButton);
			this.Controls.Add(this.dataSetTree);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.locationLabel);
			this.Controls.Add(this.mainLabel);
			this.Name = "WizardDataSetQueryPage";
			this.Size = new System.Drawing.Size(487, 288);
			this.Load += new System.EventHandler(this.WizardDataSetQueryPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
} // end
} // end namespace
