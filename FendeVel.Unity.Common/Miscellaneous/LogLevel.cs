namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>Level of an entry in a progress log.</summary>
    public enum LogLevel
    {
        Detailed,
        Normal,
        Information,
        Warning,
        Error,
        Info = Information,
        Warn = Warning
    }
}
