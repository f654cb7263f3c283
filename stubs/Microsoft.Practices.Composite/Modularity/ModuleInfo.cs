// Stand-in for Prism 2's ModuleInfo: one entry of a module catalog.
using System;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ModuleInfo
    {
        public ModuleInfo(Type moduleType)
        {
            ModuleType = moduleType;
        }

        public Type ModuleType { get; private set; }
    }
}
