/*
 * Credentials for a data management server: domain, user, password and token flag.
 */
namespace FendeVel.Unity.Common.Services
{
    public interface IDmsCredentialsInfo
    {
        string Domain { get; set; }
        string User { get; set; }
        string Password { get; set; }
        bool RequiresGARRETRAToken { get; set; }
    }
}
