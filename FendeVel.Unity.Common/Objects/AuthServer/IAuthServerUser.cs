/*
 * A user entity extended with a principal domain name and user ID.
 */
namespace FendeVel.Unity.Common.Objects.AuthServer
{
    public interface IAuthServerUser : IAuthServerEntity
    {
        string PrincipalDomainName { get; }
        string PrincipalUserID { get; }
    }
}
