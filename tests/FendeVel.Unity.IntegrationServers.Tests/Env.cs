using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using FendeVel.Unity.AuthenticationServiceClient;
using FendeVel.Unity.AuthenticationServiceClientManager.Services;
using FendeVel.Unity.AuthenticationServiceClientManager.Utils;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Objects.AuthServer;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Services;
using Microsoft.Practices.Composite.Events;

namespace FendeVel.Unity.IntegrationServers.Tests
{
    /// <summary>
    /// A container wired the way IntegrationServersModule and the studio wire the part's non-view
    /// types, a fresh server stand-in per test, and FendeVel.Unity.AuthenticationServiceClientManager's sign-in service over its directory.
    /// </summary>
    internal class Env
    {
        private static int s_nextPort = 9100;
        public const string AuthUrl = "https://auth.example:8443";

        public readonly UnityContainer Container = new UnityContainer();
        public readonly EventAggregator Events = new EventAggregator();
        public readonly AuthenticationServerDirectory Directory = new AuthenticationServerDirectory { Url = AuthUrl };
        public readonly string Host = "dms" + s_nextPort;
        public readonly int Port = s_nextPort++;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "is-tests-" + Guid.NewGuid().ToString("N"));

        public Env()
        {
            System.IO.Directory.CreateDirectory(Folder);
            Container.RegisterInstance<IEventAggregator>(Events);
            // Icons are WPF images, which Mono lacks; no code path under test shows one.
            Container.RegisterInstance<IIconService>(null);
            Container.RegisterType<IFileService, FileService>();
            // The studio's run history rows are DMSRunHistory, whose status icons need the icon service.
            Container.RegisterType<IDMSRunHistory, RunRow>();
            Container.RegisterType<IDataMgmtServerJobService, DataMgmtServerService>();
            Container.RegisterType<IDmsSecurityAdminService, DmsSecurityAdminService>();
            Container.RegisterType<IDMSSecurityAccountDescriptor, DMSSecurityAccountDescriptor>();
            Container.RegisterType<IDMSSecurityACElement, DMSSecurityACElement>();
            Container.RegisterType<ITimerService, TimerService>();
            Container.RegisterType<IAuthenticationServerService, AuthenticationServerService>();
            Container.RegisterType<IAuthenticationServiceClientEx, AuthenticationServiceClient.AuthenticationServiceClient>();
            Container.RegisterType<IAuthServerObjectFactory, AuthServerObjectFactory>();
            Container.RegisterInstance(Directory);
            Directory.AddUser("u1", "alice", "Alice Admin", "a-pw", true);
            Directory.AddUser("u2", "bob", "Bob Batch", "b-pw", false);
            Directory.AddGroup("g1", "Operators", "job operators");
        }

        public DISServerStandIn Server
        {
            get { return DISServerStandIn.Get(Host, Port); }
        }

        /// <summary>A server service initialized for this test's server and connected without credentials.</summary>
        public DataMgmtServerService Connected()
        {
            DataMgmtServerService dms = Container.Resolve<DataMgmtServerService>();
            dms.Initialize(Host, Port);
            bool networkError;
            if (!dms.UnsecureConnect(out networkError))
                throw new InvalidOperationException("connect failed");
            return dms;
        }

        public string LocalFile(string name, string content)
        {
            string path = Path.Combine(Folder, name);
            System.IO.Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>A job file posted to the server through the service, as an import does.</summary>
        public IDMSEntity Post(DataMgmtServerService dms, string containerType, string path, string content = "job")
        {
            return dms.Upload(containerType, path, LocalFile(Guid.NewGuid().ToString("N"), content), false);
        }

        /// <summary>
        /// The management servers service with a server service for this test's server. Its own
        /// list is filled from server definitions whose entities are WPF objects, so the service is
        /// put in directly.
        /// </summary>
        public ManagementServersService Servers(IDataMgmtServerJobService dms)
        {
            Container.RegisterInstance<IOMRServerDefinitionsService>(new OMRServerDefinitionsService(Path.Combine(Folder, "none.xml")));
            Container.RegisterType<IManagementServerDefinitionsService, ManagementServerDefinitionsService>();
            Container.RegisterInstance<IMessageBoxService>(null);
            ManagementServersService svc = Container.Resolve<ManagementServersService>();
            var dict = (Dictionary<string, IDataMgmtServerJobService>)typeof(ManagementServersService)
                .GetField("_serverMgmtDictionary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(svc);
            dict.Add(dms.ID, dms);
            return svc;
        }
    }

    /// <summary>A run history row like the studio's DMSRunHistory (ID is server id and job id), without its status icons.</summary>
    public class RunRow : IDMSRunHistory
    {
        public DateTime? StartTime { get; set; }
        public DateTime? StartTimeUtc { get; set; }
        public void SetStartTimeUtc(DateTime? utcStartTime) { StartTimeUtc = utcStartTime; StartTime = utcStartTime; }
        public DateTime? EndTime { get; set; }
        public DateTime? EndTimeUtc { get; set; }
        public void SetEndTimeUtc(DateTime? utcEndTime) { EndTimeUtc = utcEndTime; EndTime = utcEndTime; }
        public string Type { get; set; }
        public string DisplayType { get; set; }
        public string ContainerType { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string RequestId { get; set; }
        public string JobId { get; set; }
        public string Owner { get; set; }
        public DmsJobExecutionState RunState { get; set; }
        public bool IsRunning() { return RunState == DmsJobExecutionState.Running; }
        public string StatusFromServer { get { return RunState.ToString(); } }
        public string DisplayStatus { get; set; }
        public string ID { get { return SvcID + ":" + JobId; } set { } }
        public string SvcID { get; set; }
        public string RunTime { get; set; }
        public string LastRunElapsedTime { get; set; }
        public bool AnimatedIconVisibility { get { return false; } }
        public Uri StatusIcon { get { return null; } }
        public bool HasState { get; set; }
        public string ServerName { get; set; }
        public string ObjectType { get; set; }
        public string StateFileName { get { return null; } }
        public IDMSJobEntity Entity { get; set; }
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        public void Dispose() { }
    }
}
