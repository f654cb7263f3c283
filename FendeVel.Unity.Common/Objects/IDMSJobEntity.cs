namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// A job entity linked to the run history row that shows it.
    /// </summary>
    public interface IDMSJobEntity
    {
        IDMSRunHistory DMSRunHistory { get; set; }
    }
}
