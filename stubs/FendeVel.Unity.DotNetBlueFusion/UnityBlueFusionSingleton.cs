// Stand-in for the native engine's application-wide instance (FendeVel.Unity.DotNetBlueFusion): the studio's
// shared engine that runs with the active QKB. No native engine runs here, so a reload has nothing to load.
namespace FendeVel.Unity.DotNetBlueFusion
{
    public static class UnityBlueFusionSingleton
    {
        public static void Reload()
        {
        }
    }
}
