/*
 * Tests QKBAdminService as a registry of QKB entries kept in DFCurVer's user and system
 * configuration. Each test points FENDEVEL_CONFIG_DIR at its own new temporary directory and
 * builds services through NewService. It checks the config keys written, and what a second service
 * reads back from that directory when it is built. The shared EventAggregator lets a test observe
 * QKBActiveChangedEvent published by a service.
 */
using System;
using System.IO;
using System.Linq;
using FendeVel.Unity.DotNetCurVer;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;
using Microsoft.Practices.Composite.Events;
using Xunit;

namespace FendeVel.Unity.QualityKnowledgeBases.Tests
{
    /// <summary>
    /// The QKB registry as the module builds it (QKBAdminService over the user and system configuration). The locale
    /// service it is given is left out: its icon member needs WPF, which does not run here.
    /// </summary>
    public class RegistryTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, and xUnit creates one instance per test, so each test starts
        /// from an empty configuration directory.
        /// </summary>
        private readonly string configDir = Path.Combine(Path.GetTempPath(), "qkb-cfg-" + Guid.NewGuid().ToString("N"));
        private readonly EventAggregator aggregator = new EventAggregator();

        public RegistryTests()
        {
            // Must be set before any NewService call, because the tests expect a newly built
            // service to load whatever this directory holds.
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", configDir);
        }

        public void Dispose()
        {
            // The variable is process-wide, so it is cleared here; the recursive delete also
            // removes every config file the services wrote.
            Environment.SetEnvironmentVariable("FENDEVEL_CONFIG_DIR", null);
            if (Directory.Exists(configDir)) Directory.Delete(configDir, true);
        }

        private QKBAdminService NewService()
        {
            // Every service in a test shares this one aggregator, so a subscription made in the
            // test sees events from any of them.
            return new QKBAdminService(new UnityContainer(), null, aggregator, null);
        }

        [Fact]
        public void AddedPrivateQKB_IsWrittenToUserConfig_AndReadAtNextStart()
        {
            var svc = NewService();
            Assert.True(svc.CanWriteSystemSettings);
            svc.AddQKB(new DMSQKB(null, "Mine", "/data/qkb/mine") { IsPrivate = true });

            // A private QKB goes to the user config: QKBLIST holds the keys, and each key holds
            // Name;Path;False;True.
            Assert.Equal("QKBKEY_1", DFCurVer.ReadUserConfigSetting("QKB", "QKBLIST"));
            Assert.Equal("Mine;/data/qkb/mine;False;True", DFCurVer.ReadUserConfigSetting("QKB", "QKBKEY_1"));

            // A second service stands in for the next start, with only the config on disk to go
            // by.
            var next = NewService();
            Assert.True(next.Exists("mine", true));
            Assert.False(next.Exists("Mine", false));
        }

        [Fact]
        public void UserActiveQKB_WinsOverAllUsersActive_AndPathIsRewritten()
        {
            var svc = NewService();
            // A shared entry active for all users becomes current and sets the system PATH; its
            // system entry has three fields, not four.
            var shared = new DMSQKB(null, "Shared", "/data/qkb/shared") { IsPrivate = false, IsActiveForAllUser = true };
            svc.AddQKB(shared);
            Assert.Same(shared, svc.CurrentActiveQKB);
            Assert.Equal("/data/qkb/shared", DFCurVer.ReadSystemConfigSetting("QKB", "PATH"));
            Assert.Equal("Shared;/data/qkb/shared;True", DFCurVer.ReadSystemConfigSetting("QKB", "QKBKEY_1"));

            IDMSQKB changedTo = null;
            // Subscribed before the switch so the event it raises is captured.
            aggregator.GetEvent<QKBActiveChangedEvent>().Subscribe(p => changedTo = p.NewValue);
            var mine = new DMSQKB(null, "Mine", "/data/qkb/mine") { IsPrivate = true };
            svc.AddQKB(mine);
            mine.IsActiveForCurrentUser = true;
            // Marking the user QKB active, then ClearDefault and SaveQKBs, makes it current over
            // the all-users entry and writes the user PATH.
            svc.ClearDefault(mine);
            svc.SaveQKBs();

            Assert.Same(mine, svc.CurrentActiveQKB);
            Assert.Same(mine, changedTo);
            Assert.Equal("/data/qkb/mine", DFCurVer.ReadUserConfigSetting("QKB", "PATH"));

            var next = NewService();
            Assert.Equal("Mine", next.CurrentActiveQKB.Name);
        }

        [Fact]
        public void UserPathSetting_ChoosesTheActiveQKB_WhenNoEntrySaysSo()
        {
            // Neither entry is marked active, so only PATH, naming the second path, can pick Two.
            DFCurVer.WriteUserSetting("QKB", "QKBLIST", "QKBKEY_1;QKBKEY_2");
            DFCurVer.WriteUserSetting("QKB", "QKBKEY_1", "One;/q/one;False;True");
            DFCurVer.WriteUserSetting("QKB", "QKBKEY_2", "Two;/q/two;False;True");
            DFCurVer.WriteUserSetting("QKB", "PATH", "/q/two");

            var svc = NewService();

            Assert.Equal("Two", svc.CurrentActiveQKB.Name);
        }

        [Fact]
        public void RemovedPrivateQKB_LeavesTheConfig_ButNotTheDisk()
        {
            // QkbFolder gives a folder holding dfx.meta, which must survive the removal.
            using (var folder = new QkbFolder())
            {
                var svc = NewService();
                var one = new DMSQKB(null, "One", folder.Path) { IsPrivate = true };
                svc.AddQKB(one);
                svc.AddQKB(new DMSQKB(null, "Two", "/q/two") { IsPrivate = true });

                Assert.True(svc.RemoveQKB(one));
                // The entry is already gone, so a repeat removal returns false.
                Assert.False(svc.RemoveQKB(one));

                // The remaining entry Two moves from QKBKEY_2 to QKBKEY_1 when the list is
                // rewritten.
                Assert.Equal("QKBKEY_1", DFCurVer.ReadUserConfigSetting("QKB", "QKBLIST"));
                Assert.Equal("Two;/q/two;False;True", DFCurVer.ReadUserConfigSetting("QKB", "QKBKEY_1"));
                Assert.True(File.Exists(Path.Combine(folder.Path, "dfx.meta")));
                Assert.False(NewService().Exists("One"));
            }
        }

        [Fact]
        public void FolderChecks_NeedAFileToReadOrWrite()
        {
            var svc = NewService();
            using (var withMeta = new QkbFolder())
            {
                // bare points at the parent of this path, a directory that holds only a
                // subdirectory and no file; gone names a path that does not exist.
                string empty = Path.Combine(configDir, "empty", "sub");
                Directory.CreateDirectory(empty);
                var good = new DMSQKB(null, "Good", withMeta.Path);
                var bare = new DMSQKB(null, "Bare", Path.GetDirectoryName(empty));
                var gone = new DMSQKB(null, "Gone", Path.Combine(empty, "missing"));

                Assert.True(svc.ExistsOnDisk(good));
                Assert.False(svc.ExistsOnDisk(bare));
                Assert.False(svc.ExistsOnDisk(gone));

                // The Refresh calls set flags on the passed object instead of returning them.
                svc.RefreshHasPermissionToRead(good);
                svc.RefreshHasPermissionToEdit(good);
                Assert.True(good.HasPermissionToRead);
                Assert.True(good.HasPermissionToEdit);

                svc.RefreshHasPermissionToRead(bare);
                svc.RefreshHasPermissionToEdit(gone);
                Assert.False(bare.HasPermissionToRead);
                Assert.False(gone.HasPermissionToEdit);
            }
        }

        [Fact]
        public void OldSavedList_IsTakenOnce_AndTheOldSettingCleared()
        {
            var saved = new SavedQualityKnowledgeBases();
            saved.AddQualityKnowledgeBase(new QualityKnowledgeBase { Name = "Old", Directory = "/q/old", Default = true });
            Properties.Settings.Default.SavedQualityKnowledgeBases = saved;

            var svc = NewService();

            // Building the service takes the legacy list into the registry and sets the setting to
            // null, so a later start cannot import it again; Default = true makes Old active.
            Assert.Null(Properties.Settings.Default.SavedQualityKnowledgeBases);
            Assert.True(svc.Exists("Old", false));
            Assert.Equal("Old", svc.CurrentActiveQKB.Name);
        }

        [Fact]
        public void WithoutSystemRights_SharedQKBsAreNotWrittenThere()
        {
            // A directory takes the name system.cfg, and with it there the service reports that it
            // cannot write system settings.
            Directory.CreateDirectory(Path.Combine(configDir, "system.cfg"));
            var svc = NewService();
            Assert.False(svc.CanWriteSystemSettings);

            svc.AddQKB(new DMSQKB(null, "Shared", "/q/shared") { IsPrivate = false });

            // The shared QKB is written to neither list, and both read back as empty strings.
            Assert.Equal(string.Empty, DFCurVer.ReadSystemConfigSetting("QKB", "QKBLIST"));
            Assert.Equal(string.Empty, DFCurVer.ReadUserConfigSetting("QKB", "QKBLIST"));
            Assert.False(NewService().Exists("Shared"));
        }
    }
}
