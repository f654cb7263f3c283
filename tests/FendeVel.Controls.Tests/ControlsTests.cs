/*
 * Tests that drive the WinForms controls directly through xUnit, with no window on screen except
 * where a form must be shown: flag icon lookup by locale code, list sorting on column clicks,
 * moving and removing list box items, filtered text entry, controls that keep values in range, and
 * forms that store their layout. The form tests work on settings files, so their fixtures point
 * environment variables at a throwaway file or folder in the constructor and clear them in
 * Dispose. xUnit builds a fresh fixture for each test, so every test starts with empty settings.
 * Most assertions check visible control state (text, selection, item order) right after a single
 * call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FendeVel.Controls;
using FendeVel.Controls.Forms;
using Xunit;

namespace FendeVel.Controls.Tests
{
    public class FlagIconTests
    {
        [Fact]
        public void ALocaleCodeFindsItsIconInTheSharedList()
        {
            FlagIcons icons = new FlagIcons();
            // The shared image list holds 264 icons. GetFlagIndex is static and needs no instance,
            // and the two spellings of the same code show that letter case does not change the
            // result.
            Assert.Equal(264, icons.GetFlagImages().Images.Count);
            Assert.Equal((int)FlagIcons.Icons.flag_US, FlagIcons.GetFlagIndex("ENUSA"));
            Assert.Equal((int)FlagIcons.Icons.flag_US, FlagIcons.GetFlagIndex("enusa"));
        }
    }

    public class ListTests
    {
        [Fact]
        public void ClickingAColumnSortsTheListThenReversesIt()
        {
            using (ListViewEx list = new ListViewEx())
            {
                list.View = View.Details;
                list.Columns.Add("Name");
                list.Columns.Add("City");
                list.Items.Add(new ListViewItem(new[] { "b", "Denver" }));
                list.Items.Add(new ListViewItem(new[] { "a", "Oslo" }));
                list.Items.Add(new ListViewItem(new[] { "c", "Boston" }));
                list.AutoSorting = true;
                // The first sort on City puts Boston, Denver, Oslo in that order, which lists the
                // names as c b a. A second call on the same column reverses that order to Oslo,
                // Denver, Boston, so the names read a b c.
                list.SetSorted(1);
                Assert.Equal("c b a", Names(list));
                list.SetSorted(1);
                Assert.Equal("a b c", Names(list));
                // On Name the list already reads a b c and stays that way. The next call on the
                // same column reverses it to c b a.
                list.SetSorted(0);
                Assert.Equal("a b c", Names(list));
                list.SetSorted(0);
                Assert.Equal("c b a", Names(list));
            }
        }

        /// <summary>
        /// Reads only each item's Text, which is the first column (Name), and joins the values with
        /// single spaces.
        /// </summary>
        private static string Names(ListView list)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem item in list.Items)
                names.Add(item.Text);
            return string.Join(" ", names);
        }
    }
}

namespace FendeVel.Controls.Tests
{
    public class FlagIndexRuleTests
    {
        [Fact]
        public void TwoLetterCodesGiveLanguageIconsAndOtherLengthsTheLocaleIcon()
        {
            // For two-letter codes, lowercase "gb" gives the global icon, a letter and a digit
            // ("L1") give the encoding icon, and two capitals ("EN") give the language icon.
            Assert.Equal((int)FlagIcons.Icons.locale_global, FlagIcons.GetFlagIndex("gb"));
            Assert.Equal((int)FlagIcons.Icons.locale_encoding, FlagIcons.GetFlagIndex("L1"));
            Assert.Equal((int)FlagIcons.Icons.locale_langauge, FlagIcons.GetFlagIndex("EN"));
            // Only the country part of a five-letter code counts.
            Assert.Equal((int)FlagIcons.Icons.flag_GB, FlagIcons.GetFlagIndex("xxGBR"));
            Assert.Equal((int)FlagIcons.Icons.flag_ZW, FlagIcons.GetFlagIndex("ENZWE"));
            // A five-letter code whose country part has no flag falls back to the country icon.
            // Codes that are empty or four letters long fall back to the plain locale icon.
            Assert.Equal((int)FlagIcons.Icons.locale_country, FlagIcons.GetFlagIndex("ENXYZ"));
            Assert.Equal((int)FlagIcons.Icons.locale, FlagIcons.GetFlagIndex(""));
            Assert.Equal((int)FlagIcons.Icons.locale, FlagIcons.GetFlagIndex("ENUS"));
        }
    }

    public class ListBoxTests
    {
        /// <summary>
        /// MultiExtended lets several items be selected at once, which the move and remove tests
        /// need.
        /// </summary>
        private static ListBoxEx Box(params string[] items)
        {
            ListBoxEx box = new ListBoxEx();
            box.SelectionMode = SelectionMode.MultiExtended;
            box.FillList(new List<object>(items));
            return box;
        }

        private static string Items(ListBox box)
        {
            List<string> items = new List<string>();
            foreach (object item in box.Items)
                items.Add((string)item);
            return string.Join(" ", items);
        }

        /// <summary>
        /// Gives selected indices, not the items, so the tests can check that the selection
        /// followed the moved items.
        /// </summary>
        private static string Selected(ListBox box)
        {
            List<string> items = new List<string>();
            foreach (int index in box.SelectedIndices)
                items.Add(index.ToString());
            return string.Join(" ", items);
        }

        [Fact]
        public void SelectedItemsMoveTogetherAndCanBeRemoved()
        {
            using (ListBoxEx box = Box("a", "b", "c", "d"))
            {
                box.SetSelected(1, true);
                box.SetSelected(2, true);
                // Items b and c (indices 1 and 2) move up together past a, giving b c a d, and the
                // selection follows them to 0 and 1. The two moves down then go through a b c d
                // (selection 1 2) to a d b c (selection 2 3).
                box.MoveSelectedItems(true);
                Assert.Equal("b c a d", Items(box));
                Assert.Equal("0 1", Selected(box));
                box.MoveSelectedItems(false);
                box.MoveSelectedItems(false);
                Assert.Equal("a d b c", Items(box));
                Assert.Equal("2 3", Selected(box));

                // Removing b and c leaves a d, and the selection lands on index 1 (d), which is
                // now the last item.
                box.RemoveSelectedItems();
                Assert.Equal("a d", Items(box));
                Assert.Equal("1", Selected(box));
            }
        }

        [Fact]
        public void ItemsAtAnEdgeDoNotMovePastIt()
        {
            using (ListBoxEx box = Box("a", "b", "c"))
            {
                box.SetSelected(0, true);
                // The top item cannot move up but can move down, and the bottom item cannot move
                // down.
                Assert.False(box.CanMoveSelectedItems(true));
                Assert.True(box.CanMoveSelectedItems(false));
                box.ClearSelected();
                box.SetSelected(2, true);
                Assert.False(box.CanMoveSelectedItems(false));

                // Removing the first item selects the new first one.
                box.ClearSelected();
                box.SetSelected(0, true);
                box.RemoveSelectedItems();
                Assert.Equal("b c", Items(box));
                Assert.Equal("0", Selected(box));
            }
        }
    }

    public class EntryTests
    {
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// Sends a raw key-down message through PreProcessMessage. A true result means the control
        /// consumed the key, so it never reaches the text.
        /// </summary>
        private static bool Swallowed(Control box, Keys key)
        {
            Message msg = Message.Create(IntPtr.Zero, WM_KEYDOWN, new IntPtr((int)key), IntPtr.Zero);
            return box.PreProcessMessage(ref msg);
        }

        [Fact]
        public void NumericEntryTakesOnlyNumbers()
        {
            using (NumericTextBox box = new NumericTextBox())
            {
                box.Text = "42";
                // Text that is not all digits is refused as a whole, so the box keeps "42", and
                // TextAsInt parses it.
                box.Text = "4x";
                Assert.Equal("42", box.Text);
                Assert.Equal(42, box.TextAsInt);
                Assert.True(Swallowed(box, Keys.A));
                // The period is swallowed because a new box does not allow decimals.
                Assert.True(Swallowed(box, Keys.OemPeriod));
            }
        }

        [Fact]
        public void DecimalsSpacesAndNegativesOnlyWhenAllowedAndOnlyOnce()
        {
            using (NumericTextBox box = new NumericTextBox())
            {
                box.Text = "1.5";
                box.Text = "-1";
                box.Text = "1 2";
                // The box started empty, and all three values were refused by a new box's defaults
                // (no decimal point, no minus, no spaces), so it is still empty.
                Assert.Equal("", box.Text);
                box.AllowDecimal = true;
                box.AllowNegatives = true;
                // Even with decimals and negatives allowed, a second point, a minus that is not
                // leading, and a doubled minus are each refused.
                box.Text = "1.5.2";
                box.Text = "1-5";
                box.Text = "--1";
                Assert.Equal("", box.Text);
                // " -1.5" is still refused because of its leading space; it is accepted only once
                // AllowSpaces is on. TextAsDecimal then gives -1.5 with the space left out.
                box.Text = " -1.5";
                Assert.Equal("", box.Text);
                box.AllowSpaces = true;
                box.Text = " -1.5";
                Assert.Equal(" -1.5", box.Text);
                Assert.Equal(-1.5m, box.TextAsDecimal);
            }
        }

        [Fact]
        public void MaskedEntryKeepsSpacesWhereAllowed()
        {
            using (MaskedTextBox box = new MaskedTextBox())
            {
                // By default a space inside the text is kept, but a leading or trailing space
                // makes the whole value be refused, so "a b" remains.
                box.Text = "a b";
                box.Text = " a";
                box.Text = "a ";
                Assert.Equal("a b", box.Text);
                box.AllowInteriorSpaces = false;
                // With interior spaces off, "ab c" is refused and the previous "a b" stays, even
                // though that text itself now contains an interior space.
                box.Text = "ab c";
                Assert.Equal("a b", box.Text);
                box.AllowLeadingSpaces = true;
                box.AllowTrailingSpaces = true;
                box.Text = " ab ";
                Assert.Equal(" ab ", box.Text);
                // Empty text is accepted.
                box.Text = "";
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void SettingNullTextClearsTheBox()
        {
            using (NumericTextBox numeric = new NumericTextBox())
            using (MaskedTextBox masked = new MaskedTextBox())
            {
                numeric.Text = "42";
                masked.Text = "ab";
                // Null is taken as empty text rather than refused, so both boxes end up blank.
                numeric.Text = null;
                masked.Text = null;
                Assert.Equal("", numeric.Text);
                Assert.Equal("", masked.Text);
            }
        }

        [Fact]
        public void SmallControlsKeepTheirValuesInRange()
        {
            using (NumericUpDownEx upDown = new NumericUpDownEx())
            {
                upDown.Minimum = 1;
                upDown.Maximum = 10;
                // SafeValue is unsigned and is clamped to the range: 50 becomes the Maximum of 10
                // and 0 becomes the Minimum of 1.
                upDown.SafeValue = 50;
                Assert.Equal(10u, upDown.SafeValue);
                upDown.SafeValue = 0;
                Assert.Equal(1u, upDown.SafeValue);
            }
            using (ComboBoxEx combo = new ComboBoxEx())
            {
                combo.Items.AddRange(new object[] { "a", "b" });
                combo.SelectedIndex = 1;
                // Turning ReadOnly on drops every item but the selected one: the two items become
                // one, and "b" stays selected.
                combo.ReadOnly = true;
                Assert.Equal(1, combo.Items.Count);
                Assert.Equal("b", combo.SelectedItem);
            }
        }
    }

    /// <summary>A form that keeps its state, as the program's dialogs derive from FormEx.</summary>
    public class StateForm : FormEx
    {
        public readonly ListView List = new ListView();

        public StateForm()
        {
            FormBorderStyle = FormBorderStyle.Sizable;
            List.Name = "items";
            List.Columns.Add("Name", 60);
            List.Columns.Add("City", 80);
            Controls.Add(List);
        }

        /// <summary>
        /// These two wrappers let the tests call the base form's column-width load and save for
        /// List.
        /// </summary>
        public void LoadColumns() { LoadColumnWidths(List); }

        public void SaveColumns() { SaveColumnWidths(List); }
    }

    public class FormStateTests : IDisposable
    {
        /// <summary>
        /// A random name in the temp folder, so each fixture instance, and so each test, gets its
        /// own settings file.
        /// </summary>
        private readonly string ini = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");

        public FormStateTests()
        {
            // Points the settings that FormEx reads and writes at this test's file rather than a
            // shared one.
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", ini);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", null);
            // File.Delete does not throw when the file was never written, as happens in a test
            // that saves nothing.
            File.Delete(ini);
        }

        [Fact]
        public void PositionSizeAndColumnWidthsAreKeptBetweenOpens()
        {
            using (StateForm form = new StateForm())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.DesktopLocation = new Point(120, 90);
                form.Size = new Size(420, 310);
                form.List.Columns[1].Width = 133;
                // The first form only saves and the second only loads, so every asserted value had
                // to come back from the settings file.
                form.SaveState();
                form.SaveColumns();
            }
            using (StateForm form = new StateForm())
            {
                form.LoadState();
                form.LoadColumns();
                Assert.Equal(FormStartPosition.Manual, form.StartPosition);
                Assert.Equal(new Point(120, 90), form.DesktopLocation);
                Assert.Equal(new Size(420, 310), form.Size);
                Assert.Equal(133, form.List.Columns[1].Width);
            }
        }

        [Fact]
        public void AFormWithoutSavedStateOrWithBadStateOpensCentred()
        {
            using (StateForm form = new StateForm())
            {
                form.LoadState();
                // With nothing saved, LoadState centres the form on its parent.
                Assert.Equal(FormStartPosition.CenterParent, form.StartPosition);
            }
            // Writes a non-numeric X under the form's key in the section named after the product.
            // A stored state that cannot be read gives the Windows default location instead of
            // centring.
            FendeVel.Platform.DFRegistryAccess.WriteIniFile(Application.ProductName, "StateForm_DesktopX", "left");
            using (StateForm form = new StateForm())
            {
                form.LoadState();
                Assert.Equal(FormStartPosition.WindowsDefaultLocation, form.StartPosition);
            }
        }
    }
}

namespace FendeVel.Controls.Tests
{
    public class OpenQkbFormTests : IDisposable
    {
        /// <summary>
        /// A per-test folder that holds both the configuration folder and the settings file, and is
        /// removed with everything in it in Dispose.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public OpenQkbFormTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", dir);
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", Path.Combine(dir, "settings.ini"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", null);
            Environment.SetEnvironmentVariable("DFEXPORTS_INI", null);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ListsUserThenSystemQkbsAndKeepsTheSplitterBetweenOpens()
        {
            // Each list value names entries separated by semicolons, and each entry is "display
            // name;path". The user list and the system list are written separately.
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting("QKB", "QKBLIST", "Q1;Q2");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting("QKB", "Q1", "Mine;" + dir);
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting("QKB", "Q2", "Shared;/home/qkb");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteSystemSetting("QKB", "QKBLIST", "S1;S2");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteSystemSetting("QKB", "S1", "Shared;/srv/qkb");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteSystemSetting("QKB", "S2", "Site;/srv/site");

            using (OpenQKBForm form = new OpenQKBForm("Tool", null, null, "ENUSA|FRFRA", true))
            {
                form.Show();
                // Find with true searches nested containers, because the list sits inside the
                // split container.
                ListView qkbs = (ListView)form.Controls.Find("listViewQKB", true)[0];
                List<string> rows = new List<string>();
                foreach (ListViewItem item in qkbs.Items)
                    rows.Add(item.Text + "=" + item.SubItems[1].Text + ":" + item.ImageIndex);
                // User entries come first with image 2, then system entries with image 3. The
                // system entry S1 is missing because it shares the name "Shared" with a user
                // entry, so only the user's /home/qkb is listed.
                Assert.Equal(new[] { "Mine=" + dir + ":2", "Shared=/home/qkb:2", "Site=/srv/site:3" }, rows);
                SplitContainer split = (SplitContainer)form.Controls.Find("splitContainer1", true)[0];
                split.SplitterDistance = 150;
                form.Close();
            }
            // Closing the form has stored the splitter distance under the "Tool" name by the time
            // it is disposed.
            Assert.Equal("150", FendeVel.Unity.DotNetCurVer.DFCurVer.ReadUserConfigSetting("Tool", "OpenQKBFormSplitter"));
            using (OpenQKBForm form = new OpenQKBForm("Tool", null, null, "", true))
            {
                // The new form has the stored distance without being shown, so it is applied
                // during construction.
                Assert.Equal(150, ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).SplitterDistance);
            }
        }

        [Fact]
        public void AnUnlicensedLocaleCanNeitherBeTickedNorSelectedWithAll()
        {
            string qkb = Path.Combine(dir, "qkb");
            Directory.CreateDirectory(Path.Combine(qkb, "locale"));
            // A minimal locale file whose description line becomes the item's text.
            File.WriteAllText(Path.Combine(qkb, "locale", "ENUSA.loc.qkb"), "description=English (United States)\n");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting("QKB", "QKBLIST", "Q1");
            FendeVel.Unity.DotNetCurVer.DFCurVer.WriteUserSetting("QKB", "Q1", "Mine;" + qkb);

            using (OpenQKBForm form = new OpenQKBForm("Tool", null, qkb, "", true))
            {
                form.Show();
                ListView locales = (ListView)form.Controls.Find("listViewLocales", true)[0];
                // The locale list is not filled at once after Show, so this loop pumps the message
                // queue until an item appears or ten seconds pass. If the list stays empty, the
                // index below fails.
                for (DateTime end = DateTime.Now.AddSeconds(10); locales.Items.Count == 0 && DateTime.Now < end; System.Threading.Thread.Sleep(10))
                    Application.DoEvents();
                // The description is followed by the unlicensed marker.
                Assert.Equal("English (United States) [Not licensed]", locales.Items[0].Text);

                // A click on the item's box sets its Checked, as this does; the licence layer refuses every locale.
                locales.Items[0].Checked = true;
                Assert.False(locales.Items[0].Checked);
                ((CheckBox)form.Controls.Find("checkBoxSelect", true)[0]).Checked = true;
                // Ticking the select-all box leaves no locale ticked, because the only locale is
                // unlicensed.
                Assert.Empty(locales.CheckedItems);
                form.Close();
            }
        }
    }
}
