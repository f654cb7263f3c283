// Stand-in for Prism 2's module manager and Unity module initializer: builds each module of the catalog
// through the container (so its constructor gets its services) and calls Initialize, in catalog order.
using System;
using Unity;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ModuleManager
    {
        private readonly ModuleCatalog catalog;
        private readonly IUnityContainer container;

        public ModuleManager(ModuleCatalog catalog, IUnityContainer container)
        {
            this.catalog = catalog;
            this.container = container;
        }

        public void Run()
        {
            foreach (ModuleInfo info in catalog.Modules)
            {
                var module = (IModule)container.Resolve(info.ModuleType);
                module.Initialize();
            }
        }
    }
}
