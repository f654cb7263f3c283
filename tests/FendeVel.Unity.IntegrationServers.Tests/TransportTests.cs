/*
 * Moves job files between a file-system repository and a test server and checks the results on
 * both sides. The constructor lays out a repository root "Main" with a "sales" folder holding two
 * job files. It registers the repository and folder services in the environment's container, then
 * connects and builds the management-servers service. Single-item transports report through out
 * parameters. The import and export services finish through a completion event, so their tests
 * wait up to ten seconds on it before reading the result. A subclass whose upload always throws
 * checks how a refusal's detail string is returned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.Repository;
using Xunit;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>Moving items between a repository and a server.</summary>
    public class TransportTests
    {
        private readonly Env _env = new Env();
        private readonly DataMgmtServerService _dms;
        private readonly ManagementServersService _servers;
        private readonly IFoldersService _folders;
        private readonly string _repoRoot;

        public TransportTests()
        {
            // RepositoryService is given the parent "Repositories" folder, so each subfolder of
            // it, here "Main", is a repository root.
            string repositories = Path.Combine(_env.Folder, "Repositories");
            _repoRoot = Path.Combine(repositories, "Main");
            Directory.CreateDirectory(Path.Combine(_repoRoot, "sales"));
            File.WriteAllText(Path.Combine(_repoRoot, "sales", "daily.ddf"), "daily job");
            File.WriteAllText(Path.Combine(_repoRoot, "sales", "monthly.djf"), "monthly job");
            var repository = new RepositoryService(repositories);
            _env.Container.RegisterInstance<IRepositoryService>(repository);
            _folders = new FoldersService(repository);
            _env.Container.RegisterInstance(_folders);
            _dms = _env.Connected();
            _servers = _env.Servers(_dms);
        }

        /// <summary>
        /// The folder is looked up again on every access rather than cached.
        /// </summary>
        private IRepositoryEntity Sales
        {
            get { return _folders.GetChildren(_folders.GetRootFolder("Main")).Single(e => e.Name == "sales"); }
        }

        /// <summary>
        /// The server is expected to report exactly one required folder of container type "Batch",
        /// and uploads go there.
        /// </summary>
        private IDMSEntity BatchFolder
        {
            get { return _dms.GetRequiredFolders().Single(f => f.ContainerType == "Batch"); }
        }

        [Fact]
        public void RepositoryItems_AreUploadedToAServerFolder_AndAnExistingOneIsOnlyReplacedWhenAsked()
        {
            IList<IRepositoryEntity> items = _folders.GetChildren(Sales);
            // Item types follow the file extensions: "daily.ddf" is a DataJob and "monthly.djf" is
            // a ProcessJob.
            Assert.Equal(new[] { "DataJob", "ProcessJob" }, items.Select(i => i.Type).ToArray());

            IList<string> errors, details;
            IList<int> codes;
            int count;
            // False means an existing server item is not replaced; nothing exists yet, so both
            // items are counted.
            _servers.TransportRepositoryItemsToDMS(items, BatchFolder, false, out errors, out codes, out details, out count);
            Assert.Equal(2, count);
            // Server entity names drop the extension, so "daily.ddf" is listed as "daily".
            Assert.Equal(new[] { "daily", "monthly" }, _dms.GetJobInfoEntityListContainer(BatchFolder).Entities.Select(e => e.Name).ToArray());

            string error, detail;
            int code;
            // Uploading "daily" again without replace is refused with ErrorFileExists, a non-empty
            // error and an empty detail.
            _servers.TransportRepositoryEntityToDMS(items[0], BatchFolder, false, out error, out code, out detail);
            Assert.False(string.IsNullOrEmpty(error));
            Assert.Equal(DisJobCommClient.ErrorFileExists, code);
            Assert.Equal("", detail);

            // The file is changed first, so reading it back proves the upload with replace set to
            // true really overwrote the server copy.
            File.WriteAllText(Path.Combine(_repoRoot, "sales", "daily.ddf"), "daily job v2");
            _servers.TransportRepositoryEntityToDMS(items[0], BatchFolder, true, out error, out code, out detail);
            Assert.Equal("", error);
            string back = Path.Combine(_env.Folder, "back.ddf");
            _dms.Download("Batch", "daily.ddf", back);
            Assert.Equal("daily job v2", File.ReadAllText(back));
        }

        /// <summary>A server service whose server refuses every upload with the given detail.</summary>
        private class RefusedUpload : DataMgmtServerService, IDataMgmtServerJobService
        {
            /// <summary>
            /// The detail text passed to every refusal.
            /// </summary>
            private readonly string _detail;

            public RefusedUpload(Env env, string detail) : base(env.Container, env.Events) { _detail = detail; }

            /// <summary>
            /// The base type's Upload is hidden, not overridden. Because the class lists
            /// IDataMgmtServerJobService again, calls made through that interface reach this
            /// method, while calls through a DataMgmtServerService reference still reach the base
            /// one.
            /// </summary>
            public new IDMSEntity Upload(string containerType, string path, string localFile, bool copyAndReplace)
            {
                throw new DISClientException("refused", 5, _detail);
            }
        }

        [Theory]
        [InlineData("refused|Detail=quota reached|", "quota reached")]
        [InlineData("refused|Detail=", "")]
        public void RefusedUpload_GivesTheServersWholeDetail(string detail, string expected)
        {
            var dms = new RefusedUpload(_env, detail);
            string error, found;
            int code;

            // This overload takes a file path, the server's ID, a container type and a target name
            // instead of repository and server entities. The code 5 thrown by the refused upload
            // comes back unchanged.
            _env.Servers(dms).TransportRepositoryEntityToDMS(Path.Combine(_repoRoot, "sales", "daily.ddf"), dms.ID, "Batch", "daily.ddf", false, out error, out code, out found);

            Assert.Equal(5, code);
            Assert.Equal(expected, found);
        }

        [Theory]
        [InlineData("daily", "daily")]
        [InlineData("eu", "d")]
        public void ImportKeepingFolders_PutsTheItemInItsFolder(string folder, string name)
        {
            // The first row gives the folder and file the same name; the second uses short,
            // different names.
            Directory.CreateDirectory(Path.Combine(_repoRoot, folder));
            File.WriteAllText(Path.Combine(_repoRoot, folder, name + ".ddf"), "job");
            IRepositoryEntity repoFolder = _folders.GetChildren(_folders.GetRootFolder("Main")).Single(e => e.Name == folder);
            var svc = _env.Container.Resolve<ImportFromRepositoryService>();
            svc.ManagementServersService = _servers;
            svc.Entities = _folders.GetChildren(repoFolder);
            svc.TargetFolder = BatchFolder;
            // With FolderStructure set, the repository folder itself is recreated on the server
            // under the Batch folder and the item goes inside it rather than directly into Batch.
            svc.FolderStructure = true;
            RunWorkerCompletedEventArgs result = null;
            var finished = new ManualResetEvent(false);
            svc.ImportFromRepositoryComplete += (s, e) => { result = e; finished.Set(); };
            svc.ImportFromRepository();
            // ImportFromRepository returns before the work ends, so the result is read only after
            // the completion event fires.
            Assert.True(finished.WaitOne(10000));

            Assert.Equal(TransportOperationResult.Success, result.Result);
            IDMSEntity serverFolder = _dms.GetJobInfoEntityListContainer(BatchFolder).FolderEntities.Single();
            Assert.Equal(folder, serverFolder.Name);
            Assert.Equal(name, _dms.GetJobInfoEntityListContainer(serverFolder).FileEntities.Single().Name);
        }

        [Fact]
        public void ServerItem_IsDownloadedIntoARepositoryFolder()
        {
            // The item is posted under "eu/" on the server, but it lands directly in "sales" as
            // "weekly", with the ".dmc" extension giving the ArchitectJob type.
            IDMSEntity job = _env.Post(_dms, "Batch", "eu/weekly.dmc", "weekly job");
            string error;

            _servers.TransportDMSEntityToRepository(job, Sales, out error);

            Assert.Equal("", error);
            IRepositoryEntity weekly = _folders.GetChildren(Sales).Single(e => e.Name == "weekly");
            Assert.Equal("ArchitectJob", weekly.Type);
            Assert.Equal("sales", _folders.GetParent(weekly).Name);
            // The repository object is disposed after reading, and its file path is used to check
            // the copied content.
            using (IRepositoryObject obj = _env.Container.Resolve<IRepositoryService>().GetRepositoryObject(weekly))
                Assert.Equal("weekly job", File.ReadAllText(obj.GetFilesystemPath()));

            _dms.Delete(job);
            // Downloading an item that no longer exists on the server reports a non-empty error.
            _servers.TransportDMSEntityToRepository(job, Sales, out error);
            Assert.False(string.IsNullOrEmpty(error));
        }

        /// <summary>
        /// Runs one export of the given server items into "sales" and waits for its completion
        /// event. It returns the service so callers can read counts and the progress log.
        /// </summary>
        private ExportToRepositoryService Export(IList<IDMSEntity> entities, out RunWorkerCompletedEventArgs result)
        {
            var svc = _env.Container.Resolve<ExportToRepositoryService>();
            svc.ManagementServersService = _servers;
            svc.Entities = entities;
            svc.TargetFolder = Sales;
            RunWorkerCompletedEventArgs done = null;
            var finished = new ManualResetEvent(false);
            svc.ExportToRepositoryComplete += (s, e) => { done = e; finished.Set(); };
            svc.ExportToRepository();
            Assert.True(finished.WaitOne(10000));
            // The lambda cannot assign the out parameter, so it sets a local that is copied out
            // once the wait succeeds.
            result = done;
            return svc;
        }

        [Fact]
        public void ExportToRepository_CopiesEachItem_SkipsExistingOnesByRule_AndStopsOnCancel()
        {
            var jobs = new List<IDMSEntity> { _env.Post(_dms, "Batch", "a.ddf"), _env.Post(_dms, "Profile", "b.pfi") };
            RunWorkerCompletedEventArgs result;

            ExportToRepositoryService first = Export(jobs, out result);
            Assert.Equal(TransportOperationResult.Success, result.Result);
            Assert.Equal(2, first.NumberTransportedSuccessfully);
            // The progress log gets a finished-writing line per item, formatted with the name
            // without its extension, here "b".
            Assert.Contains(first.ProgressMgr.LogEntries, e => e.Value == string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ProgressManagerFinishedWritingText, "b"));

            var again = _env.Container.Resolve<ExportToRepositoryService>();
            // Both items now exist in "sales", and the Skip rule leaves them alone, so nothing is
            // counted.
            again.DefaultOverwriteAction = TransportOverwriteAction.Skip;
            again.ManagementServersService = _servers;
            again.Entities = jobs;
            again.TargetFolder = Sales;
            var finished = new ManualResetEvent(false);
            again.ExportToRepositoryComplete += (s, e) => { result = e; finished.Set(); };
            again.ExportToRepository();
            Assert.True(finished.WaitOne(10000));
            Assert.Equal(0, again.NumberTransportedSuccessfully);

            var canceled = _env.Container.Resolve<ExportToRepositoryService>();
            // Cancel is requested before the export starts, so it finishes as Canceled with no
            // item copied.
            canceled.ProgressMgr.RequestCancel();
            canceled.ManagementServersService = _servers;
            canceled.Entities = jobs;
            canceled.TargetFolder = Sales;
            // The event was set by the previous run and has to be reset, or the wait would return
            // at once.
            finished.Reset();
            canceled.ExportToRepositoryComplete += (s, e) => { result = e; finished.Set(); };
            canceled.ExportToRepository();
            Assert.True(finished.WaitOne(10000));
            Assert.Equal(TransportOperationResult.Canceled, result.Result);
            Assert.Equal(0, canceled.NumberTransportedSuccessfully);
        }

        [Fact]
        public void ExportToRepository_ReportsAnError_WhenAnEarlierItemFailed()
        {
            IDMSEntity gone = _env.Post(_dms, "Batch", "gone.ddf");
            _dms.Delete(gone);
            RunWorkerCompletedEventArgs result;

            // The first item was deleted before the export. It fails, but the second is still
            // exported, so the count is one while the overall result is Error.
            ExportToRepositoryService svc = Export(new List<IDMSEntity> { gone, _env.Post(_dms, "Batch", "kept.ddf") }, out result);

            Assert.Equal(TransportOperationResult.Error, result.Result);
            Assert.Equal(1, svc.NumberTransportedSuccessfully);
        }

        [Fact]
        public void RepositoryAddresses_NameTheirFolderAndObject()
        {
            // A repository address is built from a root name, a slash-separated path and a type,
            // and it survives a round trip through its string form.
            PathURL url = PathURL.GetPathURL("Main", "sales/eu/daily.ddf", "DataJob");
            PathURL parsed = PathURL.ParsePathURL(url.ToString());

            Assert.Equal(url, parsed);
            Assert.Equal("daily.ddf", parsed.GetObjectName());
            // The parent address drops the last segment, "daily.ddf", and keeps "sales/eu".
            Assert.Equal("sales/eu", parsed.GetParentPathURL().Path);
            Assert.True(parsed.GetRootFolderPathURL().IsRootFolderPathURL());
            // For an empty path the object name is the root name itself.
            Assert.Equal("Main", PathURL.GetPathURL("Main", "", "Folder").GetObjectName());
            // Lookups of an item or root that does not exist return null.
            Assert.Null(_folders.GetEntityByPathURL(PathURL.GetPathURL("Main", "sales/none.ddf", "DataJob")));
            Assert.Null(_folders.GetRootFolder("Other"));
        }
    }
}
