using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using FendeVel.Platform;
namespace FendeVel.ParseTool
{
    public partial class WizardDataSourcePage : UserControl, IPropertyPage
    {
        private ArchitectEngine archEngine;
        private WizardInfo wizInfo;
        private IContainer components;
        private TreeView dataSourceTree;
        private Label label1;
        private Button refreshButton;
        private Button propButton;
        private ImageList dataSourceImages;
        private ToolTip toolTip1;
        #region Dialog Functions
        public WizardDataSourcePage()
        {
            this.InitializeComponent();

            // Hook up the node sorter
            dataSourceTree.TreeViewNodeSorter = new NodeSorter();

            // Set up images (order of these calls is important -- it must
            // correspond with ConnType's order and value!)
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.odbc);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.dsn);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.schema);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.table);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.ODBC2);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.TableServerManager);
            dataSourceImages.Images.Add(FendeVel.ParseTool.Properties.Resources.catalog);
        }

        public void OnSetActive()
        {
        }
                        
        public int OnWizardBack()
        {
            return 1;
        }

        public int OnWizardNext()
        {            
            // See if we can move on
            TreeNode item = dataSourceTree.SelectedNode;
            if (item == null || item.Tag == null)
            {
                MessageBox.Show("Please select a table", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dataSourceTree.Focus();
                return 0;
            }
            NodeInfo nodeInfo = (NodeInfo)item.Tag;

            if (nodeInfo.NodeType != ConnType.Table)
            {
                MessageBox.Show("Please select a table", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                dataSourceTree.Focus();
                return 0;
            }

            TreeNode parentTreeNode = item.Parent;
            NodeInfo parentNodeInfo = (NodeInfo)parentTreeNode.Tag;
            if (parentNodeInfo.NodeType == ConnType.Schema)
            {
                parentTreeNode = parentTreeNode.Parent;
                parentNodeInfo = (NodeInfo)parentTreeNode.Tag;

                if (parentNodeInfo.NodeType == ConnType.Catalog)
                {
                    parentTreeNode = parentTreeNode.Parent;
                    parentNodeInfo = (NodeInfo)parentTreeNode.Tag;
                }
            }
            
            wizInfo.DSNName = parentNodeInfo.ItemName;
            wizInfo.CatalogName = nodeInfo.CatalogName;
            wizInfo.SchemaName = nodeInfo.SchemaName;
            wizInfo.TableName = nodeInfo.ItemName;
            wizInfo.ConnectString = parentNodeInfo.ConnectString;

            return 7;
        }

        public bool OnWizardFinish()
        {
            return true;
        }
        #endregion

        #region Accessors
        public WizardInfo WizardInfo
        {
            set { wizInfo = value; }
        }

        public ArchitectEngine ArchEngine
        {
            set { archEngine = value; }
        }
        #endregion

        #region Events
        private void WizardDataSourcePage_Load(object sender, EventArgs e)
        {
            LoadTree();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            LoadTree();
        }

        private void propButton_Click(object sender, EventArgs e)
        {
            TreeNode item = dataSourceTree.SelectedNode;
            NodeInfo nodeInfo = (NodeInfo)item.Tag;

            TreeNode parentTreeNode = item.Parent;
            NodeInfo parentNodeInfo = (NodeInfo)parentTreeNode.Tag;
            if (parentNodeInfo.NodeType == ConnType.Schema)
            {
                parentTreeNode = parentTreeNode.Parent;
                parentNodeInfo = (NodeInfo)parentTreeNode.Tag;

                if (parentNodeInfo.NodeType == ConnType.Catalog)
                {
                    parentTreeNode = parentTreeNode.Parent;
                    parentNodeInfo = (NodeInfo)parentTreeNode.Tag;
                }
            }

            dfgDialogsCOMLib.TablePropDialog dlg = new dfgDialogsCOMLib.TablePropDialog();
            dlg.DSNName = parentNodeInfo.ItemName;
            dlg.SchemaName = nodeInfo.SchemaName;
            dlg.TableName = nodeInfo.ItemName;
            dlg.StepEngine = (System.UInt32)archEngine.GetEnginePtr().ToInt32();
            dlg.ShowTablePropertiesDialog();
        }

        private void LoadTree()
        {
            this.ParentForm.Cursor = Cursors.WaitCursor;

            // Start over with a single root node
            dataSourceTree.Nodes.Clear();
            TreeNode rootTreeNode = dataSourceTree.Nodes.Add("Data Sources", "Data Sources", 0, 0);
            NodeInfo nodeInfo = new NodeInfo();
            nodeInfo.NodeType = ConnType.Unknown;
            nodeInfo.Connected = false;
            rootTreeNode.Tag = nodeInfo;

            // Get the DSN list
            string errorMessage;
            List<DSNInfo> dsnList = new List<DSNInfo>();
            if (!archEngine.GetDSNListLocalized(dsnList, out errorMessage))
            {
                this.ParentForm.Cursor = Cursors.Default;
                MessageBox.Show("Unable to retrieve DSN list:\n\n" + errorMessage, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (DSNInfo dsnInfo in dsnList)
            {
                TreeNode dsnTreeNode = rootTreeNode.Nodes.Add(dsnInfo.name, dsnInfo.name, 1, 1);
                nodeInfo = new NodeInfo();
                nodeInfo.NodeType = ConnType.DSN;
                nodeInfo.Connected = false;
                nodeInfo.ItemName = dsnInfo.name;
                nodeInfo.ItemDesc = dsnInfo.desc;
                nodeInfo.DSType = dsnInfo.type;
                dsnTreeNode.ImageIndex = dsnInfo.type == 1 ? 4 : 5;
                dsnTreeNode.SelectedImageIndex = dsnTreeNode.ImageIndex;
                dsnTreeNode.Tag = nodeInfo;

                // Filler node for plus sign
                dsnTreeNode.Nodes.Add("placeholder", "<Retrieving table list...>", 3, 3);
            }

            rootTreeNode.Expand();
            this.ParentForm.Cursor = Cursors.Default;
            SetButtonState();
        }

        private void SetButtonState()
        {
            bool enable = true;
            TreeNode item = dataSourceTree.SelectedNode;
            if (item == null || item.Tag == null)
            {
                enable = false;
            }
            else if (((NodeInfo)item.Tag).NodeType != ConnType.Table)
            {
                enable = false;
            }
            propButton.Enabled = enable;
        }

        private void dataSourceTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode item = e.Node;
            NodeInfo nodeInfo = (NodeInfo)item.Tag;            

            // Already connected or leaf node?
            if (nodeInfo.Connected || nodeInfo.NodeType == ConnType.Unknown || nodeInfo.NodeType == ConnType.Table)
            {
                return;
            }
      
            // Show the wait cursor
            this.ParentForm.Cursor = Cursors.WaitCursor;

            // Create a data source
            FendeVel.Unity.DataAccess.IDFDataSource dataSource = null;
            FendeVel.Unity.DataAccess.IDFConnection conn = null;
            try
            {
                dataSource = FendeVel.Unity.DataAccess.DFDataAccess.GetDataSource();
            }
            catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
            {
                this.ParentForm.Cursor = Cursors.Default;
                MessageBox.Show("Unable to create data source:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close(dataSource);
                return;
            }

            // Connect
            try
            {
                if (nodeInfo.NodeType == ConnType.DSN)
                {
                    conn = dataSource.ConnectWithCache(nodeInfo.ItemName, (FendeVel.Unity.DataAccess.DataSourceTypes)nodeInfo.DSType, this.Handle);
                }
                else
                {
                    conn = dataSource.ConnectWithCache(nodeInfo.DSName, (FendeVel.Unity.DataAccess.DataSourceTypes)nodeInfo.DSType, this.Handle);
                }
            }
            catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
            {
                this.ParentForm.Cursor = Cursors.Default;
                if (ex.ErrorType == default(FendeVel.Unity.DataAccess.DFErrorTypes))
                {
                    MessageBox.Show("Unable to connect to data source:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                Close(conn);
                Close(dataSource);
                return;
            }

            if (nodeInfo.NodeType == ConnType.DSN)
            {
                // Will need room for this...
                item.Nodes.Clear();

                // Determine catalog list
                nodeInfo.HasCatalogs = false;
                FendeVel.Unity.DataAccess.IDFDacCursor cursor = null;
                if (nodeInfo.DSType == 2)
                {
                    try
                    {
                        // Due to a caching bug in unity, we have to cache the catalog names, set the
                        // catalog then get the schemas.  On top of that, since setting the current
                        // catalog can wreak havoc on the current position, we have to hold on to the
                        // current catalog of the connection
                        List<string> catalogNames = new List<string>();
                        cursor = conn.GetCatalogList();
                        while (cursor.Next() == FendeVel.Unity.DataAccess.CursorNextTypes.NextOk)
                        {
                            catalogNames.Add(cursor.GetStringValue(0));
                        }

                        foreach (string catalogName in catalogNames)
                        {
                            string previous = conn.GetCurrentCatalog();
                            if (conn.SetCurrentCatalog(catalogName))
                            {
                                // Catalog exists, so add it as a node
                                TreeNode catalogTreeNode = item.Nodes.Add(catalogName, catalogName, 6, 6);
                                catalogTreeNode.Tag = new NodeInfo() { NodeType = ConnType.Catalog, ItemName = catalogName, ItemDesc = catalogName, DSName = nodeInfo.ItemName, DSType = nodeInfo.DSType };
                                catalogTreeNode.Nodes.Add("placeholder", "<Retrieving schema list...>", 2, 2);
                                nodeInfo.HasCatalogs = true;
                            }
                            conn.SetCurrentCatalog(previous);
                        }
                        Close(cursor);
                    }
                    catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
                    {
                        if (nodeInfo.HasCatalogs)
                        {
                            this.ParentForm.Cursor = Cursors.Default;
                            MessageBox.Show("Unable to retrieve catalog list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            item.Nodes.Clear();
                            Close(cursor);
                            Close(conn);
                            Close(dataSource);
                            return;
                        }
                    }
                }
                if (nodeInfo.HasCatalogs)
                {
                    // We are done, just setup the connection
                    this.ParentForm.Cursor = Cursors.Default;
                    nodeInfo.ConnectString = conn.GetStorableConnectString();
                    nodeInfo.Connected = true;
                    item.Tag = nodeInfo;
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }

                // Determine schema list
                bool bSchemasAvail = false;
                try
                {
                    cursor = conn.GetSchemaList();

                    while (cursor.Next() == FendeVel.Unity.DataAccess.CursorNextTypes.NextOk)
                    {
                        string schName = cursor.GetStringValue(1);

                        TreeNode schTreeNode = item.Nodes.Add(schName, schName, 2, 2);
                        schTreeNode.Tag = new NodeInfo() { NodeType = ConnType.Schema, ItemName = schName, ItemDesc = schName, DSName = nodeInfo.ItemName, DSType = nodeInfo.DSType };

                        // Filler node for plus sign                        
                        schTreeNode.Nodes.Add("placeholder", "<Retrieving table list...>", 3, 3);

                        bSchemasAvail = true;
                    }
                    Close(cursor);
                }
                catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
                {
                    if (bSchemasAvail)
                    {
                        this.ParentForm.Cursor = Cursors.Default;
                        MessageBox.Show("Unable to retrieve schema list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        item.Nodes.Clear();
                        Close(cursor);
                        Close(conn);
                        Close(dataSource);
                        return;
                    }
                }

                // If we got some schemas, setup the connection...
                if (bSchemasAvail)
                {
                    this.ParentForm.Cursor = Cursors.Default;
                    nodeInfo.ConnectString = conn.GetStorableConnectString();
                    nodeInfo.Connected = true;
                    item.Tag = nodeInfo;
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }
                
                // Oh well, just get a table list...
                try
                {
                    cursor = conn.GetTableList(null, null, null);

                    while (cursor.Next() == FendeVel.Unity.DataAccess.CursorNextTypes.NextOk)
                    {
                        string tblName = cursor.GetStringValue(2);
                        TreeNode tblTreeNode = item.Nodes.Add(tblName, tblName, 3, 3);
                        tblTreeNode.Tag = new NodeInfo() { NodeType = ConnType.Table, ItemName = tblName, ItemDesc = tblName };
                    }
                    Close(cursor);
                }
                catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
                {
                    this.ParentForm.Cursor = Cursors.Default;
                    MessageBox.Show("Unable to retrieve table list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }
                catch (Exception ex)
                {
                    this.ParentForm.Cursor = Cursors.Default;
                    MessageBox.Show("Unable to retrieve table list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }

                // Connected!
                this.ParentForm.Cursor = Cursors.Default;
                nodeInfo.ConnectString = conn.GetStorableConnectString();
                nodeInfo.Connected = true;
                item.Tag = nodeInfo;
            }

            else if (nodeInfo.NodeType == ConnType.Catalog)
            {
                // Clear catalog node
                item.Nodes.Clear();                

                // Set catalog
                string previousCatalog = conn.GetCurrentCatalog();
                conn.SetCurrentCatalog(nodeInfo.ItemName);

                // Get schema list
                FendeVel.Unity.DataAccess.IDFDacCursor cursor = null;
                try
                {
                    cursor = conn.GetSchemaList();

                    while (cursor.Next() == FendeVel.Unity.DataAccess.CursorNextTypes.NextOk)
                    {
                        string schName = cursor.GetStringValue(1);

                        TreeNode schTreeNode = item.Nodes.Add(schName, schName, 2, 2);
                        schTreeNode.Tag = new NodeInfo() { NodeType = ConnType.Schema, ItemName = schName, ItemDesc = schName, CatalogName = nodeInfo.ItemName, DSName = nodeInfo.DSName, DSType = nodeInfo.DSType };

                        // Filler node for plus sign                        
                        schTreeNode.Nodes.Add("placeholder", "<Retrieving schema list...>", 2, 2);
                    }
                    Close(cursor);
                }
                catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
                {
                    conn.SetCurrentCatalog(previousCatalog);
                    this.ParentForm.Cursor = Cursors.Default;
                    MessageBox.Show("Unable to retrieve schema list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }

                // Connected!
                conn.SetCurrentCatalog(previousCatalog);
                this.ParentForm.Cursor = Cursors.Default;
                nodeInfo.Connected = true;
                item.Tag = nodeInfo;
            }

            else if (nodeInfo.NodeType == ConnType.Schema)
            {
                NodeInfo parentNodeInfo = (NodeInfo)item.Parent.Tag;
                item.Nodes.Clear();
                string previousCatalog = "";
                if (parentNodeInfo.NodeType == ConnType.Catalog)
                {
                    previousCatalog = conn.GetCurrentCatalog();
                    conn.SetCurrentCatalog(parentNodeInfo.ItemName);
                }
                
                // Get table list
                FendeVel.Unity.DataAccess.IDFDacCursor cursor = null;
                try
                {
                    cursor = conn.GetTableList(null, nodeInfo.ItemName, null);

                    while (cursor.Next() == FendeVel.Unity.DataAccess.CursorNextTypes.NextOk)
                    {
                        string tblName = cursor.GetStringValue(2);
                        TreeNode tblTreeNode = item.Nodes.Add(tblName, tblName, 3, 3);
                        tblTreeNode.Tag = new NodeInfo() { NodeType = ConnType.Table, ItemName = tblName, ItemDesc = tblName, CatalogName = nodeInfo.CatalogName, SchemaName = nodeInfo.ItemName, DSName = nodeInfo.DSName, DSType = nodeInfo.DSType };
                    }
                    Close(cursor);
                }
                catch (FendeVel.Unity.DataAccess.DFDataAccessException ex)
                {
                    if (parentNodeInfo.NodeType == ConnType.Catalog)
                    {
                        conn.SetCurrentCatalog(previousCatalog);
                    }
                    this.ParentForm.Cursor = Cursors.Default;
                    MessageBox.Show("Unable to retrieve table list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }
                catch (Exception ex)
                {
                    if (parentNodeInfo.NodeType == ConnType.Catalog)
                    {
                        conn.SetCurrentCatalog(previousCatalog);
                    }
                    this.ParentForm.Cursor = Cursors.Default;
                    MessageBox.Show("Unable to retrieve table list:\n\n" + ex.Message, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Close(cursor);
                    Close(conn);
                    Close(dataSource);
                    return;
                }

                // done
                if (parentNodeInfo.NodeType == ConnType.Catalog)
                {
                    conn.SetCurrentCatalog(previousCatalog);
                }
                this.ParentForm.Cursor = Cursors.Default;
                nodeInfo.Connected = true;
                item.Tag = nodeInfo;
            }

            Close(conn);
            Close(dataSource);
        }

        private void dataSourceTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetButtonState();
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.dataSourceTree.HideSelection = false;
            this.dataSourceTree.ImageIndex = 0;
            this.dataSourceTree.ImageList = this.dataSourceImages;
            this.dataSourceTree.Location = new System.Drawing.Point(0, 32);
            this.dataSourceTree.Name = "dataSourceTree";
            this.dataSourceTree.SelectedImageIndex = 0;
            this.dataSourceTree.Size = new System.Drawing.Size(399, 260);
            this.dataSourceTree.TabIndex = 1;
            this.dataSourceTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.dataSourceTree_BeforeExpand);
            this.dataSourceTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dataSourceTree_AfterSelect);
            // 
            // dataSourceImages
            // 
            this.dataSourceImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.dataSourceImages.ImageSize = new System.Drawing.Size(16, 16);
            this.dataSourceImages.TransparentColor = System.Drawing.Color.Transparent;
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
            this.refreshButton.FlatAppearance.BorderSize = 0;
            this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.refreshButton.Image = global::FendeVel.ParseTool.Properties.Resources.refresh;
            this.refreshButton.Location = new System.Drawing.Point(405, 32);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(23, 23);
            this.refreshButton.TabIndex = 2;
            this.toolTip1.SetToolTip(this.refreshButton, "Refresh List");
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // propButton
            // 
            this.propButton.FlatAppearance.BorderSize = 0;
            this.propButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.propButton.Image = global::FendeVel.ParseTool.Properties.Resources.info;
            this.propButton.Location = new System.Drawing.Point(405, 57);
            this.propButton.Name = "propButton";
            this.propButton.Size = new System.Drawing.Size(23, 23);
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
            this.Size = new System.Drawing.Size(440, 297);
            this.Load += new System.EventHandler(this.WizardDataSourcePage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
