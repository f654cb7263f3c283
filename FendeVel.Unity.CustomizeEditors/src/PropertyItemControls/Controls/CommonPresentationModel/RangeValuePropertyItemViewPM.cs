/*
 * Adds the property item's Minimum and Maximum to a single-value presentation model, copying and
 * announcing them before the base initialization runs.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using System;
using System.Windows.Controls;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class RangeValuePropertyItemViewPM<T, ValueT>: SimpleValuePropertyItemViewPM<T, ValueT>
        where T: IRangeValuePropertyItem<ValueT>
        where ValueT: IComparable
    {
        public ValueT Maximum { get; set; }
        public ValueT Minimum { get; set; }

        public RangeValuePropertyItemViewPM(IUnityContainer container): base(container)
        {

        }

        protected override void InitPropertyItem()
        {
            // Both bounds are set before base.InitPropertyItem, so they are in place when the base
            // class initializes the value.
            Maximum = item.Maximum;
            Minimum = item.Minimum;
            FirePropertyChanged("Maximum");
            FirePropertyChanged("Minimum");
            base.InitPropertyItem();
        }
    }
}
