// Stand-in for Prism 2's IViewsCollection: a read-only, observable list of the views of a region.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }
}
