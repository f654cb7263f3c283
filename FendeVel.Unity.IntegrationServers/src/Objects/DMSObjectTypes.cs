namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// The entity types of data management server objects ("DMS" followed by the kind, such as
    /// DMSArchitectJob) and the text shown for them (the kind in words: "Architect Job").
    /// </summary>
    public static class DMSObjectTypes
    {
        public const string Prefix = "DMS";

        public static bool IsDMSObjectType(string type)
        {
            return type != null && type.Length > Prefix.Length && type.StartsWith(Prefix) && char.IsUpper(type[Prefix.Length]);
        }

        public static string ConvertToVisualType(string type)
        {
            return FendeVel.Unity.Common.Objects.ObjectTypes.ConvertToVisualType(IsDMSObjectType(type) ? type.Substring(Prefix.Length) : type);
        }
    }
}
