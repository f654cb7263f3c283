// Stand-in for Prism 2's IRegionCollection: the regions of a region manager, looked up by name.
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        bool ContainsRegionWithName(string regionName);
    }
}
