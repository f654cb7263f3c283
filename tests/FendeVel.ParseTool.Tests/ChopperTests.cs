/*
 * Exercises the chopper tab on a small CSV. It changes character classes in the chop table grid
 * and toggles the implicit separation and disable options. It adds flags and rules, then saves a
 * chopper and reads it back through a separate BlueFusionEdit instance. It also chooses a new or
 * existing chopper from the library dialog and uses go-to and font sizing. Started loads the
 * Dashes data and switches to tab index 2. SetClass edits one character's class cell and then
 * calls the editor's CellValueChanged handler itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FendeVel.Platform;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    /// <summary>The chopper tab: character classes, options, flags, rules, saving and choosing a chopper.</summary>
    public class ChopperTests
    {
        /// <summary>
        /// A header line and two rows: one with a hyphen inside a word and one with a digit stuck
        /// to letters, the two cases the separator and implicit separation tests need.
        /// </summary>
        private const string Dashes = "name,code\nANNE-MARIE SMITH,1\nJOHN SMITH2,2\n";

        private static Tool Started()
        {
            Tool t = new Tool();
            Workflows.NewFromTextFile(t, Dashes);
            t.Field<TabControl>("parseToolTab").SelectedIndex = 2;
            return t;
        }

        /// <summary>
        /// Finds the grid row whose column 4 holds the character's code point, puts the class name
        /// in column 2 and calls the editor's change handler for that cell. The test fails if no
        /// row has the character.
        /// </summary>
        private static void SetClass(Tool t, char c, string className)
        {
            DataGridView grid = t.Form.ChopTableGrid;
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Unboxes column 4 as uint, so that column must hold boxed uint values. The char
                // is widened for the comparison, so '-' matches code point 0x2D.
                if ((uint)row.Cells[4].Value == c)
                {
                    grid.CurrentCell = row.Cells[2];
                    row.Cells[2].Value = className;
                    t.Project.ChopTable.ChopTableGrid_CellValueChanged(grid, new DataGridViewCellEventArgs(2, row.Index));
                    return;
                }
            }
            // Always fails, with the missing character in the message.
            Assert.True(false, "no row for " + c);
        }

        [Fact]
        public void P23_P28_ACharacterMadeAFullSeparatorRechopsTheDataAndNumbersAreTheNumberClass()
        {
            using (Tool t = Started())
            {
                Assert.Equal("ANNE-MARIE SMITH", Workflows.Words(Workflows.Row(t, "ANNE-MARIE SMITH")));
                SetClass(t, '-', "Full separator");
                // After the change the hyphen is chopped off as its own token on both sides.
                Assert.Equal("ANNE - MARIE SMITH", Workflows.Words(Workflows.Row(t, "ANNE-MARIE SMITH")));
                int cls, oper;
                string err;
                Assert.True(t.Bf.GetChopTableMetadataByCodePoint('-', out cls, out oper, out err));
                // The engine reports class 6 for the hyphen. P21 checks the same value after
                // reloading a saved chopper.
                Assert.Equal(6, cls);
                Assert.True(t.Project.ChopTable.StringIsChopperNumber("42"));
                Assert.False(t.Project.ChopTable.StringIsChopperNumber("4A"));
                // The class edit has not been written to a chopper file.
                Assert.False(t.Project.ChopTable.DataWritten);
            }
        }

        [Fact]
        public void P25_ImplicitSeparationSplitsLettersFromDigits()
        {
            using (Tool t = Started())
            {
                Assert.Equal("JOHN SMITH2", Workflows.Words(Workflows.Row(t, "JOHN SMITH2")));
                ParseToolForm f = t.Form;
                f.OptionsImpSep.Checked = true;
                // The option's Checked state is set first and the click handler is called
                // directly, as a real click would do in that order.
                t.Project.ChopTable.OptionsImpSep_Click(null, System.EventArgs.Empty);
                // With implicit separation on, SMITH2 splits where letters meet digits, and the
                // lone 2 is tagged NUM.
                Assert.Equal("JOHN SMITH 2/NUM", Workflows.Words(Workflows.Row(t, "JOHN SMITH2")));
                f.OptionsDisableChopTable.Checked = true;
                t.Project.ChopTable.OptionsDisableChopTable_Click(null, System.EventArgs.Empty);
                Assert.False(t.Bf.GetUseChopTableFlag());
                f.OptionsDisableChopRules.Checked = true;
                t.Project.ChopTable.OptionsDisableChopRules_Click(null, System.EventArgs.Empty);
                // Checking the disable-rules option clears the disable-table option, so the two
                // settings do not stay on together.
                Assert.False(f.OptionsDisableChopTable.Checked);
                Assert.False(t.Bf.GetUseChopRulesFlag());
            }
        }

        [Fact]
        public void P26_P27_P22_FlagsAndRulesAreEditedThenSavedToANewChopperThatReadsBack()
        {
            using (Tool t = Started())
            {
                ChopTableEditor chop = t.Project.ChopTable;
                t.Dlg.Expect<AddFlag>(d => d.FlagText = "INWORD");
                chop.AddChopFlag_Click(null, System.EventArgs.Empty);
                t.Dlg.Expect<AddFlag>(d => d.FlagText = "INWORD");
                // The same flag name is entered a second time, so the editor refuses it with a
                // message.
                chop.AddChopFlag_Click(null, System.EventArgs.Empty);
                Assert.Contains("This flag already exists.", t.Dlg.Messages);

                // First rule: a regex for runs of digits, chopping before the match.
                t.Dlg.Expect<AddEditRule>(d => { d.UseRegex = true; d.Regex = "[0-9]+"; d.ChopModeAsString = "Before"; d.Notes = "digits"; });
                chop.AddChopRule_Click(null, System.EventArgs.Empty);
                // Second rule: a regex for a hyphen, chopping on both sides.
                t.Dlg.Expect<AddEditRule>(d => { d.UseRegex = true; d.Regex = "-"; d.ChopModeAsString = "Both"; });
                chop.AddChopRule_Click(null, System.EventArgs.Empty);
                DataGridView rules = t.Form.ChopRulesGrid;
                Assert.Equal(2, rules.RowCount);
                rules.ClearSelection();
                rules.Rows[1].Selected = true;
                // Only the second rule is selected, so moving it up puts the hyphen rule first;
                // column 1 shows the rule's regex.
                chop.MoveChopRuleUp_Click(null, System.EventArgs.Empty);
                Assert.Equal("-", rules.Rows[0].Cells[1].FormattedValue);

                t.Dlg.Expect<NewLibraryFileDlg>(d => { d.ItemName = "Dash chopper"; d.LongDescription = "splits dashes"; });
                // Saving asks for a library item name through NewLibraryFileDlg, which the Expect
                // above fills in.
                chop.SaveChopper();
                Assert.True(chop.DataWritten);
                Assert.Equal("Dash chopper", chop.FileDescription);
                Assert.True(File.Exists(chop.FileName));

                // A separate engine instance on the same Qkb opens the saved file, so the check
                // reads what was written to disk rather than the editor's state.
                BlueFusionEdit bf = new BlueFusionEdit();
                string err, flags;
                bf.Init(t.Qkb, out err);
                Assert.True(bf.EditChopTable(chop.FileName, out err));
                bf.GetChopInitFlags(out flags);
                Assert.Equal("INWORD", flags);
                List<string> tokens = new List<string>();
                Assert.True(bf.ChopString("ANNE-MARIE SMITH2", tokens, out err));
                // No class was changed in this test, so the splits come from the saved rules: the
                // hyphen rule chops on both sides of '-', and the digit rule chops before the 2 in
                // SMITH2.
                Assert.Equal(new[] { "ANNE", "-", "MARIE", "SMITH", "2" }, tokens.ToArray());
            }
        }

        [Fact]
        public void P21_AnExistingChopperIsChosenFromTheVault()
        {
            using (Tool t = Started())
            {
                ChopTableEditor chop = t.Project.ChopTable;
                SetClass(t, '-', "Full separator");
                t.Dlg.Expect<NewLibraryFileDlg>(d => d.ItemName = "Dash chopper");
                chop.SaveChopper();

                // The chooser lists exactly the one chopper just saved, already selected, and the
                // test picks the new-file option instead.
                t.Dlg.Expect<ChooseLibraryDlg>(d =>
                {
                    ComboBox existing = Priv.Get<ComboBox>(d, "comboBoxExisting");
                    Assert.Equal(1, existing.Items.Count);
                    Assert.Equal("Dash chopper", existing.SelectedItem);
                    Priv.Get<RadioButton>(d, "radioNewFile").Checked = true;
                    Priv.Click(d, "buttonOK_Click");
                });
                chop.ChangeChopper(null, System.EventArgs.Empty);
                // Choosing a new file leaves an open chopper with no file name.
                Assert.Equal("", chop.FileName);
                Assert.True(chop.FileIsOpen);

                // Queues No as the answer to the next question box that ChangeChopper raises
                // before the chooser appears.
                t.Dlg.Answer(DialogResult.No);
                t.Dlg.Expect<ChooseLibraryDlg>(d =>
                {
                    ComboBox existing = Priv.Get<ComboBox>(d, "comboBoxExisting");
                    Priv.Get<RadioButton>(d, "radioExisting").Checked = true;
                    existing.SelectedIndex = 0;
                    Priv.Click(d, "buttonOK_Click");
                });
                chop.ChangeChopper(null, System.EventArgs.Empty);
                // Reloading the saved chopper restores its description and the hyphen's class 6
                // set before saving.
                Assert.Equal("Dash chopper", chop.FileDescription);
                int cls, oper;
                string err;
                t.Bf.GetChopTableMetadataByCodePoint('-', out cls, out oper, out err);
                Assert.Equal(6, cls);
            }
        }

        [Fact]
        public void P24_GoToAndFindMoveToTheCharacterAndTheFontGrowsAndShrinks()
        {
            using (Tool t = Started())
            {
                ChopTableEditor chop = t.Project.ChopTable;
                // The code is read as hexadecimal, so 0101 is U+0101, which falls in the Latin
                // Extended-A block.
                t.Dlg.Expect<GotoCode>(d => { Priv.Get<TextBox>(d, "codeText").Text = "0101"; Priv.Click(d, "okButton_Click"); });
                chop.GoTo();
                Assert.Equal("Latin Extended-A", t.Form.UnicodeBlocksCombo.Text);
                Assert.Equal((uint)0x101, (uint)t.Form.ChopTableGrid.CurrentRow.Cells[4].Value);
                // XYZ is not hexadecimal, so OK shows the error message. The result is then set to
                // Cancel so GoTo ends without moving.
                t.Dlg.Expect<GotoCode>(d => { Priv.Get<TextBox>(d, "codeText").Text = "XYZ"; Priv.Click(d, "okButton_Click"); d.DialogResult = DialogResult.Cancel; });
                chop.GoTo();
                Assert.Contains("Please enter the hexadecimal code point of a character in one of the blocks", t.Dlg.Messages);
                int size = Priv.Get<int>(chop, "glyphFontSize");
                chop.GrowFont_Click(null, System.EventArgs.Empty);
                Assert.True(Priv.Get<int>(chop, "glyphFontSize") > size);
                chop.ShrinkFont_Click(null, System.EventArgs.Empty);
                // One grow step followed by one shrink step returns glyphFontSize to its starting
                // value.
                Assert.Equal(size, Priv.Get<int>(chop, "glyphFontSize"));
            }
        }
    }
}
