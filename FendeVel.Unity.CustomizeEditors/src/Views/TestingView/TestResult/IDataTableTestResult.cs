/*
 * Declares a two-value enum for how changes are grouped and a test result contract. The contract
 * exposes, read-only, a key/value result list, column metadata, changed row indexes, the change
 * unit, a DataTable and a description.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    using System.Collections.Generic;
    using System.Data;

    using FendeVel.Unity.CustomizeEditors.Objects;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;

   
    public enum ChangeUnits
    {
        Column,
        Cell
    }

    public interface IDataTableTestResult : ITestResult
    {
        IList<KeyValuePair<string, string>> ResultList { get; }
        IList<ColumnMetaData> ColumnsMetaData { get; }
        IList<int> ChangedRowIndexes { get; }

        ChangeUnits ChangeUnit { get; }

        DataTable DataTable { get; }

        string Description { get; }
    }

   
}
