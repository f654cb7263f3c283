namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Access a permission gives. Grant, Deny and Unspecified are what a server stores; Mixed
    /// and Unknown are shown when several selected items disagree or nothing is known.
    /// </summary>
    public enum DMSSecurityAccessValue
    {
        Unspecified = 0,
        Grant = 1,
        Deny = 2,
        Mixed = 3,
        Unknown = 4,
        GrantAccess = Grant,
        DenyAccess = Deny,
        InheritedValue = Unspecified,
        Indeterminate = Mixed
    }
}
