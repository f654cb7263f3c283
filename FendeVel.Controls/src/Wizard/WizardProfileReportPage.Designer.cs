namespace FendeVel.Controls.Wizard {
    partial class WizardProfileReportPage {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mainLabel = new System.Windows.Forms.Label();
            this.fileOption = new System.Windows.Forms.RadioButton();
            this.reposOption = new System.Windows.Forms.RadioButton();
            this.fileLabel = new System.Windows.Forms.Label();
            this.separator1 = new System.Windows.Forms.Label();
            this.separator2 = new System.Windows.Forms.Label();
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.fileButton = new System.Windows.Forms.Button();
            this.reposLabel = new System.Windows.Forms.Label();
            this.reposTextBox = new System.Windows.Forms.TextBox();
            this.reposButton = new System.Windows.Forms.Button();
            this.reportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.selReposLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainLabel
            // 
            this.mainLabel.AutoSize = true;
            this.mainLabel.Location = new System.Drawing.Point(0, 0);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(111, 13);
            this.mainLabel.TabIndex = 0;
            this.mainLabel.Text = "Select a Profile report.";
            // 
            // fileOption
            // 
            this.fileOption.AutoSize = true;
            this.fileOption.Location = new System.Drawing.Point(3, 32);
            this.fileOption.Name = "fileOption";
            this.fileOption.Size = new System.Drawing.Size(73, 17);
            this.fileOption.TabIndex = 1;
            this.fileOption.TabStop = true;
            this.fileOption.Text = "Report file";
            this.fileOption.UseVisualStyleBackColor = true;
            this.fileOption.CheckedChanged += new System.EventHandler(this.fileOption_CheckedChanged);
            // 
            // reposOption
            // 
            this.reposOption.AutoSize = true;
            this.reposOption.Location = new System.Drawing.Point(3, 90);
            this.reposOption.Name = "reposOption";
            this.reposOption.Size = new System.Drawing.Size(75, 17);
            this.reposOption.TabIndex = 2;
            this.reposOption.TabStop = true;
            this.reposOption.Text = "Repository";
            this.reposOption.UseVisualStyleBackColor = true;
            this.reposOption.CheckedChanged += new System.EventHandler(this.reposOption_CheckedChanged);
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(12, 58);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(38, 13);
            this.fileLabel.TabIndex = 4;
            this.fileLabel.Text = "&Name:";
            // 
            // separator1
            // 
            this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator1.Location = new System.Drawing.Point(82, 41);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(291, 2);
            this.separator1.TabIndex = 3;
            // 
            // separator2
            // 
            this.separator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.separator2.Location = new System.Drawing.Point(82, 99);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(289, 2);
            this.separator2.TabIndex = 7;
            // 
            // fileTextBox
            // 
            this.fileTextBox.Location = new System.Drawing.Point(89, 55);
            this.fileTextBox.Name = "fileTextBox";
            this.fileTextBox.Size = new System.Drawing.Size(250, 20);
            this.fileTextBox.TabIndex = 5;
            this.fileTextBox.TextChanged += new System.EventHandler(this.fileTextBox_TextChanged);
            // 
            // fileButton
            // 
            this.fileButton.Location = new System.Drawing.Point(342, 53);
            this.fileButton.Name = "fileButton";
            this.fileButton.Size = new System.Drawing.Size(24, 23);
            this.fileButton.TabIndex = 6;
            this.fileButton.Text = "...";
            this.fileButton.UseVisualStyleBackColor = true;
            this.fileButton.Click += new System.EventHandler(this.fileButton_Click);
            // 
            // reposLabel
            // 
            this.reposLabel.AutoSize = true;
            this.reposLabel.Location = new System.Drawing.Point(12, 116);
            this.reposLabel.Name = "reposLabel";
            this.reposLabel.Size = new System.Drawing.Size(71, 13);
            this.reposLabel.TabIndex = 8;
            this.reposLabel.Text = "&Report name:";
            // 
            // reposTextBox
            // 
            this.reposTextBox.Location = new System.Drawing.Point(89, 113);
            this.reposTextBox.Name = "reposTextBox";
            this.reposTextBox.Size = new System.Drawing.Size(250, 20);
            this.reposTextBox.TabIndex = 9;
            // 
            // reposButton
            // 
            this.reposButton.Location = new System.Drawing.Point(342, 111);
            this.reposButton.Name = "reposButton";
            this.reposButton.Size = new System.Drawing.Size(24, 23);
            this.reposButton.TabIndex = 10;
            this.reposButton.Text = "...";
            this.reposButton.UseVisualStyleBackColor = true;
            this.reposButton.Click += new System.EventHandler(this.reposButton_Click);
            // 
            // reportFileDialog
            // 
            this.reportFileDialog.DefaultExt = "pfo";
            this.reportFileDialog.Filter = "Report Files (*.pfo)|*.pfo|All Files (*.*)|*.*";
            // 
            // selReposLabel
            // 
            this.selReposLabel.AutoEllipsis = true;
            this.selReposLabel.Location = new System.Drawing.Point(86, 136);
            this.selReposLabel.Name = "selReposLabel";
            this.selReposLabel.Size = new System.Drawing.Size(287, 13);
            this.selReposLabel.TabIndex = 11;
            this.selReposLabel.Text = "Repository:";
            // 
            // WizardProfileReportPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.selReposLabel);
            this.Controls.Add(this.reposButton);
            this.Controls.Add(this.reposTextBox);
            this.Controls.Add(this.reposLabel);
            this.Controls.Add(this.fileButton);
            this.Controls.Add(this.fileTextBox);
            this.Controls.Add(this.separator2);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.reposOption);
            this.Controls.Add(this.fileOption);
            this.Controls.Add(this.mainLabel);
            this.Name = "WizardProfileReportPage";
            this.Size = new System.Drawing.Size(376, 166);
            this.Load += new System.EventHandler(this.WizardProfileReportPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.RadioButton fileOption;
        private System.Windows.Forms.RadioButton reposOption;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.Label separator1;
        private System.Windows.Forms.Label separator2;
        private System.Windows.Forms.TextBox fileTextBox;
        private System.Windows.Forms.Button fileButton;
        private System.Windows.Forms.Label reposLabel;
        private System.Windows.Forms.TextBox reposTextBox;
        private System.Windows.Forms.Button reposButton;
        private System.Windows.Forms.OpenFileDialog reportFileDialog;
        private System.Windows.Forms.Label selReposLabel;
    }
}
