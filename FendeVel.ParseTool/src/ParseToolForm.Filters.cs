/*
 * Filters, sorts, searches and menu-state logic for the form's data-categorization and
 * element-analysis lists, plus wizard page setup and a command-line entry that builds a project
 * from a profile report. Both lists are virtual list views over dataCatList and elementList. When
 * filter conditions exist, dataFilterIndices and elementFilterIndices map each visible row to its
 * position in the backing list, and the search and sort routines read rows through that mapping.
 * The comparison methods are static and read the static sort fields, so those fields must be set
 * before List.Sort is called. ApplyDataFilter, ApplyElementFilter and ProcessCommandLine finish by
 * calling SetMenuAndToolBarState so the menus match the new list contents.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Text.RegularExpressions;
using FendeVel.Platform;
using FendeVel.ParseTool.Properties;

namespace FendeVel.ParseTool
{
	public partial class ParseToolForm : Form
	{
        /// <summary>
        /// Sets RootCatRule for one data item, and only when CatCount equals the number of words;
        /// otherwise the rule stays empty. It walks from the first word's category down its
        /// ChildCategory chain to the innermost category. If that category's Abbrev equals
        /// mainDerivedCat, it joins the abbreviations of its RuleCategories with two spaces, so
        /// rule categories NUM and STREET give "NUM  STREET". The Root Category Rule filter and
        /// sort column 4 compare this string.
        /// </summary>
        private void SetRootCategoryRule(DataInfo dataInf)
        {
            // Cleared first so an item that no longer qualifies does not keep a rule from an
            // earlier call.
            dataInf.RootCatRule = "";

            if (dataInf.CatCount == dataInf.Words.Count)
            {
                // Only the first word's category is examined, and a null category there leaves the
                // rule empty.
                CategoryInfo cat = dataInf.Words[0].Category;
                if (cat == null)
                    return;

                // Descends to the innermost category; its Abbrev and RuleCategories are the ones
                // tested below.
                while (cat.ChildCategory != null)
                    cat = cat.ChildCategory;

                if (cat.Abbrev == mainDerivedCat)
                {
                    StringBuilder ruleCat = new StringBuilder();
                    foreach (CategoryInfo cat2 in cat.RuleCategories)
                    {
                        // The separator goes only between entries, so the result has no leading or
                        // trailing spaces.
                        if (ruleCat.Length > 0)
                            ruleCat.Append("  ");
                        ruleCat.Append(cat2.Abbrev);
                    }
                    dataInf.RootCatRule = ruleCat.ToString();
                }
            }
        }

        /// <summary>
        /// Rebuilds dataFilterIndices from dataFilterConditions and resizes the virtual list view
        /// to match. An item is shown only when every condition that produced a result is true, a
        /// logical AND. The text columns are compared as strings and the other columns as integers.
        /// The selection is tracked by its position in dataCatList rather than by view row, so it
        /// can be reselected at its new row after filtering. The method ends by redrawing the
        /// category grid and updating the menus.
        /// </summary>
        private void ApplyDataFilter()
        {
            // With no conditions and a view that already shows every item there is nothing to
            // recompute, so a repaint is enough.
            if(dataFilterConditions.Count == 0 && dataCatListView.VirtualListSize == dataCatList.Count)
            {
                dataCatListView.Refresh();
                return;
            }

            int selectedIndex = -1;
            int filterIndex = -1;

            if (dataCatListView.SelectedIndices.Count > 0)
            {
                // This is the view row of the first selected item. It is translated to its
                // dataCatList position when a filter mapping exists: view row 2 with
                // dataFilterIndices [4, 7, 9] becomes item 9.
                selectedIndex = dataCatListView.SelectedIndices[0];
                if (dataFilterIndices.Count > 0)
                    selectedIndex = dataFilterIndices[selectedIndex];
            }

            // Setting VirtualListSize to zero empties the view, which also drops the current
            // selection before the new size is applied.
            dataFilterIndices.Clear();
            dataCatListView.VirtualListSize = 0;

            int virtualListSize = 0;
            if (dataFilterConditions.Count > 0)
            {
                for (int i=0; i < dataCatList.Count; ++i)
                {
                    DataInfo dataInf = dataCatList[i];

                    bool match;
                    // Holds one entry per condition that could be evaluated; a condition that
                    // produces no entry takes no part in the final AND.
                    List<bool> conditionResults = new List<bool>();
                    foreach (ConditionInfo condition in dataFilterConditions)
                    {
                        // These are the two text columns. Any other column name falls through to
                        // the numeric branch.
                        if (condition.ColumnName == "Data Value" || condition.ColumnName == "Root Category Rule")
                        {
                            string strValue = "";
                            if (condition.ColumnName == "Data Value")
                                strValue = dataInf.OrigData;
                            else
                                strValue = dataInf.RootCatRule;

                            string strComp = condition.ComparisonValue;
                            // Case-insensitive comparisons uppercase both sides. Like is the
                            // exception, because uppercasing the pattern would turn escapes such
                            // as \d into \D; Like uses RegexOptions.IgnoreCase instead.
                            if (condition.MatchCase == false && condition.ComparisonType != ComparisonTypes.Like)
                            { // convert to all upper case
                                strValue = strValue.ToUpper();
                                strComp = strComp.ToUpper();
                            }

                            // Comparison types without a case in this switch, such as GreaterThan
                            // on a text column, leave match false, so such a condition excludes
                            // every item.
                            match = false;
                            switch (condition.ComparisonType)
                            {
                                case ComparisonTypes.Equals:
                                    match = (strValue == strComp);
                                    break;
                                case ComparisonTypes.NotEquals:
                                    match = (strValue != strComp);
                                    break;
                                case ComparisonTypes.BeginsWith:
                                    match = strValue.StartsWith(strComp);
                                    break;
                                case ComparisonTypes.EndsWith:
                                    match = strValue.EndsWith(strComp);
                                    break;
                                case ComparisonTypes.Contains:
                                    match = strValue.Contains(strComp);
                                    break;
                                case ComparisonTypes.Like:
                                    // Like treats the comparison value as a regular expression
                                    // that may match anywhere in the value. An invalid pattern
                                    // throws from Regex.IsMatch and counts as no match instead of
                                    // stopping the filter.
                                    try
                                    {
                                        if (condition.MatchCase)
                                            match = Regex.IsMatch(strValue, strComp);
                                        else
                                            match = Regex.IsMatch(strValue, strComp, RegexOptions.IgnoreCase);
                                    }
                                    catch (Exception)
                                    {
                                        match = false;
                                    }
                                    break;
                            }

                            conditionResults.Add(match);
                        }
                        else
                        {
                            int currentValue;

                            // Word Count and Categorized Words are computed here. Any other
                            // non-text column name reads PctComplete.
                            if (condition.ColumnName == "Word Count")
                            {
                                currentValue = dataInf.Words.Count;
                            }
                            else if (condition.ColumnName == "Categorized Words")
                            {
                                // Counts the words that have a category now, recomputed from the
                                // words rather than read from CatCount.
                                currentValue = 0;
                                foreach (DataWordInfo word in dataInf.Words)
                                {
                                    if (word.Category != null)
                                        ++currentValue;
                                }
                            }
                            else // Percent Complete
                            {
                                currentValue = dataInf.PctComplete;
                            }

                            int intCompValue;
                            // A comparison value that does not parse as an integer adds no result,
                            // so that condition excludes no item. Text-only types such as Contains
                            // have no case in the switch below, so they leave match false and
                            // exclude every item.
                            if (int.TryParse(condition.ComparisonValue, out intCompValue))
                            {
                                match = false;
                                switch (condition.ComparisonType)
                                {
                                    case ComparisonTypes.Equals:
                                        match = (currentValue == intCompValue);
                                        break;
                                    case ComparisonTypes.NotEquals:
                                        match = (currentValue != intCompValue);
                                        break;
                                    case ComparisonTypes.GreaterThan:
                                        match = (currentValue > intCompValue);
                                        break;
                                    case ComparisonTypes.GreaterThanOrEqualTo:
                                        match = (currentValue >= intCompValue);
                                        break;
                                    case ComparisonTypes.LessThan:
                                        match = (currentValue < intCompValue);
                                        break;
                                    case ComparisonTypes.LessThanOrEqualTo:
                                        match = (currentValue <= intCompValue);
                                        break;
                                }

                                conditionResults.Add(match);
                            }
                        }
                    } // foreach condition

                    // ANDs the results together. An empty list, for example when every numeric
                    // comparison value failed to parse, keeps the item.
                    match = true;
                    foreach (bool conditionResult in conditionResults)
                    {
                        if (conditionResult == false)
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match == true)
                    {
                        dataFilterIndices.Add(i);
                        // Records the new view row of the previously selected item. It is the
                        // count minus one because the item was just appended.
                        if (selectedIndex == i)
                            filterIndex = dataFilterIndices.Count - 1;
                    }
                } // foreach data item

                virtualListSize = dataFilterIndices.Count;
            }
            else // no conditions, display all data
            {
                // There are no conditions, but the view size differed from the list, so everything
                // is shown. selectedIndex already holds a dataCatList position, and that equals
                // the view row when nothing is filtered.
                virtualListSize = dataCatList.Count;
                filterIndex = selectedIndex;
            }

            dataCatListView.VirtualListSize = virtualListSize;
            // filterIndex is -1 when nothing was selected or the selected item was filtered out,
            // and then no selection is restored.
            if (filterIndex != -1)
            {
                dataCatListView.SelectedIndices.Add(filterIndex);
                dataCatListView.EnsureVisible(filterIndex);
            }

            DrawCategoryGrid();

            SetMenuAndToolBarState();
        }

        /// <summary>
        /// Uses the same scheme as ApplyDataFilter for the element-analysis list. Word and
        /// Categories are the text columns, and any other column compares Count as an integer.
        /// Unlike the data filter, it neither restores the selection nor redraws the category grid.
        /// </summary>
        private void ApplyElementFilter()
        {
            // With no conditions and a view that already shows every element, a repaint is enough.
            if (elementFilterConditions.Count == 0 && elementListView.VirtualListSize == elementList.Count)
            {
                elementListView.Refresh();
                return;
            }

            elementFilterIndices.Clear();
            // Resetting the size clears the view and its selection before the filtered size is
            // applied.
            elementListView.VirtualListSize = 0;

            int virtualListSize = 0;
            if (elementFilterConditions.Count > 0)
            {
                for (int i = 0; i < elementList.Count; ++i)
                {
                    WordFreqInfo InvAnalInfo = elementList[i];

                    bool match;
                    List<bool> conditionResults = new List<bool>();
                    foreach (ConditionInfo condition in elementFilterConditions)
                    {
                        // These are the text columns; every other column name compares the
                        // element's Count.
                        if (condition.ColumnName == "Word" || condition.ColumnName == "Categories")
                        {
                            string strValue;

                            if (condition.ColumnName == "Word")
                                strValue = InvAnalInfo.Word;
                            else
                                strValue = InvAnalInfo.Category;

                            string strComp = condition.ComparisonValue;
                            // The same case rule as the data filter applies: uppercasing for plain
                            // comparisons and IgnoreCase for Like patterns.
                            if (condition.MatchCase == false && condition.ComparisonType != ComparisonTypes.Like)
                            { // convert to all upper case
                                strValue = strValue.ToUpper();
                                strComp = strComp.ToUpper();
                            }

                            match = false;
                            switch (condition.ComparisonType)
                            {
                                case ComparisonTypes.Equals:
                                    match = (strValue == strComp);
                                    break;
                                case ComparisonTypes.NotEquals:
                                    match = (strValue != strComp);
                                    break;
                                case ComparisonTypes.BeginsWith:
                                    match = strValue.StartsWith(strComp);
                                    break;
                                case ComparisonTypes.EndsWith:
                                    match = strValue.EndsWith(strComp);
                                    break;
                                case ComparisonTypes.Contains:
                                    match = strValue.Contains(strComp);
                                    break;
                                // An invalid regular expression counts as no match for this
                                // element.
                                case ComparisonTypes.Like:
                                    try
                                    {
                                        if (condition.MatchCase)
                                            match = Regex.IsMatch(strValue, strComp);
                                        else
                                            match = Regex.IsMatch(strValue, strComp, RegexOptions.IgnoreCase);
                                    }
                                    catch (Exception)
                                    {
                                        match = false;
                                    }
                                    break;
                            }

                            conditionResults.Add(match);
                        }
                        else
                        {
                            int intCompValue;

                            // A comparison value that is not an integer adds no result, so that
                            // condition does not narrow the list.
                            if (int.TryParse(condition.ComparisonValue, out intCompValue))
                            {
                                match = false;
                                switch (condition.ComparisonType)
                                {
                                    case ComparisonTypes.Equals:
                                        match = (InvAnalInfo.Count == intCompValue);
                                        break;
                                    case ComparisonTypes.NotEquals:
                                        match = (InvAnalInfo.Count != intCompValue);
                                        break;
                                    case ComparisonTypes.GreaterThan:
                                        match = (InvAnalInfo.Count > intCompValue);
                                        break;
                                    case ComparisonTypes.GreaterThanOrEqualTo:
                                        match = (InvAnalInfo.Count >= intCompValue);
                                        break;
                                    case ComparisonTypes.LessThan:
                                        match = (InvAnalInfo.Count < intCompValue);
                                        break;
                                    case ComparisonTypes.LessThanOrEqualTo:
                                        match = (InvAnalInfo.Count <= intCompValue);
                                        break;
                                }

                                conditionResults.Add(match);
                            }
                        }
                    } // foreach condition

                    // The element is kept only when every collected result is true, and also when
                    // none were collected.
                    match = true;
                    foreach (bool conditionResult in conditionResults)
                    {
                        if (conditionResult == false)
                        {
                            match = false;
                            break;
                        }
                    }

                    if (match == true)
                        elementFilterIndices.Add(i);
                } // foreach element

                virtualListSize = elementFilterIndices.Count;
            }
            else // no conditions, display all elements
            {
                // Without conditions every element is shown, and elementFilterIndices stays empty.
                virtualListSize = elementList.Count;
            }

            elementListView.VirtualListSize = virtualListSize;

            SetMenuAndToolBarState();
        }

        /// <summary>
        /// Creates the seven data-source wizard pages and gives each one the shared WizardInfo, so
        /// choices made on one page are visible to the others. The source-selection, SQL query,
        /// data set and data set query pages also receive archEngine, and the profile-report page
        /// receives blueFusionHelper. The two file pages receive neither.
        /// </summary>
        private void AddDataSourcePages(WizardMainForm wizMainFrm, WizardInfo wizInf)
        {
            WizardDataSourcePage dataSourcePage = new WizardDataSourcePage();
            WizardSQLQueryPage sqlQueryPage = new WizardSQLQueryPage();
            WizardTextFilePage textFilePage = new WizardTextFilePage();
            WizardFixedWidthFilePage fixedWidthFilePage = new WizardFixedWidthFilePage();
            WizardDataSetPage dataSetPage = new WizardDataSetPage();
            WizardDataSetQueryPage dataSetQueryPage = new WizardDataSetQueryPage();
            WizardProfileReportPage profileReportPage = new WizardProfileReportPage();

            dataSourcePage.WizardInfo = wizInf;
            dataSourcePage.ArchEngine = archEngine;
            sqlQueryPage.WizardInfo = wizInf;
            sqlQueryPage.ArchEngine = archEngine;
            textFilePage.WizardInfo = wizInf;
            fixedWidthFilePage.WizardInfo = wizInf;
            dataSetPage.WizardInfo = wizInf;
            dataSetPage.ArchEngine = archEngine;
            dataSetQueryPage.WizardInfo = wizInf;
            dataSetQueryPage.ArchEngine = archEngine;
            profileReportPage.WizardInfo = wizInf;
            profileReportPage.BlueFusion = blueFusionHelper;

            // Pages are appended in this order. GetFrequencyDistribution later finds pages by
            // type, not by position.
            wizMainFrm.PropertyPages.Add(dataSourcePage);
            wizMainFrm.PropertyPages.Add(sqlQueryPage);
            wizMainFrm.PropertyPages.Add(textFilePage);
            wizMainFrm.PropertyPages.Add(fixedWidthFilePage);
            wizMainFrm.PropertyPages.Add(dataSetPage);
            wizMainFrm.PropertyPages.Add(dataSetQueryPage);
            wizMainFrm.PropertyPages.Add(profileReportPage);
        }

        /// <summary>
        /// Produces the value-frequency list for the field chosen in the wizard. It dispatches on
        /// wizInf.InputType to the matching archEngine.GenerateFreqDist overload or to the profile
        /// viewer. It returns the callee's success flag and passes the callee's error text back
        /// through errMsg. An InputType not listed here leaves freqDist empty and returns true.
        /// </summary>
        private bool GetFrequencyDistribution(WizardMainForm wizMainFrm, WizardInfo wizInf, List<FreqInfo> freqDist, out string errMsg)
        {
            // Cleared first so the caller's list holds only this run's results.
            freqDist.Clear();
            errMsg = "";
            bool retVal = true;

            WizardInputFieldPage inputFieldPage = null;
            WizardTextFilePage textFilePage = null;
            WizardFixedWidthFilePage fixedWidthFilePage = null;

            // Locates the pages by type, and if two pages share a type, the later one in
            // PropertyPages wins. Every branch below reads the field from the input-field page, so
            // that page must be present in the wizard.
            foreach (UserControl page in wizMainFrm.PropertyPages)
            {
                if (page is WizardInputFieldPage)
                    inputFieldPage = (WizardInputFieldPage)page;
                else if (page is WizardTextFilePage)
                    textFilePage = (WizardTextFilePage)page;
                else if (page is WizardFixedWidthFilePage)
                    fixedWidthFilePage = (WizardFixedWidthFilePage)page;
            }

            if (wizInf.InputType == DataSourceType.Table)
            {
                // The Table and DataSet calls are identical except for the boolean argument, which
                // is false here and true for DataSet. Query and DataSetQuery differ in the same
                // way.
                retVal = archEngine.GenerateFreqDist(wizInf.DSNName, wizInf.CatalogName, wizInf.SchemaName,
                    wizInf.TableName, inputFieldPage.FieldName, wizInf.ConnectString, false, freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.Query)
            {
                retVal = archEngine.GenerateFreqDist(wizInf.DSNName, wizInf.ConnectString, wizInf.SQLQuery,
                    inputFieldPage.FieldName, false, freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.TextFile)
            {
                // File sources take their parsing settings, such as delimiter, skip rows and
                // encoding, from the file page itself rather than from WizardInfo.
                retVal = archEngine.GenerateFreqDist(textFilePage.FileName, wizInf.FieldInfo, textFilePage.Delimiter,
                    textFilePage.TextQualifier, textFilePage.SkipRows, textFilePage.PreserveWhitespace,
                    textFilePage.MaxOutput, textFilePage.UseBOM, textFilePage.Encoding, inputFieldPage.FieldName,
                    freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.FixedWidthFile)
            {
                retVal = archEngine.GenerateFreqDist(fixedWidthFilePage.FileName, wizInf.FieldInfo,
                    fixedWidthFilePage.RecordLength, fixedWidthFilePage.SkipRows, fixedWidthFilePage.MaxOutput,
                    fixedWidthFilePage.Truncate, fixedWidthFilePage.UseBOM, fixedWidthFilePage.Encoding,
                    inputFieldPage.FieldName, freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.DataSet)
            {
                retVal = archEngine.GenerateFreqDist(wizInf.DSNName, wizInf.CatalogName, wizInf.SchemaName,
                    wizInf.TableName, inputFieldPage.FieldName, wizInf.ConnectString, true, freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.DataSetQuery)
            {
                retVal = archEngine.GenerateFreqDist(wizInf.DSNName, wizInf.ConnectString, wizInf.SQLQuery,
                    inputFieldPage.FieldName, true, freqDist, ref errMsg);
            }
            else if (wizInf.InputType == DataSourceType.ProfileReport)
            {
                // A profile report identifies the field by FieldID rather than FieldName.
                retVal = wizInf.ProfView.GetFrequencyDistribution(inputFieldPage.FieldID, freqDist, ref errMsg);
            }

            return retVal;
        }

        /// <summary>
        /// Shows or hides a top-level menu together with its drop-down items. Items are enabled
        /// before the menu becomes visible and disabled after it is hidden, so a hidden menu's
        /// items are not left enabled. Because showing a menu enables all its items, callers that
        /// need finer item states must set them after this call.
        /// </summary>
        private void DisplayMainMenuItem(ToolStripMenuItem menuItem, bool display)
        {
            if(display == true)
            {
                foreach (object item in menuItem.DropDownItems)
                {
                    ToolStripItem menuSubItem = (ToolStripItem)item;
                    menuSubItem.Enabled = true;
                }
                
                menuItem.Visible = true;
            }
            else
            {
                menuItem.Visible = false;

                foreach (object item in menuItem.DropDownItems)
                {
                    ToolStripItem menuSubItem = (ToolStripItem)item;
                    menuSubItem.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Brings the menus and toolbar in line with the selected tab: tab 0 is data
        /// categorization, 1 element analysis, 2 the chopping table, 3 the regex library, 4
        /// grammars and 5 vocabularies. The shared search, option and font items are first
        /// disabled, and only the block for the active tab enables them again. Each tab's Edit menu
        /// is shown only while that tab is active.
        /// </summary>
        private void SetMenuAndToolBarState()
        {
            searchFindMenuItem.Enabled = false;
            searchFindNextMenuItem.Enabled = false;
            searchGoToMenuItem.Enabled = false;
            optionsImpSepMenuItem.Enabled = false;
            disableChopTableToolStripMenuItem.Enabled = false;
            disableChopRulesToolStripMenuItem.Enabled = false;
            growFontToolStripButton.Enabled = false;
            shrinkFontToolStripButton.Enabled = false;

            // Tabs 0 and 1 share dataEditMenuItem, and the block for whichever of the two is
            // active then sets its filter items.
            if (parseToolTab.SelectedIndex == 0 || parseToolTab.SelectedIndex == 1)
                DisplayMainMenuItem(dataEditMenuItem, true);
            else
                DisplayMainMenuItem(dataEditMenuItem, false);

            //// Data Cat & Element Analysis
            if(parseToolTab.SelectedIndex == 0)
            {
                // Find needs visible rows, and Find Next also needs an earlier search string.
                if (dataCatListView.VirtualListSize > 0)
                {
                    searchFindMenuItem.Enabled = true;
                    if (findStringDC.Length > 0)
                        searchFindNextMenuItem.Enabled = true;
                }

                // Filter is offered whenever there is data, even if the current filter hides every
                // row. Cancel Filter is offered only when conditions exist.
                if (dataCatList.Count > 0)
                {
                    dataFilterListMenuItem.Enabled = true;
                    if (dataFilterConditions.Count > 0)
                        dataCancelFilterMenuItem.Enabled = true;
                    else
                        dataCancelFilterMenuItem.Enabled = false;
                }
                else
                {
                    dataFilterListMenuItem.Enabled = false;
                    dataCancelFilterMenuItem.Enabled = false;
                }
            }

            if(parseToolTab.SelectedIndex == 1)
            {
                if (elementListView.VirtualListSize > 0)
                {
                    searchFindMenuItem.Enabled = true;
                    if (findStringEA.Length > 0)
                        searchFindNextMenuItem.Enabled = true;
                }

                if (elementList.Count > 0)
                {
                    dataFilterListMenuItem.Enabled = true;
                    if (elementFilterConditions.Count > 0)
                        dataCancelFilterMenuItem.Enabled = true;
                    else
                        dataCancelFilterMenuItem.Enabled = false;
                }
                else
                {
                    dataFilterListMenuItem.Enabled = false;
                    dataCancelFilterMenuItem.Enabled = false;
                }
            }

            ///// Chopping Table
            if (parseToolTab.SelectedIndex == 2)
            {
                // Without a project the method returns here, before the blocks for tabs 3 to 5
                // run.
                if (parseProj == null)
                    return;

                DisplayMainMenuItem(chopEditMenuItem, true);
            
                // These repeat the resets at the top of the method. They are enabled below only
                // when the chopping table's file is open.
                searchGoToMenuItem.Enabled = false;
                optionsImpSepMenuItem.Enabled = false;
                disableChopTableToolStripMenuItem.Enabled = false;
                disableChopRulesToolStripMenuItem.Enabled = false;

                if (parseProj.ChopTable.FileIsOpen)
                {
                    searchFindMenuItem.Enabled = true;
                    if (parseProj.ChopTable.SearchString.Length > 0)
                        searchFindNextMenuItem.Enabled = true;
                
                    searchGoToMenuItem.Enabled = true;
                    optionsImpSepMenuItem.Enabled = true;
                    disableChopTableToolStripMenuItem.Enabled = true;
                    disableChopRulesToolStripMenuItem.Enabled = true;
                }

                // The chopping table's font buttons and sub-tabs set their own state after the
                // Edit menu is shown.
                parseProj.ChopTable.SetFontButtonState();
                SetEnableStateChopTabs();
            }
            else
            {
                DisplayMainMenuItem(chopEditMenuItem, false);
            }

            ///// Regular Expression Lib
            if (parseToolTab.SelectedIndex == 3)
            {
                if (parseProj == null)
                    return;

                DisplayMainMenuItem(regexlibEditMenuItem, true);
                // The regex library adjusts its Edit items after DisplayMainMenuItem has enabled
                // all of them, so the order of these two calls matters.
                parseProj.Regexlib.SetEditMenuState();
            }
            else
            {
                DisplayMainMenuItem(regexlibEditMenuItem, false);
            }

            ////// Grammars
            if (parseToolTab.SelectedIndex == 4)
            {
                if (parseProj == null)
                    return;

                DisplayMainMenuItem(grammarEditMenuItem, true);
                // The grammar editor narrows its Edit items after they have all been enabled by
                // the call above.
                parseProj.Grammar.SetEditMenuState();
            }
            else
            {
                DisplayMainMenuItem(grammarEditMenuItem, false);
            }

            ////// Vocabularies
            if (parseToolTab.SelectedIndex == 5)
            {
                if (parseProj == null)
                    return;

                // Find depends on the vocabulary list having items. Find Next depends only on a
                // stored search string and otherwise keeps the disabled state set at the top.
                if (listViewVocabs.Items.Count > 0)
                    searchFindMenuItem.Enabled = true;
                else
                    searchFindMenuItem.Enabled = false;

                if (parseProj.Vocabulary.SearchString.Length > 0)
                    searchFindNextMenuItem.Enabled = true;

                DisplayMainMenuItem(vocabEditMenuItem, true);
                // As with the other editors, the vocabulary sets its own item states only after
                // the menu and all its items are enabled.
                parseProj.Vocabulary.SetEditMenuState();
            }
            else
            {
                DisplayMainMenuItem(vocabEditMenuItem, false);
            }
        }

        /// <summary>
        /// Marks the project as having unsaved changes by enabling both save commands.
        /// </summary>
        private void SetDataChanged()
        {
            saveProjectMenuItem.Enabled = true;
            saveProjectToolStripButton.Enabled = true;
        }

        /// <summary>
        /// Searches the view rows from start to the end without wrapping, and selects the first row
        /// whose OrigData matches findStringDC. Each row is mapped through dataFilterIndices while
        /// a filter is active. With matchWholeDC the whole value must equal the search text;
        /// otherwise the text may appear anywhere in it. When matchCaseDC is false, case is ignored
        /// by uppercasing both sides.
        /// </summary>
        private void FindDataCategorizationString(int start)
        {
            this.Cursor = Cursors.WaitCursor;

            string strFindString = findStringDC;
            if (matchCaseDC == false)
                strFindString = strFindString.ToUpper();

            int index = -1;
            for (int i = start; i < dataCatListView.VirtualListSize; ++i)
            {
                int dataIndex;
                if (dataFilterConditions.Count > 0)
                    dataIndex = dataFilterIndices[i];
                else
                    dataIndex = i;

                bool match = false;
                string dataValue = dataCatList[dataIndex].OrigData;
                if (matchCaseDC == false)
                    dataValue = dataValue.ToUpper();

                // A value shorter than the search text cannot contain it, so it is skipped.
                if (dataValue.Length >= findStringDC.Length)
                {
                    if (matchWholeDC == true)
                    {
                        match = dataValue.Equals(strFindString);
                    }
                    else
                    {
                        match = dataValue.Contains(strFindString);
                    }

                    if (match == true)
                    {
                        index = i;
                        break;
                    }
                }
            }

            this.Cursor = Cursors.Default;
            // When nothing is found, a message is shown and the current selection is left
            // unchanged.
            if (index == -1)
                MessageBox.Show("Text not found", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                // The selection is cleared first so the found row becomes the only selected row.
                dataCatListView.SelectedIndices.Clear();
                dataCatListView.SelectedIndices.Add(index);
                dataCatListView.EnsureVisible(index);
            }
        }

        /// <summary>
        /// Works like FindDataCategorizationString but over words, and it always ignores case under
        /// the current culture. With matchWholeEA the whole word must equal findStringEA; otherwise
        /// only a prefix of the same length is compared. For example, "ST" matches "STREET" but not
        /// "EAST".
        /// </summary>
        private void FindElementAnalysisString(int start)
        {
            this.Cursor = Cursors.WaitCursor;

            int index = -1;
            for (int i = start; i < elementListView.VirtualListSize; ++i)
            {
                int listIndex;
                if (elementFilterConditions.Count > 0)
                    listIndex = elementFilterIndices[i];
                else
                    listIndex = i;

                // The length check keeps Substring from throwing on words shorter than the search
                // text.
                if (elementList[listIndex].Word.Length >= findStringEA.Length)
                {
                    string word;
                    if(matchWholeEA == true)
                        word = elementList[listIndex].Word;
                    else
                        word = elementList[listIndex].Word.Substring(0, findStringEA.Length);

                    if (word.Equals(findStringEA, StringComparison.CurrentCultureIgnoreCase))
                    {
                        index = i;
                        break;
                    }
                }
            }

            this.Cursor = Cursors.Default;
            if (index == -1)
                MessageBox.Show("Word not found", Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                elementListView.SelectedIndices.Clear();
                elementListView.SelectedIndices.Add(index);
                elementListView.EnsureVisible(index);
            }
        }

        /// <summary>
        /// The comparison used to sort dataCatList, driven by the static dataSortCol and
        /// dataSortDir. Columns 0 and 4 compare OrigData and RootCatRule as strings, and columns 1,
        /// 2 and 3 compare word count, CatCount and PctComplete as integers. A dataSortDir of 0
        /// sorts ascending, and any other value sorts descending. Any other column leaves both
        /// values at zero, so the items fall through to the tie-breaker.
        /// </summary>
        private static int DataComparison(DataInfo x, DataInfo y)
        {
            int result = 0;

            if (dataSortCol == 0 || dataSortCol == 4)
            {
                string strX, strY;
                if (dataSortCol == 0)
                {
                    strX = x.OrigData;
                    strY = y.OrigData;
                }
                else
                {
                    strX = x.RootCatRule;
                    strY = y.RootCatRule;
                }

                // String.CompareTo uses the current culture, and swapping the operands reverses
                // the order.
                if (dataSortDir == 0)
                    result = strX.CompareTo(strY);
                else
                    result = strY.CompareTo(strX);
            }
            else
            {
                int xVal = 0, yVal = 0;
                if (dataSortCol == 1)
                {
                    xVal = x.Words.Count;
                    yVal = y.Words.Count;
                }
                else if (dataSortCol == 2)
                {
                    xVal = x.CatCount;
                    yVal = y.CatCount;
                }
                else if (dataSortCol == 3)
                {
                    xVal = x.PctComplete;
                    yVal = y.PctComplete;
                }

                // Returns -1, 0 or 1 from explicit comparisons; the descending branch swaps the
                // roles of x and y.
                if (dataSortDir == 0)
                {
                    if (xVal > yVal)
                        result = 1;
                    else if (xVal < yVal)
                        result = -1;
                    else
                        result = 0;
                }
                else
                {
                    if (yVal > xVal)
                        result = 1;
                    else if (yVal < xVal)
                        result = -1;
                    else
                        result = 0;
                }
            }

            // Ties on any column except 0 are broken by OrigData in ascending order, whatever
            // dataSortDir is. For example, two items both at 50 percent appear as "A1" before "B2"
            // in either direction.
            if (result == 0 && dataSortCol != 0)
                result = x.OrigData.CompareTo(y.OrigData);

            return result;
        }

        /// <summary>
        /// The comparison used to sort elementList, driven by elementSortCol and elementSortDir.
        /// Column 0 compares Word, column 1 compares Count as an integer, and any other column
        /// compares the Category text. Ties on columns other than Word are broken by Word in
        /// ascending order, whatever the direction.
        /// </summary>
        private static int ElementComparison(WordFreqInfo x, WordFreqInfo y)
        {
            int result = 0;

            if (elementSortCol == 0)
            {
                if (elementSortDir == 0)
                    result = x.Word.CompareTo(y.Word);
                else
                    result = y.Word.CompareTo(x.Word);
            }
            else if (elementSortCol == 1)
            {
                if (elementSortDir == 0)
                {
                    if (x.Count > y.Count)
                        result = 1;
                    else if (x.Count < y.Count)
                        result = -1;
                    else
                        result = 0;
                }
                else
                {
                    if (y.Count > x.Count)
                        result = 1;
                    else if (y.Count < x.Count)
                        result = -1;
                    else
                        result = 0;
                }
            }
            else
            {
                if (elementSortDir == 0)
                    result = x.Category.CompareTo(y.Category);
                else
                    result = y.Category.CompareTo(x.Category);
            }

            if (result == 0 && elementSortCol != 0)
                result = x.Word.CompareTo(y.Word);

            return result;
        }

        /// <summary>
        /// Turns off item tooltips on every drop-down under the given items, recursing into nested
        /// submenus. Items that are not menu items, such as separators, are skipped.
        /// </summary>
        private void FixMenuItemToolTipFlag(ToolStripItemCollection menuItems)
        {
            foreach (object item in menuItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.DropDown.ShowItemToolTips = false;

                    if(menuItem.DropDownItems.Count > 0)
                        FixMenuItemToolTipFlag(menuItem.DropDownItems);
                }
            }
        }

        /// <summary>
        /// Shows a filter icon and an item count for tabs 0, 1 and 5, and clears both on the other
        /// tabs or when no project is open. The filtered counts come from the index lists, so they
        /// reflect the last ApplyDataFilter or ApplyElementFilter run.
        /// </summary>
        private void UpdateStatusBar()
        {
            if(parseProj == null || parseProj.ProjectIsOpen == false)
            {
                filterIconStatusLabel.Image = null;
                itemCountStatusLabel.Text = "";
                return;
            }
            
            if(parseToolTab.SelectedIndex == 0)
            {
                if(dataFilterConditions.Count > 0)
                {
                    filterIconStatusLabel.Image = Resources.filter;
                    itemCountStatusLabel.Text = String.Format("Filtered data values: {0}", dataFilterIndices.Count);
                }
                else
                {
                    filterIconStatusLabel.Image = null;
                    itemCountStatusLabel.Text = String.Format("Number of data values: {0}", dataCatList.Count);
                }
            }
            else if (parseToolTab.SelectedIndex == 1)
            {
                if(elementFilterConditions.Count > 0)
                {
                    filterIconStatusLabel.Image = Resources.filter;
                    itemCountStatusLabel.Text = String.Format("Filtered words: {0}", elementFilterIndices.Count);
                }
                else
                {
                    filterIconStatusLabel.Image = null;
                    itemCountStatusLabel.Text = String.Format("Number of words: {0}", elementList.Count);
                }
            }
            else if (parseToolTab.SelectedIndex == 5)
            {
                if(parseProj.Vocabulary.Filtered)
                {
                    filterIconStatusLabel.Image = Resources.filter;
                    itemCountStatusLabel.Text = String.Format("Filtered words: {0}", parseProj.Vocabulary.FilteredWordCount);
                }
                else
                {
                    filterIconStatusLabel.Image = null;
                    itemCountStatusLabel.Text = String.Format("Number of words: {0}", parseProj.Vocabulary.WordCount);
                }
            }
            else
            {
                filterIconStatusLabel.Image = null;
                itemCountStatusLabel.Text = "";
            }
        }

        /// <summary>
        /// Builds a new project from a profile report when the program starts with options. Options
        /// are read as flag and value pairs, and the flags match regardless of case. Seven options
        /// are required, and -A must be OPEN and -T must be REPORT; otherwise the method returns
        /// silently. The values are uppercased first, so "-A open -T report -F x -REPORTPATH y -I 3
        /// -CATNAME addr -CATDESC Address" is accepted.
        /// </summary>
        private void ProcessCommandLine()
        {
            // Profile Report command arguments
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so fewer than two entries means no options were given.
            if (args.Length < 2)
                return;

            int index = 1;
            int column = -1;
            string action = "";
            string output = "";
            string outputFile = "";
            string reportPath = "";
            string catName = "";
            string catDesc = "";
            // The loop stops before the last argument, so a flag in the last position has no value
            // and is ignored. An unrecognized argument is skipped on its own, and each value that
            // is read advances index past it.
            for (; index < (args.Length - 1); ++index)
            {
                if (args[index].Equals("-A", StringComparison.CurrentCultureIgnoreCase))
                {
                    action = args[index + 1].ToUpper();
                    ++index;
                }
                else if (args[index].Equals("-T", StringComparison.CurrentCultureIgnoreCase))
                {
                    output = args[index + 1].ToUpper();
                    ++index;
                }
                else if (args[index].Equals("-F", StringComparison.CurrentCultureIgnoreCase))
                {
                    outputFile = args[index + 1];
                    ++index;
                }
                else if (args[index].Equals("-REPORTPATH", StringComparison.CurrentCultureIgnoreCase))
                {
                    reportPath = args[index + 1];
                    ++index;
                }
                else if (args[index].Equals("-I", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A non-numeric -I value leaves column at -1, which stops processing below.
                    if(!int.TryParse(args[index + 1], out column))
                        column = -1;
                    ++index;
                }
                else if (args[index].Equals("-CATNAME", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The category name is uppercased, while the description is kept as typed.
                    catName = args[index + 1].ToUpper();
                    ++index;
                }
                else if (args[index].Equals("-CATDESC", StringComparison.CurrentCultureIgnoreCase))
                {
                    catDesc = args[index + 1];
                    ++index;
                }
            }

            if (action != "OPEN")
                return;

            if (output != "REPORT")
                return;

            if (outputFile.Length == 0)
                return;

            if (reportPath.Length == 0)
                return;

            if (column == -1)
                return;

            if (catName.Length == 0)
                return;

            if (catDesc.Length == 0)
                return;

            this.Cursor = Cursors.WaitCursor;
            string errMsg;
            ProfileViewer profViewer = new ProfileViewer();
            if(profViewer.LoadReport(outputFile, reportPath, out errMsg) == false)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error occurred while loading the Profile report:\n\n" + errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            List<FreqInfo> freqDist = new List<FreqInfo>();
            // Reads the value counts for the column given by -I from the loaded report.
            if(profViewer.GetFrequencyDistribution(column, freqDist, ref errMsg) == false)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error occurred while getting frequency distribution:\n\n" + errMsg, Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                profViewer.Close();
                return;
            }

            profViewer.Close();

            // If a new project cannot be started, the method stops with the cursor restored and
            // nothing loaded.
            if(parseProj.NewProject() == false)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            // The category is added to both the grammar and the vocabulary. It also becomes
            // mainDerivedCat, the category that SetRootCategoryRule looks for, and the project's
            // SoughtCategory.
            parseProj.Grammar.AddCategory(catName, catDesc, true);
            parseProj.Vocabulary.AddCategory(catName, catDesc);
            mainDerivedCat = catName;
            parseProj.SoughtCategory = mainDerivedCat;

            foreach (FreqInfo freqInfo in freqDist)
            {
                // Values are trimmed, and blank ones are dropped.
                string data = freqInfo.value.Trim();
                if (data.Length == 0)
                    continue;

                DataInfo dataInf = new DataInfo();
                dataInf.OrigData = data;
                dataInf.FreqCount = freqInfo.count;
                InitializeItemWords(dataInf);

                // Each word that the chopping table recognizes as a number gets a new NUM
                // category. index is reused here because the argument loop has finished.
                int categoryCount = 0;
                for (index = 0; index < dataInf.Words.Count; ++index)
                {
                    if (parseProj.ChopTable.StringIsChopperNumber(dataInf.Words[index].Word))
                    {
                        CategoryInfo cat = new CategoryInfo();
                        cat.Abbrev = "NUM";
                        dataInf.Words[index].Category = cat;
                        ++categoryCount;
                    }
                }

                if (categoryCount > 0)
                {
                    dataInf.CatCount = categoryCount;
                    // Gives the percent of words categorized, truncated, so 2 of 3 words gives 66.
                    // Items without number words keep their default CatCount and PctComplete.
                    dataInf.PctComplete = (int)(((double)categoryCount / (double)dataInf.Words.Count) * 100.0);
                }

                dataCatList.Add(dataInf);
            }

            // Sorts by data value in ascending order before the view is sized. keepSelection is
            // false because nothing is selected yet.
            dataSortCol = 0;
            dataSortDir = 0;
            SortDataCatList(false);
            dataCatListView.VirtualListSize = dataCatList.Count;

            // Column 1 with direction 1 orders elements by count, highest first, in
            // ElementComparison. These are set before FillElementAnalysisList runs.
            elementSortCol = 1;
            elementSortDir = 1;
            FillElementAnalysisList();

            // Element-list words recognized as numbers get the category text NUM, matching the
            // per-item tagging above.
            foreach (WordFreqInfo word in elementList)
            {
                if (parseProj.ChopTable.StringIsChopperNumber(word.Word))
                    word.Category = "NUM";
            }

            this.Cursor = Cursors.Default;
            unicodeBlocks.Enabled = true;
            SetMenuAndToolBarState();
            UpdateStatusBar();
            SetDataChanged();
            saveProjectAsMenuItem.Enabled = true;
        }

        /// <summary>
        /// Sorts dataCatList with DataComparison. When keepSelection is true, it reselects the
        /// earlier item by value: the selected row's displayed text is saved before sorting, and
        /// afterwards the view rows are searched for the first item whose OrigData equals it. With
        /// duplicate values, the first matching row is the one selected. Fewer than two items need
        /// no sorting.
        /// </summary>
        private void SortDataCatList(bool keepSelection)
        {
            if (dataCatList.Count < 2)
                return;

            string origData = "";
            if (keepSelection == true && dataCatListView.SelectedIndices.Count > 0)
            {
                int selId = dataCatListView.SelectedIndices[0];
                origData = dataCatListView.Items[selId].Text;
                // The selection is cleared so the old row index does not stay selected on whatever
                // item moves into that row.
                dataCatListView.SelectedIndices.Clear();
            }

            Comparison<DataInfo> sorter = new Comparison<DataInfo>(ParseToolForm.DataComparison);
            dataCatList.Sort(sorter);

            if (keepSelection == true && origData.Length > 0)
            {
                for (int i = 0; i < dataCatListView.VirtualListSize; ++i)
                {
                    int dataIndex;
                    // Rows are mapped through dataFilterIndices while a filter is active, the same
                    // way the view shows them.
                    if (dataFilterConditions.Count > 0)
                        dataIndex = dataFilterIndices[i];
                    else
                        dataIndex = i;

                    if (dataCatList[dataIndex].OrigData == origData)
                    {
                        dataCatListView.Items[i].Selected = true;
                        dataCatListView.Items[i].Focused = true;
                        dataCatListView.EnsureVisible(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Works like SortDataCatList for the element list, matching the saved row text against
        /// each Word.
        /// </summary>
        private void SortElementList(bool keepSelection)
        {
            if (elementList.Count < 2)
                return;

            string word = "";
            if (keepSelection == true && elementListView.SelectedIndices.Count > 0)
            {
                int selId = elementListView.SelectedIndices[0];
                word = elementListView.Items[selId].Text;
                elementListView.SelectedIndices.Clear();
            }

            Comparison<WordFreqInfo> sorter = new Comparison<WordFreqInfo>(ParseToolForm.ElementComparison);
            elementList.Sort(sorter);

            if (keepSelection == true && word.Length > 0)
            {
                for (int i = 0; i < elementListView.VirtualListSize; ++i)
                {
                    int elemIndex;
                    if (elementFilterConditions.Count > 0)
                        elemIndex = elementFilterIndices[i];
                    else
                        elemIndex = i;

                    if (elementList[elemIndex].Word == word)
                    {
                        elementListView.Items[i].Selected = true;
                        elementListView.Items[i].Focused = true;
                        elementListView.EnsureVisible(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, when disposing
        /// is true, and then lets the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
