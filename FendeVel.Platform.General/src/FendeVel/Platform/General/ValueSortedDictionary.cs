/*
 * A Dictionary that keeps standard key hashing and adds SortedValues: a new list of all current
 * values, sorted by SortComparer or, when that is null, by the values' default comparer. The list
 * is rebuilt and sorted on every read. Later changes to the dictionary or to SortComparer show up
 * on the next read, and editing a returned list does not affect the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FendeVel.Platform.General
{
    /// <summary>Specialized dictionary that provides sorted values</summary>
    public class ValueSortedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        /// <summary>Construct</summary>
        public ValueSortedDictionary() : base() { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(int capacity) : base(capacity) { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer) : base(dictionary, comparer) { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(int capacity, IEqualityComparer<TKey> comparer) : base(capacity, comparer) { }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>Construct</summary>
        public ValueSortedDictionary(IComparer<TValue> sortComparer)
            : base()
        {
            // SortComparer is set only by the three constructors that take one. All others leave
            // it null, which selects the default comparer.
            SortComparer = sortComparer;
        }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(IDictionary<TKey, TValue> dictionary, IComparer<TValue> sortComparer)
            : base(dictionary)
        {
            SortComparer = sortComparer;
        }
        /// <summary>Construct</summary>
        public ValueSortedDictionary(int capacity, IComparer<TValue> sortComparer)
            : base(capacity)
        {
            SortComparer = sortComparer;
        }

        /// <summary>Set/get the value sorter</summary>
        public IComparer<TValue> SortComparer { get; set; }

        /// <summary>Get the sorted value collection</summary>
        public ICollection<TValue> SortedValues
        {
            get
            {
                // Values are copied in the dictionary's enumeration order, and duplicates are
                // kept: {a:3, b:1, c:3} yields [1, 3, 3].
                List<TValue> sortedValues = new List<TValue>();
                foreach (KeyValuePair<TKey, TValue> pair in this)
                {
                    sortedValues.Add(pair.Value);
                }

                if (SortComparer == null)
                {
                    // The default sort uses Comparer<TValue>.Default. It throws
                    // InvalidOperationException when TValue implements neither comparable
                    // interface and two or more values have to be compared.
                    sortedValues.Sort();
                }
                else
                {
                    // List.Sort is not stable, so values the comparer rates equal may come back in
                    // either order.
                    sortedValues.Sort(SortComparer);
                }

                return sortedValues;
            }
        }
    }
}
