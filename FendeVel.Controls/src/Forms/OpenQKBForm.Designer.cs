namespace FendeVel.Controls.Forms
{
    partial class OpenQKBForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenQKBForm));
            this.listViewQKB = new ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.horizontalLineUserControl1 = new LineUserControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.checkBoxSelect = new System.Windows.Forms.CheckBox();
            this.listViewLocales = new ListViewEx();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundLoadLocales = new System.ComponentModel.BackgroundWorker();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonReloadDisk = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewQKB
            // 
            this.listViewQKB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewQKB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewQKB.FullRowSelect = true;
            this.listViewQKB.HideSelection = false;
            this.listViewQKB.LabelEdit = true;
            this.listViewQKB.Location = new System.Drawing.Point(0, 0);
            this.listViewQKB.MultiSelect = false;
            this.listViewQKB.Name = "listViewQKB";
            this.listViewQKB.Size = new System.Drawing.Size(286, 225);
            this.listViewQKB.TabIndex = 0;
            this.listViewQKB.UseCompatibleStateImageBehavior = false;
            this.listViewQKB.View = System.Windows.Forms.View.Details;
            this.listViewQKB.ItemActivate += new System.EventHandler(this.OnItemActivateQKB);
            this.listViewQKB.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChangedList);
            this.listViewQKB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpListViewQKB);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 113;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Directory";
            this.columnHeader2.Width = 169;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "QKBTreeIconMain16.ico");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select a Quality Knowledge Base and Locale(s):";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(413, 289);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.OnClickButtonCancel);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(332, 289);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "Open";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnClickButtonNext);
            // 
            // horizontalLineUserControl1
            // 
            this.horizontalLineUserControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.horizontalLineUserControl1.Location = new System.Drawing.Point(7, 277);
            this.horizontalLineUserControl1.Name = "horizontalLineUserControl1";
            this.horizontalLineUserControl1.Size = new System.Drawing.Size(484, 10);
            this.horizontalLineUserControl1.TabIndex = 2;
            this.horizontalLineUserControl1.TabStop = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(7, 46);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewQKB);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.checkBoxSelect);
            this.splitContainer1.Panel2.Controls.Add(this.listViewLocales);
            this.splitContainer1.Size = new System.Drawing.Size(481, 225);
            this.splitContainer1.SplitterDistance = 286;
            this.splitContainer1.TabIndex = 1;
            // 
            // checkBoxSelect
            // 
            this.checkBoxSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSelect.AutoSize = true;
            this.checkBoxSelect.Location = new System.Drawing.Point(3, 206);
            this.checkBoxSelect.Name = "checkBoxSelect";
            this.checkBoxSelect.Size = new System.Drawing.Size(120, 17);
            this.checkBoxSelect.TabIndex = 2;
            this.checkBoxSelect.Text = "Select / unselect all";
            this.checkBoxSelect.UseVisualStyleBackColor = true;
            this.checkBoxSelect.CheckedChanged += new System.EventHandler(this.OnCheckChangedSelectAll);
            // 
            // listViewLocales
            // 
            this.listViewLocales.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewLocales.CheckBoxes = true;
            this.listViewLocales.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4});
            this.listViewLocales.FullRowSelect = true;
            this.listViewLocales.HideSelection = false;
            this.listViewLocales.Location = new System.Drawing.Point(0, 0);
            this.listViewLocales.MultiSelect = false;
            this.listViewLocales.Name = "listViewLocales";
            this.listViewLocales.Size = new System.Drawing.Size(191, 202);
            this.listViewLocales.TabIndex = 1;
            this.listViewLocales.UseCompatibleStateImageBehavior = false;
            this.listViewLocales.View = System.Windows.Forms.View.Details;
            this.listViewLocales.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewLocales_ItemCheck);
            this.listViewLocales.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewLocales_ItemChecked);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Locale";
            this.columnHeader4.Width = 169;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 286);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "label2";
            this.label2.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(8, 302);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(159, 10);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Visible = false;
            // 
            // backgroundLoadLocales
            // 
            this.backgroundLoadLocales.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnDoWorkBackgroundLoadLocales);
            this.backgroundLoadLocales.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnRunWorkerCompletedBackgroundLoadLocales);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.OnTickTimer);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonReloadDisk});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(500, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonReloadDisk
            // 
            this.toolStripButtonReloadDisk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReloadDisk.Image = FendeVel.Controls.Properties.Resources.Loop;
            this.toolStripButtonReloadDisk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReloadDisk.Name = "toolStripButtonReloadDisk";
            this.toolStripButtonReloadDisk.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonReloadDisk.Text = "toolStripButtonReloadDisk";
            this.toolStripButtonReloadDisk.ToolTipText = "Reload the locale list from disk";
            this.toolStripButtonReloadDisk.Click += new System.EventHandler(this.OnClickToolStripButtonReloadFromDisk);
            // 
            // OpenQKBForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(500, 319);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.horizontalLineUserControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(206, 147);
            this.Name = "OpenQKBForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Open a QKB";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ListViewEx listViewQKB;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ImageList imageList1;
        private LineUserControl horizontalLineUserControl1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ListViewEx listViewLocales;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundLoadLocales;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.CheckBox checkBoxSelect;
        private System.Windows.Forms.ToolStripButton toolStripButtonReloadDisk;
    }
}
