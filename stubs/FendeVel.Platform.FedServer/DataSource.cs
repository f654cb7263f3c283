// Stand-in for the federation server client: a DSN defined on a federation server.
namespace FendeVel.Platform.FedServer
{
    public class DataSource
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int DriverType { get; set; }
        public int FedServerID { get; set; }
    }
}
