/*
 * Lets the user pick a Profile report either as a file or by name from a repository, and on Next
 * copies the choice into the shared WizardInfo. The file can come from a vault dialog or an
 * ordinary open-file dialog, depending on the PROFVIEW UseVault setting. Load reads that setting
 * and the default repository, then checks the file option, whose CheckedChanged handler runs
 * SetControlStates so only the chosen group is enabled. The browse handlers fill the text boxes
 * and cache reportName and reposName. Editing the file text clears reportName, so OnWizardNext has
 * to re-derive it from the typed name.
 */
using System;
using System.Windows.Forms;
using dfgDialogsCOMLib;
using FendeVel.Platform;

namespace FendeVel.Controls.Wizard
{
	public partial class WizardProfileReportPage : UserControl, IPropertyPage
	{
		private WizardInfo wizInfo;
		private bool useVault = true;
		/// <summary>
		/// Resolved report file name. Empty means it must be derived from fileTextBox at Next.
		/// </summary>
		private string reportName = "";
		private string reportItemName = "";
		/// <summary>
		/// Repository set by the default lookup in Load or by reposButton. It must be non-empty for
		/// the repository option to pass Next.
		/// </summary>
		private string reposName = "";
		private RepositoryAdministrator reposAdmin = new RepositoryAdministrator();

		public WizardProfileReportPage(WizardInfo WizardInfo)
		{
			this.wizInfo = WizardInfo;

			InitializeComponent();
		}

		// IPropertyPage implementation

		public void OnSetActive()
		{
		}

		public int OnWizardBack()
		{
			return 7;
		}

		public int OnWizardNext()
		{
			if (fileOption.Checked == true)
			{
				// Check report name

				if (fileTextBox.Text.Length == 0)
				{
					MessageBox.Show("Please select a Profile report",
						"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					fileTextBox.Focus();
					// Each failed check returns 0 after its message and focus change; only the
					// fully validated path reaches the return of 1.
					return 0;
				}

				// With the vault, a name typed by hand has no cached file name, so it is converted
				// here. An empty result counts as an invalid name.
				if (useVault == true && reportName.Length == 0)
				{
					reportName = FendeVel.Platform.DFHelpers.ItemNameToFileName(
						FendeVel.Platform.VaultItemTypes.ProfileReport, fileTextBox.Text, "");

					if (reportName.Length == 0)
					{
						MessageBox.Show("Please enter a valid Profile report name",
							"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						fileTextBox.Focus();
						return 0;
					}
				}

				wizInfo.ReportType = 0;	// Report file

				if (useVault == true)
				{
					wizInfo.ReportName = reportName;
				}
				else
				{
					wizInfo.ReportName = fileTextBox.Text;
				}
			}
			else
			{
				// Check repository name

				if (reposTextBox.Text.Length == 0)
				{
					MessageBox.Show("Please select a Profile report",
						"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					reposTextBox.Focus();
					return 0;
				}

				if (reposName.Length == 0)
				{
					MessageBox.Show("Please select a repository",
						"", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					reposTextBox.Focus();
					return 0;
				}

				wizInfo.ReportType = 1;	// File from repository
				wizInfo.ReportName = reposTextBox.Text;
				wizInfo.ReposName = reposName;
			}

			return 1;
		}

		public bool OnWizardFinish()
		{
			return true;
		}

		private void WizardProfileReportPage_Load(object sender, EventArgs e)
		{
			// Get vault type

			string s = DFRegistryAccess.ReadIniFile("PROFVIEW", "UseVault");

			// A missing setting or "1" enables the vault; any other value, such as "0", selects
			// the plain file dialog.
			if (s.Length == 0 || s == "1")
			{
				useVault = true;
			}
			else
			{
				useVault = false;
			}

			// Get default repository

			string defaultRepos;
			string platformLocale;

			// If no default repository is found, reposName stays empty, and the repository option
			// cannot pass Next until one is picked with reposButton.
			if (reposAdmin.GetDefaultRepository(out defaultRepos,
				out platformLocale) == true)
			{
			  reposName = defaultRepos;
				selReposLabel.Text = "Repository:  " + reposName;
			}

			// Default is report file

			fileOption.Checked = true;
		}

		private void fileOption_CheckedChanged(object sender, EventArgs e)
		{
			SetControlStates();
		}

		private void reposOption_CheckedChanged(object sender, EventArgs e)
		{
			SetControlStates();
		}

		private void fileButton_Click(object sender, EventArgs e)
		{
			if (useVault == true)
			{
				VaultDialog profVaultDialog = new VaultDialog();

				profVaultDialog.RootFolder = DFRegistryAccess.ReadIniFile(
					"Environment", "VaultPath");

				profVaultDialog.MessageBoxTitle = "Profile Report";

				if (fileTextBox.Text.Length > 0)
				{
					profVaultDialog.ItemName = fileTextBox.Text;
				}

				if (profVaultDialog.ShowOpenDialog(
					dfgDialogsCOMLib.VaultItemTypes.vaultProfileReport) == false)
				{
					return;
				}

				// Text is set before reportName because setting Text can fire
				// fileTextBox_TextChanged, which clears reportName.
				fileTextBox.Text = profVaultDialog.ItemName;
				reportName = profVaultDialog.FileName;
				reportItemName = profVaultDialog.ItemName;
			}
			else
			{
				string s1 = fileTextBox.Text;
				s1 = s1.Replace('/', '\\');
				string s3 = s1;
				string s2 = "";

				// Text with a backslash or drive colon but no dot is taken as a folder. For
				// example, "C:/reports" becomes "C:\reports" and opens as InitialDirectory with no
				// file name, while "C:\reports\a.pfo" is passed as the file name.
				if (s1.IndexOfAny(new char[] { '\\', ':' }) != -1 &&
					s1.IndexOf('.') == -1)
				{
					s3 = "";
					s2 = s1;
				}

				reportFileDialog.FileName = s3;
				reportFileDialog.InitialDirectory = s2;

				if (reportFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				if (reportFileDialog.FileName.Length == 0)
				{
					return;
				}

				fileTextBox.Text = reportFileDialog.FileName;

				reportName = reportFileDialog.FileName;
				reportItemName = "";
			}
		}

		private void reposButton_Click(object sender, EventArgs e)
		{
			OpenFromReposDlg dlg = new OpenFromReposDlg();

			dlg.ReposAdmin = reposAdmin;
			dlg.ProfView = wizInfo.ProfView;

			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			reposName = dlg.RepositoryName;
			reposTextBox.Text = dlg.ReportName;

			selReposLabel.Text = "Repository:  " + reposName;
		}

		private void fileTextBox_TextChanged(object sender, EventArgs e)
		{
			this.reportName = "";
		}

		private void SetControlStates()
		{
			if (fileOption.Checked == true)
			{
				fileLabel.Enabled = true;
				fileTextBox.Enabled = true;
				fileButton.Enabled = true;

				reposLabel.Enabled = false;
				reposTextBox.Enabled = false;
				reposButton.Enabled = false;
				selReposLabel.Enabled = false;
			}
			else
			{
				reposLabel.Enabled = true;
				reposTextBox.Enabled = true;
				reposButton.Enabled = true;
				selReposLabel.Enabled = true;

				fileLabel.Enabled = false;
				fileTextBox.Enabled = false;
				fileButton.Enabled = false;
			}
		}
	}
}
