// Stand-in for Prism 2's IRegion: a named place in the UI that holds views, some of them active.
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionManager Add(object view);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);
    }
}
