/*
 * Builds a project from a text file and checks the resulting rows: one row per distinct value with
 * its frequency, numbers shown with a /NUM tag, and NAME as the sought category.
 */
using System.Collections;
using Xunit;

namespace FendeVel.ParseTool.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void P4_NewDefinitionFromATextFileListsEachValueOnceWithNumbersTaggedNum()
        {
            using (Tool t = new Tool())
            {
                Workflows.NewFromTextFile(t);
                Assert.Empty(t.Dlg.Unexpected);
                IList rows = Workflows.Rows(t);
                Assert.Equal(3, rows.Count);
                object john = Workflows.Row(t, "JOHN SMITH");
                // A FreqCount of 2 shows that the repeated value was counted rather than listed
                // twice.
                Assert.Equal(2, Priv.Get<int>(john, "FreqCount"));
                Assert.Equal("JOHN SMITH", Workflows.Words(john));
                object acme = Workflows.Row(t, "ACME 42 INC");
                Assert.Equal("ACME 42/NUM INC", Workflows.Words(acme));
                Assert.Equal(33, Priv.Get<int>(acme, "PctComplete"));
                Assert.Equal("NAME", t.Project.SoughtCategory);
            }
        }
    }
}
