/*
 * Edits the regex libraries attached to a parse definition, keeping the list view of libraries and
 * the list of rules for the selected library in step with a shared helper that holds one slot of
 * library data per row index. Row adds, deletes and moves are applied to the list view and then to
 * the helper at the same index, so row i always matches helper slot i. Selecting a row loads that
 * library's rules into RegexList, and each rule edit, delete or drag rewrites every rule back into
 * the selected library. Saving checks the file format, writes the rules, saves the file and marks
 * the QKB for reload. DataChanged and RegexChanged tell the owner about edits.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
	public class RegexlibEditor : QKBFileEditorBase
	{
		/// <summary>
		/// Becomes true after any successful save in FileSave, so the owner knows saved regexlib
		/// files must be read again; only the owner clears it, through the setter.
		/// </summary>
		private bool needQKBReload = false;

		public RegexlibEditor()
		{
		}

		#region public properties
		/// <summary>
		/// Raised through SetDataChanged after any edit to the library list or to its rules, so the
		/// owner can mark the project as modified.
		/// </summary>
		public event EventHandler DataChanged;

		/// <summary>
		/// Raised when the set of libraries or the regex or substitution text of a rule changes;
		/// edits that change only the notes do not raise it.
		/// </summary>
		public event EventHandler RegexChanged;

		/// <summary>
		/// Stores the helper that every load, edit and save call in this class goes through; it
		/// must be set before Initialize or any handler runs.
		/// </summary>
		public BlueFusionEdit BlueFusion
		{
			set
			{
				this.blueFusionHelper = value;
			}
		}

		/// <summary>
		/// Supplies the form whose list views, buttons and menu items this editor drives; it must
		/// be set before Initialize.
		/// </summary>
		public ParseToolForm MainForm
		{
			set
			{
				this.mainForm = value;
			}
		}

		/// <summary>
		/// Message from the most recent failed helper call; a later success does not clear it.
		/// </summary>
		public string LastError
		{
			get
			{
				return this.lastError;
			}
		}

		public bool NeedQKBReload
		{
			get
			{
				return this.needQKBReload;
			}
			set
			{
				this.needQKBReload = value;
			}
		}

		/// <summary>
		/// True only when no library row reports itself dirty; the loop stops at the first dirty
		/// one, so on an empty list the result is true.
		/// </summary>
		public bool DataWritten
		{
			get
			{
				bool changed = false;
				for (int i = 0; i < this.mainForm.listViewRegexlibs.Items.Count; ++i)
				{
					// The flag is passed by ref and is never reset inside the loop, so once set it
					// ends the scan at once.
					this.blueFusionHelper.RegexlibIsDirty(i, ref changed);
					if (changed)
						return false;
				}
				return true;
			}
		}
		#endregion public properties

		/// <summary>
		/// Hooks the library list buttons, the rule menu items and the rule list mouse and drag
		/// events to this editor; call it once, after MainForm and BlueFusion are set, because each
		/// call adds another subscription.
		/// </summary>
		public void Initialize()
		{
			// Regexlib List
			this.mainForm.listViewRegexlibs.SelectedIndexChanged += new EventHandler(this.RegexlibList_Selected);
			this.mainForm.buttonAddRgx.Click += new EventHandler(this.RegexlibListAddButton_Click);
			this.mainForm.buttonChangeRgx.Click += new EventHandler(this.RegexlibListChangeButton_Click);
			this.mainForm.buttonDeleteRgx.Click += new EventHandler(this.RegexlibListDeleteButton_Click);
			this.mainForm.buttonUpRgx.Click += new EventHandler(this.RegexlibListUpButton_Click);
			this.mainForm.buttonDownRgx.Click += new EventHandler(this.RegexlibListDownButton_Click);
			this.mainForm.buttonSaveRgx.Click += new EventHandler(this.RegexlibListSaveButton_Click);
			// Expression List
			this.mainForm.RegexlibAddExpressionMenuItem.Click += this.RegexlibAddExpressionMenuItem_Click;
			this.mainForm.RegexlibEditExpressionMenuItem.Click += this.RegexlibEditExpressionMenuItem_Click;
			this.mainForm.RegexlibDeleteExpressionMenuItem.Click += this.RegexlibDeleteExpressionMenuItem_Click;
			this.mainForm.RegexList.SelectedIndexChanged += this.RegexList_SelectedIndexChanged;
			this.mainForm.RegexList.MouseClick += this.RegexList_MouseClick;
			this.mainForm.RegexList.MouseDoubleClick += this.RegexList_MouseDoubleClick;
			this.mainForm.RegexList.ItemDrag += this.RegexList_ItemDrag;
			this.mainForm.RegexList.DragEnter += this.RegexList_DragEnter;
			this.mainForm.RegexList.DragLeave += this.RegexList_DragLeave;
			this.mainForm.RegexList.DragOver += this.RegexList_DragOver;
			this.mainForm.RegexList.DragDrop += this.RegexList_DragDrop;
		}

		/// <summary>
		/// Leaves a fresh project with the list buttons disabled and the rule menu items matching
		/// the empty selection.
		/// </summary>
		public void RegexlibForNewProject()
        {
            this.mainForm.SetRegexlibsListButtonState(false);
			this.SetEditMenuState();
		}

		/// <summary>
		/// Rebuilds the library list from the parse definition: it reads the count, then for each
		/// index fetches the file name, shows its description as a row, and registers the file in
		/// helper slot i so rows and slots line up. Any failing call shows a warning, records
		/// lastError and stops, which leaves only the rows added so far.
		/// </summary>
		public void LoadRegexlibsFromDefinition()
		{
			VaultAccess v = new VaultAccess();

			string filename = "";
			string filedesc = "";
			uint count = 0;
			string lastError = null;
			bool success = this.blueFusionHelper.GetParseDefinitionNormalRegexlibCount(ref count, ref lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while getting the " + "Parse Definition's normalization regexlibs:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return;
			}

			// Clearing only after the count is read means a failure to get the count leaves the
			// current list as it was.
			this.mainForm.listViewRegexlibs.Items.Clear();

			for (uint i = 0; i < count; ++i)
			{
				filename = "";
				success = this.blueFusionHelper.GetParseDefinitionNormalRegexlib(i, true, ref filename, ref lastError);
				if (!success)
				{
					MessageBox.Show("An error occurred while getting the " + "Parse Definition's normalization regexlibs:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.lastError = lastError;
					return;
				}

				filedesc = v.GetQKBFileDesc(filename, this.blueFusionHelper);
				string longname = v.GetQKBFileLongDesc(filename, this.blueFusionHelper);
				this.mainForm.listViewRegexlibs.Items.Add(filedesc);

				string fileShortName = Path.GetDirectoryName(filename);
				// Binds row i to its file in the helper; later calls that pass this row index
				// reach this file.
				success = this.blueFusionHelper.SetRegexlibLibraryInfo((int)i, filename, out lastError);
				if (!success)
				{
					MessageBox.Show("An error occurred while setting the" + " regexlib library info:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.lastError = lastError;
					return;
				}
			}

			// Selecting the first row raises SelectedIndexChanged, which loads that library's
			// rules into RegexList.
			if (count > 0)
				this.mainForm.listViewRegexlibs.SelectedIndices.Add(0);

			this.mainForm.SetRegexlibsListButtonState(false);
			this.mainForm.listViewRegexlibs.Focus();
		}

		/// <summary>
		/// Writes the list back into the definition by removing every library and adding each row
		/// index in list order, so the order of rows becomes the order in the definition. A failure
		/// midway leaves the definition with only the rows added before it.
		/// </summary>
		public void SetRegexlibsToDefinition()
		{
			string lastError;
			bool success = this.blueFusionHelper.RemoveAllParseDefinitionNormalRegexlib(out lastError);
			if(!success)
			{
				MessageBox.Show("An error occurred while setting the " + "Parse Definition's normalization regexlibs:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return;
			}

			for (int i = 0; i < this.mainForm.listViewRegexlibs.Items.Count; ++i)
			{
				success = this.blueFusionHelper.AddParseDefinitionNormalRegexlib(i, ref lastError);
				if (!success)
				{
					MessageBox.Show("An error occurred while setting the " + "Parse Definition's normalization regexlibs:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.lastError = lastError;
					return;
				}
			}
		}

		/// <summary>
		/// Always deletes slot 0, because each delete shifts the remaining slots down; the count is
		/// read from the list view, which is only cleared after the loop, so the loop runs once per
		/// row.
		/// </summary>
		public void AllClose()
		{
			string lastError;
			for (int i = 0; i < this.mainForm.listViewRegexlibs.Items.Count; ++i)
				this.blueFusionHelper.DeleteRegexlibLibraryInfo(0, out lastError);

			this.mainForm.listViewRegexlibs.Items.Clear();
			this.mainForm.RegexList.Items.Clear();
		}

		/// <summary>
		/// Asks the user to save each dirty library before the project closes, and returns false if
		/// the user cancels or any save fails. First the dirty rows are collected; then the
		/// regexlib tab is shown and each dirty row is selected in turn, because FileSave writes
		/// the rules of the selected library.
		/// </summary>
		public bool CheckSave()
		{
			bool changed = false;
			List<int> changedRegexlibs = new List<int>();
			for (int i = 0; i < this.mainForm.listViewRegexlibs.Items.Count; ++i)
			{
				// The flag is not reset between rows, so after the first dirty row every later row
				// is also counted as dirty.
				this.blueFusionHelper.RegexlibIsDirty(i, ref changed);
				if (changed)
					changedRegexlibs.Add(i);
			}

			if (changedRegexlibs.Count == 0)
				return true;

			string fileDesc = "";
			string fileName = "";
			string filePath = "";
			string fileLongDesc = "";

			this.mainForm.Cursor = Cursors.WaitCursor;
			// Tab 3 is the regexlib tab; SetEditMenuState only acts while it is showing.
			this.mainForm.ParseToolTab.SelectTab(3);

			for (int i = 0; i < changedRegexlibs.Count; ++i)
			{
				// UpdateRegexlib inside FileSave writes into the first selected row, so the row
				// being saved has to be selected.
				this.mainForm.listViewRegexlibs.SelectedIndices.Add(changedRegexlibs[i]);

				bool hasFileName = false;
				this.blueFusionHelper.RegexlibHasFilename(changedRegexlibs[i], ref hasFileName);
				if (hasFileName)
				{
					fileDesc = this.mainForm.GetText(this.mainForm.listViewRegexlibs.Items[changedRegexlibs[i]]);
					this.mainForm.Cursor = Cursors.WaitCursor;
					GetFileFromDesc(fileDesc, out fileName, out filePath, out fileLongDesc);
					DialogResult dlgResult = MessageBox.Show(
						"This regexlib has changes that must be saved.  Overwrite existing file '" + fileDesc + "'?",
						Properties.Resources.AppTitle,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Warning);
					this.mainForm.Cursor = Cursors.Default;
					// Yes overwrites the existing file, No asks for a new name through FileSaveAs,
					// and Cancel stops the whole check.
					if (dlgResult == DialogResult.Yes)
					{
						if (!FileSave(changedRegexlibs[i], fileName, fileDesc, fileLongDesc))
							return false;
					}
					else if(dlgResult == DialogResult.No)
					{
						if (!FileSaveAs(changedRegexlibs[i], ref fileName, ref fileDesc, ref fileLongDesc))
							return false;
					}
					else
						return false;
				}
				else
				{
					// A library that has no file yet can only be saved under a new name, so the
					// dialog offers OK or Cancel.
					DialogResult dlgResult = MessageBox.Show(
						"This regexlib has changes that must be saved now.",
						Properties.Resources.AppTitle,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning);
					if(dlgResult == DialogResult.OK)
					{
						fileName = "";
						fileDesc = "";
						fileLongDesc = "";
						if (!FileSaveAs(changedRegexlibs[i], ref fileName, ref fileDesc, ref fileLongDesc))
							return false;
					}
					else if(dlgResult == DialogResult.Cancel)
						return false;
				}
			}

			// A final check, so true means every row is now clean.
			return this.DataWritten;
		}

		#region Regexlib List Events
		/// <summary>
		/// Loads the rules of the first selected library into RegexList and enables the save button
		/// only if that library is dirty. With no selection, as after deleting the last row, the
		/// rule list is cleared instead.
		/// </summary>
		public void RegexlibList_Selected(object sender, EventArgs e)
		{
			if (this.mainForm.listViewRegexlibs.SelectedIndices.Count < 1)
			{
				// no lib is selected (probably because we deleted the last one)
				this.mainForm.RegexList.Items.Clear();
				this.mainForm.SetRegexlibsListButtonState(false);
				return;
			}

			this.mainForm.Cursor = Cursors.WaitCursor;
			int selectedIndex = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			string lastError;
			// The helper has to load the library before LoadFile can read its rule count and
			// rules.
			bool success = this.blueFusionHelper.LoadRegexlib(selectedIndex, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while loading the regexlib:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return;
			}
			LoadFile(selectedIndex);

			bool changed = false;
			this.blueFusionHelper.RegexlibIsDirty(selectedIndex, ref changed);
			this.mainForm.SetRegexlibsListButtonState(changed);
			this.SetEditMenuState();

			this.mainForm.listViewRegexlibs.Focus();
			this.mainForm.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Adds a library row from the choose-library dialog: a new file gets the placeholder text
		/// and an empty file name, while an existing one gets its description and the file name
		/// found from it in the vault.
		/// </summary>
		public void RegexlibListAddButton_Click(object sender, EventArgs e)
		{
			this.mainForm.Cursor = Cursors.WaitCursor;
			ChooseLibraryDlg dlg = new ChooseLibraryDlg();
			dlg.BlueFusion = this.blueFusionHelper;
			dlg.Type = ChooseLibraryDlg.LibraryType.Regexlib;
			DialogResult dlgResult = dlg.ShowDialog();
			this.mainForm.Cursor = Cursors.Default;

			if (dlgResult != DialogResult.OK)
				return;

			ListViewItem newLibItem = null;
			string fileDesc = "";
			string fileName = "";
			if (dlg.NewFile)
				newLibItem = this.mainForm.listViewRegexlibs.Items.Add(Properties.Resources.NewRegexlibNamePlaceholder);
			else
			{
				newLibItem = this.mainForm.listViewRegexlibs.Items.Add(dlg.FileDesc);
				fileDesc = dlg.FileDesc;
				fileName = GetFileNameFromDesc(fileDesc);
			}

			// The new row was just appended, so its index is the last one; the helper slot at that
			// index is set to match it.
			int selectedIndex = this.mainForm.listViewRegexlibs.Items.Count - 1;
			string lastError;
			bool success = this.blueFusionHelper.SetRegexlibLibraryInfo(selectedIndex, fileName, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while setting the regexlib" +
					" lib information:" + "\n\n" + lastError,
					Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
			}

			// Selecting the new row raises SelectedIndexChanged, which loads its rules.
			newLibItem.Selected = true;

			this.mainForm.listViewRegexlibs.Focus();
			this.RegexChanged(null, null);
			this.SetDataChanged();
		}

		/// <summary>
		/// Points the selected row at another library, or a new one, and updates its helper slot at
		/// the same index.
		/// </summary>
		public void RegexlibListChangeButton_Click(object sender, EventArgs e)
		{
			this.mainForm.Cursor = Cursors.WaitCursor;
			int selectedIndex = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			ListViewItem selItem = this.mainForm.listViewRegexlibs.SelectedItems[0];
			ChooseLibraryDlg dlg = new ChooseLibraryDlg();
			dlg.FileDesc = this.mainForm.GetText(selItem);
			dlg.BlueFusion = this.blueFusionHelper;
			dlg.Type = ChooseLibraryDlg.LibraryType.Regexlib;
			DialogResult dlgResult = dlg.ShowDialog();
			this.mainForm.Cursor = Cursors.Default;

			if (dlgResult != DialogResult.OK)
				return;

			string fileDesc = "";
			string fileName = "";
			if (dlg.NewFile)
				this.mainForm.SetText(selItem, Properties.Resources.NewRegexlibNamePlaceholder, true);
			else
			{
				this.mainForm.SetText(selItem, dlg.FileDesc, false);
				fileDesc = dlg.FileDesc;
				fileName = GetFileNameFromDesc(fileDesc);
			}

			string lastError;
			bool success = this.blueFusionHelper.SetRegexlibLibraryInfo(selectedIndex, fileName, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while setting the regexlib lib information:" + "\n\n" + lastError, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
			}
			this.mainForm.listViewRegexlibs.Focus();
			this.RegexChanged(null, null);
			this.SetDataChanged();

			// Clearing and then adding the index forces SelectedIndexChanged, so the rules of the
			// new library are loaded even though the row index did not change.
			this.mainForm.listViewRegexlibs.SelectedIndices.Clear();
			this.mainForm.listViewRegexlibs.SelectedIndices.Add(selectedIndex);
		}

		public void RegexlibListDeleteButton_Click(object sender, EventArgs e)
		{
			if (this.mainForm.listViewRegexlibs.SelectedItems.Count == 0)
				return;

			// The selection is cleared before the row is removed, so the selection handler runs
			// with nothing selected and empties RegexList.
			int selectedIndex = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			this.mainForm.listViewRegexlibs.SelectedIndices.Clear();
			this.mainForm.listViewRegexlibs.Items.RemoveAt(selectedIndex);
			string lastError;
			// Deleting the helper slot at the same index keeps the later slots aligned with the
			// rows, which have shifted up by one.
			bool success = this.blueFusionHelper.DeleteRegexlibLibraryInfo(selectedIndex, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while deleting the regexlib lib" +
					" information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
			}

			if (this.mainForm.listViewRegexlibs.Items.Count > 0)
				this.mainForm.listViewRegexlibs.SelectedIndices.Add(0);
			else
				this.mainForm.SetRegexlibsListButtonState(false);

			this.RegexChanged(null, null);
			this.SetDataChanged();
		}

		/// <summary>
		/// Swaps the selected row with the one above, in the list view and in the helper slots; the
		/// first row cannot move up. For example, row 2 is removed and inserted at 1, and the
		/// helper is told to move slot 2 up.
		/// </summary>
		public void RegexlibListUpButton_Click(object sender, EventArgs e)
		{
			if (this.mainForm.listViewRegexlibs.SelectedItems.Count == 0)
				return;

			int index = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			if (index == 0)
				return;

			this.mainForm.listViewRegexlibs.SelectedIndices.Clear();
			ListViewItem item = this.mainForm.listViewRegexlibs.Items[index];
			this.mainForm.listViewRegexlibs.Items.RemoveAt(index);
			this.mainForm.listViewRegexlibs.Items.Insert(index - 1, item);
			string lastError;
			bool success = this.blueFusionHelper.MoveUpRegexlibLibraryInfo(index, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while moving the regexlib lib" +
					" information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
			}

			// Selecting the moved row at its new index loads its rules again through the selection
			// handler.
			this.mainForm.listViewRegexlibs.Items[index - 1].Selected = true;

			this.mainForm.listViewRegexlibs.Focus();
			this.RegexChanged(null, null);
			this.SetDataChanged();
		}

		/// <summary>
		/// Swaps the selected row with the one below in the list and in the helper; the last row
		/// cannot move down. For example, row 1 becomes row 2.
		/// </summary>
		public void RegexlibListDownButton_Click(object sender, EventArgs e)
		{
			if (this.mainForm.listViewRegexlibs.SelectedItems.Count == 0)
				return;

			int index = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			if (index == this.mainForm.listViewRegexlibs.Items.Count - 1)
				return;

			this.mainForm.listViewRegexlibs.SelectedIndices.Clear();
			ListViewItem item = this.mainForm.listViewRegexlibs.Items[index];
			this.mainForm.listViewRegexlibs.Items.RemoveAt(index);
			this.mainForm.listViewRegexlibs.Items.Insert(index + 1, item);
			string lastError;
			bool success = this.blueFusionHelper.MoveDownRegexlibLibraryInfo(index, out lastError);
			if (!success)
			{
				MessageBox.Show("An error occurred while moving the regexlib lib" +
					" information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
			}

			this.mainForm.listViewRegexlibs.Items[index + 1].Selected = true;

			this.mainForm.listViewRegexlibs.Focus();
			this.RegexChanged(null, null);
			this.SetDataChanged();
		}

		/// <summary>
		/// Saves the selected library under a name the user picks. For the placeholder row,
		/// FileSaveAs starts from empty values; otherwise the current file name and long
		/// description are looked up from the description.
		/// </summary>
		public void RegexlibListSaveButton_Click(object sender, EventArgs e)
		{
			if (this.mainForm.listViewRegexlibs.SelectedItems.Count == 0)
				return;

			int index = this.mainForm.listViewRegexlibs.SelectedIndices[0];
			string fileDesc = this.mainForm.GetText(this.mainForm.listViewRegexlibs.SelectedItems[0]);
			string fileName = "";
			string filePath = "";
			string fileLongDesc = "";
			if (fileDesc == Properties.Resources.NewRegexlibNamePlaceholder)
				fileDesc = "";
			else
			{
				this.mainForm.Cursor = Cursors.WaitCursor;
				GetFileFromDesc(fileDesc, out fileName, out filePath, out fileLongDesc);
				this.mainForm.Cursor = Cursors.Default;
			}

			if (!FileSaveAs(index, ref fileName, ref fileDesc, ref fileLongDesc))
				return;

			// Shows the description chosen in the save dialog on the row.
			this.mainForm.SetText(this.mainForm.listViewRegexlibs.SelectedItems[0], fileDesc, false);
			this.mainForm.SetRegexlibsListButtonState(false);
			this.mainForm.listViewRegexlibs.Focus();
		}
		#endregion Regexlib List Events

		/// <summary>
		/// AskForFile may change the three values; false means the user gave no file, so nothing is
		/// saved.
		/// </summary>
		private bool FileSaveAs(int index, ref string fileName, ref string fileDesc, ref string fileLongDesc)
		{
			if (!this.AskForFile(ref fileName, ref fileDesc, ref fileLongDesc))
				return false;

			return this.FileSave(index, fileName, fileDesc, fileLongDesc);
		}

		/// <summary>
		/// Writes the rows in RegexList into the library in slot index and saves it to fileName. An
		/// existing file may first be converted to the encrypted format; in that case the helper is
		/// already set up for the new file, and the old file is deleted only after the save
		/// succeeds.
		/// </summary>
		private bool FileSave(int index, string fileName, string fileDesc, string fileLongDesc)
		{
			bool isProject = false;
			string lastError = null;
			string deleteFile = "";
			if (File.Exists(fileName))
			{
				this.mainForm.Cursor = Cursors.WaitCursor;
				// isProject receives the changed flag from HandleFormatChange and is true only
				// when the file was converted.
				bool formatOK = this.HandleFormatChange(index, ref fileName, fileDesc, fileLongDesc, out isProject, out deleteFile);
				this.mainForm.Cursor = Cursors.Default;
				if(!formatOK)
					return false;
			}

			if (!isProject)
			{
				string filePath = Path.GetDirectoryName(fileName);
				bool success = this.blueFusionHelper.EditNewRegexlib(index, filePath, fileName, fileDesc, fileLongDesc, out lastError);
				if (!success)
				{
					MessageBox.Show("An error occurred while creating the regexlib file:" +
						"\n\n" + lastError, Properties.Resources.AppTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.lastError = lastError;
				}
			}

			// UpdateRegexlib writes into the first selected row, not into index, so callers select
			// the row before saving.
			if (!this.UpdateRegexlib(false))
			{
				MessageBox.Show("An error occurred while updating the regexlib contents.",
					Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			this.mainForm.Cursor = Cursors.WaitCursor;
			bool success2 = this.blueFusionHelper.SaveRegexlib(index, ref lastError);
			this.mainForm.Cursor = Cursors.Default;
			if (!success2)
			{
				MessageBox.Show("An error occurred while saving the regexlib:" +
					"\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return false;
			}

			this.needQKBReload = true;
			// Deleting the old file is best effort, and an error is ignored because the new file
			// has already been saved.
			if (deleteFile.Length > 0)
			{
				try
				{
					File.Delete(deleteFile);
				}
				catch
				{
				}
			}

			this.mainForm.SetText(this.mainForm.listViewRegexlibs.Items[index], fileDesc, false);
			this.mainForm.SetRegexlibsListButtonState(false);
			return true;
		}

		/// <summary>
		/// Enables Add only when a library is selected, and Edit and Delete only when a rule is
		/// selected; on any other tab it leaves the menu items unchanged.
		/// </summary>
		public void SetEditMenuState()
		{
			if (this.mainForm.ParseToolTab.SelectedIndex != 3)
				return;

			if (this.mainForm.listViewRegexlibs.SelectedIndices.Count > 0)
				this.mainForm.RegexlibAddExpressionMenuItem.Enabled = true;
			else
				this.mainForm.RegexlibAddExpressionMenuItem.Enabled = false;

			if (this.mainForm.RegexList.SelectedIndices.Count == 0)
			{
				this.mainForm.RegexlibEditExpressionMenuItem.Enabled = false;
				this.mainForm.RegexlibDeleteExpressionMenuItem.Enabled = false;
				return;
			}
			this.mainForm.RegexlibEditExpressionMenuItem.Enabled = true;
			this.mainForm.RegexlibDeleteExpressionMenuItem.Enabled = true;
		}

		#region expression Events
		/// <summary>
		/// Appends a rule from the dialog as regex, substitution and notes columns, writes all
		/// rules back into the selected library, and raises both change events.
		/// </summary>
		public void RegexlibAddExpressionMenuItem_Click(object sender, EventArgs e)
		{
			AddEditExpression dlg = new AddEditExpression();
			dlg.Text = "Add Expression";
			dlg.BlueFusion = this.blueFusionHelper;

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			ListViewItem item = this.mainForm.RegexList.Items.Add(dlg.RegularExpression);
			item.SubItems.Add(dlg.Substitution);
			item.SubItems.Add(dlg.Notes);
			item.Selected = true;
			if (this.mainForm.RegexList.Items.Count == 1)
				this.mainForm.RegexList.SelectedIndices.Add(0);

			UpdateRegexlib(false);
			if (this.RegexChanged != null)
				this.RegexChanged(this, EventArgs.Empty);

			this.SetDataChanged();
		}

		/// <summary>
		/// Edits the first selected rule in the dialog, keeping its original regex and substitution
		/// so that a change to the notes alone does not raise RegexChanged.
		/// </summary>
		public void RegexlibEditExpressionMenuItem_Click(object sender, EventArgs e)
		{
			if (this.mainForm.RegexList.SelectedItems.Count == 0)
				return;

			ListViewItem item = this.mainForm.RegexList.SelectedItems[0];
			string origRegExp = item.Text;
			string origSubstitute = item.SubItems[1].Text;

			AddEditExpression dlg = new AddEditExpression();
			dlg.Text = "Edit Expression";
			dlg.RegularExpression = origRegExp;
			dlg.Substitution = origSubstitute;
			dlg.Notes = item.SubItems[2].Text;
			dlg.BlueFusion = this.blueFusionHelper;

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			item.Text = dlg.RegularExpression;
			item.SubItems[1].Text = dlg.Substitution;
			item.SubItems[2].Text = dlg.Notes;
			UpdateRegexlib(false);

			// only fire changed event if regexp or substitution changed
			if (this.RegexChanged != null)
			{
				if (origRegExp != dlg.RegularExpression || origSubstitute != dlg.Substitution)
					this.RegexChanged(this, EventArgs.Empty);
			}

			this.SetDataChanged();
			this.SetEditMenuState();
		}

		/// <summary>
		/// Removes the first selected rule and writes the remaining rules back into the library.
		/// </summary>
		public void RegexlibDeleteExpressionMenuItem_Click(object sender, EventArgs e)
		{
			if (this.mainForm.RegexList.SelectedItems.Count == 0)
				return;

			this.mainForm.RegexList.Items.Remove(this.mainForm.RegexList.SelectedItems[0]);
			UpdateRegexlib(false);
			if (this.RegexChanged != null)
				this.RegexChanged(this, EventArgs.Empty);

			this.SetDataChanged();
			this.SetEditMenuState();
		}

		public void RegexList_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetEditMenuState();
		}

		/// <summary>
		/// On a right click, shows a context menu made of copies of the three rule menu items, with
		/// this editor's handlers attached to the copies.
		/// </summary>
		public void RegexList_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			ContextMenuStrip contextMenu = new ContextMenuStrip();
			contextMenu.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());

            ToolStripMenuItem addMenuItem = MiscUtils.CloneMenuItem(this.mainForm.RegexlibAddExpressionMenuItem);
			addMenuItem.Click += this.RegexlibAddExpressionMenuItem_Click;
            ToolStripMenuItem editMenuItem = MiscUtils.CloneMenuItem(this.mainForm.RegexlibEditExpressionMenuItem);
			editMenuItem.Click += this.RegexlibEditExpressionMenuItem_Click;
            ToolStripMenuItem deleteMenuItem = MiscUtils.CloneMenuItem(this.mainForm.RegexlibDeleteExpressionMenuItem);
			deleteMenuItem.Click += this.RegexlibDeleteExpressionMenuItem_Click;

			contextMenu.Items.AddRange(new ToolStripItem[3] { addMenuItem, editMenuItem, deleteMenuItem });
            contextMenu.Show(this.mainForm.RegexList, e.Location);
		}

		/// <summary>
		/// A left double click on a selected rule opens it for editing; a click on empty space or
		/// on an unselected item is ignored.
		/// </summary>
		public void RegexList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;

			ListViewItem hitItem = this.mainForm.RegexList.HitTest(e.Location).Item;
			if (hitItem == null || !hitItem.Selected)
				return;

			this.RegexlibEditExpressionMenuItem_Click(null, null);
		}

		/// <summary>
		/// Starts a move drag only when there are at least two rules; draggedItem carries the item
		/// through the later drag events and is cleared when it is dropped.
		/// </summary>
		public void RegexList_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (this.mainForm.RegexList.Items.Count < 2)
				return;

			this.draggedItem = (ListViewItem)e.Item;
			if (this.draggedItem == null)
				return;
			this.mainForm.RegexList.DoDragDrop(this.draggedItem, DragDropEffects.Move);
		}

		/// <summary>
		/// The drop effect starts as None; DragOver sets Move once it finds a ListViewItem being
		/// dragged.
		/// </summary>
		public void RegexList_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Gives focus back to the dragged item when the pointer leaves the list.
		/// </summary>
		public void RegexList_DragLeave(object sender, EventArgs e)
		{
			if (this.draggedItem != null)
				this.draggedItem.Focused = true;
		}

		/// <summary>
		/// Focuses the item under the pointer as a drop marker and allows Move only for a drag that
		/// started in this list.
		/// </summary>
		public void RegexList_DragOver(object sender, DragEventArgs e)
		{
			if (this.draggedItem != null && e.Data.GetDataPresent(typeof(ListViewItem)))
			{
				Point point = this.mainForm.RegexList.PointToClient(new Point(e.X, e.Y));
				ListViewHitTestInfo hit = this.mainForm.RegexList.HitTest(point);
				if (hit.Item != null)
					hit.Item.Focused = true;
				e.Effect = DragDropEffects.Move;
			}
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Moves the dragged rule to where it was dropped and rewrites the rule order into the
		/// library. Dropping on itself, or to the right of the items, does nothing.
		/// </summary>
		public void RegexList_DragDrop(object sender, DragEventArgs e)
		{
			if (this.draggedItem == null)
				return;

			if (!e.Data.GetDataPresent(typeof(ListViewItem)))
				return;

			Point point = this.mainForm.RegexList.PointToClient(new Point(e.X, e.Y));
			ListViewHitTestInfo hit = this.mainForm.RegexList.HitTest(point);
			if (hit.Item != null)
			{
				if (hit.Item == this.draggedItem)
				{
					this.draggedItem = null;
					return;
				}

				// For a target above the dragged item, removing the item does not shift the
				// target, so it can be inserted at the target's index and lands before it. For
				// example, with A B C D, dropping D on B gives A D B C.
				if (hit.Item.Index < this.draggedItem.Index)
				{
					this.mainForm.RegexList.Items.Remove(this.draggedItem);
					this.mainForm.RegexList.Items.Insert(hit.Item.Index, this.draggedItem);
				}
				else
				{
					// For a target below, removing the item shifts the target up by one, so
					// inserting at its new index plus one places the item after it. For example,
					// with A B C D, dropping B on D gives A C D B.
					this.mainForm.RegexList.Items.Remove(this.draggedItem);
					this.mainForm.RegexList.Items.Insert(hit.Item.Index + 1, this.draggedItem);
				}
			}
			else
			{
				// A drop on empty space to the right of the items is treated as a cancel.
				if (point.X > this.draggedItem.Bounds.Right)
				{
					this.draggedItem.Focused = true;
					this.draggedItem = null;
					return;
				}

				int newIndex;
				// A drop on empty space above the dragged item sends it to the top; anywhere else
				// sends it to the end.
				if (point.Y < this.draggedItem.Bounds.Top)
					newIndex = 0;
				else
					newIndex = this.mainForm.RegexList.Items.Count - 1;
				if (newIndex == this.draggedItem.Index)
				{
					this.draggedItem = null;
					return;
				}

				this.mainForm.RegexList.Items.Remove(this.draggedItem);
				if (newIndex == 0)
					this.mainForm.RegexList.Items.Insert(0, this.draggedItem);
				else
					this.mainForm.RegexList.Items.Add(this.draggedItem);
			}

			this.draggedItem.Focused = true;
			this.draggedItem = null;

			// Errors are not shown here; a failure only stops the rules from being written.
			this.UpdateRegexlib(false);
			if (this.RegexChanged != null)
				this.RegexChanged(this, EventArgs.Empty);

			this.SetDataChanged();
		}
		#endregion expression events

		#region helpers
		/// <summary>
		/// Holds the rule being dragged between ItemDrag and DragDrop; it is null when no drag is
		/// in progress.
		/// </summary>
		ListViewItem draggedItem = null;
		ParseToolForm mainForm = null;
		string lastError = "";

		/// <summary>
		/// Copies every rule in RegexList, in order, into the library of the first selected row:
		/// first the rule count, then each rule's regex, substitution and notes by position. With
		/// showErrors false a failure is silent, and the method returns false on the first failure.
		/// </summary>
		private bool UpdateRegexlib(bool showErrors)
		{
			if (this.mainForm.listViewRegexlibs.SelectedIndices.Count == 0)
				return false;

			int selectedIndex = this.mainForm.listViewRegexlibs.SelectedIndices[0];

			uint ruleCount = (uint)this.mainForm.RegexList.Items.Count;
			string lastError;
			if (!this.blueFusionHelper.SetRegexlibRuleCount(selectedIndex, ruleCount, out lastError))
			{
				if (showErrors)
					MessageBox.Show("An error occurred while setting the regexlib rule count:" +
						"\n\n" + lastError, Properties.Resources.AppTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			for (uint i = 0; i < ruleCount; ++i)
			{
				ListViewItem item = this.mainForm.RegexList.Items[(int)i];
				if(!this.blueFusionHelper.SetRegexlibRuleInfo(selectedIndex, i, item.Text, item.SubItems[1].Text, item.SubItems[2].Text, ref lastError))
				{
					if(showErrors)
						MessageBox.Show("An error occurred while setting the regexlib" +
							" rule information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

			// Once the rules are written, the library differs from its file, so the save button is
			// enabled.
			this.mainForm.SetRegexlibsListButtonState(true);

			return true;
		}

		/// <summary>
		/// Fills RegexList with the rules of the library in slot index, one row per rule with
		/// substitution and notes as subitems, and selects the first rule. It returns false after
		/// the first failed read, leaving the rows read so far.
		/// </summary>
		private bool LoadFile(int index)
		{
			this.mainForm.RegexList.Items.Clear();
			uint count;
			string regexp = null;
			string substitution = null;
			string notes = null;
			string lastError;
			if (!this.blueFusionHelper.GetRegexlibRuleCount(index, out count, out lastError))
			{
				MessageBox.Show("An error occurred while getting the regexlib" +
					" rule information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return false;
			}

			for (uint i = 0; i < count; ++i)
			{
				if (!this.blueFusionHelper.GetRegexlibRuleInfo(index, i, ref regexp, ref substitution, ref notes, ref lastError))
				{
					MessageBox.Show("An error occurred while getting the regexlib" +
						" rule information:" + "\n\n" + lastError, Properties.Resources.AppTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.lastError = lastError;
					return false;
				}

				ListViewItem item = this.mainForm.RegexList.Items.Add(regexp);
				item.SubItems.Add(substitution);
				item.SubItems.Add(notes);
			}

			if (this.mainForm.RegexList.Items.Count > 0)
				this.mainForm.RegexList.SelectedIndices.Add(0);

			return true;
		}

		/// <summary>
		/// Finds the first regexlib in the vault whose description matches exactly, and returns its
		/// file name, directory and long description. When none matches it shows a message and
		/// returns empty strings and false.
		/// </summary>
		private bool GetFileFromDesc(string fileDesc, out string fileName, out string filePath, out string fileLongDesc)
		{
			VaultAccess vault = new VaultAccess();
			List<VaultFileInfo> allLibs = new List<VaultFileInfo>();
			vault.GetRegexlibs(allLibs, this.blueFusionHelper, false);
			foreach (VaultFileInfo file in allLibs)
			{
				if (file.fileDesc == fileDesc)
				{
					fileName = file.fileName;
					filePath = Path.GetDirectoryName(fileName);
					fileLongDesc = vault.GetQKBFileLongDesc(fileName, this.blueFusionHelper);
					return true;
				}
			}
			MessageBox.Show("An error occurred:" + "\n\n" + "File not found in vault",
				Properties.Resources.AppTitle,
				MessageBoxButtons.OK, MessageBoxIcon.Warning);
			fileName = "";
			filePath = "";
			fileLongDesc = "";
			return false;
		}

		/// <summary>
		/// Converts a library file that lacks the encrypted extension, if the user allows it. The
		/// stored AllowFormatChange setting is used if present; otherwise the user is asked, and
		/// the answer is stored when they choose to keep it. On success, fileName becomes the new
		/// name, deleteFile holds the old name, and changed is true.
		/// </summary>
		private bool HandleFormatChange(int index, ref string fileName, string fileDesc, string fileLongDesc, out bool changed, out string deleteFile)
		{
			deleteFile = "";
			changed = false;
			// A file that already has the encrypted extension needs no conversion, so the method
			// returns true with changed false.
			if (fileName.EndsWith(ParseToolForm.EncryptExtension, StringComparison.CurrentCultureIgnoreCase))
				return true;

			string result = DFRegistryAccess.ReadIniFile("Regex Library Editor", "AllowFormatChange");
			if (result.Length == 0)
			{
				FormatMsgDlg dlg = new FormatMsgDlg();
				dlg.WindowTitle = "Format Change";
				dlg.MessageText = "This regexlib file will be converted to a " +
					"new format and will no longer work with versions of " +
					"dfPower Studio prior to 8.0. Continue anyway?";
				DialogResult dlgResult = dlg.ShowDialog();
				// Cancel aborts the save, Yes allows the conversion, and any other answer is
				// stored as a refusal.
				if (dlgResult == DialogResult.Cancel)
					return false;

				if (dlgResult == DialogResult.Yes)
					result = "Y";
				else
					result = "N";
				if (dlg.PersistSelection)
					DFRegistryAccess.WriteIniFile("Regex Library Editor", "AllowFormatChange", result);
			}

			// Any stored or chosen value other than Y refuses the conversion, and the save stops.
			if (!result.Equals("Y", StringComparison.CurrentCultureIgnoreCase))
			{
				MessageBox.Show("Unable to update regexlib file format",
					Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// The library is closed before the helper sets up the new file for the same slot.
			this.blueFusionHelper.CloseRegexlib(index);
			string filePath = Path.GetDirectoryName(fileName);
			// Drops the last four characters, a dot and a three-letter extension, before adding
			// the encrypted extension; for example, "lib.abc" becomes "lib" followed by
			// EncryptExtension.
			string newFileName = fileName.Substring(0, fileName.Length - 4) + ParseToolForm.EncryptExtension;
			string lastError;
			if (!this.blueFusionHelper.EditNewRegexlib(index, filePath, newFileName, fileDesc, fileLongDesc, out lastError))
			{
				MessageBox.Show("Unable to create new regexlib file:" +
					"\n\n" + lastError, Properties.Resources.AppTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.lastError = lastError;
				return false;
			}

			deleteFile = fileName;
			fileName = fileName.Substring(0, fileName.Length - 4) + ParseToolForm.EncryptExtension;
			changed = true;
			return true;
		}

		/// <summary>
		/// Raises DataChanged only when someone is subscribed.
		/// </summary>
		private void SetDataChanged()
		{
			if (this.DataChanged != null)
				this.DataChanged(this, EventArgs.Empty);
		}
		#endregion helpers

		/// <summary>
		/// Supplies the vault's regexlib files for the base class's file lookups.
		/// </summary>
		protected override void GetVaultFile(VaultAccess vault, List<VaultFileInfo> allLibs)
		{
			vault.GetRegexlibs(allLibs, this.blueFusionHelper, false);
		}
	}
}
