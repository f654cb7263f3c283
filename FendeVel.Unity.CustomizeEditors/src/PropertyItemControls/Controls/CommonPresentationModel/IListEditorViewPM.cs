using System.ComponentModel;
using FendeVel.Framework.Commands;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    /// <summary>
    /// IListEditorView接口所对应的ViewModel接口
    /// </summary>
    public interface IListEditorViewPM:IPropertyItemViewPM,INotifyPropertyChanged
    {
        /// <summary>
        /// 是否可以添加
        /// </summary>
        bool CanAddRemove { get; }
        /// <summary>
        /// 是否可以移动列表项的顺序
        /// </summary>
        bool CanAdjustOrder { get; }
        /// <summary>
        /// “上移”和“下移”按钮要调用的方法
        /// </summary>
        /// <param name="oldIndex">原来的位置</param>
        /// <param name="newIndex">新的位置</param>
        void Move(int oldIndex, int newIndex);

    }
}
