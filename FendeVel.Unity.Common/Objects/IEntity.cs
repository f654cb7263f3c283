namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// An object the studio lists, selects and navigates to.
    /// </summary>
    public interface IEntity
    {
        string ID { get; }
        string Name { get; }
        string Type { get; }
    }
}
