using System.ComponentModel;
using System.Windows.Media;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonControls.RangeGraphModel
{
    /// <summary>
    /// 数据范围模块的数值范围接口
    /// </summary>
    public interface IRange : INotifyPropertyChanged
    {
        /// <summary>
        /// 在图示上显示的标签
        /// </summary>
        string Label { get; }
        /// <summary>
        /// 在图示上显示的颜色
        /// </summary>
        Color Color { get; }
        /// <summary>
        /// 取值范围的最大值
        /// </summary>
        int Maximum { get; set; }
        /// <summary>
        /// 取值范围的最小值
        /// </summary>
        int Minimum { get; set; }
        /// <summary>
        /// 数据范围
        /// </summary>
        ValuePair Value { get; set; }
        /// <summary>
        /// 数据范围聚合
        /// </summary>
        IRanges Owner { get; }

        /// <summary>
        /// Sets up the range before use; call it after Owner and the limits are in place.
        /// </summary>
        void Init();
    }
}
