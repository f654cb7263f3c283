// Stand-in for the federation server client's admin connection. No federation server is rebuilt here:
// Open reports through NotifyChange that no server answered, and the lists of data sources and data
// services stay empty.
using System;
using System.Collections.ObjectModel;
using FendeVel.Platform.General;

namespace FendeVel.Platform.FedServer
{
    public class FedServerAdmin : IDisposable
    {
        public FedServerAdmin()
        {
            DataSources = new ObservableCollection<DataSource>();
            DataServices = new ObservableCollection<DataService>();
        }

        public FedServerAdmin(FedServerConnect connect) : this()
        {
            if (connect != null)
            {
                Server = connect.Server;
                Port = connect.Port;
                Description = connect.Description;
            }
        }

        public string Server { get; set; }
        public int Port { get; set; }
        public string Description { get; set; }

        /// <summary>Null until a server accepted the connection (never, here).</summary>
        public string ConnectedConnectString { get; private set; }

        public ObservableCollection<DataSource> DataSources { get; private set; }
        public ObservableCollection<DataService> DataServices { get; private set; }

        public event EventHandler<FSNotifyChangeArgs> NotifyChange;

        /// <summary>The attributes of the server connection: SERVER and PORT.</summary>
        public ConfigProperty GetConnectionAttr()
        {
            return new FedServerConnect.FedSvrConfigProperty("attr", "SERVER=" + Server + ";PORT=" + Port + ";");
        }

        public void Open(Credentials credentials)
        {
            Notify(false, "No federation server is available at " + Server + ":" + Port);
        }

        public void LoadDataSource() { }

        public void LoadDataService() { }

        public Credentials GetLoggedInCredentials() { return null; }

        public ConfigProperty GetDSNConnectionAttr(string dsnName)
        {
            return new FedServerConnect.FedSvrConfigProperty("attr", "SERVER=" + Server + ";PORT=" + Port + ";DSN=" + dsnName + ";");
        }

        private void Notify(bool success, string message)
        {
            var handler = NotifyChange;
            if (handler != null)
                handler(this, new FSNotifyChangeArgs(success, message));
        }

        public void Close() { }

        public void Dispose() { }
    }
}
