/*
 * Shows the item's categories as checkable rows and keeps them in step with the item's list of
 * selected positions in both directions. Rows are rebuilt from the item, optionally filtered to
 * the selected ones, and itemIndexes records each row's position in the item's list. Ticking a row
 * writes the whole selected list back as an undoable change. The item's SelectedIndexs
 * notifications update the row ticks, and ignoreIsSelectedChanges stops that update from writing
 * back again. Check-all and uncheck-all replace the selection outright.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryMultiSelectionView
{
    using Common = FendeVel.Unity.Common;
    /// <summary>
    /// Presentation Model for CategoryMultiSelectionView
    /// </summary>
    public class CategoryMultiSelectionViewPM : PropertyItemViewPMBase<IPropertyCategoryMultiSelectionItem>
    {
        private IUnityContainer container;
        private IIconService svcIcon;
        /// <summary>
        /// When true, rows are built only for selected categories; EnableFilter toggles it.
        /// </summary>
        private bool enableFilter;
        /// <summary>
        /// Set while rows are ticked from the item, so their change events do not write back.
        /// </summary>
        private bool ignoreIsSelectedChanges;
        /// <summary>
        /// Runs parallel to Items: entry i is the item-list position of row i.
        /// </summary>
        private List<int> itemIndexes = new List<int>();

        public ObservableCollection<SelectionItemPM> Items { get; private set; }
        public VisualCommand EnableFilter { get; private set; }
        public VisualCommand CheckAll { get; private set; }
        public VisualCommand UncheckAll { get; private set; }

        public CategoryMultiSelectionViewPM(IUnityContainer container, IIconService svcIcon)
            : base(container)
        {
            // set up fields
            this.container = container;
            this.svcIcon = svcIcon;

            // create collections
            Items = new ObservableCollection<SelectionItemPM>();

            // create commands
            EnableFilter = new VisualCommand(ExecuteEnableFilter, "Only show selected item.");
            EnableFilter.IsEnabled = true;
            
            CheckAll = new VisualCommand(ExecuteCheckAll,
                Common.Properties.Resources.OrderedItemsPickerPresenterCheckAllText,
                this.svcIcon.GetActionIcon("CheckAll16.png"),
                Common.Properties.Resources.OrderedItemsPickerPresenterCheckAllToolTip);
            UncheckAll = new VisualCommand(ExecuteUncheckAll,
                Common.Properties.Resources.OrderedItemsPickerPresenterUncheckAllText,
                this.svcIcon.GetActionIcon("CheckNone16.png"),
                Common.Properties.Resources.OrderedItemsPickerPresenterUncheckAllToolTip);
        }

        // set up event handling
        protected override void PreSetItem()
        {
            base.PreSetItem();

            if (item != null)
            {
                // Detaches from the outgoing item so it no longer updates these rows.
                item.PropertyChanged -= OnSelectedIndexsChanged;
            }
        }

        // set up event handling
        // while we set up: take values from Item to populate collection properties in PM
        protected override void InitPropertyItem()
        {
            item.PropertyChanged += OnSelectedIndexsChanged;
            UpdateItemsFromItem();

            // The label is copied once; later label changes on the item are not followed here.
            Label = item.Label;
            FirePropertyChanged("Label");
        }

        // remove event handling
        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnSelectedIndexsChanged;
            }
            base.Dispose();
        }

        private void UpdateItemsFromItem()
        {
            // Both lists are cleared and refilled together so their positions stay aligned.
            Items.Clear();
            itemIndexes.Clear();

            int limit = item.Items.Count;
            IList<int> value = item.SelectedIndexs;
            for (int i = 0; i < limit; i++)
            {
                // The initial tick goes through the constructor, so building rows raises no change
                // event and writes nothing back.
                SelectionItemPM selectionItem = new SelectionItemPM(container, item.Items[i].LongFormat, item.SelectedIndexs.Contains(i));
                selectionItem.PropertyChanged += OnListItemPropertyChanged;

                // Example: items [A, B, C, D] with positions 1 and 3 selected and the filter on
                // give Items [B, D] and itemIndexes [1, 3].
                if (selectionItem.IsSelected || !enableFilter)
                {
                    Items.Add(selectionItem);
                    itemIndexes.Add(i);
                }
            }

            UpdateCommands();
        }

        private void UpdateCommands()
        {
            // Check-all is enabled while the selection count differs from the visible row count,
            // for example 2 of 4 rows ticked; uncheck-all is enabled while anything is selected.
            CheckAll.IsEnabled = IsEditable && item.SelectedIndexs.Count != Items.Count;
            UncheckAll.IsEnabled = IsEditable && item.SelectedIndexs.Count != 0;
        }

        private void OnListItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on a row lands here, but changes made while ticking rows from
            // the item are skipped.
            if (ignoreIsSelectedChanges)
            {
                return;
            }

            PushToItem();
            UpdateCommands();
        }

        // while updating Properties from Item
        private void OnSelectedIndexsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedIndexs")
            {
                try
                {
                    // The finally block clears the flag even if a row update throws, so later user
                    // ticks are not ignored.
                    ignoreIsSelectedChanges = true;
                    for (int i = 0; i < Items.Count; i++)
                    {
                        // itemIndexes maps the row back to its item position before the lookup.
                        Items[i].IsSelected = item.SelectedIndexs.Contains(itemIndexes[i]);
                    }
                }
                finally
                {
                    ignoreIsSelectedChanges = false;
                }
                UpdateCommands();
            }
        }

        private void ExecuteEnableFilter()
        {
            enableFilter = !enableFilter;
            UpdateItemsFromItem();
        }

        // push SelectionItemPMs changes back to ordered items
        private void PushToItem()
        {
            // The handler is detached while writing so the item's own change notice does not
            // re-tick the rows mid-push, and it is reattached afterwards.
            item.PropertyChanged -= OnSelectedIndexsChanged;

            // push the modified value back to the item
            IList<int> value = new List<int>();
            // Only visible rows count: with ticks on B and D in rows [A, B, C, D], the result is
            // [1, 3].
            for (int i = 0, limit = Items.Count; i < limit; i++)
            {
                if (Items[i].IsSelected)
                {
                    value.Add(itemIndexes[i]);
                }
            }

            PushUndoAndApply(new PropertyChainUndoable(item, "SelectedIndexs", value, item.SelectedIndexs));

            item.PropertyChanged += OnSelectedIndexsChanged;
        }

        // push SelectionItemPMs changes back to ordered items
        private void ExecuteCheckAll()
        {
            // push the modified value back to the item
            IList<int> value = new List<int>();
            for (int i = 0, limit = Items.Count; i < limit; i++)
            {
                // Selects every visible row; with the filter on, those are already the selected
                // ones.
                value.Add(itemIndexes[i]);
            }

            // The item stays subscribed here, so a SelectedIndexs notice from it re-ticks the rows
            // with write-back suppressed.
            PushUndoAndApply(new PropertyChainUndoable(item, "SelectedIndexs", value, item.SelectedIndexs));

            UpdateCommands();
        }

        // push SelectionItemPMs changes back to ordered items
        private void ExecuteUncheckAll()
        {
            // push the modified value back to the item
            IList<int> value = new List<int>();
            // An empty list clears the selection.
            PushUndoAndApply(new PropertyChainUndoable(item, "SelectedIndexs", value, item.SelectedIndexs));

            UpdateCommands();
        }

    }
}
