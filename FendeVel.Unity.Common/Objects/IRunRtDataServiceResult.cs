/*
 * Result of a run: output variable values in an observable collection, plus a data table.
 */
using System.Collections.ObjectModel;

namespace FendeVel.Unity.Common.Objects
{
    public interface IRunRtDataServiceResult
    {
        ObservableCollection<IDmsVariableNameValuePair> OutVarValues { get; set; }
        IDmsRtDataTable DataTable { get; set; }
    }
}
