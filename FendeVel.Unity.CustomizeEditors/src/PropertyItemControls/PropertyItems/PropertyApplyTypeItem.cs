/*
 * Holds a yes/no choice between applying to a single element or to the whole cell, along with one
 * hint text for each case. Changes are reported through the base class's notification. The
 * constructor writes the fields directly, so no change notice is raised while the item is built.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;


namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>
    /// 应用类型的属性项
    /// </summary>
    public class PropertyApplyTypeItem : LabelPropertyItemBase, IPropertyApplyTypeItem
    {
        private bool isElement;
        private string subText;
        private string fullText;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="isElement">是否单元格</param>
        /// <param name="title">标题</param>
        /// <param name="subText">判断为元素的提示描述</param>
        /// <param name="fullText">判断为整单元格的提示描述</param>
        public PropertyApplyTypeItem(bool isElement, string title, string subText, string fullText)
            : base(title, typeof(IPropertyApplyTypeItem))
        {
            this.isElement = isElement;
            this.subText = subText;
            this.fullText = fullText;
        }

        /// <summary>
        /// 是否单元格（或是元素）
        /// </summary>
        public bool IsElement
        {
            get { return isElement; }
            set
            {
                isElement = value;
                // There is no equality guard, so assigning the current value still raises
                // "IsElement".
                this.FirePropertyChanged("IsElement");
            }
        }

        /// <summary>
        /// 再次触发信息修改通知
        /// </summary>
        public override void RefireChanged()
        {
            base.RefireChanged();
            // Runs after the base re-notification so that listeners also receive this subclass's
            // own property, which the base knows nothing about.
            this.FirePropertyChanged("IsElement");
        }

        /// <summary>
        /// 判断为元素的提示描述
        /// </summary>
        public string SubText { get { return subText; } }

        /// <summary>
        /// 判断为整单元格的提示描述
        /// </summary>
        public string FullText { get { return fullText; } }
    }
}
