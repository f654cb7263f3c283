// Stand-in for namespaces of the data management server client library that callers import without
// using a type from them. Linked into the callers' projects (a namespace without a type does not
// travel in an assembly).
namespace FendeVel.DotNetDISCommClient { }
namespace FendeVel.Unity.DotNetDISCommClient { }
namespace FendeVel.Unity.DotNetDISCommClient.DISCommClient { }
namespace FendeVel.Unity.DotNetDISCommClient.SettingsMgr { }
namespace FendeVel.Unity.DISComm.Client { }
namespace FendeVel.Unity.DISComm.Client.Portal { }
