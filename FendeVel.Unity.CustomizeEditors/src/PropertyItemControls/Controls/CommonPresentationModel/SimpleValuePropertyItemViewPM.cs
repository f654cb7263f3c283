/*
 * Presentation model for a property that holds one comparable value: it exposes Value for binding
 * and pushes each real change through the undo manager. It hooks the item's Value notifications in
 * InitPropertyItem and unhooks them in PreSetItem and Dispose, raising Value again so the view
 * follows changes made to the model.
 */
using System;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Utils;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class SimpleValuePropertyItemViewPM<T, ValueT> : LabelPropertyItemViewPMBase<T>
        where T : ISimpleValuePropertyItem<ValueT>
        where ValueT : IComparable
    {
        protected abstract ValueT GetDefaultValue();

        public virtual ValueT Value
        {
            get 
            {
                // Without an item, the subclass default is shown and writes are ignored.
                if (item != null)
                    return item.Value;
                else
                    return GetDefaultValue();
            }
            set 
            {
                if (item != null)
                {
                    // Only a value that compares unequal creates an undo entry; e.g. setting 5 on
                    // an item that holds 5 records nothing.
                    if (item.Value.CompareTo(value) != 0)
                        PushUndoAndApply(new PropertyChainUndoable(item, "Value", value, item.Value));
                }
            }
        }

        public SimpleValuePropertyItemViewPM(IUnityContainer container) : base(container) { }

        protected override void PreSetItem()
        {
            base.PreSetItem();
            if (item != null)
                item.PropertyChanged -= OnPropertyValueChanged;
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            item.PropertyChanged += OnPropertyValueChanged;

            FirePropertyChanged("Value");
        }

        public override void Dispose()
        {
            if (item != null)
                item.PropertyChanged -= OnPropertyValueChanged;
            base.Dispose();
        }

        private void OnPropertyValueChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Value":
                    FirePropertyChanged("Value");
                    break;
            }
        }
    }
}
