using System.Collections.Generic;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>Collection helpers.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Adds every item of <paramref name="items"/> to the collection, in order.</summary>
        public static void AddAll<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
                collection.Add(item);
        }
    }
}
