/*
 * Exports one marked definition to a package, imports it into another folder, and checks the
 * handler's counts, success flag and log. Package builds the .qar from a source folder, and each
 * test expands it with ImportProject against a target folder. Run then blocks until the handler
 * signals completion. Each test releases its project and logger and deletes the package itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using FendeVel.QKBDIME;
using FendeVel.QKBDIME.Item;
using FendeVel.Unity.QualityKnowledgeBases.Transport;
using Xunit;

namespace FendeVel.Unity.QualityKnowledgeBases.Tests
{
    /// <summary>Import completion as the import wizard's status page runs it (ImportHandler over an expanded package).</summary>
    public class TransportTests
    {
        private static string Package(QkbFolder source)
        {
            // A random name in the temp directory; the caller deletes the file when it is done.
            string package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".qar");
            var logger = new FileLogger();
            var export = new ExportProject(source.Path, package, "US names", logger);
            // Exactly one item is marked, which is why the test expects a single explicit item.
            export.MarkItem(ItemType.Match, "Name Match US", "ENUSA");
            export.Export();
            logger.Release();
            return package;
        }

        private static ImportHandler Run(ImportProject project, FileLogger logger)
        {
            var handler = new ImportHandler();
            var done = new ManualResetEvent(false);
            // Hooked before Import so the completion is not missed; the wait allows 20 seconds and
            // fails the test if the import never finishes.
            handler.ImportComplete += (s, e) => done.Set();
            handler.Import(project, logger);
            Assert.True(done.WaitOne(20000));
            return handler;
        }

        [Fact]
        public void Import_CountsAddedAndIgnored_ReportsSuccessAndLog_AndSavesTheLog()
        {
            using (var source = new QkbFolder())
            using (var target = new QkbFolder())
            {
                string package = Package(source);
                // The ENUSA locale matches the one the item was marked with; the imported
                // definition is appended to this file.
                target.Write("locale/ENUSA.loc.qkb", "description=English (United States)", "parent=EN");
                var logger = new FileLogger();
                var project = new ImportProject(target.Path, package, logger);
                Assert.NotNull(project.ExpandIntoTempQkb());
                Assert.Equal("US names", project.Description());
                Assert.Equal(new[] { "Name Match US" }, project.ListExplicit().Select(i => i.Name()).ToArray());
                project.SetOptions(false, false, false);

                ImportHandler handler = Run(project, logger);

                Assert.True(handler.ImportSuccess);
                Assert.False(handler.IsWorking);
                // Of the expanded package, one definition is added and one item is ignored.
                Assert.Equal(1u, handler.CountAdded);
                Assert.Equal(1u, handler.CountIgnored);
                Assert.Contains("Added definition 'Name Match US'", handler.LogText);
                Assert.True(project.QKBNeedsReload());
                Assert.Contains("definition=4|Name|Name Match US", File.ReadAllText(Path.Combine(target.Path, "locale", "ENUSA.loc.qkb")));

                string saved = Path.GetTempFileName();
                handler.SaveLog(saved);
                // SaveLog writes LogText to the file; trimming both sides lets trailing whitespace
                // differ.
                Assert.Equal(handler.LogText.Trim(), File.ReadAllText(saved).Trim());
                File.Delete(saved);
                project.Release();
                logger.Release();
                File.Delete(package);
            }
        }

        [Fact]
        public void Import_IntoAMissingLocale_IsAFailureWithErrorsCounted()
        {
            using (var source = new QkbFolder())
            using (var target = new QkbFolder())
            {
                string package = Package(source);
                // Without the target's ENUSA locale file the definition has no locale to go into,
                // so the import fails and counts errors.
                File.Delete(Path.Combine(target.Path, "locale", "ENUSA.loc.qkb"));
                var logger = new FileLogger();
                var project = new ImportProject(target.Path, package, logger);
                project.ExpandIntoTempQkb();

                ImportHandler handler = Run(project, logger);

                Assert.False(handler.ImportSuccess);
                Assert.True(handler.CountErrors > 0);
                Assert.Equal(0u, handler.CountAdded);
                project.Release();
                logger.Release();
                File.Delete(package);
            }
        }
    }
}
