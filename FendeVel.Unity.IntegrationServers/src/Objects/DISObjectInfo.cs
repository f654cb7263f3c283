using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.DotNetDisCommClient;
using d = FendeVel.Unity.DotNetDisCommClient;
using Resx = FendeVel.Unity.IntegrationServers.Properties.Resources;

namespace FendeVel.Unity.IntegrationServers.Objects {
    /// <summary>
    /// This class exposes a repository info object from the client library through the
    /// IDMSRepositoryInfo interface.
    /// </summary>
    internal class DISRepositoryInfoAdapter : IDMSRepositoryInfo {
        private d.DISRepositoryInfo m_info;

        public DISRepositoryInfoAdapter(d.DISRepositoryInfo info) {
            m_info = info;
        }

        public string Name {
            get { return m_info.Name; }
        }

        public string Type {
            get { return m_info.Type; }
        }

        public string Uuid {
            get { return m_info.Uuid; }
        }

        public int Version {
            get { return m_info.Version; }
        }
    }

    /// <summary>
    /// Server version details are read through from the wrapped object, except the repository list,
    /// which is adapted once at construction.
    /// </summary>
    internal class DISServerVersionInfoAdapter : IServerVersionInfoEx {
        private d.DISServerVersionInfo m_info;
        
        private List<IDMSRepositoryInfo> m_disRepospitoryInfoColl;

        public DISServerVersionInfoAdapter(d.DISServerVersionInfo info) {
            m_info = info;
            m_disRepospitoryInfoColl = new List<IDMSRepositoryInfo>();
            // RepositoryInfoColl is enumerated without a null check, so a null collection throws
            // here.
            foreach (var di in m_info.RepositoryInfoColl) {
                m_disRepospitoryInfoColl.Add(new DISRepositoryInfoAdapter(di));
            }
        }

        public string FullVersion {
            get { return m_info.FullVersion; }
        }

        public string FormattedVersion {
            // Major, minor and revision give, for example, "9.3.1"; the build part of FullVersion
            // is not included.
            get { return string.Format(@"{0}.{1}.{2}", Major, Minor, Revision); }
        }

        public int Major {
            get { return m_info.Major; }
        }

        public int Minor {
            get { return m_info.Minor; }
        }

        public int Revision {
            get { return m_info.Revision; }
        }

        public string FullProductVersion {
            get { return m_info.FullProductVersion; }
        }

        /// <summary>
        /// Any zero or negative product major, or a negative minor, gives the not-applicable label, so version
        /// "0.5.2" is never shown.
        /// </summary>
        public string FormattedProductVersion {
            get {
                string productVersion = Resx.NotApplicableLabel;
                if (!string.IsNullOrEmpty(FullProductVersion)
                    && ProductMajor > 0
                    && ProductMinor >= 0) {
                    productVersion = string.Format(@"{0}.{1}.{2}", ProductMajor, ProductMinor, ProductRevision);
                }
                return productVersion;
            }
        }

        public int ProductMajor {
            get { return m_info.ProductMajor; }
        }

        public int ProductMinor {
            get { return m_info.ProductMinor; }
        }

        public int ProductRevision {
            get { return m_info.ProductRevision; }
        }

        /// <summary>
        /// This flag does not come from the server info and must be set by whoever creates the
        /// adapter.
        /// </summary>
        public bool IsSecured { get; set; }

        public IList<string> DatabaseVersions {
            get { return m_info.DatabaseVersions; }
        }

        public IList<string> LibraryVersions {
            get { return m_info.LibraryVersions; }
        }

        public IList<IDMSRepositoryInfo> RepositoryInfoColl {
            get { return m_disRepospitoryInfoColl; }
        }

        public string AuthServerConnectionString {
            get { return m_info.AuthServerConnectionString; }
        }

        /// <summary>
        /// Converts the information stored within to a human readable format. 
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            // The wrapped object's own ToString supplies the first part of this text.
            return string.Format("{0}|IsSecured={1}", m_info, IsSecured);
        }
    }

    /// <summary>
    /// Represents information about a loaded data service.
    /// </summary>
    public class DMSDataServiceInfo : IDMSDataServiceInfo {
        /// <summary>
        /// Constructor
        /// </summary>
        public DMSDataServiceInfo() {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rsp"></param>
        /// <param name="bIsIdle"></param>
        public DMSDataServiceInfo(DISGetLoadedObjsItemRsp rsp, bool bIsIdle) {
            // All data service values are copied at construction, so later changes on the response
            // are not seen here.
            DataOwner = rsp.DataOwner;
            File = rsp.File;
            Fileowner = rsp.Fileowner;
            LdobjOwner = rsp.LdobjOwner;
            RequestTime = rsp.RequestTime;
            ServiceId = rsp.ServiceId;
            Name = DMSCommon.FullDmsNameToFileDisplayName(rsp.File);
            // The status holds localised display text, not a code, so it should not be compared
            // against fixed strings.
            Status = (bIsIdle) ? Resx.DMSDataServiceIdleStatus : Resx.DMSDataServiceRunningStatus;
        }

        /// <summary>
        /// Column Data Owner returned from DMS Server.
        /// </summary>
        public string DataOwner { get; set; }

        /// <summary>
        /// Column File returned from DMS Server.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// Name from the file entity.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Column Fileowner returned from DMS Server.
        /// </summary>
        public string Fileowner { get; set; }

        /// <summary>
        /// Column LdobjOwner returned from DMS Server.
        /// </summary>
        public string LdobjOwner { get; set; }

        /// <summary>
        /// Column RequestTime returned from DMS Server.
        /// </summary>
        public string RequestTime { get; set; }

        /// <summary>
        /// Column ServiceId returned from DMS Server.
        /// </summary>
        public int ServiceId { get; set; }

        /// <summary>
        /// Translated status from the data service idle column.
        /// </summary>
        public string Status { get; private set; }

        /// <summary>
        /// Converts the information stored within to a human readable format. 
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return string.Format("DataOwner={0}|File={1}|Fileowner={2}|LdobjOwner={3}|RequestTime={4}|ServiceId={5}|Status={6}|Name={7}", DataOwner, File, Fileowner, LdobjOwner, RequestTime, ServiceId, Status, Name);
        }
    }
}
