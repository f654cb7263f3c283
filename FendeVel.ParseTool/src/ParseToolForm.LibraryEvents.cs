using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FendeVel.FendeVelControls;
using FendeVel.DataAccess;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;

namespace FendeVel.ParseTool {

    public partial class ParseToolForm : System.Windows.Forms.Form {

        #region Vocabulary and Grammar events

        // In these event handlers we have to go through and update all the
        // words stored in the app, because the vocabulary is observed globally.
        public void Vocabulary_WordAdded(Object sender, VocabEventArgs e) {

            // Ignore words getting added without a category, since we don't
            // have to update the UI without a category assignment
            if (e.Category.Length == 0) {
                UpdateStatusBar();
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // When a word is added to the vocab, we don't have to update every single
            // data element that uses the word, but we can do a specific match and update
            // the categorization if it matches

            if (parseProj.Vocabulary.GetAllWordCategories(e.Word).Count == 1) {
                bool needsRefresh = false;

                // Only runs when this add gave the word its first and only category; with several
                // categories which one a row should show is ambiguous, so rows are left to the
                // full element refresh below.
                for (int row = 0; row < dataCatList.Count; row++) {
                    DataInfo data = (DataInfo)dataCatList[row];
                    int catCount = 0;
                    bool foundIt = false;

                    for (int i = 0; i < data.Words.Count; i++) {
                        DataWordInfo dataWord = data.Words[i];

                        // See if we found the word that needs categorization and update it
                        if (dataWord.Word == e.Word && dataWord.Category == null) {

                            // Each occurrence gets its own CategoryInfo, so later rule links set
                            // through ChildCategory stay per row and never leak between rows that
                            // share the word.
                            CategoryInfo category = new CategoryInfo();
                            category.Abbrev = e.Category;
                            dataWord.Category = category;
                            foundIt = true;
                        }

                        // Keep track of performance stats
                        if (dataWord.Category != null) {
                            ++catCount;
                        }
                    }

                    // If we updated a row, mark it in the data list for updates
                    if (foundIt) {
                        data.CatCount = catCount;
                        // Integer percentage truncated toward zero, e.g. 2 of 3 words categorized
                        // gives 66, not 67. A row with no words would divide by zero, but foundIt
                        // can only be set when the row has at least one word.
                        data.PctComplete = (int)(((double)catCount / (double)data.Words.Count) * 100.0);

                        needsRefresh = true;
                    }
                }

                // Apply all updates
                if (needsRefresh) {
                    // The filter runs before the grid redraw because the grid reads the selected
                    // row through the filtered indices.
                    ApplyDataFilter();
                    DrawCategoryGrid();
                }
            }

            // We cannot do a specific match for the element list because
            // the categorization may be in multiple words and so we update 
            // all the data instead
            FillElementAnalysisList();

            // Now we walk the list of everything and update the categorization
            foreach (WordFreqInfo wordInfo in elementList) {
                // Builds a comma-separated list of every category the vocabulary holds for the
                // word, e.g. "NOUN, VERB".
                System.Text.StringBuilder wordCats = new System.Text.StringBuilder();
                foreach (string cat in parseProj.Vocabulary.GetAllWordCategories(wordInfo.Word)) {
                    if (wordCats.Length > 0) {
                        wordCats.Append(", ");
                    }
                    wordCats.Append(cat);
                }
                wordInfo.Category = wordCats.ToString();
                // A word with no vocabulary category that the chop table treats as a number is
                // shown as "NUM" in the element list only; nothing is written to the vocabulary.
                if (wordInfo.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(wordInfo.Word)) {
                    wordInfo.Category = "NUM";
                }
            }

            ApplyElementFilter();

            UpdateStatusBar();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void Vocabulary_WordDeleted(Object sender, VocabEventArgs e) {

            // We update the UI here because the grammar may be deleting a category
            bool changingCursor = false;
            // This handler may run inside another handler that has already set the wait cursor;
            // the cursor is then left alone here so the outer handler stays in charge of restoring
            // it.
            if (this.Cursor != Cursors.WaitCursor) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                changingCursor = true;
            }

            // When a word is deleted from the vocab, we don't have to update every single
            // data element that uses the word, but we can do a specific match and update
            // the categorization if it matches

            bool needsRefresh = false;
            for (int row = 0; row < dataCatList.Count; row++) {
                DataInfo data = (DataInfo)dataCatList[row];
                bool foundIt = false;

                for (int i = 0; i < data.Words.Count; i++) {
                    DataWordInfo dataWord = data.Words[i];

                    // See if we found the word that needs recategorization and update it
                    if (dataWord.Word == e.Word && dataWord.Category != null) {
                        // An empty category means every category of the word was removed, so each
                        // occurrence is cleared; otherwise only occurrences holding that exact
                        // abbreviation are cleared.
                        if (e.Category.Length == 0 || 
                                e.Category.Length > 0 && dataWord.Category.Abbrev == e.Category) {
                            dataWord.Category = null;

                            foundIt = true;
                        }
                    }
                }

                // If we updated a row, mark it in the data list for updates
                if (foundIt) {

                    // Since the category was removed, we'll need to update
                    // the category count for this row, and any derived rules
                    int catCount = 0;
                    // Derived rules built over a row depend on every word in it, so once a word
                    // loses its category all rule links in that row are dropped and the root rule
                    // is reset.
                    for (int i = 0; i < data.Words.Count; i++) {
                        DataWordInfo dataWord = data.Words[i];
                        if (dataWord.Category != null) {
                            // Only the link from the word is cleared; the derived CategoryInfo
                            // objects become unreachable from the row once no word points at them.
                            dataWord.Category.ChildCategory = null;
                            ++catCount;
                        }
                    }

                    data.CatCount = catCount;
                    data.PctComplete = (int)(((double)catCount / (double)data.Words.Count) * 100.0);
                    // An empty string rather than null, since the list view shows this value
                    // directly as a sub-item.
                    data.RootCatRule = "";

                    needsRefresh = true;
                }
            }

            // Apply all updates
            if (needsRefresh) {
                ApplyDataFilter();
                DrawCategoryGrid();
            }

            // We cannot do a specific match for the element list because
            // the categorization may be in multiple words and so we update 
            // all the data instead
            FillElementAnalysisList();

            // Now we walk the list of everything and update the categorization
            foreach (WordFreqInfo wordInfo in elementList) {
                System.Text.StringBuilder wordCats = new System.Text.StringBuilder();
                foreach (string cat in parseProj.Vocabulary.GetAllWordCategories(wordInfo.Word)) {
                    if (wordCats.Length > 0) {
                        wordCats.Append(", ");
                    }
                    wordCats.Append(cat);
                }
                wordInfo.Category = wordCats.ToString();
                if (wordInfo.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(wordInfo.Word)) {
                    wordInfo.Category = "NUM";
                }
            }

            ApplyElementFilter();

            UpdateStatusBar();

            if (changingCursor) {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        public void Vocabulary_WordCategoryChanged(Object sender, VocabEventArgs e) {

            // Ignore category changes that come in without the new
            // category name.
            if (e.Category.Length == 0 || e.NewCategory.Length == 0) {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // When a word categories changes in the vocab, we don't have to update every single
            // data element that uses the word, but we can do a specific match and update
            // the categorization if it matches

            bool needsRefresh = false;

            for (int row = 0; row < dataCatList.Count; row++) {
                DataInfo data = (DataInfo)dataCatList[row];
                bool foundIt = false;

                for (int i = 0; i < data.Words.Count; i++) {
                    DataWordInfo dataWord = data.Words[i];

                    // See if we found the word that needs recategorization and update it
                    if (dataWord.Word == e.Word && dataWord.Category != null &&
                            dataWord.Category.Abbrev == e.Category) {

                        // The abbreviation is renamed in place on the row's own CategoryInfo, so
                        // anything that still references this object sees the new name.
                        dataWord.Category.Abbrev = e.NewCategory;
                        foundIt = true;
                    }
                }

                // If we updated a row, mark it in the data list for updates
                if (foundIt) {
                    // Rules derived from the old name no longer match the grammar, so every
                    // derived link in the row is dropped and the root rule cleared, even though
                    // the basic category only changed its name.
                    for (int i = 0; i < data.Words.Count; i++) {
                        DataWordInfo dataWord = data.Words[i];
                        if (dataWord.Category != null) {
                            dataWord.Category.ChildCategory = null;
                        }
                    }
                    data.RootCatRule = "";
                    needsRefresh = true;
                }
            }

            // Apply all updates
            if (needsRefresh) {
                ApplyDataFilter();
                DrawCategoryGrid();
            }

            // We cannot do a specific match for the element list because
            // the categorization may be in multiple words and so we update 
            // all the data instead
            FillElementAnalysisList();

            // Now we walk the list of everything and update the categorization
            foreach (WordFreqInfo wordInfo in elementList) {
                System.Text.StringBuilder wordCats = new System.Text.StringBuilder();
                foreach (string cat in parseProj.Vocabulary.GetAllWordCategories(wordInfo.Word)) {
                    if (wordCats.Length > 0) {
                        wordCats.Append(", ");
                    }
                    wordCats.Append(cat);
                }
                wordInfo.Category = wordCats.ToString();
                if (wordInfo.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(wordInfo.Word)) {
                    wordInfo.Category = "NUM";
                }
            }

            ApplyElementFilter();

            // Unlike the add and delete handlers, the status bar is not refreshed here, since a
            // rename leaves the number of categorized words the same.
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void Vocabulary_FilterChanged(Object sender, EventArgs e) {
            UpdateStatusBar();
        }

        public void Grammar_DerivedCategoryChanged(Object sender, GrammarEventArgs e) {

            // Only deal with old category names - new item additions are 
            // irrelevant because they won't be used yet
            if (e.OldCategory.Length == 0) {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool needsRefresh = false;
            for (int row = 0; row < dataCatList.Count; row++) {
                DataInfo data = (DataInfo)dataCatList[row];
                bool foundIt = false;

                // Walk the derived rules until we find a match or don't find
                // the category name
                for (int i = 0; i < data.Words.Count; i++) {
                    DataWordInfo wordInfo = data.Words[i];
                    CategoryInfo catInfo = wordInfo.Category;
                    if (catInfo != null) {
                        // Walks the chain from the basic category up through each derived level,
                        // and stops at the first level that matches the old name.
                        for (CategoryInfo childInfo = catInfo.ChildCategory; childInfo != null; childInfo = childInfo.ChildCategory) {
                            if (childInfo.Abbrev == e.OldCategory) {
                                // needsRefresh is set for a rename as well as a delete, so the
                                // grid redraws in both cases even when foundIt stays false.
                                needsRefresh = true;
                                // A non-empty new name is a rename, done in place, and the walk
                                // goes on up the chain. An empty new name means the category was
                                // deleted, so the chain is cut at the word and the row is marked
                                // for a full reset.
                                if (e.NewCategory.Length > 0) {
                                    childInfo.Abbrev = e.NewCategory;
                                }
                                else {
                                    catInfo.ChildCategory = null;
                                    foundIt = true;
                                    break;
                                }
                            }
                        }
                    } // null wordInfo category
                }

                // If we had a deleted category, wipe them all and start over
                if (foundIt) {
                    for (int i = 0; i < data.Words.Count; i++) {
                        DataWordInfo wordInfo = data.Words[i];
                        if (wordInfo.Category != null) {
                            wordInfo.Category.ChildCategory = null;
                        }
                    }
                    data.RootCatRule = "";
                }
                else {
                    // Rows without a deletion get their root rule recomputed, since a rename
                    // higher in the chain can change the name shown for the root rule.
                    SetRootCategoryRule(data);
                }
            }

            // Apply all updates
            if (needsRefresh) {
                ApplyDataFilter();
                DrawCategoryGrid();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void Grammar_RuleChanged(Object sender, GrammarEventArgs e) {

            // Only deal with changes to old rules
            if (e.OldCategory.Length == 0 || e.RuleString.Length == 0) {
                return;
            }

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Redraws only when some row actually used the rule.
            if (RemoveAllDerivedCategoryInfo(e.OldCategory, e.RuleString)) {
                ApplyDataFilter();
                DrawCategoryGrid();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void ChopTable_ChopChanged(Object sender, EventArgs e) {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool page_change;
            // page_change reports whether re-splitting changed what the data list shows; when it
            // did not, the current selection and sort are left as they were.
            ReChopData(out page_change);

            if (!page_change) {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }

            // The selection is cleared before sorting, because the selected indices would point at
            // different rows once the words are re-split and the list reordered.
            dataCatListView.SelectedIndices.Clear();
            SortDataCatList(false);

            ApplyDataFilter();
            DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void Regexlib_RegexChanged(Object sender, EventArgs e) {
            // A regex change can change how values are split, so it takes the same path as a
            // chop-table change.
            ChopTable_ChopChanged(null, null);
        }

        #endregion

        #region Grid and Context Menu events

        private void categoryGrid_CellMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e) {

            // User must have right-clicked
            if (e.Button != MouseButtons.Right) {
                return;
            }

            // User cannot have clicked on the row headers
            if (e.RowIndex == -1) {
                return;
            }

            // Click on the correcting spot on the grid
            if (e.RowIndex == 0) {
                this.categoryGrid.CurrentCell = this.categoryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

                Rectangle rect = this.categoryGrid.GetCellDisplayRectangle(e.ColumnIndex, 0, true);
                this.wordContextMenu.Show(this.categoryGrid, rect.X + e.X, rect.Y + e.Y);
            }
            else {
                this.categoryGrid.CurrentCell = this.categoryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

                // Start by assuming none of these menu items are valid
                MiscUtils.EnableMenuItemAndDropDowns(this.assignCatMenuItem, false);
                this.removeCategoryMenuItem.Enabled = false;

                // If the category row is selected, we can carry out actions on
                // the whole row
                if (e.RowIndex == 1 && this.categoryGrid.SelectedCells.Count == 1) {

                    // Add new category & all basic categories
                    MiscUtils.EnableMenuItemAndDropDowns(this.assignCatMenuItem, true);

                    // Item 0 is the fixed "new category" entry, tagged 0; every entry after it is
                    // rebuilt on each click from the grammar's current basic categories and tagged
                    // 1.
                    while (this.assignCatMenuItem.DropDownItems.Count > 1) {
                        this.assignCatMenuItem.DropDownItems.RemoveAt(1);
                    }
                    foreach (string catName in parseProj.Grammar.BasicCategories) {
                        string buildCat = parseProj.Grammar.BuildCategoryAndDescription(catName);

                        ToolStripItem item = this.assignCatMenuItem.DropDownItems.Add(buildCat);
                        item.Tag = 1;
                        // The dropdown is rebuilt on each right-click, so the entries hold the
                        // current category list; the old items are removed before the new ones get
                        // their handlers.
                        item.Click += new EventHandler(this.categoryContextMenu_ItemClick);
                    }

                    // Remove this category if it's not null
                    if (this.categoryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag != null) {
                        this.removeCategoryMenuItem.Enabled = true;
                    }
                }

                // Find the dataCatList index of the selected item
                // (In case the ListView is sorted)
                int listIndex = this.dataCatListView.SelectedIndices[0];
                // With a filter active the list view index is a position in the filtered view and
                // has to be mapped back to the index in dataCatList.
                if (dataFilterConditions.Count > 0) {
                    listIndex = dataFilterIndices[listIndex];
                }
                DataInfo data = (DataInfo)dataCatList[listIndex];

                // Start by assuming none of these menu items are valid
                MiscUtils.EnableMenuItemAndDropDowns(this.createDerivedMenuItem, false);
                this.removeRuleMenuItem.Enabled = false;
                this.deriveRootCategoryMenuItem.Enabled = false;
                this.removeRootRuleMenuItem.Enabled = false;

                // Check if we selected the category status row
                if (this.categoryGrid.CurrentCell.Selected && e.RowIndex == this.categoryGrid.RowCount - 1) {

                    // Make sure we've only selected one row
                    bool goodSelection = true;
                    foreach (DataGridViewCell cell in this.categoryGrid.SelectedCells) {
                        // Word-row cells (row 0) may be selected alongside; any cell selected in
                        // another row below the word row makes the selection unusable.
                        if (cell.RowIndex > 0 && cell.RowIndex != e.RowIndex) {
                            goodSelection = false;
                            break;
                        }
                    }

                    if (goodSelection) {

                        // Select all complete ranges of cells (ie select 
                        // the whole rule)
                        int j = 0;
                        bool[] ruleSelection = new bool[this.categoryGrid.ColumnCount];
                        do {
                            ruleSelection[j] = false;
                            if (this.categoryGrid.Rows[e.RowIndex].Cells[j].Selected) {
                                CategoryInfo catCheck = (CategoryInfo)this.categoryGrid.Rows[e.RowIndex].Cells[j].Tag;
                                if (catCheck != null) {
                                    ruleSelection[j] = true;

                                    int i = j - 1;
                                    while (i >= 0) {
                                        if ((CategoryInfo)this.categoryGrid.Rows[e.RowIndex].Cells[i].Tag != catCheck) {
                                            break;
                                        }
                                        ruleSelection[i] = true;
                                        --i;
                                    }

                                    i = j + 1;
                                    while (i < categoryGrid.ColumnCount) {
                                        if ((CategoryInfo)this.categoryGrid.Rows[e.RowIndex].Cells[i].Tag != catCheck) {
                                            break;
                                        }
                                        ruleSelection[i] = true;
                                        ++i;
                                        // j moves forward with i, so the outer loop resumes after
                                        // the span instead of scanning its cells again.
                                        ++j;
                                    }
                                }
                            }
                            ++j;

                        } while (j < this.categoryGrid.ColumnCount);

                        // Now we look for the rule selected category - we can only
                        // remove rules or 'make new' rules with one category selected
                        int svCount = 0;
                        int ruleCount = 0;
                        int catCount = 0;
                        bool wasSelected = false;
                        bool wasFormulated = false;
                        string svString = "";
                        CategoryInfo lastCatInfo = null;
                        j = 0;
                        while (j < this.categoryGrid.ColumnCount) {
                            if (ruleSelection[j]) {
                                ++catCount;

                                if (!wasSelected) {
                                    wasSelected = true;
                                    ++svCount;
                                    if (svCount > 1) {
                                        break;
                                    }
                                }

                                // Count the number of rules in this selection
                                CategoryInfo catCheck = (CategoryInfo)this.categoryGrid.Rows[e.RowIndex].Cells[j].Tag;
                                // Adjacent cells sharing one CategoryInfo are a single rule, so
                                // ruleCount goes up only when the Tag object changes, e.g. columns
                                // tagged A, A, B give a ruleCount of 2.
                                if (catCheck != lastCatInfo) {
                                    ++ruleCount;
                                    lastCatInfo = catCheck;
                                }

                                // After the loop these hold the abbreviation and derived flag of
                                // the last selected cell; they only stand for the whole selection
                                // when ruleCount is 1.
                                svString = catCheck.Abbrev;
                                wasFormulated = catCheck.Derived;
                            }
                            else {
                                wasSelected = false;
                            }
                            ++j;
                        }

                        // Restrict conditions based on counts
                        if (svCount == 1) {
                            // A selection that is the root rule can only have its root status
                            // removed; no other rule action is offered on it.
                            if (svString == mainDerivedCat) {
                                this.removeRootRuleMenuItem.Enabled = true;
                            }
                            else {
                                // Add new category & all derived categories that are valid for
                                // this rule
                                MiscUtils.EnableMenuItemAndDropDowns(this.createDerivedMenuItem, true);

                                while (this.createDerivedMenuItem.DropDownItems.Count > 1) {
                                    this.createDerivedMenuItem.DropDownItems.RemoveAt(1);
                                }
                                foreach (string catName in parseProj.Grammar.DerivedCategories) {
                                    // The root category is left out of the list, since it is only
                                    // set through the derive-root action.
                                    if (catName != mainDerivedCat) {
                                        string buildCat = parseProj.Grammar.BuildCategoryAndDescription(catName);

                                        ToolStripItem item = this.createDerivedMenuItem.DropDownItems.Add(buildCat);
                                        item.Tag = 1;
                                        item.Click += new EventHandler(this.addDerivedCatMenuItem_Click);
                                    }
                                }

                                // Remove this rule if there's only one category
                                // and it's derived
                                if (ruleCount == 1 && wasFormulated) {
                                    this.removeRuleMenuItem.Enabled = true;
                                }

                                // Derive the rule if all categories are covered
                                if (catCount == this.categoryGrid.ColumnCount) {
                                    this.deriveRootCategoryMenuItem.Enabled = true;
                                }
                            }
                        }
                    }
                }

                // No menu is shown when no action applies, rather than a menu with every item
                // greyed out.
                if (!this.assignCatMenuItem.Enabled && !this.removeCategoryMenuItem.Enabled &&
                    !this.createDerivedMenuItem.Enabled &&
                    !this.removeRuleMenuItem.Enabled &&
                    !this.deriveRootCategoryMenuItem.Enabled &&
                    !this.removeRootRuleMenuItem.Enabled) {
                    return;
                }

                // Add the context menu to the spot the user clicked
                Rectangle rect = this.categoryGrid.GetCellDisplayRectangle(e.ColumnIndex, 1, true);
                this.categoryContextMenu.Show(this.categoryGrid, rect.X + e.X, rect.Y + e.Y);
            }
        }

        private void categoryContextMenu_ItemClick(object sender, System.EventArgs e) {

            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)this.categoryGrid.CurrentCell;
            DataGridViewTextBoxCell cellWord = (DataGridViewTextBoxCell)this.categoryGrid.Rows[0].Cells[cell.ColumnIndex];

            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem == null) {
                return;
            }

            // Determine the category of this item
            string catName;
            // Tag 0 marks the fixed "new category" entry; the built entries are tagged 1.
            if ((int)menuItem.Tag == 0) { // New category

                // New basic category, so we need to add it to the vocabulary too
                catName = parseProj.Grammar.AddCategory(true, false);

                // An empty name means no category was created, and the check below then returns
                // before anything changes.
                if (catName.Length > 0) {
                    parseProj.Vocabulary.AddCategory(catName, parseProj.Grammar.GetCategoryDescription(catName));
                }
            }
            else {
                // Existing basic category from the vocab or an existing derived category
                // In this case, we build a 'Abbrev - Description' name so we have to strip
                // off the description when they pick it
                string description;
                // Entries read "Abbrev - Description", so only the abbreviation is kept as the
                // category name.
                parseProj.Grammar.ParseCategoryAndDescription(menuItem.Text, out catName, out description);
            }

            // Bail out if they don't have a valid name
            if (catName.Length == 0) {
                return;
            }

            // Process pending events to update .Net's display of the control from the context menu
            System.Windows.Forms.Application.DoEvents();

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool wasAdded;
            // Adding the word raises the vocabulary events, so the WordAdded handler above runs
            // inside this call, before the lines below.
            parseProj.Vocabulary.AddWord(cellWord.Value.ToString(), catName, CategoryLikelihood.Medium, out wasAdded);

            // Find the dataCatList index of the selected item
            // (In case the ListView is sorted)
            int listIndex = this.dataCatListView.SelectedIndices[0];
            if (dataFilterConditions.Count > 0) {
                listIndex = dataFilterIndices[listIndex];
            }
            DataInfo data = (DataInfo)dataCatList[listIndex];

            // Clean up any derived rules on this word
            DataWordInfo dataWord = data.Words[cell.ColumnIndex];
            // Any rule built over this word's old category is removed from the row before the word
            // gets its new category, since that rule no longer matches.
            if (dataWord.Category != null) {
                if (dataWord.Category.ChildCategory != null) {
                    System.Text.StringBuilder svString = new System.Text.StringBuilder();
                    CategoryInfo catInfo = dataWord.Category.ChildCategory;
                    // The rule string joins the rule's category abbreviations with "|", e.g.
                    // "NUM|UNIT"; it must use the same form RemoveDerivedCategoryInfo matches
                    // against.
                    foreach (CategoryInfo svInfo in catInfo.RuleCategories) {
                        if (svString.Length > 0) {
                            svString.Append("|");
                        }
                        svString.Append(svInfo.Abbrev);
                    }
                    RemoveDerivedCategoryInfo(data, catInfo.Abbrev, svString.ToString());
                }
            }
            // Update this word's info
            CategoryInfo newCatInfo = new CategoryInfo();
            newCatInfo.Abbrev = catName;
            dataWord.Category = newCatInfo;

            UpdateWordCategorization(cellWord.Value.ToString(), catName, false);
            UpdateElementAnalysis(cellWord.Value.ToString());

            ApplyElementFilter();
            ApplyDataFilter();
            DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void removeCategoryMenuItem_Click(object sender, EventArgs e) {

            // Find the dataGrid row information for the request
            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)this.categoryGrid.CurrentCell;
            DataGridViewTextBoxCell cellWord = (DataGridViewTextBoxCell)this.categoryGrid.Rows[0].Cells[cell.ColumnIndex];

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Removing the word's category raises the vocabulary delete event, which clears
            // matching rows before this row is handled below.
            parseProj.Vocabulary.RemoveWordCategory(cellWord.Value.ToString(), cell.Value.ToString());

            // Find the dataCatList index of the selected item
            // (In case the ListView is sorted)
            int listIndex = this.dataCatListView.SelectedIndices[0];
            if (dataFilterConditions.Count > 0) {
                listIndex = dataFilterIndices[listIndex];
            }
            DataInfo data = (DataInfo)dataCatList[listIndex];
            // The cleared cell's column is the word's position in data.Words, since the grid has
            // one column per word.
            data.Words[cell.ColumnIndex].Category = null;

            // Clear out all other categories, since they'll need to be added again
            for (int i = 0; i < data.Words.Count; i++) {
                DataWordInfo dataWord = data.Words[i];
                if (dataWord.Category != null) {
                    dataWord.Category.ChildCategory = null;
                }
            }
            data.RootCatRule = "";

            // So here we do a vocabulary lookup on the word to see if we have
            // another category to apply to other rows, but we stop with the
            // first match
            UpdateWordCategorization(cellWord.Value.ToString(), cell.Value.ToString(), true);

            // Update the element analysis list accordingly
            UpdateElementAnalysis(cellWord.Value.ToString());

            ApplyElementFilter();
            ApplyDataFilter();
            DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        //
        // Add Derived Rule from a selection of SVs
        //
        private void addDerivedCatMenuItem_Click(object sender, System.EventArgs e) {

            // Add a category or find out what the user wanted
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem == null) {
                return;
            }

            string catName;
            // Tag 0 creates a new derived category; the two flags passed here are the reverse of
            // the ones used for a new basic category.
            if ((int)menuItem.Tag == 0) {
                catName = parseProj.Grammar.AddCategory(false, true);
            }
            else {
                string catDesc;
                parseProj.Grammar.ParseCategoryAndDescription(menuItem.Text, out catName, out catDesc);
            }

            // Bail out if they don't have a valid name
            if (catName.Length == 0) {
                return;
            }

            // Process pending events to update .Net's display of the control from the context menu
            System.Windows.Forms.Application.DoEvents();

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Format our list of basic rules and categories for the grammar lib
            int ruleLevel = 1;
            CategoryInfo lastCatInfo = null;
            List<string> svList = new List<string>();
            List<CategoryInfo> catList = new List<CategoryInfo>();
            DataGridViewRow row = this.categoryGrid.Rows[this.categoryGrid.CurrentCell.RowIndex];
            for (int column = 0; column < this.categoryGrid.ColumnCount; column++) {
                DataGridViewCell cell = row.Cells[column];
                // Only selected cells go into the rule; neighbouring cells that share one
                // CategoryInfo count once, so the rule lists each covered category one time in
                // column order.
                if (cell.Selected && cell.Tag != null) {
                    CategoryInfo catInfo = (CategoryInfo)cell.Tag;
                    if (catInfo != lastCatInfo) {
                        svList.Add(catInfo.Abbrev);
                        catList.Add(catInfo);
                        lastCatInfo = catInfo;
                    }
                    // The new category sits one level above the highest category it is built from,
                    // e.g. built from levels 1 and 2 it gets level 3.
                    if (catInfo.Level > ruleLevel) {
                        ruleLevel = catInfo.Level;
                    }
                }
            }

            // Prompt the user if they try a left recursive rule, to avoid a parse abort
            if (catName == svList[0]) {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("You cannot create left recursive rules", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            bool wasAdded;
            // The grammar is changed first; the row's category objects are only linked once the
            // grammar accepts the rule, so a failed add leaves the row unchanged.
            if (!parseProj.Grammar.AddRule(catName, CategoryLikelihood.Medium, svList, out wasAdded)) {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("Unable to add new rule", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Build the category
            CategoryInfo newCatInfo = new CategoryInfo();
            newCatInfo.Abbrev = catName;
            newCatInfo.Derived = true;
            newCatInfo.Level = ruleLevel + 1;
            foreach (CategoryInfo svInfo in catList) {
                newCatInfo.RuleCategories.Add(svInfo);
                // Each covered category points up to the new rule, which is how the grid finds the
                // next rule level and how delete handlers later cut the chain.
                svInfo.ChildCategory = newCatInfo;
            }

            this.DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        //
        // Remove a derived rule, if it's not the root rule
        //
        private void removeRuleMenuItem_Click(object sender, System.EventArgs e) {

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Find the dataGrid row information for the request
            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)this.categoryGrid.CurrentCell;
            System.Text.StringBuilder svString = new System.Text.StringBuilder();
            CategoryInfo catInfo = (CategoryInfo)cell.Tag;

            // Format our list of basic rules and categories for the grammar lib
            List<string> svList = new List<string>();
            foreach (CategoryInfo svInfo in catInfo.RuleCategories) {
                svList.Add(svInfo.Abbrev);
                if (svString.Length > 0) {
                    svString.Append("|");
                }
                svString.Append(svInfo.Abbrev);
            }

            parseProj.Grammar.RemoveRuleFromCategory(catInfo.Abbrev, svList);
            RemoveAllDerivedCategoryInfo(catInfo.Abbrev, svString.ToString());

            ApplyDataFilter();
            DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        //
        // Mark a derived category as the main rule
        //
        private void deriveRootCategoryMenuItem_Click(object sender, EventArgs e) {

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Get the current data row information
            // Find the dataCatList index of the selected item
            // (In case the ListView is sorted)
            int listIndex = this.dataCatListView.SelectedIndices[0];
            if (dataFilterConditions.Count > 0) {
                listIndex = dataFilterIndices[listIndex];
            }
            DataInfo data = (DataInfo)dataCatList[listIndex];

            // Format our list of basic rules and categories for the grammar lib
            int ruleLevel = 1;
            CategoryInfo lastCatInfo = null;
            List<string> svList = new List<string>();
            List<CategoryInfo> catList = new List<CategoryInfo>();
            DataGridViewRow row = this.categoryGrid.Rows[this.categoryGrid.CurrentCell.RowIndex];
            for (int column = 0; column < this.categoryGrid.ColumnCount; column++) {
                // Every column is used, not just the selected ones, since the root rule must cover
                // the whole row; the menu item is only enabled when it does.
                CategoryInfo catInfo = (CategoryInfo)row.Cells[column].Tag;
                if (catInfo != lastCatInfo) {
                    svList.Add(catInfo.Abbrev);
                    catList.Add(catInfo);
                    lastCatInfo = catInfo;
                }
                if (catInfo.Level > ruleLevel) {
                    ruleLevel = catInfo.Level;
                }
            }

            bool wasAdded;
            if (!parseProj.Grammar.AddRule(mainDerivedCat, CategoryLikelihood.Medium, svList, out wasAdded)) {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show("Unable to add new rule", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Build the category
            CategoryInfo newCatInfo = new CategoryInfo();
            newCatInfo.Abbrev = mainDerivedCat;
            newCatInfo.Derived = true;
            newCatInfo.Level = ruleLevel + 1;
            foreach (CategoryInfo svInfo in catList) {
                newCatInfo.RuleCategories.Add(svInfo);
                svInfo.ChildCategory = newCatInfo;
            }

            // Tag this category as the root category and mark the row
            // in the ListView to show the root category status
            SetRootCategoryRule(data);
            // The list view is virtual, so the changed row must be redrawn explicitly for the root
            // rule column to show the new value.
            this.dataCatListView.RedrawItems(this.dataCatListView.SelectedIndices[0], this.dataCatListView.SelectedIndices[0], false);

            this.DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        //
        // Mark a derived rule as NOT the root rule
        //
        private void removeRootRuleMenuItem_Click(object sender, EventArgs e) {

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Find the dataGrid row information for the request
            DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)this.categoryGrid.CurrentCell;
            System.Text.StringBuilder svString = new System.Text.StringBuilder();
            CategoryInfo catInfo = (CategoryInfo)cell.Tag;

            // Format our list of basic rules and categories for the grammar lib
            List<string> svList = new List<string>();
            foreach (CategoryInfo svInfo in catInfo.RuleCategories) {
                svList.Add(svInfo.Abbrev);
                if (svString.Length > 0) {
                    svString.Append("|");
                }
                svString.Append(svInfo.Abbrev);
            }

            // Removing the root status means removing the rule from the root category in the
            // grammar, the same steps as removing any derived rule.
            parseProj.Grammar.RemoveRuleFromCategory(catInfo.Abbrev, svList);
            RemoveAllDerivedCategoryInfo(catInfo.Abbrev, svString.ToString());

            ApplyDataFilter();
            DrawCategoryGrid();

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void categoryGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {

            // Only paint rules in the grid
            if (e.RowIndex < 2) {
                return;
            }

            // If there are no categories to draw, forget it
            CategoryInfo catInfo = (CategoryInfo)this.categoryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag;
            if (catInfo == null) {
                return;
            }

            // Look for the extents of the current rule both backward and forward
            int startRuleIndex = e.ColumnIndex;
            int endRuleIndex = e.ColumnIndex;
            bool isSelected = false;
            bool isCurrent = false;
            Rectangle ruleRectStart = new Rectangle();
            Rectangle ruleRectEnd = new Rectangle();
            // Finds the run of neighbouring cells sharing this CategoryInfo, and whether any cell
            // in it is selected or current, so the whole rule paints as one merged cell.
            for (int i = e.ColumnIndex; i >= 0; i--) {
                DataGridViewCell leftCell = this.categoryGrid.Rows[e.RowIndex].Cells[i];
                if ((CategoryInfo)leftCell.Tag != catInfo) {
                    break;
                }
                startRuleIndex = i;
                ruleRectStart = this.categoryGrid.GetCellDisplayRectangle(i, e.RowIndex, true);
                if (leftCell.Selected) {
                    isSelected = true;
                }
                if (leftCell == this.categoryGrid.CurrentCell) {
                    isCurrent = true;
                }
            }

            for (int i = e.ColumnIndex; i < this.categoryGrid.ColumnCount; i++) {
                DataGridViewCell rightCell = this.categoryGrid.Rows[e.RowIndex].Cells[i];
                if ((CategoryInfo)rightCell.Tag != catInfo) {
                    break;
                }
                endRuleIndex = i;
                ruleRectEnd = this.categoryGrid.GetCellDisplayRectangle(i, e.RowIndex, true);
                if (rightCell.Selected) {
                    isSelected = true;
                }
                if (rightCell == this.categoryGrid.CurrentCell) {
                    isCurrent = true;
                }
            }

            // Bail out if this is just one cell
            if (startRuleIndex == endRuleIndex) {
                return;
            }

            // Figure out where the row header is so we can draw accordingly
            Rectangle rowhRect = this.categoryGrid.GetCellDisplayRectangle(0, e.RowIndex, true);

            // Background drawing color, depending on whether the cell is selected or not
            Color backColor;
            Color foreColor;
            if (isSelected) {
                backColor = e.CellStyle.SelectionBackColor;
                foreColor = e.CellStyle.SelectionForeColor;
            }
            else {
                backColor = e.CellStyle.BackColor;
                foreColor = e.CellStyle.ForeColor;
            }

            // The merged rectangle runs from the first cell's left edge to the last cell's right
            // edge. Every cell in the span repaints the full rectangle, so it looks right
            // whichever cell is painted last.
            Rectangle rRect = new Rectangle(ruleRectStart.Left, ruleRectStart.Top,
                ruleRectEnd.Right - ruleRectStart.Left, ruleRectStart.Height);

            using (Brush bkgr = new SolidBrush(backColor)) {
                using (Brush grid = new SolidBrush(this.categoryGrid.GridColor)) {
                    using (Brush fgr = new SolidBrush(foreColor)) {
                        using (Pen gridpen = new Pen(grid)) {

                            // Drawing goes on a Graphics from the grid itself, not e.Graphics,
                            // because the merged rectangle reaches past the clip of the cell being
                            // painted.
                            Graphics gc = this.categoryGrid.CreateGraphics();

                            // Draw the background (usually coincides with the grid)
                            gc.FillRectangle(bkgr, rRect);

                            // Draw the lines on the cell bounds
                            gc.DrawLine(gridpen, rRect.Right - 1, rRect.Top,
                                rRect.Right - 1, rRect.Bottom - 1);

                            gc.DrawLine(gridpen, rRect.Left, rRect.Bottom - 1,
                                rRect.Right - 1, rRect.Bottom - 1);

                            // Draw left line if this is the beginning of a rule
                            if (rRect.Left == rowhRect.Left) {
                                gc.DrawLine(gridpen, rRect.Left - 1, rRect.Top,
                                    rRect.Left - 1, rRect.Bottom - 1);
                            }

                            // Draw a dotted rectangle around everything if it's 
                            // the current cell
                            if (isCurrent) {
                                Rectangle currRect = new Rectangle(rRect.Left, rRect.Top,
                                    rRect.Width - 1, rRect.Height - 1);
                                ControlPaint.DrawFocusRectangle(gc, currRect);
                            }

                            // Draw the text in the string format
                            StringFormat format = new StringFormat();
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;

                            gc.DrawString(e.Value.ToString(), e.CellStyle.Font, fgr,
                                rRect, format);

                            gc.Dispose();
                        }
                    }
                }
            }

            // Set even for cells covered by the merged drawing, so the default painter does not
            // draw cell borders and text over the merged rule.
            e.Handled = true;
        }

        //
        // Adjust the chop of the selected value
        //
        private void adjChopMenuItem_Click(object sender, EventArgs e) {

            // Find the underlying data on the value and chop it up again

            // Find the dataCatList index of the selected item
            // (In case the ListView is sorted)
            int listIndex = this.dataCatListView.SelectedIndices[0];
            if (dataFilterConditions.Count > 0) {
                listIndex = dataFilterIndices[listIndex];
            }
            DataInfo data = (DataInfo)dataCatList[listIndex];

            // Launch the ChopAdjust form to update the chops manually
            ChopAdjust chopForm = new ChopAdjust();
            // The original word is used, not the split one, so the chop can be redone from the
            // source text.
            chopForm.DataWord = data.Words[categoryGrid.CurrentCell.ColumnIndex].OrigWord;
            chopForm.BlueFusion = blueFusionHelper;
            chopForm.ChopTable = parseProj.ChopTable;
            if (chopForm.ShowDialog() != DialogResult.OK) {
                return;
            }

            // If they changed something, update the data chops
            if (chopForm.DataChanged) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                bool page_change;
                ReChopData(out page_change);

                if (!page_change) {
                    this.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }

                dataCatListView.SelectedIndices.Clear();
                SortDataCatList(false);

                ApplyDataFilter();
                DrawCategoryGrid();

                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        #endregion

        #region List Events

        // Data Categorization

        private void dataCatListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            // Perform any filters set up by the user.
            int new_ind;
            // With a filter the virtual index is a position in the filtered view and must be
            // mapped back to dataCatList; the list view's item count is assumed to match the
            // filtered count.
            if (dataFilterConditions.Count > 0)
                new_ind = dataFilterIndices[e.ItemIndex];
            else
                new_ind = e.ItemIndex;

            DataInfo data = (DataInfo)dataCatList[new_ind];
            ListViewItem item = new ListViewItem(data.OrigData);
            // The columns are word count, categorized count, percent categorized and root rule, in
            // the order the list view defines its columns.
            item.SubItems.Add(string.Format("{0:D}", data.Words.Count));
            item.SubItems.Add(string.Format("{0:D}", data.CatCount));
            item.SubItems.Add(string.Format("{0:D}%", data.PctComplete));
            item.SubItems.Add(data.RootCatRule);
            e.Item = item;
        }

        // Element Analysis

        private void elementListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            // Perform any filters set up by the user.
            int new_ind = e.ItemIndex;
            // Maps the filtered position back to elementList, the same as the data list above.
            if (elementFilterConditions.Count > 0)
                new_ind = elementFilterIndices[e.ItemIndex];

            WordFreqInfo wordInfo = (WordFreqInfo)elementList[new_ind];
            ListViewItem item = new ListViewItem(wordInfo.Word);
            item.SubItems.Add(string.Format("{0:D}", wordInfo.Count));
            item.SubItems.Add(wordInfo.Category);
            e.Item = item;
        }

        #endregion
    }
}
