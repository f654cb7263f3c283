using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>Steps several tests share, each run through the form's own handlers and dialogs.</summary>
    internal static class Workflows
    {
        public const string Csv = "name,code\nJOHN SMITH,1\nMARY ANN JONES,2\nJOHN SMITH,3\nACME 42 INC,4\n";

        /// <summary>New definition (File > New) over the field of a delimited text file, for the sought category NAME.</summary>
        public static void NewFromTextFile(Tool t, string csv = Csv, string field = "name")
        {
            string file = TestEnv.NewFile(".csv", csv);
            t.Dlg.Expect<WizardMainForm>(w =>
            {
                WizardStartPage start = (WizardStartPage)w.PropertyPages[0];
                start.CategoryAbbrev = "NAME";
                start.CategoryName = "Full name";
                Assert.True(w.GoNext());
                TextFileSource(t, w, file, field);
            });
            t.Click("newProject_Click");
        }

        /// <summary>Opens the saved definition name (File > Open) over the field of a delimited text file.</summary>
        public static void OpenWithTextFile(Tool t, string name, string csv = Csv, string field = "name")
        {
            string file = TestEnv.NewFile(".csv", csv);
            t.Dlg.Expect<WizardMainForm>(w =>
            {
                TreeView tree = Priv.Get<TreeView>(w.PropertyPages[0], "parseDefnTree");
                TreeNode found = null;
                foreach (TreeNode dt in tree.Nodes[0].Nodes)
                    foreach (TreeNode folder in dt.Nodes)
                        foreach (TreeNode defn in folder.Nodes)
                            if (defn.Text == name)
                                found = defn;
                Assert.NotNull(found);
                tree.SelectedNode = found;
                Assert.True(w.GoNext());
                TextFileSource(t, w, file, field);
            });
            t.Click("openProjectMenuItem_Click");
        }

        /// <summary>From the input type page on: a delimited text file with a header row, then the input field.</summary>
        private static void TextFileSource(Tool t, WizardMainForm w, string file, string field)
        {
            Priv.Get<RadioButton>(w.PropertyPages[w.CurrentPageIndex], "textFileButton").Checked = true;
            Assert.True(w.GoNext());
            UserControl text = w.PropertyPages[w.CurrentPageIndex];
            Assert.IsType<WizardTextFilePage>(text);
            Priv.Get<TextBox>(text, "fileTextBox").Text = file;
            t.Dlg.Expect<ImportFieldInfoDlg>(d => Priv.Get<CheckBox>(d, "firstRowCheckBox").Checked = true);
            Priv.Click(text, "suggestButton_Click");
            Priv.Get<CheckBox>(text, "skipRowsCheckBox").Checked = true;
            Priv.Get<TextBox>(text, "skipRowsTextBox").Text = "1";
            Assert.True(w.GoNext());
            ChooseField(w, field);
        }

        public static void ChooseField(WizardMainForm w, string field)
        {
            UserControl fieldPage = w.PropertyPages[w.CurrentPageIndex];
            Assert.IsType<WizardInputFieldPage>(fieldPage);
            ComboBox fields = Priv.Get<ComboBox>(fieldPage, "fieldComboBox");
            fields.SelectedIndex = fields.FindStringExact(field);
            Assert.True(w.Finish());
        }

        /// <summary>Answers the dialogs of a first save: each library gets a name, then the definition a name and a new data type.</summary>
        public static void ExpectFirstSave(Tool t, string name = "Names")
        {
            foreach (string lib in new[] { "chop", "grammar", "vocab" })
            {
                string libName = name + "_" + lib;
                t.Dlg.Expect<NewLibraryFileDlg>(d => d.ItemName = libName);
            }
            t.Dlg.Expect<ParseDefSaveDlg>(d =>
            {
                Priv.Get<TextBox>(d, "parseDefNameText").Text = name;
                t.Dlg.Expect<NewDataTypeDlg>(n => { n.DataTypeName = "Name"; n.Tokens = "GIVEN FAMILY"; Priv.Click(n, "okButton_Click"); });
                Priv.Click(d, "newButton_Click");
                Priv.Click(d, "okButton_Click");
            });
        }

        /// <summary>New definition with JOHN/GIVEN SMITH/FAMILY, rule PERSON = GIVEN FAMILY and root rule NAME = PERSON, saved.</summary>
        public static void BuildAndSave(Tool t, string name = "Names")
        {
            NewFromTextFile(t);
            Grid.Select(t, "JOHN SMITH");
            Grid.Assign(t, 0, "GIVEN", "Given name");
            Grid.Assign(t, 1, "FAMILY", "Family name");
            Grid.SelectCells(t, 1, 0, 1);
            t.Dlg.Expect<AddCategory>(d => { d.AbbrevText = "PERSON"; d.NameText = "Person"; });
            Priv.Call(t.Form, "addDerivedCatMenuItem_Click", new ToolStripMenuItem { Tag = 0 }, System.EventArgs.Empty);
            DataGridView grid = t.Field<DataGridView>("categoryGrid");
            grid.CurrentCell = grid.Rows[2].Cells[0];
            t.Click("deriveRootCategoryMenuItem_Click");
            ExpectFirstSave(t, name);
            t.Click("saveProjectMenuItem_Click");
        }

        public static IList Rows(Tool t) { return t.Field<IList>("dataCatList"); }

        public static object Row(Tool t, string value)
        {
            foreach (object row in Rows(t))
                if (Priv.Get<string>(row, "OrigData") == value)
                    return row;
            return null;
        }

        /// <summary>The words of a row, each as "WORD" or "WORD/CAT".</summary>
        public static string Words(object row)
        {
            List<string> words = new List<string>();
            foreach (object w in Priv.Get<IList>(row, "Words"))
            {
                object cat = Priv.Get<object>(w, "Category");
                string word = Priv.Get<string>(w, "Word");
                words.Add(cat == null ? word : word + "/" + Priv.Get<string>(cat, "Abbrev"));
            }
            return string.Join(" ", words.ToArray());
        }
    }
}

namespace FendeVel.ParseTool.Tests
{
    internal static class Grid
    {
        /// <summary>Selects the data row of value and draws its word/category grid.</summary>
        public static DataGridView Select(Tool t, string value)
        {
            int index = Workflows.Rows(t).IndexOf(Workflows.Row(t, value));
            Assert.True(index >= 0, value);
            ListView list = t.Field<ListView>("dataCatListView");
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(index);
            Priv.Call(t.Form, "DrawCategoryGrid");
            return t.Field<DataGridView>("categoryGrid");
        }

        /// <summary>Gives the word in column col of the selected row the basic category abbrev, a new one when name is given.</summary>
        public static void Assign(Tool t, int col, string abbrev, string name = null)
        {
            DataGridView grid = t.Field<DataGridView>("categoryGrid");
            grid.CurrentCell = grid.Rows[1].Cells[col];
            ToolStripMenuItem item = new ToolStripMenuItem();
            if (name != null)
            {
                item.Tag = 0;
                t.Dlg.Expect<AddCategory>(d => { d.AbbrevText = abbrev; d.NameText = name; });
            }
            else
            {
                item.Tag = 1;
                item.Text = t.Project.Grammar.BuildCategoryAndDescription(abbrev);
            }
            Priv.Call(t.Form, "categoryContextMenu_ItemClick", item, System.EventArgs.Empty);
        }

        /// <summary>Selects cells of a grid row.</summary>
        public static void SelectCells(Tool t, int row, params int[] cols)
        {
            DataGridView grid = t.Field<DataGridView>("categoryGrid");
            grid.ClearSelection();
            grid.CurrentCell = grid.Rows[row].Cells[cols[0]];
            foreach (int c in cols)
                grid.Rows[row].Cells[c].Selected = true;
        }
    }
}
