using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FendeVel.Platform;
using FendeVel.Unity.DataAccess;
using FendeVel.Controls.Properties;

namespace FendeVel.Controls.Wizard
{
    /// <summary>
    /// Provides the user interface for selecting a source table.
    /// </summary>
    public class WizardDataSourcePage : System.Windows.Forms.UserControl, IPropertyPage
    {

		ArchitectEngine archEngine;
		WizardInfo wizInfo;
		private System.Windows.Forms.TreeView dataSourceTree;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button refreshButton;
        private Button propButton;
		private ImageList dataSourceImages;
		private ToolTip toolTip1;

		public WizardDataSourcePage(WizardInfo WizardInfo, ArchitectEngine ArchEngine) 
		{
			wizInfo = WizardInfo;
			archEngine = ArchEngine;
			InitializeComponent();
			dataSourceTree.TreeViewNodeSorter = new NodeSorter();
		}

		// Called when this page is displayed
		public void OnSetActive()
		{
		}

		public Int32 OnWizardBack() 
		{
			return 0;
		}

		public Int32 OnWizardNext()
		{
			// make sure they selected something, and that it's the right thing
			TreeNode node = dataSourceTree.SelectedNode;
			if (node == null || !(node.Tag is NodeInfo)) 
			{

				MessageBox.Show("Please select a table", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dataSourceTree.Focus();
				return 0;
			}

			// Every node this page adds, except placeholders, carries a NodeInfo in Tag, and
			// untagged nodes are turned away above, so this cast holds here.
			NodeInfo selNodeInfo = (NodeInfo) node.Tag;
			
			if (selNodeInfo.NodeType != ConnType.Table)
			{
				MessageBox.Show("Please select a table", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				dataSourceTree.Focus();
				return 0;
			}

			// A table node always sits under a DSN, schema or catalog node, so Parent is never
			// null here. The walk climbs table to schema to catalog to DSN and stops at the DSN,
			// whose ItemName and ConnectString identify the source.
			TreeNode parent = node.Parent;
			NodeInfo parentInfo = (NodeInfo) parent.Tag;

			if (parentInfo.NodeType == ConnType.Schema)
			{
				parent = parent.Parent;
				parentInfo = (NodeInfo) parent.Tag;

				if (parentInfo.NodeType == ConnType.Catalog)
				{
					parent = parent.Parent;
					parentInfo = (NodeInfo) parent.Tag;
				}
			}

			// set values and return next page in wizard
			
			wizInfo.DSNName = parentInfo.ItemName;
			// Catalog and schema come from the table node itself, not from the walk. Tables listed
			// straight under a DSN leave both unset.
			wizInfo.CatalogName = selNodeInfo.CatalogName;
			wizInfo.SchemaName = selNodeInfo.SchemaName;
			wizInfo.TableName = selNodeInfo.ItemName;
			// ConnectString is set only on a DSN node that has been expanded, so the value comes
			// from the expansion that listed this table.
			wizInfo.ConnectString = parentInfo.ConnectString;
			
			// Returning 7 names the wizard step that follows this page. Returning 0 keeps the
			// wizard on this page.
			return 7;
		}
		
		public bool OnWizardFinish()
		{
			return true;
		}

		private void WizardDataSourcePage_Load(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			LoadTree();
		}

		private void propButton_Click(object sender, System.EventArgs e)
		{
			// The properties button is enabled only while a table is selected (see
			// SetButtonState), so node and its parent exist here.
			TreeNode node = dataSourceTree.SelectedNode;
			NodeInfo nodeInfo = (NodeInfo) node.Tag;

			TreeNode parent = node.Parent;
			NodeInfo parentInfo = (NodeInfo) parent.Tag;

			if (parentInfo.NodeType == ConnType.Schema)
			{
				parent = parent.Parent;
				parentInfo = (NodeInfo) parent.Tag;

				if (parentInfo.NodeType == ConnType.Catalog)
				{
					parent = parent.Parent;
					parentInfo = (NodeInfo) parent.Tag;
				}
			}

			// show table properties dialog
			
			elvotiaDialogsCOMLib.TablePropDialogClass dlgTblProp = new elvotiaDialogsCOMLib.TablePropDialogClass();
			dlgTblProp.DSNName = parentInfo.ItemName;
			dlgTblProp.SchemaName = nodeInfo.SchemaName;
			dlgTblProp.TableName = nodeInfo.ItemName;
			// The dialog takes the engine pointer as a 32-bit value, so ToInt32 is used here. In a
			// 64-bit process a pointer above the 32-bit range makes ToInt32 throw
			// OverflowException.
			dlgTblProp.StepEngine = (uint) ((IntPtr) this.archEngine.GetEnginePtr()).ToInt32();
			
			dlgTblProp.ShowTablePropertiesDialog();
		}

		private void LoadTree()
		{
			// LoadTree runs on Load, so ParentForm must already be set when the page is first
			// shown.
			this.ParentForm.Cursor = Cursors.WaitCursor;

			// clear the tree view

			dataSourceTree.Nodes.Clear();
			SetButtonState();

			// get the dynamic DSN list

			TreeNode root = dataSourceTree.Nodes.Add("Data Sources", "Data Sources", 0, 0);
			NodeInfo nodeInfo = new NodeInfo();

			nodeInfo.NodeType = ConnType.Unknown;
			nodeInfo.Connected = false;
			// The root is tagged Unknown so that BeforeExpand skips it and SetButtonState keeps
			// the properties button disabled when it is selected.
			root.Tag = nodeInfo;

			string errMessage;
			List<DSNInfo> List = new List<DSNInfo>();

			// On failure the tree keeps only the root node, and the user can try again with the
			// refresh button.
			if (!(archEngine.GetDSNListLocalized(List, out errMessage)))
			{
				this.ParentForm.Cursor = Cursors.Default;
				MessageBox.Show("Unable to retrieve DSN list:\n\n" + errMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// each DSN in the list gets added to the tree and gets a dummy child so
			// they show up with an expand arrow next to them.

			foreach (DSNInfo d in List) 
			{
				TreeNode newDSNNode;
				newDSNNode = root.Nodes.Add(d.name, d.name);

				nodeInfo = new NodeInfo();
				nodeInfo.NodeType = ConnType.DSN;
				nodeInfo.Connected = false;
				nodeInfo.ItemName = d.name;
				nodeInfo.ItemDesc = d.desc;
				nodeInfo.DSType = d.type;

				// Image 4 marks DSN type 1 and image 5 marks every other type. These indexes
				// follow the ImageList key order set in InitializeComponent.
				newDSNNode.ImageIndex = (d.type == 1) ? 4 : 5;
				newDSNNode.Tag = nodeInfo;

				// The placeholder gives the node an expand arrow without connecting. BeforeExpand
				// replaces it with real children the first time the node opens.
				newDSNNode.Nodes.Add("placeholder", "<Retrieving table list...>", 3, 3);
			}

			// expate the root, reset cursor, reset button state

			root.Expand();
			this.ParentForm.Cursor = Cursors.Default;
			SetButtonState();
		}

		// enable describe and properties buttons only for tables
		
		private void SetButtonState()
		{
			// Any node that is not a table, including the root, disables the button, so
			// propButton_Click can assume a table is selected.
			bool fEnableButton = true;
			TreeNode node = dataSourceTree.SelectedNode;

			if (node == null)
			{
				fEnableButton = false;
			}
			else if (!(node.Tag is NodeInfo) || ((NodeInfo) node.Tag).NodeType != ConnType.Table)
			{
				fEnableButton = false;
			}

			propButton.Enabled = fEnableButton;
		}

		private void dataSourceTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{

			// Connect to the selected DSN and inflate the tree with the contents of the DSN.
			// The DSN itself might contain catalogs, schemas, or tables.  If the DSN is JDBC it
			// might contain all 3 types but we're only interested in tables.
			// The following logic allows an arbitrary depth that will expand to the desired table node.
			// 
			// The tag on each tree node contains data about the node.

			TreeNode parent = e.Node;
			// Connected marks a node that already expanded without error. Later expansions reuse
			// its children and do not reconnect. After a refresh the nodes are rebuilt
			// unconnected, so they connect again.
			NodeInfo nodeInfo = (NodeInfo) parent.Tag;

			if (nodeInfo.Connected || nodeInfo.NodeType == ConnType.Unknown || nodeInfo.NodeType == ConnType.Table)
				return;			// nothing to do for this node

			// making a connection can take a long time, so change cursor
			this.ParentForm.Cursor = Cursors.WaitCursor;

			// get the data source

			IDFDataSource DataSource;
			IDFConnection Connection;

			try 
			{
				DataSource = DFDataAccess.GetDataSource();
			}
			catch (DFDataAccessException exc)
			{
				this.ParentForm.Cursor = Cursors.Default;
				MessageBox.Show("Unable to create data source:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// connect

			try 
			{
				// A DSN node connects by its own name. Catalog and schema nodes connect by DSName,
				// copied down from the DSN when they were created.
				if (nodeInfo.NodeType == ConnType.DSN)
					Connection = DataSource.ConnectWithCache(nodeInfo.ItemName, (DataSourceTypes) nodeInfo.DSType, this.Handle);
				else
					Connection = DataSource.ConnectWithCache(nodeInfo.DSName, (DataSourceTypes) nodeInfo.DSType, this.Handle);
			}
			catch (DFDataAccessException exc)
			{
				this.ParentForm.Cursor = Cursors.Default;
				// Only the default error type is reported. Other types are treated as a user
				// cancel, and the node keeps its placeholder child so it can be expanded again.
				if (exc.ErrorType == default(DFErrorTypes))		// other error types: user probably hit cancel
					MessageBox.Show("Unable to connect to data source:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			if (nodeInfo.NodeType == ConnType.DSN)
			{
				// This removes the placeholder. If a later step fails, the node stays unconnected
				// and can be expanded again.
				parent.Nodes.Clear();
				nodeInfo.HasCatalogs = false;

				// First, check for catalogs if this DSN is configured for type JDBC.
				
				if (nodeInfo.DSType == 2) 
				{
					try 
					{

						// Create an array of catalog names, since GetCurrentCatalog will close the open cursor.

						List<string> CatalogList = new List<string>();

						// The names are copied into a list first because SetCurrentCatalog below
						// would close this cursor while it is still being read.
						IDFDacCursor Cursor = Connection.GetCatalogList();
						
						while (Cursor.Next() == CursorNextTypes.Success)
							CatalogList.Add(Cursor.GetStringValue((UInt32) CatalogColumns.Name));

						// Now add the catalog nodes to the tree.

						foreach (string Catalog in CatalogList) 
						{
							string OldCatalog = Connection.GetCurrentCatalog();

							// A catalog gets a node only if the connection can switch to it, so
							// catalogs that cannot be opened are left out.
							if (Connection.SetCurrentCatalog(Catalog)) 
							{
								TreeNode CatalogNode = parent.Nodes.Add(Catalog, Catalog, 6, 6);

								CatalogNode.Tag = new NodeInfo() 
								{
									NodeType = ConnType.Catalog,
									ItemName = Catalog,
									ItemDesc = Catalog,
									DSName = nodeInfo.ItemName,
									DSType = nodeInfo.DSType
								};

								CatalogNode.Nodes.Add("placeholder", "<Retrieving schema list...>", 2, 2);

								// mark the original node if it found one or more catalogs

								nodeInfo.HasCatalogs = true;
							}

							// set back to original catalog as JDBC driver usually wants an open requets
						    Connection.SetCurrentCatalog(OldCatalog);	
						}
					}
					catch (DFDataAccessException exc)
					{
						// If the error comes before any catalog is added, it is not shown. The
						// code then goes on to look for schemas, and after that for tables,
						// directly under the DSN.
						if (nodeInfo.HasCatalogs)
						{
							this.ParentForm.Cursor = Cursors.Default;
							MessageBox.Show("Unable to retrieve catalog list:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							parent.Nodes.Clear();
							return;
						}
					}
				}

				// if there were catalogs, stop here (user needs to click the + by the catalog to go down next level)
				
				if (nodeInfo.HasCatalogs)
				{
					this.ParentForm.Cursor = Cursors.Default;
					// Only DSN nodes store a connect string. OnWizardNext and the properties
					// dialog climb back to the DSN to read it.
					nodeInfo.ConnectString = Connection.GetStorableConnectString();
					nodeInfo.Connected = true;
					parent.Tag = nodeInfo;
					return;
				}

				// see if there are any schemas

				bool fFoundSchemas = false;

				try 
				{

					IDFDacCursor Cursor = Connection.GetSchemaList();
						
					while (Cursor.Next() == CursorNextTypes.Success) 
					{
						string ItemName = Cursor.GetStringValue((uint) SchemaColumns.Name);

						TreeNode SchemaNode = parent.Nodes.Add(ItemName, ItemName, 2, 2);
						SchemaNode.Tag = new NodeInfo() 
						{
							NodeType = ConnType.Schema,
							ItemName = ItemName,
							ItemDesc = ItemName,
							DSName = nodeInfo.ItemName,
							DSType = nodeInfo.DSType
						};
						SchemaNode.Nodes.Add("placeholder", "<Retrieving table list...>", 3, 3);

						// mark that we found at least one schema

						fFoundSchemas = true;
					}
				}
				catch (DFDataAccessException exc)
				{
					// A schema-list error before any schema is added is not shown, and tables are
					// then listed directly under the DSN. A DSN without schemas is handled the
					// same way.
					if (fFoundSchemas)
					{
						this.ParentForm.Cursor = Cursors.Default;
						MessageBox.Show("Unable to retrieve schema list:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						parent.Nodes.Clear();
						return;
					}
				}

				// If there were schemas, stop here.  User will need to select
				// a schema node to show the table list.

				if (fFoundSchemas)
				{
					this.ParentForm.Cursor = Cursors.Default;
					nodeInfo.ConnectString = Connection.GetStorableConnectString();
					nodeInfo.Connected = true;
					parent.Tag = nodeInfo;
					return;
				}

				// Try to get a listing of tables.

				try 
				{
					// Null arguments request tables without filtering by catalog or schema, so
					// these table nodes leave CatalogName and SchemaName unset.
					IDFDacCursor Cursor = Connection.GetTableList(null, null, null);
						
					while (Cursor.Next() == CursorNextTypes.Success) 
					{
						string ItemName = Cursor.GetStringValue((uint) TableColumns.Name);

						TreeNode TableNode = parent.Nodes.Add(ItemName, ItemName, 3, 3);
						TableNode.Tag = new NodeInfo() 
						{
							NodeType = ConnType.Table,
							ItemName = ItemName,
							ItemDesc = ItemName,
						};
					}
				}
				catch (DFDataAccessException exc)
				{
					this.ParentForm.Cursor = Cursors.Default;
					MessageBox.Show("Unable to retrieve table list:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// On this error the placeholder is already removed and the node stays
					// unconnected, so it can be expanded again to retry.
					return;
				}

				// a good error-free inflate of the DSN node
				
				this.ParentForm.Cursor = Cursors.Default;
				nodeInfo.ConnectString = Connection.GetStorableConnectString();
				nodeInfo.Connected = true;
				parent.Tag = nodeInfo;
				return;
			}
			else if (nodeInfo.NodeType == ConnType.Catalog) 
			{
				parent.Nodes.Clear();

				// The catalog is switched only while its schemas are listed, and is switched back
				// on both the success path and the error path.
				string OrigCatalog = Connection.GetCurrentCatalog();
				Connection.SetCurrentCatalog(nodeInfo.ItemName);

				try 
				{

					IDFDacCursor Cursor = Connection.GetSchemaList();
						
					while (Cursor.Next() == CursorNextTypes.Success) 
					{
						string ItemName = Cursor.GetStringValue((uint) SchemaColumns.Name);

						TreeNode SchemaNode = parent.Nodes.Add(ItemName, ItemName, 2, 2);
						SchemaNode.Tag = new NodeInfo() 
						{
							NodeType = ConnType.Schema,
							ItemName = ItemName,
							ItemDesc = ItemName,
							CatalogName = nodeInfo.ItemName,
							DSName = nodeInfo.DSName,
							DSType = nodeInfo.DSType
						};

						SchemaNode.Nodes.Add("placeholder", "<Retrieving schema list...>", 2, 2);
					}
				}
				catch (DFDataAccessException exc)
				{
					// restore original catalog
					Connection.SetCurrentCatalog(OrigCatalog);
					
					this.ParentForm.Cursor = Cursors.Default;
					MessageBox.Show("Unable to retrieve schema list:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// restore original catalog
				Connection.SetCurrentCatalog(OrigCatalog);

				// a good error-free inflate of the Catalog node
				
				this.ParentForm.Cursor = Cursors.Default;
				nodeInfo.Connected = true;
				parent.Tag = nodeInfo;
				return;
			}
			else if (nodeInfo.NodeType == ConnType.Schema) 
			{
				// A schema node's parent is either its catalog or the DSN. Only under a catalog
				// does the current catalog need to change.
				NodeInfo parentInfo = (NodeInfo) parent.Parent.Tag;
				
				parent.Nodes.Clear();

				// remember original catalog so we can restore it before exiting

				string OrigCatalog = "";
				if (parentInfo.NodeType == ConnType.Catalog) 
				{
					OrigCatalog = Connection.GetCurrentCatalog();				
					Connection.SetCurrentCatalog(parentInfo.ItemName);
				}

				try 
				{

					// Passing the schema name limits the list to that schema's tables.
					IDFDacCursor Cursor = Connection.GetTableList(null, nodeInfo.ItemName, null);
						
					while (Cursor.Next() == CursorNextTypes.Success) 
					{
						string ItemName = Cursor.GetStringValue((uint) TableColumns.Name);

						TreeNode TableNode = parent.Nodes.Add(ItemName, ItemName, 3, 3);
						TableNode.Tag = new NodeInfo() 
						{
							NodeType = ConnType.Table,
							ItemName = ItemName,
							ItemDesc = ItemName,
							CatalogName = nodeInfo.CatalogName,
							SchemaName = nodeInfo.ItemName, 
							DSName = nodeInfo.DSName,
							DSType = nodeInfo.DSType
						};
					}
				}
				catch (DFDataAccessException exc)
				{
					// restore original catalog
					if (parentInfo.NodeType == ConnType.Catalog) 
						Connection.SetCurrentCatalog(OrigCatalog);				

					this.ParentForm.Cursor = Cursors.Default;
					MessageBox.Show("Unable to retrieve table list:\n\n" + exc.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// restore original catalog
				if (parentInfo.NodeType == ConnType.Catalog) 
					Connection.SetCurrentCatalog(OrigCatalog);	

				// a good error-free inflate of the Schema node
				
				this.ParentForm.Cursor = Cursors.Default;
				nodeInfo.Connected = true;
				parent.Tag = nodeInfo;
				return;
			}
		}

		private void dataSourceTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			SetButtonState();
		}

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardDataSourcePage));
			this.dataSourceTree = new System.Windows.Forms.TreeView();
			this.dataSourceImages = new System.Windows.Forms.ImageList(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.refreshButton = new System.Windows.Forms.Button();
			this.propButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// dataSourceTree
			// 
			this.dataSourceTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataSourceTree.HideSelection = false;
			this.dataSourceTree.ImageIndex = 0;
			this.dataSourceTree.ImageList = this.dataSourceImages;
			this.dataSourceTree.Location = new System.Drawing.Point(0, 32);
			this.dataSourceTree.Name = "dataSourceTree";
			this.dataSourceTree.SelectedImageIndex = 0;
			this.dataSourceTree.Size = new System.Drawing.Size(344, 260);
			this.dataSourceTree.TabIndex = 1;
			this.dataSourceTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.dataSourceTree_BeforeExpand);
			this.dataSourceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dataSourceTree_AfterSelect);
			// 
			// dataSourceImages
			// 
			this.dataSourceImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dataSourceImages.ImageStream")));
			this.dataSourceImages.TransparentColor = System.Drawing.Color.Transparent;
			this.dataSourceImages.Images.SetKeyName(0, "odbc.ico");
			this.dataSourceImages.Images.SetKeyName(1, "dsn.ico");
			this.dataSourceImages.Images.SetKeyName(2, "schema.ico");
			this.dataSourceImages.Images.SetKeyName(3, "table.ico");
			this.dataSourceImages.Images.SetKeyName(4, "ODBC2.ico");
			this.dataSourceImages.Images.SetKeyName(5, "TableServerManager.ico");
			this.dataSourceImages.Images.SetKeyName(6, "catalog.ico");
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(107, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select an input table.";
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.FlatAppearance.BorderSize = 0;
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.refreshButton.Image = global::FendeVel.Controls.Properties.Resources.Refresh;
			this.refreshButton.Location = new System.Drawing.Point(350, 32);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(22, 23);
			this.refreshButton.TabIndex = 2;
			this.toolTip1.SetToolTip(this.refreshButton, "Refresh List");
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// propButton
			// 
			this.propButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.propButton.FlatAppearance.BorderSize = 0;
			this.propButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.propButton.Image = global::FendeVel.Controls.Properties.Resources.info;
			this.propButton.Location = new System.Drawing.Point(350, 56);
			this.propButton.Name = "propButton";
			this.propButton.Size = new System.Drawing.Size(22, 23);
			this.propButton.TabIndex = 4;
			this.toolTip1.SetToolTip(this.propButton, "Properties...");
			this.propButton.UseVisualStyleBackColor = true;
			this.propButton.Click += new System.EventHandler(this.propButton_Click);
			// 
			// WizardDataSourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.propButton);
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dataSourceTree);
			this.Name = "WizardDataSourcePage";
			this.Size = new System.Drawing.Size(381, 297);
			this.Load += new System.EventHandler(this.WizardDataSourcePage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
    }
}
