// Stand-in for the federation server client: a data service published on a federation server.
namespace FendeVel.Platform.FedServer
{
    public class DataService
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
