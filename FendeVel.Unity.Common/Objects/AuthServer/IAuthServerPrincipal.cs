namespace FendeVel.Unity.Common.Objects.AuthServer
{
    /// <summary>A login: the credentials of an account in a domain.</summary>
    public interface IAuthServerPrincipal : IAuthServerEntity
    {
        string OwnerID { get; }
        string OwnerName { get; }
        string DomainName { get; }
        string DomainCredentialsUserId { get; }
    }
}
