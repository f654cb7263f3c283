// Stand-in for Prism 2's region collection of a region manager. A region asked for by a name that no
// view declared yet is created then, so code may fill a region before the control that shows it exists.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Presentation.Regions
{
    public class RegionCollection : IRegionCollection
    {
        private readonly IRegionManager owner;
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public RegionCollection(IRegionManager owner)
        {
            this.owner = owner;
        }

        public IRegion this[string regionName]
        {
            get
            {
                if (regionName == null) throw new ArgumentNullException("regionName");
                IRegion region;
                if (!regions.TryGetValue(regionName, out region))
                {
                    region = new Region(regionName) { RegionManager = owner };
                    regions.Add(regionName, region);
                }
                return region;
            }
        }

        public bool ContainsRegionWithName(string regionName)
        {
            return regions.ContainsKey(regionName);
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            return regions.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
