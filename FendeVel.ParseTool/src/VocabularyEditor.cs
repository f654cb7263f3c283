/*
 * Edits the vocabulary libraries of a parse definition on the main form's vocabulary tab: a list
 * of vocabularies, and for the selected one a virtual word list plus the category rows of the
 * selected word. Each vocabulary is kept in three parallel lists at the same position: a row in
 * listViewVocabs, a VocabInfo in vocabs, and the library info held by blueFusionHelper, so adds,
 * deletes and moves update all three together. Selecting a row sets index, asks the helper to load
 * that library, and copies its categories and words into the VocabInfo, sorted, unless it is
 * already populated. After that, edits work on the in-memory lists and mark the entry dirty.
 * Saving writes the lists back through the helper, converting an older file format first when
 * needed, and CheckSave walks every dirty entry before the data may be discarded. Events report
 * word and category changes to listeners, and category renames and deletions made in the grammar
 * editor are pushed into the current vocabulary.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using FendeVel.Platform;

namespace FendeVel.ParseTool {
    /// <summary>
    /// This is done within the main tab, not a separate form.
    /// </summary>
    public class VocabularyEditor: QKBFileEditorBase {
        #region VocabInfo definition
        /// <summary>
        /// One category assignment of a word: the category abbreviation and how likely the word is
        /// to belong to it. A word may hold several of these.
        /// </summary>
        private class WordCategoryInfo {
            private CategoryLikelihood likelihood;
            private string abbrev = "";
            public CategoryLikelihood Likelihood { get { return likelihood; } set { likelihood = value; } }
            public string Abbrev { get { return abbrev; } set { abbrev = value; } }
        }

        /// <summary>
        /// A vocabulary word. Desc holds the word text, which is the sort key of
        /// VocabInfo.vocabWords. Categories lists its assignments in the same order WordCatList
        /// shows them, so a row index in that list is also an index here. Deleted is only used as a
        /// mark during multi-word deletion.
        /// </summary>
        private class WordInfo {
            private string desc = "";
            private bool newWord;
            private bool deleted;
            private List<WordCategoryInfo> categories = new List<WordCategoryInfo>();
            public bool NewWord { get { return newWord; } set { newWord = value; } }
            public bool Deleted { get { return deleted; } set { deleted = value; } }
            public string Desc { get { return desc; } set { desc = value; } }
            public List<WordCategoryInfo> Categories { get { return categories; } }
        }

        /// <summary>
        /// A vocabulary-level category, keyed by Abbrev in VocabInfo.categories; SaveData writes
        /// Desc along with it.
        /// </summary>
        private class CategoryInfo {
            private string desc = "";
            private string abbrev = "";
            public string Desc { get { return desc; } set { desc = value; } }
            public string Abbrev { get { return abbrev; } set { abbrev = value; } }
        }

        /// <summary>
        /// In-memory state of one vocabulary, stored in vocabs at the same position as its row in
        /// listViewVocabs.
        /// </summary>
        private class VocabInfo {
            /// <summary>
            /// Kept sorted by Desc using VocabWordComparison. AddWord, GetWordIndex, FindWord and
            /// the rename handler all binary-search this list, and inserts go to the search's
            /// insertion point so it stays sorted.
            /// </summary>
            public List<WordInfo> vocabWords = new List<WordInfo>();
            /// <summary>
            /// The categories the vocabulary declares, keyed by abbreviation. A word's category is
            /// added here first when it is not yet present. SaveData writes them in this
            /// dictionary's enumeration order.
            /// </summary>
            public Dictionary<string, CategoryInfo> categories = new Dictionary<string, CategoryInfo>();

            /// <summary>
            /// populated means the lists above already hold the data, so LoadFile does not reread
            /// them from the helper. dirty means there are unsaved edits. filtered, matchWhole and
            /// searchFromTop hold the filter state and the Find dialog settings.
            /// </summary>
            public bool populated, matchWhole, filtered, searchFromTop = true, dirty;
            /// <summary>
            /// findString is stored uppercased by Find. filterString is a single category
            /// abbreviation; the filter dialog sets filtered to true only when this string is
            /// nonempty.
            /// </summary>
            public string findString = "", filterString = "";
            /// <summary>
            /// While filtered, maps each visible row of the virtual word list to an index in
            /// vocabWords. ApplyFilter fills it in ascending order, so row r shows
            /// vocabWords[filteredIndices[r]].
            /// </summary>
            public List<int> filteredIndices = new List<int>();
        }
        #endregion

        #region Data members
        /// <summary>
        /// Set through the GrammarEdit property. It supplies category descriptions and raises
        /// BasicCategoryChanged, so it must be set before Initialize runs.
        /// </summary>
        private GrammarEditor grammarEdit;
        /// <summary>
        /// The form whose controls this class drives. Nearly every handler reads it, so MainForm
        /// must be set before Initialize runs.
        /// </summary>
        private ParseToolForm mainForm;

        /// <summary>
        /// Parallel to listViewVocabs.Items and to the helper's library info list: the same
        /// position refers to the same vocabulary in all three.
        /// </summary>
        private List<VocabInfo> vocabs = new List<VocabInfo>();
        /// <summary>
        /// Besides choosing the VocabInfo, this value is passed to the helper as the library
        /// number, and SaveData and HandleFormatChange read it directly. A value of -1 makes the
        /// word handlers return early.
        /// </summary>
        private int index = -1;    // index of the current Vocab
        /// <summary>
        /// It is overwritten on each failure but cleared only at the start of AddWord, so callers
        /// should read it right after getting a false or -1 result.
        /// </summary>
        private string lastError = "";  // last error message which caused a bool return value of false
        
        /// <summary>
        /// Raised through SetDataChanged after changes to the vocab list, words or categories;
        /// listeners get no detail about what changed.
        /// </summary>
        public event System.EventHandler DataChanged;
        /// <summary>
        /// These events carry the word, the old category and the new category as VocabEventArgs.
        /// WordAdded and WordDeleted pass an empty third value, and WordDeleted passes an empty
        /// category when a whole word is removed.
        /// </summary>
        public event VocabEventHandler WordAdded;
        public event VocabEventHandler WordDeleted;
        public event VocabEventHandler WordCategoryChanged;
        /// <summary>
        /// Raised only after the filter dialog is accepted.
        /// </summary>
        public event System.EventHandler FilterChanged;

        /// <summary>
        /// Set to true after each successful FileSave. Nothing in this class clears it; that is
        /// left to whoever reads NeedQKBReload.
        /// </summary>
        private bool needQKBReload;
        #endregion
        //----------------------------------------------------------
        #region Properties

        public BlueFusionEdit BlueFusion {
            // Stores the helper used for all vocabulary library calls. It is also cast to
            // BlueFusion for uppercasing and for vault lookups.
            set { this.blueFusionHelper = value; }
        }

        public GrammarEditor GrammarEdit {
            set { this.grammarEdit = value; }
        }

        public ParseToolForm MainForm {
            set { this.mainForm = value; }
        }

        public bool NeedQKBReload {
            get { return needQKBReload; }
            set { needQKBReload = value; }
        }

        public string LastError {
            get { return lastError; }
        }

        public int Index {
            get { return index; }
        }

        public string SearchString {
            get {
                // Returns an empty string when no vocabulary is current or the index is out of
                // range; otherwise returns the last uppercased Find text.
                if (null == vocabs || -1 == index || index >= vocabs.Count || null == vocabs[index]) {
                    return "";
                }
                return vocabs[index].findString;
            }
        }

        public bool Filtered {
            get {
                if (-1 == index || index >= vocabs.Count) {
                    return false;
                }
                return vocabs[index].filtered;
            }
        }

        public int WordCount {
            get {
                if (-1 == index || index >= vocabs.Count) {
                    return 0;
                }
                return vocabs[index].vocabWords.Count;
            }
        }

        public int FilteredWordCount {
            get {
                if (-1 == index || index >= vocabs.Count) {
                    return 0;
                }
                // Number of rows the word list shows while filtered. It is 0 when the filter is
                // off, because ApplyFilter empties filteredIndices in that case.
                return vocabs[index].filteredIndices.Count;
            }
        }
        public bool DataWritten {
            get {
                // True only when no VocabInfo is dirty; an empty vocabs list counts as written.
                for (int i = 0; i < vocabs.Count; i++) {
                    if (vocabs[i].dirty) {
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion
        //----------------------------------------------------------
        #region Assorted methods called from ParseToolForm

        /// <summary>
        /// Initialize data and event handlers.
        /// </summary>
        public void Initialize() {
            // Connects the vocab list buttons, the word list, the category buttons and the menu
            // items to the handlers below. Calling this twice would subscribe each handler twice.
            mainForm.listViewVocabs.SelectedIndexChanged += new EventHandler(VocabList_Selected);
            mainForm.buttonAddVocab.Click += new EventHandler(VocabListAddButton_Click);
            mainForm.buttonChangeVocab.Click += new EventHandler(VocabListChangeButton_Click);
            mainForm.buttonDeleteVocab.Click += new EventHandler(VocabListDeleteButton_Click);
            mainForm.buttonUpVocab.Click += new EventHandler(VocabListUpButton_Click);
            mainForm.buttonDownVocab.Click += new EventHandler(VocabListDownButton_Click);
            mainForm.buttonSaveVocab.Click += new EventHandler(VocabListSaveButton_Click);

            // Rows of the word list are supplied on demand by WordListRetrieveVirtualItem; the row
            // count is set through VirtualListSize.
            mainForm.WordList.RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(WordListRetrieveVirtualItem);
            mainForm.WordList.SelectedIndexChanged += new EventHandler(WordListSelectedIndexChanged);
            mainForm.WordCatList.SelectedIndexChanged += new EventHandler(WordCatList_SelectedIndexChanged);
            mainForm.AddWordCat.Click += new EventHandler(AddWordCat_Click);
            mainForm.EditWordCat.Click += new EventHandler(EditWordCat_Click);
            mainForm.DelWordCat.Click += new EventHandler(DelWordCat_Click);

            mainForm.VocabAddWordMenuItem.Click += new EventHandler(VocabAddWordMenuItem_Click);
            mainForm.VocabDeleteWordMenuItem.Click += new EventHandler(VocabDeleteWordMenuItem_Click);
            mainForm.VocabRenameWordMenuItem.Click += new EventHandler(VocabRenameWordMenuItem_Click);
            mainForm.VocabFilterListMenuItem.Click += new EventHandler(VocabFilterListMenuItem_Click);
            mainForm.WordList.MouseClick += new MouseEventHandler(WordList_MouseClick);

            // Keeps vocabulary categories in step when a basic category is renamed or deleted in
            // the grammar editor.
            grammarEdit.BasicCategoryChanged += new GrammarEventHandler(grammarEdit_BasicCategoryChanged);

            SetButtonState();
        }

        /// <summary>
        /// Resets to a single empty vocabulary for a new project. The helper entries for the
        /// existing rows are dropped and both lists are cleared. One fresh entry is created with
        /// the NUM category, a placeholder name and a stop flag of No.
        /// </summary>
        public void VocabForNewProject() {
            // there will only be one vocab to start with
            mainForm.listViewVocabs.SelectedIndices.Clear();

            // remove all vocabs from the qkb data
            string errMsg;
            for (int i = 0; i < mainForm.listViewVocabs.Items.Count; i++) {
                blueFusionHelper.DeleteVocabularyLibraryInfo(i, out errMsg); // remove from the memory structure only
            }

            // Remove from the UI and memory structures
            mainForm.listViewVocabs.Items.Clear();
            vocabs.Clear();

            // The new entry starts populated, so selecting it shows an empty word list instead of
            // loading words from the helper.
            vocabs.Add(new VocabInfo());
            vocabs[0].populated = true;
            index = 0;
            string filePath = "";
            // An empty path registers library 0 with no file behind it.
            if (! blueFusionHelper.SetVocabularyLibraryInfo(index, filePath, out errMsg)) {
                MessageBox.Show("An error occurred while setting the new vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
            }
            // 
            // Hardwire "NUM"
            //
            CategoryInfo newcat = new CategoryInfo();
            newcat.Abbrev = "NUM";
            newcat.Desc = "Number";
            vocabs[0].categories.Add(newcat.Abbrev, newcat);

            ListViewItem newitem = mainForm.listViewVocabs.Items.Add(Properties.Resources.NewVocabNamePlaceholder);
            newitem.SubItems.Add(Properties.Resources.No);
            mainForm.listViewVocabs.Focus();
            mainForm.SetVocabsListButtonState(true);
            // Selecting the row raises SelectedIndexChanged, and the handler loads the entry
            // through VocabList_Selected.
            newitem.Selected = true;
        }

        /// <summary>
        /// Rebuilds the vocab list from the parse definition. For each library it reads the path
        /// and stop flag from the helper, uses the file's vault description as the row text, and
        /// sets the helper's library info at the same index. It then loads the entry at once by
        /// pointing index at it and calling VocabList_Selected. Any helper failure shows a message,
        /// records lastError and stops, leaving the rows added so far.
        /// </summary>
        public void LoadVocabsFromDefinition() {
            VaultAccess va = new VaultAccess();
            string filePath = "";
            string fileDesc = "";
            mainForm.SetVocabsListButtonState(false);

            // remove all vocabs from the qkb data
            string errMsg = "";
            uint vocabCount = 0;
            bool boolval = false;
            for (int i = 0; i < mainForm.listViewVocabs.Items.Count; i++) {
                blueFusionHelper.DeleteVocabularyLibraryInfo(i, out errMsg); // remove from the memory structure only
            }

            // Remove from the UI and memory structures
            mainForm.listViewVocabs.Items.Clear();
            vocabs.Clear();
            // CloseWordsView sets index to -1, so the word handlers ignore the list while it is
            // rebuilt.
            CloseWordsView();

            // retrieve the vocab library count
            if (!this.blueFusionHelper.GetParseDefinitionVocabularyCount(ref vocabCount, ref errMsg)) {
                MessageBox.Show("An error occurred while getting the parse definition's vocabs:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
                return;
            }

            for (uint i = 0; i < vocabCount; i++) {
                filePath = "";
                // retrieve the vocab properties
                if (!this.blueFusionHelper.GetParseDefinitionVocabulary(i, true, ref filePath, ref boolval, ref errMsg)) {
                    MessageBox.Show("An error occurred while getting the parse definition's vocabs:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return;
                }

                // The row text is the file's vault description, not its path; GetFileFromDesc
                // later maps that text back to a file.
                fileDesc = va.GetQKBFileDesc(filePath, (BlueFusion)this.blueFusionHelper);
                string longDesc = va.GetQKBFileLongDesc(filePath, (BlueFusion)this.blueFusionHelper);
                ListViewItem newitem = mainForm.listViewVocabs.Items.Add(fileDesc);
                newitem.SubItems.Add(boolval ? Properties.Resources.Yes : Properties.Resources.No);
                string dirName = Path.GetDirectoryName(filePath);
                if (!this.blueFusionHelper.SetVocabularyLibraryInfo((int)i, filePath, out errMsg)) {
                    MessageBox.Show("An error occurred while setting the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return;
                }

                // The entry is added unpopulated, so the VocabList_Selected call below reads its
                // words from the helper.
                vocabs.Add(new VocabInfo());
                index = (int)i;
                // This is called directly rather than through selection, so every library is read
                // into memory during the load, not only the one the user picks.
                VocabList_Selected();
            }
            if (vocabCount > 0) {
                // Selecting the first row raises SelectedIndexChanged and makes it the current
                // vocabulary.
                mainForm.listViewVocabs.SelectedIndices.Add(0);
            }

            mainForm.listViewVocabs.Focus();
        }
        /// <summary>
        /// Writes the list back into the parse definition. All existing libraries are removed, then
        /// each row is added in list order with the stop flag read from the row's second column. A
        /// failure stops the loop, so later rows are not added.
        /// </summary>
        public void SetVocabsToDefinition() {
            string errMsg;
            if (!blueFusionHelper.RemoveAllParseDefinitionVocabulary(out errMsg)) {
                MessageBox.Show("An error occurred while setting the Parse Definition vocabs:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
                return;
            }

            for (int i = 0; i < mainForm.listViewVocabs.Items.Count; i++) {
                // The stop flag exists only as display text; a row counts as stopping when its
                // text equals the Yes resource.
                bool stop = (Properties.Resources.Yes == mainForm.listViewVocabs.Items[i].SubItems[1].Text);
                if (! blueFusionHelper.AddParseDefinitionVocabulary(i, stop, ref errMsg)) {
                    MessageBox.Show("An error occurred while setting the Parse Definition vocabs:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return;
                }
            }
        }

        // close everything
        public void AllClose() {
            string errMsg;
            // Deleting position 0 once per row empties the helper's list, because each deletion
            // moves the remaining entries down. The rows are cleared only after the loop, so the
            // count stays fixed while it runs.
            for (int i = 0; i < mainForm.listViewVocabs.Items.Count; i++) {
                blueFusionHelper.DeleteVocabularyLibraryInfo(0, out errMsg); // remove from the memory structure only
            }
            mainForm.listViewVocabs.Items.Clear();
            CloseWordsView();
        }

        // Clear the right panel
        private void CloseWordsView() {
            // Setting index to -1 makes the word handlers, the filter and DisplayWordInfo return
            // early until a vocabulary is selected again.
            index = -1;
            mainForm.WordList.VirtualListSize = 0;
            if (!mainForm.WordList.VirtualMode) mainForm.WordList.Items.Clear(); // a virtual list holds no items (Mono refuses Clear on it)
            mainForm.WordText.Text = "";
            mainForm.WordCatList.Items.Clear();
        }

        // Check to see if the data needs to be saved.
        // return false means user canceled, or some save failed
        public bool CheckSave() {
            // Returns true when nothing is dirty or when every dirty vocabulary was saved. It
            // returns false at the first cancelled prompt or failed save. Each dirty entry is
            // selected on the vocabulary tab and saved either to its existing file or to one the
            // user picks.
            List<int> indices = new List<int>();
            int i;

            for (i = 0; i < vocabs.Count; i++) {
                if (vocabs[i].dirty) {
                    indices.Add(i);
                }
            }
            if (indices.Count == 0) { // no changes
                return true;
            }

            //
            // need to save changes
            //
            string fileName = "";
            string fileDesc = "";
            string filePath = "";
            string fileLongDesc = "";

            // Index 5 is the same tab that SetEditMenuState treats as the vocabulary tab.
            mainForm.ParseToolTab.SelectTab(5); // Vocab tab

            for (i = 0; i < indices.Count; i++) {
                mainForm.listViewVocabs.SelectedIndices.Add(indices[i]);
                bool hasFilename = false;
                // hasFilename decides the prompt: an entry with a file may be overwritten or saved
                // under a new name, while one never saved to a file must go through save-as.
                blueFusionHelper.VocabularyHasFilename(indices[i], ref hasFilename);
                if (hasFilename) {
                    fileDesc = mainForm.GetText(mainForm.listViewVocabs.Items[indices[i]]);
                    // The row text is the vault description, so it is mapped back to the file name
                    // and long description; these come back empty if no vault file matches.
                    GetFileFromDesc(fileDesc, out fileName, out filePath, out fileLongDesc);

                    DialogResult result = MessageBox.Show("This vocab has changes that must be saved.  Overwrite existing file '" +
                        fileDesc + "'?", Properties.Resources.AppTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    // Yes overwrites the same file, No saves under a file the user picks, and
                    // Cancel stops the whole check.
                    if (DialogResult.Yes == result) {
                        if (!FileSave(indices[i], fileName, fileDesc, fileLongDesc)) {
                            return false;
                        }
                    } else if (DialogResult.No == result) {
                        if (!FileSaveAs(indices[i], ref fileName, ref fileDesc, ref fileLongDesc)) {
                            return false;
                        }
                    } else {
                        return false; // cancel
                    }
                } else {
                    DialogResult result = MessageBox.Show("This vocab has changes that must be saved now.", Properties.Resources.AppTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    // With no file yet, OK always goes through the file dialog, starting from
                    // blank names.
                    if (DialogResult.OK == result) {
                        fileName = "";
                        fileDesc = "";
                        fileLongDesc = "";
                        if (!FileSaveAs(indices[i], ref fileName, ref fileDesc, ref fileLongDesc)) {
                            return false;
                        }
                    } else if (DialogResult.Cancel == result) {
                        return false; // cancel
                    }
                }
            }
            // Rechecks every dirty flag instead of returning true, so any entry still dirty makes
            // the result false.
            return DataWritten;
        }

        #endregion
        //----------------------------------------------------------
        #region Event handlers (and their helpers)

        /// <summary>
        /// Handler for change of vocab files list selection
        /// </summary>
        public void VocabList_Selected(object sender, System.EventArgs e) {
            // With no selection, for example while rows are being removed or reordered, the word
            // view is closed and the list buttons are disabled.
            if (mainForm.listViewVocabs.SelectedIndices.Count < 1) {
                CloseWordsView();
                mainForm.SetVocabsListButtonState(false);
                return;
            }
            // Only the first selected row counts. Its position indexes vocabs and the helper's
            // list alike.
            index = mainForm.listViewVocabs.SelectedIndices[0];
            VocabList_Selected();
        }

        /// <summary>
        /// Loads the library at index into the helper, then fills the word panel through LoadFile.
        /// If the load fails, it returns after showing the message and leaves the panel untouched.
        /// </summary>
        private void VocabList_Selected() {
            mainForm.Cursor = Cursors.WaitCursor;
            string errMsg;
            // LoadVocabulary runs on every selection, even when the entry is already populated;
            // LoadFile then decides whether to reread the words.
            if (!blueFusionHelper.LoadVocabulary(index, out errMsg)) {
                MessageBox.Show("An error occurred while loading the vocab:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
                return;
            }

            // Show word categories and list for selected Vocab
            LoadFile();
            VocabInfo vi = vocabs[index];
            // The list buttons reflect whether this entry has unsaved changes.
            mainForm.SetVocabsListButtonState(vi.dirty);

            mainForm.listViewVocabs.Focus();
            SetEditMenuState();
            SetButtonState();
            mainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Add button was pressed
        /// </summary>
        public void VocabListAddButton_Click(object sender, System.EventArgs e) {
            // Adds the vocabulary chosen in the library dialog at the end of the list. A new file
            // starts populated and dirty; an existing file is read from the helper when its row
            // gets selected.
            mainForm.Cursor = Cursors.WaitCursor;
            ChooseLibraryDlg dlg = new ChooseLibraryDlg();
            dlg.BlueFusion = this.blueFusionHelper;
            dlg.Type = ChooseLibraryDlg.LibraryType.Vocabulary;
            DialogResult result = dlg.ShowDialog();
            mainForm.Cursor = Cursors.Default;
            if (DialogResult.OK != result) {
                return; // user cancel
            }

            ListViewItem newitem;
            string filePath = "";
            string fileName = "";

            if (dlg.NewFile) {
                newitem = mainForm.listViewVocabs.Items.Add(Properties.Resources.NewVocabNamePlaceholder);
            } else {
                newitem = mainForm.listViewVocabs.Items.Add(dlg.FileDesc);
                // The dialog returns a description, and GetFileNameFromDesc turns it into the file
                // name that is registered with the helper.
                filePath = dlg.FileDesc;
                fileName = GetFileNameFromDesc(filePath);
            }
            vocabs.Add(new VocabInfo());
            if (dlg.NewFile) {
                vocabs[vocabs.Count - 1].populated = true;
                vocabs[vocabs.Count - 1].dirty = true;
            }
            newitem.SubItems.Add(dlg.StopFlag ? Properties.Resources.Yes : Properties.Resources.No);

            // The new row is last, so index, the helper's slot and the new vocabs entry all point
            // at the same position.
            index = (mainForm.listViewVocabs.Items.Count - 1);
            string errMsg;
            // For a new file, fileName is still empty, so the slot is registered without a file.
            if (! blueFusionHelper.SetVocabularyLibraryInfo(index, fileName, out errMsg)) {
                MessageBox.Show("An error occurred while setting the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
            }
            SetDataChanged();
            mainForm.listViewVocabs.Focus();
            // Selecting the new row triggers VocabList_Selected, which loads it.
            mainForm.listViewVocabs.SelectedIndices.Add(vocabs.Count - 1);
        }

        /// <summary>
        /// Change button was pressed
        /// </summary>
        public void VocabListChangeButton_Click(object sender, System.EventArgs e) {
            mainForm.Cursor = Cursors.WaitCursor;
            // Reads the first selected row, so a row must be selected when this runs.
            int theIndex = mainForm.listViewVocabs.SelectedIndices[0];
            
            ListViewItem oldItem = mainForm.listViewVocabs.SelectedItems[0];

            ChooseLibraryDlg dlg = new ChooseLibraryDlg();
            dlg.StopFlag = (oldItem.SubItems[1].Text == Properties.Resources.Yes); // set dialog flag
            bool oldStopFlag = dlg.StopFlag;
            dlg.FileDesc = mainForm.GetText(oldItem);
            dlg.BlueFusion = this.blueFusionHelper;
            dlg.Type = ChooseLibraryDlg.LibraryType.Vocabulary;
            DialogResult result = dlg.ShowDialog();
            mainForm.Cursor = Cursors.Default;
            if (DialogResult.OK != result) {
                return; // user cancel
            }

            string fileName = "";
            bool doit = false;
            // A new file replaces the entry with an empty, populated, dirty VocabInfo. A different
            // file, or only a different stop flag, replaces it with an unpopulated one, so the
            // VocabList_Selected call at the end rereads its words from the helper. The same file
            // with the same flag leaves the entry untouched.
            if (dlg.NewFile) {
                mainForm.SetText(oldItem, Properties.Resources.NewVocabNamePlaceholder, true);
                vocabs[theIndex] = new VocabInfo();
                vocabs[theIndex].populated = true;
                vocabs[theIndex].dirty = true;
                doit = true;
            } else {
                if (dlg.FileDesc != mainForm.GetText(oldItem) || dlg.StopFlag != oldStopFlag) {  
                    mainForm.SetText(oldItem, dlg.FileDesc, false);
                    fileName = GetFileNameFromDesc(dlg.FileDesc);
                    vocabs[theIndex] = new VocabInfo();
                    doit = true;
                }
            }
            // The stop column is rewritten in every case, even when nothing else changed.
            oldItem.SubItems[1].Text = dlg.StopFlag ? Properties.Resources.Yes : Properties.Resources.No;

            // The helper's slot is reset only when the entry was replaced; for a new file the file
            // name is empty.
            if (doit) {
                string errMsg;
                if (!blueFusionHelper.SetVocabularyLibraryInfo(theIndex, fileName, out errMsg)) {
                    MessageBox.Show("An error occurred while setting the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                }
                SetDataChanged();
            }
            mainForm.listViewVocabs.Focus();
            // Reloads the word panel for the current index.
            VocabList_Selected();
        }

        /// <summary>
        /// Delete button was pressed
        /// </summary>
        public void VocabListDeleteButton_Click(object sender, System.EventArgs e) {
            if (0 == mainForm.listViewVocabs.SelectedItems.Count) {
                return; // nothing selected
            }

            if (mainForm.listViewVocabs.Items.Count <= 1) {
                return; // must have at least one which is never deleted.
            }

            int theIndex = mainForm.listViewVocabs.SelectedIndices[0];
            // Clearing the selection first runs the selection handler with no row, which sets
            // index to -1 before any entry is removed.
            mainForm.listViewVocabs.SelectedIndices.Clear();
            if (!mainForm.WordList.VirtualMode) mainForm.WordList.Items.Clear(); // a virtual list holds no items (Mono refuses Clear on it)
            mainForm.WordCatList.Items.Clear();
            mainForm.WordText.Text = "";

            // Removes the entry at the same position from the list, the helper and vocabs, keeping
            // the three lists parallel.
            mainForm.listViewVocabs.Items.RemoveAt(theIndex);
            string errMsg;
            if (! blueFusionHelper.DeleteVocabularyLibraryInfo(theIndex, out errMsg)) {
                MessageBox.Show("An error occurred while deleting the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
            }

            vocabs.RemoveAt(theIndex);

            SetDataChanged();
            // Reselects the first row. It always exists, because the last remaining row cannot be
            // deleted.
            mainForm.listViewVocabs.SelectedIndices.Add(0);
        }

        /// <summary>
        /// 'Up' button was pressed
        /// </summary>
        public void VocabListUpButton_Click(object sender, System.EventArgs e) {
            if (0 == mainForm.listViewVocabs.SelectedItems.Count) {
                return; // nothing selected
            }
            int theIndex = mainForm.listViewVocabs.SelectedIndices[0];
            if (0 == theIndex) {
                return; // already at top of listbox
            }

            // Clearing the selection before the move means the selection handler closes the word
            // view instead of loading a row partway through the move.
            mainForm.listViewVocabs.SelectedIndices.Clear();
    
            // Moves the row, its VocabInfo and the helper's entry up one place together; the
            // helper call takes the old position.
            ListViewItem item = mainForm.listViewVocabs.Items[theIndex];
            mainForm.listViewVocabs.Items.RemoveAt(theIndex);
            mainForm.listViewVocabs.Items.Insert(theIndex - 1, item);
            VocabInfo vi = vocabs[theIndex];
            vocabs.RemoveAt(theIndex);
            vocabs.Insert(theIndex - 1, vi);

            string errMsg;
            if (! blueFusionHelper.MoveUpVocabularyLibraryInfo(theIndex, out errMsg)) {
                MessageBox.Show("An error occurred while moving the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
            }
            SetDataChanged();

            // Selecting the moved row at its new position reloads it as the current vocabulary;
            // for example, a row at 2 is reselected at 1.
            mainForm.listViewVocabs.Items[theIndex - 1].Selected = true;
            mainForm.listViewVocabs.Focus();        
        }

        /// <summary>
        /// 'Down' button was pressed
        /// </summary>
        public void VocabListDownButton_Click(object sender, System.EventArgs e) {
            if (0 == mainForm.listViewVocabs.SelectedItems.Count) {
                return; // nothing selected
            }
            int theIndex = mainForm.listViewVocabs.SelectedIndices[0];
            if (theIndex == mainForm.listViewVocabs.Items.Count - 1) {
                return; // already at the end
            }

            mainForm.listViewVocabs.SelectedIndices.Clear();

            // Mirror of the up move: the entry at theIndex trades places with the one below it in
            // all three lists.
            ListViewItem item = mainForm.listViewVocabs.Items[theIndex];
            mainForm.listViewVocabs.Items.RemoveAt(theIndex);
            mainForm.listViewVocabs.Items.Insert(theIndex + 1, item);
            VocabInfo vi = vocabs[theIndex];
            vocabs.RemoveAt(theIndex);
            vocabs.Insert(theIndex + 1, vi);

            string errMsg;
            if (! blueFusionHelper.MoveDownVocabularyLibraryInfo(theIndex, out errMsg)) {
                MessageBox.Show("An error occurred while moving the vocabulary lib information:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
            }
            SetDataChanged();

            mainForm.listViewVocabs.Items[theIndex + 1].Selected = true;
            mainForm.listViewVocabs.Focus();        
        }

        /// <summary>
        /// Save button pressed
        /// </summary>
        public void VocabListSaveButton_Click(object sender, System.EventArgs e) {
            if (0 == mainForm.listViewVocabs.SelectedItems.Count) {
                return; // nothing selected
            }
            // Save always goes through the file dialog. If the row has a description, it is first
            // mapped to its file so the dialog can start from it.
            index = mainForm.listViewVocabs.SelectedIndices[0];
            string fileDesc = mainForm.GetText(mainForm.listViewVocabs.SelectedItems[0]);
            string fileName = "";
            string filePath = "";
            string fileLongDesc = "";
            // A placeholder row has no file, so the description is blanked and the dialog starts
            // empty.
            if (Properties.Resources.NewVocabNamePlaceholder == fileDesc) {
                fileDesc = "";
            } else {
                mainForm.Cursor = Cursors.WaitCursor;
                GetFileFromDesc(fileDesc, out fileName, out filePath, out fileLongDesc);
                mainForm.Cursor = Cursors.Default;
            }

            if (!FileSaveAs(index, ref fileName, ref fileDesc, ref fileLongDesc)) {
                return; // cancel or error
            }

            bool boolval = false;
            // After a save, each entry whose library the helper reports as needing a reload is
            // marked unpopulated, so LoadFile rereads it from the helper the next time it is
            // selected.
            for (int i = 0; i < vocabs.Count; i++) {
                blueFusionHelper.VocabularyNeedsReload(i, ref boolval);
                vocabs[i].populated = ! boolval;
            }

            // Shows the description chosen in the dialog as the row text.
            mainForm.SetText(mainForm.listViewVocabs.SelectedItems[0], fileDesc, false);
            mainForm.SetVocabsListButtonState(false);
            mainForm.listViewVocabs.Focus();
        }

        // Choose a file, then save
        private bool FileSaveAs(int index, ref string fileName, ref string fileDesc, ref string fileLongDesc) {
            // CanSave runs before the dialog, so an invalid vocabulary is rejected without asking
            // for a file; FileSave checks it again.
            if (!CanSave(index)) {
                return false;
            }
            if (!AskForFile(ref fileName, ref fileDesc, ref fileLongDesc)) {
                return false; // cancelled dialog
            }
            return FileSave(index, fileName, fileDesc, fileLongDesc);
        }

        // Save without asking for a file
        private bool FileSave(int index, string fileName, string fileDesc, string fileLongDesc) {
            // Saves the vocabulary at position index to fileName. It resets the helper's library
            // structure with the description and converts an existing older-format file first when
            // needed. It creates a new vocabulary file unless the conversion already did, then
            // writes the words with SaveData. On success it updates the row text and deletes the
            // old copy of a converted file.
            if (!CanSave(index)) {
                return false;
            }
            string errMsg;

            // First, create the QKB structure for this file name:
            if (!this.blueFusionHelper.ResetVocabularyLibraryInfo(index, fileDesc, fileLongDesc, out errMsg)) {
                MessageBox.Show("An error occurred while creating the vocabulary in memory:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
                return false;
            }

            bool changed = false;
            string toDel = "";
            if (File.Exists(fileName)) { // exists on disk
                mainForm.Cursor = Cursors.WaitCursor;
                // HandleFormatChange reads the field index, so the field is pointed at the
                // vocabulary being saved and restored afterwards; the displayed vocabulary keeps
                // its own index.
                int fmtIndex = this.index;
                this.index = index;
                bool handled = HandleFormatChange(ref fileName, fileDesc, fileLongDesc, out changed, out toDel);
                this.index = fmtIndex;
                if (!handled) {
                    mainForm.Cursor = Cursors.Default;
                    return false; // user cancel
                }
                mainForm.Cursor = Cursors.Default;
            }
            // A conversion already created the new vocabulary file and changed fileName to the new
            // extension, so the file is created here only when no conversion happened.
            if (!changed) {
                string filePath = Path.GetDirectoryName(fileName);
                if (!this.blueFusionHelper.EditNewVocabulary(index, filePath, fileName, fileDesc, fileLongDesc, out errMsg)) {
                    MessageBox.Show("An error occurred while creating the vocabulary file:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return false;
                }
            }

            mainForm.Cursor = Cursors.WaitCursor;
            // SaveData also works on the field index, hence the same swap and restore around the
            // call.
            int savedIndex = this.index;
            this.index = index;
            bool rc = SaveData(out errMsg);
            this.index = savedIndex;
            mainForm.Cursor = Cursors.Default;
            if (!rc) {
                MessageBox.Show("An error occurred while saving the Vocab:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lastError = errMsg;
                return false;
            }

            needQKBReload = true; // we will save later

            // The old file is deleted only after the converted one has been written, and a failed
            // delete is ignored.
            if (toDel.Length > 0) { // old RBF file which we converted to .efd
                try {
                    File.Delete(toDel);
                } catch {} // don't worry
            }

            // The row text is updated at the saved position, which need not be the selected row.
            mainForm.SetText(mainForm.listViewVocabs.Items[index], fileDesc, false);
            mainForm.SetVocabsListButtonState(false);

            return true;
        }


        /// <summary>
        /// Add a Grammar category
        /// </summary>
        public void AddCategory(string abbrev, string desc) {
            // Adds a vocabulary-level category to the current vocabulary. When no vocabulary is
            // current but some exist, selecting row 0 sets index through the selection handler
            // before vocabs[index] is read. An abbreviation already present is left unchanged,
            // description included.
            if (vocabs.Count > 0 && -1 == index) {
                mainForm.listViewVocabs.SelectedIndices.Add(0);
            } else if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            if (vi.categories.ContainsKey(abbrev)) {
                return; // dup
            }

            CategoryInfo catinfo = new CategoryInfo();
            catinfo.Abbrev = abbrev;
            catinfo.Desc = desc;
            vi.categories.Add(abbrev, catinfo);

            // The vocabulary is marked dirty even though no word uses the category yet, because
            // SaveData writes every category in the dictionary.
            vi.dirty = true;
            SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// Get the word's category, if there is only one. Return "" if there are more
        /// </summary>
        public string GetWordCategory(string word) {
            // Returns a category only when the word has exactly one distinct category across all
            // vocabularies; no category or several give an empty string.
            List<String> cats = GetAllWordCategories(word);
            if (cats.Count == 1) {
                return cats[0];
            } 
            return "";
        }

        /// <summary>
        /// Get all categories for this word, considering all Vocabs
        /// </summary>
        public List<string> GetAllWordCategories(string word) {
            // Collects the word's category abbreviations from every vocabulary, not just the
            // current one, and returns them sorted with duplicates removed.
            List<string> cats = new List<string>();
            for (int theIndex = 0; theIndex < vocabs.Count; theIndex++) {
                VocabInfo vi = vocabs[theIndex];
                int wordIndex = GetWordIndex(theIndex, word);
                if (wordIndex != -1) {
                    foreach (WordCategoryInfo wci in vi.vocabWords[wordIndex].Categories) {
                        cats.Add(wci.Abbrev);
                    }
                }
            }
            // Sorting puts equal abbreviations next to each other, so comparing each with its
            // predecessor finds duplicates. Stepping i back after RemoveAt rechecks the entry that
            // shifted into place. Example: N, V, N sorts to N, N, V and becomes N, V.
            cats.Sort();
            // Eliminate dups
            for (int i = 1; i < cats.Count; i++) {
                if (cats[i] == cats[i - 1]) {
                    cats.RemoveAt(i);
                    i--;
                }
            }
            return cats;
        }

        /// <summary>
        /// Return whether or not the category exists for this word
        /// </summary>
        public bool CategoryExistsForWord(string word, string abbrev) {
            // Searches every vocabulary and returns true as soon as any of them gives the word
            // that abbreviation.
            for (int theIndex = 0; theIndex < vocabs.Count; theIndex++) {
                VocabInfo vi = vocabs[theIndex];
                int wordIndex = GetWordIndex(theIndex, word);
                if (wordIndex != -1) {
                    foreach (WordCategoryInfo wci in vi.vocabWords[wordIndex].Categories) {
                        if (wci.Abbrev == abbrev) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // return the index where it was added or where it already exists
        public int AddWord(string newWord, string initCategory, CategoryLikelihood initLikelihood, out bool alreadyExists) {
            // Adds newWord to the current vocabulary, or, when the word is already there, adds
            // initCategory to it. Returns the word's index in vocabWords, which equals its row
            // number only when unfiltered. alreadyExists is true when the word exists and either
            // no category was given or it already had that one. Returns -1 when no vocabulary
            // exists.
            alreadyExists = false;
            if (vocabs.Count > 0 && -1 == index) { // if none were selected
                // Selecting row 0 sets index through the selection handler.
                mainForm.listViewVocabs.SelectedIndices.Add(0);
            } else if (-1 == index) {
                return -1;
            }
            VocabInfo vi = vocabs[index];
            lastError = "";
            alreadyExists = false;

            // lo and hi are swapped from their usual sense: hi is the lower bound and lo the upper
            // bound. If the loop ends without a match, hi is the insertion point. Example: with
            // APPLE, CAT, DOG and newWord BAT, mid 1 (CAT) is greater so lo becomes 0; mid 0
            // (APPLE) is less so hi becomes 1; BAT is inserted at 1.
            int lo = vi.vocabWords.Count - 1; 
            int mid;
            int hi = 0; 
            int rc;
            WordInfo newWordInfo; // the word to add to the vocab

            while (lo >= hi) {
                mid = (hi + lo) / 2;
                // Uses the same CompareTo as VocabWordComparison, so the search agrees with the
                // order LoadFile sorted the words into.
                rc = vi.vocabWords[mid].Desc.CompareTo(newWord);
                if (rc == 0) { // found it!
                    if (initCategory.Length > 0) { // we only want to add cat and likelihood
                        foreach (WordCategoryInfo wci in vi.vocabWords[mid].Categories) {
                            if (wci.Abbrev == initCategory) { // already exists
                                alreadyExists = true;
                                return mid;
                            }
                        }
                        // A category new to the vocabulary is declared first, with its description
                        // taken from the grammar editor.
                        if (!vi.categories.ContainsKey(initCategory)) { // need to add a new one
                            string desc = grammarEdit.GetCategoryDescription(initCategory);
                            AddCategory(initCategory, desc);
                        }

                        WordCategoryInfo wcinfo = new WordCategoryInfo();
                        wcinfo.Likelihood = initLikelihood;
                        wcinfo.Abbrev = initCategory;
                        vi.vocabWords[mid].Categories.Add(wcinfo);

                        vi.dirty = true;
                        SetDataChanged();
                        // The new category may make the word pass the current filter, so the
                        // filtered rows are rebuilt.
                        ApplyFilter();
                        return mid;
                    }
                    alreadyExists = true;  // just return that it's there
                    return mid;
                } else if (rc < 0) {
                    hi = mid + 1;
                } else if (rc > 0) {
                    lo = mid - 1;
                }
            }

            // If got this far, the word is not in the vocab, so insert it at 'hi'
            newWordInfo = new WordInfo();
            newWordInfo.Desc = newWord;

            // With no initCategory the word is inserted without categories; CanSave refuses to
            // save until it gets one.
            if (initCategory.Length > 0) {
                if (!vi.categories.ContainsKey(initCategory)) { // need to add a new one
                    string desc = grammarEdit.GetCategoryDescription(initCategory);
                    AddCategory(initCategory, desc);
                }

                WordCategoryInfo wcinfo = new WordCategoryInfo();
                wcinfo.Likelihood = initLikelihood;
                wcinfo.Abbrev = initCategory;
                newWordInfo.Categories.Add(wcinfo);
            }

            // Inserting at hi keeps vocabWords sorted.
            vi.vocabWords.Insert(hi, newWordInfo);

            vi.dirty = true;
            SetDataChanged();
            // ApplyFilter also resets VirtualListSize to the new count and selects the first row.
            ApplyFilter();
            mainForm.SetVocabsListButtonState(vi.dirty);
            return hi;
        }


        /// <summary>
        /// Removes abbrev from the word in every vocabulary that has the word. A word left with no
        /// categories is removed as well, including one that had none before this call. Only
        /// vocabularies where a category was actually removed get their dirty flag set here.
        /// </summary>
        public void RemoveWordCategory(string word, string abbrev) {
            for (int theIndex = 0; theIndex < vocabs.Count; theIndex++) {
                VocabInfo vi = vocabs[theIndex];
                int wordIndex = GetWordIndex(theIndex, word);
                // When a vocab lacks the word, that vocab is skipped and the later vocabs are still
                // checked.
                if (-1 == wordIndex) {
                    continue;
                }
                WordInfo wi = vi.vocabWords[wordIndex];
                for (int i = 0; i < wi.Categories.Count; i++) {
                    if (wi.Categories[i].Abbrev == abbrev) {
                        wi.Categories.RemoveAt(i); // remove that category
                        vi.dirty = true;
                        mainForm.SetVocabsListButtonState(vi.dirty);
                        break;
                    }
                }
                if (wi.Categories.Count == 0) { // remove the word
                    vi.vocabWords.RemoveAt(wordIndex);
                }
            }
            // The filter, buttons and menu are refreshed for the current vocabulary only, although
            // other vocabularies may also have changed.
            ApplyFilter();
            SetButtonState();
            SetEditMenuState();
            SetDataChanged();
        }

        /// <summary>
        /// Search in the Vocabs word list
        /// </summary>
        public void Find() {
            // Shows the Find dialog with the vocabulary's previous settings and stores the new
            // ones. It then searches forward either from the top or from the row after the current
            // selection.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            FindStringDlg dlg = new FindStringDlg();
            dlg.SearchFromTop = vi.searchFromTop;
            dlg.WholeWordOnly = vi.matchWhole;
            dlg.SearchText = vi.findString;
            dlg.UseUserFont = true;
            if (DialogResult.OK != dlg.ShowDialog()) {
                return;
            }
            vi.searchFromTop = dlg.SearchFromTop;
            vi.matchWhole= dlg.WholeWordOnly;
            // The search text is uppercased the same way the add and rename handlers uppercase new
            // words.
            vi.findString = ((BlueFusion)blueFusionHelper).GenericUppercase(dlg.SearchText);

            int start = 0;
            // start is an index into vocabWords: the selected row plus one, mapped through
            // filteredIndices when filtered. Example: with the filtered map [3, 7, 12] and row 1
            // selected, start is 8.
            if (!vi.searchFromTop && mainForm.WordList.SelectedIndices.Count > 0) {
                start = mainForm.WordList.SelectedIndices[0]+1;
                if (vi.filtered) {
                    start = vi.filteredIndices[mainForm.WordList.SelectedIndices[0]] + 1;
                }
            }
            FindWord(start, vi.findString);
        }

        /// <summary>
        /// Repeats the last search from after the selected row, or from the top when nothing is
        /// selected. It does nothing until Find has stored a search string.
        /// </summary>
        public void FindNext() {
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            if (vi.findString.Length == 0) {
                return;
            }
            int start = 0;
            if (mainForm.WordList.SelectedIndices.Count > 0) {
                start = mainForm.WordList.SelectedIndices[0]+1;
                if (vi.filtered) {
                    start = vi.filteredIndices[mainForm.WordList.SelectedIndices[0]] + 1;
                }
            }
            FindWord(start, vi.findString);
        }
        
        /// <summary>
        /// Enables the filter, add and find items when a vocabulary row is selected, and the delete
        /// and rename items when a word row is selected.
        /// </summary>
        public void SetEditMenuState() {
            if (mainForm.ParseToolTab.SelectedIndex != 5) {
                return; // we're not looking at the vocabs
            }

            if (mainForm.listViewVocabs.SelectedIndices.Count > 0) { // Vocabs are selected
                mainForm.VocabFilterListMenuItem.Enabled = true;
                mainForm.VocabAddWordMenuItem.Enabled = true;
                mainForm.SearchFindMenuItem.Enabled = true;
                mainForm.SearchFindNextMenuItem.Enabled = true;
            } else { // No Vocabs selected
                mainForm.VocabFilterListMenuItem.Enabled = false;
                mainForm.VocabAddWordMenuItem.Enabled = false;
                mainForm.SearchFindMenuItem.Enabled = false;
                mainForm.SearchFindNextMenuItem.Enabled = false;
            }
            if (mainForm.WordList.SelectedIndices.Count == 0) { // no word selected
                mainForm.VocabDeleteWordMenuItem.Enabled = false;
                mainForm.VocabRenameWordMenuItem.Enabled = false;
            } else {
                mainForm.VocabDeleteWordMenuItem.Enabled = true;
                mainForm.VocabRenameWordMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Builds each visible row on demand from the current vocabulary; while filtered, the row
        /// number is mapped through filteredIndices first.
        /// </summary>
        public void WordListRetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            int wordIndex;
            if (vi.filtered) {
                wordIndex = vi.filteredIndices[e.ItemIndex];
            } else {
                wordIndex = e.ItemIndex;
            }
            e.Item = new ListViewItem(vi.vocabWords[wordIndex].Desc);
        }

        /// <summary>
        /// DisplayWordInfo runs first because it selects the first category row, and SetButtonState
        /// reads that selection.
        /// </summary>
        public void WordListSelectedIndexChanged(object sender, System.EventArgs e) {
            DisplayWordInfo();
            SetButtonState();
            SetEditMenuState();
        }

        public void WordCatList_SelectedIndexChanged(object sender, System.EventArgs e) {
            SetButtonState();
        }
        
        /// <summary>
        /// dlg
        /// </summary>
        public void AddWordCat_Click(object sender, System.EventArgs e) {
            // Adds a category to the selected word. If the dialog's abbreviation is already listed
            // for the word, it updates that row's likelihood instead. The row index in WordCatList
            // doubles as the index into the word's Categories; this holds because DisplayWordInfo
            // and this handler add to both in the same order.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            AddWordCategory dlg = new AddWordCategory();
            dlg.BlueFusion = this.blueFusionHelper;
            dlg.GrammarEdit = this.grammarEdit;
            dlg.Title = "Add Word Category";
            if (DialogResult.OK != dlg.ShowDialog()) {
                return;
            }
            // Uses the first selected row, mapped to vocabWords when filtered. SetButtonState
            // enables the add button only when exactly one word is selected.
            int wordIndex = mainForm.WordList.SelectedIndices[0];
            if (vi.filtered) {
                wordIndex = vi.filteredIndices[wordIndex];
            }

            ListViewItem catListItem = null;
            if (mainForm.WordCatList.Items.Count > 0) {
                // Looks for an exact match on the row text, starting at row 0, ignoring subitems
                // and without prefix matching.
                catListItem = mainForm.WordCatList.FindItemWithText(dlg.Abbrev, false, 0, false);
            }
            if (null == catListItem) { // add
                catListItem = mainForm.WordCatList.Items.Add(dlg.Abbrev);
                // The likelihood column shows the helper's text for the enum's integer value.
                catListItem.SubItems.Add(this.blueFusionHelper.GetVocabularyLikelihood((int)dlg.Likelihood));

                WordCategoryInfo catInfo = new WordCategoryInfo();
                catInfo.Abbrev = dlg.Abbrev;
                catInfo.Likelihood = dlg.Likelihood;
                vi.vocabWords[wordIndex].Categories.Add(catInfo);

                if (!vi.categories.ContainsKey(dlg.Abbrev)) { // need to add a new one
                    string desc = grammarEdit.GetCategoryDescription(dlg.Abbrev);
                    AddCategory(dlg.Abbrev, desc);
                }
                // WordAdded fires only when a new category was added, not when an existing row was
                // modified.
                if (null != WordAdded) {
                    WordAdded(this, new VocabEventArgs(vi.vocabWords[wordIndex].Desc, dlg.Abbrev, ""));
                }

            } else { // modify
                catListItem.Text = dlg.Abbrev;
                catListItem.SubItems[1].Text = this.blueFusionHelper.GetVocabularyLikelihood((int)dlg.Likelihood);
                vi.vocabWords[wordIndex].Categories[catListItem.Index].Abbrev = dlg.Abbrev;
                vi.vocabWords[wordIndex].Categories[catListItem.Index].Likelihood = dlg.Likelihood;
            }

            vi.dirty = true;
            SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// dlg
        /// </summary>
        public void EditWordCat_Click(object sender, System.EventArgs e) {
            // Edits the selected category of the selected word, so both lists must have a selected
            // row. The dialog may change the abbreviation and the likelihood; a changed
            // abbreviation raises WordCategoryChanged with the old and new values.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            int wordIndex = mainForm.WordList.SelectedIndices[0];
            if (vi.filtered) {
                wordIndex = vi.filteredIndices[wordIndex];
            }
            int catIndex = mainForm.WordCatList.SelectedIndices[0];
            string oldCat = vi.vocabWords[wordIndex].Categories[catIndex].Abbrev;

            AddWordCategory dlg = new AddWordCategory();
            dlg.BlueFusion = this.blueFusionHelper;
            dlg.GrammarEdit = this.grammarEdit;
            dlg.Title = "Edit Word Category";
            dlg.Abbrev = vi.vocabWords[wordIndex].Categories[catIndex].Abbrev;
            dlg.Likelihood = vi.vocabWords[wordIndex].Categories[catIndex].Likelihood;
            if (DialogResult.OK != dlg.ShowDialog()) {
                return;
            }
            // A new abbreviation is declared in the vocabulary first; the old one stays declared
            // even if no word uses it anymore.
            if (!vi.categories.ContainsKey(dlg.Abbrev)) { // need to add a new one
                string desc = grammarEdit.GetCategoryDescription(dlg.Abbrev);
                AddCategory(dlg.Abbrev, desc);
            }

            vi.vocabWords[wordIndex].Categories[catIndex].Abbrev = dlg.Abbrev;
            vi.vocabWords[wordIndex].Categories[catIndex].Likelihood = dlg.Likelihood;

            mainForm.WordCatList.SelectedItems[0].Text = dlg.Abbrev;
            mainForm.WordCatList.SelectedItems[0].SubItems[1].Text = this.blueFusionHelper.GetVocabularyLikelihood((int)dlg.Likelihood);
            if (dlg.Abbrev != oldCat) {
                if (null != WordCategoryChanged) {
                    WordCategoryChanged(this, new VocabEventArgs(vi.vocabWords[wordIndex].Desc, oldCat, dlg.Abbrev));
                }
            }
            vi.dirty = true;
            SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// dlg
        /// </summary>
        public void DelWordCat_Click(object sender, System.EventArgs e) {
            // Removes the selected category row and the entry at the same index in the word's
            // Categories. The word itself stays, possibly with no categories, which CanSave then
            // refuses.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            int wordIndex = mainForm.WordList.SelectedIndices[0];
            if (vi.filtered) {
                wordIndex = vi.filteredIndices[wordIndex];
            }
            int selIndex = mainForm.WordCatList.SelectedIndices[0];

            string removeCategory = vi.vocabWords[wordIndex].Categories[selIndex].Abbrev;

            mainForm.WordCatList.Items.RemoveAt(selIndex);
            vi.vocabWords[wordIndex].Categories.RemoveAt(selIndex);
            // WordDeleted here names the removed category, unlike a whole-word deletion, which
            // passes an empty one.
            if (null != WordDeleted) {
                WordDeleted(this, new VocabEventArgs(vi.vocabWords[wordIndex].Desc, removeCategory, ""));
            }
            SetButtonState();
            vi.dirty = true;
            SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// Adds a word typed by the user, uppercased. While filtered, the word gets the filter's
        /// category at Medium likelihood so it passes the filter and stays visible; otherwise it
        /// gets no category.
        /// </summary>
        public void VocabAddWordMenuItem_Click(object sender, System.EventArgs e) {
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            AddWord dlg = new AddWord();
            if (DialogResult.OK != dlg.ShowDialog()) {
                return;
            }
            string trimmedWord = dlg.WordText;
            // If the word is only whitespace after trimming, it is kept untrimmed when the user
            // confirms.
            trimmedWord = trimmedWord.Trim();
            if (trimmedWord.Length == 0) {
                if (DialogResult.Yes != MessageBox.Show("The word contains only whitespace characters. Add it anyway?", Properties.Resources.AppTitle, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                    return;
                }
                trimmedWord = dlg.WordText;
            }

            trimmedWord = ((BlueFusion)blueFusionHelper).GenericUppercase(trimmedWord);

            int wordIndex;
            bool alreadyExists;
            if (vi.filtered) { // must be visible
                wordIndex = this.AddWord(trimmedWord, vi.filterString, CategoryLikelihood.Medium, out alreadyExists);
            } else {
                wordIndex = this.AddWord(trimmedWord, "", CategoryLikelihood.Unknown, out alreadyExists);
            }
            if (-1 == wordIndex) { // error in AddWord
                MessageBox.Show(lastError, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only when unfiltered is wordIndex also the row number, so only then is the existing
            // word selected; while filtered the selection is left as it is.
            if (alreadyExists) { // not added
                MessageBox.Show("This word already exists in the vocabulary", Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (!vi.filtered) {
                    mainForm.WordList.SelectedIndices.Clear();
                    mainForm.WordList.SelectedIndices.Add(wordIndex);
                    mainForm.WordList.EnsureVisible(wordIndex);
                }
                return;
            }

            // While filtered, FindWord maps the vocabWords index to its row before selecting it.
            if (vi.filtered) { // do the find thing
                this.FindWord(0, vi.vocabWords[wordIndex].Desc);
            } else {
                ClearListSelections();
                mainForm.WordList.SelectedIndices.Add(wordIndex);
                mainForm.WordList.EnsureVisible(wordIndex);
            }

            vi.dirty = true;
            this.SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// edit|delete
        /// </summary>
        public void VocabDeleteWordMenuItem_Click(object sender, System.EventArgs e) {
            // Deletes every selected word after confirmation, then scrolls so that a row near the
            // old bottom of the visible area stays in sight.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            if (mainForm.WordList.SelectedIndices.Count == 0) {
                return;
            }
            if (DialogResult.Yes != MessageBox.Show("Remove the selected word(s) from the vocabulary?", Properties.Resources.AppTitle, 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                return;
            }
            mainForm.Cursor = Cursors.WaitCursor;
            int i;

            // Get the new selected index because next time we'll need to do an EnsureVisible
            int newSel = -1;
            // newSel becomes the last row that fits fully in the visible area, counting down from
            // the top row.
            for (i = mainForm.WordList.TopItem.Index; i < mainForm.WordList.VirtualListSize; i++) {
                if (mainForm.WordList.Items[i].Bounds.Bottom > mainForm.WordList.ClientRectangle.Bottom) {
                    break;
                }
                newSel = i;
            }
            // newSelAdj counts the selected rows at or above newSel, because each deletion there
            // moves it up one. Example: with rows 10 to 19 visible, newSel is 19; if rows 12, 15
            // and 25 are selected, two lie at or above it, so newSel becomes 17.
            int newSelAdj = 0;
            int selOrigCount = 0;
            int firstSelOrigIndex = -1;
            for (i = 0; i < mainForm.WordList.SelectedIndices.Count; i++) {
                int origIndex = mainForm.WordList.SelectedIndices[i];
                if (origIndex <= newSel) {
                    newSelAdj++;
                }
                int selOrigIndex;
                if (vi.filtered) {
                    selOrigIndex = vi.filteredIndices[origIndex];
                } else {
                    selOrigIndex = origIndex;
                }
                // Words are only marked here; removing them while walking the selection would
                // shift the indices still to be read.
                vi.vocabWords[selOrigIndex].Deleted = true; // mark for deletion
                if (firstSelOrigIndex == -1) {
                    // This keeps the row number, and the scan below starts there. Because
                    // filteredIndices ascends, each mapped index is at least its row number, so a
                    // scan from the lowest selected row still reaches every marked word.
                    firstSelOrigIndex = origIndex; // original index of first selected.
                }
                selOrigCount++;
            }
            newSel -= newSelAdj;
            if (newSel < 0) {
                newSel = 0;
            }

            mainForm.WordText.Text = "";
            mainForm.WordCatList.Items.Clear();
            mainForm.WordList.BeginUpdate();
            int delCount = 0;
            // After RemoveAt the next word moves into position i, so i is stepped back to examine
            // it. The scan stops once as many words as were selected have been removed.
            for (i = firstSelOrigIndex; i < vi.vocabWords.Count; i++) {
                if (vi.vocabWords[i].Deleted) {
                    string deleteDesc = vi.vocabWords[i].Desc;
                    vi.vocabWords.RemoveAt(i);
                    if (null != WordDeleted) {
                        WordDeleted(this, new VocabEventArgs(deleteDesc, "", ""));
                    }
                    if (++delCount == selOrigCount) {
                        break;
                    }
                    --i;
                }
            }

            // While filtered, ApplyFilter rebuilds the rows and selects the first one, and the
            // scroll target is capped at the new last row.
            if (vi.filtered) {
                ApplyFilter();
                if (vi.filteredIndices.Count > 0) {
                    mainForm.WordList.SelectedIndices.Add(0);
                    if (newSel >= vi.filteredIndices.Count) { // do the EnsureVisible on the new last item
                        mainForm.WordList.EnsureVisible(vi.filteredIndices.Count - 1);
                    } else {
                        mainForm.WordList.EnsureVisible(newSel);
                    }
                }
            } else {
                // When unfiltered, only the virtual size needs updating, and no row is selected
                // afterwards.
                mainForm.WordList.VirtualListSize = vi.vocabWords.Count;
                if (vi.vocabWords.Count > 0) { 
                    if (newSel >= vi.vocabWords.Count) { // do the EnsureVisible on the new last item
                        mainForm.WordList.EnsureVisible(vi.vocabWords.Count - 1);
                    } else {
                        mainForm.WordList.EnsureVisible(newSel);
                    }
                }
            }
            mainForm.WordList.EndUpdate();
            mainForm.Cursor = Cursors.Default;
            vi.dirty = true;
            this.SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// edit|rename
        /// </summary>
        public void VocabRenameWordMenuItem_Click(object sender, System.EventArgs e) {
            // Renames the selected word by inserting a copy under the new name, with the same
            // categories, at its sorted place and then removing the old entry. A name that already
            // exists shows a warning and reopens the dialog with the uppercased text. Cancelling
            // the dialog ends the loop.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            if (mainForm.WordList.SelectedIndices.Count == 0) {
                return;
            }

            int wordIndex = mainForm.WordList.SelectedIndices[0];
            // Reads the current name from the virtual row, which WordListRetrieveVirtualItem
            // builds from vocabWords.
            string trimmedWord = mainForm.WordList.Items[wordIndex].Text;
            int lo, hi, mid;
            int rc = 0;
            AddWord dlg = new AddWord();
            dlg.WordText = trimmedWord;
            dlg.Text = "Rename Word";
            while (DialogResult.OK == dlg.ShowDialog()) {
                trimmedWord = dlg.WordText;
                trimmedWord = trimmedWord.Trim();
                if (trimmedWord.Length == 0) {
                    if (DialogResult.Yes != MessageBox.Show("The new word contains only whitespace characters. Continue anyway?", Properties.Resources.AppTitle, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                        return;
                    }
                    trimmedWord = dlg.WordText;
                }
                trimmedWord = ((BlueFusion)blueFusionHelper).GenericUppercase(trimmedWord);

                // Insure it doesn't already exist
                lo = vi.vocabWords.Count - 1;
                hi = 0; 
                while (lo >= hi) {
                    mid = (hi + lo) / 2;
                    rc = vi.vocabWords[mid].Desc.CompareTo(trimmedWord);
                    if (rc == 0) { // found it!
                        MessageBox.Show("This word already exists in the vocabulary", Properties.Resources.AppTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    } else if (rc < 0) {
                        hi = mid + 1;
                    } else if (rc > 0) {
                        lo = mid - 1;
                    }
                }
                if (rc != 0) { // first index where we can insert it
                    if (vi.filtered) {
                        // The row is mapped to vocabWords only once a new name is accepted, so
                        // after a rejected name wordIndex is still the row number for the next
                        // try.
                        wordIndex = vi.filteredIndices[wordIndex];
                    }
                    // Insert at the top index, copying the data from the current index
                    WordInfo newWord = new WordInfo();
                    newWord.Desc = trimmedWord;
                    for (int i = 0; i < vi.vocabWords[wordIndex].Categories.Count; i++) {
                        WordCategoryInfo cat = new WordCategoryInfo();
                        cat.Abbrev = vi.vocabWords[wordIndex].Categories[i].Abbrev;
                        cat.Likelihood = vi.vocabWords[wordIndex].Categories[i].Likelihood;
                        newWord.Categories.Add(cat);
                    }
                    // Inserting at hi shifts the old word down one when it sat at or after hi,
                    // hence the adjustment before removing it. Example: in APPLE, CAT, DOG,
                    // renaming DOG at 2 to BAT with hi 1 puts BAT at 1 and moves DOG to 3.
                    vi.vocabWords.Insert(hi, newWord);
                    if (null != WordAdded && newWord.Categories.Count > 0) { // only care about first category
                        WordAdded(this, new VocabEventArgs(trimmedWord, newWord.Categories[0].Abbrev, ""));
                    }
                    if (hi <= wordIndex) {
                        wordIndex++;
                    }
                    string deleteDesc = vi.vocabWords[wordIndex].Desc;
                    vi.vocabWords.RemoveAt(wordIndex);

                    if (null != WordDeleted) {
                        WordDeleted(this, new VocabEventArgs(deleteDesc, "", ""));
                    }
                    if (vi.filtered) {
                        ApplyFilter();
                    } else {
                        mainForm.WordList.VirtualListSize = vi.vocabWords.Count;
                    }

                    // FindWord selects the renamed word at its new row, whether filtered or not.
                    FindWord(0, trimmedWord);
                    vi.dirty = true;
                    this.SetDataChanged();
                    return;
                }
                dlg.WordText = trimmedWord;
                this.SetButtonState();
            }
            // Reached only when the dialog is cancelled.
            mainForm.SetVocabsListButtonState(vi.dirty);
        }

        /// <summary>
        /// view|filter vocabulary list
        /// </summary>
        public void VocabFilterListMenuItem_Click(object sender, System.EventArgs e) {
            // Shows the filter dialog. Empty filter text turns filtering off; any other text shows
            // only the words having that category, compared without regard to case.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            FilterList dlg = new FilterList();
            dlg.FilterText = vi.filterString;
            dlg.GrammarEdit = this.grammarEdit;
            dlg.BlueFusion = this.blueFusionHelper;
            if (DialogResult.OK == dlg.ShowDialog()) {
                vi.filterString = dlg.FilterText;
                if (vi.filterString.Length > 0) {
                    vi.filtered = true;
                } else {
                    vi.filtered = false;
                }
                ApplyFilter();
                if (null != this.FilterChanged) {
                    FilterChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// On a right click, builds a fresh context menu holding copies of the filter, add, delete
        /// and rename menu items. Each copy is wired to the same handler as the original.
        /// </summary>
        public void WordList_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button != MouseButtons.Right) {
                return;
            }
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Renderer = new ToolStripProfessionalRenderer(new ParseToolColorTable());
            // The copies get their Click handlers attached here, separately from the main menu's
            // items.
            ToolStripMenuItem item0 = MiscUtils.CloneMenuItem(mainForm.VocabFilterListMenuItem);
            item0.Click += new EventHandler(VocabFilterListMenuItem_Click);
            ToolStripMenuItem itemAdd = MiscUtils.CloneMenuItem(mainForm.VocabAddWordMenuItem);
            itemAdd.Click += new EventHandler(VocabAddWordMenuItem_Click);
            ToolStripMenuItem item2 = MiscUtils.CloneMenuItem(mainForm.VocabDeleteWordMenuItem);
            item2.Click += new EventHandler(VocabDeleteWordMenuItem_Click);
            ToolStripMenuItem item3 = MiscUtils.CloneMenuItem(mainForm.VocabRenameWordMenuItem);
            item3.Click += new EventHandler(VocabRenameWordMenuItem_Click);
            menu.Items.AddRange(new ToolStripItem [] { item0, new ToolStripSeparator(), itemAdd, item2, item3 });
            menu.Show(mainForm.WordList, e.Location);
        }
        #endregion
        //------------------------------------------------------
        #region internal data methods
        // In GrammarEdit, the user changed a basic category name.
        // I need to change it here, and fix up all the words
        public void grammarEdit_BasicCategoryChanged(object sender, GrammarEventArgs e) {
            // Applies a grammar category rename, or a deletion when NewCategory is empty, to the
            // current vocabulary only. The vocabulary-level entry is replaced or removed, each
            // word's matching category is renamed or removed, and words left without categories
            // are dropped. Subscribed listeners get WordCategoryChanged or WordDeleted for each
            // change.
            if (vocabs.Count > 0 && -1 == index) {
                mainForm.listViewVocabs.SelectedIndices.Add(0);
            } else if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            if (e.OldCategory.Length == 0) { // can't happen
                return;
            }
            if (!vi.categories.ContainsKey(e.OldCategory)) { // can't happen, but good form
                return;
            }
            if (e.NewCategory.Length > 0) { // add the new one (but not new deleted)
                CategoryInfo oldCat = vi.categories[e.OldCategory];
                CategoryInfo newCat = new CategoryInfo();
                newCat.Abbrev = e.NewCategory;
                newCat.Desc = oldCat.Desc;
                // The indexer overwrites any entry already present under the new name; the new
                // entry keeps the old description.
                vi.categories[e.NewCategory] = newCat;
            }
            vi.categories.Remove(e.OldCategory);

            int i = 0;
            bool needApply = false;
            mainForm.Cursor = Cursors.WaitCursor;
            // Both loops advance only when nothing was removed, because RemoveAt moves the next
            // element into the same position.
            while (i < vi.vocabWords.Count) { // for each word
                WordInfo wi = vi.vocabWords[i];
                int j = 0;
                while (j < wi.Categories.Count) { // for each of its categories
                    if (wi.Categories[j].Abbrev == e.OldCategory) { // old found
                        if (e.NewCategory.Length > 0) {
                            wi.Categories[j].Abbrev = e.NewCategory;
                            if (null != WordCategoryChanged) {
                                WordCategoryChanged(this, new VocabEventArgs(wi.Desc, e.OldCategory, e.NewCategory));
                            }
                            j++;
                        } else { // means deleted
                            wi.Categories.RemoveAt(j);
                            if (null != WordDeleted) {
                                WordDeleted(this, new VocabEventArgs(wi.Desc, e.OldCategory, ""));
                            }
                        }
                    } else {
                        j++;
                    }
                }
                if (wi.Categories.Count == 0) { // word removed
                    vi.vocabWords.RemoveAt(i);
                    needApply = true;
                } else {
                    i++;
                }
            }
            mainForm.Cursor = Cursors.Default;
            vi.dirty = true;
            SetDataChanged();
            mainForm.SetVocabsListButtonState(vi.dirty);
            // Removed words or an active filter change the visible rows, so the list is rebuilt;
            // otherwise only the selected word's panel is redrawn.
            if (needApply || vi.filtered) {
                ApplyFilter();
            } else {
                DisplayWordInfo();
            }
        }
        #endregion

        //--------------------------------------------
        #region Private methods

        /// <summary>
        /// Load the file into the GUI and the local data structures
        /// </summary>
        private bool LoadFile() {
            // Shows the current vocabulary in the word panel, first reading it from the helper
            // when it is not populated. Returns false on any helper error, after showing the
            // message.
            if (-1 == index) {
                return false;
            }
            VocabInfo vi = vocabs[index];

            string errMsg;
            // Reading from the helper replaces all in-memory content and also turns off the
            // filter, whose indices point into the old word list.
            if (!vi.populated) {
                vi.filterString = "";    // clear that as well
                vi.filteredIndices.Clear();
                vi.filtered = false;
                vi.vocabWords.Clear();
                vi.categories.Clear();

                uint count;
                string descstr = "";
                if (!blueFusionHelper.GetNumVocabularyCategories(index, out count, out errMsg)) {
                    MessageBox.Show("An error occurred while getting the number of vocabulary categories:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return false;
                }
                for (uint i = 0; i < count; i++) {
                    string abbrevstr = "";
                    if (!blueFusionHelper.GetVocabularyCategory(index, i, ref abbrevstr, ref descstr, ref errMsg)) {
                        MessageBox.Show("An error occurred while getting the vocabulary categories:\n\n" + errMsg, Properties.Resources.AppTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lastError = errMsg;
                        return false;
                    }
                    // Duplicate abbreviations in the file are kept once; the first description
                    // wins.
                    if (!vi.categories.ContainsKey(abbrevstr)) {
                        CategoryInfo newCat = new CategoryInfo();
                        newCat.Abbrev = abbrevstr;
                        newCat.Desc = descstr;
                        vi.categories.Add(abbrevstr, newCat);
                    }
                }
                //
                // Always add the "NUM" category
                //
                if (!vi.categories.ContainsKey("NUM")) { 
                    CategoryInfo newCat = new CategoryInfo();
                    newCat.Abbrev = "NUM";
                    newCat.Desc = "Number";
                    vi.categories.Add("NUM", newCat);
                }
                if (!blueFusionHelper.GetNumVocabularyWords(index, ref count, ref errMsg)) {
                    MessageBox.Show("An error occurred while getting the number of vocabulary words:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lastError = errMsg;
                    return false;
                }
                string wordstr = null;
                uint catCount = 0;
                for (uint i = 0; i < count; i++) {
                    if (!blueFusionHelper.GetVocabularyWord(index, i, ref wordstr, ref catCount, ref errMsg)) {
                        MessageBox.Show("An error occurred while getting the vocabulary words:\n\n" + errMsg, Properties.Resources.AppTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lastError = errMsg;
                        return false;
                    }
                    WordInfo wi = new WordInfo();
                    wi.Desc = wordstr;
                    for (uint j = 0; j < catCount; j++) {
                        string catAbbrev = null;
                        int likelihood = 0;
                        // The likelihood comes back as an integer and is cast straight to
                        // CategoryLikelihood.
                        if (!blueFusionHelper.GetVocabularyWordCategory(index, i, j, ref catAbbrev, ref likelihood, ref errMsg)) {
                            MessageBox.Show("An error occurred while getting the vocabulary word categories:\n\n" + errMsg, Properties.Resources.AppTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            lastError = errMsg;
                            return false;
                        }
                        WordCategoryInfo wci = new WordCategoryInfo();
                        wci.Abbrev = catAbbrev;
                        wci.Likelihood = (CategoryLikelihood)likelihood;
                        wi.Categories.Add(wci);
                    }
                    vi.vocabWords.Add(wi);
                }
                // Sorted with the same comparison the binary searches use, whatever order the file
                // had.
                Comparison<WordInfo> compare = VocabWordComparison;
                vi.vocabWords.Sort(compare);
                // Once the data is copied, the entry counts as populated and clean, and the
                // helper's loaded copy is released.
                vi.populated = true;
                vi.dirty = false;
                blueFusionHelper.UnloadVocabulary(index);
            }

            //
            // Load the common stuff
            //
            mainForm.WordText.Text = "";
            mainForm.WordCatList.Items.Clear();
            if (!mainForm.WordList.VirtualMode) mainForm.WordList.Items.Clear(); // a virtual list holds no items (Mono refuses Clear on it)
            mainForm.WordList.BeginUpdate();
            mainForm.WordList.VirtualListSize = vi.vocabWords.Count;
            if (vi.vocabWords.Count > 0) {
                // Selecting row 0 raises the selection handler, which already calls
                // DisplayWordInfo; the explicit call below also clears the panel when the list is
                // empty.
                mainForm.WordList.Items[0].Selected = true;
                mainForm.WordList.Items[0].Focused = true;
                mainForm.WordList.Items[0].EnsureVisible();
            }
            mainForm.WordList.EndUpdate();
            DisplayWordInfo();

            return true;
        }

        /// <summary>
        /// Check that all members are valid
        /// </summary>
        private bool CanSave(int index) {
            // The rules a vocabulary must meet before saving: at least one word, and at least one
            // category for every word. The message names the first word without categories. An
            // empty vocabulary also has its library unloaded from the helper.
            if (-1 == index) {
                return false;
            }
            VocabInfo vi = vocabs[index];
            if (vi.vocabWords.Count == 0) {
                MessageBox.Show("The vocabulary must contain at least one word.  File not saved.", 
                    Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }

            for (int i = 0; i < vi.vocabWords.Count; i++) {
                if (vi.vocabWords[i].Categories.Count == 0) {
                    MessageBox.Show("Each vocabulary word must be assigned to at least one category.\nThe word '" + 
                        vi.vocabWords[i].Desc + "' has no categories.\nFile not saved.", 
                        Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// best effort to write the data, but there's no undo
        /// </summary>
        private bool SaveData(out string errMsg) {
            // Writes the vocabulary at the field index through the helper in a fixed order:
            // category count, each category, PrepareVocabulary, word count, each word with its
            // categories, then SaveVocabulary. Any failure shows a message and unloads the library
            // from the helper; steps already written are not undone. Only full success clears
            // dirty.
            errMsg = "";
            if (-1 == index) {
                return false;
            }
            VocabInfo vi = vocabs[index];
            if (vi.categories.Count == 0) {
                MessageBox.Show("The vocabulary list is empty", Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (! blueFusionHelper.SetVocabularyNumCategories(index, (uint)vi.categories.Count, ref errMsg)) {
                MessageBox.Show("An error occurred while setting the vocabulary category count:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }

            uint i = 0;
            // Category slots are numbered in the dictionary's enumeration order, which is not
            // guaranteed to match the order the categories were added.
            foreach (KeyValuePair<string, CategoryInfo> pair in vi.categories) {
                if (!blueFusionHelper.SetVocabularyCategory(index, i, pair.Value.Abbrev, pair.Value.Desc, ref errMsg)) {
                    MessageBox.Show("An error occurred while setting the vocabulary categories:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    blueFusionHelper.UnloadVocabulary(index);
                    return false;
                }
                i++;
            }
            if (!blueFusionHelper.PrepareVocabulary(index, ref errMsg)) {
                MessageBox.Show("An error occurred while sorting the vocabulary:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }
            if (vi.vocabWords.Count == 0) {
                MessageBox.Show("The vocabulary must contain at least one word", Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }
            if (!blueFusionHelper.SetVocabularyNumWords(index, (uint)vi.vocabWords.Count, ref errMsg)) {
                MessageBox.Show("An error occurred while setting the vocabulary word count:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }

            // Word slots follow vocabWords order, so the file receives the words sorted.
            for (int j = 0; j < vi.vocabWords.Count; j++) {
                if (vi.vocabWords[j].Categories.Count == 0) {
                    MessageBox.Show("Each vocabulary word must be assigned to at least one category", Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    blueFusionHelper.UnloadVocabulary(index);
                    ClearListSelections();
                    mainForm.WordList.Items[0].Selected = true;
                    mainForm.WordList.Items[0].EnsureVisible();
                    return false;
                }
                    
                // Each word is written with its category count, then each of its categories is set
                // by its slot number k.
                if (!blueFusionHelper.SetVocabularyWord(index, (uint)j, vi.vocabWords[j].Desc, vi.vocabWords[j].Categories.Count, ref errMsg)) {
                    MessageBox.Show("An error occurred while setting a vocabulary word:\n\n" + errMsg, Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    blueFusionHelper.UnloadVocabulary(index);
                    return false;
                }
                for (int k = 0; k < vi.vocabWords[j].Categories.Count; k++) {
                    if (!blueFusionHelper.SetVocabularyWordCategory(index, (uint)j, (uint)k,
                        vi.vocabWords[j].Categories[k].Abbrev, (int)vi.vocabWords[j].Categories[k].Likelihood, ref errMsg)) {
                            MessageBox.Show("An error occurred while setting a vocabulary word category:\n\n" + errMsg, Properties.Resources.AppTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            blueFusionHelper.UnloadVocabulary(index);
                            return false;
                    }
                }
            }
            if (!blueFusionHelper.SaveVocabulary(index, ref errMsg)) {
                MessageBox.Show("An error occurred while saving the vocabulary file:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                blueFusionHelper.UnloadVocabulary(index);
                return false;
            }
            vi.dirty = false;
            mainForm.SetVocabsListButtonState(vi.dirty);
            return true;
        }
        
        // return the index (not inclusive) for the word, or -1 if it doesn't exist
        private int GetWordIndex(int vocabIndex, string word) {
            // Binary search of one vocabulary's sorted words, with the same swapped lo/hi as
            // AddWord; returns the index of the exact match or -1.
            VocabInfo vi = vocabs[vocabIndex];
            int wordIndex = -1;
            int lo = vi.vocabWords.Count - 1; 
            int mid;
            int hi = 0; 
            int rc;
            while (lo >= hi) {
                mid = (hi + lo) / 2;
                rc = vi.vocabWords[mid].Desc.CompareTo(word);
                if (rc == 0) { // found it!
                    wordIndex = mid;
                    break;
                } else if (rc < 0) {
                    hi = mid + 1;
                } else if (rc > 0) {
                    lo = mid - 1;
                }
            }
            return wordIndex;
        }

        // Put the information to the right pane
        private void DisplayWordInfo() {
            // Fills the right panel from the single selected word; with no selected row or
            // several, the panel stays blank. The first category row is selected so the edit and
            // delete buttons apply to it.
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];

            mainForm.WordText.Text = "";
            mainForm.WordCatList.Items.Clear();
            if (mainForm.WordList.SelectedIndices.Count != 1) {
                return;
            }
            int theIndex = mainForm.WordList.SelectedIndices[0];
            if (vi.filtered) {
                theIndex = vi.filteredIndices[theIndex];
            }
            mainForm.WordText.Text = vi.vocabWords[theIndex].Desc;
            foreach (WordCategoryInfo catinfo in vi.vocabWords[theIndex].Categories) {
                ListViewItem newItem = new ListViewItem(catinfo.Abbrev);
                newItem.SubItems.Add(this.blueFusionHelper.GetVocabularyLikelihood((int)catinfo.Likelihood));
                mainForm.WordCatList.Items.Add(newItem);
            }
            if (mainForm.WordCatList.Items.Count > 0) {
                mainForm.WordCatList.Items[0].Selected = true;
                mainForm.WordCatList.Items[0].Focused = true;
            }
        }

        /// <summary>
        /// Rebuilds the word list rows for the current vocabulary. When filtered, filteredIndices
        /// gets, in ascending order, the index of each word having a category equal to
        /// filterString, ignoring case. Example: words A {N}, B {V}, C {N, V} with filter n give
        /// [0, 2], so the two rows show A and C. The list is then resized, its first row selected
        /// and the panel redrawn.
        /// </summary>
        private void ApplyFilter() {
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            vi.filteredIndices.Clear();
            mainForm.WordList.VirtualListSize = 0;
            int size = 0;
            if (vi.filtered) {  // fill the filtered indices getting a count
                int wordIndex = 0;
                foreach (WordInfo words in vi.vocabWords) {  
                    // if this word has one of the categories being filtered, then add it
                    foreach (WordCategoryInfo cats in words.Categories) {
                        if (cats.Abbrev.Equals(vi.filterString, StringComparison.CurrentCultureIgnoreCase)) {
                            vi.filteredIndices.Add(wordIndex);
                            // break keeps a word with several matching categories from being
                            // listed twice.
                            break;
                        }
                    }
                    wordIndex++;
                }
                size = vi.filteredIndices.Count;
            } else {
                size = vi.vocabWords.Count;
            }
            mainForm.WordList.VirtualListSize = size;
            if (mainForm.WordList.Items.Count > 0) {
                mainForm.WordList.Items[0].Selected = true;
                mainForm.WordList.Items[0].Focused = true;
                mainForm.WordList.Items[0].EnsureVisible();
            }
            DisplayWordInfo();
        }

        /// <summary>
        /// Clear the selected words
        /// </summary>
        private void ClearListSelections() {
            mainForm.WordList.SelectedIndices.Clear();
        }

        /// <summary>
        /// Selects the first word at or after vocabWords index start that equals word, or, with
        /// matchWhole off, begins with it, and scrolls to it. While filtered the match is mapped to
        /// its row, and a word hidden by the filter counts as not found.
        /// </summary>
        private void FindWord(int start, string word) {
            // match based on the filtered state too
            if (-1 == index) {
                return;
            }
            VocabInfo vi = vocabs[index];
            int lo = vi.vocabWords.Count - 1; 
            int mid = 0;
            // The search range begins at start rather than 0, so words before start are never
            // considered.
            int hi = start; 
            string trimmedWord;
            int rc;
            bool found = false;
            while (lo >= hi) {
                mid = (hi + lo) / 2;
                // Without matchWhole each word is cut to the search length, so any word with that
                // prefix matches; a word shorter than the search text is compared whole.
                if (vi.matchWhole || (vi.vocabWords[mid].Desc.Length <= word.Length)) {
                    trimmedWord = vi.vocabWords[mid].Desc;
                } else {
                    trimmedWord = vi.vocabWords[mid].Desc.Substring(0, word.Length);
                }
                rc = trimmedWord.CompareTo(word);
                if (rc == 0) { // found it!
                    found = true;
                    break;
                } else if (rc < 0) {
                    hi = mid + 1;
                } else if (rc > 0) {
                    lo = mid - 1;
                }
            }

            if (found) {
                if (! vi.matchWhole) {
                    // The binary search may land on any word with the prefix, so this walks back
                    // while the previous word still has it, stopping at start. Example: searching
                    // ABC, ABD, ABE for AB may land on ABD and ends on ABC.
                    while ((--mid >= start)) {
                        if (vi.vocabWords[mid].Desc.Length < word.Length) {
                            break;
                        }
                        trimmedWord = vi.vocabWords[mid].Desc.Substring(0, word.Length);
                        if (trimmedWord.CompareTo(word) != 0) {
                            break;
                        }
                    }
                    ++mid;
                }
                if (vi.filtered) { // need to look for the index in the indices list
                    found = false;
                    // A linear lookup of the vocabWords index in filteredIndices turns it into a
                    // row number.
                    for (int i = 0; i < vi.filteredIndices.Count; i++) {
                        if (vi.filteredIndices[i] == mid) {
                            mid = i;
                            found = true;
                            break;
                        }            
                    }
                }
                if (found) {
                    ClearListSelections();
                    mainForm.WordList.SelectedIndices.Add(mid);
                    mainForm.WordList.EnsureVisible(mid);
                } else {
                    MessageBox.Show("Word not found", Properties.Resources.AppTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            } else {
                MessageBox.Show("Word not found", Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void SetDataChanged() {
            if (null != DataChanged) {
                 DataChanged(this, EventArgs.Empty);
            }
        }

        private void SetButtonState() {
            // Add needs exactly one selected word; edit and delete need a selected category row.
            if (mainForm.WordList.SelectedIndices.Count == 1) {
                mainForm.AddWordCat.Enabled = true;
            } else {
                mainForm.AddWordCat.Enabled = false;
            }

            if (mainForm.WordCatList.SelectedIndices.Count == 0) {  // focus can disappear
                if (mainForm.EditWordCat.Focused || mainForm.DelWordCat.Focused) {    // move the focus
                    // Focus goes to the add button when it is enabled, otherwise to the word list.
                    if (mainForm.AddWordCat.Enabled) {
                        mainForm.AddWordCat.Focus();
                    } else {
                        mainForm.WordList.Focus(); 
                    }
                }
                mainForm.EditWordCat.Enabled = false;
                mainForm.DelWordCat.Enabled = false;
            } else {
                mainForm.EditWordCat.Enabled = true;
                mainForm.DelWordCat.Enabled = true;
            }
        }

        // return false if cannot determine.
        private bool GetFileFromDesc(string fileDesc, out string fileName, out string filePath, out string fileLongDesc) {
            // Maps a vault description to its file. The first vault vocabulary whose description
            // matches gives the file name, its directory and its long description. When none
            // matches, a message is shown and all outputs are empty.
            VaultAccess vaultAccess = new VaultAccess();
            List<VaultFileInfo> addFiles = new List<VaultFileInfo>();

            // Put all the Files in the vault into my filevec
            vaultAccess.GetVocabs(addFiles, (BlueFusion)blueFusionHelper, false);
            
            foreach(VaultFileInfo info in addFiles) {
                if (info.fileDesc == fileDesc) {
                    fileName = info.fileName;
                    filePath = Path.GetDirectoryName(fileName);
                    fileLongDesc = vaultAccess.GetQKBFileLongDesc(fileName, (BlueFusion)blueFusionHelper);
                    return true;
                }
            }
            MessageBox.Show("An error occurred:\n\nFile not found in vault", Properties.Resources.AppTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            fileName = "";
            filePath = "";
            fileLongDesc = "";
            return false;
        }

        // if need to edit then changed = true
        // if cancel, return false
        private bool HandleFormatChange(ref string fileName, string fileDesc, string fileLongDesc, out bool changed, out string deleteFile) {
            // Converts an existing older-format file before saving; names already ending in the
            // encrypted extension need nothing. Otherwise the AllowFormatChange setting decides,
            // or the user's answer when the setting is empty, and only Y in any case lets the
            // conversion go ahead. The helper then writes a new vocabulary file next to the old
            // one. fileName is changed to the new file, and deleteFile receives the old name for
            // FileSave to remove after saving.
            changed = false;
            deleteFile = "";
            if (fileName.EndsWith(ParseToolForm.EncryptExtensionVocab, StringComparison.CurrentCultureIgnoreCase)) {
                return true; // means already in the new format
            }
            string allowChange = FendeVel.Platform.DFRegistryAccess.ReadIniFile("Vocabulary Editor", "AllowFormatChange");
            if (0 == allowChange.Length) {
                // An empty setting means nothing was remembered. The dialog's Yes and No map to Y
                // and N and are stored only when the user asks for that; Cancel aborts the save.
                FormatMsgDlg dlg = new FormatMsgDlg();
                dlg.WindowTitle = "Format Change";
                dlg.MessageText = "This vocabulary file will be converted to a new format and will no longer work with versions of dfPower Studio prior to 8.0. Continue anyway?";
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.Cancel) {
                    return false;
                }
                if (result == DialogResult.Yes) {
                    allowChange = "Y";
                } else {
                    allowChange = "N";
                }
                if (dlg.PersistSelection) {
                    FendeVel.Platform.DFRegistryAccess.WriteIniFile("Vocabulary Editor", "AllowFormatChange", allowChange);
                }
            }
            if (!allowChange.Equals("Y", StringComparison.CurrentCultureIgnoreCase)) {
                MessageBox.Show("Unable to update vocabulary file format", Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // The API needs to write to a new file

            blueFusionHelper.CloseVocabulary(index);

            // The directory is everything before the last backslash, or empty when there is none.
            int pos = fileName.LastIndexOf('\\');
            string filePath;
            if (-1 == pos) {
                filePath = "";
            } else {
                filePath = fileName.Substring(0, pos);
            }
            string newFileName = fileName;
            // Drops the last four characters and appends the new extension; for a name ending in a
            // dot and three letters, this replaces that extension.
            newFileName = newFileName.Substring(0, newFileName.Length - 4);
            newFileName += ParseToolForm.EncryptExtensionVocab;

            string errMsg;
            if (!blueFusionHelper.EditNewVocabulary(index, filePath, newFileName, fileDesc, fileLongDesc, out errMsg)) {
                MessageBox.Show("Unable to create new vocabulary file:\n\n" + errMsg, Properties.Resources.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // do the delete after the write, in case the user cancels the write!
            deleteFile = fileName;
            fileName = fileName.Substring(0, fileName.Length - 4);
            fileName = fileName + ParseToolForm.EncryptExtensionVocab;
            changed = true;
            return true;
        }

        /// <summary>
        /// The ordering used by LoadFile's sort. It matches the CompareTo calls in every binary
        /// search in this class, and the two must stay the same for the searches to work.
        /// </summary>
        private static int VocabWordComparison(WordInfo x, WordInfo y) {
            return x.Desc.CompareTo(y.Desc);
        }

        /// <summary>
        /// Supplies the vault's vocabulary files to the base class.
        /// </summary>
        protected override void GetVaultFile(VaultAccess vault, List<VaultFileInfo> allLibs) {
            vault.GetVocabs(allLibs, (BlueFusion)blueFusionHelper, false);
        }
        #endregion
    }
}
