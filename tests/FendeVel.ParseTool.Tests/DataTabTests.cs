/*
 * Drives the data and element analysis tabs of a freshly loaded tool. It covers column sorting,
 * element counts with category assignment and removal, filter conditions, find and find next, and
 * the chop adjustment dialog. The helpers read state back from the form's private fields. Order
 * joins the rows' original text in display order, and Element reports a word's count and category.
 * Selected lists the selected indices, and AddCondition fills in a FilterDlg condition. Each test
 * starts its own Tool and disposes it with using.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>The data and element analysis tabs: sorting, element frequencies, filters, find, chop adjustment.</summary>
    public class DataTabTests
    {
        private static Tool Started()
        {
            Tool t = new Tool();
            Workflows.NewFromTextFile(t);
            return t;
        }

        /// <summary>
        /// Joins each row's OrigData in the order Workflows.Rows returns them, giving for instance
        /// "ACME 42 INC,JOHN SMITH,MARY ANN JONES".
        /// </summary>
        private static string Order(Tool t)
        {
            List<string> values = new List<string>();
            foreach (object row in Workflows.Rows(t))
                values.Add(Priv.Get<string>(row, "OrigData"));
            return string.Join(",", values.ToArray());
        }

        /// <summary>
        /// Returns "count:category" for the first element whose Word matches, so "2:" means a count
        /// of 2 with no category. It returns null when the word is not in elementList.
        /// </summary>
        private static string Element(Tool t, string word)
        {
            foreach (object e in t.Field<IList>("elementList"))
                if (Priv.Get<string>(e, "Word") == word)
                    return Priv.Get<int>(e, "Count") + ":" + Priv.Get<string>(e, "Category");
            return null;
        }

        [Fact]
        public void P11_ColumnClicksSortTheRowsAndToggleTheDirection()
        {
            using (Tool t = Started())
            {
                Assert.Equal("ACME 42 INC,JOHN SMITH,MARY ANN JONES", Order(t));
                Priv.Call(t.Form, "dataCatListView_ColumnClick", null, new ColumnClickEventArgs(0));
                // The first click on column 0 gives the reverse of the starting order, so the
                // starting order counts as ascending on that column.
                Assert.Equal("MARY ANN JONES,JOHN SMITH,ACME 42 INC", Order(t));
                // Word count, then the value breaks the tie.
                Priv.Call(t.Form, "dataCatListView_ColumnClick", null, new ColumnClickEventArgs(1));
                Assert.Equal("JOHN SMITH,ACME 42 INC,MARY ANN JONES", Order(t));
                // A second click flips only the word count direction: the two three-word rows now
                // come first, but the tie still puts ACME before MARY, and JOHN SMITH with two
                // words comes last.
                Priv.Call(t.Form, "dataCatListView_ColumnClick", null, new ColumnClickEventArgs(1));
                Assert.Equal("ACME 42 INC,MARY ANN JONES,JOHN SMITH", Order(t));
            }
        }

        [Fact]
        public void P17_ElementAnalysisCountsWordsAndAssignsACategoryToTheSelectedWords()
        {
            using (Tool t = Started())
            {
                Assert.Equal("2:", Element(t, "JOHN"));
                // 42 is already tagged NUM before any category is assigned.
                Assert.Equal("1:NUM", Element(t, "42"));
                // Tab index 1 is the element analysis tab whose list the selections below act on.
                t.Field<TabControl>("parseToolTab").SelectedIndex = 1;
                ListView list = t.Field<ListView>("elementListView");
                IList elements = t.Field<IList>("elementList");
                // Indices are looked up by word, since the element list's order is not fixed by
                // the test.
                int john = -1, mary = -1;
                for (int i = 0; i < elements.Count; i++)
                {
                    string w = Priv.Get<string>(elements[i], "Word");
                    if (w == "JOHN") john = i;
                    if (w == "MARY") mary = i;
                }
                list.SelectedIndices.Add(john);
                list.SelectedIndices.Add(mary);
                t.Dlg.Expect<AddCategory>(d => { d.AbbrevText = "GIVEN"; d.NameText = "Given name"; });
                // Tag 0 opens the AddCategory dialog, and the new GIVEN category is assigned to
                // every selected word at once.
                Priv.Call(t.Form, "elementContextMenu_ItemClick", new ToolStripMenuItem { Tag = 0 }, System.EventArgs.Empty);
                Assert.Equal("2:GIVEN", Element(t, "JOHN"));
                Assert.Equal("1:GIVEN", Element(t, "MARY"));
                Assert.Equal("JOHN/GIVEN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));

                // Unassign from one selected word.
                elements = t.Field<IList>("elementList");
                list.SelectedIndices.Clear();
                for (int i = 0; i < elements.Count; i++)
                    if (Priv.Get<string>(elements[i], "Word") == "JOHN")
                        list.SelectedIndices.Add(i);
                // The menu item's text names the category to take off the selected words.
                Priv.Call(t.Form, "elementCatMenuItem_Click", new ToolStripMenuItem("GIVEN"), System.EventArgs.Empty);
                Assert.Equal("2:", Element(t, "JOHN"));
                Assert.Equal("JOHN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));
            }
        }

        [Fact]
        public void UnassigningAWordWhileSortedByCategoryUpdatesThatWordsRows()
        {
            using (Tool t = Started())
            {
                Grid.Select(t, "JOHN SMITH");
                Grid.Assign(t, 0, "GIVEN", "Given name");
                Grid.Select(t, "MARY ANN JONES");
                Grid.Assign(t, 0, "GIVEN");
                t.Field<TabControl>("parseToolTab").SelectedIndex = 1;
                // Sorting by column 2 reorders the element list, so JOHN's index is found after
                // the sort and not assumed from the earlier order.
                Priv.Call(t.Form, "elementListView_ColumnClick", null, new ColumnClickEventArgs(2));
                ListView list = t.Field<ListView>("elementListView");
                IList elements = t.Field<IList>("elementList");
                list.SelectedIndices.Clear();
                for (int i = 0; i < elements.Count; i++)
                    if (Priv.Get<string>(elements[i], "Word") == "JOHN")
                        list.SelectedIndices.Add(i);
                Priv.Call(t.Form, "elementCatMenuItem_Click", new ToolStripMenuItem("GIVEN"), System.EventArgs.Empty);
                Assert.Equal("JOHN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));
                // Only rows holding JOHN lose the tag; MARY keeps GIVEN.
                Assert.Equal("MARY/GIVEN ANN JONES", Workflows.Words(Workflows.Row(t, "MARY ANN JONES")));
            }
        }

        /// <summary>
        /// Setting SelectedIndex from code does not raise SelectionChangeCommitted in WinForms, so
        /// that handler is called by hand before the comparison and value are set.
        /// </summary>
        private static void AddCondition(FilterDlg d, int column, int comparison, string value)
        {
            Priv.Get<ComboBox>(d, "columnDropList").SelectedIndex = column;
            Priv.Call(d, "columnDropList_SelectionChangeCommitted", d, System.EventArgs.Empty);
            Priv.Get<ComboBox>(d, "comparisonDropList").SelectedIndex = comparison;
            Priv.Get<TextBox>(d, "valueText").Text = value;
            Priv.Click(d, "addCondButton_Click");
        }

        [Fact]
        public void P18_AFilterShowsOnlyMatchingRowsUntilItIsCancelled()
        {
            using (Tool t = Started())
            {
                ListView list = t.Field<ListView>("dataCatListView");
                // One condition on column 0 with the comparison at index 4 and the value SMITH,
                // which leaves only the JOHN SMITH row.
                t.Dlg.Expect<FilterDlg>(d => { AddCondition(d, 0, 4, "SMITH"); Priv.Click(d, "okButton_Click"); });
                t.Click("dataFilterListMenuItem_Click");
                Assert.Equal(1, list.VirtualListSize);
                // dataFilterIndices maps each visible position to an index into the full row list.
                Assert.Equal("JOHN SMITH", Priv.Get<string>(Workflows.Rows(t)[t.Field<List<int>>("dataFilterIndices")[0]], "OrigData"));

                // Word count greater than 2 (numeric column).
                t.Dlg.Expect<FilterDlg>(d =>
                {
                    // The conditions list is emptied first so only the new word count condition
                    // applies.
                    Priv.Get<ListBox>(d, "conditionList").Items.Clear();
                    AddCondition(d, 1, 2, "2");
                    Priv.Click(d, "okButton_Click");
                });
                t.Click("dataFilterListMenuItem_Click");
                // Only the two three-word rows pass; JOHN SMITH has two words.
                Assert.Equal(2, list.VirtualListSize);

                t.Click("dataCancelFilterMenuItem_Click");
                Assert.Equal(3, list.VirtualListSize);
                // Cancelling shows all three rows again and clears the stored conditions.
                Assert.Empty(t.Field<List<ConditionInfo>>("dataFilterConditions"));
            }
        }

        [Fact]
        public void P19_FindSelectsTheNextRowHoldingTheTextAndFindNextContinues()
        {
            using (Tool t = Started())
            {
                ListView list = t.Field<ListView>("dataCatListView");
                // The data is upper case, yet the lower-case n finds rows 0, 1 and 2 in turn,
                // since each row holds an N. A fourth search finds nothing more and shows a
                // message.
                t.Dlg.Expect<FindStringDlg>(d => { d.SearchText = "n"; d.SearchFromTop = true; });
                t.Click("searchFindMenuItem_Click");
                Assert.Equal(new[] { 0 }, Selected(list));
                t.Click("searchFindNextMenuItem_Click");
                Assert.Equal(new[] { 1 }, Selected(list));
                t.Click("searchFindNextMenuItem_Click");
                Assert.Equal(new[] { 2 }, Selected(list));
                t.Click("searchFindNextMenuItem_Click");
                Assert.NotEmpty(t.Dlg.Messages);
            }
        }

        /// <summary>
        /// Copies the ListView's selected indices into an array for comparison.
        /// </summary>
        private static int[] Selected(ListView list)
        {
            List<int> s = new List<int>();
            foreach (int i in list.SelectedIndices)
                s.Add(i);
            return s.ToArray();
        }

        [Fact]
        public void P16_MakingADigitChopAfterRechopsTheData()
        {
            using (Tool t = Started())
            {
                DataGridView grid = Grid.Select(t, "ACME 42 INC");
                // Column 1 of the row's grid is the word 42, whose two characters fill the
                // ChopAdjust grid.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                t.Dlg.Expect<ChopAdjust>(d =>
                {
                    Assert.Equal(2, d.CharacterGrid.RowCount);
                    // Row 0 is the 4, so chopping after it splits 42 into 4 and 2 and the row goes
                    // from three words to four.
                    d.CharacterGrid.Rows[0].Cells[2].Value = "Chop after";
                    d.ApplyChanges();
                });
                t.Click("adjChopMenuItem_Click");
                Assert.StartsWith("ACME 4", Workflows.Words(Workflows.Row(t, "ACME 42 INC")));
                Assert.Equal(4, Priv.Get<IList>(Workflows.Row(t, "ACME 42 INC"), "Words").Count);
                // The adjustment rechops the data without writing a chopper file.
                Assert.False(t.Project.ChopTable.DataWritten);
            }
        }
    }
}
