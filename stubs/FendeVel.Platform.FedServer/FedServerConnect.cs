// Stand-in for the federation server client: the definition of a federation server connection, and the
// connect-string form its attributes take.
using FendeVel.Platform.General;

namespace FendeVel.Platform.FedServer
{
    public class FedServerConnect
    {
        public string Name { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Description { get; set; }

        /// <summary>A connect string as a property list ("KEY=value;" pairs).</summary>
        public class FedSvrConfigProperty : ConfigProperty
        {
            public FedSvrConfigProperty() { }

            public FedSvrConfigProperty(string key, string value) : base(key, value) { }
        }
    }
}
