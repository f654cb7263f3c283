namespace FendeVel.ParseTool
{
    partial class ChooseLibraryDlg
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
            this.radioExisting = new System.Windows.Forms.RadioButton();
            this.radioNewFile = new System.Windows.Forms.RadioButton();
            this.comboBoxExisting = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxStop = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.ShowIcon = false;
            // 
            // radioExisting
            // 
            this.radioExisting.AutoSize = true;
            this.radioExisting.Location = new System.Drawing.Point(9, 8);
            this.radioExisting.Name = "radioExisting";
            this.radioExisting.Size = new System.Drawing.Size(98, 17);
            this.radioExisting.TabIndex = 0;
            this.radioExisting.TabStop = true;
            this.radioExisting.Text = "Add existing file";
            this.radioExisting.UseVisualStyleBackColor = true;
            this.radioExisting.CheckedChanged += new System.EventHandler(this.radioExisting_CheckedChanged);
            // 
            // radioNewFile
            // 
            this.radioNewFile.AutoSize = true;
            this.radioNewFile.Location = new System.Drawing.Point(9, 68);
            this.radioNewFile.Name = "radioNewFile";
            this.radioNewFile.Size = new System.Drawing.Size(95, 17);
            this.radioNewFile.TabIndex = 1;
            this.radioNewFile.TabStop = true;
            this.radioNewFile.Text = "Create new file";
            this.radioNewFile.UseVisualStyleBackColor = true;
            this.radioNewFile.CheckedChanged += new System.EventHandler(this.radioNewFile_CheckedChanged);
            // 
            // comboBoxExisting
            // 
            this.comboBoxExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExisting.FormattingEnabled = true;
            this.comboBoxExisting.Location = new System.Drawing.Point(9, 32);
            this.comboBoxExisting.Name = "comboBoxExisting";
            this.comboBoxExisting.Size = new System.Drawing.Size(242, 21);
            this.comboBoxExisting.TabIndex = 2;
            this.comboBoxExisting.SelectedIndexChanged += new System.EventHandler(this.comboBoxExisting_SelectedIndexChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(67, 162);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(148, 162);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxStop
            // 
            this.checkBoxStop.AutoSize = true;
            this.checkBoxStop.Location = new System.Drawing.Point(17, 129);
            this.checkBoxStop.Name = "checkBoxStop";
            this.checkBoxStop.Size = new System.Drawing.Size(214, 17);
            this.checkBoxStop.TabIndex = 5;
            this.checkBoxStop.Text = "Stop processing vocabs if word is found";
            this.checkBoxStop.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.comboBoxExisting);
            this.panel1.Controls.Add(this.radioNewFile);
            this.panel1.Controls.Add(this.radioExisting);
            this.panel1.Location = new System.Drawing.Point(17, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 94);
            this.panel1.TabIndex = 6;
            // 
            // ChooseLibraryDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 197);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.checkBoxStop);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "ChooseLibraryDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChooseLibraryDlg";
            this.Load += new System.EventHandler(this.ChooseLibraryDlg_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioExisting;
        private System.Windows.Forms.RadioButton radioNewFile;
        private System.Windows.Forms.ComboBox comboBoxExisting;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxStop;
        private System.Windows.Forms.Panel panel1;
    }
}
