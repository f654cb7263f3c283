// Stand-in for a data management server. The real server runs jobs and services on other machines and is
// not rebuilt. This one keeps, in memory for the life of the process and per host and port, what clients
// give it: job, service, DSN and credential files, WSDL files, run requests (kept as run history, queued
// until stopped), loaded data services, accounts with their permissions, and access lists. It answers
// from them and runs nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public class DISServerStandIn
    {
        private static readonly Dictionary<string, DISServerStandIn> s_servers = new Dictionary<string, DISServerStandIn>(StringComparer.OrdinalIgnoreCase);

        internal readonly object Lock = new object();
        internal readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        internal readonly List<JobRun> Runs = new List<JobRun>();
        internal readonly List<DISGetLoadedObjsItemRsp> LoadedServices = new List<DISGetLoadedObjsItemRsp>();
        internal readonly List<DISSecurityAccount> Accounts = new List<DISSecurityAccount>();
        internal readonly Dictionary<string, DISSecurityACList> AccessLists = new Dictionary<string, DISSecurityACList>(StringComparer.OrdinalIgnoreCase);
        private int m_nextRequestId = 1;
        private int m_nextServiceId = 1;

        private DISServerStandIn(string host, int port)
        {
            Host = host;
            Port = port;
            MaxLoadedServices = 10;
            Version = new DISServerVersionInfo
            {
                FullVersion = "9.2.0.0",
                Major = 9,
                Minor = 2,
                Revision = 0,
                FullProductVersion = string.Empty,
                DatabaseVersions = new List<string>(),
                LibraryVersions = new List<string>(),
                RepositoryInfoColl = new List<DISRepositoryInfo>(),
                AuthServerConnectionString = string.Empty
            };
        }

        /// <summary>The server at a host and port; one is there for every address asked.</summary>
        public static DISServerStandIn Get(string host, int port)
        {
            lock (s_servers)
            {
                string key = host + ":" + port;
                DISServerStandIn server;
                if (!s_servers.TryGetValue(key, out server))
                {
                    server = new DISServerStandIn(host, port);
                    s_servers.Add(key, server);
                }
                return server;
            }
        }

        public string Host { get; private set; }
        public int Port { get; private set; }

        /// <summary>The version the server reports.</summary>
        public DISServerVersionInfo Version { get; set; }

        /// <summary>When true the server can't be reached.</summary>
        public bool Offline { get; set; }

        /// <summary>When true the server refuses requests made without a user name.</summary>
        public bool RequiresCredentials { get; set; }

        /// <summary>How many data services may be loaded at once.</summary>
        public int MaxLoadedServices { get; set; }

        /// <summary>
        /// Where a file is kept. DSN files and saved connection (credential) files share one folder:
        /// listing either kind lists both, and callers tell them apart by extension.
        /// </summary>
        internal static string Key(DISJobType type, string path)
        {
            if (type == DISJobType.DSNSavedConnType)
                type = DISJobType.DSNType;
            return (int)type + "|" + NormalizePath(path);
        }

        internal static string NormalizePath(string path)
        {
            return (path ?? string.Empty).Replace('\\', '/');
        }

        /// <summary>Throws when no file of the type is kept at the path.</summary>
        internal void RequireFile(DISJobType type, string path)
        {
            lock (Lock)
            {
                if (!Files.ContainsKey(Key(type, path)))
                    throw new DISClientException(string.Format("{0} was not found on the server.", path));
            }
        }

        internal void Check(string userName)
        {
            if (Offline)
                throw new DISClientCommunicationException(string.Format("Could not connect to the server at {0}:{1}.", Host, Port));
            if (RequiresCredentials && string.IsNullOrEmpty(userName))
                throw new DISClientSecurityException(string.Format("The server at {0}:{1} requires a user name and password.", Host, Port));
        }

        internal int NextRequestId()
        {
            return m_nextRequestId++;
        }

        internal int NextServiceId()
        {
            return m_nextServiceId++;
        }

        internal static int Now()
        {
            return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        internal class JobRun
        {
            public DISGetJobStatusItemRsp Status;
            public List<string> Log = new List<string>();
        }
    }
}
