using System;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls
{
    /// <summary>
    /// 自定义视图所对应的ViewModel接口
    /// </summary>
    public interface IPropertyItemViewPM:IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// 此属性用于设置当前ViewModel的属性项
        /// </summary>
        IPropertyItem Item { set; }
        /// <summary>
        /// 可编辑
        /// </summary>
        bool IsEditable { get; }
    }
}
