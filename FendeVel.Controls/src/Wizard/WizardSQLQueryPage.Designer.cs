namespace FendeVel.Controls.Wizard
{
	partial class WizardSQLQueryPage
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			// 
			// titleLabel
			// 
			this.titleLabel.AutoSize = true;
			this.titleLabel.Location = new System.Drawing.Point(0, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(218, 13);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Select a data source and enter a SQL query.";
			// 
			// queryText
			// 
			this.queryText.AcceptsReturn = true;
			this.queryText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.queryText.Location = new System.Drawing.Point(3, 80);
			this.queryText.Multiline = true;
			this.queryText.Name = "queryText";
			this.queryText.Size = new System.Drawing.Size(455, 178);
			this.queryText.TabIndex = 7;
			this.queryText.WordWrap = false;
			// 
			// checkButton
			// 
			this.checkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.checkButton.Location = new System.Drawing.Point(238, 264);
			this.checkButton.Name = "checkButton";
			this.checkButton.Size = new System.Drawing.Size(90, 23);
			this.checkButton.TabIndex = 9;
			this.checkButton.Text = "&Check Syntax";
			this.checkButton.UseVisualStyleBackColor = true;
			this.checkButton.Click += new System.EventHandler(this.checkButton_Click);
			// 
			// queryLabel
			// 
			this.queryLabel.AutoSize = true;
			this.queryLabel.Location = new System.Drawing.Point(0, 64);
			this.queryLabel.Name = "queryLabel";
			this.queryLabel.Size = new System.Drawing.Size(38, 13);
			this.queryLabel.TabIndex = 6;
			this.queryLabel.Text = "&Query:";
			// 
			// builderButton
			// 
			this.builderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.builderButton.Location = new System.Drawing.Point(142, 264);
			this.builderButton.Name = "builderButton";
			this.builderButton.Size = new System.Drawing.Size(90, 23);
			this.builderButton.TabIndex = 8;
			this.builderButton.Text = "Query &Builder...";
			this.builderButton.UseVisualStyleBackColor = true;
			this.builderButton.Click += new System.EventHandler(this.builderButton_Click);
			// 
			// dataSourceList
			// 
			this.dataSourceList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataSourceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataSourceList.FormattingEnabled = true;
			this.dataSourceList.Location = new System.Drawing.Point(74, 32);
			this.dataSourceList.Name = "dataSourceList";
			this.dataSourceList.Size = new System.Drawing.Size(356, 21);
			this.dataSourceList.Sorted = true;
			this.dataSourceList.TabIndex = 2;
			this.dataSourceList.SelectionChangeCommitted += new System.EventHandler(this.dataSourceList_SelectionChangeCommitted);
			// 
			// dataSourceLabel
			// 
			this.dataSourceLabel.AutoSize = true;
			this.dataSourceLabel.Location = new System.Drawing.Point(0, 35);
			this.dataSourceLabel.Name = "dataSourceLabel";
			this.dataSourceLabel.Size = new System.Drawing.Size(68, 13);
			this.dataSourceLabel.TabIndex = 1;
			this.dataSourceLabel.Text = "&Data source:";
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.FlatAppearance.BorderSize = 0;
			this.refreshButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.refreshButton.Image = global::FendeVel.Controls.Properties.Resources.Refresh;
			this.refreshButton.Location = new System.Drawing.Point(436, 32);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(22, 23);
			this.refreshButton.TabIndex = 10;
			this.toolTip1.SetToolTip(this.refreshButton, "Refresh List");
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// WizardSQLQueryPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.refreshButton);
			this.Controls.Add(this.dataSourceLabel);
			this.Controls.Add(this.dataSourceList);
			this.Controls.Add(this.builderButton);
			this.Controls.Add(this.checkButton);
			this.Controls.Add(this.queryText);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.queryLabel);
			this.Name = "WizardSQLQueryPage";
			this.Size = new System.Drawing.Size(461, 321);
			this.Load += new System.EventHandler(this.WizardSQLQueryPage_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.TextBox queryText;
		private System.Windows.Forms.Button checkButton;
		private System.Windows.Forms.Label queryLabel;
		private System.Windows.Forms.Button builderButton;
		private System.Windows.Forms.ComboBox dataSourceList;
		private System.Windows.Forms.Label dataSourceLabel;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button refreshButton;
	}
}
