// Stand-in for Prism 2's IRegionManager: the named regions of one window or view.
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
