using System;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    /// <summary>
    /// IPropertyItemView接口对应每个属性项的具体控件
    /// </summary>
    public interface IPropertyItemView:IDisposable
    {
        /// <summary>
        /// 为属性控件设置属性项
        /// </summary>
        IPropertyItem Item { set; }
    }
}
