using System.ComponentModel;
using FendeVel.Framework.Commands;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    /// <summary>
    /// IEditableView接口对应的ViewModel接口
    /// </summary>
    public interface IEditableViewPM:IPropertyItemViewPM, INotifyPropertyChanged
    {
        /// <summary>
        /// 当两个组件进行编辑关联时,用来产生编辑事件对应的按钮的Command属性
        /// </summary>
        VisualCommand EditCommand { get; }
        /// <summary>
        /// 编辑按钮所对应的标签
        /// </summary>
        string EditLabel { get; }
        /// <summary>
        /// 是否允许打开链接
        /// </summary>
        bool IsEnableOpen { get; }
    }
}
