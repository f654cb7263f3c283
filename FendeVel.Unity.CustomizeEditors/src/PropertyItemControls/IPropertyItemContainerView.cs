using System;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    /// <summary>
    /// IPropertyItemContainerView与IPropertyItemContainer所对应的视图
    /// </summary>
    public interface IPropertyItemContainerView:IDisposable
    {
        /// <summary>
        /// 清空所有属性项
        /// </summary>
        void Clear();
        /// <summary>
        /// 添加属性项,会产生属性项对应控件,并把IPropertyItem传递给属性项对控件
        /// </summary>
        /// <param name="item">属性项</param>
        void AddItem(IPropertyItem item);
    }
}
