/*
 * Keeps a list of editable row presentation models for each token in two-way sync with a
 * token-mapping property item, and routes user edits through the undo manager.
 * SyncItemsFromPropertyItem rebuilds, for each mapping, an observable collection of row PMs and a
 * cache from each PM to its model, and subscribes to the model's child collections.
 * OnMappingItemsCollectionChanged mirrors model-side collection changes into the row collections.
 * OnViewItemsCollectionChanged turns removals and moves of the rows shown for SelectedToken into
 * undoable model edits. Two flags stop each direction from echoing the other's changes back, and
 * subclasses supply how rows are created and refreshed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Collections.Specialized;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public abstract partial class TokenMappingViewPM<PropertyItemT, MappingT, MappingItemT, ItemPMT>
        : PropertyItemViewPMBase<PropertyItemT>
        where PropertyItemT : IPropertyTokenMappingItem<MappingT, MappingItemT>
        where MappingT : TokenMappingItem<MappingItemT>
        where ItemPMT : IEditableItemPM
    {
        /// <summary>
        /// Set while a view edit is being applied to the model, so model notifications raised by
        /// that edit are neither mirrored back into the rows nor allowed to trigger a full rebuild.
        /// </summary>
        private bool ignoreChangesFromPropertyItems = false;
        /// <summary>
        /// Set while a model change is mirrored into a row collection, so
        /// OnViewItemsCollectionChanged does not turn that mirrored edit into another undoable
        /// model edit.
        /// </summary>
        private bool ignoreChangesFromViewItems = false;
        /// <summary>
        /// Row collections keyed by token; the whole dictionary is replaced by each rebuild, and it
        /// is null until the first one.
        /// </summary>
        private Dictionary<string, ObservableCollection<ItemPMT>> mappings;
        /// <summary>
        /// For each token, the model that each row PM stands for; used to find the model to remove
        /// on delete and the row to refresh on a model replace.
        /// </summary>
        private Dictionary<string, Dictionary<ItemPMT, MappingItemT>> cache = new Dictionary<string, Dictionary<ItemPMT, MappingItemT>>();
        /// <summary>
        /// Child collections hooked in the last rebuild, kept so the next rebuild can unhook them
        /// even after the property item's mappings have been replaced.
        /// </summary>
        private List<INotifyCollectionChanged> subscribedChildren = new List<INotifyCollectionChanged>();
        private string selectdToken;
        private int selectedIndex = 0;

        public IList<string> Tokens { get; private set; }
        public string SelectedToken
        {
            get { return selectdToken; }
            set
            {
                // Assigning the current token again raises nothing; otherwise raising Items lets
                // the view rebind to the new token's row collection.
                if (selectdToken != value)
                {
                    selectdToken = value;
                    FirePropertyChanged("SelectedToken");
                    FirePropertyChanged("CategoryLabel");
                    FirePropertyChanged("Items");
                }
            }
        }
        public string CategoryLabel
        {
            get { return String.Format("Categories mapped to \"{0}\":", selectdToken); }
        }
        /// <summary>
        /// Both CanAddRemove and CanAdjustOrder are constant true.
        /// </summary>
        public bool CanAddRemove 
        {
            get { return true; }
        }
        public bool CanAdjustOrder
        {
            get { return true; }
        }
        /// <summary>
        /// Returns a fresh list copied from the item on each read, or null when no item is set.
        /// </summary>
        public IList<AbbrevDescInfo> Categories
        {
            get 
            {
                if (item != null)
                    return item.CategoryList.ToList();
                else return null;
            }
        }

        public ObservableCollection<ItemPMT> Items
        {
            get
            {
                // Null until a rebuild has produced mappings and a token is selected; a
                // SelectedToken that is not a key of the mappings makes the lookup throw
                // KeyNotFoundException.
                if (mappings != null && selectdToken != null)
                {
                    return mappings[selectdToken];
                }
                else return null;
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // Clamps to the last row, e.g. 7 with 3 items gives 2; an empty list gives -1.
                // A null Items gives -1.
                selectedIndex = Items == null ? -1 : Math.Min(value, Items.Count() - 1);
                // Only the upper end is clamped, so a negative value such as -3 is stored as
                // given. The OnSelectionChanged hook runs before SelectedIndex is raised, so bound
                // views re-read the index after any subclass state is set.
                OnSelectionChanged();
                FirePropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// CreateItemPM builds a row for a model, CreateItem does the reverse, and UpdateItemPM
        /// refreshes an existing row in place when its model is replaced.
        /// </summary>
        protected abstract ItemPMT CreateItemPM(MappingItemT itemModel);
        protected abstract MappingItemT CreateItem(ItemPMT pm);
        protected abstract void UpdateItemPM(ItemPMT pm, MappingItemT itemModel);
        /// <summary>
        /// Empty hook, called from the SelectedIndex setter.
        /// </summary>
        protected virtual void OnSelectionChanged() { }

        public TokenMappingViewPM(IUnityContainer container)
            : base(container)
        {
            Tokens = new List<string>();
        }

        /// <summary>
        /// Unhooks the outgoing item and the child collections of its current mappings before the
        /// base assigns the new item.
        /// </summary>
        protected override void PreSetItem()
        {
            base.PreSetItem();
            if (item != null)
                item.PropertyChanged -= OnPropertyItemPropertyChanged;
            if (item != null && item.Items != null)
            {
                foreach (var mapping in item.Items)
                {
                    if (mapping.ChildrenItems != null)
                        mapping.ChildrenItems.CollectionChanged -= OnMappingItemsCollectionChanged;
                }
            }
        }
        /// <summary>
        /// Unhooks the same handlers as PreSetItem before the base drops its IsEditable
        /// subscription.
        /// </summary>
        public override void Dispose()
        {
            if (item != null)
                item.PropertyChanged -= OnPropertyItemPropertyChanged;
            if (item != null && item.Items != null)
            {
                foreach (var mapping in item.Items)
                {
                    if (mapping.ChildrenItems != null)
                        mapping.ChildrenItems.CollectionChanged -= OnMappingItemsCollectionChanged;
                }
            }
            base.Dispose();
        }

        /// <summary>
        /// The label is copied once, and the rebuild runs before the Items subscription, so only
        /// later replacements of the mappings trigger another rebuild.
        /// </summary>
        protected override void InitPropertyItem()
        {
            Label = item.Label;
            FirePropertyChanged("Label");

            SyncItemsFromPropertyItem();

            item.PropertyChanged += OnPropertyItemPropertyChanged;
        }

        /// <summary>
        /// Full rebuild: earlier subscriptions and caches are discarded first; then, for each
        /// mapping in order, a token, a row collection and a PM-to-model cache are built.
        /// </summary>
        private void SyncItemsFromPropertyItem()
        {
            foreach (var children in subscribedChildren)
                children.CollectionChanged -= OnMappingItemsCollectionChanged;
            subscribedChildren.Clear();
            cache.Clear();
            Tokens.Clear();

            Dictionary<string, ObservableCollection<ItemPMT>> tempMappings
                = new Dictionary<string, ObservableCollection<ItemPMT>>();

            // Token values must be unique, because a repeated token makes the dictionary Add calls
            // throw ArgumentException partway through the loop.
            foreach (var mapping in item.Items)
            {
                Tokens.Add(mapping.Token);
                ObservableCollection<ItemPMT> collectionPMs = new ObservableCollection<ItemPMT>();
                Dictionary<ItemPMT, MappingItemT> pmModelCache = new Dictionary<ItemPMT, MappingItemT>();
                if (mapping.ChildrenItems != null)
                {
                    // Hooked before the rows are created, and recorded in subscribedChildren for
                    // the next rebuild to unhook; a mapping with null children gets an empty row
                    // collection and no subscription.
                    mapping.ChildrenItems.CollectionChanged += OnMappingItemsCollectionChanged;
                    subscribedChildren.Add(mapping.ChildrenItems);
                    foreach (var childModel in mapping.ChildrenItems)
                    {
                        ItemPMT pm = CreateItemPM(childModel);
                        pm.CommitEditEvent += OnItemCommitEdit;
                        collectionPMs.Add(pm);
                        pmModelCache.Add(pm, childModel);
                    }
                }
                // Hooked only after the initial rows are added, so filling the collection here
                // causes no view-edit handling.
                collectionPMs.CollectionChanged += OnViewItemsCollectionChanged;
                tempMappings.Add(mapping.Token, collectionPMs);
                cache.Add(mapping.Token, pmModelCache);
            }

            // The dictionary is swapped in whole, and only after every mapping has been built.
            this.mappings = tempMappings;
            FirePropertyChanged("Tokens");
            FirePropertyChanged("Items");

            // Keeps the current token across rebuilds and only defaults to the first token when
            // none was chosen yet or it is no longer present.
            SelectedToken = selectdToken != null && Tokens.Contains(selectdToken) ? selectdToken : (Tokens.Count > 0 ? Tokens[0] : null);
            // Moves to the first row; with an empty row list this clamps to -1, and with no tokens
            // Items is null, so the index also becomes -1.
            SelectedIndex = 0;
        }

        private void OnPropertyItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change named Items causes a rebuild, and not while a view edit is being
            // applied.
            if (e.PropertyName == "Items")
            {
                if (!ignoreChangesFromPropertyItems)
                    SyncItemsFromPropertyItem();
            }
        }

        /// <summary>
        /// Mirrors one item per notification, using only NewItems[0] or OldItems[0] at the index
        /// the model reports. The owning token is found by matching sender against each mapping's
        /// child collection.
        /// </summary>
        private void OnMappingItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ignoreChangesFromPropertyItems)
                return;
            string token = FindToken(sender);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    try
                    {
                        ignoreChangesFromViewItems = true;
                        ItemPMT newPM = CreateItemPM((MappingItemT)e.NewItems[0]);
                        newPM.CommitEditEvent += OnItemCommitEdit;
                        // Inserting at the model's index keeps row order equal to model order,
                        // which the Move case relies on.
                        mappings[token].Insert(e.NewStartingIndex, newPM);
                        cache[token].Add(newPM, (MappingItemT)e.NewItems[0]);
                    }
                    finally
                    {
                        ignoreChangesFromViewItems = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    try
                    {
                        ignoreChangesFromViewItems = true;
                        MappingItemT oldItem = (MappingItemT)e.OldItems[0];
                        // The row is found through the cache by the model's hash code.
                        ItemPMT oldPM = FindItemPM(token, oldItem);
                        oldPM.CommitEditEvent -= OnItemCommitEdit;
                        mappings[token].Remove(oldPM);
                        cache[token].Remove(oldPM);
                    }
                    finally
                    {
                        ignoreChangesFromViewItems = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    try
                    {
                        ignoreChangesFromViewItems = true;
                        // Indices are applied to the rows unchanged; e.g. a model move from 0 to 2
                        // moves the row from 0 to 2.
                        mappings[token].Move(e.OldStartingIndex, e.NewStartingIndex);
                    }
                    finally
                    {
                        ignoreChangesFromViewItems = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    try
                    {
                        ignoreChangesFromViewItems = true;
                        MappingItemT oldItemModel = (MappingItemT)e.OldItems[0];
                        MappingItemT newItemModel = (MappingItemT)e.NewItems[0];
                        ItemPMT pm = FindItemPM(token, oldItemModel);
                        // The existing row is refreshed rather than replaced, so the view keeps
                        // the same row object; the cache is then pointed at the new model.
                        UpdateItemPM(pm, newItemModel);
                        cache[token][pm] = newItemModel;
                    }
                    finally
                    {
                        ignoreChangesFromViewItems = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Compares by reference against each mapping's child collection, and returns String.Empty
        /// when none matches.
        /// </summary>
        private string FindToken(object mappings)
        {
            foreach(var mapping in item.Items)
            {
                if ((object)mapping.ChildrenItems == mappings)
                    return mapping.Token;
            }
            return String.Empty;
        }

        /// <summary>
        /// Scans one token's cache in turn, comparing the GetHashCode of each stored model with
        /// that of the given model; returns the default ItemPMT (null for reference types) when
        /// none matches.
        /// </summary>
        private ItemPMT FindItemPM(string token, MappingItemT model)
        {
            foreach (var entry in cache[token])
            {
                var itemModel = entry.Value;
                if (itemModel.GetHashCode() == model.GetHashCode())
                {
                    return entry.Key;
                }
            }
            return default(ItemPMT);
        }

        /// <summary>
        /// Edits are attributed to SelectedToken, not to sender, so they are expected only in the
        /// collection exposed by Items.
        /// </summary>
        private void OnViewItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (ignoreChangesFromViewItems)
                return;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // An added row only gets its commit handler here; no model change is pushed
                    // for it.
                    foreach (ItemPMT pm in e.NewItems)
                        pm.CommitEditEvent += OnItemCommitEdit;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    try
                    {
                        // Set around the undoable edits, so the model collection and Items
                        // notifications they raise are ignored, since the rows already reflect the
                        // change.
                        ignoreChangesFromPropertyItems = true;
                        foreach (ItemPMT pm in e.OldItems)
                        {
                            pm.CommitEditEvent -= OnItemCommitEdit;
                            // Each removed row passes OldStartingIndex, which is where undoing the
                            // removal re-inserts the model.
                            OnDeleteItem(SelectedToken, pm, e.OldStartingIndex);
                        }
                    }
                    finally
                    {
                        ignoreChangesFromPropertyItems = false;
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    try
                    {
                        ignoreChangesFromPropertyItems = true;
                        foreach (ItemPMT entry in e.OldItems)
                        {
                            // Moving a row from 1 to 3 pushes a model move from 1 to 3 for the
                            // selected token.
                            OnMoveItem(SelectedToken, entry, e.OldStartingIndex, e.NewStartingIndex);
                        }
                    }
                    finally
                    {
                        ignoreChangesFromPropertyItems = false;
                    }
                    break;
            }
        }

        private void OnDeleteItem(string token, ItemPMT itemPM, int index)
        {
            // A null row, or a row missing from the token's cache, is skipped. Otherwise a removal
            // undoable built from the cached model is applied, and then the row's handler and
            // cache entry are dropped.
            if (itemPM != null && cache[token].ContainsKey(itemPM))
            {
                PushUndoAndApply(new CollectionAddRemoveUndoable<PropertyItemT, MappingT, MappingItemT>(token, item, cache[token][itemPM], false, index));
                itemPM.CommitEditEvent -= OnItemCommitEdit;
                cache[token].Remove(itemPM);
            }
        }

        private void OnMoveItem(string token, ItemPMT itemPM, int oldInex, int newIndex)
        {
            // Only rows known to the token's cache produce a move, and the undoable moves the
            // model between the same indices.
            if (itemPM != null && cache[token].ContainsKey(itemPM))
            {
                PushUndoAndApply(new CollectionMoveUndoable<PropertyItemT, MappingT, MappingItemT>(token, item, oldInex, newIndex));
            }
        }

        /// <summary>
        /// Moving the row for SelectedToken raises a Move notification on that row collection,
        /// which OnViewItemsCollectionChanged turns into an undoable model move.
        /// </summary>
        public void Move(int oldIndex, int newIndex)
        {
            mappings[this.SelectedToken].Move(oldIndex, newIndex);
        }

        /// <summary>
        /// Undoable that adds or removes one model in a token's list: isAdd says which of the two
        /// Redo performs, and Undo performs the other.
        /// </summary>
        private class CollectionAddRemoveUndoable<T4, T5, T6> : AbstractUndoable
            where T4 : IPropertyTokenMappingItem<T5, T6>
            where T5 : TokenMappingItem<T6>
        {
            private string token;
            private Dictionary<string, Dictionary<ItemPMT, T6>> cache;
            private T4 property;
            private T6 model;
            private bool isAdd;
            private int index;

            public CollectionAddRemoveUndoable(string token, T4 property, T6 model, bool isAdd, int index)
            {
                this.token = token;
                this.property = property;
                this.model = model;
                this.isAdd = isAdd;
                this.index = index;
            }

            public override void Redo()
            {
                execute(true);
            }

            public override void Undo()
            {
                execute(false);
            }

            private void execute(bool isRedo)
            {
                // Example: for a removal (isAdd false), Redo passes true and deletes, while Undo
                // passes false and inserts the model back at index.
                if (isAdd == isRedo)
                    InsertModel(token, model, index);
                else
                    DeleteModel(token, model);
            }

            internal void InsertModel(string token, T6 model, int itemPMIndex)
            {
                // A negative index appends the model instead of inserting it.
                if (itemPMIndex >= 0)
                {
                    property.Insert(token, itemPMIndex, model);
                }
                else
                {
                    property.Add(token, model);
                }
            }

            internal void DeleteModel(string token, T6 model)
            {
                property.Remove(token, model);
            }
        }

        /// <summary>
        /// Undoable that switches the model at one index of a token's list between the old model
        /// and the new one.
        /// </summary>
        private class CollectionReplaceUndoable<T4, T5, T6> : AbstractUndoable
            where T4 : IPropertyTokenMappingItem<T5, T6>
            where T5 : TokenMappingItem<T6>
        {
            private string token;
            private T4 property;
            private int index;
            private T6 newModel;
            private T6 oldModel;
            private ItemPMT itemPM;

            public CollectionReplaceUndoable(string token, T4 property, int index, T6 oldModel, T6 newModel)
            {
                this.token = token;
                this.property = property;
                this.index = index;
                this.oldModel = oldModel;
                this.newModel = newModel;
            }

            public override void Redo()
            {
                property.Replace(token, index, newModel);
            }

            public override void Undo()
            {
                property.Replace(token, index, oldModel);
            }
        }

        /// <summary>
        /// Undoable that moves a model between two indices of a token's list; Undo moves it back
        /// from newIndex to oldIndex.
        /// </summary>
        private class CollectionMoveUndoable<T4, T5, T6> : AbstractUndoable
            where T4 : IPropertyTokenMappingItem<T5, T6>
            where T5 : TokenMappingItem<T6>
        {
            private string token;
            private T4 property;
            private int oldIndex;
            private int newIndex;

            public CollectionMoveUndoable(string token, T4 property, int oldIndex, int newIndex)
            {
                this.token = token;
                this.property = property;
                this.oldIndex = oldIndex;
                this.newIndex = newIndex;
            }

            public override void Redo()
            {
                property.Move(token, oldIndex, newIndex);
            }

            public override void Undo()
            {
                property.Move(token, newIndex, oldIndex);
            }
        }
    }
}
