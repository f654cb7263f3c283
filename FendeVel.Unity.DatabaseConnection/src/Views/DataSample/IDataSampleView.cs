/*
 * Shows sampled values of one column: the caller sets the table, database, column, values, status,
 * a simple-view flag and a command, and reads back the sample view object.
 */
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DatabaseConnection.Views.DataSample
{
    /// <summary>
    /// Sample states written to IDataSampleView.SampleStatus.
    /// </summary>
    public enum DataSampleStatus
    {
        Invalid,
        Fetching,
        Normal,
        Error
    }

    public interface IDataSampleView
    {
        DataSampleStatus SampleStatus { set; }
        bool IsSimpleView { set; }
        string TableName { set; }
        string DBName { set; }
        IColumn Column { set; }
        IList<object> SampledValues { set; }
        object SampleView { get; }
        object Command { set; }
    }
}
