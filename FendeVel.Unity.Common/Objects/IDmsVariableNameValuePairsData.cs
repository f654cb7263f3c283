/*
 * Groups the input and the output variable name-value pairs of a run.
 */
using System.Collections.Generic;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDmsVariableNameValuePairsData
    {
        IList<IDmsVariableNameValuePair> Inputs { get; set; }
        IList<IDmsVariableNameValuePair> Outputs { get; set; }
    }
}
