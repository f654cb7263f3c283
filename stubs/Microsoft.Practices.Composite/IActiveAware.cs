// Stand-in for Prism 2's IActiveAware: an object (a command, a view) that knows whether it is the active one.
using System;

namespace Microsoft.Practices.Composite
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
