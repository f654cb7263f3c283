using System;
using FendeVel.Unity.DotNetDisCommClient;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects {
    /// <summary>
    /// Represents the temporal information for a dms path.
    /// </summary>
    public class DmsPathInfoNode {
        /// <summary>
        /// Comparison to use when comparing paths.  Case sensitive or insensitive.
        /// </summary>
        private static StringComparer PathStringComparer = StringComparer.CurrentCulture;

        /// <summary>
        /// Represents all available dividers e.g. '/', '\'.
        /// </summary>
	    private static readonly char[] PathDividerList = { '/', '\\' };
        
        /// <summary>
        /// Children collection containing children nodes without data.
        /// </summary>
        private IList<DmsPathInfoNode> m_Children;

        /// <summary>
        /// creates a valid path
        /// </summary>
        /// <param name="strContainerPath"></param>
        /// <param name="strJobNamePath"></param>
        /// <returns></returns>
        public static string ToFullyQualifiedPath(string strContainerPath, string strJobNamePath) {
            // Path.Combine joins with '\', and if the second part starts with a separator, the
            // result is just the second part.
            return Path.Combine(strContainerPath, strJobNamePath);
        }

        /// <summary>
        /// All valid paths accidentally had a single or second forward slash entry appended to it.
        /// This will remove it.
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        public static IEnumerable<string> RemoveFunkyPaths(IEnumerable<string> paths) {
            // A path is dropped when its display name comes back empty, for example a path that
            // ends in a slash.
            return paths
                .Where(path => !string.IsNullOrEmpty(DMSCommon.FullDmsNameToFileDisplayName(path)));
        }

        public static IEnumerable<DMSJobFileInfo> RemoveFunkyPaths(IEnumerable<DMSJobFileInfo> jobFileInfoColl) {
            return jobFileInfoColl
                .Where(jfi => !string.IsNullOrEmpty(DMSCommon.FullDmsNameToFileDisplayName(jfi.Path)));
        }

        /// <summary>
        /// Create a key path where the key is example: |RootFolderName| and the children are all files or folders in the directory.
        /// RootFolderName could be Batch\\Data\\File1.ddf for example, so it keeps going down to provide a full path (in pieces) to the file or folder.
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="builder"></param>
        public static void CreatePathInfoDictionary(IEnumerable<string> paths, DmsDataNodeTreeBuilder builder) {
            if (null == paths) {
                throw new ArgumentNullException(@"paths");
            }

            // Ensure that all folder and files have a valid file display name before continuing.
            paths = RemoveFunkyPaths(paths);

            IList<string[]> splitPathList = new List<string[]>();
            var rootPathDict = new Dictionary<string, DmsRootInfo>(PathStringComparer);
            foreach (string path in paths) {
                // Both '/' and '\' split the path, so "Batch/Data\x.ddf" gives three parts.
                var splitPath = path.Split(PathDividerList);
                // Split never returns null or an empty array, so this check never throws; an empty
                // path yields a single empty part.
                if (null == splitPath || splitPath.Length < 1) {
                    throw new DISClientException(string.Format(Properties.Resources.DmsPathSplitError, path));
                }
                splitPathList.Add(splitPath);

                var rppi = new DmsRootInfo();
                // A path with a single part is a file at the root; anything deeper makes its first
                // part a folder.
                rppi.IsLeaf = splitPath.Length == 1;
                rppi.Path = splitPath[0];
                var lookupPath = ToFullyQualifiedPath(builder.ContainerType, splitPath[0]);
                // Several paths share one root, and only the first one decides the root's IsLeaf
                // flag.
                if (!rootPathDict.ContainsKey(lookupPath)) {
                    rootPathDict.Add(lookupPath, rppi);
                }
            }
            
            // Throws when filtering removed every path, or when none were given.
            if (rootPathDict.Count < 1) {
                throw new DISClientException(Properties.Resources.DmsNoRootsFound);
            }

            // Add the roots to the builder.
            builder.AddRoots(builder.ContainerType, rootPathDict.Values);

            // Enumerate the rest of the tree, by passing both root and child nodes.
            foreach (var nodeToAdd in ToNodePathList(builder.ContainerType, splitPathList)) {
                // The list keeps path order and each path goes parent before child, which Add
                // relies on.
                builder.Add(nodeToAdd);
            }
        }

        /// <summary>
        /// Represents children that have no data.
        /// </summary>
        public IList<DmsPathInfoNode> Children {
            // This stays null until the first child is added, so a leaf returns null here rather
            // than an empty list.
            get { return m_Children; }
        }

        private static IList<DmsNodeRelationshipInfo> ToNodePathList(string strContainerType, IList<string[]> splitPathList) {
            IList<DmsNodeRelationshipInfo> returnList = new List<DmsNodeRelationshipInfo>();
            foreach (var pathParts in splitPathList) {
                // A single-part path is already a root, so it adds no relationship here.
                if (pathParts.Length <= 1)
                    continue; // otherwise there will be duplicates (we don't have to start at the root).
                string strFullPath = string.Empty;
                string strPath = string.Empty;
                for (int i = 0; i < pathParts.Length; ++i) {
                    var str = pathParts[i];
                    if (string.IsNullOrEmpty(strPath)) {
                        // The first part only seeds the keys, because roots were already added by
                        // AddRoots.
                        strFullPath = Path.Combine(strContainerType, str);
                        strPath = str;
                    }
                    else {
                        var node = new DmsNodeRelationshipInfo();
                        node.ParentLookupPath = strFullPath;
                        strFullPath = Path.Combine(strFullPath, str);
                        strPath = Path.Combine(strPath, str);
                        node.Path = strPath;
                        node.LookupPath = strFullPath;
                        // For "Data/Sub/x.ddf" this gives Data\Sub with parent Batch\Data, then
                        // Data\Sub\x.ddf with parent Batch\Data\Sub and IsLeaf set.
                        node.IsLeaf = (i == pathParts.Length - 1);
                        returnList.Add(node);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Adds a child node with no data to its list of children
        /// </summary>
        /// <param name="childNode">The child node to add to this node's child collection.</param>
        internal void AddChild(DmsPathInfoNode childNode) {
            // The list is created on first use, so nodes without children allocate nothing.
            if (null == m_Children) {
                m_Children = new List<DmsPathInfoNode>();
            }
            m_Children.Add(childNode);
        }

        /// <summary>
        /// Holds information about a path; part of a structure for all matching paths, in temporal form (it holds the last node, and a way to find its parent), like a node in a tree.
        /// </summary>
        internal IDMSEntity Data { get; set; }

        /// <summary>
        /// Parent node that owns this instance as a child node.
        /// </summary>
        internal DmsPathInfoNode Parent { get; set; }
    }
}
