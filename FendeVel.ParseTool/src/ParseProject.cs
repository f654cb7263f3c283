/*
 * Manages one parse definition at a time while it is being edited. It builds the chop table,
 * regexlib, grammar and vocabulary editors and loads a stored definition into them through the
 * BlueFusionEdit helper. It then writes the edited parts back into the current locale. NewProject
 * and OpenProject first close any open definition, asking about unsaved changes. Save goes through
 * the SaveAs dialog when the definition is new or incomplete, and otherwise calls SaveData
 * directly. SaveAs applies the dialog's name, data type and categories, and puts most of them back
 * if SaveData fails. MainForm and BlueFusion must be set before Initialize, and Initialize must
 * run before any other member.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using FendeVel.Platform;

namespace FendeVel.ParseTool
{
	public class ParseProject
	{
		/// <summary>
		/// Set by OpenProject when the chop table or grammar path has an empty file name, or when
		/// the sought or default categories come back empty. It makes Save open the dialog through
		/// SaveAs(true), and is cleared by a successful SaveData or by CloseProject.
		/// </summary>
		private bool incompleteParseDef = false;
		/// <summary>
		/// True from NewProject until SaveData succeeds. It sends Save to SaveAs(false) and makes
		/// SaveData set the surface flag.
		/// </summary>
		private bool newParseDef = false;
		/// <summary>
		/// A pending data type add copied from the save dialog by SaveAs. SaveData acts on it only
		/// when a QKB reload is needed.
		/// </summary>
		private bool DTAddDelayed = false;
		private string DTAddName = "";
		private string DTAddExample = "";
		private string[] DTAddTokens = null;
		/// <summary>
		/// When true, SaveAs preloads the dialog with the entries last captured in defnSaveState.
		/// </summary>
		private bool fileSaveError = false;

		/// <summary>
		/// The name and data type index the definition had when OpenProject loaded it. SaveData
		/// looks this name up to find the source whose regexlibs and token mappings are copied
		/// after a rename.
		/// </summary>
		private string oldParseDefName;
		private uint oldParseDefDTIndex;

		/// <summary>
		/// An empty string means no definition is open; ProjectIsOpen, Save, SaveAs, NewProject and
		/// OpenProject all test its length. It stays null until Initialize runs.
		/// </summary>
		private string parseDefName;
		/// <summary>
		/// uint.MaxValue means no data type is selected.
		/// </summary>
		private uint parseDefDTIndex;
		private string soughtCategory;
		/// <summary>
		/// Replaced by the dialog's list in SaveAs, and filled in place by OpenProject.
		/// </summary>
		List<DefaultCategoryInfo> defaultCategories = null;

		BlueFusionEdit blueFusionHelper = null;

		ChopTableEditor chopEdit = null;
		RegexlibEditor regexEdit = null;
		GrammarEditor grammarEdit = null;
		VocabularyEditor vocabEdit = null;

		ParseToolForm mainForm = null;

		public ParseProject()
		{
		}

		public BlueFusionEdit BlueFusion
		{
			set { blueFusionHelper = value; }
		}

		public ParseToolForm MainForm
		{
			get { return mainForm; }
			set { mainForm = value; }
		}

		public ChopTableEditor ChopTable
		{
			get { return chopEdit; }
		}

		public RegexlibEditor Regexlib
		{
			get { return regexEdit; }
		}

		public GrammarEditor Grammar
		{
			get { return grammarEdit; }
		}

		public VocabularyEditor Vocabulary
		{
			get { return vocabEdit; }
		}

		public String SoughtCategory
		{
			get { return soughtCategory; }
			set { soughtCategory = value; }
		}

		public bool ProjectIsOpen
		{
			get { return (parseDefName.Length > 0); }
		}

		/// <summary>
		/// Builds each editor with the same form and helper. The grammar editor must exist before
		/// the vocabulary editor, which is given a reference to it.
		/// </summary>
		public void Initialize()
		{
			chopEdit = new ChopTableEditor();
			chopEdit.MainForm = mainForm;
			chopEdit.BlueFusion = blueFusionHelper;
			chopEdit.Initialize();

			regexEdit = new RegexlibEditor();
			regexEdit.MainForm = mainForm;
			regexEdit.BlueFusion = blueFusionHelper;
			regexEdit.Initialize();

			grammarEdit = new GrammarEditor();
			grammarEdit.MainForm = mainForm;
			grammarEdit.BlueFusion = blueFusionHelper;
			grammarEdit.Initialize();

			vocabEdit = new VocabularyEditor();
			vocabEdit.MainForm = mainForm;
			vocabEdit.BlueFusion = blueFusionHelper;
			vocabEdit.GrammarEdit = grammarEdit;
			vocabEdit.Initialize();

			newParseDef = false;
			fileSaveError = false;
			parseDefName = "";
			parseDefDTIndex = uint.MaxValue;
			soughtCategory = "";
			defaultCategories = new List<DefaultCategoryInfo>();
			// The save state starts empty, so restoring it before any confirmed save gives the
			// dialog an empty name and uint.MaxValue as the data type.
			defnSaveState = new DefnSaveStateInfo();
		}

		public bool NewProject()
		{
			// Closes the open definition with a save prompt, and stops if the user cancels or the
			// save fails.
			if (parseDefName.Length > 0 && !CloseProject(true))
			{
				return false;
			}

			// new parse def always works on current locale
			if (blueFusionHelper.GetCurrentLocale().Length == 0)
			{
				MessageBox.Show("Please select a locale before creating a new definition", ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// The steps run in order. If the grammar cannot be created, the chop table made before
			// it is closed again.
			if (!chopEdit.FileNew())
			{
				MessageBox.Show(chopEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			regexEdit.RegexlibForNewProject();

			if (!grammarEdit.FileNew())
			{
				MessageBox.Show(grammarEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				chopEdit.FileClose();
				return false;
			}

			vocabEdit.VocabForNewProject();

			// A placeholder name. Because newParseDef is set, the first Save asks for a real name
			// through SaveAs.
			parseDefName = "New Parse Definition";
			mainForm.Text = ParseTool.Properties.Resources.AppTitle + " - " + parseDefName;

			soughtCategory = "";
			defaultCategories.Clear();

			newParseDef = true;

			return true;
		}

		public bool OpenProject(string parseDefnName, uint parseDefnIndex, uint parseDefnDTIndex, uint parseDefnLocale)
		{
			if (parseDefName.Length > 0 && !CloseProject(true))
			{
				return false;
			}

			if (blueFusionHelper.GetCurrentLocale().Length == 0)
			{
				MessageBox.Show("Please select a locale before opening a definition", ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			string errMsg = null;

			if (!blueFusionHelper.LoadParseDefinition(parseDefnIndex, parseDefnLocale, out errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// The name is recorded both as current and as old before the parts are loaded. That
			// lets CloseProject(false) reset the title and state if a later step fails.
			parseDefName = parseDefnName;
			parseDefDTIndex = parseDefnDTIndex;
			oldParseDefName = parseDefnName;
			oldParseDefDTIndex = parseDefnDTIndex;
			mainForm.Text = ParseTool.Properties.Resources.AppTitle + " - " + parseDefName;

			string filename = null;
			if (!blueFusionHelper.GetParseDefinitionChopTable(ref filename, ref errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			// Finds a stored path whose file name before the extension is empty. For "q\\.chp" the
			// last backslash is at 1 and the dot at 2, so the definition is marked incomplete and
			// an empty chop table is created instead of opening the file.
			if (filename.LastIndexOf("\\") == filename.LastIndexOf(".") - 1)
			{
				incompleteParseDef = true;
				if (!chopEdit.FileNew())
				{
					MessageBox.Show(chopEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					CloseProject(false);
					return false;
				}
			}
			else if (!chopEdit.FileOpen(filename, ""))
			{
				MessageBox.Show(chopEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			// Regexlibs are loaded from the definition after the chop table, and vocabularies
			// after the grammar.
			regexEdit.LoadRegexlibsFromDefinition();

			if (!blueFusionHelper.GetParseDefinitionGrammar(ref filename, ref errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			if (filename.LastIndexOf("\\") == filename.LastIndexOf(".") - 1)
			{
				incompleteParseDef = true;
				if (!grammarEdit.FileNew())
				{
					MessageBox.Show(grammarEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					CloseProject(false);
					return false;
				}
			}
			else if (!grammarEdit.FileOpen(filename, ""))
			{
				MessageBox.Show(grammarEdit.LastError, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			vocabEdit.LoadVocabsFromDefinition();

			string category = null;
			if (!blueFusionHelper.GetParseDefinitionSoughtCategory(ref category, ref errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			soughtCategory = category;

			if (soughtCategory == null || soughtCategory.Length == 0)
			{
				incompleteParseDef = true;
			}

			// The helper fills the existing defaultCategories list in place.
			if (!blueFusionHelper.GetParseDefinitionDefaultCategories(defaultCategories, ref errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				CloseProject(false);
				return false;
			}

			if (defaultCategories == null || defaultCategories.Count == 0)
			{
				incompleteParseDef = true;
			}

			newParseDef = false;

			return true;
		}

		/// <summary>
		/// The &amp;&amp; chain stops at the first editor whose CheckSave returns false, so editors
		/// after it are not asked.
		/// </summary>
		private bool CheckLibrariesSaved()
		{
			if (chopEdit.CheckSave() && regexEdit.CheckSave() && grammarEdit.CheckSave() && vocabEdit.CheckSave())
			{
				return true;
			}

			return false;
		}

		public bool Save()
		{
			if (parseDefName.Length == 0)
			{
				return false;
			}

			if (!CheckLibrariesSaved())
			{
				return false;
			}

			// A new definition needs a name, so it goes to SaveAs(false). An incomplete one goes
			// through SaveAs(true). Otherwise the data is written straight away with a forced QKB
			// reload.
			if (newParseDef)
			{
				return SaveAs(false);
			}
			else if (incompleteParseDef)
			{
				return SaveAs(true);
			}
			else
			{
				return SaveData(true);
			}
		}

		/// <summary>
		/// isIncompletedDef is passed to the dialog as IsIncompletedFile.
		/// </summary>
		public bool SaveAs(bool isIncompletedDef)
		{
			if (parseDefName.Length == 0)
			{
				return false;
			}

			if (!CheckLibrariesSaved())
			{
				return false;
			}

			ParseDefSaveDlg parseDefSaveDlg = new ParseDefSaveDlg();

			parseDefSaveDlg.BlueFusion = blueFusionHelper;

			parseDefSaveDlg.GrammarEditor = grammarEdit;

			parseDefSaveDlg.ParseDefinitionName = parseDefName;
			parseDefSaveDlg.DataTypeIndex = parseDefDTIndex;

			parseDefSaveDlg.NewParseDefinition = newParseDef;
			parseDefSaveDlg.DefaultCategories = defaultCategories;
			parseDefSaveDlg.IsIncompletedFile = isIncompletedDef;
			parseDefSaveDlg.SoughtCategory = SoughtCategory;

			// Refills the dialog with the entries captured at the last confirmed SaveAs.
			if (fileSaveError)
			{
				this.defnSaveState.RestoreState(parseDefSaveDlg);
			}

			if (parseDefSaveDlg.ShowDialog() != DialogResult.OK)
			{
				return false;
			}

			mainForm.Refresh();
			mainForm.Cursor = mainForm.Cursor;
			// Captures what the user just confirmed, before it is applied.
			this.defnSaveState.SaveState(parseDefSaveDlg);

			bool needQKBReload = false;
			fileSaveError = false;
			// If any editor has flagged NeedQKBReload, SaveData reloads the locale first.
			if (chopEdit.NeedQKBReload || grammarEdit.NeedQKBReload || regexEdit.NeedQKBReload || vocabEdit.NeedQKBReload)
			{
				needQKBReload = true;
			}

			string errMsg;

			// Snapshot of the current values, used to roll back if SaveData fails.
			string oldParseDefName = this.parseDefName;
			uint oldParseDfltDTIndex = this.parseDefDTIndex;
			List<DefaultCategoryInfo> oldDefltCategories = this.defaultCategories;

			newParseDef = parseDefSaveDlg.NewParseDefinition;
			bool oldNewParseState = this.newParseDef;

			parseDefName = parseDefSaveDlg.ParseDefinitionName;
			mainForm.Text = ParseTool.Properties.Resources.AppTitle + " - " + parseDefName;

			parseDefDTIndex = parseDefSaveDlg.DataTypeIndex;
			defaultCategories = parseDefSaveDlg.DefaultCategories;
			SoughtCategory = parseDefSaveDlg.SoughtCategory;

			DTAddDelayed = parseDefSaveDlg.dlg.AddDelayed;
			DTAddName = parseDefSaveDlg.dlg.AddName;
			DTAddExample = parseDefSaveDlg.dlg.AddExample;
			DTAddTokens = parseDefSaveDlg.dlg.AddTokens;

			// On failure, a definition that is new according to the dialog is removed from the
			// helper. The name, title, data type index and category list are restored.
			// SoughtCategory and the pending data type fields keep the dialog's values.
			if (!SaveData(needQKBReload))
			{
				if (newParseDef)
				{
					blueFusionHelper.RemoveCurrentParseDefinition(out errMsg);
				}

				parseDefName = oldParseDefName;
				mainForm.Text = ParseTool.Properties.Resources.AppTitle + " - " + parseDefName;

				parseDefDTIndex = oldParseDfltDTIndex;
				defaultCategories = oldDefltCategories;

				newParseDef = oldNewParseState;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Callers pass false for promptForSave after a load failure, so the user is not asked
		/// about a half-loaded definition.
		/// </summary>
		public bool CloseProject(bool promptForSave)
		{
			if (promptForSave && !okToExit())
			{
				return false;
			}

			chopEdit.FileClose();
			regexEdit.AllClose();
			grammarEdit.FileClose();
			vocabEdit.AllClose();

			parseDefName = "";
			mainForm.Text = ParseTool.Properties.Resources.AppTitle;

			parseDefDTIndex = uint.MaxValue;
			soughtCategory = "";
			defaultCategories.Clear();

			newParseDef = false;
			incompleteParseDef = false;
			fileSaveError = false;

			return true;
		}

		/// <summary>
		/// If there are no changes, returns true. Otherwise Yes discards the changes and returns
		/// true, No returns the result of Save, and Cancel returns false.
		/// </summary>
		private bool okToExit()
		{
			if (mainForm.SomethingChanged())
			{
				DialogResult answer = MessageBox.Show("There are changes that have not been saved.  Continue without saving anyway?", ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (answer == DialogResult.Cancel)
					return false;
				if (answer == DialogResult.No)
					return Save();
			}
			return true;	
		}

		/// <summary>
		/// Writes every part of the definition to the helper in a fixed order, then saves the
		/// locale. It returns false at the first failing step after showing its message, so later
		/// steps are skipped.
		/// </summary>
		private bool SaveData(bool needQKBReload)
		{
			string errMsg = null;
			bool oldParseDefFound = false;

			uint nDTIndex, nIndex, nOldIndex, nOldDTIndex;

			string saveLocale = blueFusionHelper.GetCurrentLocale();

			// Reloads the current locale so that file changes made in the editors are seen before
			// the pending data type is added. If the example or a token cannot be set, the new
			// data type is unloaded again.
			if (needQKBReload)
			{
				if (blueFusionHelper.LoadLocale(saveLocale, false, true, true, out errMsg) == LocaleLoadResults.qklocFailure)
				{
					MessageBox.Show("An error occurred while refreshing the locale contents:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

					// reloading locale should clear the status bar
					string qkbDesc = mainForm.GetQKBDescription(mainForm.QkbPath);
					mainForm.LocaleStatusLabel.Text = "QKB: " + qkbDesc;
					mainForm.LocaleStatusLabel.Text += ("    Locale: None");
					return false;
				}

				if (DTAddDelayed)
				{
					if (!blueFusionHelper.NewDataType(DTAddName, out errMsg))
					{
						MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}

					if (!blueFusionHelper.SetDataTypeExample(DTAddExample, ref errMsg))
					{
						MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						blueFusionHelper.UnloadDataType();
						return false;
					}

					for (int x = 0; x < DTAddTokens.Length; x++)
					{
						if (!blueFusionHelper.AddDataTypeToken(DTAddTokens[x], ref errMsg))
						{
							MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							blueFusionHelper.UnloadDataType();
							return false;
						}
					}
				}

				// Reload flags are cleared only after the reload and the data type add have
				// succeeded.
				vocabEdit.NeedQKBReload = false;
				chopEdit.NeedQKBReload = false;
				grammarEdit.NeedQKBReload = false;
				regexEdit.NeedQKBReload = false;
			}

			// If a definition with this name already exists, its data type index is adopted and it
			// is overwritten.
			if (blueFusionHelper.ParseDefinitionExists(parseDefName, false, out nDTIndex, out nIndex))
			{
				oldParseDefFound = true;
				parseDefDTIndex = nDTIndex;
			}

			nOldIndex = 0xFFFFFF;
			nOldDTIndex = 0xFFFFFF;

			// Otherwise the indexes of the definition under oldParseDefName are looked up, the new
			// definition is added, and it is looked up again so that nIndex points at it.
			if (!oldParseDefFound)
			{
				blueFusionHelper.ParseDefinitionExists(this.oldParseDefName, false, out nOldDTIndex, out nOldIndex);

				if (!blueFusionHelper.AddParseDefinition(parseDefName, parseDefDTIndex, ref errMsg))
				{
					MessageBox.Show("An error occurred while creating the Parse Definition:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				blueFusionHelper.ParseDefinitionExists(parseDefName, false, out nDTIndex, out nIndex);
			}

			if (!blueFusionHelper.SetParseDefinitionChopTable(chopEdit.FileName, ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition Chop Table:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			regexEdit.SetRegexlibsToDefinition();

			if (newParseDef && !blueFusionHelper.SetParseDefinitionSurfaceFlag(true, ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition surface flag:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			vocabEdit.SetVocabsToDefinition();

			if (!blueFusionHelper.SetParseDefinitionGrammar(grammarEdit.FileName, ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition Grammar:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			if (!blueFusionHelper.SetParseDefinitionSoughtCategory(soughtCategory, grammarEdit.FileName, ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition sought category:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// The stored default categories are cleared first, so the current list replaces them
			// rather than being added to them.
			if (!blueFusionHelper.ClearParseDefinitionDefaultCategories(ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition default category:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			foreach (DefaultCategoryInfo category in defaultCategories)
			{
				if (!blueFusionHelper.AddParseDefinitionDefaultCategory(category.abbrev, category.likelihood, ref errMsg))
				{
					MessageBox.Show("An error occurred while setting the Parse Definition default categories:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}

			// Runs only for a definition saved under a name that did not exist before, such as an
			// opened definition saved under a new name. It copies preprocessing regexlibs,
			// category regexlibs and token-category mappings from nOldIndex to nIndex.
			if (!(newParseDef || oldParseDefFound))
			{
				if (!blueFusionHelper.CopyPreprocRegexlibs(nOldIndex, nIndex, ref errMsg))
				{
					MessageBox.Show("An error occurred while copying the pre-existing Parse Definition preprocessing regexlibs:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				List<string> categories = grammarEdit.Categories;

				if (!blueFusionHelper.CopyCatRegexlibs(nOldIndex, nIndex, categories, ref errMsg))
				{
					MessageBox.Show("An error occurred while copying the pre-existing Parse Definition cat regexlibs:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				// A false result with a null errMsg means the tokens changed. The user is warned
				// and saving continues. A non-null errMsg stops the save.
				if (!blueFusionHelper.CopyTokenCategoryMappings(nOldIndex, nIndex, categories, ref errMsg))
				{
					if (errMsg != null)
					{
						MessageBox.Show("An error occurred while copying the pre-existing Parse Definition token-category mappings:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return false;
					}
					else
					{
						MessageBox.Show("Pre-existing token-category mappings were not copied because the definition's tokens have changed.", ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}

			if (!blueFusionHelper.SetParseDefinitionValid(ref errMsg))
			{
				MessageBox.Show("An error occurred while setting the Parse Definition valid flag:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			bool deleteOldLocFiles = false;
			List<string> localeNames = new List<string>();
			List<string> curLocFiles = new List<string>();
			String qkbLoadedPath = blueFusionHelper.GetLoadedPath();
			qkbLoadedPath = qkbLoadedPath.TrimEnd(new char[] { '\\', '/' });

			// Collects the existing .loc.bfd files for the current locale and its ancestors. For a
			// loaded path "C:\\kb\\" trimmed to "C:\\kb" and a locale "EN", the file checked is
			// "C:\\kb\\locale\\en.loc.bfd".
			blueFusionHelper.GetCurrLocaleAndAncestors(localeNames);
			for (int n = 0; n < localeNames.Count; n++)
			{
				String curLocFile = qkbLoadedPath + "\\locale\\" + localeNames[n].ToLower() + ".loc.bfd";
				if (File.Exists(curLocFile))
				{
					curLocFiles.Add(curLocFile);
				}
			}

			// When such files exist, converting their format needs consent stored under
			// CUSTOMIZE/AllowFormatChange. If nothing is stored, the user is asked: Yes gives "Y",
			// No gives "N", and Cancel aborts. The answer is written back only if PersistSelection
			// is set. Anything other than "Y", compared without case, aborts the save.
			if (curLocFiles.Count > 0)
			{
				String response = DFRegistryAccess.ReadIniFile("CUSTOMIZE", "AllowFormatChange");
				if (response.Length == 0)
				{
					FormatMsgDlg dlg = new FormatMsgDlg();
					dlg.WindowTitle = "Format Change";
					dlg.MessageText = "This locale file will be converted to a new format and will no longer work with versions of dfPower Studio prior to 8.0. Continue anyway?";

					DialogResult result = dlg.ShowDialog();
					if (result == DialogResult.Cancel)
					{
						return false;
					}

					if (result == DialogResult.Yes)
					{
						response = "Y";
					}
					else
					{
						response = "N";
					}

					if (dlg.PersistSelection)
					{
						DFRegistryAccess.WriteIniFile("CUSTOMIZE", "AllowFormatChange", response);
					}
				}

				if (!response.Equals("Y", StringComparison.CurrentCultureIgnoreCase))
				{
					MessageBox.Show("Unable to update locale file format", ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}

				deleteOldLocFiles = true;
			}

			if (!blueFusionHelper.SetParseOwner(System.Environment.UserName, ref errMsg))
			{
				MessageBox.Show("An error occurred while saving the Parse Definition's owner info:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			if (!blueFusionHelper.SaveLocale(ref errMsg))
			{
				MessageBox.Show("An error occurred while saving the Parse Definition's locale:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			// The files are deleted only after SaveLocale has succeeded, and errors from each
			// delete are ignored.
			if (deleteOldLocFiles)
			{
				for (int n = 0; n < curLocFiles.Count; n++)
				{
					try
					{
						File.Delete(curLocFiles[n]);
					}
					catch
					{
					}
				}
			}

			// The locale is reloaded only when files in the older format were found.
			if (curLocFiles.Count > 0 && blueFusionHelper.LoadLocale(saveLocale, false, true, true, out errMsg) == LocaleLoadResults.qklocFailure)
			{
				MessageBox.Show("An error occurred while refreshing the locale contents:\n\n" + errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

				// reloading locale should clear the status bar
				string qkbDesc = mainForm.GetQKBDescription(mainForm.QkbPath);
				mainForm.LocaleStatusLabel.Text = "QKB: " + qkbDesc;
				mainForm.LocaleStatusLabel.Text += ("    Locale: None");
				return false;
			}

			newParseDef = false;
			incompleteParseDef = false;
			DTAddDelayed = false;

			return true;
		}

		/// <summary>
		/// The dialog entries from the last confirmed SaveAs.
		/// </summary>
		private DefnSaveStateInfo defnSaveState;

		/// <summary>
		/// Holds a copy of the save dialog's fields. The category list and token array are stored
		/// by reference, so they are shared with the dialog they came from.
		/// </summary>
		private class DefnSaveStateInfo
		{
			private String parseDefName = "";
			private uint parseDefDTIndex = uint.MaxValue;
			List<DefaultCategoryInfo> defaultCategories = new List<DefaultCategoryInfo>();
			private bool DTAddDelayed = false;
			private string DTAddName = "";
			private string DTAddExample = "";
			private string[] DTAddTokens = null;

			public void SaveState(ParseDefSaveDlg dlg)
			{
				this.parseDefName = dlg.ParseDefinitionName;
				this.parseDefDTIndex = dlg.DataTypeIndex;
				this.defaultCategories = dlg.DefaultCategories;
				this.DTAddDelayed = dlg.dlg.AddDelayed;
				this.DTAddName = dlg.dlg.AddName;
				this.DTAddExample = dlg.dlg.AddExample;
				this.DTAddTokens = dlg.dlg.AddTokens;
			}

			public void RestoreState(ParseDefSaveDlg dlg)
			{
				dlg.ParseDefinitionName = this.parseDefName;
				dlg.DataTypeIndex = this.parseDefDTIndex;
				dlg.DefaultCategories = this.defaultCategories;
				dlg.dlg.AddDelayed = this.DTAddDelayed;
				dlg.dlg.AddName = this.DTAddName;
				dlg.dlg.AddExample = this.DTAddExample;
				dlg.dlg.AddTokens = this.DTAddTokens;
			}
		}
	}
}
