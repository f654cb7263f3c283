/*
 * A labelled container of child property items, kept in an ObservableCollection that this group
 * watches. The collection handler attaches OnInnerPropertyChanged to children as they are added or
 * replaced and detaches it from children that are removed or replaced. Each child change other
 * than IsEditable is raised from the group as INNER_PROPERTY_CHANGED. IsEditable,
 * IsContainerEditable and RefireChanged are pushed down to every non-null child, so owners can
 * treat the group as one item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyItemGroup : LabelPropertyItemBase, IPropertyItemGroup
    {
        public IList<IPropertyItem> Properties { get; private set; }

        public PropertyItemGroup(string label, IList<IPropertyItem> properties) : base(label, typeof(IPropertyItemGroup))
        {
            // The handler is attached before the first items are added, so each starting child is
            // subscribed through the Add case of OnItemsChanged.
            ObservableCollection<IPropertyItem> collection = new ObservableCollection<IPropertyItem>();
            collection.CollectionChanged+=new NotifyCollectionChangedEventHandler(OnItemsChanged);

            // A null list gives an empty group. Null entries are kept in the collection but never
            // subscribed.
            if (properties != null)
            {
                foreach (IPropertyItem value in properties)
                {
                    collection.Add(value);
                }
            }

            // Properties exposes the live collection, so children added through it later are
            // subscribed automatically.
            this.Properties = collection;
        }

        public override bool IsEditable
        {
            get
            {
                return base.IsEditable;
            }
            set
            {
                // If a child raises IsEditable in response to this, OnInnerPropertyChanged drops
                // it, so the cascade does not look like a value change.
                base.IsEditable     = value;
                foreach (IPropertyItem p in this.Properties)
                {
                    if (p != null)
                        p.IsEditable    = value;
                }
            }
        }

        public override bool IsContainerEditable
        {
            get
            {
                return base.IsContainerEditable;
            }
            set
            {
                base.IsContainerEditable = value;
                foreach (IPropertyItem p in this.Properties)
                {
                    if (p != null)
                        p.IsContainerEditable = value;
                }
            }
        }

        /// <summary>
        /// base.RefireChanged is not called, so only the children refire. Each child's notice then
        /// reaches owners as INNER_PROPERTY_CHANGED.
        /// </summary>
        public override void RefireChanged()
        {
            foreach(IPropertyItem  p in this.Properties)
            {
                if (p != null)
                    p.RefireChanged();
            }
        }

        /// <summary>
        /// For example, a child raising a value property makes the group raise
        /// INNER_PROPERTY_CHANGED, while a child raising IsEditable is ignored.
        /// </summary>
        protected void OnInnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //只有value的变化才能通知上层，因为在修改group的editable的时候会被调用！
            if (e.PropertyName != "IsEditable")
                this.FirePropertyChanged(INNER_PROPERTY_CHANGED);
        }

        /// <summary>
        /// Keeps subscriptions in step with the collection, so removed children stop notifying this
        /// group and new ones start.
        /// </summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (IPropertyItem item in e.NewItems)
                    {
                        if (item != null)
                            item.PropertyChanged +=
                                new PropertyChangedEventHandler(OnInnerPropertyChanged);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A new delegate instance still removes the earlier one, because delegates
                    // compare equal by target and method.
                    foreach (IPropertyItem item in e.OldItems)
                    {
                        if (item != null)
                            item.PropertyChanged -=
                                new PropertyChangedEventHandler(OnInnerPropertyChanged);
                    }
                    break;
                // Replace, as in Properties[0] = x, unsubscribes the old child before subscribing
                // the new one.
                case NotifyCollectionChangedAction.Replace:
                    foreach (IPropertyItem item in e.OldItems)
                    {
                        if (item != null)
                            item.PropertyChanged -=
                                new PropertyChangedEventHandler(OnInnerPropertyChanged);
                    }
                    foreach (IPropertyItem item in e.NewItems)
                    {
                        if (item != null)
                            item.PropertyChanged +=
                                new PropertyChangedEventHandler(OnInnerPropertyChanged);
                    }
                    break;
                // Reset changes no subscriptions, so after Clear the old children still
                // notify this group.
                default:
                    // Move also lands here; it needs no change because the same children stay in
                    // the list.
                    break;
            }
        }
    }
}
