/*
 * A wizard page where the user chooses the project's input type. OnWizardNext writes the choice
 * into the shared WizardInfo.InputType, which the later input-field page reads to decide how to
 * fill its lists. The Profile Report button's visibility is set from the constructor flag each
 * time the page activates.
 */
namespace FendeVel.Controls.Wizard
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class WizardInputTypePage : System.Windows.Forms.UserControl, IPropertyPage
	{
		WizardInfo wizInfo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton dataSourceButton;
		private System.Windows.Forms.RadioButton sqlQueryButton;
		private System.Windows.Forms.RadioButton textFileButton;
		private System.Windows.Forms.RadioButton fixedWidthFileButton;
		private System.Windows.Forms.RadioButton profileReportButton;
		bool bShowProfileReport = true;

		public WizardInputTypePage(WizardInfo WizardInfo, bool ShowProfileReport)
		{
			this.wizInfo = WizardInfo;
			this.bShowProfileReport = ShowProfileReport;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void OnSetActive()
		{
			if(this.bShowProfileReport == true)
			{
				this.profileReportButton.Visible = true;
			}
			else
			{
				this.profileReportButton.Visible = false;
			}
		}

		public int OnWizardBack()
		{
			return(0);
		}

		/// <summary>
		/// Returns 1 to 4 for data source, SQL query, text file and fixed-width file. These are the
		/// same codes that WizardInputFieldPage.OnWizardBack returns for those types.
		/// </summary>
		public int OnWizardNext()
		{
			if(this.dataSourceButton.Checked)
			{
				this.wizInfo.InputType = DataSourceType.DSN;

				return(1);
			}
			else if(this.sqlQueryButton.Checked)
			{
				this.wizInfo.InputType = DataSourceType.Query;

				return(2);
			}
			else if(this.textFileButton.Checked)
			{
				this.wizInfo.InputType = DataSourceType.TextFile;

				return(3);
			}
			else if(this.fixedWidthFileButton.Checked)
			{
				this.wizInfo.InputType = DataSourceType.FixedWidthFile;

				return(4);
			}

			// Reached when the profile report button or no button is checked. InputType is left
			// unchanged and 0 is returned.
			MessageBox.Show("This input type has not been implemented", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			return(0);
		}

		public bool OnWizardFinish()
		{
			return(true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		#endregion
	}
}
