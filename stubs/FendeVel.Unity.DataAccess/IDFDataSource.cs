// Stand-in for the native data access layer's data source interface.
using System;

namespace FendeVel.Unity.DataAccess
{
    public interface IDFDataSource : IDisposable
    {
        IDFConnection Connect(string connectString);
        IDFConnection Connect(string connectString, IntPtr hwnd);
        IDFConnection ConnectNoPrompt(string connectString);
        IDFConnection ConnectWithCache(string dsnName, DataSourceTypes type);
        IDFConnection ConnectWithCache(string dsnName, DataSourceTypes type, IntPtr hwnd);
        IDFConnection ConnectWithCacheNoPrompt(string dsnName, DataSourceTypes type);
        IDFDacCursor GetDataSourceList(DataSourceTypes type, int flags);
        string GetConnectString(string dsnName, DataSourceTypes type);
        bool ResolveConnection(string connectString, out string resolved, out bool promptless);
        bool ResolveConnection(string connectString, out string resolved, out bool promptless, ResolveFlags flags);
        void UpdateCache(string dsnName, DataSourceTypes type, string connectString);
        void ClearCache();
        void ClearCache(string dsnName, DataSourceTypes type);
        DFConnectStringInfo AnalyzeConnectString(string connectString);
    }
}
