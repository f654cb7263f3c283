/*
 * Keeps a grammar in memory as a dictionary of categories keyed by abbreviation, where derived
 * categories hold ordered rules, and mirrors it in the main form's tree view. In that tree, image
 * indices tell node kinds apart and each rule node's Tag holds its index in the parent's rule
 * list. Opening a file reads every category and rule through blueFusionHelper into that model, and
 * edit handlers change the model and the tree together, then call SetDataChanged, which clears
 * dataWritten and raises DataChanged. Saving checks the tree, may move the file to a new name
 * through HandleFormatChange, then rebuilds the whole grammar through blueFusionHelper from the
 * dictionary and unloads it. Rule edits raise RuleChanged with the rule's old categories joined by
 * '|', and category renames, deletions and type changes raise BasicCategoryChanged or
 * DerivedCategoryChanged. Initialize must run after MainForm is set, and the two root nodes must
 * exist before categories or rules are added.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
	public partial class GrammarEditor : QKBFileEditorBase
	{
		/// <summary>
		/// Set after a successful save so a caller can tell the knowledge base needs reloading;
		/// read and cleared through NeedQKBReload.
		/// </summary>
		private bool needQKBReload;
		private int numRules;
		/// <summary>
		/// True when the model has no unsaved edits; SetDataChanged clears it, while a successful
		/// load or save, ClearGrammar and CloseGrammar set it.
		/// </summary>
		private bool dataWritten;
		/// <summary>
		/// True from FileNew until the first successful save or load; while set, FileSave goes
		/// through FileSaveAs so the file gets created, and HandleFormatChange skips its
		/// conversion.
		/// </summary>
		private bool newGrammar;
		private string fileName;
		private string fileDesc;
		private string fileLongDesc;
		/// <summary>
		/// Helper error text from the last failed load or edit check; FileNew and FileOpen reset it
		/// to empty.
		/// </summary>
		private string lastError;

		/// <summary>
		/// Root nodes, added first (index 0) and second (index 1) to the tree; AddCategory(bool,
		/// bool) relies on that order to tell which root the selection sits under.
		/// </summary>
		private TreeNode basicTop;
		private TreeNode derivedTop;
		/// <summary>
		/// Category of the selected tree node, or of the parent when a rule is selected; null when
		/// a root or nothing is selected, and most handlers return early on null.
		/// </summary>
		private CategoryInfo curCatInfo;

		private ParseToolForm mainForm;

		/// <summary>
		/// One production of a derived category: its priority and the ordered abbreviations on its
		/// right side. Order matters, since handlers refuse edits that would put the parent
		/// category itself in slot 0 and so cause left recursion.
		/// </summary>
		private class RuleInfo
		{
			private bool userEdited;
			public bool UserEdited
			{
				get { return userEdited; }
				set { userEdited = value; }
			}

			private CategoryLikelihood priority;
			public CategoryLikelihood Priority
			{
				get { return priority; }
				set { priority = value; }
			}

			private List<string> categories
				= new List<string>();
			public List<string> Categories
			{
				get { return categories; }
			}

		}

		/// <summary>
		/// A category stored in the dictionary under Abbrev; Derived decides which root node shows
		/// it and whether Rules may hold entries.
		/// </summary>
		private class CategoryInfo
		{
			private bool derived;
			public bool Derived
			{
				get { return derived; }
				set { derived = value; }
			}

			private string abbrev = "";
			public string Abbrev
			{
				get { return abbrev; }
				set { abbrev = value; }
			}

			private string name = "";
			public string Name
			{
				get { return name; }
				set { name = value; }
			}

			private List<RuleInfo> rules
				= new List<RuleInfo>();
			public List<RuleInfo> Rules
			{
				get { return rules; }
			}
		}

		/// <summary>
		/// Keyed by abbreviation; each category node's Text equals its key, and the lookups
		/// categories[node.Text] throughout the handlers depend on that.
		/// </summary>
		private Dictionary<string, CategoryInfo> categories
			= new Dictionary<string, CategoryInfo>();
		/// <summary>
		/// Returns a fresh list of the keys, so callers can change it without touching the
		/// dictionary; order follows dictionary enumeration, not sorted.
		/// </summary>
		public List<string> Categories
		{
			get { return new List<string>(categories.Keys); }
		}

		public event EventHandler DataChanged;
		/// <summary>
		/// Raised with (old, new, "") on a rename, or (abbrev, "", "") when a basic category is
		/// deleted or turned into a derived one.
		/// </summary>
		public event GrammarEventHandler BasicCategoryChanged;
		/// <summary>
		/// Raised with (old, new, "") on a rename, or (abbrev, "", "") when a derived category is
		/// deleted or turned into a basic one.
		/// </summary>
		public event GrammarEventHandler DerivedCategoryChanged;
		/// <summary>
		/// Raised with the parent abbreviation and the rule's categories as they were before the
		/// edit, joined by '|', so listeners can find the old rule.
		/// </summary>
		public event GrammarEventHandler RuleChanged;

		/// <summary>
		/// Starts with dataWritten true, so an editor with no grammar reports nothing to save.
		/// </summary>
		public GrammarEditor()
		{
			numRules = 0;
			dataWritten = true;
			newGrammar = false;
			fileName = "";
			fileDesc = "";
			fileLongDesc = "";
			lastError = "";
		}

		#region Properties

		/// <summary>
		/// Sets the helper held by the base class; every load, save and edit check here goes
		/// through it.
		/// </summary>
		public BlueFusionEdit BlueFusion
		{
			set { blueFusionHelper = value; }
		}

		public ParseToolForm MainForm
		{
			set { mainForm = value; }
		}

		public bool NeedQKBReload
		{
			get { return needQKBReload; }
			set { needQKBReload = value; }
		}

		/// <summary>
		/// Read-only; it changes only through edits, loads, saves and clears.
		/// </summary>
		public bool DataWritten
		{
			get { return dataWritten; }
		}

		public string LastError
		{
			get { return lastError; }
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public string FileDescription
		{
			get { return fileDesc; }
			set { fileDesc = value; }
		}

		public string FileLongDescription
		{
			get { return fileLongDesc; }
			set { fileLongDesc = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Must run once after MainForm is set, since every handler reaches controls through
		/// mainForm; ends by showing an empty, disabled category panel.
		/// </summary>
		public void Initialize()
		{
			// Wire up event handlers.
			mainForm.buttonChangeGrammar.Click += this.ChangeGrammar;
			mainForm.buttonSaveGrammar.Click += this.SaveGrammar;
			mainForm.GrammarRulesView.AfterSelect += this.GrammarRulesViewAfterSelect;
			mainForm.RuleCatList.SelectedIndexChanged += this.RuleCatList_SelectedIndexChanged;
			mainForm.NameText.LostFocus += this.NameText_LostFocus;
			mainForm.AddCategory.Click += this.AddCategory_Click;
			mainForm.EditCategory.Click += this.EditCategory_Click;
			mainForm.DeleteCategory.Click += this.DeleteCategory_Click;
			mainForm.GrammarAddCategoryMenuItem.Click += this.GrammarAddCategoryMenuItem_Click;
			mainForm.GrammarChangeCatAbbrevMenuItem.Click += this.GrammarChangeCatAbbrevMenuItem_Click;
			mainForm.GrammarDeleteSelItemMenuItem.Click += this.GrammarDeleteSelItemMenuItem_Click;
			mainForm.GrammarAddRuleMenuItem.Click += this.GrammarAddRuleMenuItem_Click;
			mainForm.PriorityDropList.SelectedIndexChanged += this.PriorityDropList_SelectedIndexChanged;
			mainForm.TypeOpt1.Click += this.TypeOpt1_Click;
			mainForm.TypeOpt2.Click += this.TypeOpt2_Click;
			mainForm.GrammarRulesView.MouseClick += this.GrammarRulesView_MouseClick;
			mainForm.MoveCategoryUp.Click += this.MoveCategoryUp_Click;
			mainForm.MoveCategoryDown.Click += this.MoveCategoryDown_Click;

			curCatInfo = null;
			DisplayCategory();
		}

		/// <summary>
		/// Clears any loaded grammar, recreates the two root nodes and seeds the model with the
		/// basic NUM category, which the rename, delete and type-change handlers refuse to alter.
		/// The grammar is left unsaved with no file name, so saving must go through FileSaveAs to
		/// name it.
		/// </summary>
		public bool FileNew()
		{
			lastError = "";

			CloseGrammar();
			fileName = "";
			fileDesc = "";
			fileLongDesc = "";

			// Create Basic and Derived top-level nodes.
			basicTop = mainForm.GrammarRulesView.Nodes.Add("Basic Categories", "Basic Categories", 0, 0);
			derivedTop = mainForm.GrammarRulesView.Nodes.Add("Derived Categories", "Derived Categories", 0, 0);

			mainForm.SetText(mainForm.textBoxGrammar, Properties.Resources.NewGrammarNamePlaceholder, true);
			mainForm.SetGrammarLibButtonState(true);
			newGrammar = true;
			// Marked unsaved at once, so CheckSave and ChangeGrammar prompt even when nothing else
			// is edited.
			SetDataChanged();

			// Add the special NUM category.
			this.AddCategory("NUM", "Number", false);

			return true;
		}

		/// <summary>
		/// The name is stored first because LoadFile reads this.fileName; an empty fileDesc is
		/// looked up from the vault instead. On load failure all three names are cleared and
		/// lastError holds the helper's message.
		/// </summary>
		public bool FileOpen(string fileName, string fileDesc)
		{
			lastError = "";
			this.fileName = fileName;

			VaultAccess vault = new VaultAccess();
			if (fileDesc.Length == 0)
			{
				this.fileDesc = vault.GetQKBFileDesc(fileName, (BlueFusion)blueFusionHelper);
			}
			else
			{
				this.fileDesc = fileDesc;
			}

			fileLongDesc = vault.GetQKBFileLongDesc(fileName, (BlueFusion)blueFusionHelper);

			// Load and parse the Grammar file.
			if (!LoadFile())
			{
				this.fileName = "";
				this.fileDesc = "";
				fileLongDesc = "";
				return false;
			}

			mainForm.SetText(mainForm.textBoxGrammar, this.fileDesc, false);
			mainForm.SetGrammarLibButtonState(false);
			return true;
		}

		public void FileClose()
		{
			CloseGrammar();
		}

		/// <summary>
		/// Returns true at once when nothing is unsaved. A grammar never written yet goes through
		/// FileSaveAs with its own names so the file is created first; otherwise SaveData rewrites
		/// the existing file.
		/// </summary>
		public bool FileSave()
		{
			if (dataWritten)
				return true;

			if (fileName.Length == 0)
			{
				MessageBox.Show("No Grammar file is currently loaded", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			if (newGrammar)
				return FileSaveAs(fileName, fileDesc, fileLongDesc);

			return SaveData();
		}

		/// <summary>
		/// Saves under fileName, creating it through EditNewGrammar when the grammar is new or the
		/// name differs, ignoring case, from the current one. On failure the previous names are
		/// restored, and for a new grammar a file this call created is removed; returns whether the
		/// save succeeded.
		/// </summary>
		public bool FileSaveAs(string fileName, string fileDesc, string fileLongDesc)
		{
			// Forces SaveData to write, since SaveData returns early while dataWritten is true.
			dataWritten = false;

			string oldFileName = this.fileName;
			string oldFileDesc = this.fileDesc;
			string oldFileLongDesc = this.fileLongDesc;

			// Moving an existing grammar to another name closes the current file in the helper
			// before the new one is created.
			if (!newGrammar && !this.fileName.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
			{
				blueFusionHelper.CloseGrammar();
			}

			// Determine if the file doesn't exist yet. This is used to check for partial saves.
			bool canRemove = true;
			// A file already present before a new grammar's first save was not created by this
			// call, so canRemove stays false and the cleanup below leaves it alone.
			if (newGrammar && File.Exists(fileName))
			{
				canRemove = false;
			}

			string sysDir, justName;
			// Splits at the last backslash: dir\sub\name.ext gives sysDir dir\sub and justName
			// name.ext; a name with no backslash gets an empty sysDir.
			int sepIndex = fileName.LastIndexOf('\\');
			if (sepIndex == -1)
			{
				sysDir = "";
				justName = fileName;
			}
			else
			{
				sysDir = fileName.Substring(0, sepIndex);
				justName = fileName.Substring(sepIndex + 1);
			}

			// Create the grammar or open an existing one.
			string errMsg;
			// Saving an existing grammar under its own name skips file creation and goes straight
			// to SaveData.
			if (newGrammar || !this.fileName.Equals(fileName, StringComparison.CurrentCultureIgnoreCase))
			{
				if (!blueFusionHelper.EditNewGrammar(sysDir, justName, out errMsg))
				{
					MessageBox.Show("An error occurred while creating the new Grammar file:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					if (newGrammar)
					{
						// Remove the file if partially saved.
						if (canRemove)
						{
							errMsg = "";
							dfgDialogsCOMLib.IVaultDialog vaultDialog = new dfgDialogsCOMLib.VaultDialogClass();
							vaultDialog.RootFolder = ((BlueFusion)blueFusionHelper).GetLoadedPath();
							vaultDialog.RemoveVaultFile(fileName, ref errMsg);
						}

						blueFusionHelper.CloseGrammar();
					}

					return false;
				}
			}

			// Save the grammar information.
			this.fileName = fileName;
			this.fileDesc = fileDesc;
			this.fileLongDesc = fileLongDesc;
			// Locale information is updated here only for a grammar being saved for the first
			// time.
			if (newGrammar)
				blueFusionHelper.UpdateGrammarLocaleInfo();
			// If SaveData fails after the names were switched, they revert so later saves target
			// the previous file.
			if (!SaveData())
			{
				// Close the file.
				blueFusionHelper.CloseGrammar();

				// Set the state to the way it was and re-open the original grammar to prevent corruption.
				this.fileName = oldFileName;
				this.fileDesc = oldFileDesc;
				this.fileLongDesc = oldFileLongDesc;
				if (newGrammar)
				{
					// Remove the file if partially saved.
					if (canRemove)
					{
						errMsg = "";
						dfgDialogsCOMLib.IVaultDialog vaultDialog = new dfgDialogsCOMLib.VaultDialogClass();
						vaultDialog.RootFolder = ((BlueFusion)blueFusionHelper).GetLoadedPath();
						vaultDialog.RemoveVaultFile(fileName, ref errMsg);
					}
				}
				else
				{
					// For an existing grammar the original file is opened again through
					// EditGrammar and then unloaded; any error text from that is not shown.
					blueFusionHelper.EditGrammar(this.fileName, out errMsg);
					blueFusionHelper.UnloadGrammar();
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true when it is fine to go on: nothing is unsaved, or the save the user chose
		/// succeeded, read back from dataWritten. Cancel returns false. Tab 4 is selected first,
		/// the index SetEditMenuState treats as the grammar tab, so the prompt appears over the
		/// grammar.
		/// </summary>
		public bool CheckSave()
		{
			if (!dataWritten) // check if the grammar is dirty with unsaved edits
			{
				mainForm.ParseToolTab.SelectTab(4);
				// A never-saved grammar has no file to overwrite, so the only choices are saving
				// through SaveGrammar or cancelling.
				if (newGrammar)
				{
					// This grammar was never saved to disk, so it
					// cannot be cancelled.
					DialogResult result = MessageBox.Show("The grammar has changes that must be saved now.", Properties.Resources.AppTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
					if (result == DialogResult.OK)
					{
						SaveGrammar();
						return dataWritten;
					}
					else if (result == DialogResult.Cancel)
					{
						return false;
					}
				}
				else
				{
					DialogResult result = MessageBox.Show("The grammar has changes that must be saved.  Overwrite existing file '" + fileDesc + "'?", Properties.Resources.AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
					// Yes overwrites the current file through FileSave; No goes to SaveGrammar
					// instead; Cancel returns false.
					if (result == DialogResult.Yes)
					{
						FileSave();
						return dataWritten;
					}
					else if (result == DialogResult.No)
					{
						SaveGrammar();
						return dataWritten;
					}
					else return false;
				}
			}

			return true;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Offers to save unsaved edits first and stops if the user cancels or the save leaves
		/// dataWritten false. Then shows the library chooser, which can test a file with
		/// CheckCanEdit and release the current one through CloseCurrentFile. On OK it either
		/// starts a new grammar or clears the model and opens the file for the chosen description.
		/// </summary>
		public void ChangeGrammar(object sender, EventArgs e)
		{
			DialogResult res;

			// Check to see if the current grammars data has been saved.
			if (dataWritten == false)
			{
				res = MessageBox.Show("The currently selected grammar has unsaved changes.  " +
					"Do you want to save it before choosing another grammar?",
					Properties.Resources.AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if (res == DialogResult.Cancel)
					return;
				else if (res == DialogResult.Yes)
				{
					// A new grammar has no file name yet, so it goes to SaveGrammar rather than
					// FileSave, whose empty-name check would refuse it.
					if (newGrammar)
						SaveGrammar();
					else
						FileSave();
					if (!dataWritten)
						return;
				}
			}

			// Open the dialog.
			mainForm.Cursor = Cursors.WaitCursor;
			ChooseLibraryDlg csDlg = new ChooseLibraryDlg();
			csDlg.Type = ChooseLibraryDlg.LibraryType.Grammar;
			csDlg.BlueFusion = blueFusionHelper;
			csDlg.FileDesc = mainForm.GetText(mainForm.textBoxGrammar);
			csDlg.IsOldFileExist = this.FileName.Length > 0;
			csDlg.CheckCanEditHandler = new CheckCanEditHandler(CheckCanEdit);
			csDlg.FreeCurrentFileEventHandler = new EventHandler(this.CloseCurrentFile);

			res = csDlg.ShowDialog();
			// The cursor is restored before the result is checked, so a cancelled dialog does not
			// leave the wait cursor showing.
			mainForm.Cursor = Cursors.Default;
			if (res != DialogResult.OK)
				return;

			// Open the selected grammar file.
			if (csDlg.NewFile)
			{
				mainForm.SetText(mainForm.textBoxGrammar, Properties.Resources.NewGrammarNamePlaceholder, true);
				FileNew();
			}
			else
			{
				// ClearGrammar empties the tree and dictionary without touching the helper;
				// FileOpen then rebuilds both from the chosen file.
				ClearGrammar();
				string newFileName = GetFileNameFromDesc(csDlg.FileDesc);
				this.FileOpen(newFileName, csDlg.FileDesc);
			}
		}

		public void SaveGrammar(object sender, EventArgs e)
		{
			SaveGrammar();
		}

		/// <summary>
		/// Adds a category without a dialog; FileNew uses it for NUM.
		/// </summary>
		public void AddCategory(string abbrev, string name, bool derived)
		{
			TreeNode n;
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			CategoryInfo info = new CategoryInfo();

			info.Abbrev = abbrev;
			info.Name = name;
			// Image 1 marks basic category nodes and 2 derived ones; AfterSelect, SetEditMenuState
			// and the delete handler read these indices to tell node kinds apart.
			if (derived)
			{
				info.Derived = true;
				n = derivedTop.Nodes.Add(abbrev, abbrev, 2, 2);
				sorter.SortChildNodes(derivedTop);
			}
			else
			{
				info.Derived = false;
				n = basicTop.Nodes.Add(abbrev, abbrev, 1, 1);
				sorter.SortChildNodes(basicTop);
			}

			// The indexer replaces an entry with the same abbreviation instead of throwing as
			// Dictionary.Add would.
			categories[abbrev] = info;
			mainForm.GrammarRulesView.SelectedNode = n;
			n.EnsureVisible();
			SetDataChanged();
		}

		/// <summary>
		/// Shows the add-category dialog and returns the new abbreviation, or "" when both kinds
		/// are disallowed or the dialog is cancelled. The dialog starts on the kind of root the
		/// current selection sits under and gets every existing abbreviation.
		/// </summary>
		public string AddCategory(bool allowBasic, bool allowDerived)
		{
			if (!allowBasic && !allowDerived)
				return "";

			AddCategory dlg = new AddCategory();
			bool cursorNode = true;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node != null)
			{
				// Climbs to the root; its Index is 0 for basicTop and 1 for derivedTop because
				// FileNew and LoadFile add them in that order.
				while (node.Parent != null)
					node = node.Parent;
				if (node.Index == 0)
					cursorNode = true; // Basic
				else
					cursorNode = false; // Derived
			}

			dlg.BlueFusion = blueFusionHelper;
			dlg.AllowBasic = allowBasic;
			dlg.AllowDerived = allowDerived;
			// 0 means basic and 1 derived, the same coding read back from dlg.CategoryType below.
			dlg.CategoryType = (cursorNode ? 0 : 1);

			// Set the Categories
			foreach (var kvpair in categories)
				dlg.Categories.Add(kvpair.Key, 1);

			// Show the dialog.
			if (dlg.ShowDialog() != DialogResult.OK)
				return "";

			// Add the category.
			TreeNode n;
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			CategoryInfo info = new CategoryInfo();
			info.Abbrev = dlg.AbbrevText;
			info.Name = dlg.NameText;
			if (dlg.CategoryType == 0)
			{
				info.Derived = false;
				n = basicTop.Nodes.Add(dlg.AbbrevText, dlg.AbbrevText, 1, 1);
				sorter.SortChildNodes(basicTop);
			}
			else
			{
				info.Derived = true;
				n = derivedTop.Nodes.Add(dlg.AbbrevText, dlg.AbbrevText, 2, 2);
				sorter.SortChildNodes(derivedTop);
			}

			categories[dlg.AbbrevText] = info;
			mainForm.GrammarRulesView.SelectedNode = n;
			n.EnsureVisible();
			SetDataChanged();
			return dlg.AbbrevText;
		}

		/// <summary>
		/// Returns the Name for an abbreviation, or "" when it is unknown.
		/// </summary>
		public string GetCategoryDescription(string abbrev)
		{
			if (!categories.ContainsKey(abbrev))
				return "";

			CategoryInfo info = categories[abbrev];
			return info.Name;
		}

		/// <summary>
		/// Formats "abbrev (Name)", for example "NUM (Number)"; ParseCategoryAndDescription
		/// reverses this. Unknown abbreviations give "".
		/// </summary>
		public string BuildCategoryAndDescription(string abbrev)
		{
			if (!categories.ContainsKey(abbrev))
				return "";

			CategoryInfo info = categories[abbrev];
			return abbrev + " (" + info.Name + ")";
		}

		/// <summary>
		/// Splits text built by BuildCategoryAndDescription back into abbreviation and name,
		/// leaving both "" when no split fits. Each " (" is tried from left to right, so an
		/// abbreviation that itself contains " (" still parses; a split counts only when the left
		/// part is a known abbreviation whose Name equals the rest without its last character.
		/// </summary>
		public void ParseCategoryAndDescription(string fullStr, out string abbrev, out string desc)
		{
			abbrev = "";
			desc = "";

			int pos = 0;
			while (pos < fullStr.Length)
			{
				int firstIndex = fullStr.IndexOf(" (", pos);
				if (firstIndex == -1)
					break;

				string a = fullStr.Substring(0, firstIndex);
				if (categories.ContainsKey(a))
				{
					string name;
					// Skips the " (" and drops the final character: for "NUM (Number)", length 12
					// and firstIndex 3 give len 12 - 3 - 3 = 6 and name "Number" taken from index
					// 5.
					int len = fullStr.Length - firstIndex - 3;
					if (len > 0)
					{
						name = fullStr.Substring(firstIndex + 2, len);
					}
					else
					{
						name = "";
					}

					if (categories[a].Name == name)
					{
						abbrev = a;
						desc = name;
						break;
					}
				}

				// Searching again one past this match finds the next " (" further right, while the
				// candidate abbreviation still starts at index 0.
				pos = firstIndex + 1;
			}
		}

		/// <summary>
		/// Appends a rule to an existing derived category and shows it in the tree. Returns false
		/// for an empty category name, Unknown priority, an empty rule or a category with no node
		/// under derivedTop; returns true with ruleExists set when the same ordered list is already
		/// there, leaving the model unchanged.
		/// </summary>
		public bool AddRule(string category, CategoryLikelihood priority, List<string> ruleCats, out bool ruleExists)
		{
			ruleExists = false;
			if (category.Length == 0 || priority == CategoryLikelihood.Unknown || ruleCats.Count == 0)
				return false;

			// Find the derived category.
			TreeNode idNode = null;
			// Only nodes under derivedTop are searched, so a basic category is rejected here even
			// though the dictionary holds it.
			foreach (TreeNode node in derivedTop.Nodes)
			{
				if (node.Text == category)
				{
					idNode = node;
					break;
				}
			}
			if (idNode == null)
				return false;

			// Check for duplicates.
			StringBuilder b = new StringBuilder();
			// Existing rules are keyed by their categories joined with '|', so ["A", "B"] becomes
			// "A|B" and matches only the same order.
			Dictionary<string, int> ruleDict = new Dictionary<string, int>();
			CategoryInfo info = categories[category];
			foreach (RuleInfo rule in info.Rules)
			{
				b.Length = 0;
				foreach (string cat in rule.Categories)
				{
					if (b.Length > 0)
						b.Append('|');
					b.Append(cat);
				}

				// Dictionary.Add throws ArgumentException on a key already present; such repeats
				// are skipped since one key suffices for the lookup below.
				try
				{
					ruleDict.Add(b.ToString(), 1);
				}
				catch (ArgumentException)
				{
					// Ignore duplicates.
				}
			}
			b.Length = 0;
			foreach (string cat in ruleCats)
			{
				if (b.Length > 0)
					b.Append('|');
				b.Append(cat);
			}
			if (ruleDict.ContainsKey(b.ToString()))
			{
				ruleExists = true;
				return true;
			}

			// Add the rule.
			RuleInfo rinfo = new RuleInfo();
			rinfo.Priority = priority;
			b.Length = 0;
			foreach (string cat in ruleCats)
			{
				rinfo.Categories.Add(cat);
				if (b.Length > 0)
					b.Append("  ");
				b.Append(cat);
			}
			info.Rules.Add(rinfo);

			// Add it to the tree.
			int ruleImageIndex;
			// Rule images encode priority: VeryHigh 3, High 4, Low 6, VeryLow 7 and 5 for anything
			// else; LoadFile uses the same table.
			switch (priority)
			{
				case CategoryLikelihood.VeryLow:
					ruleImageIndex = 7;
					break;
				case CategoryLikelihood.Low:
					ruleImageIndex = 6;
					break;
				case CategoryLikelihood.High:
					ruleImageIndex = 4;
					break;
				case CategoryLikelihood.VeryHigh:
					ruleImageIndex = 3;
					break;
				default:
					ruleImageIndex = 5;
					break;
			}
			TreeNode n = idNode.Nodes.Add(b.ToString(), b.ToString(), ruleImageIndex, ruleImageIndex);
			// Tag is the rule's index in info.Rules; handlers read it back with (int)node.Tag, so
			// removals must renumber later tags.
			n.Tag = info.Rules.Count - 1;
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(idNode);
			mainForm.GrammarRulesView.SelectedNode = n;
			n.EnsureVisible();
			SetDataChanged();
			return true;
		}

		/// <summary>
		/// Removes the first rule of a derived category whose categories equal ruleList in order,
		/// then deletes its tree node and shifts later Tags down. Does nothing for an unknown or
		/// basic category or when no rule matches.
		/// </summary>
		public void RemoveRuleFromCategory(string category, List<string> ruleList)
		{
			// Remove it from the data.
			if (!categories.ContainsKey(category))
				return;
			CategoryInfo ci = categories[category];
			if (!ci.Derived)
				return;
			int removeIndex = -1;
			for (int i = 0; i < ci.Rules.Count; i++)
			{
				RuleInfo ri = ci.Rules[i];
				if (ri.Categories.Count == ruleList.Count)
				{
					bool match = true;
					for (int j = 0; j < ri.Categories.Count; j++)
					{
						if (ri.Categories[j] != ruleList[j])
						{
							match = false;
							break;
						}
					}
					if (match)
					{
						ci.Rules.RemoveAt(i);
						numRules--;
						removeIndex = i;
						break;
					}
				}
			}
			if (removeIndex == -1)
				return;

			// Remove it from the tree.
			foreach (TreeNode tNode in derivedTop.Nodes)
			{
				if (tNode.Text == category)
				{
					foreach (TreeNode rNode in tNode.Nodes)
					{
						if ((int)rNode.Tag == removeIndex)
						{
							tNode.Nodes.Remove(rNode);
							break;
						}
					}
					// Example: with rules 0, 1 and 2 and rule 1 removed, the node tagged 2 becomes
					// 1 so it indexes info.Rules again; smaller tags stay as they are.
					foreach (TreeNode rNode in tNode.Nodes)
					{
						int ruleIndex = (int)rNode.Tag;
						if (ruleIndex > removeIndex)
							ruleIndex--;
						rNode.Tag = ruleIndex;
					}
					break;
				}
			}
			SetDataChanged();
		}

		/// <summary>
		/// Returns the derived category holding a rule equal to ruleList with the greatest
		/// priority, or "" when none matches. Priorities compare by enum value with &gt;, so a
		/// match not above Unknown is never chosen, and on a tie the category met first in
		/// dictionary order is kept.
		/// </summary>
		public string DetermineDerivedCategoryFromRule(List<string> ruleList)
		{
			CategoryLikelihood priority = CategoryLikelihood.Unknown;
			string retCat = "";

			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				CategoryInfo ci = kvpair.Value;
				if (!ci.Derived)
					continue;

				foreach (RuleInfo ri in ci.Rules)
				{
					if (ri.Categories.Count == ruleList.Count)
					{
						bool match = true;
						for (int j = 0; j < ri.Categories.Count; j++)
						{
							if (ri.Categories[j] != ruleList[j])
							{
								match = false;
								break;
							}
						}

						if (match && ri.Priority > priority)
						{
							retCat = kvpair.Key;
							priority = ri.Priority;
						}
					}
				}
			}
			return retCat;
		}

		/// <summary>
		/// True only when category is a known derived category with a rule equal to ruleList in the
		/// same order; basic or unknown categories give false.
		/// </summary>
		public bool RuleExistsForCategory(string category, List<string> ruleList)
		{
			if (!categories.ContainsKey(category))
				return false;
			CategoryInfo ci = categories[category];
			if (!ci.Derived)
				return false;

			foreach (RuleInfo ri in ci.Rules)
			{
				if (ri.Categories.Count == ruleList.Count)
				{
					bool match = true;
					for (int j = 0; j < ri.Categories.Count; j++)
					{
						if (ri.Categories[j] != ruleList[j])
						{
							match = false;
							break;
						}
					}
					if (match)
						return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Built afresh on each read and sorted with the default string comparer.
		/// </summary>
		public List<string> BasicCategories
		{
			get
			{
				List<string> retList = new List<string>();
				foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
				{
					if (!kvpair.Value.Derived)
						retList.Add(kvpair.Key);
				}
				retList.Sort();
				return retList;
			}
		}

		public List<string> DerivedCategories
		{
			get
			{
				List<string> retList = new List<string>();
				foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
				{
					if (kvpair.Value.Derived)
						retList.Add(kvpair.Key);
				}
				retList.Sort();
				return retList;
			}
		}

		/// <summary>
		/// Acts only while the grammar tab (index 4) is shown. Adding a category needs an open or
		/// new grammar, renaming and deleting need a category or rule node, and Add Rule needs an
		/// image index of 2 or more, that is a derived category or one of its rules.
		/// </summary>
		public void SetEditMenuState()
		{
			if (mainForm.ParseToolTab.SelectedIndex != 4)
				return;

			if (newGrammar || fileName.Length > 0)
				mainForm.GrammarAddCategoryMenuItem.Enabled = true;
			else
				mainForm.GrammarAddCategoryMenuItem.Enabled = false;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;

			if (node == null || node == basicTop || node == derivedTop)
			{
				mainForm.GrammarChangeCatAbbrevMenuItem.Enabled = false;
				mainForm.GrammarDeleteSelItemMenuItem.Enabled = false;
				mainForm.GrammarAddRuleMenuItem.Enabled = false;
			}
			else
			{
				mainForm.GrammarChangeCatAbbrevMenuItem.Enabled = true;
				mainForm.GrammarDeleteSelItemMenuItem.Enabled = true;
				if (node.ImageIndex >= 2)
					mainForm.GrammarAddRuleMenuItem.Enabled = true;
				else
					mainForm.GrammarAddRuleMenuItem.Enabled = false;
			}
		}

		/// <summary>
		/// Sets curCatInfo from the new selection and switches the property panel: roots clear it,
		/// category nodes (images 1 and 2) show the category, and rule nodes (above 2) show the
		/// rule through the parent's entry and the node's Tag. Menu states are refreshed after
		/// every selection.
		/// </summary>
		public void GrammarRulesViewAfterSelect(object sender, TreeViewEventArgs e)
		{
			curCatInfo = null;

			if (e.Node != null)
			{
				if (e.Node == basicTop || e.Node == derivedTop)
				{
					DisplayCategory();
				}
				else if (e.Node.ImageIndex == 1 || e.Node.ImageIndex == 2)
				{
					if (categories.ContainsKey(e.Node.Text))
					{
						curCatInfo = categories[e.Node.Text];
						DisplayCategory();
					}
				}
				else if (e.Node.ImageIndex > 2)
				{
					TreeNode parent = e.Node.Parent;
					// A rule node's parent is its category node, whose text is the dictionary key.
					curCatInfo = categories[parent.Text];
					DisplayRule((int)e.Node.Tag);
				}
			}

			SetEditMenuState();
		}

		public void RuleCatList_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetButtonState();
		}

		/// <summary>
		/// An empty name is refused: the stored name is put back and focus returns with the caret
		/// at its end. Any other text is written to the current category at once and marks the
		/// grammar changed, even when it equals the old name.
		/// </summary>
		private void NameText_LostFocus(object sender, EventArgs e)
		{
			if (mainForm.NameText.Text.Length == 0)
			{
				MessageBox.Show("The Name of the category may not be empty. The change will not be applied.", Properties.Resources.AppTitle + " - " + "Name Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				if (curCatInfo != null)
				{
					mainForm.NameText.Text = curCatInfo.Name;
					mainForm.NameText.Focus();
					mainForm.NameText.Select(mainForm.NameText.Text.Length, 0);
				}
			}
			else
			{
				if (curCatInfo != null)
				{
					curCatInfo.Name = mainForm.NameText.Text;
					SetDataChanged();
				}
			}
		}

		/// <summary>
		/// Appends a category picked in a dialog to the selected rule, whose index comes from the
		/// selected node's Tag. While the rule is still empty the parent category is left out of
		/// the choices, so it cannot become the rule's first item.
		/// </summary>
		private void AddCategory_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			int ruleIndex = (int)node.Tag;

			AddRuleCategory dlg = new AddRuleCategory();
			dlg.Title = "Add Rule Category";

			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				CategoryInfo info = kvpair.Value;
				if (curCatInfo.Rules[ruleIndex].Categories.Count == 0 && info.Abbrev == curCatInfo.Abbrev)
					continue;
				dlg.Categories.Add(info.Abbrev);
			}

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			StringBuilder b = new StringBuilder();
			foreach (string name in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(name);
			}
			// Captured before the append so RuleChanged gets the rule's earlier form.
			string oldRuleText = b.ToString();

			curCatInfo.Rules[ruleIndex].Categories.Add(dlg.SelectedCategory);
			if (categories[dlg.SelectedCategory].Derived)
				mainForm.RuleCatList.Items.Add(dlg.SelectedCategory, 2);
			else
				mainForm.RuleCatList.Items.Add(dlg.SelectedCategory, 1);

			// Node text grows by two spaces and the new abbreviation, matching the format used
			// elsewhere; an empty rule gets just the abbreviation.
			string ruleText = node.Text;
			if (ruleText.Length > 0)
				ruleText = ruleText + "  ";
			ruleText = ruleText + dlg.SelectedCategory;
			node.Text = ruleText;
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(node.Parent);
			mainForm.GrammarRulesView.SelectedNode = node;

			// A rule that was empty had no earlier form for listeners, so RuleChanged is raised
			// only when oldRuleText is not empty.
			if (RuleChanged != null && oldRuleText.Length > 0)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
		}

		/// <summary>
		/// Replaces the selected item of the selected rule with a category picked in a dialog.
		/// Picking the same text does nothing, and for slot 0 the parent category is not offered,
		/// so the rule cannot start with itself.
		/// </summary>
		public void EditCategory_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			// Get the selected item.
			if (mainForm.RuleCatList.SelectedIndices.Count == 0)
				return;
			int listIndex = mainForm.RuleCatList.SelectedIndices[0];

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			int ruleIndex = (int)node.Tag;

			AddRuleCategory dlg = new AddRuleCategory();
			dlg.Title = "Edit Rule Category";
			dlg.SelectedCategory = mainForm.RuleCatList.Items[listIndex].Text;

			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				CategoryInfo info = kvpair.Value;
				if (listIndex == 0 && info.Abbrev == curCatInfo.Abbrev)
					continue;
				dlg.Categories.Add(info.Abbrev);
			}

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			// Check if the list item has changed.
			if (dlg.SelectedCategory == mainForm.RuleCatList.Items[listIndex].Text)
				return;

			// Build the old rule to pass to the RuleChanged event.
			StringBuilder b = new StringBuilder();
			foreach (string name in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(name);
			}
			string oldRuleText = b.ToString();

			// The rule list, the list view item and the node text are updated together so all
			// three stay aligned by position.
			curCatInfo.Rules[ruleIndex].Categories[listIndex] = dlg.SelectedCategory;
			if (categories[dlg.SelectedCategory].Derived)
				mainForm.RuleCatList.Items[listIndex].ImageIndex = 2;
			else
				mainForm.RuleCatList.Items[listIndex].ImageIndex = 1;
			mainForm.RuleCatList.Items[listIndex].Text = dlg.SelectedCategory;

			string ruleText = "";
			for (int i = 0; i < curCatInfo.Rules[ruleIndex].Categories.Count; i++)
			{
				if (i > 0)
					ruleText = ruleText + "  ";
				ruleText = ruleText + curCatInfo.Rules[ruleIndex].Categories[i];
			}
			node.Text = ruleText;

			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(node.Parent);
			mainForm.GrammarRulesView.SelectedNode = node;

			if (RuleChanged != null)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
		}

		/// <summary>
		/// Removes the selected item from the selected rule. Removing slot 0 is refused when slot 1
		/// holds the parent category, since that item would then move to the front.
		/// </summary>
		public void DeleteCategory_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			// Get the selected item.
			if (mainForm.RuleCatList.SelectedIndices.Count == 0)
				return;
			int listIndex = mainForm.RuleCatList.SelectedIndices[0];

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			int ruleIndex = (int)node.Tag;

			// Example: rule "A  X  B" of category X; deleting A would leave "X  B", so the check
			// sees Categories[1] == "X" and stops.
			if (listIndex == 0 && curCatInfo.Rules[ruleIndex].Categories.Count > 1 &&
					curCatInfo.Rules[ruleIndex].Categories[1] == curCatInfo.Abbrev)
			{
				MessageBox.Show("You cannot delete this category, because doing so\nwill cause left recursion in the current rule. If you need\nto delete this category, first change the rule so that the\nsecond category is not the same as the derived category\nto which this rule belongs.",
					Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			StringBuilder b = new StringBuilder();
			foreach (string name in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(name);
			}
			string oldRuleText = b.ToString();

			// Deleting the last item leaves an empty rule, which SaveData refuses until categories
			// are added or the rule is deleted.
			curCatInfo.Rules[ruleIndex].Categories.RemoveAt(listIndex);
			mainForm.RuleCatList.Items.RemoveAt(listIndex);

			string ruleText = "";
			for (int i = 0; i < curCatInfo.Rules[ruleIndex].Categories.Count; i++)
			{
				if (i > 0)
					ruleText = ruleText + "  ";
				ruleText = ruleText + curCatInfo.Rules[ruleIndex].Categories[i];
			}
			node.Text = ruleText;

			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(node.Parent);
			mainForm.GrammarRulesView.SelectedNode = node;

			if (RuleChanged != null)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
			// The list selection changes after RemoveAt, so the Edit, Delete and Move buttons are
			// set again.
			SetButtonState();
		}

		public void GrammarAddCategoryMenuItem_Click(object sender, EventArgs e)
		{
			this.AddCategory(true, true);
		}

		/// <summary>
		/// Renames the selected category, or the parent of a selected rule, and rewrites every use
		/// of the old abbreviation in every derived category's rules, node texts included. NUM
		/// cannot be renamed and an unchanged abbreviation does nothing; listeners get old and new
		/// names through the event for the category's kind.
		/// </summary>
		public void GrammarChangeCatAbbrevMenuItem_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			if (node.ImageIndex > 2)
			{
				// It is a rule. Change the node to its parent.
				node = node.Parent;
			}
			// Looked up from the node's text, while the rename below writes through curCatInfo;
			// AfterSelect sets both from the same node.
			CategoryInfo info = categories[node.Text];
			string oldAbbrev = info.Abbrev;

			// Make sure NUM wasn't changed.
			if (info.Abbrev == "NUM")
			{
				MessageBox.Show("You cannot modify the reserved NUM category", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Taken before the rename, because the event raised at the end depends on the
			// category's kind.
			bool basicCat = (info.Derived ? false : true);

			AddCategory dlg = new AddCategory();
			dlg.EditMode = true;
			dlg.BlueFusion = this.blueFusionHelper;

			// Set the Categories
			foreach (var kvpair in categories)
				dlg.Categories.Add(kvpair.Key, 1);

			dlg.AbbrevText = oldAbbrev;
			dlg.NameText = info.Name;

			if (dlg.ShowDialog() != DialogResult.OK)
				return;

			// Make sure it really changed.
			if (dlg.AbbrevText == oldAbbrev)
				return;

			// Change the old abbreviation in the tree and category dictionary.
			curCatInfo.Abbrev = dlg.AbbrevText;
			node.Text = dlg.AbbrevText;
			mainForm.AbbrevText.Text = dlg.AbbrevText;
			// Adding the new key before removing the old one moves the same CategoryInfo, so its
			// rules stay attached.
			categories[dlg.AbbrevText] = curCatInfo;
			categories.Remove(oldAbbrev);

			// Change any occurence of the old abbreviation for derived categories.
			foreach (KeyValuePair<string, CategoryInfo> kvPair in categories)
			{
				CategoryInfo cat = kvPair.Value;
				if (cat.Derived)
				{
					// The derived category's node is found by text so the changed rules' node
					// texts can be updated through their Tags.
					TreeNode catNode = null;
					foreach (TreeNode tn in derivedTop.Nodes)
					{
						if (tn.Text == cat.Abbrev)
						{
							catNode = tn;
							break;
						}
					}

					// Loop through the rules for the derived category.
					bool changed = false;
					int i, count = cat.Rules.Count;
					for (i = 0; i < count; i++)
					{
						bool ruleChanged = false;
						string newRuleText = "";

						// Loop through the categories for each rule.
						int j, catCount = cat.Rules[i].Categories.Count;
						for (j = 0; j < catCount; j++)
						{
							// See if this rule needs to change.
							if (cat.Rules[i].Categories[j] == oldAbbrev)
							{
								cat.Rules[i].Categories[j] = dlg.AbbrevText;
								ruleChanged = true;
								changed = true;
							}

							// Build the new rule text for the rule in case we need it.
							if (j > 0)
								newRuleText = newRuleText + "  ";
							newRuleText = newRuleText + cat.Rules[i].Categories[j];
						}

						// Change the rule text in the tree if it had the old abbrev.
						if (ruleChanged)
						{
							// Tags match i because each rule node's Tag is its index in cat.Rules.
							foreach (TreeNode ruleNode in catNode.Nodes)
							{
								if ((int)ruleNode.Tag == i)
								{
									ruleNode.Text = newRuleText;
									break;
								}
							}
						}
					}

					if (changed)
					{
						ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
						sorter.SortChildNodes(catNode);
						// Sorting can move nodes, so the renamed category's node is selected
						// again.
						mainForm.GrammarRulesView.SelectedNode = node;
					}
				}
			}

			if (basicCat)
			{
				if (BasicCategoryChanged != null)
					BasicCategoryChanged(this, new GrammarEventArgs(oldAbbrev, dlg.AbbrevText, ""));
			}
			else
			{
				if (DerivedCategoryChanged != null)
					DerivedCategoryChanged(this, new GrammarEventArgs(oldAbbrev, dlg.AbbrevText, ""));
			}
			SetDataChanged();
		}

		/// <summary>
		/// While the Name box has focus this acts like the Delete key: with no selection it selects
		/// the character after the caret and removes it. Otherwise it deletes the selected rule, or
		/// the selected category after taking it out of the rules that use it.
		/// </summary>
		public void GrammarDeleteSelItemMenuItem_Click(object sender, EventArgs e)
		{
			if (mainForm.NameText.Focused)
			{
				if (mainForm.NameText.SelectionLength == 0)
					mainForm.NameText.SelectionLength = 1;
				mainForm.NameText.SelectedText = "";
				return;
			}

			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;

			// Rule nodes use images above 2; category images are 1 and 2.
			if (node.ImageIndex > 2)
			{
				// It is a rule.
				DeleteRule();
			}
			else
			{
				// It is a category.
				string abbrev = node.Text;

				// Make sure NUM wasn't changed.
				if (abbrev == "NUM")
				{
					MessageBox.Show("You cannot delete the reserved NUM category", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// Remove the category from any macros that use it.
				bool removeAll = false, keepRest = false, removedAny = false;
				foreach (KeyValuePair<string, CategoryInfo> kvPair in categories)
				{
					CategoryInfo cat = kvPair.Value;
					if (cat.Derived)
					{
						TreeNode catNode = null;
						foreach (TreeNode tn in derivedTop.Nodes)
						{
							if (tn.Text == cat.Abbrev)
							{
								catNode = tn;
								break;
							}
						}

						// Loop through the rules for the derived category.
						bool changed = false;
						int i, count = cat.Rules.Count;
						for (i = 0; i < count; i++)
						{
							bool ruleChanged = false;
							string newRuleText = "";

							// Loop through the categories for each rule.
							int j = 0;
							while (j < cat.Rules[i].Categories.Count)
							{
								// See if this rule needs to change.
								if (!keepRest && cat.Rules[i].Categories[j] == abbrev)
								{
									if (!removeAll)
									{
										DelCategory dlg = new DelCategory();
										dlg.Abbrev = abbrev;
										dlg.GrammarEdit = this;
										DialogResult dlgRes = dlg.ShowDialog();
										mainForm.Refresh();
										// Yes removes this and every later use without asking; No
										// keeps this one and all later ones; any other result
										// removes only this one and asks again at the next use.
										if (dlgRes == DialogResult.Yes)
										{
											removeAll = true;
										}
										else if (dlgRes == DialogResult.No)
										{
											keepRest = true;
											// continue without advancing j revisits the same item,
											// which now takes the else branch because keepRest is
											// true.
											continue;
										}
									}
									// j is not advanced after RemoveAt because the next item has
									// moved into slot j.
									cat.Rules[i].Categories.RemoveAt(j);
									ruleChanged = true;
									changed = true;
									removedAny = true;
								}
								else
								{
									// Build the new rule text for the rule in case we need it.
									if (newRuleText.Length > 0)
										newRuleText = newRuleText + "  ";
									newRuleText = newRuleText + cat.Rules[i].Categories[j];
									j++;
								}
							}

							// Change the rule text in the tree if it had the deleted category.
							if (ruleChanged)
							{
								foreach (TreeNode ruleNode in catNode.Nodes)
								{
									if ((int)ruleNode.Tag == i)
									{
										ruleNode.Text = newRuleText;
										break;
									}
								}
							}
						}

						if (changed)
						{
							ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
							sorter.SortChildNodes(catNode);
						}
					}
				}

				// Declining keeps the category; removals made before declining stay and still mark
				// the grammar changed.
				if (keepRest)
				{
					if (removedAny)
						SetDataChanged();
					return;
				}

				// Remove the category.
				int imageIndex = node.ImageIndex;
				// Cleared first because the category it points to is being removed.
				curCatInfo = null;
				categories.Remove(abbrev);
				mainForm.GrammarRulesView.Nodes.Remove(node);
				if (imageIndex == 1)
				{
					if (BasicCategoryChanged != null)
						BasicCategoryChanged(this, new GrammarEventArgs(abbrev, "", ""));
				}
				else
				{
					if (DerivedCategoryChanged != null)
						DerivedCategoryChanged(this, new GrammarEventArgs(abbrev, "", ""));
				}
			}
			SetDataChanged();
		}

		/// <summary>
		/// Appends an empty Medium rule to the current category and selects its new node, drawn
		/// with priority image 5. Its Tag is the earlier rule count, which is the index Rules.Add
		/// gives it. The empty rule blocks saving until it gets categories, and the priority list
		/// gets focus for the next edit.
		/// </summary>
		public void GrammarAddRuleMenuItem_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			if (node.ImageIndex > 2)
			{
				// It is a rule. Change the node to its parent.
				node = node.Parent;
			}
			int ruleIndex = curCatInfo.Rules.Count;

			RuleInfo rinfo = new RuleInfo();
			rinfo.Priority = CategoryLikelihood.Medium;
			curCatInfo.Rules.Add(rinfo);
			TreeNode ruleNode = node.Nodes.Add("", "", 5, 5);
			ruleNode.Tag = ruleIndex;
			ruleNode.EnsureVisible();
			mainForm.GrammarRulesView.SelectedNode = ruleNode;
			mainForm.PriorityDropList.Focus();
			SetDataChanged();
		}

		/// <summary>
		/// Writes the priority picked in the drop list to the selected rule and repaints the node
		/// from the same table AddRule uses, with 8 for Unknown. A pick equal to the stored
		/// priority does nothing, so setting the list to the stored value marks no change; an empty
		/// selection counts as Unknown.
		/// </summary>
		public void PriorityDropList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;

			int ruleIndex = (int)node.Tag;
			CategoryLikelihood priority;
			PriorityInfo pInfo = (PriorityInfo)mainForm.PriorityDropList.SelectedItem;
			if (pInfo == null)
				priority = CategoryLikelihood.Unknown;
			else
				priority = pInfo.Priority;
			if (priority != curCatInfo.Rules[ruleIndex].Priority)
			{
				// Set the likelihood code.
				curCatInfo.Rules[ruleIndex].Priority = priority;

				// Change the image for notifying of change in priority.
				switch (priority)
				{
					case CategoryLikelihood.VeryHigh:
						node.ImageIndex = node.SelectedImageIndex = 3;
						break;
					case CategoryLikelihood.High:
						node.ImageIndex = node.SelectedImageIndex = 4;
						break;
					case CategoryLikelihood.Medium:
						node.ImageIndex = node.SelectedImageIndex = 5;
						break;
					case CategoryLikelihood.Low:
						node.ImageIndex = node.SelectedImageIndex = 6;
						break;
					case CategoryLikelihood.VeryLow:
						node.ImageIndex = node.SelectedImageIndex = 7;
						break;
					default:
						node.ImageIndex = node.SelectedImageIndex = 8;
						break;
				}

				// Signal that the rule has changed.
				if (RuleChanged != null && curCatInfo.Rules[ruleIndex].Categories.Count > 0)
				{
					StringBuilder b = new StringBuilder();
					foreach (string name in curCatInfo.Rules[ruleIndex].Categories)
					{
						if (b.Length > 0)
							b.Append("|");
						b.Append(name);
					}
					string oldRuleText = b.ToString();
					RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
				}

				SetDataChanged();
			}
		}

		/// <summary>
		/// Turns a derived category into a basic one. Its rules are discarded after confirmation,
		/// and declining puts the Derived button back. A new node is added under basicTop and the
		/// old one removed, and DerivedCategoryChanged tells listeners the derived category is
		/// gone.
		/// </summary>
		public void TypeOpt1_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			if (!curCatInfo.Derived)
				return; // No type change.

			if (curCatInfo.Rules.Count > 0)
			{
				if (MessageBox.Show("All rules associated with this category will be deleted. Continue anyway?",
					Properties.Resources.AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					mainForm.TypeOpt2.Checked = true;
					mainForm.TypeOpt2.Focus();
					return;
				}
			}

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;

			// The new node is added before the old one is removed; selecting it raises
			// AfterSelect, which refreshes the panel.
			TreeNode newNode = basicTop.Nodes.Add(curCatInfo.Abbrev, curCatInfo.Abbrev, 1, 1);
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(basicTop);
			curCatInfo.Derived = false;
			curCatInfo.Rules.Clear();
			mainForm.GrammarRulesView.Nodes.Remove(node);

			mainForm.GrammarRulesView.SelectedNode = newNode;
			newNode.EnsureVisible();
			mainForm.TypeOpt1.Focus();

			if (DerivedCategoryChanged != null)
				DerivedCategoryChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", ""));
			SetDataChanged();
		}

		/// <summary>
		/// Turns a basic category into a derived one with no rules. NUM refuses the change and the
		/// Basic button is set again. Listeners get BasicCategoryChanged since the basic category
		/// no longer exists; a derived category with no rules cannot be saved, so rules must be
		/// added next.
		/// </summary>
		public void TypeOpt2_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			if (curCatInfo.Derived)
				return; // No type change.

			// Make sure NUM wasn't changed.
			if (curCatInfo.Abbrev == "NUM")
			{
				MessageBox.Show("You cannot modify the reserved NUM category", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				mainForm.TypeOpt1.Checked = true;
				mainForm.TypeOpt1.Focus();
				return;
			}

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;

			TreeNode newNode = derivedTop.Nodes.Add(curCatInfo.Abbrev, curCatInfo.Abbrev, 2, 2);
			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(derivedTop);
			curCatInfo.Derived = true;
			mainForm.GrammarRulesView.Nodes.Remove(node);
			mainForm.GrammarRulesView.SelectedNode = newNode;
			newNode.EnsureVisible();
			mainForm.TypeOpt2.Focus();
			if (BasicCategoryChanged != null)
				BasicCategoryChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", ""));
			SetDataChanged();
		}

		/// <summary>
		/// Shows a context menu for right-clicks that land inside a node's bounds; clicks elsewhere
		/// on the row are ignored. The node is selected first so AfterSelect updates curCatInfo and
		/// the menu states before the items are cloned, and each clone calls the same handler as
		/// its original.
		/// </summary>
		public void GrammarRulesView_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			TreeViewHitTestInfo info = mainForm.GrammarRulesView.HitTest(e.Location);
			if (info.Node == null || !info.Node.Bounds.Contains(e.Location))
				return;

			// Make sure the node is selected
			if (!info.Node.IsSelected)
				mainForm.GrammarRulesView.SelectedNode = info.Node;

			ContextMenuStrip ctxt = new ContextMenuStrip();
			ctxt.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());

			// Clone the Add Category menu item.
			ToolStripMenuItem addCat = MiscUtils.CloneMenuItem(mainForm.GrammarAddCategoryMenuItem);
			addCat.Click += this.GrammarAddCategoryMenuItem_Click;

			// Clone the Change Category Abbreviation menu item.
			ToolStripMenuItem changeAbbrev = MiscUtils.CloneMenuItem(mainForm.GrammarChangeCatAbbrevMenuItem);
			changeAbbrev.Click += this.GrammarChangeCatAbbrevMenuItem_Click;

			// Clone the Add Rule menu item.
			ToolStripMenuItem addRule = MiscUtils.CloneMenuItem(mainForm.GrammarAddRuleMenuItem);
			addRule.Click += this.GrammarAddRuleMenuItem_Click;

			// Clone the Delete Selected Item menu item.
			ToolStripMenuItem deleteItem = MiscUtils.CloneMenuItem(mainForm.GrammarDeleteSelItemMenuItem);
			deleteItem.Click += this.GrammarDeleteSelItemMenuItem_Click;

			ctxt.Items.AddRange(new ToolStripItem[] 
			{ 
				addCat,
				changeAbbrev,
				new ToolStripSeparator(),
				addRule,
				deleteItem 
			});
			ctxt.Show(mainForm.GrammarRulesView, e.Location);
		}

		/// <summary>
		/// Moves the selected rule item up one slot in both the list view and the rule. Moving slot
		/// 1 up is refused when slot 1 holds the parent category, which would then start the rule;
		/// SetButtonState disables this button on slot 0.
		/// </summary>
		public void MoveCategoryUp_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			// Get the selected item.
			if (mainForm.RuleCatList.SelectedIndices.Count == 0)
				return;
			int listIndex = mainForm.RuleCatList.SelectedIndices[0];

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			int ruleIndex = (int)node.Tag;

			// Example: rule "A  X" of category X; moving X up would give "X  A", so the check
			// stops it.
			if (listIndex == 1 && curCatInfo.Rules[ruleIndex].Categories[1] == curCatInfo.Abbrev)
			{
				MessageBox.Show("You cannot move this category into the first slot, because\ndoing so will cause left recursion in the current rule",
					Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Build the old rule text for the RuleChanged event.
			StringBuilder b = new StringBuilder();
			foreach (string cat in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(cat);
			}
			string oldRuleText = b.ToString();

			ListViewItem listItem = mainForm.RuleCatList.Items[listIndex];
			mainForm.RuleCatList.Items.RemoveAt(listIndex);
			// Removing and inserting the same ListViewItem keeps its text and image; selecting it
			// again keeps the button states on the moved item.
			mainForm.RuleCatList.Items.Insert(listIndex - 1, listItem);
			listItem.Selected = true;

			string cat2 = curCatInfo.Rules[ruleIndex].Categories[listIndex];
			curCatInfo.Rules[ruleIndex].Categories.RemoveAt(listIndex);
			curCatInfo.Rules[ruleIndex].Categories.Insert(listIndex - 1, cat2);

			string ruleText = "";
			for (int i = 0; i < curCatInfo.Rules[ruleIndex].Categories.Count; i++)
			{
				if (i > 0)
					ruleText = ruleText + "  ";
				ruleText = ruleText + curCatInfo.Rules[ruleIndex].Categories[i];
			}
			node.Text = ruleText;

			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(node.Parent);
			mainForm.GrammarRulesView.SelectedNode = node;
			if (RuleChanged != null)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
			SetButtonState();
		}

		/// <summary>
		/// Moves the selected item down one slot. Moving slot 0 down is refused when slot 1 holds
		/// the parent category, since that item would then come first. SetButtonState disables this
		/// button on the last slot, so with a single item this handler is not reached through the
		/// button.
		/// </summary>
		public void MoveCategoryDown_Click(object sender, EventArgs e)
		{
			if (curCatInfo == null)
				return;

			// Get the selected item.
			if (mainForm.RuleCatList.SelectedIndices.Count == 0)
				return;
			int listIndex = mainForm.RuleCatList.SelectedIndices[0];

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;
			int ruleIndex = (int)node.Tag;

			if (listIndex == 0 && curCatInfo.Rules[ruleIndex].Categories[1] == curCatInfo.Abbrev)
			{
				MessageBox.Show("You cannot move this category out of the first slot, because\ndoing so will cause left recursion in the current rule",
					Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Build the old rule text for the RuleChanged event.
			StringBuilder b = new StringBuilder();
			foreach (string cat in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(cat);
			}
			string oldRuleText = b.ToString();

			ListViewItem listItem = mainForm.RuleCatList.Items[listIndex];
			mainForm.RuleCatList.Items.RemoveAt(listIndex);
			mainForm.RuleCatList.Items.Insert(listIndex + 1, listItem);
			listItem.Selected = true;

			string cat2 = curCatInfo.Rules[ruleIndex].Categories[listIndex];
			curCatInfo.Rules[ruleIndex].Categories.RemoveAt(listIndex);
			curCatInfo.Rules[ruleIndex].Categories.Insert(listIndex + 1, cat2);

			string ruleText = "";
			for (int i = 0; i < curCatInfo.Rules[ruleIndex].Categories.Count; i++)
			{
				if (i > 0)
					ruleText = ruleText + "  ";
				ruleText = ruleText + curCatInfo.Rules[ruleIndex].Categories[i];
			}
			node.Text = ruleText;

			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			sorter.SortChildNodes(node.Parent);
			mainForm.GrammarRulesView.SelectedNode = node;
			if (RuleChanged != null)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
			SetButtonState();
		}

		#endregion

		#region Internal/Private Methods

		/// <summary>
		/// Lists each rule of a derived category that uses abbrev, as the parent abbreviation, '|',
		/// and the rule's categories joined by two spaces, for example "X|A  NUM". A rule using
		/// abbrev twice appears once.
		/// </summary>
		public List<string> GetAffectedRules(string abbrev)
		{
			List<string> retList = new List<string>();
			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				CategoryInfo ci = kvpair.Value;
				if (ci.Derived)
				{
					int numRules = ci.Rules.Count;
					for (int i = 0; i < numRules; i++)
					{
						string catString = "";
						bool containsCat = false;
						int numCats = ci.Rules[i].Categories.Count;
						for (int j = 0; j < numCats; j++)
						{
							if (ci.Rules[i].Categories[j] == abbrev)
								containsCat = true;
							if (j > 0)
								catString = catString + "  ";
							catString = catString + ci.Rules[i].Categories[j];
						}
						if (containsCat)
						{
							// The rule is affected so build it.
							string ruleStr = ci.Abbrev + "|" + catString;
							retList.Add(ruleStr);
						}
					}
				}
			}
			return retList;
		}

		/// <summary>
		/// Opens fileName through the helper, adds the two root nodes and fills the dictionary and
		/// tree from the file, then unloads the grammar. A category with no rules is taken as basic
		/// and one with rules as derived. A failure after opening stores the helper's message in
		/// lastError, unloads and returns false, leaving nodes added so far in the tree.
		/// </summary>
		private bool LoadFile()
		{
			string errMsg;
			if (!blueFusionHelper.EditGrammar(fileName, out errMsg))
			{
				lastError = errMsg;
				return false;
			}

			ChildNodeSorter sorter = new ChildNodeSorter(mainForm.GrammarRulesView);
			basicTop = mainForm.GrammarRulesView.Nodes.Add("Basic Categories", "Basic Categories", 0, 0);
			derivedTop = mainForm.GrammarRulesView.Nodes.Add("Derived Categories", "Derived Categories", 0, 0);

			uint count = 0;
			if (!blueFusionHelper.GetGrammarCategoryCount(ref count, ref errMsg))
			{
				lastError = errMsg;
				blueFusionHelper.UnloadGrammar();
				return false;
			}

			// Go through each Grammar Category and get the information.
			string abbrev = null, desc = null;
			uint ruleCount = 0;
			int priority = 0;
			uint categoryCount = 0;
			string cat = null;
			for (uint i = 0; i < count; i++)
			{
				if (!blueFusionHelper.GetGrammarCategoryInfo(i, ref abbrev, ref desc, ref ruleCount, ref errMsg))
				{
					lastError = errMsg;
					blueFusionHelper.UnloadGrammar();
					return false;
				}
				CategoryInfo info = new CategoryInfo();
				info.Abbrev = abbrev;
				info.Name = desc;

				if (ruleCount == 0)
				{
					// Add to the Basic Category list.
					info.Derived = false;
					basicTop.Nodes.Add(abbrev, abbrev, 1, 1);
					// The indexer means a repeated abbreviation replaces the earlier entry.
					categories[abbrev] = info;
				}
				else
				{
					// Add to the Derived list.
					info.Derived = true;
					TreeNode node = derivedTop.Nodes.Add(abbrev, abbrev, 2, 2);
					categories[abbrev] = info;

					// Add the rules.
					for (uint j = 0; j < ruleCount; j++)
					{
						if (!blueFusionHelper.GetGrammarRuleInfo(i, j, ref priority, ref categoryCount, ref errMsg))
						{
							lastError = errMsg;
							blueFusionHelper.UnloadGrammar();
							return false;
						}

						RuleInfo rinfo = new RuleInfo();
						StringBuilder ruleText = new StringBuilder();
						// The stored integer is cast straight to CategoryLikelihood; SaveData
						// writes it back with the reverse cast.
						rinfo.Priority = (CategoryLikelihood)priority;

						for (uint k = 0; k < categoryCount; k++)
						{
							if (!blueFusionHelper.GetGrammarRuleCategoryAbbrev(i, j, k, ref cat, ref errMsg))
							{
								lastError = errMsg;
								blueFusionHelper.UnloadGrammar();
								return false;
							}
							rinfo.Categories.Add(cat);
							if (ruleText.Length > 0)
								ruleText.Append("  ");
							ruleText.Append(cat);
						}

						info.Rules.Add(rinfo);

						int ruleImageIndex;
						switch ((CategoryLikelihood)priority)
						{
							case CategoryLikelihood.VeryLow:
								ruleImageIndex = 7;
								break;
							case CategoryLikelihood.Low:
								ruleImageIndex = 6;
								break;
							case CategoryLikelihood.High:
								ruleImageIndex = 4;
								break;
							case CategoryLikelihood.VeryHigh:
								ruleImageIndex = 3;
								break;
							default:
								ruleImageIndex = 5;
								break;
						}
						TreeNode n = node.Nodes.Add(ruleText.ToString(), ruleText.ToString(),
							ruleImageIndex, ruleImageIndex);
						// Rules are added in file order, so the Tag equals the rule's index both
						// in info.Rules and in the file.
						n.Tag = info.Rules.Count - 1;
					}
					sorter.SortChildNodes(node);
				}
			}

			// Sort the lists.
			sorter.SortChildNodes(basicTop);
			sorter.SortChildNodes(derivedTop);

			// Expand the nodes.
			basicTop.Expand();
			derivedTop.Expand();
			basicTop.EnsureVisible();

			// Close the grammar.
			blueFusionHelper.UnloadGrammar();
			// The freshly loaded state counts as saved.
			dataWritten = true;
			newGrammar = false;
			return true;
		}

		/// <summary>
		/// Writes the whole grammar: checks the tree, may convert the file name, then has the
		/// helper build a new grammar from every category and rule, set locale and vault
		/// descriptions, save and unload. Each failure shows a message, unloads once a grammar was
		/// started, and returns false with the grammar still unsaved.
		/// </summary>
		private bool SaveData()
		{
			if (dataWritten)
				return true;

			// Check that all derived categories have at least one rule
			// and that every rule has at least one category.
			TreeNode dCatNode;
			// Every derived category needs a rule because LoadFile decides derived or basic by
			// rule count; a derived category saved without rules would come back as basic.
			for (dCatNode = derivedTop.FirstNode; dCatNode != null; dCatNode = dCatNode.NextNode)
			{
				if (dCatNode.Nodes.Count == 0)
				{
					MessageBox.Show(string.Format("The derived category {0} has no rules. "
						+ "Add at least one rule, or change the category type to Basic.", dCatNode.Text),
						Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					mainForm.GrammarRulesView.SelectedNode = dCatNode;
					return false;
				}
				else
				{
					// Rules are compared by node text, which joins categories with two spaces, so
					// a repeat is caught only when the same categories appear in the same order.
					Dictionary<string, int> ruleDict = new Dictionary<string, int>();
					for (TreeNode catNode = dCatNode.FirstNode; catNode != null; catNode = catNode.NextNode)
					{
						string catStr = catNode.Text;
						if (catStr.Length == 0)
						{
							MessageBox.Show(string.Format("Derived category {0} has a rule with no categories. "
								+ "Add at least one category, or delete the rule.", dCatNode.Text),
								Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							mainForm.GrammarRulesView.SelectedNode = catNode;
							return false;
						}
						else if (ruleDict.ContainsKey(catStr))
						{
							MessageBox.Show(string.Format("Duplicate rule found in derived category {0}. "
								+ "Each rule in a derived category must contain a unique list of categories.", dCatNode.Text),
								Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							mainForm.GrammarRulesView.SelectedNode = catNode;
							return false;
						}
						else
						{
							ruleDict.Add(catStr, 1);
						}
					}
				}
			}

			// Both roots' children are checked; the first empty Name found is selected and stops
			// the save.
			if (!CheckEmptyName(basicTop.FirstNode) || !CheckEmptyName(derivedTop.FirstNode))
				return false;

			if (!HandleFormatChange())
				return false;

			string errMsg;
			if (!blueFusionHelper.NewGrammar(out errMsg))
			{
				MessageBox.Show("An error occurred while creating the Grammar:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// Add the categories to the Grammar.
			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				// Categories are added in dictionary enumeration order before any rule is added.
				if (!blueFusionHelper.GrammarCategoryAdd(kvpair.Value.Abbrev, kvpair.Value.Name, ref errMsg))
				{
					MessageBox.Show("An error occurred while adding a Grammar category:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					blueFusionHelper.UnloadGrammar();
					return false;
				}
			}

			// Add the rules that are affected.
			// Go through each category.
			uint grmCatIndx = 0;
			foreach (KeyValuePair<string, CategoryInfo> kvpair in categories)
			{
				CategoryInfo info = kvpair.Value;
				// Go through each rule.
				for (int i = 0; i < info.Rules.Count; i++)
				{
					// Add the rule and priority.
					if (!blueFusionHelper.GrammarRuleAdd(grmCatIndx, (int)info.Rules[i].Priority, ref errMsg))
					{
						MessageBox.Show("An error occurred while adding a Grammar rule:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						blueFusionHelper.UnloadGrammar();
						return false;
					}

					// Go through all of the categories of the rule and add them.
					for (int j = 0; j < info.Rules[i].Categories.Count; j++)
					{
						// i is the rule's position within this category, matching the order
						// GrammarRuleAdd was called for it.
						if (!blueFusionHelper.GrammarRuleCategoryAdd(grmCatIndx, (uint)i, info.Rules[i].Categories[j], ref errMsg))
						{
							MessageBox.Show("An error occurred while adding a Grammar rule category:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							blueFusionHelper.UnloadGrammar();
							return false;
						}
					}
				}
				// Incremented for basic categories too, which add no rules, so the index keeps
				// pace with the category order.
				grmCatIndx++;
			}

			// Set the locale information.
			if (!blueFusionHelper.SetGrammarLocaleInfo(ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Grammar locale information:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				blueFusionHelper.UnloadGrammar();
				return false;
			}

			// Set the grammar file description and long description
			blueFusionHelper.SetGrammarVaultInfo(fileDesc, fileLongDesc);

			// Save the data.
			if (!blueFusionHelper.SaveGrammar(ref errMsg))
			{
				MessageBox.Show("An error occurred while saving the Grammar file:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				blueFusionHelper.UnloadGrammar();
				return false;
			}
			blueFusionHelper.UnloadGrammar();

			// Marks the grammar saved, ends new-grammar handling and flags that the knowledge base
			// needs reloading.
			dataWritten = true;
			newGrammar = false;
			mainForm.SetGrammarLibButtonState(false);
			needQKBReload = true;
			return true;
		}

		/// <summary>
		/// Walks node and its following siblings, stops at the first category whose Name is empty,
		/// selects it and returns false; a null start returns true. Nodes not in the dictionary are
		/// skipped.
		/// </summary>
		private bool CheckEmptyName(TreeNode node)
		{
			bool retVal = true;
			while (node != null)
			{
				if (categories.ContainsKey(node.Text))
				{
					if (categories[node.Text].Name.Length == 0)
					{
						retVal = false;
						MessageBox.Show(string.Format("The Name of the category '{0}' may not be empty. Please enter a valid Name.", node.Text),
							Properties.Resources.AppTitle + " - " + "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						mainForm.GrammarRulesView.SelectedNode = node;
						break;
					}
				}
				node = node.NextNode;
			}
			return retVal;
		}

		/// <summary>
		/// Passed to the library dialog so it can release the helper's current grammar without
		/// clearing the editor's model.
		/// </summary>
		void CloseCurrentFile(object sender, System.EventArgs e)
		{
			blueFusionHelper.UnloadGrammar();
			blueFusionHelper.CloseGrammar();
		}

		/// <summary>
		/// Resets names, tree, selection and dictionary and counts the result as saved, without
		/// calling the helper; CloseGrammar does the same after unloading and closing the helper's
		/// grammar.
		/// </summary>
		private void ClearGrammar()
		{
			fileName = "";
			fileDesc = "";
			fileLongDesc = "";
			mainForm.GrammarRulesView.Nodes.Clear();
			curCatInfo = null;
			// Runs before the dictionary is cleared; with curCatInfo null it only blanks and
			// disables the panel.
			DisplayCategory();
			categories.Clear();
			dataWritten = true;
		}

		private void CloseGrammar()
		{
			blueFusionHelper.UnloadGrammar();
			blueFusionHelper.CloseGrammar();

			fileName = "";
			fileDesc = "";
			fileLongDesc = "";
			mainForm.GrammarRulesView.Nodes.Clear();
			curCatInfo = null;
			DisplayCategory();
			categories.Clear();
			dataWritten = true;
		}

		/// <summary>
		/// Shows the category panel for curCatInfo, with TypeOpt1 standing for basic and TypeOpt2
		/// for derived. With no category the fields are blanked and then disabled, after
		/// SetFrameMode(0) enabled them.
		/// </summary>
		private void DisplayCategory()
		{
			SetFrameMode(0);

			if (curCatInfo != null)
			{
				mainForm.AbbrevText.Text = curCatInfo.Abbrev;
				mainForm.NameText.Text = curCatInfo.Name;
				if (curCatInfo.Derived)
				{
					mainForm.TypeOpt1.Checked = false;
					mainForm.TypeOpt2.Checked = true;
				}
				else
				{
					mainForm.TypeOpt1.Checked = true;
					mainForm.TypeOpt2.Checked = false;
				}
			}
			else
			{
				mainForm.AbbrevText.Text = "";
				mainForm.NameText.Text = "";
				mainForm.TypeOpt1.Checked = false;
				mainForm.TypeOpt2.Checked = false;
				mainForm.NameText.Enabled = false;
				mainForm.TypeOpt1.Enabled = false;
				mainForm.TypeOpt2.Enabled = false;
			}
		}

		/// <summary>
		/// Shows the rule panel for rule index of curCatInfo: the helper turns its priority into
		/// display text that is matched exactly in the drop list, and each category is listed with
		/// image 2 if derived or 1 if basic. Every abbreviation in the rule is expected to be a key
		/// in the dictionary.
		/// </summary>
		private void DisplayRule(int index)
		{
			SetFrameMode(1);

			mainForm.RuleCatList.Items.Clear();
			if (curCatInfo != null)
			{
				mainForm.AbbrevText.Text = curCatInfo.Abbrev;

				string priorityStr = blueFusionHelper.GetVocabularyLikelihood((int)curCatInfo.Rules[index].Priority);
				// FindStringExact returns -1 when no item matches, which leaves the list with no
				// selection.
				mainForm.PriorityDropList.SelectedIndex = mainForm.PriorityDropList.FindStringExact(priorityStr);

				foreach (string rule in curCatInfo.Rules[index].Categories)
				{
					if (categories[rule].Derived)
						mainForm.RuleCatList.Items.Add(rule, 2);
					else
						mainForm.RuleCatList.Items.Add(rule, 1);
				}
			}
			else
			{
				mainForm.AbbrevText.Text = "";
				mainForm.PriorityDropList.SelectedIndex = -1;
			}
			SetButtonState();
		}

		/// <summary>
		/// Deletes the selected rule node and its entry in curCatInfo.Rules, lowers by one every
		/// sibling Tag above the removed index, then raises RuleChanged with the removed rule's
		/// categories.
		/// </summary>
		private void DeleteRule()
		{
			if (curCatInfo == null)
				return;

			TreeNode node = mainForm.GrammarRulesView.SelectedNode;
			if (node == null)
				return;

			int ruleIndex = (int)node.Tag;

			// Build the rule text for the RuleChanged event.
			StringBuilder b = new StringBuilder();
			foreach (string cat in curCatInfo.Rules[ruleIndex].Categories)
			{
				if (b.Length > 0)
					b.Append("|");
				b.Append(cat);
			}
			string oldRuleText = b.ToString();

			// Reset the rule counter to make sure there are no unused slots.
			curCatInfo.Rules.RemoveAt(ruleIndex);
			numRules--;

			// Update the rule index tags in the tree.
			TreeNode parent = node.Parent;
			// The removed node is still in parent.Nodes during this loop; its Tag equals
			// ruleIndex, so it stays unchanged and is removed just after.
			foreach (TreeNode nd in parent.Nodes)
			{
				int tagIndex = (int)nd.Tag;
				if (tagIndex > ruleIndex)
					tagIndex--;
				nd.Tag = tagIndex;
			}

			// Delete the node in the tree.
			parent.Nodes.Remove(node);

			if (RuleChanged != null)
				RuleChanged(this, new GrammarEventArgs(curCatInfo.Abbrev, "", oldRuleText));
			SetDataChanged();
		}

		/// <summary>
		/// Mode 0 shows the category fields (name and type) and mode 1 the rule fields (priority,
		/// category list and its buttons); the abbreviation box is shared and relabelled. Any other
		/// value changes nothing.
		/// </summary>
		void SetFrameMode(int mode)
		{
			if (mode == 0)
			{
				// Category
				mainForm.PriorityLabel.Visible = false;
				mainForm.PriorityDropList.Visible = false;
				mainForm.RuleCatList.Visible = false;
				mainForm.AddCategory.Visible = false;
				mainForm.AddCategory.Enabled = false;
				mainForm.EditCategory.Visible = false;
				mainForm.DeleteCategory.Visible = false;
				mainForm.MoveCategoryUp.Visible = false;
				mainForm.MoveCategoryDown.Visible = false;

				mainForm.NameLabel.Visible = true;
				mainForm.NameText.Visible = true;
				mainForm.TypeLabel.Visible = true;
				mainForm.TypeOpt1.Visible = true;
				mainForm.TypeOpt2.Visible = true;

				mainForm.NameText.Enabled = true;
				mainForm.TypeOpt1.Enabled = true;
				mainForm.TypeOpt2.Enabled = true;

				mainForm.AbbrevLabel.Text = "Abbre&viation:";
				mainForm.PropertiesGroup.Text = "Category properties";
			}
			else if (mode == 1)
			{
				// Rule
				mainForm.NameLabel.Visible = false;
				mainForm.NameText.Visible = false;
				mainForm.TypeLabel.Visible = false;
				mainForm.TypeOpt1.Visible = false;
				mainForm.TypeOpt2.Visible = false;

				mainForm.PriorityLabel.Visible = true;
				mainForm.PriorityDropList.Visible = true;
				mainForm.RuleCatList.Visible = true;
				mainForm.AddCategory.Visible = true;
				mainForm.AddCategory.Enabled = true;
				mainForm.EditCategory.Visible = true;
				mainForm.DeleteCategory.Visible = true;
				mainForm.MoveCategoryUp.Visible = true;
				mainForm.MoveCategoryDown.Visible = true;

				mainForm.AbbrevLabel.Text = "Parent &category:";
				mainForm.PropertiesGroup.Text = "Rule properties";
			}
		}

		/// <summary>
		/// Enables Edit and Delete only while a list item is selected, Up except on the first item
		/// and Down except on the last. Before a focused button is disabled, focus moves to another
		/// control so keyboard focus is not left on a disabled button.
		/// </summary>
		private void SetButtonState()
		{
			if (mainForm.RuleCatList.SelectedItems.Count == 0)
			{
				if (mainForm.EditCategory.Focused || mainForm.DeleteCategory.Focused ||
					mainForm.MoveCategoryUp.Focused || mainForm.MoveCategoryDown.Focused)
				{
					mainForm.AddCategory.Focus();
				}
				mainForm.EditCategory.Enabled = false;
				mainForm.DeleteCategory.Enabled = false;
				mainForm.MoveCategoryUp.Enabled = false;
				mainForm.MoveCategoryDown.Enabled = false;
			}
			else
			{
				mainForm.EditCategory.Enabled = true;
				mainForm.DeleteCategory.Enabled = true;

				int listIndex = mainForm.RuleCatList.SelectedIndices[0];
				if (listIndex == 0)
				{
					if (mainForm.MoveCategoryUp.Focused)
					{
						mainForm.SelectNextControl(mainForm.MoveCategoryUp, false, true, false, false);
					}
					mainForm.MoveCategoryUp.Enabled = false;
				}
				else
				{
					mainForm.MoveCategoryUp.Enabled = true;
				}
				if (listIndex == mainForm.RuleCatList.Items.Count - 1)
				{
					if (mainForm.MoveCategoryDown.Focused)
					{
						mainForm.SelectNextControl(mainForm.MoveCategoryDown, false, true, false, false);
					}
					mainForm.MoveCategoryDown.Enabled = false;
				}
				else
				{
					mainForm.MoveCategoryDown.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Single point for marking edits: clears dataWritten, updates the library buttons and
		/// raises DataChanged.
		/// </summary>
		private void SetDataChanged()
		{
			dataWritten = false;
			mainForm.SetGrammarLibButtonState(true);
			if (DataChanged != null)
				DataChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// For an existing grammar whose name does not yet end with ParseToolForm.EncryptExtension,
		/// asks, or reads a stored answer, whether to convert, then creates the file under the new
		/// name, deletes the old one and switches fileName. Returns false when the user cancels,
		/// the answer is not "Y", or the new file cannot be created; new grammars and names already
		/// ending that way return true at once.
		/// </summary>
		private bool HandleFormatChange()
		{
			// Check if this is an existing grammar.
			if (newGrammar)
				return true;

			if (fileName.EndsWith(ParseToolForm.EncryptExtension, StringComparison.CurrentCultureIgnoreCase))
				return true; // Format has already changed.

			// Check the registry to see if we already have the answer we need.
			string reg = DFRegistryAccess.ReadIniFile("Grammar Editor", "AllowFormatChange");

			// If the registry is empty, ask the user what to do and set it if requested.
			if (reg.Length == 0)
			{
				FormatMsgDlg dlg = new FormatMsgDlg();
				dlg.WindowTitle = "Format Change";
				dlg.MessageText = "This Grammar file will be converted to a new format and will "
					+ "no longer work with versions of dfPower Studio prior to 8.0. Continue anyway?";
				DialogResult res = dlg.ShowDialog();
				if (res == DialogResult.Cancel)
					return false;
				// Yes gives "Y" and any other non-cancel result "N"; the choice is stored only
				// when the dialog's PersistSelection is set.
				if (res == DialogResult.Yes)
					reg = "Y";
				else
					reg = "N";
				if (dlg.PersistSelection)
				{
					DFRegistryAccess.WriteIniFile("Grammar Editor", "AllowFormatChange", reg);
				}
			}

			// Check the registry value.
			if (!reg.Equals("Y", StringComparison.CurrentCultureIgnoreCase))
			{
				MessageBox.Show("Unable to update Grammar file format", Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// Close the current file.
			blueFusionHelper.CloseGrammar();

			// Get the new grammar filename and path to open.
			string sysDir, justName;
			int sepIndex = fileName.LastIndexOf('\\');
			if (sepIndex == -1)
			{
				sysDir = "";
				justName = fileName;
			}
			else
			{
				sysDir = fileName.Substring(0, sepIndex);
				justName = fileName.Substring(sepIndex + 1);
			}

			// Drops the last four characters, taken as a dot and a three-letter extension:
			// name.ext becomes name before the new extension is appended.
			justName = justName.Substring(0, justName.Length - 4);
			justName = justName + ParseToolForm.EncryptExtension;

			// Create the grammar or open an existing one.
			string errMsg;
			if (!blueFusionHelper.EditNewGrammar(sysDir, justName, out errMsg))
			{
				MessageBox.Show("Unable to create new Grammar file:\n\n" + errMsg, Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// Remove the old file.
			try
			{
				// A failed delete of the old file is ignored and the save goes on under the new
				// name.
				File.Delete(fileName);
			}
			catch
			{
			}

			// Set the new filename.
			fileName = fileName.Substring(0, fileName.Length - 4);
			// fileName changes only after the new file was created, with the same four-character
			// cut as justName.
			fileName = fileName + ParseToolForm.EncryptExtension;

			return true;
		}

		/// <summary>
		/// Supplies the grammar list shown by the library dialog.
		/// </summary>
		protected override void GetVaultFile(VaultAccess vault, List<VaultFileInfo> allLibs)
		{
			vault.GetGrammars(allLibs, (BlueFusion)blueFusionHelper, false);
		}

		/// <summary>
		/// Succeeds when the helper can open the file named by fileDesc for editing; otherwise
		/// errMsg and lastError hold the reason.
		/// </summary>
		protected override bool CheckCanEdit(string fileDesc, out string errMsg)
		{
			errMsg = string.Empty;
			if (!blueFusionHelper.EditGrammar(GetFileNameFromDesc(fileDesc), out errMsg))
			{
				lastError = errMsg;
				return false;
			}

			return true;
		}

		#endregion
	}
}
