/*
 * A wizard page lets the user pick a directory of GARRETRA data sets and then one table from a
 * tree built from that directory. LoadTree rebuilds the tree each time the page loads, Enter is
 * pressed in the location box, a folder is browsed to, or Refresh is clicked, and it stores a
 * NodeInfo in every node's Tag. OnWizardNext checks that a table is selected and copies the
 * directory, table name and connect string into the shared WizardInfo. The host must set
 * ArchEngine and WizardInfo before a table list is fetched or Next is pressed, because neither is
 * checked for null.
 */
using FendeVel.ParseTool.Properties;
using FendeVel.Platform;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace FendeVel.ParseTool
{
	public class WizardDataSetPage : UserControl, IPropertyPage
	{
		/// <summary>
		/// Set by PreviewKeyDown and read by the KeyPress that follows, so that Enter in the
		/// location box reloads the tree.
		/// </summary>
		private bool enterWasPressed;
		private ArchitectEngine archEngine;
		private WizardInfo wizInfo;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label mainLabel;
		private System.Windows.Forms.Label locationLabel;
		private System.Windows.Forms.TextBox locationTextBox;
		private System.Windows.Forms.TreeView dataSetTree;
		private System.Windows.Forms.Button propButton;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Button locationButton;
		private System.Windows.Forms.ImageList dataSetImages;
		private System.Windows.Forms.FolderBrowserDialog browseForFolder;

		public WizardDataSetPage()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Do other constructor work here
			dataSetTree.TreeViewNodeSorter = new NodeSorter();

			// The order of these adds sets the image indexes LoadTree uses: 0 for the root, 1 for
			// the directory node and 2 for table nodes.
			dataSetImages.Images.Add(Resources.odbc);
			dataSetImages.Images.Add(Resources.dsn);
			dataSetImages.Images.Add(Resources.table);
		}

		public void OnSetActive()
		{
		}

		public int OnWizardBack()
		{
			return 5;
		}

		public int OnWizardNext()
		{
			// make sure they selected something.
			TreeNode selNode = dataSetTree.SelectedNode;
			if (selNode == null)
			{
				MessageBox.Show("Please select a table", Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dataSetTree.Focus();
				// Returns 0 instead of the 3 that a valid table selection returns.
				return 0;
			}

			// Only table nodes pass, because LoadTree tags the root as Unknown and the directory
			// node as DSN.
			NodeInfo nodeInfo = (NodeInfo)selNode.Tag;
			if (nodeInfo.NodeType != ConnType.Table)
			{
				MessageBox.Show("Please select a table", Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dataSetTree.Focus();
				return 0;
			}

			// store data in WizardInfo struct
			NodeInfo parentInfo = (NodeInfo)selNode.Parent.Tag;
			// A table node's parent is always the directory node LoadTree built, so DSNName is the
			// directory path and ConnectString is whatever LoadTree stored there, or stays unset
			// if GetTableList returned no connect string.
			wizInfo.DSNName = parentInfo.ItemName;
			wizInfo.TableName = nodeInfo.ItemName;
			wizInfo.ConnectString = parentInfo.ConnectString;

			return 3;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		public WizardInfo WizardInfo
		{
			set { this.wizInfo = value; }
		}

		public ArchitectEngine ArchEngine
		{
			set { this.archEngine = value; }
		}

		private void WizardDataSetPage_Load(object sender, EventArgs e)
		{
			LoadTree();
		}

		private void locationTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			enterWasPressed = false;

			if (e.KeyCode == Keys.Enter)
			{
				// Marking Enter as an input key stops the form from treating it as a dialog key,
				// so that KeyPress receives it.
				e.IsInputKey = true;
				enterWasPressed = true;
			}
		}

		private void locationTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (enterWasPressed)
			{
				// An empty box also ends up here, because Directory.Exists returns false for an
				// empty string.
				if (Directory.Exists(locationTextBox.Text))
				{
					LoadTree();
				}
				else
				{
					MessageBox.Show("Directory does not exist", Resources.AppTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Marking the key handled keeps the Enter character out of the text box.
				e.Handled = true;
			}
		}

		private void locationButton_Click(object sender, EventArgs e)
		{
			browseForFolder.Description = "Select a directory that contains GARRETRA data sets.";
			// With an empty location, the browser opens at the directory recorded under
			// LastGARRETRADatasetDir in the Environment section.
			if (locationTextBox.Text.Length == 0)
			{
				browseForFolder.SelectedPath = DFRegistryAccess.ReadIniFile("Environment",
					"LastGARRETRADatasetDir");
			}
			else
			{
				browseForFolder.SelectedPath = locationTextBox.Text;
			}
			browseForFolder.ShowNewFolderButton = false;

			// A cancelled dialog leaves the text and the tree unchanged.
			if (browseForFolder.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			locationTextBox.Text = browseForFolder.SelectedPath;
			LoadTree();
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			LoadTree();
		}

		private void propButton_Click(object sender, EventArgs e)
		{
			TreeNode selNode = dataSetTree.SelectedNode;
			// This is the same table-only rule that SetButtonState uses, so non-table selections
			// are ignored here.
			if (selNode == null || ((NodeInfo)selNode.Tag).NodeType != ConnType.Table)
			{
				return;
			}
			NodeInfo nodeInfo = (NodeInfo)selNode.Tag;
			NodeInfo parentInfo = (NodeInfo)selNode.Parent.Tag;

			dfgDialogsCOMLib.ITablePropDialog tableProp = new dfgDialogsCOMLib.TablePropDialog();
			tableProp.DSNName = parentInfo.ItemName;
			tableProp.TableName = nodeInfo.ItemName;
			tableProp.GARRETRADataSet = true;
			// The dialog receives the engine's native pointer, narrowed through Int32 to uint.
			tableProp.StepEngine = (uint)((IntPtr)archEngine.GetEnginePtr()).ToInt32();
			tableProp.ShowTablePropertiesDialog();
		}

		private void dataSetTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SetButtonState();
		}

		private void LoadTree()
		{
			// ParentForm must be non-null here, so LoadTree only works once the page is hosted in
			// a form.
			ParentForm.Cursor = Cursors.WaitCursor;

			dataSetTree.Nodes.Clear();

			TreeNode mainNode = dataSetTree.Nodes.Add("GARRETRA Data Sets", "GARRETRA Data Sets",
				0, 0);
			NodeInfo nodeInfo = new NodeInfo();
			nodeInfo.NodeType = ConnType.Unknown;
			mainNode.Tag = nodeInfo;

			// With no location, a placeholder DSN node with no children is shown, so Next cannot
			// succeed until a directory is entered.
			if (locationTextBox.Text.Length == 0)
			{
				TreeNode emptyNode = mainNode.Nodes.Add("None Specified", "None Specified",
					1, 1);
				nodeInfo = new NodeInfo();
				nodeInfo.NodeType = ConnType.DSN;
				nodeInfo.ItemName = "None Specified";
				nodeInfo.ItemDesc = "None Specified";
				nodeInfo.Connected = false;
				emptyNode.Tag = nodeInfo;

				mainNode.Expand();

				SetButtonState();
				ParentForm.Cursor = Cursors.Default;
				return;
			}

			TreeNode curNode = mainNode.Nodes.Add(locationTextBox.Text, locationTextBox.Text,
				1, 1);
			nodeInfo = new NodeInfo();
			nodeInfo.NodeType = ConnType.DSN;
			nodeInfo.ItemName = locationTextBox.Text;
			nodeInfo.ItemDesc = locationTextBox.Text;
			nodeInfo.Connected = false;
			curNode.Tag = nodeInfo;

			String connectStr, sql;
			List<TableInfo> tList = new List<TableInfo>();
			// On failure the message shows the returned sql text, and the directory node keeps no
			// children and stays unconnected.
			if (archEngine.GetTableList(locationTextBox.Text,
				2, tList, out connectStr,out sql) == false)
			{
				ParentForm.Cursor = Cursors.Default;
				MessageBox.Show( "Unable to retrieve data set list:\n\n"  + sql, 
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			foreach (TableInfo tInfo in tList)
			{
				TreeNode tNode = curNode.Nodes.Add(tInfo.name, tInfo.name, 2, 2);
				nodeInfo = new NodeInfo();
				nodeInfo.NodeType = ConnType.Table;
				nodeInfo.ItemName = tInfo.name;
				nodeInfo.ItemDesc = tInfo.name;
				tNode.Tag = nodeInfo;
			}

			// Sorting uses the NodeSorter set in the constructor.
			dataSetTree.Sort();
			curNode.Expand();
			mainNode.Expand();

			if (connectStr != null)
			{
				// The copy is written back to Tag, so the change holds even if NodeInfo is a value
				// type.
				nodeInfo = (NodeInfo)curNode.Tag;
				nodeInfo.ConnectString = connectStr;
				nodeInfo.Connected = true;
				curNode.Tag = nodeInfo;
			}

			ParentForm.Cursor = Cursors.Default;
		}

		private void SetButtonState()
		{
			// The Properties button is enabled only while a table node is selected; every other
			// selection, or none at all, disables it.
			bool hasTableSel = false;
			TreeNode selNode = dataSetTree.SelectedNode;
			if (selNode != null)
			{
				NodeInfo nodeInfo = (NodeInfo)selNode.Tag;
				if (nodeInfo.NodeType == ConnType.Table)
				{
					hasTableSel = true;
				}
			}

			propButton.Enabled = hasTableSel;
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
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
			this.locationTextBox.Location = new System.Drawing.Point(3, 48);
			this.locationTextBox.Name = "locationTextBox";
			this.locationTextBox.Size = new System.Drawing.Size(260, 20);
			this.locationTextBox.TabIndex = 2;
			this.locationTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.locationTextBox_PreviewKeyDown);
			this.locationTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.locationTextBox_KeyPress);
			// 
			// dataSetTree
			// 
			this.dataSetTree.ImageIndex = 0;
			this.dataSetTree.ImageList = this.dataSetImages;
			this.dataSetTree.Location = new System.Drawing.Point(3, 83);
			this.dataSetTree.Name = "dataSetTree";
			this.dataSetTree.SelectedImageIndex = 0;
			this.dataSetTree.Size = new System.Drawing.Size(260, 230);
			this.dataSetTree.TabIndex = 4;
			this.dataSetTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dataSetTree_AfterSelect);
			// 
			// dataSetImages
			// 
			this.dataSetImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.dataSetImages.ImageSize = new System.Drawing.Size(16, 16);
			this.dataSetImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// propButton
			// 
			this.propButton.Location = new System.Drawing.Point(269, 112);
			this.propButton.Name = "propButton";
			this.propButton.Size = new System.Drawing.Size(90, 23);
			this.propButton.TabIndex = 6;
			this.propButton.Text = "&Properties...";
			this.propButton.UseVisualStyleBackColor = true;
			this.propButton.Click += new System.EventHandler(this.propButton_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.Location = new System.Drawing.Point(269, 83);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(90, 23);
			this.refreshButton.TabIndex = 5;
			this.refreshButton.Text = "&Refresh List";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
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
			this.Size = new System.Drawing.Size(362, 316);
			this.Load += new System.EventHandler(this.WizardDataSetPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
