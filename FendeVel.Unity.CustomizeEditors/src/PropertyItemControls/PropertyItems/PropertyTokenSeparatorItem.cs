/*
 * An editable list of token-name-to-separator pairs. The list and a caller-supplied
 * collection-change handler go to the base, and this class adds a label and the maximum separator
 * length.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 词符分隔符项实现类
    /// </summary>
    public class PropertyTokenSeparatorItem : PropertyListItemWithHandlerBase<KeyValuePair<string, SeparatorInfoInfo>>, IPropertyTokenSeparatorItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="label">标签</param>
        /// <param name="list">列表</param>
        /// <param name="separatorMaxLength">分隔符最大长度</param>
        /// <param name="handler">集合项变化处理函数</param>
        public PropertyTokenSeparatorItem(string label, IList<KeyValuePair<string, SeparatorInfoInfo>> list,
            int separatorMaxLength, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyTokenSeparatorItem))
        {
            this.Label = label;
            // Stored as given, with no check here against the separators already in the list.
            this.SeparatorMaxLength = separatorMaxLength;
            // With these two flags, entries can be reordered but not added or removed.
            this.CanAddRemove = false;
            this.CanAdjustOrder = true;
        }

        /// <summary>
        /// 分隔符最大长度
        /// </summary>
        public int SeparatorMaxLength { get; private set; }
    }
}
