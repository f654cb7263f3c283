using System;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    /// <summary>
    /// IRange的Base Abstract
    /// </summary>
    public class RangeValuePropertyItemBase<T> : SimpleValuePropertyItemBase<T>, IRangeValuePropertyItem<T> where T : System.IComparable
    {
        /// <summary>
        /// 建構式
        /// </summary>
        /// <param name="label">標籤</param>
        /// <param name="value">初始設定的值</param>
        /// <param name="interfaceType">實作的Interface Type， USE typeof(ISimpleValuePropertyItem)即可。 </param>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        public RangeValuePropertyItemBase(string label, T value, Type interfaceType, T max, T min)
            : base(label, value, interfaceType)
        {
            this.Maximum = max;
            this.Minimum = min;
        }

        #region IRange 成員

        public T Maximum { get; set; }
        public T Minimum { get; set; }

        #endregion
    }
}
