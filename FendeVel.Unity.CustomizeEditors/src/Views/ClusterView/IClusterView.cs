/*
 * Selection-providing cluster view that receives its model, commands and find pane as write-only
 * objects, exposes its report DataGrid and raises a row double-click event.
 */
using System;
using System.Windows.Controls;
using FendeVel.Unity.Common;

namespace FendeVel.Unity.CustomizeEditors.Views.ClusterView
{
    public interface IClusterView:ISelectionProvider
    {
        object Model { set; }

        object Commands { set; }

        DataGrid DGReportView { get; set; }

        event EventHandler DoubleClickOnRow;

        bool IsShowFindPane { set; }

        object FindPane { set; }
    }
}
