using System;
using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>The profile report pane of a table's columns: tabs about the selected column.</summary>
    public interface IColumnReportPresenter : IDisposable
    {
        object View { get; }
        VisualCommand CloseColumnReport { get; set; }
        void AddTabItem(TabItem tab);
        void SetSelectedColumn(IColumn column);
    }
}
