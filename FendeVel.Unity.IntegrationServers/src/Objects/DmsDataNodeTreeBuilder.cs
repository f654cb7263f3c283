using System;
using System.Collections.Generic;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Unity;
using System.IO;
using System.Reflection;
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Base responsible for building a DmsPathInfoNode tree structure.
    /// </summary>
    public abstract class DmsDataNodeTreeBuilder
    {
        /// <summary>
        /// Unity container
        /// </summary>
        private IUnityContainer m_container;

        /// <summary>
        /// Node structure for matching nodes at the root level.
        /// </summary>
        private Dictionary<string, DmsPathInfoNode> m_NodeLookup =
            new Dictionary<string, DmsPathInfoNode>(PathStringComparer);

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">Unity container instance.</param>
        protected DmsDataNodeTreeBuilder(IUnityContainer container)
        {
            m_container = container;
        }

        /// <summary>
        /// Method used to add roots into the tree
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="rootPaths">Collection of root paths to add.</param>
        public void AddRoots(string strId, IEnumerable<DmsRootInfo> rootPaths)
        {
            // create top level node
            DmsPathInfoNode parentNode = new DmsPathInfoNode();
            // The top node is a folder whose path is the container type itself, such as "Batch",
            // and it is stored under that same key.
            parentNode.Data = CreateFolderEntity(strId);

            // add top level node
            m_NodeLookup.Add(strId, parentNode);
            
            // Every root in the collection becomes a child of the top node, so the caller must
            // pass each root path only once.
            foreach (var rppi in rootPaths)
            {
                var childNode = CreateDmsPathInfoNode(rppi);
                // A file whose job type cannot be resolved comes back with null Data and is logged
                // and dropped instead of entering the tree.
                if (null != childNode.Data)
                {
                    // The key is built the same way as the root lookup key in DmsPathInfoNode,
                    // such as "Batch\Data", so later Add calls can find this node as a parent.
                    var strFullPath = DmsPathInfoNode.ToFullyQualifiedPath(ContainerType, rppi.Path);
                    // Dictionary.Add throws on a duplicate key, so calling AddRoots twice, or
                    // passing a repeated root, fails here.
                    m_NodeLookup.Add(strFullPath, childNode);
                    parentNode.AddChild(childNode);
                }
                else
                {
                    Log.Debug(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.DmsValueUnexpectedlyNull, "node.Data"));
                }
            }
        }

        /// <summary>
        /// Adds the node relationship to the root structure
        /// </summary>
        /// <param name="nri"></param>
        public void Add(DmsNodeRelationshipInfo nri)
        {
            Add(nri.Path, nri.LookupPath, nri.ParentLookupPath, nri.IsLeaf);
        }

        /// <summary>
        /// Adds the node relationship to the root structure
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strLookupPath"></param>
        /// <param name="strParentLookupPath"></param>
        /// <param name="bIsLeaf"></param>
        public void Add(string strPath, string strLookupPath, string strParentLookupPath, bool bIsLeaf)
        {
            // A folder is reached by many paths, so an existing lookup key is skipped and each
            // node is created only once.
            if (!m_NodeLookup.ContainsKey(strLookupPath))
            {
                DmsPathInfoNode node = CreateDmsPathInfoNode(bIsLeaf,strPath);
                if (null != node.Data)
                {
                    // The indexer throws KeyNotFoundException if the parent was not added first,
                    // so relationships must arrive parent before child.
                    node.Parent = m_NodeLookup[strParentLookupPath];
                    node.Parent.AddChild(node);
                    m_NodeLookup.Add(strLookupPath, node);
                }
                else
                {
                    Log.Debug(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.DmsValueUnexpectedlyNull, "node.Data"));
                }
            }
        }

        /// <summary>
        /// Readonly accessor to a dictionary that contains fully qualified path indexing
        /// </summary>
        public IDictionary<string, DmsPathInfoNode> NodeLookup
        {
            get { return m_NodeLookup; }
        }

        /// <summary>
        /// Service ID.
        /// </summary>
        public string SvcId { get; set; }

        /// <summary>
        /// The container type that identifies a particular tree/piece of data, i.e. Batch, RealTimeProcess, etc.
        /// </summary>
        public string ContainerType { get { return GetContainerType(); } }

        /// <summary>
        /// Creates a DmsPathInfoNode.
        /// </summary>
        /// <param name="ri"></param>
        /// <returns></returns>
        private DmsPathInfoNode CreateDmsPathInfoNode(DmsRootInfo ri)
        {
            // The root's IsLeaf flag decides here whether a file or a folder entity is created.
            return CreateDmsPathInfoNode(ri.IsLeaf, ri.Path);
        }

        /// <summary>
        /// Creates a DmsPathInfoNode.
        /// </summary>
        /// <param name="bIsFile"></param>
        /// <param name="strPath"></param>
        /// <returns></returns>
        private DmsPathInfoNode CreateDmsPathInfoNode(bool bIsFile, string strPath)
        {
            return new DmsPathInfoNode
            {
                Data = (bIsFile) ? CreateFileEntity(strPath) : CreateFolderEntity(strPath)
            };
        }

        /// <summary>
        /// Gets the type of data that this particular tree represents; i.e. Batch, etc.
        /// </summary>
        /// <returns></returns>
        protected abstract string GetContainerType();

        /// <summary>
        /// Creates a file entity.
        /// </summary>
        /// <param name="path"></param> 
        /// <param name="name"></param>
        /// <param name="containerType"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        protected IDMSEntity CreateFileEntity(string path, string name, string containerType, string type)
        {
            // SvcId is copied at creation time, so it must be set before any roots or nodes are
            // added.
            return new DMSEntity(m_container)
                {
                    Path = path,
                    Name = name,
                    ContainerType = containerType,
                    Type = type,
                    SvcID = SvcId
                };
        }

        /// <summary>
        /// Creates a folder entity.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="containerType"></param>
        /// <returns></returns>
        protected DMSEntity CreateFolderEntity(string path, string name, string containerType)
        {
            // Folders always get the fixed type "DMSFolder", whatever the container type is.
            return new DMSEntity(m_container) { Path = path, Name = name, Type = "DMSFolder", ContainerType = containerType, SvcID = SvcId };
        }

        /// <summary>
        /// Provides access to a centrally configured logger
        /// </summary>
        protected ILog Log
        {
            get
            {
                return s_log;
            }
        }

        /// <summary>
        /// Returns null when the path has no recognised job type for this container, and callers
        /// treat that null as a node to skip.
        /// </summary>
        protected IDMSEntity CreateFileEntity(string path)
        {
            IDMSEntity dmsEntity = null;
            string strJobTypeStr;
            if (TryToJobType(path, out strJobTypeStr))
            {
                dmsEntity = CreateFileEntity(path, DMSCommon.FullDmsNameToFileDisplayName(path), ContainerType, strJobTypeStr);
            }
            return dmsEntity;
        }

        private IDMSEntity CreateFolderEntity(string path)
        {
            // Path.GetFileName splits on both '/' and '\', so "Data\Sub" gives "Sub"; for a bare
            // root name it returns the name unchanged.
            string name = Path.GetFileName(path);
            return CreateFolderEntity(path, name, ContainerType);
        }

        /// <summary>
        /// Subclasses override this to accept files that the shared job type check would reject.
        /// </summary>
        protected virtual bool TryToJobType(string strJobPath, out string strJobTypeStr)
        {
            return DMSCommon.TryToJobType(strJobPath, GetContainerType(), out strJobTypeStr);
        }

        /// <summary>
        /// Comparison to use when comparing paths.  Case sensitive or insensitive.
        /// </summary>
        private static StringComparer PathStringComparer = StringComparer.CurrentCulture;

        /// <summary>
        /// Logger instance for this class
        /// </summary>
        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
    }
}
