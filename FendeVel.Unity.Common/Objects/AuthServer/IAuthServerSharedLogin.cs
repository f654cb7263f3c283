namespace FendeVel.Unity.Common.Objects.AuthServer
{
    /// <summary>A login that several users and groups may consume.</summary>
    public interface IAuthServerSharedLogin : IAuthServerEntity
    {
        string OwnerID { get; }
        string OwnerName { get; }
        string GroupingKey { get; }
        bool IsOwner { get; }
        bool MayManage { get; }
        bool MayConsume { get; }
        bool HasUserContextFlags { get; }
    }
}
