using System.Collections.Generic;
using System.Windows.Forms;
using FendeVel.Platform;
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
                Assert.Empty(t.Dlg.Unexpected);
            }
        }
    }
}
