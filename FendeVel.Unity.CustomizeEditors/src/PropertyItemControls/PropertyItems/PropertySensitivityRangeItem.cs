/*
 * Holds a maximum and a minimum integer as a labelled property item, and each setter raises a
 * change notification named after its property.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertySensitivityRangeItem : LabelPropertyItemBase, IPropertySensitivityRangeItem
    {
        private int maxValue;
        private int minValue;

        /// <summary>
        /// The arguments come in the order maximum, then minimum. A null label falls back to
        /// "Sensitivity range:".
        /// </summary>
        public PropertySensitivityRangeItem(string label, int maxValue, int minValue)
            : base((label == null) ? "Sensitivity range:" : label, typeof(IPropertySensitivityRangeItem))
        {
            this.maxValue = maxValue;
            this.minValue = minValue;
        }

        public int MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                FirePropertyChanged("MaxValue");
            }
        }

        public int MinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;
                FirePropertyChanged("MinValue");
            }
        }

        /// <summary>
        /// Re-raises the base notifications and then both value names, so one call announces again
        /// every value this item holds.
        /// </summary>
        public override void RefireChanged()
        {
            base.RefireChanged();
            FirePropertyChanged("MaxValue");
            FirePropertyChanged("MinValue");
        }
    }
}
