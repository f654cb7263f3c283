namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    /// <summary>The names of the property changes that property items raise when the user edits them.</summary>
    public static class PropertyItemStringKeys
    {
        public const string CollectionChanged = "CollectionChanged";
        public const string SelectedIndex = "SelectedIndex";
        public const string SelectedIndexs = "SelectedIndexs";
        public const string SelectedShortName = "SelectedShortName";
    }
}
