/*
 * Starts new projects through the wizard from other sources: a table and a query on the ODBC DSN
 * ProgramTest, and a fixed-width file. Then it checks each row's value and frequency. NewFrom
 * answers the whole wizard inside one WizardMainForm expectation: it fills the start page with
 * CITY, picks the input-type radio button, and hands the next page to the test's callback. The DSN
 * tests need ProgramTest to expose a public.customers table with city and name columns.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>The wizard's other sources: a table and a query of an ODBC DSN (ProgramTest), a fixed-width file.</summary>
    public class SourceTests
    {
        /// <summary>
        /// With noInputFirst, GoNext is tried before any input type is chosen and must stay on the
        /// page. The resulting message is checked after the wizard closes.
        /// </summary>
        private static void NewFrom(Tool t, string inputButton, Action<WizardMainForm> source, bool noInputFirst = false)
        {
            t.Dlg.Expect<WizardMainForm>(w =>
            {
                WizardStartPage start = (WizardStartPage)w.PropertyPages[0];
                start.CategoryAbbrev = "CITY";
                start.CategoryName = "City";
                Assert.True(w.GoNext());
                // No input type chosen: the page stays.
                if (noInputFirst)
                    Assert.False(w.GoNext());
                Priv.Get<RadioButton>(w.PropertyPages[1], inputButton).Checked = true;
                Assert.True(w.GoNext());
                source(w);
            });
            t.Click("newProject_Click");
            Assert.Empty(t.Dlg.Unexpected);
            if (noInputFirst)
                Assert.Contains("This input type has not been implemented", t.Dlg.Messages);
        }

        /// <summary>
        /// Formats the rows as "OrigData=FreqCount" joined by commas, for example
        /// "BOSTON=2,DENVER=1".
        /// </summary>
        private static string Counts(Tool t)
        {
            System.Collections.Generic.List<string> s = new System.Collections.Generic.List<string>();
            foreach (object row in Workflows.Rows(t))
                s.Add(Priv.Get<string>(row, "OrigData") + "=" + Priv.Get<int>(row, "FreqCount"));
            return string.Join(",", s.ToArray());
        }

        /// <summary>
        /// Looks only at the direct children of the given collection and returns the first exact
        /// text match or null.
        /// </summary>
        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
                if (n.Text == text)
                    return n;
            return null;
        }

        [Fact]
        public void P39_P45_P47_ATableColumnOfTheDsnGivesTheValueFrequencies()
        {
            using (Tool t = new Tool())
            {
                NewFrom(t, "dataSourceButton", w =>
                {
                    UserControl page = w.PropertyPages[w.CurrentPageIndex];
                    Assert.IsType<WizardDataSourcePage>(page);
                    TreeView tree = Priv.Get<TreeView>(page, "dataSourceTree");
                    TreeNode dsn = Find(tree.Nodes[0].Nodes, "ProgramTest");
                    Assert.NotNull(dsn);
                    // Each level is expanded before its children are searched, going from DSN to
                    // schema to table.
                    dsn.Expand();
                    TreeNode schema = Find(dsn.Nodes, "public");
                    Assert.NotNull(schema);
                    schema.Expand();
                    TreeNode table = Find(schema.Nodes, "customers");
                    Assert.NotNull(table);
                    tree.SelectedNode = table;
                    Assert.True(w.GoNext());
                    Workflows.ChooseField(w, "city");
                }, true);
                // The counts are upper-cased so that the comparison ignores how the city names are
                // stored.
                Assert.Equal("BOSTON=2,DENVER=1", Counts(t).ToUpperInvariant());
            }
        }

        [Fact]
        public void P40_ASqlQueryOnTheDsnIsCheckedAndGivesTheValueFrequencies()
        {
            using (Tool t = new Tool())
            {
                NewFrom(t, "sqlQueryButton", w =>
                {
                    UserControl page = w.PropertyPages[w.CurrentPageIndex];
                    Assert.IsType<WizardSQLQueryPage>(page);
                    ComboBox list = Priv.Get<ComboBox>(page, "dataSourceList");
                    list.SelectedIndex = list.FindStringExact("ProgramTest");
                    // The handler is called directly because setting SelectedIndex in code does
                    // not raise SelectionChangeCommitted.
                    Priv.Call(page, "dataSourceList_SelectionChangeCommitted", list, EventArgs.Empty);
                    TextBox query = Priv.Get<TextBox>(page, "queryText");
                    query.Text = "SELECT nosuch FROM customers";
                    Priv.Click(page, "checkButton_Click");
                    // An unknown column fails the check; only the last recorded message is tested.
                    Assert.StartsWith("Invalid SQL statement", t.Dlg.Messages[t.Dlg.Messages.Count - 1]);
                    query.Text = "SELECT name FROM customers WHERE city = 'Boston'";
                    Priv.Click(page, "checkButton_Click");
                    Assert.True(w.GoNext());
                    Workflows.ChooseField(w, "name");
                });
                // Filtering on Boston leaves two names, each counted once.
                Assert.Equal("Ann Lee=1,Cy Diaz=1", Counts(t));
            }
        }

        [Fact]
        public void P42_AFixedWidthFieldGivesTheValueFrequencies()
        {
            // Each line is a 10-character city, a 2-letter state and a 4-digit number: 16
            // characters plus the newline, which gives the record length of 17.
            string file = TestEnv.NewFile(".txt", "BOSTON    MA0001\nDENVER    CO0002\nBOSTON    MA0003\n");
            using (Tool t = new Tool())
            {
                NewFrom(t, "fixedWidthFileButton", w =>
                {
                    UserControl page = w.PropertyPages[w.CurrentPageIndex];
                    Assert.IsType<WizardFixedWidthFilePage>(page);
                    Priv.Get<TextBox>(page, "fileTextBox").Text = file;
                    Priv.Get<TextBox>(page, "recLenTextBox").Text = "17";
                    DataGridView fields = Priv.Get<DataGridView>(page, "fieldsGrid");
                    Priv.Click(page, "addButton_Click");
                    fields.Rows[0].Cells[3].Value = "10";
                    Priv.Click(page, "addButton_Click");
                    // The second field starts right after the first: start 1 plus width 10 gives
                    // column 11.
                    Assert.Equal("11", fields.Rows[1].Cells[2].Value);
                    fields.Rows[1].Cells[3].Value = "6";
                    Assert.True(w.GoNext());
                    Workflows.ChooseField(w, "Field1");
                });
                // Field1 covers the 10 city characters, so BOSTON is counted twice and DENVER
                // once.
                Assert.Equal("BOSTON=2,DENVER=1", Counts(t));
            }
        }
    }
}
