/*
 * Labelled property item that holds one comparable value, notifies only when that value changes,
 * and raises Value again on RefireChanged.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// ISimpleValuePropertyItem的Base Absract
    /// </summary>
    public class SimpleValuePropertyItemBase<T> : LabelPropertyItemBase, ISimpleValuePropertyItem<T> where T : System.IComparable
    {
        private T value;

        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="label">標籤</param>
        /// <param name="value">初始設定的值</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(ISimpleValuePropertyItem)即可。 </param>
        public SimpleValuePropertyItemBase(string label, T value, Type interfaceType)
            : base(interfaceType)
        {
            Label = label;
            Value = value;
        }

        #region ISimpleValuePropertyItem<T> 成員

        public T Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // A null current value always counts as a change; otherwise CompareTo decides.
                // Setting 5 over 5 raises nothing, while setting 5 over 4 raises Value.
                if ((this.value == null) || (this.value.CompareTo(value) != 0))
                {
                    this.value = value;
                    FirePropertyChanged("Value");
                }
            }
        }

        public override void RefireChanged()
        {
            base.RefireChanged();
            FirePropertyChanged("Value");
        }
        #endregion
    }
}
