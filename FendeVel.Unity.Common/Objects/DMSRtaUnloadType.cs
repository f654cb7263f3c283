namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// How a loaded real-time data service is unloaded.
    /// </summary>
    public enum DMSRtaUnloadType
    {
        Dump,
        Erase
    }
}
