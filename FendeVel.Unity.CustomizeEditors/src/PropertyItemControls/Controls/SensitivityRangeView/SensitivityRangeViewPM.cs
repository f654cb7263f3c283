/*
 * Edits a sensitivity range, stored as MinValue and MaxValue on the item, through two properties:
 * UpperValue and LowerValue. Setting one side pushes an undoable step that also adjusts the other
 * side, so lower never ends above upper. The view model follows the item's PropertyChanged events
 * and re-raises both properties whenever either bound changes. The subscription is moved in
 * PreSetItem and InitPropertyItem, and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using System.ComponentModel;
using FendeVel.Unity.Common.Undo;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.SensitivityRangeView
{
    public class SensitivityRangeViewPM : LabelPropertyItemViewPMBase<IPropertySensitivityRangeItem>
    {
        public IList<int> UpperSensitivityItems { get; private set; }
        public IList<int> LowerSensitivityItems { get; private set; }

        public bool CanZeroRange { get; private set; }

        /// <summary>
        /// Without an item, the getter reports 95 and the setter ignores the value.
        /// </summary>
        public int UpperValue
        {
            get
            {
                if (this.item != null)
                    return this.item.MaxValue;
                else
                    return 95;
            }
            set
            {
                if (this.item != null)
                {
                    if (this.item.MaxValue != value)
                        this.PushUndoAndApply(new SensitivityRangeUndoable(this.item, value, this.CoerceLowerValue(value)));
                }
            }
        }

        public int LowerValue
        {
            get
            {
                if (this.item != null)
                    return this.item.MinValue;
                else
                    return 50;
            }
            set
            {
                if (this.item != null)
                {
                    if (this.item.MinValue != value)
                        this.PushUndoAndApply(new SensitivityRangeUndoable(this.item, CoerceUpperValue(value), value));
                }
            }
        }


        /// <summary>
        /// With CanZeroRange, lower may equal upper, so upper only moves up to match the new lower.
        /// Otherwise upper must stay strictly above lower, and it takes the previous entry in
        /// UpperSensitivityItems, which is the next higher step.
        /// </summary>
        private int CoerceUpperValue(int value)
        {
            if ((this.CanZeroRange && this.UpperValue >= value) || (!this.CanZeroRange && this.UpperValue > value))
                return this.UpperValue;
            else
            {
                if (!this.CanZeroRange)
                    return this.UpperSensitivityItems[this.UpperSensitivityItems.IndexOf(value) - 1];
                else
                    return value;
            }

        }

        /// <summary>
        /// This mirrors CoerceUpperValue. Example with CanZeroRange: lower 70, new upper 60, so 70
        /// &gt; 60 and the result is 60. Without zero range, the next entry in
        /// LowerSensitivityItems is used, which is 55.
        /// </summary>
        private int CoerceLowerValue(int value)
        {
            if ((this.CanZeroRange && this.LowerValue <= value) || (!this.CanZeroRange && this.LowerValue < value))
                return this.LowerValue;
            else
            {
                if (!this.CanZeroRange)
                    return LowerSensitivityItems[this.LowerSensitivityItems.IndexOf(value) + 1];
                else
                    return value;
            }
        }

        public SensitivityRangeViewPM(IUnityContainer container) : base(container)
        {
            UpperSensitivityItems = new List<int>();
            LowerSensitivityItems = new List<int>();

            this.CanZeroRange = true;

            // This fills the list 100, 95, down to 50, eleven steps in descending order, which the
            // ±1 index lookups in the coercers depend on.
            for (int i = 100; i >= 50; i -= 5)
            {
                this.UpperSensitivityItems.Add(i);
                this.LowerSensitivityItems.Add(i);
            }

            // Without zero range, 50 is removed from the upper list and 100 from the lower list.
            // The upper bound can then never reach the lowest step, and the lower bound can never
            // reach the highest.
            if (!this.CanZeroRange)
            {
                this.UpperSensitivityItems.RemoveAt(UpperSensitivityItems.Count - 1);
                this.LowerSensitivityItems.RemoveAt(0);
            }
        }

        protected override void PreSetItem()
        {
            base.PreSetItem();

            // This unsubscribes from the outgoing item, so the old item's changes stop updating
            // this view model.
            if (this.item != null)
                this.item.PropertyChanged -= this.OnPropertyChanged;
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();

            // The item is dereferenced without a null check. Raising both properties makes
            // bindings read the newly assigned item.
            this.item.PropertyChanged += this.OnPropertyChanged;
            FirePropertyChanged("UpperValue");
            FirePropertyChanged("LowerValue");
        }

        public override void Dispose()
        {
            if (this.item != null)
                this.item.PropertyChanged -= this.OnPropertyChanged;

            base.Dispose();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MinValue" || e.PropertyName == "MaxValue")
            {
                FirePropertyChanged("LowerValue");
                FirePropertyChanged("UpperValue");
            }
        }

        private class SensitivityRangeUndoable : AbstractUndoable
        {
            private IPropertySensitivityRangeItem item;
            private int oldUpper;
            private int oldLower;
            private int newUpper;
            private int newLower;

            /// <summary>
            /// The old values are read from the item when the step is created, which must happen
            /// before the new values are applied.
            /// </summary>
            public SensitivityRangeUndoable(IPropertySensitivityRangeItem item, int upper, int lower)
            {
                this.item = item;
                this.oldLower = item.MinValue;
                this.oldUpper = item.MaxValue;
                this.newLower = lower;
                this.newUpper = upper;
            }

            public override void Redo()
            {
                // The assignment order keeps MinValue at or below MaxValue between the two writes,
                // provided the old pair was ordered. Example: min 70, max 90, new range 50 to 60.
                // Min is set to 50 first, then max to 60.
                if (this.newUpper <= this.item.MinValue)
                {
                    this.item.MinValue = this.newLower;
                    this.item.MaxValue = this.newUpper;
                }
                else
                {
                    this.item.MaxValue = this.newUpper;
                    this.item.MinValue = this.newLower;
                }
            }

            public override void Undo()
            {
                // Undo uses the same ordering rule, with the old pair as the target.
                if (this.oldUpper <= this.item.MinValue)
                {
                    this.item.MinValue = this.oldLower;
                    this.item.MaxValue = this.oldUpper;
                }
                else
                {
                    this.item.MaxValue = this.oldUpper;
                    this.item.MinValue = this.oldLower;
                }
            }
        }
    }
}
