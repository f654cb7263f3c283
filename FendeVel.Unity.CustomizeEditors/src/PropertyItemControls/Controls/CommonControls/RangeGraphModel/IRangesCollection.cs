/*
 * Change-notifying collection of IRanges groups, exposing overall bounds, a display maximum and a
 * settable selected index among Children.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel
{
    /// <summary>
    /// 数据范围模块的数据范围集合接口
    /// </summary>
    public interface IRangesCollection:INotifyPropertyChanged
    {
        IList<IRanges> Children { get; }
        int Maximum { get; }

        int Minimum { get; }

        int MaxDisplayValue { get; }
        int SelectedIndex { get; set; }
    }
}
