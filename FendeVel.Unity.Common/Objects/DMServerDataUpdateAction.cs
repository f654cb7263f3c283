namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Whether job lists and run histories are read from the server once or on every request.
    /// </summary>
    public enum DMServerDataUpdateAction
    {
        ALWAYS,
        ONCE
    }
}
