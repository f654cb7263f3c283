/*
 * Unit tests for the general utility types; each test builds its own objects and checks results
 * only through their public members. The ConfigProperty tests turn KEY=VALUE text into elements
 * and render those elements back, with states, masking and XML. The other classes cover the
 * Chameleon and Specification pair, encryption on empty input, FlagState equality, a tree model
 * that grows branches toward a selection, the MRU stack, ID wrapping, string helpers and a
 * value-sorted dictionary. No test reads state that another test leaves, so they can run in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using FendeVel.Platform.General;
using Xunit;

namespace FendeVel.Platform.General.Tests
{
    public class ConfigPropertyTests
    {
        [Fact]
        public void ParsesConnectStringAndWritesItBack()
        {
            var config = new ConfigProperty();
            // Add splits each text at the equals sign into a key and a value. The three calls give
            // Count 3, and ValueOf finds a value by its key.
            config.Add("DSN=Sales");
            config.Add("UID=ann");
            config.Add("PWD=secret");
            Assert.Equal(3, config.Count);
            Assert.Equal("Sales", config.ValueOf("DSN"));
            // Each element renders as KEY=VALUE followed by a semicolon and a space, the last one
            // included, so the output ends in a semicolon and a space.
            Assert.Equal("DSN=Sales; UID=ann; PWD=secret; ", config.ToPropertyString());
        }

        [Fact]
        public void DroppedElementsLeaveThePlainFormOnly()
        {
            var config = new ConfigProperty();
            config.Add("A=1");
            config.Add("B=2");
            // Marking B as Drop keeps it in the list. The plain ToPropertyString leaves it out,
            // ToPropertyString(true) still writes it, and only RemoveDropped takes it out for
            // good.
            config.SetState("B", ConfigState.Drop);
            Assert.DoesNotContain("B=2", config.ToPropertyString());
            Assert.Contains("B=2", config.ToPropertyString(true));
            config.RemoveDropped();
            Assert.False(config.Contains("B"));
        }

        [Fact]
        public void SetValuesUpdatesExistingAndAppendsNewKeys()
        {
            var config = new ConfigProperty();
            config.Add("A=1");
            var other = new ConfigProperty();
            other.Add("A=9");
            other.Add("C=3");
            // SetValues copies from other into config. A already exists, so its value goes from 1
            // to 9. C does not exist, so it is appended with 3.
            ConfigHelper.SetValues(config, other);
            Assert.Equal("9", config.ValueOf("A"));
            Assert.Equal("3", config.ValueOf("C"));
        }

        [Fact]
        public void CleanVerifyRemovesEntriesWithoutValue()
        {
            var config = new ConfigProperty();
            // These elements go in through the constructor rather than Add, so no text is parsed
            // and B gets a value of one space.
            config.Elements.Add(new ConfigProperty("A", "1"));
            config.Elements.Add(new ConfigProperty("B", " "));
            // A value of only whitespace counts as no value, so B goes and A stays. The returned 1
            // here equals both the removed count and the kept count.
            Assert.Equal(1, ConfigHelper.CleanVerify(config));
            Assert.True(config.Contains("A"));
        }

        [Fact]
        public void RemoveNotDropsTheOtherElementAndPasswordsAreMasked()
        {
            var config = new ConfigProperty();
            config.Add("UID=ann");
            config.Add("PWD=secret");
            // The second argument masks the PWD value with asterisks, while UID stays readable.
            Assert.Equal("UID=ann; PWD=******; ", config.ToPropertyString(false, true));
            // RemoveNot keeps only the named key and takes every other element out.
            config.RemoveNot("UID");
            Assert.Equal("UID=ann; ", config.ToPropertyString());
        }

        [Fact]
        public void XmlStringEscapesMarkupInValues()
        {
            var config = new ConfigProperty("ROOT", "");
            config.Elements.Add(new ConfigProperty("PWD", "a<b&c"));
            var doc = new System.Xml.XmlDocument();
            // The root element takes its name from the key ROOT and holds one child per element.
            // The < and & in the value must be escaped for LoadXml to succeed, and InnerText then
            // gives the original text back.
            doc.LoadXml(config.ToXMLString());
            Assert.Equal("a<b&c", doc.DocumentElement["PWD"].InnerText);
        }

        [Fact]
        public void PropertyFromStringWithoutEqualsKeepsWholeKey()
        {
            // Text with no equals sign becomes a key with an empty value rather than an error.
            var prop = ConfigHelper.PropertyFromString("JUSTKEY");
            Assert.Equal("JUSTKEY", prop.Key);
            Assert.Equal(string.Empty, prop.Value);
        }
    }

    public class ChameleonTests
    {
        private static Specification MakeSpec()
        {
            var spec = new Specification("Conn");
            // The name has spaces on both sides. The indexer and FindByName still find it as Port,
            // and Name reads back trimmed.
            spec.Properties.Add(new SpecificationProperty { Name = " Port ", DataType = typeof(int), DefaultValue = 5432 });
            spec.Properties.Add(new SpecificationProperty { Name = "Host", DataType = typeof(string), DefaultValue = "localhost" });
            return spec;
        }

        [Fact]
        public void TakesPropertiesFromSpecificationAndTracksChanges()
        {
            var cham = new Chameleon(MakeSpec());
            Assert.Equal("Conn", cham.Name);
            // Until something is written, the indexer answers the specification's DefaultValue and
            // Changed stays false.
            Assert.Equal(5432, cham["Port"]);
            Assert.False(cham.Changed);
            // One write sets Changed, and ToChangedList then holds that single property.
            cham["Port"] = 6000;
            Assert.True(cham.Changed);
            Assert.Single(cham.ToChangedList());
            // A name the specification lacks throws ArgumentException instead of returning null.
            Assert.Throws<ArgumentException>(() => cham["Nope"]);
        }

        [Fact]
        public void SpecificationFindsAndSerializes()
        {
            var spec = MakeSpec();
            Assert.Equal("Port", spec.FindByName("Port").Name);
            // Lookup is case-sensitive: port does not match Port.
            Assert.Null(spec.FindByName("port"));
            var ser = new XmlSerializer(typeof(Specification));
            var sw = new StringWriter();
            ser.Serialize(sw, spec);
            // An XmlSerializer round trip keeps both properties and their order.
            var back = (Specification)ser.Deserialize(new StringReader(sw.ToString()));
            Assert.Equal(2, back.Properties.Count);
            Assert.Equal("Host", back.Properties[1].Name);
        }
    }

    public class EncryptTests
    {
        // The key comes from PasswordDeriveBytes.CryptDeriveKey (Windows CryptoAPI), which Mono does not
        // support, so the round trip itself runs on Windows only; both directions then answer empty text.
        [Fact]
        public void EmptyOrUnreadableInputGivesEmptyText()
        {
            Assert.Equal(string.Empty, Encrypt.EncryptString(null));
            Assert.Equal(string.Empty, Encrypt.DecryptString(string.Empty));
            Assert.Equal(string.Empty, Encrypt.DecryptString("not base64!"));
        }
    }

    public class FlagStateTests
    {
        [Fact]
        public void EqualStatesCompareEqualAndTopBitReadsBack()
        {
            // Boxing the value as object makes the calls below use Equals(object), which accepts
            // either another FlagState or a uint with the same value.
            object state = new FlagState(5);
            Assert.True(state.Equals(new FlagState(5)));
            Assert.True(state.Equals(5u));
            var all = new FlagState();
            all.SetAll();
            // Copying State into a fresh FlagState must carry every bit, the top one included, so
            // that Value reads uint.MaxValue.
            var back = new FlagState { State = all.State };
            Assert.Equal(uint.MaxValue, back.Value);
        }
    }

    public class TreeTests
    {
        private class Model : TreeModel<TreeNode<string>, string>
        {
            public override IList<string> GetChildren(string item)
            {
                // Items shorter than three characters get two children by appending a and b. So r
                // leads to ra and rb, ra leads to raa and rab, and three-character items are
                // leaves.
                return item.Length < 3 ? new List<string> { item + "a", item + "b" } : new List<string>();
            }
            public override bool CanHaveChildren(string item) { return item.Length < 3; }
        }

        [Fact]
        public void SelectingAnItemLoadsItsBranch()
        {
            var model = new Model();
            model.AddRoot("r");
            model.AddRoot("s");
            model.SelectedItem = "rab";
            // To reach the selection, synching has to walk r, then ra, then rab. The branch under
            // s does not receive rab.
            Assert.True(model.SynchTreeWithSelection());
            Assert.True(model.RootNodes[0].DeepContains("rab"));
            Assert.False(model.RootNodes[1].DeepContains("rab"));
        }

        [Fact]
        public void RootsAreAddedRemovedAndCleared()
        {
            var model = new Model();
            model.SetRoot("r", true);
            model.AddRoot("s");
            // RemoveRoot answers true when it removes r and false once r is no longer a root,
            // which leaves only s.
            Assert.True(model.RemoveRoot("r"));
            Assert.False(model.RemoveRoot("r"));
            Assert.Single(model.RootNodes);
            model.Clear();
            Assert.Empty(model.RootNodes);
        }
    }

    public class MruTests
    {
        [Fact]
        public void CurrentMovesToStackAndComesBack()
        {
            var mru = new MRUStack();
            // Setting Current pushes the previous current item onto the stack, so after two.txt is
            // set, one.txt is the single stacked entry.
            mru.Current = "/data/one.txt";
            mru.Current = "/data/two.txt";
            Assert.Equal(1, mru.Count);
            // GetLast makes the stacked one.txt current and pushes two.txt in its place. That is
            // why Count is still 1 and Stack[0] is two.txt.
            Assert.Equal("/data/one.txt", mru.GetLast());
            Assert.Equal(1, mru.Count);
            Assert.Equal("/data/two.txt", mru.Stack[0].FullPath);
        }

        [Fact]
        public void ItemParsesExpressionAndShortensLongPaths()
        {
            var stamp = new DateTime(2020, 5, 6, 7, 8, 9);
            // The expression is split at the tilde into the full path and the time stamp, and
            // Extension keeps its leading dot.
            var item = new MRUItem("/a/b/file.txt~" + stamp);
            Assert.Equal("/a/b/file.txt", item.FullPath);
            Assert.Equal(stamp, item.TimeStamp);
            Assert.Equal(".txt", item.Extension);
            Assert.Equal(MRUItem.NewName, new MRUItem().FileName);
            // A path longer than MaxLength is cut to exactly MaxLength characters. The cut keeps
            // the file name and is marked with three dots.
            var longItem = new MRUItem("/" + new string('x', 60) + "/name.txt");
            Assert.EndsWith("...name.txt", longItem.ToString());
            Assert.Equal(MRUItem.MaxLength, longItem.ToString().Length);
        }
    }

    public class IdGeneratorTests
    {
        [Fact]
        public void CountsUpAndWrapsAtMaximum()
        {
            // Counting starts above the first bound, so 10 gives 11. The step that would reach the
            // maximum 12 gives 10 instead.
            var gen = new IDGenerator(10, 12);
            Assert.Equal(11, gen.NextID);
            Assert.Equal(10, gen.NextID);
            // 5 is below the minimum, and Current reads 10 afterwards.
            gen.SetCurrent(5);
            Assert.Equal(10, gen.Current);
            Assert.True(IDGenerator.IsInvalid(-1));
            // With one bound, the first ID is that bound plus one, 1001 here.
            Assert.Equal(1001, new IDGenerator(1000).NextID);
        }
    }

    public class StringUtilTests
    {
        private enum Color { Red, Green }

        [Fact]
        public void FormatsAndCounts()
        {
            // Whitespace inside the text is removed as well as at the ends, tabs included.
            Assert.Equal("abc", StringUtil.RemoveWhiteSpace(" a b\tc "));
            Assert.Equal("Hello World", StringUtil.FormatString("hELLO wORLD", TextFormat.ProperCase));
            // ProperCase lowercases every letter after the first, but a Mc prefix also capitalises
            // the letter that follows it.
            Assert.Equal("John McDonald", StringUtil.ProperCase("john mcdonald"));
            // The trailing comma counts too: a,b,c, holds three separators, so the result is 3.
            Assert.Equal(3, StringUtil.CountOf("a,b,c,", ','));
            Assert.Equal("a,b", StringUtil.ListToDelimited(new List<string> { "a", "b" }));
            // FromString matches enum names regardless of case and returns the given default when
            // no name matches, as blue shows.
            Assert.Equal(Color.Green, StringUtil.FromString("green", Color.Red));
            Assert.Equal(Color.Red, StringUtil.FromString("blue", Color.Red));
        }

        [Fact]
        public void ObscuresTheValueAfterTheKey()
        {
            // The key is matched regardless of case, and only the value after it is replaced;
            // spaces around the equals sign are kept. Passing false as the third argument leaves
            // the text unchanged.
            Assert.Equal("UID=ann;PWD=******;", StringUtil.ObscureValue("UID=ann;PWD=secret;", "pwd"));
            Assert.Equal("UID=ann; PWD = ******;", StringUtil.ObscureValue("UID=ann; PWD = secret;", "pwd"));
            Assert.Equal("UID=ann;PWD=secret;", StringUtil.ObscureValue("UID=ann;PWD=secret;", "pwd", false));
        }
    }

    public class ValueSortedDictionaryTests
    {
        [Fact]
        public void SortsValuesNaturallyOrWithComparer()
        {
            var dict = new ValueSortedDictionary<string, int> { { "a", 3 }, { "b", 1 }, { "c", 2 } };
            Assert.Equal(new[] { 1, 2, 3 }, dict.SortedValues);
            // A comparer assigned after the dictionary is filled takes effect on the next read of
            // SortedValues, here reversing the order.
            dict.SortComparer = Comparer<int>.Create((x, y) => y.CompareTo(x));
            Assert.Equal(new[] { 3, 2, 1 }, dict.SortedValues);
        }
    }
}
