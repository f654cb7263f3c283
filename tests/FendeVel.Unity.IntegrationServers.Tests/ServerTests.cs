/*
 * Tests the data-management server client against a simulated server held by the Env fixture. The
 * tests cover reading server definitions from an XML store, connecting with and without
 * credentials, and the version gate that reports servers below 9.2 as unsupported. They also cover
 * browsing required folders, folders and jobs, cached job lists, WSDL generation and download,
 * deletion, and refusal of requests before initialization. Most tests get a connected service from
 * _env.Connected() and change _env.Server before or after connecting to steer what the client
 * sees. xUnit creates a new class instance per test, so each test gets its own Env.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Services;
using Xunit;
using Props = FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>Server definitions, connecting (version gate, sign-in), browsing and WSDL.</summary>
    public class ServerTests
    {
        /// <summary>
        /// Set the simulated server's version, offline and credential settings on _env.Server
        /// before the client connects or signs in.
        /// </summary>
        private readonly Env _env = new Env();

        [Fact]
        public void Definitions_AreReadPerKindOfServer_AndAnUnreadableStoreGivesNull()
        {
            // Holds three entries of two kinds; Test has no AuthenticationType attribute, so the
            // UserNamePassword expected for it is the default used when the attribute is absent.
            string file = _env.LocalFile("defs.xml",
                "<ServerDefinitions>" +
                "<Server Type='DISCommServer' Name='Prod' Server='prodhost' Port='21036' Domain='CORP' AuthenticationType='ExternalCredentials'/>" +
                "<Server Type='FederationServer' Name='Fed' Server='fedhost' Port='21032'/>" +
                "<Server Type='DISCommServer' Name='Test' Server='testhost' Port='21037'/>" +
                "</ServerDefinitions>");
            var store = new OMRServerDefinitionsService(file);

            // Filtering by DISCommServer keeps Prod and Test in file order and leaves out the
            // FederationServer entry.
            var dms = store.GetDefinitions(OMRServerDefinitionType.DISCommServer);
            Assert.Equal(new[] { "Prod", "Test" }, dms.Select(d => d.Name).ToArray());
            Assert.Equal(21036, dms[0].Port);
            Assert.Equal(OMRAuthenticationType.ExternalCredentials, dms[0].AuthenticationType);
            Assert.Equal(OMRAuthenticationType.UserNamePassword, dms[1].AuthenticationType);

            // A store file that does not exist gives an empty list rather than null.
            Assert.Empty(new OMRServerDefinitionsService(Path.Combine(_env.Folder, "missing.xml")).GetDefinitions(OMRServerDefinitionType.DISCommServer));
            // A malformed store (unclosed root element, Port='no') gives null instead, so callers
            // must check for null as well as for empty.
            Assert.Null(new OMRServerDefinitionsService(_env.LocalFile("bad.xml", "<ServerDefinitions><Server Type='DISCommServer' Name='x' Port='no'/>")).GetDefinitions(OMRServerDefinitionType.DISCommServer));
        }

        [Fact]
        public void UnsecuredConnect_PassesTheVersionGateFrom92()
        {
            // The default simulated server reports version 9.2.0 and needs no credentials.
            DataMgmtServerService dms = _env.Connected();

            Assert.True(dms.IsConnected);
            Assert.Equal(Props.Resources.DMSConnectedSuccessfully, dms.ConnectionDetails());
            Assert.Equal("9.2.0", dms.GetServerVersion().FormattedVersion);
            Assert.False(dms.GetServerVersion().IsSecured);
            Assert.True(dms.IsWsdlSupported);
            // For arbitrary versions the check accepts 10.0 and rejects 9.1, consistent with 9.2
            // being the lowest supported version.
            Assert.True(dms.IsSupportedServerVerion(10, 0));
            Assert.False(dms.IsSupportedServerVerion(9, 1));
        }

        [Fact]
        public void ProductVersion_WithMinorZero_IsShown()
        {
            // Sets all four product-version parts; the expected 2.0.1 shows that a zero minor part
            // is kept in the formatted string and the fourth part is not shown.
            _env.Server.Version.FullProductVersion = "2.0.1.0";
            _env.Server.Version.ProductMajor = 2;
            _env.Server.Version.ProductMinor = 0;
            _env.Server.Version.ProductRevision = 1;

            Assert.Equal("2.0.1", _env.Connected().GetServerVersion().FormattedProductVersion);
        }

        [Fact]
        public void OlderServer_ConnectsButIsReportedUnsupported()
        {
            // 9.1.3 is below the gate, so the connection still succeeds, but ConnectionDetails
            // carries the unsupported-version text with the full version string, and WSDL is
            // reported unsupported.
            _env.Server.Version.Major = 9;
            _env.Server.Version.Minor = 1;
            _env.Server.Version.FullVersion = "9.1.3";

            DataMgmtServerService dms = _env.Connected();

            Assert.Equal(string.Format(Props.Resources.DMSUnsupportServerVersionErrorText, "9.1.3"), dms.ConnectionDetails());
            Assert.False(dms.IsWsdlSupported);
        }

        [Fact]
        public void UnreachableServer_IsANetworkErrorNotAnException()
        {
            // With the server offline, UnsecureConnect reports failure through its return value
            // and the networkError flag instead of throwing.
            _env.Server.Offline = true;
            // Resolved and initialized by hand so that the connect call itself can be observed.
            DataMgmtServerService dms = _env.Container.Resolve<DataMgmtServerService>();
            dms.Initialize(_env.Host, _env.Port);

            bool networkError;
            Assert.False(dms.UnsecureConnect(out networkError));
            Assert.True(networkError);
            Assert.False(dms.IsConnected);
        }

        [Fact]
        public void SecuredServer_RefusesUnsecuredConnect_AndSignsInThroughTheAuthenticationServer()
        {
            // This server requires credentials and names an authentication server, so
            // UnsecureConnect throws DISClientSecurityException rather than returning false as in
            // the offline case.
            _env.Server.RequiresCredentials = true;
            _env.Server.Version.AuthServerConnectionString = Env.AuthUrl;
            DataMgmtServerService dms = _env.Container.Resolve<DataMgmtServerService>();
            dms.Initialize(_env.Host, _env.Port);

            bool networkError;
            Assert.Throws<DISClientSecurityException>(() => dms.UnsecureConnect(out networkError));

            string error;
            // With a wrong password, Connect returns false with a non-empty error and leaves the
            // service disconnected.
            Assert.False(dms.Connect("alice", "wrong", out error));
            Assert.False(string.IsNullOrEmpty(error));
            Assert.False(dms.IsConnected);

            // The error is passed as the assertion message so that a failed sign-in shows its
            // reason.
            Assert.True(dms.Connect("alice", "a-pw", out error), error);
            Assert.True(dms.GetServerVersion().IsSecured);
            IDmsInitializeInfo info;
            // The initialize info records the signed-in user and the port given to Initialize.
            dms.GetInitializeInfo(out info);
            Assert.Equal("alice", info.DmsCredentialsInfo.User);
            Assert.Equal(_env.Port, info.DmsServerNetworkInfo.Port);

            // Signing in again reads the version again: a server now below 9.2 is reported unsupported.
            _env.Server.Version.Minor = 1;
            Assert.True(dms.Connect("bob", "b-pw", out error), error);
            Assert.Equal(string.Format(Props.Resources.DMSUnsupportServerVersionErrorText, _env.Server.Version.FullVersion), dms.ConnectionDetails());
        }

        [Fact]
        public void ServerTree_RequiredFoldersThenFoldersThenJobs_WithParents()
        {
            DataMgmtServerService dms = _env.Connected();
            // Post adds a job under a required folder; slashes in the path create nested folders,
            // and the extension sets the job type checked below (.ddf data job, .djf process job,
            // .dmc architect job).
            _env.Post(dms, "Batch", "sales/daily.ddf");
            _env.Post(dms, "Batch", "sales/eu/weekly.djf");
            _env.Post(dms, "Batch", "cleanup.dmc");

            IDMSEntity batch = dms.GetRequiredFolders().Single(f => f.ContainerType == "Batch");
            Assert.Equal("DMSRequiredFolder", batch.Type);
            // There are four required folders in all; Batch, RealTimeDataService and Profile are
            // used across these tests.
            Assert.Equal(4, dms.GetRequiredFolders().Count);

            IJobInfoEntityListContainer top = dms.GetJobInfoEntityListContainer(batch);
            // Entities lists folders before files, so sales comes before cleanup even though both
            // sit at the top of Batch.
            Assert.Equal(new[] { "sales", "cleanup" }, top.Entities.Select(e => e.Name).ToArray());
            IDMSEntity sales = top.FolderEntities.Single();
            Assert.Equal("DMSFolder", sales.Type);
            Assert.Equal("DMSArchitectJob", top.FileEntities.Single().Type);

            IJobInfoEntityListContainer inSales = dms.GetJobInfoEntityListContainer(sales);
            Assert.Equal("eu", inSales.FolderEntities.Single().Name);
            IDMSEntity daily = inSales.FileEntities.Single();
            Assert.Equal("DMSDataJob", daily.Type);

            IDMSEntity weekly = dms.GetJobInfoEntityListContainer(inSales.FolderEntities.Single()).FileEntities.Single();
            Assert.Equal("DMSProcessJob", weekly.Type);

            IDMSEntity parent;
            // GetParentEntity returns the same instances handed out by earlier listings
            // (Assert.Same), and the parent of a top folder is the required folder itself.
            Assert.True(dms.GetParentEntity(daily, out parent));
            Assert.Same(sales, parent);
            Assert.True(dms.GetParentEntity(sales, out parent));
            Assert.Same(batch, parent);
        }

        [Fact]
        public void JobListRead_Once_ShowsOtherClientsChangesOnlyAfterForcedRefresh()
        {
            // These are two separate connected clients; a job posted through other reaches dms
            // only through the server.
            DataMgmtServerService dms = _env.Connected();
            DataMgmtServerService other = _env.Connected();
            IDMSEntity batch = dms.GetRequiredFolders().Single(f => f.ContainerType == "Batch");
            _env.Post(dms, "Batch", "a.ddf");

            // With GetJobListOnceFromDMServer set, the first listing is fetched and later listings
            // reuse it, so b.ddf posted by the other client stays hidden.
            dms.GetJobListOnceFromDMServer = true;
            Assert.Single(dms.GetJobInfoEntityListContainer(batch).Entities);
            _env.Post(other, "Batch", "b.ddf");
            Assert.Single(dms.GetJobInfoEntityListContainer(batch).Entities);

            // The refresh applies to the next get, which fetches again and now holds both a.ddf
            // and b.ddf.
            dms.ForceRefreshOnNextGet();
            Assert.Equal(2, dms.GetJobInfoEntityListContainer(batch).Entities.Count);
        }

        [Fact]
        public void Wsdl_IsGeneratedForAService_ShownOnItsEntity_AndDownloaded()
        {
            DataMgmtServerService dms = _env.Connected();
            // Jobs in the RealTimeDataService container can have WSDL, and a new one is listed
            // with IsWSDLCreated false.
            IDMSEntity service = _env.Post(dms, "RealTimeDataService", "lookup.ddf");
            IDMSEntity folder = dms.GetRequiredFolders().Single(f => f.ContainerType == "RealTimeDataService");
            Assert.False(dms.GetJobInfoEntityListContainer(folder).FileEntities.Single().IsWSDLCreated);

            IGenerateWsdlRsp rsp = dms.GenerateWsdl(service);
            Assert.True(rsp.AllSucceeded);

            // Forces a fresh listing so that the entity reflects its state after generation.
            dms.ForceRefreshOnNextGet();
            IDMSEntity listed = dms.GetJobInfoEntityListContainer(folder).FileEntities.Single();
            Assert.True(listed.IsWSDLCreated);
            string target = Path.Combine(_env.Folder, "lookup.wsdl");
            dms.DownloadWsdl(listed, target);
            Assert.True(File.Exists(target));

            // A Batch job has no WSDL to download (InvalidOperationException), and an unknown
            // container name given to the name-based GenerateWsdl throws ArgumentException.
            IDMSEntity batchJob = _env.Post(dms, "Batch", "x.ddf");
            Assert.Throws<InvalidOperationException>(() => dms.DownloadWsdl(batchJob, target));
            Assert.Throws<ArgumentException>(() => dms.GenerateWsdl("x.ddf", "NoSuchContainer"));
        }

        [Fact]
        public void DeletedJob_LeavesTheTree_AndAMissingJobCannotBeDeleted()
        {
            DataMgmtServerService dms = _env.Connected();
            // The Profile folder's only entity at first is the subfolder p holding the job.
            IDMSEntity job = _env.Post(dms, "Profile", "p/q.pfi");
            IDMSEntity profile = dms.GetRequiredFolders().Single(f => f.ContainerType == "Profile");
            // After the delete, the Profile listing is empty, so the emptied folder p is gone as
            // well.
            Assert.Single(dms.GetJobInfoEntityListContainer(profile).Entities);
            var deleted = new List<IDMSEntity>();
            // EntityDeleted is raised with the same instance that was passed to Delete.
            dms.EntityDeleted += (s, e) => deleted.Add(e.Entity);

            dms.Delete(job);

            Assert.Same(job, deleted.Single());
            dms.ForceRefreshOnNextGet();
            Assert.Empty(dms.GetJobInfoEntityListContainer(profile).Entities);
            // Deleting the same job again fails with DISClientException because the server no
            // longer has it.
            Assert.Throws<DISClientException>(() => dms.Delete(job));
        }

        [Fact]
        public void UninitializedService_RefusesRequests()
        {
            DataMgmtServerService dms = _env.Container.Resolve<DataMgmtServerService>();
            // An empty host leaves the service uninitialized, and requests are then refused with
            // InvalidOperationException.
            dms.Initialize("", _env.Port);

            Assert.False(dms.IsInitialized);
            Assert.Throws<InvalidOperationException>(() => dms.GetRequiredFolders().Count.ToString() + dms.GetDmsDnsConnectionEntities().Count());
            DataMgmtServerService ok = _env.Connected();
            // Initialize works only once: calling it on an already connected service throws.
            Assert.Throws<InvalidOperationException>(() => ok.Initialize(_env.Host, _env.Port));
        }
    }
}
