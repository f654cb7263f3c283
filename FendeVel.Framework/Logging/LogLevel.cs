namespace FendeVel.Framework.Logging
{
    /// <summary>
    /// Levels of a log message, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }
}
