using System.Collections.Generic;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 字符串列表选择项实现类
    /// </summary>
    public class PropertyStringListSelectionItem : PropertyListSelectionItem<string>, IPropertyStringListSelectionItem
    {
        #region 构造方法

        /// <summary>
        /// 构造字符串列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        public PropertyStringListSelectionItem(string label, int index, IList<string> items)
            : base(label, index, items, typeof(IPropertyStringListSelectionItem))
        { }

        /// <summary>
        /// 构造字符串列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        public PropertyStringListSelectionItem(string label, int index, IList<string> items, bool isNeedConfirmBeforeApply)
            : this(label, index, items)
        {
            // The constructors chain, each setting one more option on top of the previous one.
            this.IsNeedConfirmBeforeApply = isNeedConfirmBeforeApply;
        }

        /// <summary>
        /// 构造字符串列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        /// <param name="confirmationCaption">提示确认信息的标题</param>
        public PropertyStringListSelectionItem(string label, int index, IList<string> items, bool isNeedConfirmBeforeApply, string confirmationCaption)
            : this(label, index, items, isNeedConfirmBeforeApply)
        {
            // Caption applies only together with the confirmation flag set by the chained
            // constructor.
            this.ConfirmationCaption = confirmationCaption;
        }

        /// <summary>
        /// 构造字符串列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        /// <param name="confirmationCaption">提示确认信息的标题</param>
        /// <param name="targetSelectIndexes">强迫其他选择项选择的索引列表</param>
        public PropertyStringListSelectionItem(string label, int index, IList<string> items, bool isNeedConfirmBeforeApply, string confirmationCaption, IList<int> targetSelectIndexes)
            : this(label, index, items, isNeedConfirmBeforeApply, confirmationCaption)
        {
            // Indexes that this selection forces other selection items to take; null when this
            // constructor is not used.
            this.TargetSelectIndexes = targetSelectIndexes;
        }

        /// <summary>
        /// 构造字符串列表选择项
        /// </summary>
        /// <param name="label">项标签</param>
        /// <param name="index">选择索引</param>
        /// <param name="items">项列表</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        /// <param name="confirmationCaption">提示确认信息的标题</param>
        /// <param name="confirmationText">提示确认信息的文本</param>
        /// <param name="targetSelectIndexes">强迫其他选择项选择的索引列表</param>
        public PropertyStringListSelectionItem(string label, int index, IList<string> items, bool isNeedConfirmBeforeApply, string confirmationCaption, string confirmationText, IList<int> targetSelectIndexes)
            : this(label, index, items, isNeedConfirmBeforeApply, confirmationCaption, targetSelectIndexes)
        {
            // This overload also passes the caption, so every confirmation option is set once the
            // chain ends.
            this.ConfirmationText = confirmationText;
        }
        #endregion
    }
}
