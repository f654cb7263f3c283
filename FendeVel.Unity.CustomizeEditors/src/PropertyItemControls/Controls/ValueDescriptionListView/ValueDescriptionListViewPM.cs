/*
 * Presentation model behind the value/description list: it turns the model's parameter entities
 * into row PMs and back, and tracks which row is the default through DefaultSelectedIndex, kept in
 * step with the model's DefaultIndex. User choices of the default and deletions go through
 * PushUndoAndApply as undoable changes. Syncs coming from the model or from initialization set
 * ignoreChanges, so they record no undo entry. ValidItems is rebuilt from Items after collection
 * changes, commits and deletes, and rows are handed the shared Items list through ExistedPMItems.
 * A deletion can require a confirmation dialog first.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Unity;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.Collections.ObjectModel;
using System.Windows;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValueDescriptionListView
{
    public class ValueDescriptionListViewPM : 
        ListEditorViewPMBase<IPropertyValueDescriptionListItem, IParameterEntity, ValueDescriptionListItemPM>, INeedConfirmViewPM
    {
        #region Members
        /// <summary>
        /// True while the default index is being copied from the model, so the DefaultSelectedIndex
        /// setter skips pushing an undo entry.
        /// </summary>
        private bool ignoreChanges = false;
        /// <summary>
        /// The row that is the default entry, which is tracked separately from the grid's current
        /// selection.
        /// </summary>
        private ValueDescriptionListItemPM selectedItem;
        #endregion

        #region Constructors
        public ValueDescriptionListViewPM(IUnityContainer container)
            : base(container)
        {
            this.ValidItems = new ObservableCollection<ValueDescriptionListItemPM>();
        }
        #endregion

        #region Properties
        private ValueDescriptionListItemPM SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                this.selectedItem = value;
                // Raises DefaultSelectedIndex, since that property is derived from this one.
                FirePropertyChanged("DefaultSelectedIndex");
            }
        }

        public int DefaultSelectedIndex
        {
            get
            {
                // -1 means no default; a default row that is no longer in Items reports 0.
                if (SelectedItem == null)
                {
                    return -1;
                }
                return Items.IndexOf(SelectedItem) >= 0 ? Items.IndexOf(SelectedItem) : 0;
            }
            set
            {
                // Ignores unchanged, negative or out-of-range values, and does nothing while
                // ValidItems is empty.
                if ((value != DefaultSelectedIndex) && 
                    (ValidItems.Count > 0) &&
                    (value >= 0) &&
                    (value < item.Items.Count))
                {
                    SelectedItem = ValidItems[value];
                    // The model's current DefaultIndex becomes the undo value: moving the default
                    // from 2 to 0 records DefaultIndex 0, with 2 to restore.
                    oldDefaultSelectedIndex = item.DefaultIndex;
                    if (!ignoreChanges)
                    {
                        PushUndoAndApply(new PropertyChainUndoable(item, "DefaultIndex", value, oldDefaultSelectedIndex));
                    }

                    FirePropertyChanged("DefaultSelectedIndex");
                }
            }
        }

        public bool IsAvailItems { get; private set; }

        private int oldDefaultSelectedIndex;

        public ObservableCollection<ValueDescriptionListItemPM> ValidItems { get; private set; }

        public int ValueMaxLength { get; private set; }
        public int DescriptionMaxLength { get; private set; }

        public string ValidationUniquenessErrorMSGForEntityValue { get; private set; }

        public bool IsNeedConfirmBeforeApply
        {
            get
            {
                return this.item.IsNeedConfirmBeforeApply;
            }
        }

        public string ConfirmationCaption
        {
            get
            {
                return this.item.ConfirmationCaption;
            }
        }
        #endregion //properties

        #region Methods
        protected override void HandlePropertyItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds ValidItems after the base class has applied the change, then refreshes the
            // default index binding.
            base.HandlePropertyItemsCollectionChanged(sender, e);

            UpdateValidItems();
            FirePropertyChanged("DefaultSelectedIndex");
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();

            // The length limits and the uniqueness message are copied once per property item.
            ValueMaxLength = item.ValueMaxLength;
            DescriptionMaxLength = item.DescriptionMaxLength;
            ValidationUniquenessErrorMSGForEntityValue = item.ValidationUniquenessErrorMSGForEntityValue;
            item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);
            // The initial default comes from the model, so it is set with ignoreChanges on and
            // stays out of the undo history; UpdateValidItems runs first because the setter
            // ignores values while ValidItems is empty, and finally resets the flag even on
            // failure.
            ignoreChanges = true;
            UpdateValidItems();
            try
            {
                DefaultSelectedIndex = item.DefaultIndex;
            }
            finally
            {
                ignoreChanges = false;
            }
            FirePropertyChanged("DefaultSelectedIndex");
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A DefaultIndex change made on the model, such as by an undo, is mirrored without
            // recording a new undo entry.
            if (e.PropertyName == "DefaultIndex")
            {
                try
                {
                    ignoreChanges = true;
                    DefaultSelectedIndex = item.DefaultIndex;
                }
                finally
                {
                    ignoreChanges = false;
                }
            }
        }

        protected override ValueDescriptionListItemPM CreateItemPM(IParameterEntity itemModel)
        {
            // Rows are created with the property item's value and description length limits.
            var itemPM = new ValueDescriptionListItemPM(item.ValueMaxLength, item.DescriptionMaxLength)
            {
                Description = itemModel.Description,
                Name = itemModel.Name
            };

            return itemPM;
        }

        protected override IParameterEntity CreateItem(ValueDescriptionListItemPM pm)
        {
            // A fresh entity from the factory receives the row's texts, the inverse of
            // CreateItemPM.
            var model = PropertyItemFactory.CreateNewParameterEntityTripleInfo();
            model.Description = pm.Description;
            model.Name = pm.Name;

            return model;
        }

        protected override void UpdateItemPM(ValueDescriptionListItemPM pm, IParameterEntity itemModel)
        {
            pm.Description = itemModel.Description;
            pm.Name = itemModel.Name;
        }

        protected override void OnItemCommitEdit(object sender, EventArgs e)
        {
            // Deferred on the UI dispatcher so the base commit, the ValidItems rebuild and the
            // notification run after the current edit event handler returns.
            uiDispatcher.BeginInvoke(new Action(() =>
            {
                base.OnItemCommitEdit(sender, e);
                UpdateValidItems();
                FirePropertyChanged("DefaultSelectedIndex");
            }), System.Windows.Threading.DispatcherPriority.Normal);
        }

        protected override void OnViewItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.OnViewItemsCollectionChanged(sender, e);

            if (NotifyCollectionChangedAction.Add == e.Action)
            {
                // A row added from the view is given the limits and the shared Items list here;
                // only the first added item is configured.
                if (e.NewItems.Count > 0 && e.NewItems[0] is ValueDescriptionListItemPM)
                {
                    (e.NewItems[0] as ValueDescriptionListItemPM).ValueMaxLength = item.ValueMaxLength;
                    (e.NewItems[0] as ValueDescriptionListItemPM).DescriptionMaxLength = this.item.DescriptionMaxLength;
                    (e.NewItems[0] as ValueDescriptionListItemPM).ExistedPMItems = this.Items;                    
                }
            }
        }

        protected override void OnDeleteItem(ValueDescriptionListItemPM itemPM, int index)
        {
            // Rows without a backing model are ignored.
            if (null != itemPM && models.ContainsKey(itemPM))
            {
                if (this.IsNeedConfirmBeforeApply)
                {
                    var confirm = this.unityContainer.Resolve<ConfirmBeforeApplyDialogPresenter>();
                    confirm.Title = this.ConfirmationCaption;
                    confirm.Text = this.item.ConfirmationText;
                    var res = confirm.Show();
                    // When the user declines, the row is put back into Items at its old index and
                    // reselected on a later Background dispatcher pass, with its commit handler
                    // reattached; nothing is pushed to undo.
                    if (!res)
                    {
                        Action insertItem = delegate()
                        {
                            itemPM.CommitEditEvent += new CommitEditEventHandler(OnItemCommitEdit);
                            this.Items.Insert(index, itemPM);
                            SelectedIndex = index;
                        };
                        Application.Current.Dispatcher.BeginInvoke(insertItem, System.Windows.Threading.DispatcherPriority.Background, null);
                        return;
                    }
                }

                // Records the removal as an undoable collection change on the property item, then
                // refreshes ValidItems before the default is adjusted below.
                PushUndoAndApply(new CollectionAddRemoveUndoable<IPropertyValueDescriptionListItem, IParameterEntity>(item, models[itemPM], false, index));
                UpdateValidItems();
                // Deleting the default moves it to the first row, as the node does when its
                // default entry is removed, or clears it when no rows remain.
                if (itemPM == SelectedItem)
                {
                    SelectedItem = Items.Count > 0 ? Items[0] : null;
                }
                FirePropertyChanged("DefaultSelectedIndex");
            }
        }

        protected override void OnSelectionChanged()
        {
            // update the "exist items list" for the selected item
            if (null != this.SelectedItem)
            {
                // Keeps the default row's ExistedPMItems pointing at the current Items list.
                this.SelectedItem.ExistedPMItems = this.Items;
            }
        }

        protected override void PostSetItems()
        {
            base.PostSetItems();
            // After a full reload, every row shares the same Items list.
            foreach (var item in this.Items)
            {
                item.ExistedPMItems = this.Items;
            }
        }

        protected override void PreSetItem()
        {
            base.PreSetItem();

            if (item != null)
            {
                // Detaches from the outgoing property item before it is replaced, so
                // InitPropertyItem's subscription does not stack across items; removal through a
                // new delegate works because delegates compare by target and method.
                item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            }
        }

        private void UpdateValidItems()
        {
            // ValidItems becomes a full copy of Items in the same order; IsAvailItems has no
            // notifying setter, so its change is raised by name.
            ValidItems.Clear();
            foreach (var item in Items)
            {
                ValidItems.Add(item);
            }
            IsAvailItems = ValidItems.Count > 0;
            FirePropertyChanged("IsAvailItems");

        }

        public override void Dispose()
        {
            if (item != null)
            {
                // Unsubscribes so the property item stops calling back into this PM once it is
                // disposed.
                item.PropertyChanged -= new PropertyChangedEventHandler(item_PropertyChanged);
            }

            base.Dispose();
        }
        #endregion //methods
    }
}
