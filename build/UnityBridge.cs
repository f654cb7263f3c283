// Bridge from the code's Microsoft.Practices.Unity usings to the served Unity 5 container,
// whose namespaces are Unity, Unity.Lifetime and Unity.Injection.
global using Unity;
global using Unity.Lifetime;
global using Unity.Injection;

namespace Microsoft.Practices.Unity { }
namespace Microsoft.Practices.Unity.ObjectBuilder { }
