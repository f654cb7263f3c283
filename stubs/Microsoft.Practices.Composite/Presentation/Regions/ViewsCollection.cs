// Stand-in for Prism 2's views collection: the observable list behind IRegion.Views and ActiveViews.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class ViewsCollection : IViewsCollection
    {
        private readonly ObservableCollection<object> items = new ObservableCollection<object>();

        public ViewsCollection()
        {
            items.CollectionChanged += (s, e) => CollectionChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value)
        {
            return items.Contains(value);
        }

        internal void Add(object view)
        {
            items.Add(view);
        }

        internal bool Remove(object view)
        {
            return items.Remove(view);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
