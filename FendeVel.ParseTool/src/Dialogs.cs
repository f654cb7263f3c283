/*
 * Two modal WinForms dialogs. ImportFieldInfoDlg collects import options: whether the first row
 * holds field names, whether to guess field types, how many rows to sample and a default STRING
 * length; it validates the numbers only when guessing is on. OpenFromReposDlg browses repositories
 * through a RepositoryAdministrator and a ProfileViewer, both of which must be set before the form
 * loads. Loading lists the repositories and auto-selects the default one, which connects and fills
 * the folder tree; the first folder is then selected and its subfolders and reports are listed.
 * The chosen repository and report path are read after OK, and the ProfileViewer is closed
 * whenever the form closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;


namespace FendeVel.ParseTool
{
	//*******************************************************************************************************************************************
	// get import options
	//*******************************************************************************************************************************************
	public class ImportFieldInfoDlg : Form
	{
		/// <summary>
		/// Never assigned in this class's InitializeComponent, so it stays null and Dispose skips
		/// it.
		/// </summary>
		private IContainer components;
		private CheckBox firstRowCheckBox;
		private CheckBox guessCheckBox;
		private TextBox rowsTextBox;
		private Label rowsLabel;
		private Label lengthLabel;
		private TextBox lengthTextBox;
		private Button okButton;
		private Button cancelButton;

		/// <summary>
		/// Returned through SampleRows and overwritten only by okButton_Click while guessing is on,
		/// so it stays 100 if guessing is off; a parsed value below 1 is still stored here even
		/// though the dialog stays open.
		/// </summary>
		private int sampleRows = 100;
		/// <summary>
		/// Same pattern as sampleRows: 255 until a guessing OK parses the length box, and an
		/// out-of-range parsed value is kept here while the dialog stays open.
		/// </summary>
		private int defaultLength = 255;

		//*****************************************************
		// constructor
		//*****************************************************
		public ImportFieldInfoDlg ()
		{ InitializeComponent(); }

		//*****************************************************
		// public properties
		//*****************************************************
		public bool HasHeaderRow
		{
			// Read live from the checkbox instead of copied at OK time, so it reflects whatever
			// state the box is in when the caller asks.
			get
			{ return firstRowCheckBox.Checked; }
		}

		/// <summary>
		/// Tells the caller whether SampleRows and DefaultLength were validated from user input or
		/// are still their field defaults.
		/// </summary>
		public bool GuessFieldTypes
		{
			get
			{ return guessCheckBox.Checked; }
		}

		/// <summary>
		/// Only meaningful when GuessFieldTypes is true; otherwise it is the initial 100.
		/// </summary>
		public int SampleRows
		{
			get
			{ return sampleRows; }
		}

		/// <summary>
		/// After an accepted OK with guessing on this lies in 1..255; otherwise it is the initial
		/// 255.
		/// </summary>
		public int DefaultLength
		{
			get
			{ return defaultLength; }
		}

		//*****************************************************
		// form event handlers
		//*****************************************************
		private void ImportFieldInfoDlg_Load (object sender, EventArgs e)
		{
			// Both checkboxes start unchecked (the designer never sets Checked), so the rows and
			// length inputs start disabled; guessCheckBox_CheckedChanged is the only place that
			// enables them.
			rowsLabel.Enabled = false;
			rowsTextBox.Enabled = false;

			lengthLabel.Enabled = false;
			lengthTextBox.Enabled = false;

			// With neither checkbox ticked this leaves OK disabled from the start.
			SetButtonState();
		}

		/// <summary>
		/// okButton's DialogResult is OK, so the form closes after this handler unless it resets
		/// DialogResult to None; with guessing off nothing is validated and the dialog just closes.
		/// </summary>
		private void okButton_Click (object sender, EventArgs e)
		{
			if (guessCheckBox.Checked)
			{
				// Shared by both parses, but a failed first parse returns early, so it is still
				// false when the length parse starts.
				bool error = false;

				// Int32.Parse throws on non-numeric text such as "abc" and on values beyond Int32
				// range, and the catch turns both into the error flag; "0" or "-5" parse fine and
				// are rejected by the range check below.
				try
				{ sampleRows = Int32.Parse(rowsTextBox.Text); }
				catch
				{ error = true; }

				// Ranges accepted: any positive Int32. Example: "100" passes, "0" fails,
				// "99999999999" overflows Parse and fails.
				if (error || (sampleRows < 1))
				{
					MessageBox.Show("Please enter an integer between 1 and 2147483647", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					rowsTextBox.Focus();
					// Cancels the close that okButton's DialogResult.OK would otherwise cause,
					// keeping the dialog open with focus on the bad box.
					DialogResult = DialogResult.None;
					return;
				}

				// Only reached when the rows value passed, so a failure here leaves sampleRows
				// holding the accepted row count.
				try
				{ defaultLength = Int32.Parse(lengthTextBox.Text); }
				catch
				{ error = true; }

				// Upper bound 255 matches the initial and pre-filled default. Example: "300"
				// parses to 300 and is rejected; "255" and "1" are accepted.
				if (error || (defaultLength < 1) || (defaultLength > 255))
				{
					MessageBox.Show("Please enter an integer between 1 and 255", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					lengthTextBox.Focus();
					DialogResult = DialogResult.None;
					return;
				}
			}
		}

		/// <summary>
		/// Ticking only the header checkbox is enough to enable OK.
		/// </summary>
		private void firstRowCheckBox_CheckedChanged (object sender, EventArgs e)
		{ SetButtonState(); }

		private void guessCheckBox_CheckedChanged (object sender, EventArgs e)
		{
			// Pre-fills the text boxes with 100 and 255, the same values as the field defaults, so
			// OK succeeds unchanged.
			if (guessCheckBox.Checked)
			{
				rowsLabel.Enabled = true;
				rowsTextBox.Enabled = true;
				rowsTextBox.Text = "100";

				lengthLabel.Enabled = true;
				lengthTextBox.Enabled = true;
				lengthTextBox.Text = "255";
			}
			else
			{
				// Clearing the boxes does not touch sampleRows or defaultLength; those change only
				// inside okButton_Click.
				rowsTextBox.Text = String.Empty;
				rowsLabel.Enabled = false;
				rowsTextBox.Enabled = false;

				lengthTextBox.Text = String.Empty;
				lengthLabel.Enabled = false;
				lengthTextBox.Enabled = false;
			}

			SetButtonState();
		}

		/// <summary>
		/// OK is enabled when at least one of the two options is ticked; with both unticked there
		/// is nothing to confirm.
		/// </summary>
		private void SetButtonState ()
		{
			if (firstRowCheckBox.Checked || guessCheckBox.Checked)
				okButton.Enabled = true;
			else
				okButton.Enabled = false;
		}

		#region Windows Form Designer generated code
		//***************************************************************
		// clean up resources
		//***************************************************************
		protected override void Dispose (bool disposing)
		{
			// Standard designer disposal; base.Dispose disposes the child controls added to
			// Controls.
			if (disposing && (components != null))
			{ components.Dispose(); }

			base.Dispose(disposing);
		}

		//***************************************************************
		// form designer stuff
		//***************************************************************
		private void InitializeComponent ()
		{
			// Builds and positions the controls and wires the CheckedChanged, Click and Load
			// handlers that drive the logic above.
			firstRowCheckBox = new System.Windows.Forms.CheckBox();
			guessCheckBox = new System.Windows.Forms.CheckBox();
			rowsTextBox = new System.Windows.Forms.TextBox();
			rowsLabel = new System.Windows.Forms.Label();
			lengthLabel = new System.Windows.Forms.Label();
			lengthTextBox = new System.Windows.Forms.TextBox();
			okButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			// Layout is suspended while properties are set and resumed once at the end so the form
			// lays out one time.
			SuspendLayout();
			//
			// firstRowCheckBox
			//
			firstRowCheckBox.AutoSize = true;
			firstRowCheckBox.Location = new System.Drawing.Point(12, 12);
			firstRowCheckBox.Name = "firstRowCheckBox";
			firstRowCheckBox.Size = new System.Drawing.Size(164, 17);
			firstRowCheckBox.TabIndex = 0;
			firstRowCheckBox.Text = "&First row contains field names";
			firstRowCheckBox.UseVisualStyleBackColor = true;
			firstRowCheckBox.CheckedChanged += new System.EventHandler(firstRowCheckBox_CheckedChanged);
			//
			// guessCheckBox
			//
			guessCheckBox.AutoSize = true;
			guessCheckBox.Location = new System.Drawing.Point(12, 41);
			guessCheckBox.Name = "guessCheckBox";
			guessCheckBox.Size = new System.Drawing.Size(242, 17);
			guessCheckBox.TabIndex = 1;
			guessCheckBox.Text = "&Guess field types and lengths from file content";
			guessCheckBox.UseVisualStyleBackColor = true;
			guessCheckBox.CheckedChanged += new System.EventHandler(guessCheckBox_CheckedChanged);
			//
			// rowsTextBox
			//
			rowsTextBox.Location = new System.Drawing.Point(196, 62);
			rowsTextBox.Name = "rowsTextBox";
			rowsTextBox.Size = new System.Drawing.Size(80, 20);
			rowsTextBox.TabIndex = 3;
			//
			// rowsLabel
			//
			rowsLabel.AutoSize = true;
			rowsLabel.Location = new System.Drawing.Point(28, 65);
			rowsLabel.Name = "rowsLabel";
			rowsLabel.Size = new System.Drawing.Size(132, 13);
			// Each label's TabIndex comes just before its text box, so the label's mnemonic (such
			// as Alt+N) moves focus to that text box.
			rowsLabel.TabIndex = 2;
			rowsLabel.Text = "&Number of rows to sample:";
			//
			// lengthLabel
			//
			lengthLabel.AutoSize = true;
			lengthLabel.Location = new System.Drawing.Point(28, 91);
			lengthLabel.Name = "lengthLabel";
			lengthLabel.Size = new System.Drawing.Size(162, 13);
			lengthLabel.TabIndex = 4;
			lengthLabel.Text = "&Default length for STRING fields:";
			//
			// lengthTextBox
			//
			lengthTextBox.Location = new System.Drawing.Point(196, 88);
			lengthTextBox.Name = "lengthTextBox";
			lengthTextBox.Size = new System.Drawing.Size(36, 20);
			lengthTextBox.TabIndex = 5;
			//
			// okButton
			//
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Location = new System.Drawing.Point(94, 134);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 6;
			okButton.Text = "OK";
			okButton.UseVisualStyleBackColor = true;
			// Together with DialogResult.OK on this button, a click closes the form as OK unless
			// okButton_Click sets DialogResult back to None.
			okButton.Click += new System.EventHandler(okButton_Click);
			//
			// cancelButton
			//
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(175, 134);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 7;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			//
			// ImportFieldInfoDlg
			//
			AcceptButton = okButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// With AcceptButton set to okButton just above, Enter runs the same validating click,
			// and Escape closes the form as Cancel.
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(344, 169);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			Controls.Add(lengthTextBox);
			Controls.Add(lengthLabel);
			Controls.Add(rowsLabel);
			Controls.Add(rowsTextBox);
			Controls.Add(guessCheckBox);
			Controls.Add(firstRowCheckBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ImportFieldInfoDlg";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Import Field Information";
			// Load runs before the form is first shown, which is when the dependent inputs are
			// disabled.
			Load += new System.EventHandler(ImportFieldInfoDlg_Load);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}

	//*******************************************************************************************************************************************
	// open a profile from a repository
	//*******************************************************************************************************************************************
	public class OpenFromReposDlg : Form
	{
		/// <summary>
		/// Created in InitializeComponent and passed to both ImageLists, so disposing it in Dispose
		/// releases them.
		/// </summary>
		private IContainer components;
		private Label reposLabel;
		private ComboBox reposComboBox;
		private Label reportLabel;
		private ComboBox folderComboBox;
		private Label folderLabel;
		private Button folderButton;
		private Label separator1;
		private ListView reportList;
		private TextBox nameTextBox;
		private Label nameLabel;
		private Button okButton;
		private Button cancelButton;
		/// <summary>
		/// Empty until Load adds the up-folder image at index 0, which folderButton.ImageIndex
		/// points to.
		/// </summary>
		private ImageList buttonImages;
		/// <summary>
		/// Load fills index 0 with the folder icon and index 1 with the report icon; reportList
		/// items use that ImageIndex as the marker telling folders from reports.
		/// </summary>
		private ImageList reportListImages;

		/// <summary>
		/// Must be set through ReposAdmin before the form loads, since Load calls GetRepositoryList
		/// on it without a null check.
		/// </summary>
		RepositoryAdministrator reposAdmin;
		/// <summary>
		/// Must be set through ProfView before loading; it serves every repository, folder and
		/// report query and is closed when the form closes.
		/// </summary>
		ProfileViewer profView;

		/// <summary>
		/// Both stay empty unless okButton_Click gets past its two guards.
		/// </summary>
		private string reposName = "";
		private string reportName = "";

		//*****************************************************
		// constructor
		//*****************************************************
		public OpenFromReposDlg ()
		{ InitializeComponent(); }

		//*****************************************************
		// public properties
		//*****************************************************
		public RepositoryAdministrator ReposAdmin
		{
			// Write-only: the dialog uses the object but never hands it back.
			set
			{ reposAdmin = value; }
		}

		public ProfileViewer ProfView
		{
			set
			{ profView = value; }
		}

		/// <summary>
		/// The repository combo box's text captured at OK time.
		/// </summary>
		public string RepositoryName
		{
			get
			{ return reposName; }
		}

		/// <summary>
		/// Built as folder FullPath, a slash, then the typed name. Example: FullPath "A/B" and name
		/// "R" give "A/B/R".
		/// </summary>
		public string ReportName
		{
			get
			{ return reportName; }
		}

		//*****************************************************
		// form event handlers
		//*****************************************************
		private void OpenFromReposDlg_Load (object sender, EventArgs e)
		{
			// Images are added at runtime, so the index assignment only works after this Add.
			buttonImages.Images.Add(Resources.upfolder);
			folderButton.ImageIndex = 0;

			// Order matters: folder must be index 0 and report index 1 to match the ImageIndex
			// checks in the list handlers.
			reportListImages.Images.Add(Resources.repos_folder);
			reportListImages.Images.Add(Resources.repos_report);

			// load repositories
			Cursor = Cursors.WaitCursor;
			string errMsg;
			List<ReposInfo> repositories = new List<ReposInfo>();

			// GetRepositoryList fills the list and reports failure with false plus a message; on
			// failure the early return leaves the combo empty and skips SetButtonState.
			if (!reposAdmin.GetRepositoryList(repositories, out errMsg))
			{
				Cursor = Cursors.Default;
				MessageBox.Show(errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else
			{
				ReposInfo defaultRepos = null;

				// If several repositories report IsDefault, the last one in the list wins.
				foreach (ReposInfo ri in repositories)
				{
					reposComboBox.Items.Add(ri);

					if (ri.IsDefault)
						defaultRepos = ri;
				}

				if (defaultRepos != null)
				{
					reposComboBox.SelectedItem = defaultRepos;
					// Setting SelectedItem in code does not raise SelectionChangeCommitted, which
					// fires only for user changes, so the handler is called directly to load the
					// folders.
					reposComboBox_SelectionChangeCommitted(null, null);
				}
			}

			Cursor = Cursors.Default;

			SetButtonState();
		}

		/// <summary>
		/// Runs however the dialog ends, OK or Cancel, so profView is closed before the caller
		/// reads the results.
		/// </summary>
		private void OpenFromReposDlg_FormClosed (object sender, FormClosedEventArgs e)
		{ profView.Close(); }

		/// <summary>
		/// Also invoked from reportList_DoubleClick with null arguments; each guard sets
		/// DialogResult to None so the OK button's automatic close is cancelled.
		/// </summary>
		private void okButton_Click (object sender, EventArgs e)
		{
			if (nameTextBox.Text.Length == 0)
			{
				DialogResult = DialogResult.None;
				return;
			}

			// With a DropDownList combo, Text is the display text of the selected repository.
			reposName = reposComboBox.Text;

			// The cast passes null through when nothing is selected, which the next check catches.
			FolderInfo folder = (FolderInfo) folderComboBox.SelectedItem;

			if (folder == null)
			{
				DialogResult = DialogResult.None;
				return;
			}

			// Joins with a literal "/"; see ReportName for a worked example.
			reportName = folder.FullPath + "/" + nameTextBox.Text;
		}

		/// <summary>
		/// Clears folders first so a failed connect or folder load leaves the folder combo empty
		/// rather than showing another repository's folders.
		/// </summary>
		private void reposComboBox_SelectionChangeCommitted (object sender, EventArgs e)
		{
			folderComboBox.Items.Clear();

			// SelectedIndex is -1 when no repository is chosen; there is nothing to connect to
			// then.
			if (reposComboBox.SelectedIndex == -1)
				return;

			Cursor = Cursors.WaitCursor;

			string errMsg;
			// LoadRepository is given this repository's Name and must succeed before any folder
			// query; on failure the folder combo stays empty.
			ReposInfo repos = (ReposInfo) reposComboBox.SelectedItem;

			// connect to repository
			if (!profView.LoadRepository(repos.Name, out errMsg))
			{
				Cursor = Cursors.Default;
				MessageBox.Show(errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// load list of folders
			List<FolderInfo> folders = new List<FolderInfo>();

			// If the connection succeeded but the folder list fails, profView is closed again
			// before returning.
			if (!profView.GetAllFolders(folders, out errMsg))
			{
				Cursor = Cursors.Default;
				MessageBox.Show(errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				profView.Close();
				return;
			}

			// Items are added in the order GetAllFolders returns them; DrawItem reads that order
			// as a tree in which the items after a folder with a greater Level are its
			// descendants.
			foreach (FolderInfo folder in folders)
			{ folderComboBox.Items.Add(folder); }

			Cursor = Cursors.Default;

			// Index 0 is selected automatically and its contents listed, again by a direct call
			// because a code selection raises no SelectionChangeCommitted.
			if (folders.Count > 0)
			{
				folderComboBox.SelectedIndex = 0;
				folderComboBox_SelectionChangeCommitted(null, null);
			}

			// The name box was cleared by the folder handler, so OK ends up disabled here.
			SetButtonState();
		}

		/// <summary>
		/// Clearing the name box raises TextChanged, which disables OK until a report is picked
		/// again.
		/// </summary>
		private void folderComboBox_SelectionChangeCommitted (object sender, EventArgs e)
		{
			reportList.Items.Clear();
			nameTextBox.Text = "";

			// Nothing is listed when no folder is selected.
			if (folderComboBox.SelectedIndex == -1)
				return;

			// Only the folder's ID is used for the queries; subfolders come back as plain names
			// and are mapped back to FolderInfo by name and ParentID in reportList_DoubleClick.
			FolderInfo selFolder = (FolderInfo) folderComboBox.SelectedItem;

			Cursor = Cursors.WaitCursor;
			string errMsg;

			// get folders
			List<string> subFolders = new List<string>();

			// On failure the list stays empty; on success the subfolder names are added first with
			// image 0.
			if (!profView.GetFoldersInFolder(selFolder.ID, subFolders, out errMsg))
			{
				Cursor = Cursors.Default;
				MessageBox.Show(errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else
			{
				foreach (string folder in subFolders)
				{ reportList.Items.Add(folder, 0); }
			}

			// get reports
			List<string> reportNames = new List<string>();

			// If this query fails, the subfolders already added remain in the list with no reports
			// after them.
			if (!profView.GetReportsInFolder(selFolder.ID, reportNames, out errMsg))
			{
				Cursor = Cursors.Default;
				MessageBox.Show(errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			else
			{
				// Reports are added after subfolders with image 1, which the selection and
				// double-click handlers test for.
				foreach (string report in reportNames)
				{ reportList.Items.Add(report, 1); }
			}

			Cursor = Cursors.Default;
		}

		/// <summary>
		/// Called for each item because the combo's DrawMode is OwnerDrawVariable.
		/// </summary>
		private void folderComboBox_MeasureItem (object sender, MeasureItemEventArgs e)
		{
			// item height and width are returned in device coordinates
			if (e.Index == -1)
				return;

			FolderInfo folder = (FolderInfo) folderComboBox.Items[e.Index];

			// The width covers the text, the indent and the 16-pixel icon.
			SizeF sf = e.Graphics.MeasureString(folder.Name, folderComboBox.Font);
			e.ItemWidth = (int) sf.Width;
			// Adds one 16-pixel slot per level plus one for the icon. Example: Level 2 with
			// 50-pixel text gives 50 + 3*16 = 98.
			e.ItemWidth += (folder.Level + 1) * 16;
			// Every row is a fixed 15 pixels tall; the connector lines below assume this height,
			// using Top + 8 as the row middle.
			e.ItemHeight = 15;
		}

		/// <summary>
		/// Paints one folder row: an indented icon and name in the open list, an unindented one in
		/// the closed box, plus dotted tree connectors in the list.
		/// </summary>
		private void folderComboBox_DrawItem (object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

			// Items are FolderInfo objects added by reposComboBox_SelectionChangeCommitted.
			FolderInfo folder = (FolderInfo) folderComboBox.Items[e.Index];

			// draw background
			e.DrawBackground();

			// draw folder icon
			Rectangle ir = new Rectangle(e.Bounds.Location, e.Bounds.Size);

			// need to indent for drop-down list
			if ((e.State & DrawItemState.ComboBoxEdit) == 0)
			{
				// Dropdown rows are indented by 16 pixels per level. Example: Level 2 puts the
				// icon at Left + 32 and the text at Left + 48.
				ir.Offset(folder.Level * 16, 0);

				// DrawIconUnstretched draws the icon at its own size, clipped to the rectangle,
				// starting at its top-left corner.
				e.Graphics.DrawIconUnstretched(Resources.repos_folder, ir);

				e.Graphics.DrawString(folder.Name, e.Font, new SolidBrush(e.ForeColor), (float) e.Bounds.Left + (folder.Level + 1) * 16, (float) e.Bounds.Top);
			}
			else
			{
				// The ComboBoxEdit state marks the closed combo's display area, where the selected
				// folder is drawn without indent: icon at Left, text at Left + 16.
				e.Graphics.DrawIconUnstretched(Resources.repos_folder, ir);

				e.Graphics.DrawString(folder.Name, e.Font, new SolidBrush(e.ForeColor), (float) e.Bounds.Left + 16, (float) e.Bounds.Top);
			}

			// draw connecting lines
			if ((e.State & DrawItemState.ComboBoxEdit) == 0 && folder.ID != 0)
			{
				// Connectors are drawn only in the open list and not for ID 0, the root; the pen
				// is disposed by the using block.
				using (Pen linePen = new Pen(SystemColors.ButtonShadow))
				{
					linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

					// Even-index rows start their lines one pixel lower; with 15-pixel rows this
					// shifts the dotted pattern on alternate rows.
					int topMargin = 0;

					if ((e.Index % 2) == 0)
						topMargin += 1;

					// For each outer column i from 1 to Level - 1, a vertical pass-through line is
					// drawn at x = (i - 1)*16 + 8, under the icon centre of a Level i - 1 folder,
					// if any later item has Level i.
					for (int i = 1; i < folder.Level; i++)
					{
						for (int k = e.Index + 1; k < folderComboBox.Items.Count; k++)
						{
							FolderInfo childFolder = (FolderInfo) folderComboBox.Items[k];

							if (childFolder.Level == i)
							{
								// The first later item at level i is enough, so the inner loop
								// stops there.
								e.Graphics.DrawLine(linePen, e.Bounds.Left + (i - 1) * 16 + 8, e.Bounds.Top + topMargin,
														e.Bounds.Left + (i - 1) * 16 + 8, e.Bounds.Bottom);
								break;
							}
						}
					}

					// look for a folder at the same level
					bool findFurtherSibling = false;

					// Scans the items below this one until the parent's subtree ends, meaning an
					// item with a lower Level, looking for a later sibling.
					for (int i = e.Index + 1; i < folderComboBox.Items.Count; i++)
					{
						FolderInfo nextFolder = (FolderInfo) folderComboBox.Items[i];

						if (nextFolder.Level < folder.Level)
							break;

						// A same-level item found before any shallower item is a later sibling.
						if (nextFolder.Level == folder.Level)
						{
							findFurtherSibling = true;
							break;
						}
					}

					// With a later sibling the line in this row's own column runs the full height;
					// without one it stops at the row middle (Top + 8), forming the corner of the
					// last child.
					if (findFurtherSibling)
					{
						e.Graphics.DrawLine(linePen, e.Bounds.Left + (folder.Level - 1) * 16 + 8, e.Bounds.Top + topMargin,
												e.Bounds.Left + (folder.Level - 1) * 16 + 8, e.Bounds.Bottom);
					}
					else
					{
						e.Graphics.DrawLine(linePen, e.Bounds.Left + (folder.Level - 1) * 16 + 8, e.Bounds.Top + topMargin,
											e.Bounds.Left + (folder.Level - 1) * 16 + 8, e.Bounds.Top + 8);
					}

					// A horizontal stub from x = (Level - 1)*16 + 8 to (Level - 1)*16 + 16 at the
					// row middle reaches the icon. Example: Level 1 runs from 8 to 16, where the
					// icon starts.
					e.Graphics.DrawLine(linePen, e.Bounds.Left + (folder.Level - 1) * 16 + 8, e.Bounds.Top + 8 + topMargin,
										e.Bounds.Left + (folder.Level - 1) * 16 + 16, e.Bounds.Top + 8 + topMargin);
				}
			}

			// draw focus box
			if ((e.State & DrawItemState.Focus) != 0)
				e.DrawFocusRectangle();
		}

		/// <summary>
		/// Moves up one level by selecting the parent folder and relisting it; it does nothing at
		/// the root (ID 0) or when no item has the parent's ID.
		/// </summary>
		private void folderButton_Click (object sender, EventArgs e)
		{
			if (folderComboBox.SelectedIndex == -1)
				return;

			FolderInfo selFolder = (FolderInfo) folderComboBox.SelectedItem;

			// if not root, select parent folder
			if (selFolder.ID != 0)
			{
				// Linear search for the item whose ID equals the selected folder's ParentID; the
				// first match wins.
				for (int i = 0; i < folderComboBox.Items.Count; i++)
				{
					FolderInfo folder = (FolderInfo) folderComboBox.Items[i];

					if (folder.ID == selFolder.ParentID)
					{
						folderComboBox.SelectedIndex = i;
						// Called directly because setting SelectedIndex in code raises no
						// SelectionChangeCommitted.
						folderComboBox_SelectionChangeCommitted(null, null);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Keeps the name box in step with the list: a report fills it, and a folder clears it,
		/// which disables OK through TextChanged.
		/// </summary>
		private void reportList_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (reportList.SelectedItems.Count == 0)
				return;

			// MultiSelect is false, so index 0 is the only selected item.
			ListViewItem item = reportList.SelectedItems[0];

			if (item.ImageIndex == 1) // report
				nameTextBox.Text = item.Text;
			else
				nameTextBox.Text = "";
		}

		/// <summary>
		/// Double-clicking a report accepts the dialog at once; double-clicking a folder opens that
		/// folder.
		/// </summary>
		private void reportList_DoubleClick (object sender, EventArgs e)
		{
			if (reportList.SelectedItems.Count == 0)
				return;

			ListViewItem item = reportList.SelectedItems[0];

			if (item.ImageIndex == 1) // report
			{
				nameTextBox.Text = item.Text;
				// Runs the same path-building and guards as the OK button, then DialogResult is
				// set to OK, which closes a modally shown form.
				okButton_Click(null, null);
				DialogResult = DialogResult.OK;
			}
			else // folder
			{
				// Subfolders in the list are plain names, so the matching FolderInfo is found as a
				// child of the current folder with the same Name; the first match wins.
				FolderInfo selFolder = (FolderInfo) folderComboBox.SelectedItem;

				for (int i = 0; i < folderComboBox.Items.Count; i++)
				{
					FolderInfo nextFolder = (FolderInfo) folderComboBox.Items[i];

					if ((nextFolder.ParentID == selFolder.ID) && (nextFolder.Name == item.Text))
					{
						folderComboBox.SelectedIndex = i;
						folderComboBox_SelectionChangeCommitted(null, null);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each change to the name, whether typed or set by the handlers, updates the OK button.
		/// </summary>
		private void nameTextBox_TextChanged (object sender, EventArgs e)
		{ SetButtonState(); }

		/// <summary>
		/// OK is enabled only while the name box holds text.
		/// </summary>
		private void SetButtonState ()
		{
			if (nameTextBox.Text.Length != 0)
				okButton.Enabled = true;
			else
				okButton.Enabled = false;
		}

		#region Windows Form Designer generated code
		//***************************************************************
		// clean up resources
		//***************************************************************
		protected override void Dispose (bool disposing)
		{
			// Disposing components releases the two ImageLists created with it.
			if (disposing && (components != null))
			{ components.Dispose(); }

			base.Dispose(disposing);
		}

		//***************************************************************
		// form designer stuff
		//***************************************************************
		private void InitializeComponent ()
		{
			// The container is created before the ImageLists so they register with it and are
			// released in Dispose.
			this.components = new System.ComponentModel.Container();
			this.reposLabel = new System.Windows.Forms.Label();
			this.reposComboBox = new System.Windows.Forms.ComboBox();
			this.reportLabel = new System.Windows.Forms.Label();
			this.folderComboBox = new System.Windows.Forms.ComboBox();
			this.folderLabel = new System.Windows.Forms.Label();
			this.folderButton = new System.Windows.Forms.Button();
			this.buttonImages = new System.Windows.Forms.ImageList(this.components);
			this.separator1 = new System.Windows.Forms.Label();
			this.reportList = new System.Windows.Forms.ListView();
			this.reportListImages = new System.Windows.Forms.ImageList(this.components);
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// reposLabel
			// 
			this.reposLabel.AutoSize = true;
			this.reposLabel.Location = new System.Drawing.Point(12, 15);
			this.reposLabel.Name = "reposLabel";
			this.reposLabel.Size = new System.Drawing.Size(60, 13);
			this.reposLabel.TabIndex = 0;
			this.reposLabel.Text = "&Repository:";
			// 
			// reposComboBox
			// 
			this.reposComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reposComboBox.FormattingEnabled = true;
			this.reposComboBox.Location = new System.Drawing.Point(78, 12);
			this.reposComboBox.Name = "reposComboBox";
			this.reposComboBox.Size = new System.Drawing.Size(200, 21);
			this.reposComboBox.TabIndex = 1;
			this.reposComboBox.SelectionChangeCommitted += new System.EventHandler(this.reposComboBox_SelectionChangeCommitted);
			// 
			// reportLabel
			// 
			this.reportLabel.AutoSize = true;
			this.reportLabel.Location = new System.Drawing.Point(12, 45);
			this.reportLabel.Name = "reportLabel";
			this.reportLabel.Size = new System.Drawing.Size(39, 13);
			this.reportLabel.TabIndex = 2;
			this.reportLabel.Text = "Report";
			// 
			// folderComboBox
			// 
			this.folderComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.folderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.folderComboBox.FormattingEnabled = true;
			this.folderComboBox.Location = new System.Drawing.Point(87, 70);
			this.folderComboBox.Name = "folderComboBox";
			this.folderComboBox.Size = new System.Drawing.Size(220, 21);
			this.folderComboBox.TabIndex = 5;
			this.folderComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.folderComboBox_DrawItem);
			this.folderComboBox.SelectionChangeCommitted += new System.EventHandler(this.folderComboBox_SelectionChangeCommitted);
			this.folderComboBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.folderComboBox_MeasureItem);
			// 
			// folderLabel
			// 
			this.folderLabel.AutoSize = true;
			this.folderLabel.Location = new System.Drawing.Point(22, 73);
			this.folderLabel.Name = "folderLabel";
			this.folderLabel.Size = new System.Drawing.Size(59, 13);
			this.folderLabel.TabIndex = 4;
			this.folderLabel.Text = "&Open from:";
			// 
			// folderButton
			// 
			this.folderButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.folderButton.ImageList = this.buttonImages;
			this.folderButton.Location = new System.Drawing.Point(313, 68);
			this.folderButton.Name = "folderButton";
			this.folderButton.Size = new System.Drawing.Size(24, 23);
			this.folderButton.TabIndex = 6;
			this.folderButton.UseVisualStyleBackColor = true;
			this.folderButton.Click += new System.EventHandler(this.folderButton_Click);
			// 
			// buttonImages
			// 
			this.buttonImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.buttonImages.ImageSize = new System.Drawing.Size(16, 16);
			this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// separator1
			// 
			this.separator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.separator1.Location = new System.Drawing.Point(57, 52);
			this.separator1.Name = "separator1";
			this.separator1.Size = new System.Drawing.Size(318, 2);
			this.separator1.TabIndex = 3;
			// 
			// reportList
			// 
			this.reportList.HideSelection = false;
			this.reportList.Location = new System.Drawing.Point(25, 97);
			// Single selection guarantees the SelectedItems[0] reads in the list handlers see the
			// only selected item.
			this.reportList.MultiSelect = false;
			this.reportList.Name = "reportList";
			this.reportList.Size = new System.Drawing.Size(350, 161);
			this.reportList.SmallImageList = this.reportListImages;
			this.reportList.TabIndex = 7;
			this.reportList.UseCompatibleStateImageBehavior = false;
			// List view with SmallImageList shows each name with its folder or report icon.
			this.reportList.View = System.Windows.Forms.View.List;
			this.reportList.DoubleClick += new System.EventHandler(this.reportList_DoubleClick);
			this.reportList.SelectedIndexChanged += new System.EventHandler(this.reportList_SelectedIndexChanged);
			// 
			// reportListImages
			// 
			this.reportListImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.reportListImages.ImageSize = new System.Drawing.Size(16, 16);
			this.reportListImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(99, 264);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(192, 20);
			this.nameTextBox.TabIndex = 9;
			this.nameTextBox.TextChanged += new System.EventHandler(this.nameTextBox_TextChanged);
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(22, 267);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(71, 13);
			this.nameLabel.TabIndex = 8;
			this.nameLabel.Text = "Report &name:";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(300, 264);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 10;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(300, 293);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 11;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// OpenFromReposDlg
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(387, 328);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.reportList);
			this.Controls.Add(this.separator1);
			this.Controls.Add(this.folderButton);
			this.Controls.Add(this.folderLabel);
			this.Controls.Add(this.folderComboBox);
			this.Controls.Add(this.reportLabel);
			this.Controls.Add(this.reposComboBox);
			this.Controls.Add(this.reposLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OpenFromReposDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Open From Repository";
			// The FormClosed wiring is what ties profView.Close to every way the dialog can end.
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OpenFromReposDlg_FormClosed);
			this.Load += new System.EventHandler(this.OpenFromReposDlg_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Windows Form Designer generated code
	}
}
