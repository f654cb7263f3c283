// Stand-in for Prism 2's logging namespace and for the Common Service Locator: the studio's files name
// these namespaces in using directives but call nothing in them. A namespace reaches other assemblies only
// through a type in it, hence the one empty marker class in each.
namespace Microsoft.Practices.Composite.Logging
{
    internal static class NamespaceMarker { }
}

namespace Microsoft.Practices.ServiceLocation
{
    internal static class NamespaceMarker { }
}
