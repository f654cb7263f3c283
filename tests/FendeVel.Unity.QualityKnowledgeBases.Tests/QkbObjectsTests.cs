/*
 * Checks object behaviour that needs no server or engine session. It covers QKBInfo reading
 * dfx.meta, short-name generation for library files, locale tree types, ancestry and comparison,
 * and data-type equality. It also covers the CSV table writer and a non-public definition-type
 * converter reached through reflection. Tree builds locale trees by hand, adding children directly
 * and setting the non-public Parent through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.PresentationModels;
using FendeVel.Unity.QualityKnowledgeBases.Properties;
using FendeVel.Unity.QualityKnowledgeBases.Utils;
using Xunit;

namespace FendeVel.Unity.QualityKnowledgeBases.Tests
{
    /// <summary>QKB folder facts, short names, locale tree rules, comparers, the CSV writer and the type converter.</summary>
    public class QkbObjectsTests
    {
        [Fact]
        public void QKBInfo_ReadsProductAndVersionFromDfxMeta()
        {
            using (var folder = new QkbFolder())
            {
                // Spaces around the path are trimmed, so Location comes back equal to the bare
                // path.
                var info = new QKBInfo(" " + folder.Path + " ");
                Assert.True(info.IsValidate);
                Assert.Equal(Resources.QKBProductNameCI, info.Product);
                // Version 31 comes from the end of the description line 'Quality Knowledge Base -
                // 31'.
                Assert.Equal("31", info.Version);
                Assert.Equal(string.Format(Resources.QKBDefaultNameFmt, "31"), info.Name);
                Assert.Equal(folder.Path, info.Location);

                // DMSQKB reads the same version from its location.
                var qkb = new DMSQKB(null, "x", folder.Path);
                Assert.Equal("31", qkb.Version);
            }
        }

        [Fact]
        public void QKBInfo_IsInvalid_WithoutMetaOrWithAnotherProduct()
        {
            using (var bare = new QkbFolder(withMeta: false))
            using (var other = new QkbFolder(withMeta: false))
            {
                // Another product name makes the folder invalid, but Product still reports the
                // name that was read.
                other.Write("dfx.meta", "name=Other-CI", "description=x - 2");
                Assert.False(new QKBInfo(bare.Path).IsValidate);
                var info = new QKBInfo(other.Path);
                Assert.False(info.IsValidate);
                Assert.Equal("Other-CI", info.Product);

                // The meta file is rewritten with name QKB-XY-Z and no description line, which is
                // accepted below.
                other.Write("dfx.meta", "name=QKB-XY-Z");
                // Location is moved away and back, so setting it makes the folder be read again
                // and picks up the rewritten meta.
                info.Location = bare.Path;
                info.Location = other.Path;
                Assert.True(info.IsValidate);
                Assert.Equal("QKB-XY-Z", info.Product);
            }
        }

        [Fact]
        public void QKBInfo_NewLocationWithoutMeta_DropsTheOldValues()
        {
            using (var meta = new QkbFolder())
            using (var bare = new QkbFolder(withMeta: false))
            {
                var info = new QKBInfo(meta.Path);
                // Moving to a folder without dfx.meta clears Name, Version and Product instead of
                // keeping the earlier folder's values.
                info.Location = bare.Path;
                Assert.False(info.IsValidate);
                Assert.Null(info.Name);
                Assert.Null(info.Version);
                Assert.Null(info.Product);
            }
        }

        [Fact]
        public void ShortName_EscapesInvalidCharacters_AndNumbersTakenNames()
        {
            using (var folder = new QkbFolder())
            {
                string dir = Path.Combine(folder.Path, "grammar") + Path.DirectorySeparatorChar;
                // '/' and '%' become %2F and %25, and the extension is appended.
                Assert.Equal("a%2Fb%25c.gmr", QKBFileEntity.GenerateShortNameFor("a/b%c", ".gmr", dir));
                // Names grammar.gmr.qkb already exists in the fixture, so suffix 1 is added.
                Assert.Equal("Names grammar1.gmr", QKBFileEntity.GenerateShortNameFor("Names grammar", ".gmr", dir));
                // A lock file also counts as a taken name, which pushes the number to 2.
                File.WriteAllText(Path.Combine(dir, "Names grammar1.gmr.qkb.lck"), "");
                Assert.Equal("Names grammar2.gmr", QKBFileEntity.GenerateShortNameFor("Names grammar", ".gmr", dir));

                string longName = QKBFileEntity.GenerateShortNameFor(new string('n', 400), ".gmr", dir);
                // Long names are cut so that the path stays within 256 characters: the base keeps
                // 256 - dir.Length - 12 characters and then gets .gmr; for example, with a
                // 60-character dir that is 184 + 4 = 188.
                Assert.Equal(256 - dir.Length - 12 + ".gmr".Length, longName.Length);
            }
        }

        /// <summary>
        /// Builds GLOBAL with children EN and FR, and EN with child ENUSA, linking each pair both
        /// ways.
        /// </summary>
        private static QKBLocale[] Tree(IDMSQKB qkb)
        {
            var global = new QKBLocale(qkb, "GLOBAL", "Global");
            var en = new QKBLocale(qkb, "EN", "English") { };
            var enusa = new QKBLocale(qkb, "ENUSA", "English (United States)");
            var fr = new QKBLocale(qkb, "FR", "French");
            global.ChildrenLocale.Add(en);
            global.ChildrenLocale.Add(fr);
            en.ChildrenLocale.Add(enusa);
            SetParent(en, global);
            SetParent(fr, global);
            SetParent(enusa, en);
            return new[] { global, en, enusa, fr };
        }

        private static void SetParent(QKBLocale child, QKBLocale parent)
        {
            typeof(QKBLocale).GetProperty("Parent").SetValue(child, parent, null);
        }

        [Fact]
        public void LocaleTree_TypesAncestryAndOrder()
        {
            var qkb = new DMSQKB("K", "Q", "/q");
            var t = Tree(qkb);
            QKBLocale global = t[0], en = t[1], enusa = t[2], fr = t[3];

            // LocaleType follows depth: the root is global, its children are languages, and the
            // next level down are locales.
            Assert.Equal(QKBEntityTypes.LocaleGlobal, global.LocaleType);
            Assert.Equal(QKBEntityTypes.LocaleLanguage, en.LocaleType);
            Assert.Equal(QKBEntityTypes.LocaleLocale, enusa.LocaleType);
            // IsDescendant(ancestor, descendant) works in one direction only and is false across
            // branches.
            Assert.True(QKBLocale.IsDescendant(global, enusa));
            Assert.False(QKBLocale.IsDescendant(enusa, global));
            Assert.False(QKBLocale.IsDescendant(fr, enusa));

            // Here Compare(a, b) gives depth(b) - depth(a): global 0 against ENUSA 2 gives 2,
            // ENUSA 2 against EN 1 gives -1, and FR 1 against ENUSA 2 gives 1.
            Assert.Equal(2, QKBLocale.Compare(global, enusa));
            Assert.Equal(-1, QKBLocale.Compare(enusa, en));
            Assert.Equal(1, QKBLocale.Compare(fr, enusa));
            Assert.Equal(QKBLocale.GetID(qkb, "ENUSA"), enusa.ID);
            // Without a QKB the ID is the empty string.
            Assert.Equal(string.Empty, QKBLocale.GetID(null, "ENUSA"));
        }

        [Fact]
        public void DataTypeComparer_SameNameInSameLocaleOnly()
        {
            var qkb = new DMSQKB("K", "Q", "/q");
            var t = Tree(qkb);
            var list = new List<IQKBDataType>
            {
                new QKBDataType(t[1], NewDatatype("Name")),
                new QKBDataType(t[1], NewDatatype("Name")),
                new QKBDataType(t[2], NewDatatype("Name")),
                new QKBDataType(t[2], NewDatatype("Address")),
            };
            // The two EN Name entries collapse into one, while ENUSA Name and ENUSA Address stay
            // separate, giving 3.
            Assert.Equal(3, list.Distinct(new DataTypeComparer()).Count());
            // Two nulls compare as equal.
            Assert.True(new DataTypeComparer().Equals(null, null));
        }

        [Fact]
        public void EqualDataTypes_AreOneKeyInHashedCollections()
        {
            var en = Tree(new DMSQKB("K", "Q", "/q"))[1];
            var list = new List<IQKBDataType> { new QKBDataType(en, NewDatatype("Name")), new QKBDataType(en, NewDatatype("Name")) };
            // The default Distinct uses Equals and GetHashCode, so equal data types must also hash
            // alike to collapse into one.
            Assert.Single(list.Distinct());
        }

        [Fact]
        public void ImportDefPM_IsUnequalToAnotherType()
        {
            // Equals against a string with the same name is false.
            Assert.False(new ImportDefPM { Name = "Name Match" }.Equals("Name Match"));
        }

        private static FendeVel.BlueFusionPP.Datatype NewDatatype(string name)
        {
            var dt = new FendeVel.BlueFusionPP.Datatype();
            dt.SetName(name);
            return dt;
        }

        [Fact]
        public void CsvWriter_QuotesTextAndDoublesQuotes_LeavesOtherTypesBare()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Count", typeof(int));
            table.Columns.Add("Node", typeof(string));
            // The first row has quotes and a comma inside the text and a null string cell.
            table.Rows.Add("say \"hi\", all", 3, null);
            table.Rows.Add("plain", 10, "n");
            string file = Path.GetTempFileName();
            try
            {
                new TableWriter(table).WriteToCSVFile(file);
                // Header names and string cells are quoted with inner quotes doubled, the int is
                // left unquoted, and null is written as nothing.
                Assert.Equal(new[] { "\"Name\",\"Count\",\"Node\"", "\"say \"\"hi\"\", all\",3,", "\"plain\",10,\"n\"" },
                             File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DimeTypeConverter_MapsEveryKindBothWays_AndUnknownToAllDefinitions()
        {
            // The converter type is not public, so it is loaded by name and created with nonPublic
            // set to true.
            Type type = typeof(QKBDataType).Assembly.GetType("FendeVel.Unity.QualityKnowledgeBases.Converters.DefTypeToQKBDIMETypeConverters");
            object converter = Activator.CreateInstance(type, true);
            MethodInfo to = type.GetMethod("ConvertToDIMEType");
            MethodInfo from = type.GetMethod("ConvertFromDIMEType");
            // Every definition kind after AllDefinitions up to LocaleGuess maps to a specific DIME
            // item type and back to itself.
            foreach (QKBDefinitionTypes kind in Enum.GetValues(typeof(QKBDefinitionTypes)).Cast<QKBDefinitionTypes>()
                     .Where(k => k > QKBDefinitionTypes.AllDefinitions && k <= QKBDefinitionTypes.LocaleGuess))
            {
                object dime = to.Invoke(converter, new object[] { kind });
                Assert.NotEqual(FendeVel.QKBDIME.Item.ItemType.Unspecified, dime);
                Assert.Equal(kind, from.Invoke(converter, new[] { dime }));
            }
            // AllDefinitions and Unspecified map to each other in both directions.
            Assert.Equal(FendeVel.QKBDIME.Item.ItemType.Unspecified, to.Invoke(converter, new object[] { QKBDefinitionTypes.AllDefinitions }));
            Assert.Equal(QKBDefinitionTypes.AllDefinitions, from.Invoke(converter, new object[] { FendeVel.QKBDIME.Item.ItemType.Unspecified }));
        }
    }
}
