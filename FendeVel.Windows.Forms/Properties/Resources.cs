namespace FendeVel.Windows.Forms.Properties
{
    /// <summary>Texts of the connection filters.</summary>
    internal static class Resources
    {
        internal const string FilterWildcardAtEnd = "A wildcard (%) may only be used at the end of a table prefix.";
        internal const string FilterTooShort = "At least one table prefix must have 3 or more non-wildcard characters.";
    }
}
