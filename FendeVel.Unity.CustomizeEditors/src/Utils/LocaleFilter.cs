namespace FendeVel.Utilities
{
    /// <summary>
    /// Which locales' library files a node's library list offers. The values are those of the QKB
    /// file listing filter (IQKBLocaleService.GetFiles): the locale with what it inherits, the
    /// locale alone, or every locale.
    /// </summary>
    public enum LocaleFilter
    {
        Family = 0,
        Exactly = 1,
        All = 2
    }
}
