// Stand-in for Prism 2's Microsoft.Practices.Composite.Modularity.ModularityException: the error a module raises
// when it cannot initialise.
using System;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ModularityException : Exception
    {
        public ModularityException() { }

        public ModularityException(string message) : base(message) { }

        public ModularityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
