/*
 * Drives two analysis views over the project's sample data: a list of data values with their
 * categorization progress, and a word-frequency element list built from the words of every value,
 * plus a grid showing one selected value's word-to-category tree. Each DataInfo's OrigData is
 * either chopped into normalized words (InitializeItemWords) or parsed into per-word category
 * chains (ParseItemWords), and FillElementAnalysisList then sums word frequencies across
 * dataCatList. Both views share sort column/direction fields, filter condition lists and filter
 * index maps. When filters are active, list view positions are mapped through dataFilterIndices or
 * elementFilterIndices to reach the backing lists. After any categorization change, the code
 * re-sorts, reapplies filters and redraws the grid, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using FendeVel.Basics;
using FendeVel.Platform;

#pragma warning disable 219

namespace FendeVel.ParseTool
{
  public partial class ParseToolForm : Form
  {
    #region Event Handlers

    /// <summary>
    /// Clicking the current sort column flips the direction between 0 and 1, and clicking a
    /// different column switches to it with direction 0. A list with fewer than two entries has
    /// nothing to reorder, so it is left alone. After the sort, the filter and the category grid
    /// are refreshed in that order.
    /// </summary>
    void dataCatListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (dataCatList.Count < 2)
        return;
      if (e.Column == dataSortCol)
      {
        if (dataSortDir == 0)
          dataSortDir = 1;
        else
          dataSortDir = 0;
      }
      else
      {
        dataSortCol = e.Column;
        dataSortDir = 0;
      }
      this.Cursor = Cursors.WaitCursor;
      SortDataCatList(true);
      ApplyDataFilter();
      DrawCategoryGrid();
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Mirrors the data list handler. The guard uses VirtualListSize, which is the number of rows
    /// currently shown, rather than the size of elementList.
    /// </summary>
    void elementListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (this.elementListView.VirtualListSize < 2)
        return;
      if (e.Column == elementSortCol)
      {
        if (elementSortDir == 0)
          elementSortDir = 1;
        else
          elementSortDir = 0;
      }
      else
      {
        elementSortCol = e.Column;
        elementSortDir = 0;
      }
      this.Cursor = Cursors.WaitCursor;
      SortElementList(true);
      ApplyElementFilter();
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Builds the element context menu on a right-click over a row that is already selected; a
    /// click on empty space or on an unselected row shows nothing.
    /// </summary>
    private void elementListView_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
        return;

      ListViewHitTestInfo info = this.elementListView.HitTest(e.Location);
      if (info.Item == null || !info.Item.Selected)
        return;

      // Removing from index 1 keeps the first entry of the assign submenu. Each rebuilt item gets
      // Tag 1, which elementContextMenu_ItemClick reads as "parse the category from this item's
      // text" rather than "create a new category".
      while (this.assignElementCatMenuItem.DropDownItems.Count > 1)
        this.assignElementCatMenuItem.DropDownItems.RemoveAt(1);
      foreach (string basicCat in parseProj.Grammar.BasicCategories)
      {
        string catAndDesc = parseProj.Grammar.BuildCategoryAndDescription(basicCat);
        ToolStripItem catMenuItem = this.assignElementCatMenuItem.DropDownItems.Add(catAndDesc);
        catMenuItem.Tag = 1;
        catMenuItem.Click += new EventHandler(elementContextMenu_ItemClick);
      }

      // The unassign submenu is rebuilt from scratch and stays disabled unless exactly one row is
      // selected and the vocabulary lists at least one category for that word.
      while (this.unassignElementCatMenuItem.DropDownItems.Count > 0)
        this.unassignElementCatMenuItem.DropDownItems.RemoveAt(0);
      this.unassignElementCatMenuItem.Enabled = false;
      if (elementListView.SelectedIndices.Count == 1)
      {
        // The clicked item is known to be selected, so its text is the word whose categories are
        // offered for removal.
        List<string> categories = parseProj.Vocabulary.GetAllWordCategories(info.Item.Text);
        if (categories.Count > 0)
        {
          this.unassignElementCatMenuItem.Enabled = true;
          foreach (string category in categories)
            this.unassignElementCatMenuItem.DropDownItems.Add(category).Click +=
              new EventHandler(elementCatMenuItem_Click);
        }
      }

      this.elementContextMenu.Show((Control)this.elementListView, e.Location);
    }

    /// <summary>
    /// Assigns one category to every selected word. Tag 0 asks the grammar to add a new category
    /// and mirrors it into the vocabulary, and an empty name means nothing was added. Any other tag
    /// splits the item text back into category and description.
    /// </summary>
    void elementContextMenu_ItemClick(object sender, EventArgs e)
    {
      ToolStripItem menuItem = sender as ToolStripItem;
      if (menuItem == null)
        return;
      string cat;

      // Tag is unboxed straight to int, so every item routed here must carry a boxed int in Tag or
      // the cast throws.
      if ((int)menuItem.Tag == 0)
      {
        cat = parseProj.Grammar.AddCategory(true, false);
        if (cat.Length > 0)
          parseProj.Vocabulary.AddCategory(cat, parseProj.Grammar.GetCategoryDescription(cat));
      }
      else
      {
        string desc;
        parseProj.Grammar.ParseCategoryAndDescription(menuItem.Text, out cat, out desc);
      }
      if (cat.Length == 0)
        return;

      // Processes pending window messages before the wait cursor is set and the per-word loop
      // starts.
      Application.DoEvents();
      this.Cursor = Cursors.WaitCursor;
      // SelectedIndices are positions in the visible rows. With a filter active they are
      // translated through elementFilterIndices, so visible row 1 becomes
      // elementList[elementFilterIndices[1]].
      foreach (int pos in this.elementListView.SelectedIndices)
      {
        int idx = pos;
        if (elementFilterConditions.Count > 0)
          idx = elementFilterIndices[pos];

        bool exists;
        // The word is added under the chosen category with Medium likelihood, and the exists
        // result is not used here.
        parseProj.Vocabulary.AddWord(elementList[idx].Word, cat, CategoryLikelihood.Medium, out exists);

        // The Categories column shows every vocabulary category for the word joined by ", ", for
        // example "A, B". A word with none that the chop table recognizes as a number shows "NUM"
        // instead.
        StringBuilder strBld = new StringBuilder();
        foreach (string category in parseProj.Vocabulary.GetAllWordCategories(elementList[idx].Word))
        {
          if (strBld.Length > 0)
            strBld.Append(", ");
          strBld.Append(category);
        }
        elementList[idx].Category = strBld.ToString();
        if (elementList[idx].Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(elementList[idx].Word))
          elementList[idx].Category = "NUM";

        // Propagates the assignment into every data value. With removeCat false, only occurrences
        // that have no category yet receive this one.
        UpdateWordCategorization(elementList[idx].Word, cat, false);
      }
      // Sorting comes first so that both filters and the grid work from the updated order and
      // counts.
      SortElementList(true);
      ApplyElementFilter();
      ApplyDataFilter();
      DrawCategoryGrid();
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Removes the category named by the clicked item's text from the single selected word, then
    /// refreshes every view that shows it.
    /// </summary>
    void elementCatMenuItem_Click(object sender, EventArgs e)
    {
      ToolStripItem menuItem = sender as ToolStripItem;
      if (menuItem == null)
        return;
      if (this.elementListView.SelectedIndices.Count != 1)
        return;

      Application.DoEvents();
      this.Cursor = Cursors.WaitCursor;

      // Maps the visible row to its elementList position in the same way as the assign handler.
      int idx = this.elementListView.SelectedIndices[0];
      if (elementFilterConditions.Count > 0)
        idx = elementFilterIndices[idx];
      parseProj.Vocabulary.RemoveWordCategory(elementList[idx].Word, menuItem.Text);

      StringBuilder strBld = new StringBuilder();
      foreach (string category in parseProj.Vocabulary.GetAllWordCategories(elementList[idx].Word))
      {
        if (strBld.Length > 0)
          strBld.Append(", ");
        strBld.Append(category);
      }
      elementList[idx].Category = strBld.ToString();
      if (elementList[idx].Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(elementList[idx].Word))
        elementList[idx].Category = "NUM";

      // The word is captured before SortElementList, because the sort reorders elementList and idx
      // may no longer point to the same entry afterwards.
      string word = elementList[idx].Word;
      SortElementList(true);
      ApplyElementFilter();
      // UpdateWordCategorization clears the matching categories, cuts derived chains in affected
      // values and re-sorts the data list, so the data filter is reapplied only after it runs.
      UpdateWordCategorization(word, menuItem.Text, true);
      ApplyDataFilter();
      DrawCategoryGrid();
      this.Cursor = Cursors.Default;
    }

    void parseToolTab_Selected(object sender, TabControlEventArgs e)
    {
      SetMenuAndToolBarState();
      UpdateStatusBar();
    }

    /// <summary>
    /// Tab 0 searches the data categorization list and tab 1 the element list, and tabs 2 and 5
    /// hand the search to the chop table and vocabulary. Each of the first two tabs keeps its own
    /// dialog settings in the DC or EA fields, so each remembers its last search. Match case is
    /// offered only for the data list.
    /// </summary>
    void searchFindMenuItem_Click(object sender, EventArgs e)
    {
      if (this.parseToolTab.SelectedIndex == 0)
      {
        FindStringDlg findDlg = new FindStringDlg();
        findDlg.MatchCase = matchCaseDC;
        findDlg.SearchFromTop = searchFromTopDC;
        findDlg.WholeWordOnly = matchWholeDC;
        findDlg.SearchText = findStringDC;
        findDlg.AllowMatchCase = true;
        if (findDlg.ShowDialog() != DialogResult.OK)
          return;
        matchCaseDC = findDlg.MatchCase;
        searchFromTopDC = findDlg.SearchFromTop;
        matchWholeDC = findDlg.WholeWordOnly;
        findStringDC = findDlg.SearchText;

        // Searching from the top starts at row 0. Otherwise the search starts on the row after the
        // first selected one, or at row 0 when nothing is selected.
        int startPos = 0;
        if (!searchFromTopDC && this.dataCatListView.SelectedIndices.Count > 0)
          startPos = this.dataCatListView.SelectedIndices[0] + 1;
        FindDataCategorizationString(startPos);
      }
      else if (this.parseToolTab.SelectedIndex == 1)
      {
        FindStringDlg findDlg = new FindStringDlg();
        findDlg.SearchFromTop = searchFromTopEA;
        findDlg.WholeWordOnly = matchWholeEA;
        findDlg.SearchText = findStringEA;
        if (findDlg.ShowDialog() != DialogResult.OK)
          return;
        searchFromTopEA = findDlg.SearchFromTop;
        matchWholeEA = findDlg.WholeWordOnly;
        findStringEA = findDlg.SearchText;

        int startPos = 0;
        if (!searchFromTopEA && this.elementListView.SelectedIndices.Count > 0)
          startPos = this.elementListView.SelectedIndices[0] + 1;
        FindElementAnalysisString(startPos);
      }
      else if (this.parseToolTab.SelectedIndex == 2)
        parseProj.ChopTable.Find();
      else if (this.parseToolTab.SelectedIndex == 5) 
        parseProj.Vocabulary.Find();

      // Refreshes menu and toolbar state, since a completed search can change what they should
      // allow.
      SetMenuAndToolBarState();
    }

    /// <summary>
    /// Repeats the last search without a dialog, always starting just after the current selection
    /// even if "search from top" was chosen. Nothing happens when no search text has been stored
    /// for the tab.
    /// </summary>
    void searchFindNextMenuItem_Click(object sender, EventArgs e)
    {
      if (this.parseToolTab.SelectedIndex == 0)
      {
        if (findStringDC.Length == 0)
          return;
        int startPos = 0;
        if (this.dataCatListView.SelectedIndices.Count > 0)
          startPos = this.dataCatListView.SelectedIndices[0] + 1;
        FindDataCategorizationString(startPos);
      }
      else if (this.parseToolTab.SelectedIndex == 1)
      {
        if (findStringEA.Length == 0)
          return;
        int startPos = 0;
        if (this.elementListView.SelectedIndices.Count > 0)
          startPos = this.elementListView.SelectedIndices[0] + 1;
        FindElementAnalysisString(startPos);
      }
      else if (this.parseToolTab.SelectedIndex == 2)
        parseProj.ChopTable.FindNext();
      else if (this.parseToolTab.SelectedIndex == 5)
        parseProj.Vocabulary.FindNext();
    }

    /// <summary>
    /// Go To is handled only for the chop table tab.
    /// </summary>
    void searchGoToMenuItem_Click(object sender, EventArgs e)
    {
      if (this.parseToolTab.SelectedIndex == 2)
        parseProj.ChopTable.GoTo();
    }

    /// <summary>
    /// On a successful save, the save commands and the locale command are disabled. On failure they
    /// stay as they were. The cursor is restored in both cases.
    /// </summary>
    void saveProjectMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      if (this.parseProj.Save())
      {
        this.saveProjectMenuItem.Enabled = false;
        this.saveProjectToolStripButton.Enabled = false;
        this.setLocaleMenuItem.Enabled = false;
      }
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Same as Save, but through SaveAs with a false argument.
    /// </summary>
    void saveProjectAsMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      if (this.parseProj.SaveAs(false))
      {
        this.saveProjectMenuItem.Enabled = false;
        this.saveProjectToolStripButton.Enabled = false;
        this.setLocaleMenuItem.Enabled = false;
      }
      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Column names are added in the order the chosen view displays its columns, and the dialog
    /// starts from the current conditions. Any tab other than 0 is treated as the element list. The
    /// stored conditions are replaced only when the dialog returns OK.
    /// </summary>
    void dataFilterListMenuItem_Click(object sender, EventArgs e)
    {
      FilterDlg dlg = new FilterDlg();
      if (this.parseToolTab.SelectedIndex == 0)
      {
        dlg.AddColumnName("Data Value", false);
        dlg.AddColumnName("Word Count", true);
        dlg.AddColumnName("Categorized Words", true);
        dlg.AddColumnName("Categorization Status", true);
        dlg.AddColumnName("Root Category Rule", false);
        dlg.Conditions = dataFilterConditions;
      }
      else
      {
        dlg.AddColumnName("Word", false);
        dlg.AddColumnName("Frequency", true);
        dlg.AddColumnName("Categories", false);
        dlg.Conditions = elementFilterConditions;
      }
      if (dlg.ShowDialog() != DialogResult.OK)
        return;
      this.Cursor = Cursors.WaitCursor;
      if (this.parseToolTab.SelectedIndex == 0)
      {
        dataFilterConditions = dlg.Conditions;
        ApplyDataFilter();
      }
      else
      {
        elementFilterConditions = dlg.Conditions;
        ApplyElementFilter();
      }
      this.Cursor = Cursors.Default;
      UpdateStatusBar();
    }

    /// <summary>
    /// The filter is reapplied only if conditions existed, so cancelling an inactive filter does
    /// not rebuild the view. The status text is then reset to "Ready" through menuItem_MouseLeave.
    /// </summary>
    void dataCancelFilterMenuItem_Click(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      if (parseToolTab.SelectedIndex == 0)
      {
        if (dataFilterConditions.Count > 0)
        {
          dataFilterConditions.Clear();
          ApplyDataFilter();
        }
      }
      else
      {
        if (elementFilterConditions.Count > 0)
        {
          elementFilterConditions.Clear();
          ApplyElementFilter();
        }
      }
      this.Cursor = Cursors.Default;
      menuItem_MouseLeave(null, null);
      UpdateStatusBar();
    }

    void helpTopicsMenuItem_Click(object sender, EventArgs e)
    {
      DFHelpers.DisplayHelp(this.Handle, "dfU_Cstm_PDQE_13000.html");
    }

    void helpAboutMenuItem_Click(object sender, EventArgs e)
    {
      HelpAbout helpAbout = new HelpAbout();
      helpAbout.ShowDialog();
    }

    /// <summary>
    /// Shows the hovered menu item's tooltip in the status bar, and menuItem_MouseLeave resets it.
    /// </summary>
    void menuItem_MouseHover(object sender, System.EventArgs e)
    {
      ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
      if (menuItem != null)
        currentStatusStatusLabel.Text = menuItem.ToolTipText;
    }

    void menuItem_MouseLeave(object sender, System.EventArgs e)
    {
      currentStatusStatusLabel.Text = "Ready";
    }

    #endregion

    #region Implementation

    /// <summary>
    /// Resets the value's analysis, then chops OrigData into tokens. If chopping fails, the error
    /// is stored and Words stays empty.
    /// </summary>
    void InitializeItemWords(DataInfo dataInf)
    {
      dataInf.Words.Clear();
      dataInf.RootCatRule = "";
      dataInf.ChopError = "";
      dataInf.CatCount = 0;
      dataInf.PctComplete = 0;

      string chopError;
      List<string> tokens = new List<string>();
      if (!blueFusionHelper.ChopString(dataInf.OrigData, tokens, out chopError))
      {
        dataInf.ChopError = chopError;
        return;
      }
      // Each token is uppercased by the helper, falling back to token.ToUpper() when that yields
      // nothing, and then passed through the regex replacements. A token that ends up empty is
      // dropped, so Words can have fewer entries than the chopper produced. Word keeps the
      // normalized form and OrigWord keeps the raw token.
      foreach (string token in tokens)
      {
        string newToken = blueFusionHelper.GenericUppercase(token);
        if (newToken.Length == 0)
          newToken = token.ToUpper();
        newToken = blueFusionHelper.AllRegexlibMatchAndReplace(newToken);
        if (newToken.Length != 0)
        {
          DataWordInfo word = new DataWordInfo();
          word.Word = newToken;
          word.OrigWord = token;
          dataInf.Words.Add(word);
        }
      }
    }

    /// <summary>
    /// Re-parses one value into per-word category chains. Before clearing, it snapshots the
    /// existing words and counts how many already carry a category, so those categories can be
    /// restored when the parse does not settle the value.
    /// </summary>
    void ParseItemWords(DataInfo dataInf, bool showErrors)
    {
      // See if we have any categorization in place (custom, perhaps)
      int numBasicCats = 0;
      // A separate list is needed because dataInf.Words is cleared below, while the DataWordInfo
      // objects themselves are kept for RestoreBasicCategories.
      List<DataWordInfo> currWords = new List<DataWordInfo>();
      for (int i = 0; i < dataInf.Words.Count; i++)
      {
        if (dataInf.Words[i].Category != null)
          numBasicCats++;
        currWords.Add(dataInf.Words[i]);
      }

      // Clear out the words
      dataInf.Words.Clear();
      dataInf.RootCatRule = "";
      dataInf.ChopError = "";
      dataInf.CatCount = 0;
      dataInf.PctComplete = 0;

      string resultStr;
      List<ParseResultInfo> parseResult = new List<ParseResultInfo>();
      Console.WriteLine(dataInf.OrigData);
      ParseResultCodes resultCode = blueFusionHelper.ParseStringWithInfo(dataInf.OrigData, parseResult, out resultStr);
      // Mixed and Variable results fall back to a plain chop with no derived categories. Variable
      // is additionally labelled "(Parse Abandoned)" when showErrors is set.
      if (resultCode == ParseResultCodes.ParseMixed || resultCode == ParseResultCodes.ParseVariable)
      {
        InitializeItemWords(dataInf);
        if (resultCode == ParseResultCodes.ParseVariable)
        {
          if (showErrors)
            dataInf.RootCatRule = "(Parse Abandoned)";
        }
        if (numBasicCats > 0)
          RestoreBasicCategories(dataInf, currWords);
        return;
      }

      // word_cats[0] becomes the word's own basic category object. Later entries are derived
      // categories shared across words through catLevels keyed by id, so the same id seen from two
      // words yields one CategoryInfo and the chains merge into a tree.
      uint catCount = 0;
      Dictionary<int, CategoryInfo> catLevels = new Dictionary<int, CategoryInfo>();
      foreach (ParseResultInfo pkgPair in parseResult)
      {
        DataWordInfo word = new DataWordInfo();
        word.Word = pkgPair.word;
        word.OrigWord = pkgPair.orig_word;
        // The first derived category sits at level 2, and each further one is one level higher. A
        // shared node keeps the highest level it was reached at. For example, word A with [N,
        // NP(5), S(9)] puts S at 3, and word B with [V, S(9)] would give 2, so S stays at 3.
        int catLevel = 2;
        CategoryInfo prevCatInf = null;
        for (int i = 0; i < pkgPair.word_cats.Count; i++)
        {
          CategoryInfo catInf;
          ParseResultCatInfo resultCatInfo = pkgPair.word_cats[i];
          if (i == 0)
          {
            catInf = new CategoryInfo();
            catInf.Abbrev = resultCatInfo.abbrev;
            word.Category = catInf;
            catCount++;
          }
          else
          {
            if (catLevels.ContainsKey(resultCatInfo.id))
            {
              catInf = catLevels[resultCatInfo.id];
              if (catLevel > catInf.Level)
                catInf.Level = catLevel;
            }
            else
            {
              catInf = new CategoryInfo();
              catInf.Level = catLevel;
              catLevels[resultCatInfo.id] = catInf;
            }
            catInf.Abbrev = resultCatInfo.abbrev;
            catInf.Derived = true;
            // prevCatInf is set on every earlier pass, so it is non-null here. The check prevents
            // a node reached again through a shared chain from being added twice to
            // RuleCategories.
            if (prevCatInf.ChildCategory != catInf)
            {
              prevCatInf.ChildCategory = catInf;
              catInf.RuleCategories.Add(prevCatInf);
            }
            catLevel++;
          }
          prevCatInf = catInf;
        }
        dataInf.Words.Add(word);
      }

      // catCount is the number of words given a basic category. The percentage is truncated, so 3
      // of 4 words gives 75 and 2 of 3 gives 66.
      dataInf.CatCount = (int)catCount;
      dataInf.PctComplete = (int)((double)catCount / (double)dataInf.Words.Count * 100.0);

      // When there is no solution, the derived chains built above are kept, the value is labelled
      // when showErrors is set, and earlier categories are restored if there were any. Otherwise
      // the root rule is computed from the chains.
      if (resultCode == ParseResultCodes.ParseNoSolution)
      {
        if (showErrors)
          dataInf.RootCatRule = "(No Parse Solution)";
        if (numBasicCats > 0)
          RestoreBasicCategories(dataInf, currWords);
      }
      else
        SetRootCategoryRule(dataInf);
    }

    /// <summary>
    /// Restores earlier basic categories only when the new words match the old ones one-to-one, by
    /// position and normalized text. A category is copied only if the vocabulary still holds it for
    /// that word, and only as a fresh object with its abbreviation, so no derived chain comes back.
    /// CatCount is then replaced by the number restored here.
    /// </summary>
    void RestoreBasicCategories(DataInfo dataInf, List<DataWordInfo> currWords)
    {
      // If the number of initial words doesn't match the new number, return
      if (dataInf.Words.Count != currWords.Count)
        return;

      // Make sure words match
      for (int i = 0; i < dataInf.Words.Count; i++)
      {
        DataWordInfo wrdInf = dataInf.Words[i];
        DataWordInfo currWrd = currWords[i];
        if (wrdInf.Word != currWrd.Word)
          return;
      }

      // Set categories
      int numBasicCats = 0;
      for (int i = 0; i < currWords.Count; i++)
      {
        DataWordInfo currWord = currWords[i];
        if (currWord.Category != null && parseProj.Vocabulary.CategoryExistsForWord(currWord.Word, currWord.Category.Abbrev))
        {
          CategoryInfo catInf = new CategoryInfo();
          catInf.Abbrev = currWord.Category.Abbrev;
          dataInf.Words[i].Category = catInf;
          numBasicCats++;
        }
      }

      // Update categorization status
      dataInf.CatCount = numBasicCats;
      dataInf.PctComplete = (int)((double)numBasicCats / (double)dataInf.Words.Count * 100.0);
    }

    /// <summary>
    /// Re-chops every data value after the chop settings change, and sets chopChanged when any
    /// value's word list comes out different.
    /// </summary>
    void ReChopData(out bool chopChanged)
    {
      chopChanged = false;
      for (int i = 0; i < dataCatList.Count; i++)
      {
        DataInfo origDataInf = dataCatList[i];
        DataInfo newDataInf = new DataInfo();
        newDataInf.OrigData = origDataInf.OrigData;
        newDataInf.FreqCount = origDataInf.FreqCount;
        InitializeItemWords(newDataInf);
        // An empty chop result keeps the original object, records the chop error and clears any
        // existing words and counts.
        if (newDataInf.Words.Count == 0)
        {
          origDataInf.ChopError = newDataInf.ChopError;
          if (origDataInf.Words.Count > 0)
          {
            origDataInf.Words.Clear();
            origDataInf.RootCatRule = "";
            origDataInf.CatCount = 0;
            origDataInf.PctComplete = 0;
            chopChanged = true;
          }
        }
        else
        {
          // An identical word sequence leaves the value untouched, keeping its categories and
          // derived tree.
          if (origDataInf.Words.Count == newDataInf.Words.Count)
          {
            bool match = true;
            for (int j = 0; j < origDataInf.Words.Count; j++)
            {
              if (origDataInf.Words[j].Word != newDataInf.Words[j].Word)
              {
                match = false;
                break;
              }
            }
            if (match)
              continue;
          }
          chopChanged = true;
          // Carries old categories forward by greedy in-order matching. Each old word searches the
          // new words from just after the last match, and unmatched old words are skipped. For
          // example, old [A,B,C] and new [A,X,C] match A at 0, find no B from 1 on, then match C
          // at 2.
          int newPos = 0;
          int oldPos = 0;
          int numCats = 0;
          while (oldPos < origDataInf.Words.Count)
          {
            for (int j = newPos; j < newDataInf.Words.Count; j++)
            {
              if (newDataInf.Words[j].Word == origDataInf.Words[oldPos].Word)
              {
                if (origDataInf.Words[oldPos].Category != null)
                {
                  CategoryInfo catInf = new CategoryInfo();
                  catInf.Abbrev = origDataInf.Words[oldPos].Category.Abbrev;
                  newDataInf.Words[j].Category = catInf;
                  numCats++;
                }
                newPos = j + 1;
                break;
              }
            }
            oldPos++;
            if (oldPos >= origDataInf.Words.Count || newPos >= newDataInf.Words.Count)
              break;
          }
          // New words still without a category take the vocabulary's category or "NUM" for chopper
          // numbers. Carried categories have their derived link cut, so no parse tree survives a
          // re-chop.
          for (int j = 0; j < newDataInf.Words.Count; j++)
          {
            if (newDataInf.Words[j].Category == null)
            {
              string categ = parseProj.Vocabulary.GetWordCategory(newDataInf.Words[j].Word);
              if (categ.Length > 0)
              {
                CategoryInfo catInf = new CategoryInfo();
                catInf.Abbrev = categ;
                newDataInf.Words[j].Category = catInf;
                numCats++;
              }
              else if (parseProj.ChopTable.StringIsChopperNumber(newDataInf.Words[j].Word))
              {
                CategoryInfo catInf = new CategoryInfo();
                catInf.Abbrev = "NUM";
                newDataInf.Words[j].Category = catInf;
                numCats++;
              }
            }
            else
              newDataInf.Words[j].Category.ChildCategory = null;
          }
          newDataInf.CatCount = numCats;
          newDataInf.PctComplete = (int)((double)numCats / (double)newDataInf.Words.Count * 100.0);

          dataCatList[i] = newDataInf;
        }
      }

      // Word lists may have changed, so the element list is rebuilt and its category text
      // recomputed before the data filter and grid are refreshed.
      FillElementAnalysisList();
      foreach (WordFreqInfo wordFreq in elementList)
      {
        StringBuilder strBld = new StringBuilder();
        foreach (string category in parseProj.Vocabulary.GetAllWordCategories(wordFreq.Word))
        {
          if (strBld.Length > 0)
            strBld.Append(", ");
          strBld.Append(category);
        }
        wordFreq.Category = strBld.ToString();
        if (wordFreq.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(wordFreq.Word))
          wordFreq.Category = "NUM";
      }
      ApplyDataFilter();
      DrawCategoryGrid();
    }

    /// <summary>
    /// Looks for a derived category named catName whose rule, the "|"-joined abbreviations of its
    /// RuleCategories in order (for example "N|V"), equals ruleStr. The walk starts above the basic
    /// category, so basic categories never match.
    /// </summary>
    bool RemoveDerivedCategoryInfo(DataInfo dataInf, string catName, string ruleStr)
    {
      bool removedInfo = false;
      foreach (DataWordInfo word in dataInf.Words)
      {
        if (word.Category != null)
        {
          for (CategoryInfo catInf = word.Category.ChildCategory; catInf != null; catInf = catInf.ChildCategory)
          {
            if (catInf.Abbrev == catName && catInf.RuleCategories.Count > 0)
            {
              StringBuilder foundRule = new StringBuilder();
              foreach (CategoryInfo prevCatInf in catInf.RuleCategories)
              {
                if (foundRule.Length > 0)
                  foundRule.Append("|");
                foundRule.Append(prevCatInf.Abbrev);
              }
              if (foundRule.ToString() == ruleStr)
              {
                word.Category.ChildCategory = null;
                removedInfo = true;
                break;
              }
            }
          }
        }
      }
      // A match discards the whole derivation for this value: every word's chain is cut at its
      // basic category and RootCatRule is cleared, not just the matching node.
      if (removedInfo)
      {
        foreach (DataWordInfo wordInf in dataInf.Words)
        {
          if (wordInf.Category != null)
            wordInf.Category.ChildCategory = null;
        }
        dataInf.RootCatRule = "";
      }
      return removedInfo;
    }

    /// <summary>
    /// Applies the removal to every data value without stopping early, and returns true if any
    /// value changed.
    /// </summary>
    bool RemoveAllDerivedCategoryInfo(string catName, string ruleStr)
    {
      bool removedInfo = false;
      for (int pos = 0; pos < dataCatList.Count; pos++)
      {
        DataInfo dataInf = dataCatList[pos];
        if (RemoveDerivedCategoryInfo(dataInf, catName, ruleStr))
          removedInfo = true;
      }
      return removedInfo;
    }

    /// <summary>
    /// Builds one column per word and maxCatLevel + 1 rows: row 0 holds the word text and the rows
    /// below hold its category chain.
    /// </summary>
    void DrawCategoryGrid()
    {
      this.categoryGrid.Rows.Clear();
      this.categoryGrid.Columns.Clear();
      // With nothing selected, the grid is left empty.
      if (this.dataCatListView.SelectedIndices.Count == 0)
        return;
      this.Cursor = Cursors.WaitCursor;

      int dataPos = this.dataCatListView.SelectedIndices[0];
      if (dataFilterConditions.Count > 0)
        dataPos = dataFilterIndices[dataPos];
      DataInfo dataInf = dataCatList[dataPos];
      // A value that failed to chop shows a warning and leaves the grid empty.
      if (dataInf.ChopError.Length > 0)
      {
        this.Cursor = Cursors.Default;
        MessageBox.Show("Error occurred while chopping string:\n\n" + dataInf.ChopError, FendeVel.ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      this.categoryGrid.ColumnCount = dataInf.Words.Count;
      for (int i = 0; i < dataInf.Words.Count; i++)
      {
        this.categoryGrid.Columns[i].HeaderText = "Word/Category";
        this.categoryGrid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
      }

      if (this.categoryGrid.ColumnCount > 0)
      {
        // Starting at 1 guarantees at least one category row below the word row, and scanning
        // every chain makes every Level used below a valid row index.
        int maxCatLevel = 1;
        foreach (DataWordInfo word in dataInf.Words)
        {
          for (CategoryInfo catInf = word.Category; catInf != null; catInf = catInf.ChildCategory)
          {
            if (catInf.Level > maxCatLevel)
              maxCatLevel = catInf.Level;
          }
        }
        for (int i = 0; i < (maxCatLevel + 1); i++)
        {
          DataGridViewRow row = new DataGridViewRow();
          for (int j = 0; j < this.categoryGrid.ColumnCount; j++)
          {
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Style.SelectionForeColor = SystemColors.ControlText;
            cell.Style.SelectionBackColor = SystemColors.Window;
            // Tag stays null for uncategorized cells and is set to the CategoryInfo for
            // categorized ones.
            cell.Tag = null;
            row.Cells.Add(cell);
            cell.ReadOnly = true;
          }
          this.categoryGrid.Rows.Add(row);
        }
        for (int i = 0; i < this.categoryGrid.ColumnCount; i++)
        {
          DataGridViewTextBoxCell cell = this.categoryGrid.Rows[0].Cells[i] as DataGridViewTextBoxCell;
          cell.Value = dataInf.Words[i].Word;
          CategoryInfo catInf = dataInf.Words[i].Category;
          // A word with no basic category fills every category row with "(No category)" on a
          // yellow background.
          if (catInf == null)
          {
            for (int j = 1; j < this.categoryGrid.RowCount; j++)
            {
              cell = this.categoryGrid.Rows[j].Cells[i] as DataGridViewTextBoxCell;
              cell.Style.BackColor = Color.FromArgb(255, 255, 128);
              cell.Style.SelectionBackColor = Color.FromArgb(255, 255, 128);
              cell.Value = "(No category)";
            }
          }
          else
          {
            // The basic category first fills every row from 1 down. Each derived node then
            // overwrites from its own Level to the bottom, so lower rows show the highest category
            // reached. With NP at 2 and S at 3, the column reads word, N, NP, S.
            for (int j = 1; j < this.categoryGrid.RowCount; j++)
            {
              cell = this.categoryGrid.Rows[j].Cells[i] as DataGridViewTextBoxCell;
              cell.Style.BackColor = Color.FromArgb(128, 255, 128);
              cell.Style.SelectionBackColor = Color.FromArgb(64, 128, 64);
              cell.Style.SelectionForeColor = Color.White;
              cell.Value = catInf.Abbrev;
              cell.Tag = catInf;
            }
            catInf = catInf.ChildCategory;

            while (catInf != null)
            {
              cell = this.categoryGrid.Rows[catInf.Level].Cells[i] as DataGridViewTextBoxCell;
              // Nodes whose abbreviation equals mainDerivedCat are drawn in red, and all other
              // derived nodes in blue.
              if (catInf.Abbrev != mainDerivedCat)
              {
                cell.Style.BackColor = Color.FromArgb(128, 192, 255);
                cell.Style.SelectionBackColor = Color.FromArgb(64, 96, 192);
              }
              else
              {
                cell.Style.BackColor = Color.FromArgb(255, 128, 128);
                cell.Style.SelectionBackColor = Color.FromArgb(192, 0, 00);
              }
              cell.Style.SelectionForeColor = Color.White;
              cell.Value = catInf.Abbrev;
              cell.Tag = catInf;

              for (int j = catInf.Level + 1; j < this.categoryGrid.RowCount; j++)
              {
                cell = this.categoryGrid.Rows[j].Cells[i] as DataGridViewTextBoxCell;
                if (catInf.Abbrev != mainDerivedCat)
                {
                  cell.Style.BackColor = Color.FromArgb(128, 192, 255);
                  cell.Style.SelectionBackColor = Color.FromArgb(64, 96, 192);
                }
                else
                {
                  cell.Style.BackColor = Color.FromArgb(255, 128, 128);
                  cell.Style.SelectionBackColor = Color.FromArgb(192, 0, 00);
                }
                cell.Style.SelectionForeColor = Color.White;
                cell.Value = catInf.Abbrev;
                cell.Tag = catInf;
              }
              catInf = catInf.ChildCategory;
            }
          }
        }
        this.categoryGrid.AutoResizeColumns();
      }
      this.Cursor = Cursors.Default;
    }

    void FillElementAnalysisList()
    {
      // The virtual size drops to zero before the list is cleared, so the view requests no rows
      // while elementList is rebuilt.
      this.elementListView.VirtualListSize = 0;
      elementList.Clear();
      Dictionary<string, WordFreqInfo> hashElementList = new Dictionary<string, WordFreqInfo>();
      foreach (DataInfo dataInf in dataCatList)
      {
        foreach (DataWordInfo word in dataInf.Words)
        {
          // Each occurrence adds the value's FreqCount, so a word appearing twice in one value
          // counts twice. For example, "A A" with frequency 3 and "A B" with frequency 2 give A 8
          // and B 2.
          if (hashElementList.ContainsKey(word.Word))
            hashElementList[word.Word].Count += dataInf.FreqCount;
          else
          {
            WordFreqInfo wordFreq = new WordFreqInfo();
            wordFreq.Word = word.Word;
            wordFreq.Count = dataInf.FreqCount;
            hashElementList[word.Word] = wordFreq;
          }
        }
      }
      // Dictionary order is arbitrary, so the list is sorted before filtering. The Category text
      // is not set here and is filled in by callers.
      foreach (KeyValuePair<string, WordFreqInfo> pair in hashElementList)
        elementList.Add(pair.Value);
      SortElementList(false);
      ApplyElementFilter();
    }

    /// <summary>
    /// Applies one word's category change to every data value and recounts each value's categorized
    /// words.
    /// </summary>
    void UpdateWordCategorization(string word, string category, bool removeCat)
    {
      foreach (DataInfo dataInf in dataCatList)
      {
        int catCount = 0;
        bool orphanRuleCats = false;
        for (int i = 0; i < dataInf.Words.Count; i++)
        {
          DataWordInfo wordInf = dataInf.Words[i];
          if (wordInf.Word == word)
          {
            // Removal clears the word's category only if its basic abbreviation equals the
            // category given. Adding sets a category only on occurrences that have none, and never
            // replaces an existing one.
            if (removeCat)
            {
              if (wordInf.Category != null && wordInf.Category.Abbrev == category)
              {
                wordInf.Category = null;
                orphanRuleCats = true;
              }
            }
            else if (wordInf.Category == null)
            {
              CategoryInfo catInf = new CategoryInfo();
              catInf.Abbrev = category;
              wordInf.Category = catInf;
            }
          }
          if (wordInf.Category != null)
            catCount++;
        }
        // A removed basic category invalidates any rule built on it, so every chain in the value
        // is cut back and RootCatRule is cleared.
        if (orphanRuleCats)
        {
          foreach (DataWordInfo wordInf in dataInf.Words)
          {
            if (wordInf.Category != null)
              wordInf.Category.ChildCategory = null;
          }
          dataInf.RootCatRule = "";
        }

        dataInf.CatCount = catCount;
        // A value with no words reports 0 percent instead of dividing by zero.
        if (dataInf.Words.Count > 0)
          dataInf.PctComplete = (int)((double)catCount / (double)dataInf.Words.Count * 100.0);
        else
          dataInf.PctComplete = 0;
      }
      SortDataCatList(true);
    }

    /// <summary>
    /// Refreshes the Categories text of one word's element entry after its vocabulary changes.
    /// </summary>
    void UpdateElementAnalysis(string word)
    {
      // Not in element result picture
      if (elementList.Count == 0)
        return;

      WordFreqInfo wordFreq = null;

      // A single entry is checked directly, which avoids the two sorts below.
      if (elementList.Count == 1)
      {
        if (elementList[0].Word == word)
          wordFreq = elementList[0];
        else
          return;
      }
      else
      {
        // The binary search compares with String.Compare and raises loPos when the midpoint word
        // is smaller. It therefore needs column 0 with direction 0 to leave elementList ascending
        // under that same comparison. The previous sort is restored afterwards whether or not the
        // word was found.
        int prevElementSortCol = elementSortCol;
        int prevElementSortDir = elementSortDir;
        elementSortCol = 0;
        elementSortDir = 0;
        SortElementList(false);

        int hiPos = elementList.Count - 1;
        int loPos = 0;
        int pos;
        while (hiPos >= loPos)
        {
          pos = (loPos + hiPos) / 2;
          int idxCompare = String.Compare(elementList[pos].Word, word);
          if (idxCompare == 0)
          {
            wordFreq = elementList[pos];
            break;
          }
          else if (idxCompare < 0)
            loPos = pos + 1;
          else if (idxCompare > 0)
            hiPos = pos - 1;
        }

        elementSortCol = prevElementSortCol;
        elementSortDir = prevElementSortDir;
        SortElementList(false);
      }

      if (wordFreq == null)
        return;

      // Rebuilds the comma-separated category text, with the same "NUM" fallback used elsewhere
      // for uncategorized chopper numbers.
      StringBuilder strBld = new StringBuilder();
      foreach (string category in parseProj.Vocabulary.GetAllWordCategories(word))
      {
        if (strBld.Length > 0)
          strBld.Append(", ");
        strBld.Append(category);
      }
      wordFreq.Category = strBld.ToString();
      if (wordFreq.Category.Length == 0 && parseProj.ChopTable.StringIsChopperNumber(word))
        wordFreq.Category = "NUM";
    }

    #endregion
  }
}
