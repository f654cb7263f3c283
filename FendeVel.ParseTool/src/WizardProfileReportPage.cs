/*
 * Lets the user choose a Profile report either by name or file path, or from a repository, and
 * writes the choice into WizardInfo when the wizard moves on. Load reads the UseVault setting from
 * the PROFVIEW section of the INI file, which decides whether the file browse button opens the
 * vault dialog or a standard open-file dialog; Load also preselects the default repository if one
 * exists. The browse handlers cache the resolved file name in reportName, and any edit of the name
 * box clears it, so OnWizardNext resolves a typed vault name itself when nothing cached remains.
 * WizardInfo must be set before browsing repositories or pressing Next, and BlueFusion before Next
 * in vault mode with a typed name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
    /// <summary>
    /// Wizard page for selecting a Profile report.
    /// </summary>
    public class WizardProfileReportPage : System.Windows.Forms.UserControl, IPropertyPage
    { 
		private WizardInfo wizInfo;
        /// <summary>
        /// Used only to get the QKB path when OnWizardNext resolves a typed vault name.
        /// </summary>
        protected FendeVel.Platform.BlueFusionEdit blueFusionHelper;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
        private Label selReposLabel;
		/// <summary>
		/// This is only a default; Load overwrites it from the INI setting.
		/// </summary>
		private bool useVault = true;
		/// <summary>
		/// Resolved file name of the chosen report; empty means it still has to be derived from
		/// fileTextBox.Text.
		/// </summary>
		private string reportName = "";
		private string reportItemName = "";
		/// <summary>
		/// Empty until Load finds a default repository or the user picks one, and OnWizardNext
		/// refuses the repository option while it is empty.
		/// </summary>
		private string reposName = "";
        /// <summary>
        /// Shared with OpenFromReposDlg, so the dialog and Load use the same administrator.
        /// </summary>
        private FendeVel.Platform.RepositoryAdministrator reposAdmin = new FendeVel.Platform.RepositoryAdministrator();
 
		public WizardProfileReportPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FendeVel.Platform.BlueFusionEdit BlueFusion
        {	 
			set {
				blueFusionHelper = value;;
			}
        }

        //----------------------------------------------------------------------------------

        #region IPropertyPage Members

        public void OnSetActive()
		{
        }

		public int OnWizardBack()
		{
			return (int) PageTypes.STANDARDIZE;
		}

		/// <summary>
		/// Validates whichever option is checked; each failure warns, focuses the relevant box and
		/// returns ERROR before wizInfo is touched.
		/// </summary>
		public int OnWizardNext()
        {
			if (fileOption.Checked)
            {
                if (fileTextBox.Text.Length == 0)
                {
                    MessageBox.Show("Please select a Profile report", Properties.Resources.AppTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    fileTextBox.Focus();
                    return (int) PageTypes.ERROR;
                }

                if (useVault == true)
                {
                    // reportName is empty when the text was typed or edited after browsing,
                    // because the TextChanged handler clears it. The typed item name is then
                    // converted to a file name against the QKB path, and an empty result means the
                    // name could not be resolved.
                    if (reportName.Length == 0)
                    {
                        // Get the qualified name entered by the user
                        reportName =
                            FendeVel.Platform.DFHelpers.ItemNameToFileName(
                                FendeVel.Platform.VaultItemTypes.VLT_PROFILE_REPORT, fileTextBox.Text,
                                blueFusionHelper.GetQKBPath());
                        if (reportName.Length == 0)
                        {
                            MessageBox.Show("Please enter a valid Profile report name", Properties.Resources.AppTitle,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            fileTextBox.Focus();
                            return (int) PageTypes.ERROR;
                        }
                    }
                }

                wizInfo.ReportType = 0; // File
                // Without the vault, the text box content is used as the path directly, and it is
                // checked only for being non-empty.
                if (useVault == true)
                    wizInfo.ReportName = reportName;
                else
                    wizInfo.ReportName = fileTextBox.Text;
            }
            else
            {
                // The report name is read from the text box, which the user may also type into,
                // while the repository must come from Load or the repository dialog.
                if (reposTextBox.Text.Length == 0)
                {
                    MessageBox.Show("Please select a Profile report", Properties.Resources.AppTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    reposTextBox.Focus();
                    return (int) PageTypes.ERROR;
                }

                if (reposName.Length == 0)
                {
                    MessageBox.Show("Please select a repository", Properties.Resources.AppTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    reposTextBox.Focus();
                    return (int) PageTypes.ERROR;
                }

                wizInfo.ReportType = 1; // Repository
                wizInfo.ReportName = reposTextBox.Text;
                wizInfo.ReposName = reposName;
            }

            return (int) PageTypes.PROFILEREPORT;  // Next page
		}

	    public bool OnWizardFinish() {
	        return (true);
	    }

        #endregion

		public WizardInfo WizardInfo 
		{ 
			set {
				wizInfo = value;
			}
		}

		//----------------------------------------------------------------------------------

		private void WizardProfileReportPage_Load(object sender, System.EventArgs e)
		{
            // Determine which reporting mechanism to use
			string useVaultValue = FendeVel.Platform.DFRegistryAccess.ReadIniFile("PROFVIEW", "UseVault");
			// A missing or empty setting and "1" both select the vault; any other value, such as
			// "0", selects the plain open-file dialog.
			if (useVaultValue.Length == 0 || 
			    useVaultValue == "1")
				useVault = true;
			else
				useVault = false;

            // Get the default repository
			string defaultReposName, defaultConnectionString;
			// If no default repository is found, reposName stays empty and the label keeps its
			// designer text until the user picks one.
			if (reposAdmin.GetDefaultRepository(out defaultReposName, out defaultConnectionString))
			{
				reposName = defaultReposName;
				selReposLabel.Text = "Repository:  " + reposName;
			}

            // Select the 'report file' radio button
            fileOption.Checked = true;
		}

		/// <summary>
		/// Both radio buttons report changes, so SetControlStates runs twice when the selection
		/// switches; its result depends only on fileOption.Checked.
		/// </summary>
		private void fileOption_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlStates();
		}

		private void reposOption_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlStates();
		}

		private void fileButton_Click(object sender, System.EventArgs e)
		{
			// The vault dialog starts at the VaultPath folder from the INI file and at the typed
			// item name if there is one; cancelling changes nothing.
			if (useVault == true)
			{
				dfgDialogsCOMLib.VaultDialog vaultDialog = new dfgDialogsCOMLib.VaultDialogClass();
				vaultDialog.RootFolder = FendeVel.Platform.DFRegistryAccess.ReadIniFile("Environment", "VaultPath");
				vaultDialog.MessageBoxTitle = "Profile Report";
				vaultDialog.HelpFileName = "dfU_Cstm_PDQE_13000.html";
				if (fileTextBox.Text.Length > 0) 
					vaultDialog.ItemName = fileTextBox.Text;
				if (!vaultDialog.ShowOpenDialog(dfgDialogsCOMLib.VaultItemTypes.vaultProfileReport))
					return;

				// Setting the text fires TextChanged, which clears reportName, so reportName must
				// be assigned after this line and not before it.
				fileTextBox.Text = vaultDialog.ItemName;
				reportName = vaultDialog.FileName;
				reportItemName = vaultDialog.ItemName;
            }
			else
			{
				// Get the name of the file from the user
				string filePath = fileTextBox.Text;
				// Forward slashes become backslashes so that the checks below see one separator
				// style.
				filePath = filePath.Replace('/', '\\');

                string fileName = filePath;
				string fileDir = "";
				// Text with a separator or a drive colon but no dot is taken as a directory. For
				// example, 'C:/reports' becomes 'C:\reports' and the dialog opens there with an
				// empty file name, while 'C:\reports\a.pfo' is passed as the file name with no
				// initial directory.
				if (filePath.IndexOfAny(new char[] {'\\', ':'}) != -1 &&
					filePath.IndexOf('.') == -1)
				{
					fileName = "";
					fileDir = filePath;
				}
				reportFileDialog.FileName = fileName;
				reportFileDialog.InitialDirectory = fileDir;
				if(reportFileDialog.ShowDialog() != DialogResult.OK)
					return;

				// An OK result with an empty file name leaves everything as it was.
				if (reportFileDialog.FileName.Length == 0)
					return;

				// Same ordering as the vault branch: reportName is set after the text so that the
				// TextChanged reset does not undo it.
				fileTextBox.Text = reportFileDialog.FileName;
				reportName = reportFileDialog.FileName;
				reportItemName = "";		
			}
		}

		private void reposButton_Click(object sender, System.EventArgs e)
		{
			// The dialog shares reposAdmin and reads ProfView from wizInfo, so WizardInfo must
			// already be set.
			OpenFromReposDlg fromRepos = new OpenFromReposDlg();
			fromRepos.ReposAdmin = reposAdmin;
			fromRepos.ProfView = wizInfo.ProfView;

			if (fromRepos.ShowDialog() != DialogResult.OK)
				return;

			// Only an OK result updates the repository, the report name and the label.
			reposName = fromRepos.RepositoryName; 
            reposTextBox.Text = fromRepos.ReportName;
			selReposLabel.Text = "Repository:  " + reposName;
		}

		private void fileTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Any edit, including the ones made by the browse handlers, invalidates the cached
			// file name.
			reportName = "";
		}

		/// <summary>
		/// Enables the controls of the checked option and disables the other group, including the
		/// repository label.
		/// </summary>
		private void SetControlStates()
		{
			if (fileOption.Checked == true)
			{
				// File
				fileLabel.Enabled = true;
				fileTextBox.Enabled = true;
				fileButton.Enabled = true;

				// Repository
				reposLabel.Enabled = false;
				reposTextBox.Enabled = false;
				reposButton.Enabled = false;
                selReposLabel.Enabled = false;
            }
			else
			{
				// File
				fileLabel.Enabled = false;
				fileTextBox.Enabled = false;
				fileButton.Enabled = false;

				// Repository
				reposLabel.Enabled = true;
				reposTextBox.Enabled = true;
				reposButton.Enabled = true;
                selReposLabel.Enabled = true;
            }
		}

        //----------------------------------------------------------------------------------

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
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
} // end
} // end namespace
