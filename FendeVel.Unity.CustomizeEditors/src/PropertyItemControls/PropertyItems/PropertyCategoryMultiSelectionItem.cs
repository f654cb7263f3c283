/*
 * A labelled property item holding a list of AbbrevDescInfo items and a list of selected indexes.
 * Items keeps the caller's list, while the selected indexes are copied, or replaced by an empty
 * list when null. UpdateItems and UpdateSelectedItems refill the existing lists in place without
 * raising a notice. Assigning SelectedIndexs or calling RefireChanged raises SelectedIndexs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyCategoryMultiSelectionItem : LabelPropertyItemBase,
                                                      IPropertyCategoryMultiSelectionItem
    {
        #region contructor
        /// <summary>
        /// Clears and refills the list passed to the constructor, so the caller's list changes too.
        /// Passing Items itself clears it before the copy, which leaves it empty.
        /// </summary>
        public void UpdateItems(IList<AbbrevDescInfo> items)
        {
            this.Items.Clear();
            foreach (AbbrevDescInfo item in items)
            {
                this.Items.Add(item);
            }
        }

        /// <summary>
        /// Refills the current selection list in place. Passing SelectedIndexs itself clears it
        /// before the copy, which leaves it empty.
        /// </summary>
        public void UpdateSelectedItems(IList<int> items)
        {
            this.SelectedIndexs.Clear();
            foreach (int item in items)
            {
                this.SelectedIndexs.Add(item);
            }
        }

        private IList<int> selectedIndexs;
        public PropertyCategoryMultiSelectionItem(string label,IList<AbbrevDescInfo> items,IList<int> selectedIndexs)
            : base(label, typeof(IPropertyCategoryMultiSelectionItem))
        {
            this.Items = items;
            // ToList copies the indexes, so later changes to the caller's list do not reach this
            // item.
            this.selectedIndexs = (selectedIndexs == null) ? new List<int>() : selectedIndexs.ToList();
        }

        public PropertyCategoryMultiSelectionItem(IList<AbbrevDescInfo> items, IList<int> selectedIndexs)
            : base(typeof(IPropertyCategoryMultiSelectionItem))
        {
            this.Items = items;
            this.selectedIndexs = (selectedIndexs == null) ? new List<int>() : selectedIndexs.ToList();
        }
        #endregion

        public IList<AbbrevDescInfo> Items { get; private set; }
        public IList<int> SelectedIndexs
        {
            get
            {
                return this.selectedIndexs;
            }
            set
            {
                // The list is stored as given, with no copy and no null check, unlike the
                // constructors.
                this.selectedIndexs = value;
                FirePropertyChanged("SelectedIndexs");
            }
        }


        public override void RefireChanged()
        {
            base.RefireChanged();

            FirePropertyChanged("SelectedIndexs");
        }
    }
}
