/*
 * Holds the names of the view regions as public static string fields, one per region, each set to
 * text identical to its own field name.
 */
namespace FendeVel.Unity.CustomizeEditors.Views
{
    public class ViewRegionNames
    {
        /// <summary>
        /// Does nothing; all members are static.
        /// </summary>
        public ViewRegionNames()
        {
        }

        public static string PropertiesRegion = "PropertiesRegion";

        public static string TestRegion = "TestRegion";

        public static string PFDRegion = "PFDRegion";

        public static string SubviewPropDockRegion = "SubviewPropDockRegion";

        public static string SubviewPropCloseRegion = "SubviewPropCloseRegion";

        public static string SubviewTestingDockRegion = "SubviewTestingDockRegion";

        public static string SubviewTestingCloseRegion = "SubviewTestingCloseRegion";
        
        public static string UsagesRegion = "UsagesRegion";
        
        public static string NotesRegion = "NotesRegion";
        
        public static string SettingRegion = "SettingRegion";
    }
}
