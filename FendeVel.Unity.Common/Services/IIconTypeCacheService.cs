namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// The icon service that keeps the images it has read, so the nodes of a large tree share them.
    /// </summary>
    public interface IIconTypeCacheService : IIconService
    {
    }
}
