using System;
using System.Collections;

namespace FendeVel.Unity.Common
{
    /// <summary>
    /// Tells who listens to a selection provider which items are now selected: either the whole list or the one item.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
        /// <summary>Nothing is selected.</summary>
        public SelectionEventArgs()
            : this((IList)new ArrayList())
        {
        }

        public SelectionEventArgs(IList selectedItems)
        {
            SelectedItems = selectedItems;
            if (selectedItems != null && selectedItems.Count > 0) SelectedItem = selectedItems[0];
        }

        public SelectionEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
            SelectedItems = selectedItem == null ? new ArrayList() : new ArrayList { selectedItem };
        }

        public IList SelectedItems { get; private set; }

        public object SelectedItem { get; private set; }
    }
}
