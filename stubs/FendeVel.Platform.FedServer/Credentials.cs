// Stand-in for the federation server client: the user and password an admin connection opens with.
namespace FendeVel.Platform.FedServer
{
    public class Credentials
    {
        public string UserID { get; set; }
        public string Password { get; set; }
    }
}
