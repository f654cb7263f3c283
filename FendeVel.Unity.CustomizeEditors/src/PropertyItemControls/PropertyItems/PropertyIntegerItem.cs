using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 整数项
    /// </summary>
    public class PropertyIntegerItem : RangeValuePropertyItemBase<int>, IPropertyIntegerItem
    {
        #region 构造方法

        /// <summary>
        /// 构造整数项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="value">整数数值</param>
        public PropertyIntegerItem(string label, int value)
            : this(label, value, 100, 0)
        { }

        /// <summary>
        /// 构造整数项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="value">整数数值</param>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        public PropertyIntegerItem(string label, int value, int max, int min)
            : base(label, value, typeof(IPropertyIntegerItem), max, min)
        { }

        /// <summary>
        /// 构造整数项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="value">整数数值</param>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        /// <param name="isNeedConfirmBeforeApply">是否需要提示确认信息</param>
        public PropertyIntegerItem(string label, int value, int max, int min, bool isNeedConfirmBeforeApply)
            : this(label, value, max, min)
        {
            // Caption and text stay null for integer items; they are never set.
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
        #endregion
    }
}
