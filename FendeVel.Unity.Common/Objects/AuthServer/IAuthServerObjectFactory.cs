/*
 * Builds the authentication server's model objects in two steps: a base entity is created first,
 * with or without a state, and each typed object is then made from that entity, optionally with
 * its kind's extra fields.
 */
namespace FendeVel.Unity.Common.Objects.AuthServer
{
    /// <summary>Creates the authentication server's model objects.</summary>
    public interface IAuthServerObjectFactory
    {
        IAuthServerEntity createEntity(string id, string name, string type, string description);
        IAuthServerEntity createEntity(string id, string name, string type, string description, int state);
        IAuthServerUser createUser(IAuthServerEntity entity);
        IAuthServerUser createUser(IAuthServerEntity entity, string PrincipalDomainName, string PrincipalUserID);
        IAuthServerGroup createGroup(IAuthServerEntity entity);
        IAuthServerGroup createGroup(IAuthServerEntity entity, string OwnerID, string OwnerName);
        IAuthServerDomain createDomain(IAuthServerEntity entity);
        IAuthServerPrincipal createPrincipal(IAuthServerEntity entity);
        IAuthServerPrincipal createPrincipal(IAuthServerEntity entity, string OwnerID, string OwnerName, string DomainName, string DomainCredentialsUserId);
        IAuthServerSharedLogin createSharedLogin(IAuthServerEntity entity);
        /// <summary>
        /// The four flags are named like the shared login's IsOwner, MayManage, MayConsume and
        /// HasUserContextFlags properties, in that order.
        /// </summary>
        IAuthServerSharedLogin createSharedLogin(IAuthServerEntity entity, string OwnerID, string OwnerName, string GroupingKey, bool IsOwner, bool MayManage, bool MayConsume, bool HasUserContextFlags);
    }
}
