namespace FendeVel.ParseTool
{
    partial class WizardInputTypePage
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
            this.dataSourceButton = new System.Windows.Forms.RadioButton();
            this.sqlQueryButton = new System.Windows.Forms.RadioButton();
            this.textFileButton = new System.Windows.Forms.RadioButton();
            this.fixedWidthFileButton = new System.Windows.Forms.RadioButton();
            this.profileReportButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(190, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select a data input type for the project.";
            // 
            // dataSourceButton
            // 
            this.dataSourceButton.AutoSize = true;
            this.dataSourceButton.Location = new System.Drawing.Point(3, 32);
            this.dataSourceButton.Name = "dataSourceButton";
            this.dataSourceButton.Size = new System.Drawing.Size(85, 17);
            this.dataSourceButton.TabIndex = 1;
            this.dataSourceButton.TabStop = true;
            this.dataSourceButton.Text = "Data Source";
            this.dataSourceButton.UseVisualStyleBackColor = true;
            // 
            // sqlQueryButton
            // 
            this.sqlQueryButton.AutoSize = true;
            this.sqlQueryButton.Location = new System.Drawing.Point(3, 55);
            this.sqlQueryButton.Name = "sqlQueryButton";
            this.sqlQueryButton.Size = new System.Drawing.Size(77, 17);
            this.sqlQueryButton.TabIndex = 2;
            this.sqlQueryButton.TabStop = true;
            this.sqlQueryButton.Text = "SQL Query";
            this.sqlQueryButton.UseVisualStyleBackColor = true;
            // 
            // textFileButton
            // 
            this.textFileButton.AutoSize = true;
            this.textFileButton.Location = new System.Drawing.Point(3, 78);
            this.textFileButton.Name = "textFileButton";
            this.textFileButton.Size = new System.Drawing.Size(92, 17);
            this.textFileButton.TabIndex = 3;
            this.textFileButton.TabStop = true;
            this.textFileButton.Text = "Text File Input";
            this.textFileButton.UseVisualStyleBackColor = true;
            // 
            // fixedWidthFileButton
            // 
            this.fixedWidthFileButton.AutoSize = true;
            this.fixedWidthFileButton.Location = new System.Drawing.Point(3, 101);
            this.fixedWidthFileButton.Name = "fixedWidthFileButton";
            this.fixedWidthFileButton.Size = new System.Drawing.Size(127, 17);
            this.fixedWidthFileButton.TabIndex = 4;
            this.fixedWidthFileButton.TabStop = true;
            this.fixedWidthFileButton.Text = "Fixed Width File Input";
            this.fixedWidthFileButton.UseVisualStyleBackColor = true;
            // 
            // profileReportButton
            // 
            this.profileReportButton.AutoSize = true;
            this.profileReportButton.Location = new System.Drawing.Point(3, 124);
            this.profileReportButton.Name = "profileReportButton";
            this.profileReportButton.Size = new System.Drawing.Size(89, 17);
            this.profileReportButton.TabIndex = 7;
            this.profileReportButton.TabStop = true;
            this.profileReportButton.Text = "Profile Report";
            this.profileReportButton.UseVisualStyleBackColor = true;
            // 
            // WizardInputTypePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.profileReportButton);
            this.Controls.Add(this.fixedWidthFileButton);
            this.Controls.Add(this.textFileButton);
            this.Controls.Add(this.sqlQueryButton);
            this.Controls.Add(this.dataSourceButton);
            this.Controls.Add(this.label1);
            this.Name = "WizardInputTypePage";
            this.Size = new System.Drawing.Size(192, 197);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton dataSourceButton;
        private System.Windows.Forms.RadioButton sqlQueryButton;
        private System.Windows.Forms.RadioButton textFileButton;
        private System.Windows.Forms.RadioButton fixedWidthFileButton;
        private System.Windows.Forms.RadioButton profileReportButton;
    }
}
