using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 文本项
    /// </summary>
    public class PropertyTextItem : SimpleValuePropertyItemBase<string>, IPropertyTextItem
    {
        #region 构造方法

        /// <summary>
        /// 构造文本项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="text">文本值</param>
        /// <param name="isReadOnly">是否只读</param>
        /// <param name="acceptReturn">接受回行</param>
        public PropertyTextItem(string label, string text, bool isReadOnly, bool acceptReturn)
            : base(label, text, typeof(IPropertyTextItem))
        {
            // The editor flag is the inverse of the read-only argument.
            this.IsEditable = !isReadOnly;
            this.AcceptReturn = acceptReturn;
            this.DefaultText = string.Empty;
            // int.MaxValue leaves the length effectively unlimited.
            this.MaxLength = int.MaxValue;
        }

        /// <summary>
        /// 构造文本项
        /// </summary>
        /// <param name="label">选项标签</param>
        /// <param name="text">文本值</param>
        /// <param name="isReadOnly">是否只读</param>
        /// <param name="acceptReturn">接受回行</param>
        /// <param name="defaultText">默认文本</param>
        /// <param name="maxLength">最大长度</param>
        public PropertyTextItem(string label, string text, bool isReadOnly, bool acceptReturn, string defaultText, int maxLength)
            : this(label, text, isReadOnly, acceptReturn)
        {
            // The chained constructor has already set these; only the default text and length
            // differ here.
            this.IsEditable = !isReadOnly;
            this.AcceptReturn = acceptReturn;
            this.DefaultText = defaultText;
            this.MaxLength = maxLength;
        }
        #endregion

        #region IPropertyTextItem 成员

        /// <summary>
        /// 允许回行
        /// </summary>
        public bool AcceptReturn { get; private set; }

        /// <summary>
        /// 默认文本
        /// </summary>
        public string DefaultText { get; private set; }


        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength { get; private set; }
        #endregion
    }
}
