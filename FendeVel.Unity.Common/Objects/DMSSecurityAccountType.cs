namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Kind of a security account on a data management server: a user or a group. The mixed-case
    /// names are the ones the permission views use for the same two kinds.
    /// </summary>
    public enum DMSSecurityAccountType
    {
        Unknown = -1,
        USER = 0,
        GROUP = 1,
        User = USER,
        Account = USER,
        Group = GROUP,
        UserGroup = GROUP
    }
}
