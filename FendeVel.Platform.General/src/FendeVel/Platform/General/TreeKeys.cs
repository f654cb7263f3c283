namespace FendeVel.Platform.General
{
    /// <summary>Keys used by tree view (could be combined with ProviderKeys)</summary>
    public class TreeKeys
    {
        /// <summary>Prefix for beginning update of selected node</summary>
        public const string BeginGetChildren = "BeginGetChilden";
        /// <summary>Prefix of type for end of update to selected node</summary>
        public const string EndGetChildren = "EndGetChilden";
    }
}
