namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Types of entities that hold a collection of other entities (their type names end in
    /// "Collection"); shown as the kind of collection in words.
    /// </summary>
    public static class CollectionObjectTypes
    {
        public const string Suffix = "Collection";

        public static bool IsCollectionObjectType(string type)
        {
            return type != null && type.Length > Suffix.Length && type.EndsWith(Suffix);
        }

        public static string ConvertToVisualType(string type)
        {
            return ObjectTypes.ConvertToVisualType(type);
        }
    }
}
