namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// Suffix of the container keys under which a module registers, for an entity type, the
    /// presenter types of the portlets of the entity's summary tab (key = entity type + Portlets).
    /// </summary>
    public static class EntitySummaryKeys
    {
        public const string Portlets = "Portlets";
    }
}
