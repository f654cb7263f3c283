/*
 * Each test saves a Scheme to a new temp folder through CustomizeDataAccessService. A second
 * Scheme that knows only the folder and short name then reads it back through InitOptions.
 * Settings and entries are saved by separate calls, SaveSettings and SaveEntries. The tests check
 * that each survives the other and that a missing file is reported through the out error string.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Services;
using Xunit;

namespace FendeVel.Unity.CustomizeEditors.Tests
{
    /// <summary>Jobs H4 and H5: a scheme's settings and entries are saved and read back through its data access service.</summary>
    public class SchemeTests
    {
        /// <summary>
        /// The folder is created empty and never deleted by these tests.
        /// </summary>
        private static string NewQkbFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "qkb-" + Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        [Fact]
        public void NewSchemeIsCreatedSavedAndReadBack()
        {
            string qkb = NewQkbFolder();
            var service = new CustomizeDataAccessService(null, null);
            // Every setting is given a non-default value, so each one can be checked after the
            // read.
            var scheme = new Scheme(null, service)
            {
                Name = "Cities", Description = "City names", QKBPath = qkb, FilePath = "", Locale = "ENUSA",
                ApplyType = ApplyTypes.Element, IsCaseSensitive = false, IsTrimSpace = true, Sensitivity = 85, MatchDefinitionID = "City"
            };
            string err;

            Assert.True(scheme.SaveSettings(out err), err);
            // The entries are kept in the order given and are compared by Value2 in that order
            // below.
            Assert.True(scheme.SaveEntries(new List<StringPair> { new StringPair("#1", "Number One"), new StringPair("NYC", "New York"), new StringPair("LA", "Los Angeles") }, out err), err);

            var reread = new Scheme(null, service) { QKBPath = qkb, ShortName = scheme.ShortName, Locale = "ENUSA" };
            Assert.True(reread.InitOptions(out err), err);
            Assert.Equal(ApplyTypes.Element, reread.ApplyType);
            Assert.False(reread.IsCaseSensitive);
            Assert.True(reread.IsTrimSpace);
            Assert.Equal(85, reread.Sensitivity);
            Assert.Equal("City", reread.MatchDefinitionID);
            Assert.Equal(new[] { "Number One", "New York", "Los Angeles" }, reread.Entries.Select(e => e.Value2).ToArray());
        }

        [Fact]
        public void SavingSettingsKeepsTheEntries()
        {
            string qkb = NewQkbFolder();
            var service = new CustomizeDataAccessService(null, null);
            // "(None)" is the match definition ID that the test expects to read back as null.
            var scheme = new Scheme(null, service) { Name = "S", QKBPath = qkb, FilePath = "", Locale = "ENUSA", MatchDefinitionID = "(None)", IsTrimSpace = true, IsCaseSensitive = true };
            string err;
            Assert.True(scheme.SaveSettings(out err), err);
            Assert.True(scheme.SaveEntries(new List<StringPair> { new StringPair("A", "B") }, out err), err);

            // A second settings save comes after the entries are written. It must change
            // Sensitivity without losing the entry.
            scheme.Sensitivity = 70;
            Assert.True(scheme.SaveSettings(out err), err);

            var reread = new Scheme(null, service) { QKBPath = qkb, ShortName = scheme.ShortName };
            Assert.True(reread.InitOptions(out err), err);
            Assert.Equal(70, reread.Sensitivity);
            Assert.Null(reread.MatchDefinitionID);
            Assert.Equal("B", reread.Entries.Single().Value2);
        }

        [Fact]
        public void MissingSchemeFileIsReported()
        {
            // ShortName names a file that does not exist in the new empty folder.
            var scheme = new Scheme(null, new CustomizeDataAccessService(null, null)) { QKBPath = NewQkbFolder(), ShortName = "absent.sch" };
            string err;

            Assert.False(scheme.InitOptions(out err));
            // Only the fixed prefix is checked. The rest of the message carries the underlying
            // cause.
            Assert.StartsWith("Unable to get scheme options due to:", err);
        }
    }
}
