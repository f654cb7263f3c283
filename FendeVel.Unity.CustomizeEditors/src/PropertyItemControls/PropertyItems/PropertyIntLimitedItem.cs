/*
 * A labelled uint property item with a range, plus an IsLimited flag that raises a notice only
 * when its value changes.
 */
using System;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;


namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyIntLimitedItem : RangeValuePropertyItemBase<uint>, IPropertyIntLimitedItem
    {
        /// <summary>
        /// The range defaults to max 100 and min 1.
        /// </summary>
        public PropertyIntLimitedItem(string label, bool isLimited, uint value)
            : this(label, isLimited, value, 100, 1)
        {
        }

        public PropertyIntLimitedItem(string label, bool isLimited, uint value, uint max, uint min)
            : base(label, value, typeof(IPropertyIntLimitedItem), max, min)
        {
            // The field is set directly, so construction raises no IsLimited notice.
            this.isLimited      = isLimited;
        }

        private bool isLimited;
        public bool IsLimited
        {
            get { return this.isLimited; }
            set 
            { 
                // CompareTo returns 0 for equal bools, so assigning the current value does
                // nothing.
                if(this.isLimited.CompareTo(value) != 0)
                {
                    this.isLimited = value;
                    FirePropertyChanged("IsLimited");    
                }
            }
        }

        /// <summary>
        /// Re-raises IsLimited unconditionally after the base's notices.
        /// </summary>
        public override void RefireChanged()
        {
            base.RefireChanged();
            FirePropertyChanged("IsLimited");
        }

    }
}
