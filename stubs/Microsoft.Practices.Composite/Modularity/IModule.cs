// Stand-in for Prism 2's IModule: a part of the program that registers itself when initialised.
namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
