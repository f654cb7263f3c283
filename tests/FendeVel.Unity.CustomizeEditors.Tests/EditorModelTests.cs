/*
 * Tests the editor models without any window open. They save schemes to fresh temp folders through
 * CustomizeDataAccessService and read them back, rank a ClusterModel's report items, and load a
 * token combination rule through OpenDefinition. They also drive two list view models resolved
 * from a Unity container whose undo manager and error service are registered as null. Each test
 * builds its own objects. Only Env.UseResources is shared between tests, and it swaps the resource
 * manager once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ActionsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingNoSLNTokenCategoryMaxWordsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Unity;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>
    /// What the editors write back and show: a scheme saved again as it was read, the suggested standards of a cluster
    /// report, a token combination rule's actions, and the list views' rows as their property items change.
    /// </summary>
    public class EditorModelTests
    {
        [Fact]
        public void ASchemeWithoutMatchDefinitionStaysWithoutOneWhenSavedAgain()
        {
            // A random folder name gives each run an empty folder to write into. The test does not
            // delete it afterwards.
            string qkb = Path.Combine(Path.GetTempPath(), "qkb-" + Path.GetRandomFileName());
            Directory.CreateDirectory(qkb);
            var service = new CustomizeDataAccessService(null, null);
            // "(None)" is the value that should not survive. The test expects it to read back as
            // null after a save, a read, a second save and a second read.
            var scheme = new Scheme(null, service) { Name = "S", QKBPath = qkb, FilePath = "", Locale = "ENUSA", MatchDefinitionID = "(None)", IsTrimSpace = true, IsCaseSensitive = true };
            string err;
            Assert.True(scheme.SaveSettings(out err), err);

            // A reader needs only the folder and the ShortName the first scheme holds after
            // SaveSettings.
            var read = new Scheme(null, service) { QKBPath = qkb, ShortName = scheme.ShortName };
            Assert.True(read.InitOptions(out err), err);
            // Saving what InitOptions just read is the round trip under test. Whatever the read
            // turned "(None)" into is what gets written this time.
            Assert.True(read.SaveSettings(out err), err);

            var again = new Scheme(null, service) { QKBPath = qkb, ShortName = scheme.ShortName };
            Assert.True(again.InitOptions(out err), err);
            Assert.Null(again.MatchDefinitionID);
        }

        [Fact]
        public void ATieForTheHighestCountSuggestsTheFirstOfThem()
        {
            // ClusterModel is built with null arguments, since only its report list and
            // ResetSuggestedStandard are used.
            var model = new ClusterModel(null, null);
            // Cluster "1" has CA and Calif tied at 20 with California at 3, so every row of it
            // should get CA, the first of the tied rows added. Cluster "2" has only IL, which
            // suggests itself.
            model.ListRep.Add(new ReportItem("1", "CA", 20));
            model.ListRep.Add(new ReportItem("1", "Calif", 20));
            model.ListRep.Add(new ReportItem("1", "California", 3));
            model.ListRep.Add(new ReportItem("2", "IL", 5));

            model.ResetSuggestedStandard();

            Assert.Equal(new[] { "CA", "CA", "CA", "IL" }, model.ListRep.Select(i => i.SuggestedStandard));
        }

        [Fact]
        public void AnActionWithoutReplacementIsWrittenBackEmpty()
        {
            // The datatype gets both tokens so the rule's actions can name them.
            var definition = new Definition();
            definition.GetDatatype().AddToken("GIVEN");
            definition.GetDatatype().AddToken("FAMILY");
            var rule = new DefNodeTokenCombRule();
            definition.AddNode(rule);
            // GIVEN maps to the empty string, which is the action without a replacement. FAMILY
            // maps to GIVEN as an ordinary action.
            rule.Actions(new Dictionary<string, string> { { "GIVEN", "" }, { "FAMILY", "GIVEN" } });
            INodePM pm = new OpenDefinition(definition).Load<NodeTokenCombRulePM>(rule);

            // What an edit of the actions list runs; the edit itself goes on to NodePMBase.OnPropertyChanged first,
            // whose WPF types Mono cannot load.
            typeof(NodeTokenCombRulePM).GetMethod("UpdateActions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pm, null);

            // The empty replacement must be written back as empty. It must not be replaced by a
            // token or dropped, since a dropped key would throw here.
            Assert.Equal("", rule.Actions()["GIVEN"]);
            Assert.Equal("GIVEN", rule.Actions()["FAMILY"]);
        }

        [Fact]
        public void ATokenMappingViewFollowsTheTokensOfItsItem()
        {
            var container = new UnityContainer();
            // Null registrations only let the view model's constructor resolve its dependencies.
            container.RegisterInstance<IUndoManager>(null);
            container.RegisterInstance<IQKBErrorService>(null);
            var item = new PropertyTokenMappingNoSLNTokenCategoryMaxWordsItem(new List<NoSolutionMapping>(), new List<AbbrevDescInfo>(), "");
            var pm = new TokenMappingNoSLNTokenCategoryMaxWordsViewPM(container) { Item = item };
            // With an empty item there is no token to select, so the index is -1.
            Assert.Null(pm.SelectedToken);
            Assert.Equal(-1, pm.SelectedIndex);

            item.Items = new List<NoSolutionMapping> { new NoSolutionMapping("GIVEN", new List<KeyValuePair<AbbrevDescInfo, string>>()) };
            // Items is replaced twice. The view must follow the latest list, selecting FAMILY,
            // while pm.Items stays empty because that mapping carries no entries.
            item.Items = new List<NoSolutionMapping> { new NoSolutionMapping("FAMILY", new List<KeyValuePair<AbbrevDescInfo, string>>()) };

            Assert.Equal("FAMILY", pm.SelectedToken);
            Assert.Empty(pm.Items);
        }

        [Fact]
        public void AnUndoneActionEditShowsAgainInItsRow()
        {
            Env.UseResources();
            var container = new UnityContainer();
            container.RegisterInstance<IUndoManager>(null);
            container.RegisterInstance<IQKBErrorService>(null);
            // There is one action, GIVEN to FAMILY, offered over the token list GIVEN and FAMILY.
            var item = new PropertyActionsItem("Actions", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("GIVEN", "FAMILY") }, new List<string> { "GIVEN", "FAMILY" }, null);
            var pm = new ActionsViewPM(container) { Item = item };

            // As undo puts the earlier value back into the stored list.
            item.Items[0] = new KeyValuePair<string, string>("GIVEN", "GIVEN");

            // A row's Token holds an index into pm.Tokens, not the token text. After the stored
            // pair changes to GIVEN, the row must hold GIVEN's index.
            Assert.Equal(pm.Tokens.IndexOf("GIVEN"), pm.Items.Single().Token);
        }
    }
}
