using System;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views.DataSample
{
    /// <summary>A sample of one column's values of a table.</summary>
    public interface IDataSamplePresenter : IDisposable
    {
        object View { get; }
        IHeader Header { get; }
        bool IsSimpleView { set; }
        int SampleSize { get; set; }
        ITable Table { get; set; }
        IColumn Column { get; set; }
    }
}
