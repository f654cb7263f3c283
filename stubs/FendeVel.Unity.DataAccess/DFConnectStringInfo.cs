// Stand-in for the native data access layer's analysed connect string.
namespace FendeVel.Unity.DataAccess
{
    public partial class DFConnectStringInfo
    {
        public DataSourceTypes srcType;
        public string dsnName;
        public string connectString;
    }
}
