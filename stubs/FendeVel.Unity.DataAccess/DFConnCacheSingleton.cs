// Stand-in for the native data access layer's process-wide connection cache: started with the program,
// and on shut-down the cached connect strings (credentials included) are dropped.
namespace FendeVel.Unity.DataAccess
{
    public static class DFConnCacheSingleton
    {
        public static void Startup() { }

        public static void Shutdown()
        {
            using (IDFDataSource ds = DFDataAccess.GetDataSource())
                ds.ClearCache();
        }
    }
}
