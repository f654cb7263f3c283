/*
 * A wizard page that shows data types and their parse definitions in a tree and records the
 * definition the user picks. The Load handler builds the tree from two lists fetched through the
 * BlueFusion helper. Each data type becomes a child of a root folder, and each parse definition
 * goes into a "Parse Definitions" folder under the data type whose index matches; data types left
 * empty are then removed. Image indexes double as node kinds, and OnWizardNext relies on them to
 * accept only definition nodes. BlueFusion must be set before the page loads, and the four getters
 * are meaningful only after OnWizardNext has moved on.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;
#endregion

namespace FendeVel.ParseTool
{
	public class WizardParseDefnPage : UserControl, IPropertyPage
	{
        #region WinForm Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label selectLabel;
		private System.Windows.Forms.TreeView parseDefnTree;
		private System.Windows.Forms.ImageList treeImages;
        #endregion

        #region Private Attributes
        private string parseDefnName;
		private uint parseDefnIndex;
		private uint parseDefnDTIndex;
		private uint parseDefnLocale;
		private BlueFusionEdit blueFusionHelper;
        #endregion

        #region Initialization and Destruction
        public WizardParseDefnPage()
		{
			InitializeComponent();

			// The order of these additions fixes the image indexes used throughout: 0 closed
			// folder, 1 open folder, 2 data type, 3 inherited data type, 4 parse definition, 5
			// inherited parse definition. Reordering them breaks both the icons and the selection
			// check in OnWizardNext.
			treeImages.Images.Add(Resources.folderclosed);
			treeImages.Images.Add(Resources.folderopen);
            treeImages.Images.Add(Resources.datatype);
			treeImages.Images.Add(Resources.inhdatatype);
			treeImages.Images.Add(Resources.parsedefn);
			treeImages.Images.Add(Resources.inhparsedefn);
        }
        #endregion

        #region IPropertyPage Interface
        public void OnSetActive()
		{
		}

		public int OnWizardBack()
		{
			return (int)WizardForm.PreviousPage.MAIN_PAGE;
		}

		public int OnWizardNext()
		{
			TreeNode node = parseDefnTree.SelectedNode;
			// An index below 4 means the root, a folder or a data type node, so only nodes with
			// images 4 and 5, which are parse definitions, pass this check.
			if (node == null || node.ImageIndex < 4)
			{
                MessageBox.Show("Please select a parse definition",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				parseDefnTree.Focus();
				return (int)WizardForm.FailedPageAction.FORCE_NO_CHANGE;
			}

			ParseDefnInfo defn = (ParseDefnInfo)node.Tag;
			parseDefnName = defn.name;
			parseDefnIndex = defn.index;
			parseDefnLocale = defn.locale;

			// A definition node always sits under a "Parse Definitions" folder, which sits under
			// its data type node, so Parent.Parent is the node tagged with DataTypeInfo.
			DataTypeInfo dtype = (DataTypeInfo)node.Parent.Parent.Tag;
			parseDefnDTIndex = dtype.index;

			return (int)WizardForm.NextPage.DATA_OPTIONS_PAGE;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		public string ParseDefinitionName
		{
			get { return parseDefnName; }
		}

		public uint ParseDefinitionIndex
		{
			get { return parseDefnIndex; }
		}

		public uint ParseDefinitionDTIndex
		{
			get { return parseDefnDTIndex; }
		}

		public uint ParseDefinitionLocale
		{
			get { return parseDefnLocale; }
		}

		public BlueFusionEdit BlueFusion
		{
			set { blueFusionHelper = value; }
        }
        #endregion

        #region Event Handlers
        private void WizardParseDefnPage_Load(object sender, EventArgs e)
		{
			ChildNodeSorter sorter = new ChildNodeSorter(parseDefnTree);

			List<DataTypeInfo> dataTypeList = [];
			if (!((FendeVel.Platform.BlueFusion)blueFusionHelper).GetDataTypeList(dataTypeList))
			{
                MessageBox.Show("Unable to retrieve data type list",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			TreeNode root = parseDefnTree.Nodes.Add("Data Types", "Data Types", 0, 0);

			foreach (DataTypeInfo dtype in dataTypeList)
			{
				// Data types with an index above 255 get icon 3 and the rest get icon 2; for
				// example, index 300 gets 3 and index 12 gets 2.
				TreeNode node;

				//append data types in the family tree
				if (dtype.index > 255)
					node = root.Nodes.Add(dtype.name, dtype.name, 3, 3); // inherited data type icon
				else
					node = root.Nodes.Add(dtype.name, dtype.name, 2, 2); // data type icon

				node.Tag = dtype;
			}

			// The data types are sorted once, after all have been added and before any definition
			// is attached.
			sorter.SortChildNodes(root);

			List<ParseDefnInfo> parseDefnList = [];
			if (!blueFusionHelper.GetParseDefinitionList(parseDefnList))
			{
                MessageBox.Show("Unable to retrieve parse definition list",
					Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			foreach (ParseDefnInfo defn in parseDefnList)
			{
				//find node that matches the data type index
				TreeNode datatypeNode = root.FirstNode;
				// Linear search for the data type whose index equals defn.dtype_index; a
				// definition with no matching data type is skipped.
				while (datatypeNode != null)
				{
					if (((DataTypeInfo)datatypeNode.Tag).index == defn.dtype_index)
						break;

					datatypeNode = datatypeNode.NextNode;
				}

				if (datatypeNode != null)
				{
					//find / create parse definitions folder
					TreeNode defnfolder = datatypeNode.FirstNode;
					// The folder is the only node ever added under a data type, so FirstNode is
					// either that folder or null on the first definition for this type.
					if (defnfolder == null)
						defnfolder = datatypeNode.Nodes.Add("Parse Definitions", "Parse Definitions", 0, 0);

					//find / create parse definition
					bool found = false;
					TreeNode defnNode = defnfolder.FirstNode;
					while (defnNode != null)
					{
						ParseDefnInfo node_defn = (ParseDefnInfo)defnNode.Tag;

						// Definitions are merged by name, and the entry with the smaller
						// locale_depth wins. For example, if the tree holds depth 2 and a depth 0
						// entry arrives, the Tag is replaced and the icon becomes 4. When depths
						// are equal, the first entry seen is kept.
						if (defn.name == node_defn.name)
						{
							//parse defn already in the tree, check if current defn is deeper than the one in the tree
							if (defn.locale_depth < node_defn.locale_depth)
							{
								//replace the info, icons, sort order, anything that might change depending on the locale
								if (defn.locale_depth > 0)
								{
									defnNode.ImageIndex = 5; // inherited parse defn icon
									defnNode.SelectedImageIndex = 5;
								}
								else
								{
									defnNode.ImageIndex = 4; // parse defn icon
									defnNode.SelectedImageIndex = 4;
								}

								defnNode.Tag = defn;
							}

							found = true;
							break;
						}

						defnNode = defnNode.NextNode;
					}

					if (!found)
					{
						if (defn.locale_depth > 0)
							defnNode = defnfolder.Nodes.Add(defn.name, defn.name, 5, 5); // inherited parse defn icon
						else
							defnNode = defnfolder.Nodes.Add(defn.name, defn.name, 4, 4); // parse defn icon

						defnNode.Tag = defn;
						// Sorting after each insert keeps the folder's children ordered by the
						// sorter as they arrive.
						sorter.SortChildNodes(defnfolder);
					}
				}
			}

			//Remove all data types without parse definitions
			TreeNode link = root.FirstNode;
			while (link != null)
			{
				// A data type with no children never received a definitions folder, so it has no
				// parse definitions.
				if (link.Nodes.Count == 0)
				{
					// Remove detaches the node from its siblings, so the next sibling is captured
					// first to keep the walk going.
					TreeNode tempNode = link.NextNode;
					link.Remove();
					link = tempNode;
				}
				else
					link = link.NextNode;
			}

			root.Expand();
			// The root is selected initially, and OnWizardNext rejects it until the user picks a
			// definition node.
			parseDefnTree.SelectedNode = root;
			root.EnsureVisible();
        }

        #region Event Handlers
        private void parseDefnTree_AfterCollapse(object sender, TreeViewEventArgs e)
		{
			// Only folder nodes, which use images 0 and 1, swap between the closed and open icons;
			// data type and definition icons never change on collapse or expand.
			if (e.Node.ImageIndex == 1)
			{
				e.Node.ImageIndex = 0;
				e.Node.SelectedImageIndex = 0;
			}
		}

		private void parseDefnTree_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (e.Node.ImageIndex == 0)
			{
				e.Node.ImageIndex = 1;
				e.Node.SelectedImageIndex = 1;
			}
        }
        #endregion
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
			this.selectLabel = new System.Windows.Forms.Label();
			this.parseDefnTree = new System.Windows.Forms.TreeView();
			this.treeImages = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			this.selectLabel.AutoSize = true;
			this.selectLabel.Location = new System.Drawing.Point(0, 0);
			this.selectLabel.Name = "selectLabel";
			this.selectLabel.Size = new System.Drawing.Size(123, 13);
			this.selectLabel.TabIndex = 0;
			this.selectLabel.Text = "Select a parse definition.";
			this.parseDefnTree.HideSelection = false;
			this.parseDefnTree.ImageIndex = 0;
			this.parseDefnTree.ImageList = this.treeImages;
			this.parseDefnTree.Location = new System.Drawing.Point(0, 32);
			this.parseDefnTree.Name = "parseDefnTree";
			this.parseDefnTree.SelectedImageIndex = 0;
			this.parseDefnTree.Size = new System.Drawing.Size(357, 260);
			this.parseDefnTree.TabIndex = 1;
			this.parseDefnTree.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.parseDefnTree_AfterCollapse);
			this.parseDefnTree.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.parseDefnTree_AfterExpand);
			this.treeImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.treeImages.ImageSize = new System.Drawing.Size(16, 16);
			this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.parseDefnTree);
			this.Controls.Add(this.selectLabel);
			this.Name = "WizardParseDefnPage";
			this.Size = new System.Drawing.Size(360, 297);
			this.Load += new System.EventHandler(this.WizardParseDefnPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
        }
        #endregion
    }
}
