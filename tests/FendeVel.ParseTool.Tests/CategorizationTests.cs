/*
 * Exercises the category grid of a freshly loaded tool. It assigns and removes basic categories on
 * a row's words, builds derived rules from selected cells, and adds and removes the root rule.
 * After each step it checks the row's rendered words, the grammar's categories and rules, and the
 * vocabulary. Every test builds its own Tool through Started and disposes it with using, so no
 * project state carries from one test to the next.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    public class CategorizationTests
    {
        /// <summary>
        /// Returns a new Tool already loaded with the default text file through
        /// Workflows.NewFromTextFile, ready for grid actions.
        /// </summary>
        private static Tool Started()
        {
            Tool t = new Tool();
            Workflows.NewFromTextFile(t);
            return t;
        }

        [Fact]
        public void P12_AssigningANewBasicCategoryTagsTheWordInEveryRowAndAddsItToTheVocabulary()
        {
            using (Tool t = Started())
            {
                Grid.Select(t, "JOHN SMITH");
                Grid.Assign(t, 0, "GIVEN", "Given name");
                Assert.Equal("JOHN/GIVEN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));
                Assert.Contains("GIVEN", t.Project.Grammar.Categories);
                Assert.Equal(new List<string> { "GIVEN" }, t.Project.Vocabulary.GetAllWordCategories("JOHN"));
                Grid.Select(t, "MARY ANN JONES");
                // No name is passed this time, because GIVEN already exists from the first Assign
                // in this test.
                Grid.Assign(t, 0, "GIVEN");
                Assert.Equal("MARY/GIVEN ANN JONES", Workflows.Words(Workflows.Row(t, "MARY ANN JONES")));
                // Consistent with one of the row's three words being categorized: 1 * 100 / 3
                // truncates to 33.
                Assert.Equal(33, Priv.Get<int>(Workflows.Row(t, "MARY ANN JONES"), "PctComplete"));
                // Unexpected stays empty only if no dialog or message came up that the test had
                // not set up with Expect or Answer.
                Assert.Empty(t.Dlg.Unexpected);
            }
        }

        [Fact]
        public void P13_RemovingTheCategoryLeavesTheWordUncategorized()
        {
            using (Tool t = Started())
            {
                DataGridView grid = Grid.Select(t, "JOHN SMITH");
                Grid.Assign(t, 0, "GIVEN", "Given name");
                // The remove command acts on the grid's current cell, so the current cell is moved
                // to column 0 of row 1 before the click.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                t.Click("removeCategoryMenuItem_Click");
                Assert.Equal("JOHN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));
                Assert.Empty(t.Project.Vocabulary.GetAllWordCategories("JOHN"));
            }
        }

        [Fact]
        public void P14_P15_RulesAreBuiltFromSelectedCellsThenTheRootRuleCoversTheRow()
        {
            using (Tool t = Started())
            {
                Grid.Select(t, "JOHN SMITH");
                Grid.Assign(t, 0, "GIVEN", "Given name");
                Grid.Assign(t, 1, "FAMILY", "Family name");
                // Selects columns 0 through 1 of row 1, the cells holding GIVEN and FAMILY, as the
                // body of the new rule.
                Grid.SelectCells(t, 1, 0, 1);
                // The handler checks that the dialog opens with category type 1, then names the
                // new category PERSON.
                t.Dlg.Expect<AddCategory>(d => { Assert.Equal(1, d.CategoryType); d.AbbrevText = "PERSON"; d.NameText = "Person"; });
                // The handler is called directly with a made-up menu item as sender, and Tag 0
                // takes the route that opens the AddCategory dialog set up above.
                Priv.Call(t.Form, "addDerivedCatMenuItem_Click", new ToolStripMenuItem { Tag = 0 }, System.EventArgs.Empty);
                Assert.True(t.Project.Grammar.RuleExistsForCategory("PERSON", new List<string> { "GIVEN", "FAMILY" }));

                // A rule whose first category is the category itself is refused.
                Grid.SelectCells(t, 2, 0, 1);
                // Tag 1 with menu text built by BuildCategoryAndDescription names the existing
                // PERSON category, so no dialog is expected here.
                Priv.Call(t.Form, "addDerivedCatMenuItem_Click", new ToolStripMenuItem { Tag = 1, Text = t.Project.Grammar.BuildCategoryAndDescription("PERSON") }, System.EventArgs.Empty);
                Assert.Contains("You cannot create left recursive rules", t.Dlg.Messages);

                // The grid is read again from the form field rather than reusing an earlier
                // reference before its current cell is set.
                DataGridView grid = t.Field<DataGridView>("categoryGrid");
                grid.CurrentCell = grid.Rows[2].Cells[0];
                t.Click("deriveRootCategoryMenuItem_Click");
                Assert.True(t.Project.Grammar.RuleExistsForCategory("NAME", new List<string> { "PERSON" }));
                // A non-empty RootCatRule shows the row is now covered by the root rule.
                Assert.NotEqual("", Priv.Get<string>(Workflows.Row(t, "JOHN SMITH"), "RootCatRule"));

                grid = t.Field<DataGridView>("categoryGrid");
                // The root rule is acted on from the grid's last row.
                grid.CurrentCell = grid.Rows[grid.RowCount - 1].Cells[0];
                t.Click("removeRootRuleMenuItem_Click");
                Assert.False(t.Project.Grammar.RuleExistsForCategory("NAME", new List<string> { "PERSON" }));
                Assert.Equal("", Priv.Get<string>(Workflows.Row(t, "JOHN SMITH"), "RootCatRule"));
            }
        }

        [Fact]
        public void ARuleFromASelectionWithAnUncategorizedCellIsBuiltFromTheCategorizedCells()
        {
            using (Tool t = Started())
            {
                Grid.Select(t, "JOHN SMITH");
                Grid.Assign(t, 0, "GIVEN", "Given name");
                // Row 1 columns 0 to 1 cover GIVEN and the uncategorized SMITH, yet the assertion
                // below expects a rule whose body is only GIVEN.
                Grid.SelectCells(t, 1, 0, 1);
                t.Dlg.Expect<AddCategory>(d => { d.AbbrevText = "FIRST"; d.NameText = "First"; });
                Priv.Call(t.Form, "addDerivedCatMenuItem_Click", new ToolStripMenuItem { Tag = 0 }, System.EventArgs.Empty);
                Assert.True(t.Project.Grammar.RuleExistsForCategory("FIRST", new List<string> { "GIVEN" }));
            }
        }
    }
}
