/*
 * A labelled double property item whose max and min are passed to the range base class.
 */
using System;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyDoubleItem : RangeValuePropertyItemBase<Double>, IPropertyDoubleItem
    {
        /// <summary>
        /// The range defaults to max 100.0 and min 0.0; max comes before min in the argument order.
        /// </summary>
        public PropertyDoubleItem(string label, double value)
            : this(label, value, 100.0, 0.0)
        {
        }

        public PropertyDoubleItem(string label, double value, double max, double min)
            : base(label, value, typeof(IPropertyDoubleItem), max, min)
        {
        }
    }
}
