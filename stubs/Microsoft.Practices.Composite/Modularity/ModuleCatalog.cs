// Stand-in for Prism 2's ModuleCatalog: the modules of the program, in the order they are initialised.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules
        {
            get { return modules; }
        }

        public ModuleCatalog AddModule(Type moduleType)
        {
            if (moduleType == null) throw new ArgumentNullException("moduleType");
            if (!typeof(IModule).IsAssignableFrom(moduleType))
                throw new ArgumentException(moduleType.FullName + " is not an IModule.");
            // Prism accepts duplicates here and reports them on validation, but this stub throws
            // at once.
            if (modules.Any(m => m.ModuleType == moduleType))
                throw new InvalidOperationException(moduleType.FullName + " is already in the catalog.");
            modules.Add(new ModuleInfo(moduleType));
            return this;
        }
    }
}
