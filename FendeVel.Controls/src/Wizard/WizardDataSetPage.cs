/*
 * Lets the user pick one GARRETRA data set from a directory and hands its names and connect string
 * to the wizard. LoadTree rebuilds a three-level tree whenever the page loads, Enter is pressed in
 * the directory box on an existing directory, a folder is browsed to, or Refresh is clicked. It
 * asks ArchitectEngine.GetTableList for the data sets and tags every node with a NodeInfo giving
 * its level. SetButtonState enables Properties only for a Table node, which keeps the parent-node
 * lookups in propButton_Click valid. OnWizardNext reads the same tags, writes DSNName, TableName
 * and ConnectString into the shared WizardInfo and returns 3, or 0 when no data set is selected.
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
	/// Wizard page that lists the GARRETRA data sets found in one directory as a three-level tree (root,
	/// directory, data sets) and records the chosen data set in the shared WizardInfo.
	/// </summary>
	public class WizardDataSetPage : System.Windows.Forms.UserControl, IPropertyPage
	{
		/// <summary>
		/// Set by PreviewKeyDown and read by the KeyPress that follows, so KeyPress can tell that
		/// the character came from Enter and not from some other key.
		/// </summary>
		private bool enterWasPressed = false;
		/// <summary>
		/// Used both to list the data sets in a directory and, through its native pointer, by the
		/// table properties dialog.
		/// </summary>
		private FendeVel.Platform.ArchitectEngine archEngine = null;
		/// <summary>
		/// Shared wizard state; this page only writes to it, in OnWizardNext.
		/// </summary>
		private WizardInfo wizInfo = null;
		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox locationTextBox;
		private System.Windows.Forms.TreeView dataSetTree;
		private System.Windows.Forms.Button propButton;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Button locationButton;
		private System.Windows.Forms.ImageList dataSetImages;
		private System.Windows.Forms.FolderBrowserDialog browseForFolder;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// NodeSorter is installed after InitializeComponent because dataSetTree exists only once
		/// that call has run; LoadTree's Sort call then orders nodes with it.
		/// </summary>
		public WizardDataSetPage(FendeVel.Controls.Wizard.WizardInfo WizardInfo, FendeVel.Platform.ArchitectEngine ArchEngine)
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
		/// Returns 5 unconditionally; nothing on this page is checked when going back.
		/// </summary>
		public int OnWizardBack()
		{
			return 5;
		}

		public int OnWizardNext()
		{
			TreeNode treeNode = dataSetTree.SelectedNode;

			// No selection and a selection above the data set level (the root, the directory or
			// the placeholder) both give the same warning, move focus back to the tree and return
			// 0 instead of 3.
			if (treeNode == null)
			{
				System.Windows.Forms.MessageBox.Show("Please select a table", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				dataSetTree.Focus();

				return 0;
			}

			NodeInfo info = (NodeInfo)treeNode.Tag;

			if (info.NodeType != ConnType.Table)
			{
				System.Windows.Forms.MessageBox.Show("Please select a table", "",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				dataSetTree.Focus();

				return 0;
			}

			// A Table node is always a child of the directory node built in LoadTree, so Parent is
			// non-null here; its tag holds the directory path as ItemName, and a connect string
			// only if GetTableList returned one.
			NodeInfo parentInfo = (NodeInfo)treeNode.Parent.Tag;

			wizInfo.DSNName = parentInfo.ItemName;
			wizInfo.TableName = info.ItemName;
			wizInfo.ConnectString = parentInfo.ConnectString;

			return 3;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		private void WizardDataSetPage_Load(object sender, System.EventArgs e)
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
				// Marking Enter as an input key delivers it to the text box as an ordinary key
				// instead of letting the form treat it as a dialog key, so the KeyPress handler
				// receives it.
				e.IsInputKey = true;
				enterWasPressed = true;
			}
		}

		private void locationTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (enterWasPressed)
			{
				// Only an existing directory triggers a reload; otherwise the tree keeps its
				// previous contents.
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
		/// from the ini file's Environment section; cancelling leaves both the text and the tree
		/// unchanged.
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

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		private void propButton_Click(object sender, System.EventArgs e)
		{
			// propButton is enabled only while a Table node is selected (see SetButtonState),
			// which is what makes SelectedNode and its Parent non-null here.
			TreeNode treeNode = dataSetTree.SelectedNode;

			NodeInfo info = (NodeInfo)treeNode.Tag;
			NodeInfo parentInfo = (NodeInfo)treeNode.Parent.Tag;

			dfgDialogsCOMLib.TablePropDialogClass dialog = new dfgDialogsCOMLib.TablePropDialogClass();

			dialog.DSNName = parentInfo.ItemName;
			dialog.TableName = info.ItemName;
			dialog.GARRETRADataSet = true;
			// The engine's native pointer reaches the dialog as a uint by way of ToInt32.
			dialog.StepEngine = (uint)(archEngine.GetEnginePtr()).ToInt32();
			dialog.ShowTablePropertiesDialog();
		}

		private void dataSetTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			SetButtonState();
		}

		// Load the selected GARRETRA Dataset directory.
		private void LoadTree()
		{
			// The wait cursor is set on the hosting form, and every return path below resets it to
			// Default.
			this.ParentForm.Cursor = Cursors.WaitCursor;

			// Clear the Treeview control
			dataSetTree.Nodes.Clear();
			// Clearing the nodes leaves nothing selected, so this call disables Properties until a
			// data set is chosen again.
			SetButtonState();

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
				// The placeholder is typed DSN but stays unconnected and childless, so selecting
				// it neither enables Properties nor passes OnWizardNext.
				info = new NodeInfo();
				info.NodeType = ConnType.DSN;
				info.ItemName = "None Specified";
				info.ItemDesc = "None Specified";
				info.Connected = false;
				noneTreeNode.Tag = info;

				garretraTreeNode.Expand();

				// This early return also updates the Properties button, because the tree was just
				// cleared and nothing is selected.
				SetButtonState();
				this.ParentForm.Cursor = Cursors.Default;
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
			// Passes the directory text and the GARRETRADataSet connection type; on success
			// tableList is filled and connStr may carry the directory's connect string.
			if (!archEngine.GetTableList(locationTextBox.Text, (int)ConnType.GARRETRADataSet, tableList, out connStr, out errStr))
			{
				// On failure the tree keeps only the root and an unconnected, unexpanded directory
				// node, and the engine's error text is shown.
				this.ParentForm.Cursor = Cursors.Default;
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
				// A null connStr leaves the directory node unconnected even though its data sets
				// are listed.
				NodeInfo parentInfo = (NodeInfo)dsnTreeNode.Tag;
				parentInfo.ConnectString = connStr;
				parentInfo.Connected = true;
				dsnTreeNode.Tag = parentInfo;
			}

			this.ParentForm.Cursor = Cursors.Default;
		}

		// Set the state of the wizard buttons
		private void SetButtonState()
		{
			// Properties ends up enabled only when the selected node's NodeInfo is a Table; no
			// selection, the root, the directory node and the placeholder all disable it.
			bool propEnabled = false;

			// Get the current tree node
			TreeNode treeNode = dataSetTree.SelectedNode;

			// If there is a tree node selected
			if (treeNode != null)
			{
				// Get the information for the node
				if (((NodeInfo)treeNode.Tag).NodeType == ConnType.Table)
					propEnabled = true;
			}

			// Set the button state
			propButton.Enabled = propEnabled;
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
		/// Builds and lays out the controls and connects the key, AfterSelect, Click and Load
		/// events to the handlers above; the tree's icons come from the embedded resource stream.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDataSetPage));
			this.mainLabel = new System.Windows.Forms.Label();
			this.locationLabel = new System.Windows.Forms.Label();
			this.locationTextBox = new System.Windows.Forms.TextBox();
			this.dataSetTree = new System.Windows.Forms.TreeView();
			this.dataSetImages = new System.Windows.Forms.ImageList(this.components);
			this.propButton = new System.Windows.Forms.Button();
			this.refreshButton = new System.Windows.Forms.Button();
			this.locationButton = new System.Windows.Forms.Button();
			this.browseForFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// mainLabel
			// 
			this.mainLabel.AutoSize = true;
			this.mainLabel.Location = new System.Drawing.Point(0, 0);
			this.mainLabel.Name = "mainLabel";
			this.mainLabel.Size = new System.Drawing.Size(195, 13);
			this.mainLabel.TabIndex = 0;
			this.mainLabel.Text = "Select a data set directory and data set.";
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
			// locationTextBox
			// 
			this.locationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.locationTextBox.Location = new System.Drawing.Point(3, 48);
			this.locationTextBox.Name = "locationTextBox";
			this.locationTextBox.Size = new System.Drawing.Size(237, 20);
			this.locationTextBox.TabIndex = 2;
			this.locationTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.locationTextBox_PreviewKeyDown);
			this.locationTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.locationTextBox_KeyPress);
			// 
			// dataSetTree
			// 
			this.dataSetTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataSetTree.ImageIndex = 0;
			this.dataSetTree.ImageList = this.dataSetImages;
			this.dataSetTree.Location = new System.Drawing.Point(3, 83);
			this.dataSetTree.Name = "dataSetTree";
			this.dataSetTree.SelectedImageIndex = 0;
			this.dataSetTree.Size = new System.Drawing.Size(237, 206);
			this.dataSetTree.TabIndex = 4;
			this.dataSetTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dataSetTree_AfterSelect);
			// 
			// dataSetImages
			// 
			this.dataSetImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dataSetImages.ImageStream")));
			this.dataSetImages.TransparentColor = System.Drawing.Color.Transparent;
			this.dataSetImages.Images.SetKeyName(0, "schema.ico");
			this.dataSetImages.Images.SetKeyName(1, "table.ico");
			this.dataSetImages.Images.SetKeyName(2, "dsn.ico");
			this.dataSetImages.Images.SetKeyName(3, "odbc.ico");
			// 
			// propButton
			// 
			this.propButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.propButton.Location = new System.Drawing.Point(246, 112);
			this.propButton.Name = "propButton";
			this.propButton.Size = new System.Drawing.Size(90, 23);
			this.propButton.TabIndex = 6;
			this.propButton.Text = "&Properties...";
			this.propButton.UseVisualStyleBackColor = true;
			this.propButton.Click += new System.EventHandler(this.propButton_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.Location = new System.Drawing.Point(246, 83);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(90, 23);
			this.refreshButton.TabIndex = 5;
			this.refreshButton.Text = "&Refresh List";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// locationButton
			// 
			this.locationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.locationButton.Location = new System.Drawing.Point(243, 46);
			this.locationButton.Name = "locationButton";
			this.locationButton.Size = new System.Drawing.Size(24, 23);
			this.locationButton.TabIndex = 3;
			this.locationButton.Text = "...";
			this.locationButton.UseVisualStyleBackColor = true;
			this.locationButton.Click += new System.EventHandler(this.locationButton_Click);
			// 
			// WizardDataSetPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.locationButton);
			this.Controls.Add(this.propButton);
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.dataSetTree);
			this.Controls.Add(this.locationTextBox);
			this.Controls.Add(this.locationLabel);
			this.Controls.Add(this.mainLabel);
			this.Name = "WizardDataSetPage";
			this.Size = new System.Drawing.Size(339, 292);
			this.Load += new System.EventHandler(this.WizardDataSetPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
