using System;
using FendeVel.Unity.CustomizeEditors.Utils;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// 實作ILabelPropertyItem的繼承能夠提供Label這個屬性
    /// </summary>
    public class LabelPropertyItemBase : PropertyItemBase, ILabelPropertyItem
    {
        #region implement ILabelPropertyItem
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(ILabelPropertyItem)即可。 </param>
        public LabelPropertyItemBase(Type interfaceType)
            : base(interfaceType)
        { }

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="label">標籤</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(ILabelPropertyItem)即可。 </param>
        public LabelPropertyItemBase(string label, Type interfaceType)
            : base(interfaceType)
        {
            // Label has a protected setter, so after construction only subclasses can change it,
            // and no change notification is raised.
            Label = label;
        }

        #region ILabelPropertyItem 成員

        public string Label { get; protected set; }

        #endregion
        #endregion
    }
}
