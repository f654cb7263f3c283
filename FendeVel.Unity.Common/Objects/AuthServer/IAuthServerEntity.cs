namespace FendeVel.Unity.Common.Objects.AuthServer
{
    /// <summary>
    /// An account or object held by the authentication server: user, group, domain, login or shared login.
    /// </summary>
    public interface IAuthServerEntity
    {
        string ID { get; }
        string Name { get; }
        string Type { get; }
        string Description { get; }
        int State { get; }
    }
}
