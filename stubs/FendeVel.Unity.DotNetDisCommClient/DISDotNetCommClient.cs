// Stand-in for the common part of the data management server clients: the address, credentials and
// settings of a connection. Requests go to the DISServerStandIn at that address.
using System;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public abstract class DISDotNetCommClient : IDisCommClient
    {
        /// <summary>Real-time request timeout, in seconds, used until one is set.</summary>
        public const int DefaultRtTimeout = 60;

        protected DISServerStandIn m_server;

        public string Host { get; private set; }
        public int Port { get; private set; }
        public int Timeout { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public bool IsGarretraEnv { get; private set; }
        public string InitErrorMsg { get; private set; }
        public string InitErrorDetail { get; private set; }

        public bool IsInitialized
        {
            get { return m_server != null; }
        }

        public void Initialize(string host, int port)
        {
            Initialize(host, port, 0);
        }

        public void Initialize(string host, int port, int timeout)
        {
            if (string.IsNullOrEmpty(host) || port <= 0)
            {
                InitErrorMsg = string.Format("Invalid server address {0}:{1}.", host, port);
                InitErrorDetail = InitErrorMsg;
                return;
            }
            Host = host;
            Port = port;
            Timeout = timeout;
            InitErrorMsg = null;
            InitErrorDetail = null;
            m_server = DISServerStandIn.Get(host, port);
        }

        public void SetCredentials(string userName, string password)
        {
            UserName = userName;
            Password = password;
        }

        public void SetGarretraEnv()
        {
            IsGarretraEnv = true;
        }

        public void UnsetGarretraEnv()
        {
            IsGarretraEnv = false;
        }

        public void SetTimeout(int timeout)
        {
            Timeout = timeout;
        }

        /// <summary>Ends the connection; the client must be initialized again before use.</summary>
        public void Terminate()
        {
            m_server = null;
        }

        public void Dispose()
        {
            m_server = null;
        }

        /// <summary>The server for a request, after its reachability and credential checks.</summary>
        protected DISServerStandIn Server()
        {
            if (m_server == null)
                throw new DISClientException(InitErrorMsg ?? "The client is not initialized.");
            m_server.Check(UserName);
            return m_server;
        }
    }
}
