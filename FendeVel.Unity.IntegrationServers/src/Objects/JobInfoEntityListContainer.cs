/*
 * Holds the entities under a job path in three lists: folders, files, and all entities together.
 * The lists are either built and sorted from path nodes or taken as given. The properties hand out
 * the internal lists themselves, so a caller's changes show in later reads.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using System;
using System.Collections.Generic;

namespace FendeVel.Unity.IntegrationServers.Objects {
    public class JobInfoEntityListContainer : IJobInfoEntityListContainer {

        #region Instance Fields

        private List<IDMSEntity> m_SubFolders = new List<IDMSEntity>();
        private List<IDMSEntity> m_Files = new List<IDMSEntity>();
        private List<IDMSEntity> m_Entities = new List<IDMSEntity>();

        #endregion

        #region Constructors

        /// <summary>
        /// Splits nodes on Data.Type equal to "DMSFolder" and sorts each group by Data.Path with
        /// the default string comparer. A repeated path within one group throws ArgumentException,
        /// and null nodes leave all three lists empty.
        /// </summary>
        public JobInfoEntityListContainer(IEnumerable<DmsPathInfoNode> nodes)
        {
            if (nodes != null)
            {
                SortedDictionary<string, IDMSEntity> dictFolders =
                    new SortedDictionary<string, IDMSEntity>();
                SortedDictionary<string, IDMSEntity> dictFiles =
                    new SortedDictionary<string, IDMSEntity>();

                //Create separate lists of folders and files
                // and order them by alpha of their fullnames.
                foreach (DmsPathInfoNode node in nodes)
                {
                    if (node.Data.Type == "DMSFolder")
                    {
                        dictFolders.Add(node.Data.Path, node.Data);
                    }
                    else
                    {
                        dictFiles.Add(node.Data.Path, node.Data);
                    }
                }

                //Combine the lists - folders first.
                m_SubFolders.AddRange(dictFolders.Values);
                m_Files.AddRange(dictFiles.Values);
                // For example, folders B and C plus file A give Entities B, C, A.
                m_Entities.AddRange(m_SubFolders);
                m_Entities.AddRange(m_Files);
            }

        }

        /// <summary>
        /// Copies the three sequences in their given order, with no sorting and no check that they
        /// agree; a null argument makes AddRange throw ArgumentNullException.
        /// </summary>
        public JobInfoEntityListContainer(IEnumerable<IDMSEntity> entities,
                                          IEnumerable<IDMSEntity> fileEntities,
                                          IEnumerable<IDMSEntity> folderEntities)
        {
            m_Entities.AddRange(entities);
            m_Files.AddRange(fileEntities);
            m_SubFolders.AddRange(folderEntities);
        }

        #endregion

        #region IJobInfoEntityListContainer Members
        public IList<IDMSEntity> Entities
        {
            get
            {
                return m_Entities;
            }
        }

        public IList<IDMSEntity> FileEntities
        {
            get
            {
                return m_Files;
            }
        }

        public IList<IDMSEntity> FolderEntities
        {
            get
            {
                return m_SubFolders;
            }
        }
        #endregion
    }
}
