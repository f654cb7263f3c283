/*
 * Checks that starting the tool loads the QKB and locale held in the user settings, shows the
 * locale in the status bar and fills the likelihood list. It also checks that the locales the QKB
 * dialog lists for a QKB match the ones the engine reports for it, and that the engine can load
 * them all together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FendeVel.BlueFusionPP;
using FendeVel.Platform;
using FendeVel.Unity.DotNetCurVer;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    public class StartupTests
    {
        [Fact]
        public void P2_StartLoadsTheChosenQkbAndLocaleAndListsTheLikelihoods()
        {
            using (Tool t = new Tool())
            {
                Assert.Equal(t.Qkb, t.Bf.GetQKBPath());
                Assert.Equal("ENUSA", t.Bf.GetCurrentLocale());
                Assert.Contains("Locale: English (United States)", t.Field<ToolStripStatusLabel>("localeStatusLabel").Text);
                ComboBox priorities = t.Field<ComboBox>("priorityDropList");
                Assert.Equal(5, priorities.Items.Count);
                Assert.True(t.Field<ToolStripMenuItem>("newProjectMenuItem").Enabled);
                // The fixture's Unexpected list must stay empty, meaning startup raised no dialog
                // that the test did not expect.
                Assert.Empty(t.Dlg.Unexpected);
            }
        }

        [Fact]
        public void P2_TheStartDialogListsTheLocalesOfTheQkbThatTheEngineLoads()
        {
            string qkb = TestEnv.NewQkb();
            // The new QKB is registered under the key Q1, with its value being a display name and
            // the path joined by a semicolon, so the dialog can offer it. The list is emptied
            // again once the dialog has closed.
            DFCurVer.WriteUserSetting("QKB", "QKBLIST", "Q1");
            DFCurVer.WriteUserSetting("QKB", "Q1", "Test;" + qkb);
            List<string> listed = new List<string>();
            using (FendeVel.Controls.Forms.OpenQKBForm d = new FendeVel.Controls.Forms.OpenQKBForm("Tool", null, qkb, "", true))
            {
                d.Show();
                ListView locales = (ListView)d.Controls.Find("listViewLocales", true)[0];
                // The items are read only after Pump returns with the list non-empty.
                Dialogs.Pump(() => locales.Items.Count > 0);
                foreach (ListViewItem item in locales.Items)
                    listed.Add(((LocalePair)item.Tag).GetISOName());
                d.Close();
            }
            DFCurVer.WriteUserSetting("QKB", "QKBLIST", "");

            BlueFusionEdit bf = new BlueFusionEdit();
            string err;
            Assert.True(bf.Init(qkb, out err));
            List<LocaleInfo> engine = new List<LocaleInfo>();
            Assert.True(bf.GetAvailableLocales(engine));
            Assert.Equal(new[] { "ENUSA", "FRFRA" }, listed.OrderBy(l => l));
            // Both lists are sorted before they are compared, so order does not matter. LoadLocale
            // then takes all of the locales at once, joined by a vertical bar.
            Assert.Equal(listed.OrderBy(l => l), engine.Select(l => l.localeName).OrderBy(l => l));
            Assert.Equal(LocaleLoadResults.Success, bf.LoadLocale(string.Join("|", listed), true, true, true, out err));
        }
    }
}
