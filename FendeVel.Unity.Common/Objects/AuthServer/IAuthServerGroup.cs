namespace FendeVel.Unity.Common.Objects.AuthServer
{
    public interface IAuthServerGroup : IAuthServerEntity
    {
        string OwnerID { get; }
        string OwnerName { get; }
        /// <summary>The built-in group every account belongs to.</summary>
        bool IsPublic { get; }
        /// <summary>The built-in group of all users.</summary>
        bool IsUsers { get; }
    }
}
