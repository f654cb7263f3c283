/*
 * Groups the input and output variable pairs of a job; both lists stay null until a caller assigns
 * them.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DmsVariableNameValuePairsData : IDmsVariableNameValuePairsData
    {
        #region IDmsVariableNameValuePairsData Members

        public IList<IDmsVariableNameValuePair> Inputs
        {
            get;
            set;
        }

        public IList<IDmsVariableNameValuePair> Outputs
        {
            get;
            set;
        }

        #endregion
    }
}
