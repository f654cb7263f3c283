/*
 * Four concrete tree builders, each fixing the container type that the base builder puts in front
 * of every lookup key and stamps on each entity it creates. The profile builder also replaces the
 * job-type check on file paths.
 */
using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Unity;
using FendeVel.Unity.DotNetDisCommClient;

namespace FendeVel.Unity.IntegrationServers.Objects {
    public class DmsBatchDataNodeTreeBuilder : DmsDataNodeTreeBuilder {
        public DmsBatchDataNodeTreeBuilder(IUnityContainer container) : base(container) { }

        /// <summary>
        /// The value is read through ContainerType, so it becomes the root node's name and the
        /// prefix of every path in NodeLookup.
        /// </summary>
        protected override string GetContainerType() {
            return DmsConstants.BatchContainerType;
        }
    }

    public class DmsRealTimeDataDataNodeTreeBuilder : DmsDataNodeTreeBuilder {
        public DmsRealTimeDataDataNodeTreeBuilder(IUnityContainer container) : base(container) { }

        protected override string GetContainerType() {
            return DmsConstants.RealTimeDataContainerType;
        }
    }

    public class DmsRealTimeProcessDataNodeTreeBuilder : DmsDataNodeTreeBuilder {
        public DmsRealTimeProcessDataNodeTreeBuilder(IUnityContainer container) : base(container) { }

        protected override string GetContainerType() {
            return DmsConstants.RealTimeProcessContainerType;
        }
    }

    public class DmsProfileDataNodeTreeBuilder : DmsDataNodeTreeBuilder {
        public DmsProfileDataNodeTreeBuilder(IUnityContainer container) : base(container) { }

        protected override string GetContainerType() {
            return DmsConstants.ProfileContainerType;
        }

        /// <summary>
        /// Every path counts as a profile job, so no profile file node is logged and skipped for
        /// lacking a job type.
        /// </summary>
        protected override bool TryToJobType(string strJobPath, out string strJobTypeStr) {
            strJobTypeStr = @"DMSProfileJob";
            return true;
        }
    }
}
