/*
 * A list-selection item whose entries are category descriptors. It passes the label, the selected
 * index and the items to the generic list-selection base, and adds only a write-only way to swap
 * the entries.
 */
using System.Collections.Generic;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 类型列表选择项
    /// </summary>
    public class PropertyCategoryItem : PropertyListSelectionItem<AbbrevDescInfo>, IPropertyCategoryListSelectionItem
    {
        /// <summary>
        /// 构造类型列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        public PropertyCategoryItem(string label, int index, IList<AbbrevDescInfo> items)
            : base(label, index, items, typeof(IPropertyCategoryListSelectionItem))
        {

        }

        /// <summary>
        /// 重置列表项
        /// </summary>
        public IList<AbbrevDescInfo> Categories
        {
            set
            {
                // Setter only: a new category list goes straight to the base's InitItems, and this
                // class offers no getter for it.
                this.InitItems(value);
            }
        }
    }
}
