/*
 * A domain entity; it adds nothing to the base entity's members.
 */
namespace FendeVel.Unity.Common.Objects.AuthServer
{
    public interface IAuthServerDomain : IAuthServerEntity
    {
    }
}
