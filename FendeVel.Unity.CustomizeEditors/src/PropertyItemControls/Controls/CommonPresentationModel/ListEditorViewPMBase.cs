/*
 * Keeps a list of editable rows (Items) in step with the list on the bound property item
 * (item.Items), with the models dictionary pairing each row with its model entry. Row edits,
 * removals and moves become undoable actions passed to PushUndoAndApply, while Add, Remove, Move
 * and Replace events from the model list are mirrored into the rows. The
 * ignoreChangesFromPropertyItems and ignoreChangesFromViewItems flags are raised around each
 * side's writes so the echo from the other collection is dropped. A change of the property item's
 * "Items" property rebuilds all rows. Subclasses supply the row and model conversions.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using System.Linq;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract class ListEditorViewPMBase<T, ItemT, ItemPMT>: PropertyItemViewPMBase<T>, IListEditorViewPM
        where T : IPropertyListItem<ItemT>
        where ItemPMT : IEditableItemPM
    {
        private bool canAddRemove;
        public bool CanAddRemove
        {
            get { return this.canAddRemove; }
            private set
            {
                if (this.canAddRemove == value)
                {
                    return;
                }

                this.canAddRemove = value;
                FirePropertyChanged("CanAddRemove");
            }
        }

        private bool canAdjustOrder;
        public bool CanAdjustOrder
        {
            get { return this.canAdjustOrder; }
            private set
            {
                if (this.canAdjustOrder == value)
                {
                    return;
                }

                this.canAdjustOrder = value;
                FirePropertyChanged("CanAdjustOrder");
            }
        }

        /// <summary>
        /// The view's move buttons call this; the Move event on Items reaches
        /// OnViewItemsCollectionChanged, which records a move undoable for the model list.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            this.Items.Move(oldIndex, newIndex);
        }

        private ObservableCollection<ItemPMT> items;

        public ObservableCollection<ItemPMT> Items
        {
            get { return this.items; }
            private set
            {
                // The old collection and its rows are detached first, so edits to old rows and the
                // Clear on the old collection no longer reach OnItemCommitEdit or the model.
                this.ClearItems();

                this.items = value;
                this.items.CollectionChanged += OnViewItemsCollectionChanged;
                FirePropertyChanged("Items");

                // In the constructor this runs before models is assigned, so an override must not
                // rely on models at that point.
                this.PostSetItems();
            }
        }

        protected virtual void PostSetItems()
        {
        }

        private void ClearItems()
        {
            if (this.Items != null)
            {
                this.Items.CollectionChanged -= OnViewItemsCollectionChanged;
                foreach (var child in this.Items)
                {
                    child.CommitEditEvent -= OnItemCommitEdit;
                }
                this.Items.Clear();
            }
        }

        private int selectedIndex = -1;

        public int SelectedIndex
        {
            get { return this.selectedIndex; }
            set
            {
                // While rows exist, negative values are ignored and the old index is kept;
                // otherwise the value is clamped: with 3 rows, 5 becomes 2, and with no rows any
                // value becomes -1.
                if (this.Items.Count == 0 || value >= 0)
                {
                    this.selectedIndex = this.Items.Count > 0 ? Math.Min(Math.Max(value, 0), this.Items.Count - 1) : -1;
                }

                this.OnSelectionChanged();
                // OnSelectionChanged runs at once, but the notification is queued on uiDispatcher
                // at Render priority, so bindings read SelectedIndex after the current work
                // finishes.
                this.uiDispatcher.BeginInvoke(DispatcherPriority.Render, (ThreadStart)(() =>
                {
                    FirePropertyChanged("SelectedIndex");
                }));
            }
        }

        /// <summary>
        /// Row-to-model pairs; a row added in the view has no entry until its first commit.
        /// </summary>
        protected Dictionary<ItemPMT, ItemT> models;
        private bool isSync = false;
        private bool quiet = false;
        /// <summary>
        /// Raised while this class writes the model list, so OnPropertyItemsCollectionChanged
        /// ignores the events that write triggers.
        /// </summary>
        private bool ignoreChangesFromPropertyItems = false;
        /// <summary>
        /// Raised while rows are changed to mirror the model list, so OnViewItemsCollectionChanged
        /// does not record those changes as user actions.
        /// </summary>
        private bool ignoreChangesFromViewItems = false;

        public ListEditorViewPMBase(IUnityContainer container): base(container)
        {
            // Items is assigned through its setter so the collection handler is attached from the
            // start.
            this.Items = new ObservableCollection<ItemPMT>();
            this.models = new Dictionary<ItemPMT, ItemT>();
        }

        protected virtual void OnSelectionChanged()
        {

        }

        protected override void PreSetItem()
        {
            base.PreSetItem();

            // Handlers are detached from the current property item so its later changes no longer
            // reach this object.
            if (this.item != null)
            {
                this.item.PropertyChanged -= this.OnPropertyItemsChanged;
            }

            if (this.item != null && this.item.Items != null)
            {
                this.item.Items.CollectionChanged -= this.OnPropertyItemsCollectionChanged;
            }
        }

        protected override void InitPropertyItem()
        {
            this.Label = this.item.Label;
            FirePropertyChanged("Label");

            this.CanAddRemove = this.item.CanAddRemove;
            this.CanAdjustOrder = this.item.CanAdjustOrder;
            // Subscriptions come after the rows are built; the property item's Items must be
            // non-null here because its CollectionChanged is subscribed unconditionally.
            this.SyncItemsFromPropertyItem();

            this.item.PropertyChanged += this.OnPropertyItemsChanged;
            this.item.Items.CollectionChanged += this.OnPropertyItemsCollectionChanged;
        }

        public override void Dispose()
        {
            if (this.item != null)
            {
                this.item.PropertyChanged -= this.OnPropertyItemsChanged;
            }

            if (this.item != null && this.item.Items != null)
            {
                this.item.Items.CollectionChanged -= this.OnPropertyItemsCollectionChanged;
            }

            base.Dispose();
        }

        private void SyncItemsFromPropertyItem()
        {
            int oldSelectIndex = this.SelectedIndex;

            ObservableCollection<ItemPMT> viewItems = new ObservableCollection<ItemPMT>();
            // The model pairs are rebuilt from scratch; the old rows lose their commit
            // subscriptions in ClearItems when Items is reassigned.
            this.models.Clear();
            if (this.item.Items != null)
            {
                foreach (ItemT model in this.item.Items)
                {
                    ItemPMT itemPM = this.CreateItemPM(model);
                    itemPM.CommitEditEvent += OnItemCommitEdit;
                    viewItems.Add(itemPM);
                    this.models.Add(itemPM, model);
                }
            }
            this.Items = viewItems;
            // The old selection is kept where possible: with 4 selected and 2 new rows it becomes
            // 1; with no rows Math.Min gives -1 and the setter stores -1.
            this.SelectedIndex = Math.Min(Math.Max(oldSelectIndex, 0), this.Items.Count - 1);
        }

        protected virtual void OnItemCommitEdit(object sender, EventArgs e)
        {
            ItemPMT itemPM = (ItemPMT)sender;
            if (itemPM != null)
            {
                try
                {
                    // Any model-list events raised during this push are ignored, so no second row
                    // is inserted or updated for this same edit.
                    this.ignoreChangesFromPropertyItems = true;
                    // A row already paired with a model gets a fresh model built from it and
                    // swapped in at the old model's index, which IndexOf finds by equality.
                    if (this.models.ContainsKey(itemPM))
                    {
                        ItemT model = this.models[itemPM];
                        int index = this.item.Items.IndexOf(model);
                        ItemT newModel = this.CreateItem(itemPM);
                        this.PushUndoAndApply(new CollectionReplaceUndoable<T, ItemT>(this.item, index, model, newModel));
                        this.models[itemPM] = newModel;
                    }
                    else
                    {
                        // A row without a model is a new row added in the view; its model is
                        // appended, because index -1 makes the undoable call Add.
                        ItemT newModel = this.CreateItem(itemPM);
                        this.PushUndoAndApply(new CollectionAddRemoveUndoable<T, ItemT>(this.item, newModel, true, -1));
                        this.models.Add(itemPM, newModel);
                    }
                }
                finally
                {
                    this.ignoreChangesFromPropertyItems = false;
                }
            }
        }

        private void OnPropertyItemsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Replacing the whole list on the property item rebuilds every row instead of
            // mirroring item by item.
            if (e.PropertyName == "Items")
            {
                this.SyncItemsFromPropertyItem();
            }
        }

        private void OnPropertyItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.ignoreChangesFromPropertyItems)
            {
                return;
            }

            this.HandlePropertyItemsCollectionChanged(sender, e);
        }

        protected virtual void HandlePropertyItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first element of NewItems or OldItems is mirrored, and actions other than
            // these four are not handled here.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                ItemPMT itemPM = this.CreateItemPM((ItemT)e.NewItems[0]);
                if (itemPM != null)
                {
                    try
                    {
                        this.ignoreChangesFromViewItems = true;
                        // The row is inserted at the model's index so both lists keep the same
                        // order.
                        this.Items.Insert(e.NewStartingIndex, itemPM);
                        this.models.Add(itemPM, (ItemT)e.NewItems[0]);
                        itemPM.CommitEditEvent += OnItemCommitEdit;
                    }
                    finally
                    {
                        this.ignoreChangesFromViewItems = false;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // The event carries the model, not the row, so the row is found by model equality.
                ItemPMT itemPM = this.FindItemPM((ItemT)e.OldItems[0]);
                if (itemPM != null)
                {
                    try
                    {
                        this.ignoreChangesFromViewItems = true;
                        itemPM.CommitEditEvent -= OnItemCommitEdit;
                        this.Items.Remove(itemPM);
                        this.models.Remove(itemPM);
                    }
                    finally
                    {
                        this.ignoreChangesFromViewItems = false;
                    }
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                try
                {
                    this.ignoreChangesFromViewItems = true;
                    this.Items.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
                finally
                {
                    this.ignoreChangesFromViewItems = false;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                ItemT oldModel = (ItemT)e.OldItems[0];
                ItemT newModel = (ItemT)e.NewItems[0];
                ItemPMT itemPM = this.FindItemPM(oldModel);

                if (itemPM != null)
                {
                    try
                    {
                        this.ignoreChangesFromViewItems = true;
                        // The existing row is updated in place, so the view keeps the same row
                        // object and the models key stays valid; only the paired model changes.
                        this.UpdateItemPM(itemPM, newModel);
                        this.models[itemPM] = newModel;
                    }
                    finally
                    {
                        this.ignoreChangesFromViewItems = false;
                    }
                }
            }
        }

        /// <summary>
        /// Matches by Equals: the same instance for class items, equal content for pair items, so
        /// stored items whose hash codes merely collide still resolve to their own rows.
        /// </summary>
        private ItemPMT FindItemPM(ItemT model)
        {
            foreach (var kv in models)
            {
                ItemT m = kv.Value;
                if (object.Equals(m, model))
                {
                    return kv.Key;
                }
            }

            return default(ItemPMT);
        }

        protected virtual void OnViewItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.ignoreChangesFromViewItems)
            {
                return;
            }

            // A row added in the view only gets a commit subscription here; its model is created
            // when it first commits, in OnItemCommitEdit's else branch.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ItemPMT itemPM in e.NewItems)
                {
                    itemPM.CommitEditEvent += this.OnItemCommitEdit;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                try
                {
                    this.ignoreChangesFromPropertyItems = true;
                    // Each removed row pushes a delete undoable at OldStartingIndex. The selection
                    // is then reassigned so the setter clamps it: with 3 rows and index 2
                    // selected, it becomes 1 after a removal.
                    int selectIndex = this.SelectedIndex;
                    foreach (ItemPMT itemPM in e.OldItems)
                    {
                        itemPM.CommitEditEvent -= this.OnItemCommitEdit;
                        this.OnDeleteItem(itemPM, e.OldStartingIndex);
                    }
                    this.SelectedIndex = selectIndex;
                }
                finally
                {
                    this.ignoreChangesFromPropertyItems = false;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Move)
            {
                try
                {
                    this.ignoreChangesFromPropertyItems = true;
                    // One move undoable is pushed per moved row, using the event's old and new
                    // indices.
                    foreach (ItemPMT itemPM in e.OldItems)
                    {
                        this.OnMoveItem(itemPM, e.OldStartingIndex, e.NewStartingIndex);
                    }
                }
                finally
                {
                    this.ignoreChangesFromPropertyItems = false;
                }
            }
        }

        protected virtual void OnDeleteItem(ItemPMT itemPM, int index)
        {
            // Rows that never committed have no model, so deleting them changes nothing in the
            // model list.
            if (itemPM != null && this.models.ContainsKey(itemPM))
            {
                this.PushUndoAndApply(new CollectionAddRemoveUndoable<T, ItemT>(this.item, this.models[itemPM], false, index));
                this.models.Remove(itemPM);
            }
        }

        private void OnMoveItem(ItemPMT itemPM, int oldInex, int newIndex)
        {
            if (itemPM != null && this.models.ContainsKey(itemPM))
            {
                this.PushUndoAndApply(new CollectionMoveUndoable<T, ItemT>(this.item, oldInex, newIndex));
            }
        }

        /// <summary>
        /// Records one insert or delete on a model list. execute compares isAdd with the direction,
        /// so redoing an add and undoing a delete both insert, and the other two cases remove.
        /// </summary>
        protected class CollectionAddRemoveUndoable<T3, T4> : AbstractUndoable where T3 : IPropertyListItem<T4>
        {
            protected T3 property;
            protected T4 model;
            protected bool isAdd;
            protected int index;

            public CollectionAddRemoveUndoable(T3 property, T4 model, bool isAdd, int index)
            {
                this.property = property;
                this.model = model;
                this.isAdd = isAdd;
                this.index = index;
            }

            public override void Redo()
            {
                this.execute(true);
            }

            public override void Undo()
            {
                this.execute(false);
            }

            protected virtual void execute(Boolean isRedo)
            {
                if (this.isAdd == isRedo)
                {
                    InsertModel(this.model, this.index);
                }
                else
                {
                    DeleteModel(this.model);
                }
            }

            private void InsertModel(T4 model, int index)
            {
                // An index of -1 appends; undoing a delete reinserts the model at the index the
                // row was removed from.
                if (index >= 0)
                {
                    this.property.Items.Insert(index, model);
                }
                else
                {
                    this.property.Items.Add(model);
                }
            }

            private void DeleteModel(T4 model)
            {
                // Removal is by value, so the first entry equal to the model is removed.
                this.property.Items.Remove(model);
            }
        }

        /// <summary>
        /// Redo and Undo assign by the stored index, putting newModel or oldModel at that position.
        /// </summary>
        private class CollectionReplaceUndoable<T3, T4> : AbstractUndoable where T3 : IPropertyListItem<T4>
        {
            private T3 property;
            private int index;
            private T4 newModel;
            private T4 oldModel;

            public CollectionReplaceUndoable(T3 property, int index, T4 oldModel, T4 newModel)
            {
                this.property = property;
                this.index = index;
                this.oldModel = oldModel;
                this.newModel = newModel;
            }

            public override void Redo()
            {
                this.property.Items[this.index] = this.newModel;
            }

            public override void Undo()
            {
                this.property.Items[this.index] = this.oldModel;
            }
        }

        /// <summary>
        /// Undo moves from newIndex back to oldIndex: a move from 0 to 2 is undone by moving 2 to
        /// 0.
        /// </summary>
        private class CollectionMoveUndoable<T3, T4> : AbstractUndoable where T3 : IPropertyListItem<T4>
        {
            private T3 property;
            private int oldIndex;
            private int newIndex;

            public CollectionMoveUndoable(T3 property, int oldIndex, int newIndex)
            {
                this.property = property;
                this.oldIndex = oldIndex;
                this.newIndex = newIndex;
            }

            public override void Redo()
            {
                this.property.Items.Move(this.oldIndex, this.newIndex);
            }

            public override void Undo()
            {
                this.property.Items.Move(this.newIndex, this.oldIndex);
            }
        }

        /// <summary>
        /// Subclasses convert models to rows and rows to new models, and refresh an existing row
        /// from a model; UpdateItemPM keeps the same row instance.
        /// </summary>
        protected abstract ItemPMT CreateItemPM(ItemT itemModel);
        protected abstract ItemT CreateItem(ItemPMT pm);
        protected abstract void UpdateItemPM(ItemPMT pm, ItemT itemModl);
    }
}
