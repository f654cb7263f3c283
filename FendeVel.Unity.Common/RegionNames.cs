namespace FendeVel.Unity.Common
{
    /// <summary>
    /// Names of the regions: those of the studio's main window, and those each editor view holds for its own
    /// menu, tool bar and content (filled through the editor's own region manager).
    /// </summary>
    public static class RegionNames
    {
        /// <summary>Main window: the navigation trees of the modules.</summary>
        public const string Navigation = "NavigationRegion";

        /// <summary>Main window: the details of the item selected in a navigation tree.</summary>
        public const string Details = "DetailsRegion";

        /// <summary>Main window: extra content beside the details header (counts and the like).</summary>
        public const string DetailsHeaderExtraContent = "DetailsHeaderExtraContent";

        /// <summary>Main window: the visuals (editors and viewers), one tab each.</summary>
        public const string Visuals = "VisualsRegion";

        /// <summary>Editor: its menu.</summary>
        public const string EditorMenu = "EditorMenu";

        /// <summary>Editor: its tool bar.</summary>
        public const string EditorToolBar = "EditorToolBar";

        /// <summary>Editor: its content.</summary>
        public const string EditorView = "EditorView";
    }
}
