using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// Prevents unexpected duplicated item adding from data binding, e.g. Item is binded to 'GroupName' which is 'Locale'.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UniqueObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Add item only when the item does not exist in collection.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Item.</param>
        protected override void InsertItem(int index, T item)
        {
            // Duplicates are dropped without notice, so Add can leave Count unchanged.
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }

        /// <summary>
        /// Avoid item exchange.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Item.</param>
        protected override void SetItem(int index, T item)
        {
            int srcIndex = IndexOf(item);
            // Replaces a slot only when the item is not elsewhere in the list, so the collection
            // never holds it twice.
            if (srcIndex < 0 || srcIndex == index)
            {
                base.SetItem(index, item);
            }
        }
    }
}
