// Stand-in for the native platform's signed-in identity record.
namespace FendeVel.Unity.DotNetBaseCpp
{
    public class AuthIdentity
    {
        public string UserId { get; set; }
    }
}
