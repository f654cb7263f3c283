using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 布尔值项
    /// </summary>
    public class PropertyBooleanItem : SimpleValuePropertyItemBase<bool>, IPropertyBooleanItem
    {
        #region 构造方法

        /// <summary>
        /// 构造布尔值项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="value">布尔值</param>
        public PropertyBooleanItem(string label, bool value)
            : base(label, value, typeof(IPropertyBooleanItem))
        { }

        /// <summary>
        /// 构造布尔值项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="value">布尔值</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        public PropertyBooleanItem(string label, bool value, bool isNeedConfirmBeforeApply)
            : this(label, value)
        {
            // Caption and text are never set for boolean items and stay null.
            this.IsNeedConfirmBeforeApply = isNeedConfirmBeforeApply;
        }
        #endregion

        #region INeedConfirmPropertyItem 成员

        /// <summary>
        /// 是否需要提示确认信息
        /// </summary>
        public bool IsNeedConfirmBeforeApply { get; private set; }

        /// <summary>
        /// 提示确认信息的标题
        /// </summary>
        public string ConfirmationCaption { get; private set; }

        /// <summary>
        /// 提示确认信息的文本
        /// </summary>
        public string ConfirmationText { get; private set; }

    }

        #endregion
}
