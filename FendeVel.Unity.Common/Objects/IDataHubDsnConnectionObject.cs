namespace FendeVel.Unity.Common.Objects
{
    /// <summary>A DSN defined on a federation server.</summary>
    public interface IDataHubDsnConnectionObject : IDatabaseConnection
    {
    }
}
