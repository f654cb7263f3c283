/*
 * Checks the rules the jobs depend on: the wizard page list, wizard navigation, the wording of
 * filter conditions, validation in the filter dialog, and element filtering on a started project.
 * A Dialogs instance is created first in each using block so that validation message boxes are
 * answered and recorded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>Rules and error paths the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TheWizardPageListTakesOnlyPropertyPagesNamesThemInOrderAndRefusesBadIndexes()
        {
            UserControlList pages = new UserControlList();
            // Null is refused with ArgumentNullException and a plain UserControl with
            // ArgumentException. Accepted pages are named wizPage1, wizPage2 and so on by
            // position, and docked Fill.
            Assert.Throws<ArgumentNullException>(() => pages.Add(null));
            Assert.Throws<ArgumentException>(() => pages.Add(new UserControl()));
            WizardInputTypePage first = new WizardInputTypePage();
            pages.Add(first);
            pages.Add(new WizardStartPage());
            Assert.Equal("wizPage1", first.Name);
            Assert.Equal("wizPage2", pages[1].Name);
            Assert.Equal(DockStyle.Fill, pages[1].Dock);
            // With two pages, index 2 is out of range. CopyTo at index 2 of a three-slot array has
            // room for only one of the two pages, so both calls throw.
            Assert.Throws<ArgumentException>(() => pages[2]);
            Assert.Throws<ArgumentException>(() => pages.CopyTo(new UserControl[3], 2));
            UserControl[] copy = new UserControl[2];
            pages.CopyTo(copy, 0);
            Assert.Same(first, copy[0]);
        }

        [Fact]
        public void TheWizardMovesByTheStepsItsPagesReturn()
        {
            using (Dialogs d = new Dialogs())
            using (WizardMainForm w = new WizardMainForm())
            {
                WizardInfo info = new WizardInfo();
                WizardStartPage start = new WizardStartPage();
                WizardInputTypePage type = new WizardInputTypePage { WizardInfo = info };
                w.PropertyPages.Add(start);
                w.PropertyPages.Add(type);
                // Ten pages in all: start at 0, input type at 1, seven fillers at 2 to 8, and the
                // field page at 9.
                for (int i = 0; i < 7; i++)
                    w.PropertyPages.Add(new WizardStartPage());
                w.PropertyPages.Add(new WizardInputFieldPage { WizardInfo = info });
                w.Show();
                Assert.Equal(0, w.CurrentPageIndex);
                // GoNext stays on the start page while the abbreviation is empty and while it is
                // the reserved NUM; NAME is accepted.
                Assert.False(w.GoNext());
                Assert.Contains("Please enter a category abbreviation", d.Messages);
                start.CategoryAbbrev = "NUM";
                start.CategoryName = "Number";
                Assert.False(w.GoNext());
                Assert.Contains("NUM is a reserved category", d.Messages);
                start.CategoryAbbrev = "NAME";
                Assert.True(w.GoNext());
                Priv.Get<RadioButton>(type, "profileReportButton").Checked = true;
                // With a profile report chosen, the input-type page jumps from 1 straight to 8.
                Assert.True(w.GoNext());
                Assert.Equal(8, w.CurrentPageIndex);
                Assert.Equal(DataSourceType.ProfileReport, info.InputType);
                info.InputType = DataSourceType.TextFile;
                w.ShowPage(9);
                // With a text-file input, going back from page 9 lands on 4.
                Assert.True(w.GoBack());
                Assert.Equal(4, w.CurrentPageIndex);
            }
        }

        [Fact]
        public void FilterConditionsReadAsTextAndTheDialogRefusesBadValues()
        {
            // Text values are quoted and numbers are not (the second argument is true for
            // Frequency). A true last argument appends two spaces and "[case sensitive]".
            Assert.Equal("Name begins with \"Jo\"  [case sensitive]", new ConditionInfo("Name", false, ComparisonTypes.BeginsWith, "Jo", true).ToString());
            Assert.Equal("Frequency is less than 5", new ConditionInfo("Frequency", true, ComparisonTypes.LessThan, "5", false).ToString());
            using (Dialogs d = new Dialogs())
            using (FilterDlg dlg = new FilterDlg())
            {
                dlg.AddColumnName("Word", false);
                dlg.AddColumnName("Frequency", true);
                dlg.Conditions = new List<ConditionInfo>();
                dlg.Show();
                ListBox list = Priv.Get<ListBox>(dlg, "conditionList");
                // "1.5" is refused for Frequency, the unbalanced "[A-" is refused for comparison
                // 5, and an empty value is refused; the three messages come in that order and no
                // condition is added.
                Add(dlg, 1, 2, "1.5");
                Add(dlg, 0, 5, "[A-");
                Add(dlg, 0, 2, "");
                Assert.Equal(new[] { "Please enter a whole number greater than or equal to zero", "Please enter a valid Regular Expression", "Please enter a text value" }, d.Messages.ToArray());
                Assert.Empty(list.Items);
                Add(dlg, 0, 5, "^J.*N$");
                Priv.Click(dlg, "okButton_Click");
                // Comparison index 5 is stored as Like.
                Assert.Equal(ComparisonTypes.Like, dlg.Conditions[0].ComparisonType);
            }
        }

        private static void Add(FilterDlg d, int column, int comparison, string value)
        {
            Priv.Get<ComboBox>(d, "columnDropList").SelectedIndex = column;
            // SelectionChangeCommitted is raised only by user changes, not by setting
            // SelectedIndex in code, so the handler is called by hand.
            Priv.Call(d, "columnDropList_SelectionChangeCommitted", d, EventArgs.Empty);
            Priv.Get<ComboBox>(d, "comparisonDropList").SelectedIndex = comparison;
            Priv.Get<TextBox>(d, "valueText").Text = value;
            Priv.Click(d, "addCondButton_Click");
        }

        [Fact]
        public void ElementFiltersCombineConditionsAndLikeIgnoresCaseUnlessAsked()
        {
            using (Tool t = new Tool())
            {
                Workflows.NewFromTextFile(t);
                t.Field<TabControl>("parseToolTab").SelectedIndex = 1;
                ListView list = t.Field<ListView>("elementListView");
                Filter(t, new ConditionInfo("Word", false, ComparisonTypes.Like, "^j", false));
                // Words are stored uppercase, so "^j" matches the two J words when case is ignored
                // and none when case is required.
                Assert.Equal(2, list.VirtualListSize);
                Filter(t, new ConditionInfo("Word", false, ComparisonTypes.Like, "^j", true));
                Assert.Equal(0, list.VirtualListSize);
                // Both conditions must hold: only a J word with a frequency above 1 remains.
                Filter(t, new ConditionInfo("Word", false, ComparisonTypes.Like, "^J", true), new ConditionInfo("Frequency", true, ComparisonTypes.GreaterThan, "1", false));
                Assert.Equal(1, list.VirtualListSize);
            }
        }

        private static void Filter(Tool t, params ConditionInfo[] conditions)
        {
            // Conditions are put straight into the dialog's list, skipping its validation, before
            // OK is clicked.
            t.Dlg.Expect<FilterDlg>(d =>
            {
                ListBox list = Priv.Get<ListBox>(d, "conditionList");
                list.Items.Clear();
                foreach (ConditionInfo c in conditions)
                    list.Items.Add(c);
                Priv.Click(d, "okButton_Click");
            });
            t.Click("dataFilterListMenuItem_Click");
        }
    }
}
