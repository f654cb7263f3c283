/*
 * Change-notifying group of IRange children, with a settable label and children, read-only
 * Maximum, Minimum and MaxValue, an overlap switch and a changed flag.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel
{
    /// <summary>
    /// 数据范围模块的数值范围接口
    /// </summary>
    public interface IRanges:INotifyPropertyChanged
    {
        string Label { get; set; }
        IList<IRange> Children { get; set; }
        int Maximum { get; }
        int Minimum { get; }
        bool EnableOverlap { get; set; }
        int MaxValue { get; }
        bool IsChanged { get; set; }
    }
}
