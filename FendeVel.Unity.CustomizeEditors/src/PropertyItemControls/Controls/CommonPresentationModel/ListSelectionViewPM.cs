/*
 * Presentation model for a list-selection property item: it shows the item's entries and applies
 * the chosen index to the item's SelectedIndex through an undo entry. Index changes made on the
 * model side flow back through SetSelectedIndexQuiet, so they cause no confirmation and no new
 * undo entry.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Views.DefinitionViews.ConfirmBeforeApplyDialogView;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel
{
    public class ListSelectionViewPM<T, ItemT> : AbstractCollectionPropertyItem<T, ItemT>
        where T : IPropertyListSelectionItem<ItemT>
    {
        private bool isReuseItems;

        public ListSelectionViewPM(IUnityContainer container) : base(container) { }
        
        protected override void InitPropertyItem()
        {
            bool wasReusingItems = isReuseItems;
            // When the item exposes an ObservableCollection, that collection is shared directly,
            // so the view follows its changes and LoadItems copies nothing.
            isReuseItems = item.Items is ObservableCollection<ItemT>;
            if (isReuseItems)
            {
                Items = item.Items as ObservableCollection<ItemT>;
                FirePropertyChanged("Items");
            }
            else if (wasReusingItems)
            {
                // A fresh collection replaces the one shared with the previous item, so the Clear
                // in LoadItems does not empty that item's list.
                Items = new ObservableCollection<ItemT>();
                FirePropertyChanged("Items");
            }

            base.InitPropertyItem();

            Label = item.Label;
            FirePropertyChanged("Label");

            item.PropertyChanged += OnSelectedCategoryIndexChanged;
        }

        protected override void LoadItems()
        {
            if (!isReuseItems)
            {
                Items.Clear();
                if (item != null && item.Items != null)
                {
                    foreach (var entry in item.Items)
                    {
                        Items.Add(entry);
                    }
                }
            }
        }


        protected override void UpdateSelectedItem()
        {
            PushUndoAndApply(new PropertyChainUndoable(item, "SelectedIndex", SelectedIndex, item.SelectedIndex));
        }

        protected override int DefaultSelectedIndex
        {
            get
            {
                if (item != null)
                    return item.SelectedIndex;
                else return -1;
            }
        }

        public override void Dispose()
        {
            if(item != null)
                item.PropertyChanged -= OnSelectedCategoryIndexChanged;
            base.Dispose();
        }

        private void OnSelectedCategoryIndexChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedIndex":
                    // Changes to the item's index, including those made when this view's edit is
                    // applied or undone, are copied back with no confirmation and no further undo
                    // entry.
                    SetSelectedIndexQuiet(item.SelectedIndex);
                    break;
            }
        }
    }
}
