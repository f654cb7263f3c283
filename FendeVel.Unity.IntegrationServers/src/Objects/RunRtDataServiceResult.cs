using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    /// <summary>
    /// Represents the parsed output from a rt dataservice
    /// </summary>
    internal class RunRtDataServiceResult : IRunRtDataServiceResult
    {
        /// <summary>
        /// See <see cref="IRunRtDataServiceResult" /> for more information.
        /// </summary>
        public ObservableCollection<IDmsVariableNameValuePair> OutVarValues { get; set; }

        /// <summary>
        /// See <see cref="IRunRtDataServiceResult" /> for more information.
        /// </summary>
        public IDmsRtDataTable DataTable { get; set; }

        /// <summary>
        /// Creates an empty result for use as a fallback
        /// </summary>
        /// <returns></returns>
        public static RunRtDataServiceResult CreateEmptyResult()
        {
            // The empty result has no nulls, so a consumer can read its collections directly.
            return new RunRtDataServiceResult()
                {
                    DataTable = DmsRtDataTable.CreateEmptyDataTable(),
                    OutVarValues = new ObservableCollection<IDmsVariableNameValuePair>()
                };
        }
    }
}
