namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// Suffix of the container keys under which a module registers, for an entity type, the
    /// presenter types of the entity's details tabs (key = entity type + Tabs).
    /// </summary>
    public static class EntityDetailsTabsKeys
    {
        public const string Tabs = "Tabs";
    }
}
