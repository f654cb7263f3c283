// Stand-in for the native platform layer (DFExports): the profile-report viewer and the repository
// administrator. Profile reports and repositories are the native engine's own stores, which are not
// rebuilt: the viewer opens none and says why, and the only repository known is the one the settings name.
using System.Collections.Generic;
using System.IO;

namespace FendeVel.Platform
{
    public static unsafe partial class DFExports
    {
        public static PrViewer* ConstructViewer(PrViewer* memory)
        {
            return memory;
        }

        public static void DeleteViewer(PrViewer* viewer)
        {
            delete(viewer, 28);
        }

        public static bool ViewerLoadReport(PrViewer* viewer, string reportPath, out string errMessage)
        {
            errMessage = File.Exists(reportPath)
                ? "The profile report " + reportPath + " can't be read without the native profile engine."
                : "The profile report " + reportPath + " was not found.";
            return false;
        }

        public static bool ViewerLoadRepository(PrViewer* viewer, string repositoryName, out string errMessage)
        {
            errMessage = "The repository " + repositoryName + " can't be opened without the native profile engine.";
            return false;
        }

        /// <summary>The folders of the open repository (id, parent id, name); no repository opens here.</summary>
        public static bool ViewerGetFolders(PrViewer* viewer, List<int> ids, List<int> parentIDs, List<string> names, out string errMessage)
        {
            errMessage = "No repository is open.";
            return false;
        }

        /// <summary>The default repository that the settings name, if any.</summary>
        public static bool GetDefaultRepository(out string name, out string connectString)
        {
            name = dfReadIniFile("Repository", "DefaultName");
            connectString = dfReadIniFile("Repository", "DefaultConnectString");
            return name.Length > 0;
        }
    }
}

namespace FendeVel.Platform
{
    public static partial class DFExports
    {
        /// <summary>The data sets of a directory: the engine's own store, which is not rebuilt, so none are listed.</summary>
        public static bool GetDataSetTables(string location, List<string> tables, out string connectString, out string errMessage)
        {
            connectString = "";
            errMessage = System.IO.Directory.Exists(location)
                ? "The data sets in " + location + " can't be read without the native engine."
                : "The directory " + location + " was not found.";
            return false;
        }
    }
}
