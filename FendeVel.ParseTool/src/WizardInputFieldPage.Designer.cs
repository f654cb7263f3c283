namespace FendeVel.ParseTool
{
    partial class WizardInputFieldPage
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
            this.label1 = new System.Windows.Forms.Label();
            this.fieldComboBox = new System.Windows.Forms.ComboBox();
            this.fieldLabel = new System.Windows.Forms.Label();
            this.schemaComboBox = new System.Windows.Forms.ComboBox();
            this.schemaLabel = new System.Windows.Forms.Label();
            this.tableLabel = new System.Windows.Forms.Label();
            this.tableComboBox = new System.Windows.Forms.ComboBox();
            this.fieldLabel2 = new System.Windows.Forms.Label();
            this.fieldComboBox2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select an input field.";
            // 
            // fieldComboBox
            // 
            this.fieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldComboBox.FormattingEnabled = true;
            this.fieldComboBox.Location = new System.Drawing.Point(67, 32);
            this.fieldComboBox.Name = "fieldComboBox";
            this.fieldComboBox.Size = new System.Drawing.Size(180, 21);
            this.fieldComboBox.Sorted = true;
            this.fieldComboBox.TabIndex = 2;
            this.fieldComboBox.SelectionChangeCommitted += new System.EventHandler(this.fieldComboBox_SelectionChangeCommitted);
            // 
            // fieldLabel
            // 
            this.fieldLabel.AutoSize = true;
            this.fieldLabel.Location = new System.Drawing.Point(0, 35);
            this.fieldLabel.Name = "fieldLabel";
            this.fieldLabel.Size = new System.Drawing.Size(61, 13);
            this.fieldLabel.TabIndex = 1;
            this.fieldLabel.Text = "&Field name:";
            // 
            // schemaComboBox
            // 
            this.schemaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schemaComboBox.FormattingEnabled = true;
            this.schemaComboBox.Location = new System.Drawing.Point(67, 59);
            this.schemaComboBox.Name = "schemaComboBox";
            this.schemaComboBox.Size = new System.Drawing.Size(180, 21);
            this.schemaComboBox.Sorted = true;
            this.schemaComboBox.TabIndex = 4;
            this.schemaComboBox.SelectionChangeCommitted += new System.EventHandler(this.schemaComboBox_SelectionChangeCommitted);
            // 
            // schemaLabel
            // 
            this.schemaLabel.AutoSize = true;
            this.schemaLabel.Location = new System.Drawing.Point(0, 62);
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.Size = new System.Drawing.Size(49, 13);
            this.schemaLabel.TabIndex = 3;
            this.schemaLabel.Text = "&Schema:";
            // 
            // tableLabel
            // 
            this.tableLabel.AutoSize = true;
            this.tableLabel.Location = new System.Drawing.Point(0, 89);
            this.tableLabel.Name = "tableLabel";
            this.tableLabel.Size = new System.Drawing.Size(37, 13);
            this.tableLabel.TabIndex = 5;
            this.tableLabel.Text = "&Table:";
            // 
            // tableComboBox
            // 
            this.tableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tableComboBox.FormattingEnabled = true;
            this.tableComboBox.Location = new System.Drawing.Point(67, 86);
            this.tableComboBox.Name = "tableComboBox";
            this.tableComboBox.Size = new System.Drawing.Size(180, 21);
            this.tableComboBox.Sorted = true;
            this.tableComboBox.TabIndex = 6;
            this.tableComboBox.SelectionChangeCommitted += new System.EventHandler(this.tableComboBox_SelectionChangeCommitted);
            // 
            // fieldLabel2
            // 
            this.fieldLabel2.AutoSize = true;
            this.fieldLabel2.Location = new System.Drawing.Point(0, 116);
            this.fieldLabel2.Name = "fieldLabel2";
            this.fieldLabel2.Size = new System.Drawing.Size(61, 13);
            this.fieldLabel2.TabIndex = 7;
            this.fieldLabel2.Text = "&Field name:";
            // 
            // fieldComboBox2
            // 
            this.fieldComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fieldComboBox2.FormattingEnabled = true;
            this.fieldComboBox2.Location = new System.Drawing.Point(67, 113);
            this.fieldComboBox2.Name = "fieldComboBox2";
            this.fieldComboBox2.Size = new System.Drawing.Size(180, 21);
            this.fieldComboBox2.Sorted = true;
            this.fieldComboBox2.TabIndex = 8;
            // 
            // WizardInputFieldPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fieldLabel2);
            this.Controls.Add(this.fieldComboBox2);
            this.Controls.Add(this.tableLabel);
            this.Controls.Add(this.tableComboBox);
            this.Controls.Add(this.schemaLabel);
            this.Controls.Add(this.schemaComboBox);
            this.Controls.Add(this.fieldLabel);
            this.Controls.Add(this.fieldComboBox);
            this.Controls.Add(this.label1);
            this.Name = "WizardInputFieldPage";
            this.Size = new System.Drawing.Size(251, 144);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox fieldComboBox;
        private System.Windows.Forms.Label fieldLabel;
        private System.Windows.Forms.ComboBox schemaComboBox;
        private System.Windows.Forms.Label schemaLabel;
        private System.Windows.Forms.Label tableLabel;
        private System.Windows.Forms.ComboBox tableComboBox;
        private System.Windows.Forms.Label fieldLabel2;
        private System.Windows.Forms.ComboBox fieldComboBox2;
    }
}
