/*
 * Drives the regexlib, grammar and vocabulary editors of a started project by calling their
 * handlers directly, then checks the form's lists, the editors' state, the data rows and the
 * library files saved to the vault. Each dialog a handler opens is answered through t.Dlg. The
 * expectation must be queued before the call, because the handler blocks in the dialog until the
 * timer answers it. Most tests start from a project built by Workflows.NewFromTextFile with a
 * given tab selected.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FendeVel.Platform;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>The regexlib, grammar and vocabulary tabs.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// The tests pass 3 before using the regexlib editor, 4 before the grammar editor and 5
        /// before the vocabulary editor.
        /// </summary>
        private static Tool Started(int tab)
        {
            Tool t = new Tool();
            Workflows.NewFromTextFile(t);
            t.Field<TabControl>("parseToolTab").SelectedIndex = tab;
            return t;
        }

        /// <summary>
        /// Picks the new-file option and confirms through the dialog's private OK handler.
        /// </summary>
        private static void NewLibrary(ChooseLibraryDlg d)
        {
            Priv.Get<RadioButton>(d, "radioNewFile").Checked = true;
            Priv.Click(d, "buttonOK_Click");
        }

        [Fact]
        public void P29_P30_AnExpressionOfANewRegexlibRenormalizesTheDataAndTheLibraryIsSaved()
        {
            using (Tool t = Started(3))
            {
                RegexlibEditor regex = t.Project.Regexlib;
                t.Dlg.Expect<ChooseLibraryDlg>(NewLibrary);
                // Handlers are called with a null sender and EventArgs.Empty; the dialog queued
                // just before answers what the handler opens.
                regex.RegexlibListAddButton_Click(null, System.EventArgs.Empty);
                Assert.Equal(1, t.Form.listViewRegexlibs.Items.Count);
                t.Form.listViewRegexlibs.Items[0].Selected = true;

                // "JONE?S" makes the E optional, so it matches both JONS and JONES.
                t.Dlg.Expect<AddEditExpression>(d => { d.RegularExpression = "JONE?S"; d.Substitution = "JONES"; d.Notes = "n"; });
                regex.RegexlibAddExpressionMenuItem_Click(null, System.EventArgs.Empty);
                Assert.Equal(1, t.Form.RegexList.Items.Count);
                t.Dlg.Expect<AddEditExpression>(d => { d.RegularExpression = "SMITH"; d.Substitution = "SMYTHE"; });
                regex.RegexlibAddExpressionMenuItem_Click(null, System.EventArgs.Empty);
                // The second expression replaces SMITH with SMYTHE, so the row JOHN SMITH now
                // reads "JOHN SMYTHE".
                Assert.Equal("JOHN SMYTHE", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));

                // Item 1 is the SMITH expression, the second one added. Yes answers the delete
                // confirmation, and the row returns to "JOHN SMITH" afterwards.
                t.Form.RegexList.Items[1].Selected = true;
                t.Dlg.Answer(DialogResult.Yes);
                regex.RegexlibDeleteExpressionMenuItem_Click(null, System.EventArgs.Empty);
                Assert.Equal(1, t.Form.RegexList.Items.Count);
                Assert.Equal("JOHN SMITH", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));

                // Saving asks for a name; "Surnames" then appears in the list, and the vault holds
                // exactly one regexlib whose file keeps the remaining expression.
                t.Dlg.Expect<NewLibraryFileDlg>(d => d.ItemName = "Surnames");
                regex.RegexlibListSaveButton_Click(null, System.EventArgs.Empty);
                Assert.Equal("Surnames", t.Form.listViewRegexlibs.Items[0].Text);
                List<VaultFileInfo> libs = new List<VaultFileInfo>();
                new VaultAccess().GetRegexlibs(libs, t.Bf, true);
                Assert.Single(libs);
                Assert.Contains("JONE?S", File.ReadAllText(libs[0].fileName));
            }
        }

        /// <summary>
        /// Searches only the second level of the tree, the children of the top nodes, and returns
        /// the first exact text match or null.
        /// </summary>
        private static TreeNode Node(Tool t, string text)
        {
            foreach (TreeNode top in t.Form.GrammarRulesView.Nodes)
                foreach (TreeNode n in top.Nodes)
                    if (n.Text == text)
                        return n;
            return null;
        }

        [Fact]
        public void P32_P33_CategoriesAndRulesAreEditedAndNumIsProtected()
        {
            using (Tool t = Started(4))
            {
                GrammarEditor g = t.Project.Grammar;
                t.Dlg.Expect<AddCategory>(d => { d.CategoryType = 0; d.AbbrevText = "GIVEN"; d.NameText = "Given name"; });
                g.GrammarAddCategoryMenuItem_Click(null, System.EventArgs.Empty);
                t.Dlg.Expect<AddCategory>(d => { d.CategoryType = 1; d.AbbrevText = "PERSON"; d.NameText = "Person"; });
                g.GrammarAddCategoryMenuItem_Click(null, System.EventArgs.Empty);
                // GIVEN is added with CategoryType 0 and PERSON with CategoryType 1; the rule
                // below is built under PERSON.
                Assert.Contains("PERSON", g.Categories);

                t.Form.GrammarRulesView.SelectedNode = Node(t, "PERSON");
                // A rule is added under the selected PERSON node, and the loop then adds GIVEN and
                // then NUM to it. On the first pass the test also checks that PERSON is not
                // offered inside its own rule.
                g.GrammarAddRuleMenuItem_Click(null, System.EventArgs.Empty);
                foreach (string cat in new[] { "GIVEN", "NUM" })
                {
                    string c = cat;
                    t.Dlg.Expect<AddRuleCategory>(d =>
                    {
                        if (c == "GIVEN")
                            Assert.DoesNotContain("PERSON", d.Categories);
                        ComboBox list = Priv.Get<ComboBox>(d, "categoryDropList");
                        list.SelectedIndex = list.FindStringExact(c);
                        Priv.Click(d, "okButton_Click");
                    });
                    Priv.Click(g, "AddCategory_Click");
                }
                ComboBox priority = t.Form.PriorityDropList;
                // Index 3 is chosen and the editor's handler is then called directly.
                priority.SelectedIndex = 3;
                g.PriorityDropList_SelectedIndexChanged(null, System.EventArgs.Empty);
                Assert.True(g.RuleExistsForCategory("PERSON", new List<string> { "GIVEN", "NUM" }));

                // Renaming a category reaches its rules; NUM can't be renamed or deleted.
                t.Form.GrammarRulesView.SelectedNode = Node(t, "GIVEN");
                // EditMode being true shows that the dialog opened to edit the selected category.
                // Changing GIVEN to FIRST must also update the PERSON rule.
                t.Dlg.Expect<AddCategory>(d => { Assert.True(d.EditMode); d.AbbrevText = "FIRST"; });
                g.GrammarChangeCatAbbrevMenuItem_Click(null, System.EventArgs.Empty);
                Assert.True(g.RuleExistsForCategory("PERSON", new List<string> { "FIRST", "NUM" }));
                Assert.DoesNotContain("GIVEN", g.Categories);

                t.Form.GrammarRulesView.SelectedNode = Node(t, "NUM");
                // Deleting NUM is refused: the message is recorded and the category stays.
                g.GrammarDeleteSelItemMenuItem_Click(null, System.EventArgs.Empty);
                Assert.Contains("You cannot delete the reserved NUM category", t.Dlg.Messages);
                Assert.Contains("NUM", g.Categories);
            }
        }

        private static IList Words(Tool t)
        {
            // The vocabulary editor keeps a private vocabs list; this returns the vocabWords of
            // the first entry.
            IList vocabs = Priv.Get<IList>(t.Project.Vocabulary, "vocabs");
            return Priv.Get<IList>(vocabs[0], "vocabWords");
        }

        /// <summary>
        /// Joins each word's Desc with commas, for example "JONES,KERR,SMITH".
        /// </summary>
        private static string WordList(Tool t)
        {
            List<string> w = new List<string>();
            foreach (object word in Words(t))
                w.Add(Priv.Get<string>(word, "Desc"));
            return string.Join(",", w.ToArray());
        }

        private static void AddWord(Tool t, string word)
        {
            t.Dlg.Expect<AddWord>(d => d.WordText = word);
            t.Project.Vocabulary.VocabAddWordMenuItem_Click(null, System.EventArgs.Empty);
        }

        [Fact]
        public void P35_P37_WordsAreUppercasedInsertedInOrderRenamedRefusedTwiceAndFound()
        {
            using (Tool t = Started(5))
            {
                // Words entered as "smith", "jones" and "Kerr" are stored uppercase and sorted,
                // giving "JONES,KERR,SMITH".
                AddWord(t, "smith");
                AddWord(t, "jones");
                AddWord(t, "Kerr");
                Assert.Equal("JONES,KERR,SMITH", WordList(t));
                // Adding "JONES" again is refused with a message, and the count stays at 3.
                AddWord(t, "JONES");
                Assert.Contains("This word already exists in the vocabulary", t.Dlg.Messages);
                Assert.Equal(3, Words(t).Count);

                t.Form.WordList.SelectedIndices.Clear();
                // Index 2 is SMITH; renaming it to "adams" gives ADAMS, which sorts first:
                // "ADAMS,JONES,KERR".
                t.Form.WordList.SelectedIndices.Add(2);
                t.Dlg.Expect<AddWord>(d => d.WordText = "adams");
                t.Project.Vocabulary.VocabRenameWordMenuItem_Click(null, System.EventArgs.Empty);
                Assert.Equal("ADAMS,JONES,KERR", WordList(t));

                // P37: find a word (the search text is uppercased like the words).
                t.Dlg.Expect<FindStringDlg>(d => { d.SearchText = "jon"; d.SearchFromTop = true; });
                t.Project.Vocabulary.Find();
                // Searching from the top for "jon" selects index 1, which is JONES in the renamed
                // list.
                Assert.Equal(1, t.Form.WordList.SelectedIndices[0]);
            }
        }

        [Fact]
        public void P36_AWordCategoryWithItsLikelihoodCategorizesTheData()
        {
            using (Tool t = Started(5))
            {
                t.Dlg.Expect<AddCategory>(d => { d.CategoryType = 0; d.AbbrevText = "FAMILY"; d.NameText = "Family name"; });
                t.Project.Grammar.GrammarAddCategoryMenuItem_Click(null, System.EventArgs.Empty);
                AddWord(t, "smith");
                t.Form.WordList.SelectedIndices.Clear();
                t.Form.WordList.SelectedIndices.Add(0);
                t.Dlg.Expect<AddWordCategory>(d =>
                {
                    ComboBox cats = Priv.Get<ComboBox>(d, "categoryDropList");
                    // FindString matches by prefix and selects the first category starting with
                    // "FAMILY".
                    cats.SelectedIndex = cats.FindString("FAMILY");
                    Priv.Get<ComboBox>(d, "likelihoodDropList").SelectedIndex = 3;
                    Priv.Click(d, "okButton_Click");
                });
                t.Project.Vocabulary.AddWordCat_Click(null, System.EventArgs.Empty);
                Assert.Equal(new List<string> { "FAMILY" }, t.Project.Vocabulary.GetAllWordCategories("SMITH"));
                // The likelihood at index 3 is shown as "High" in the second column of the word's
                // category row.
                Assert.Equal("High", t.Form.WordCatList.Items[0].SubItems[1].Text);
                // SMITH is now in the FAMILY category, so the data row shows the word tagged as
                // "SMITH/FAMILY".
                Assert.Equal("JOHN SMITH/FAMILY", Workflows.Words(Workflows.Row(t, "JOHN SMITH")));
            }
        }

        [Fact]
        public void P34_P37_ASecondVocabularyIsSavedAndItsWordsFilteredByCategory()
        {
            using (Tool t = Started(5))
            {
                VocabularyEditor v = t.Project.Vocabulary;
                t.Dlg.Expect<ChooseLibraryDlg>(NewLibrary);
                v.VocabListAddButton_Click(null, System.EventArgs.Empty);
                // The new vocabulary sits next to the one already loaded, giving two entries.
                Assert.Equal(2, t.Form.listViewVocabs.Items.Count);

                foreach (string cat in new[] { "FAMILY", "GIVEN" })
                {
                    string c = cat;
                    t.Dlg.Expect<AddCategory>(d => { d.CategoryType = 0; d.AbbrevText = c; d.NameText = c.ToLower(); });
                    t.Project.Grammar.GrammarAddCategoryMenuItem_Click(null, System.EventArgs.Empty);
                }
                AddWord(t, "smith");
                AddWord(t, "john");
                foreach (string cat in new[] { "GIVEN", "FAMILY" })
                {
                    string c = cat;
                    t.Form.WordList.SelectedIndices.Clear();
                    // Sorted, JOHN is at index 0 and SMITH at index 1, so GIVEN goes to JOHN and
                    // FAMILY goes to SMITH.
                    t.Form.WordList.SelectedIndices.Add(c == "GIVEN" ? 0 : 1);
                    t.Dlg.Expect<AddWordCategory>(d =>
                    {
                        ComboBox cats = Priv.Get<ComboBox>(d, "categoryDropList");
                        cats.SelectedIndex = cats.FindString(c);
                        Priv.Get<ComboBox>(d, "likelihoodDropList").SelectedIndex = 2;
                        Priv.Click(d, "okButton_Click");
                    });
                    v.AddWordCat_Click(null, System.EventArgs.Empty);
                }

                t.Dlg.Expect<FilterList>(d =>
                {
                    ComboBox f = Priv.Get<ComboBox>(d, "filterDropList");
                    f.SelectedIndex = f.FindString("FAMILY");
                    Priv.Click(d, "okButton_Click");
                });
                v.VocabFilterListMenuItem_Click(null, System.EventArgs.Empty);
                // Filtering on FAMILY leaves only SMITH in the virtual list.
                Assert.Equal(1, t.Form.WordList.VirtualListSize);

                t.Dlg.Expect<NewLibraryFileDlg>(d => d.ItemName = "Surnames");
                v.VocabListSaveButton_Click(null, System.EventArgs.Empty);
                List<VaultFileInfo> libs = new List<VaultFileInfo>();
                // Only the vocabulary saved as "Surnames" is in the vault, so exactly one file is
                // found.
                new VaultAccess().GetVocabs(libs, t.Bf, true);
                Assert.Single(libs);
                Assert.Equal("Surnames", libs[0].fileDesc);
                List<string> cats = new List<string>();
                string err = "";
                // The vault file name is passed without its extension, and any error text comes
                // back through err; the saved categories must include FAMILY.
                Assert.True(t.Bf.GetVocabCategoriesForChop(Path.ChangeExtension(libs[0].fileName, null), cats, ref err));
                Assert.Contains("FAMILY", cats);

                t.Dlg.Expect<FilterList>(d =>
                {
                    Priv.Get<ComboBox>(d, "filterDropList").SelectedIndex = 0;
                    Priv.Click(d, "okButton_Click");
                });
                v.VocabFilterListMenuItem_Click(null, System.EventArgs.Empty);
                // Choosing filter index 0 brings both words back.
                Assert.Equal(2, t.Form.WordList.VirtualListSize);
                t.Form.listViewVocabs.SelectedIndices.Clear();
                t.Form.listViewVocabs.SelectedIndices.Add(1);
                // The saved vocabulary is at index 1; moving it up puts "Surnames" first.
                v.VocabListUpButton_Click(null, System.EventArgs.Empty);
                Assert.Equal("Surnames", t.Form.listViewVocabs.Items[0].Text);
            }
        }

        [Fact]
        public void P31_TheGrammarDialogPreselectsTheCurrentGrammarAndAnExistingOneIsLoaded()
        {
            using (Tool t = new Tool())
            {
                // Workflows.BuildAndSave is expected to leave a grammar saved as "Names_grammar"
                // that contains PERSON, as the checks below rely on.
                Workflows.BuildAndSave(t);
                GrammarEditor g = t.Project.Grammar;
                t.Dlg.Expect<ChooseLibraryDlg>(d =>
                {
                    ComboBox existing = Priv.Get<ComboBox>(d, "comboBoxExisting");
                    // The dialog opens with the current grammar already selected in the existing
                    // list; the test then picks a new, empty grammar instead.
                    Assert.Equal("Names_grammar", existing.SelectedItem);
                    NewLibrary(d);
                });
                g.ChangeGrammar(null, System.EventArgs.Empty);
                Assert.DoesNotContain("PERSON", g.Categories);

                // No is queued for the message box that is answered before the next dialog opens.
                t.Dlg.Answer(DialogResult.No);
                t.Dlg.Expect<ChooseLibraryDlg>(d =>
                {
                    Priv.Get<RadioButton>(d, "radioExisting").Checked = true;
                    Priv.Get<ComboBox>(d, "comboBoxExisting").SelectedIndex = 0;
                    Priv.Click(d, "buttonOK_Click");
                });
                // Choosing the first existing grammar loads its categories and its description
                // again.
                g.ChangeGrammar(null, System.EventArgs.Empty);
                Assert.Contains("PERSON", g.Categories);
                Assert.Equal("Names_grammar", g.FileDescription);
            }
        }
    }
}
