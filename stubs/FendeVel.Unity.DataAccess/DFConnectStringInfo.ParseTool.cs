// Stand-in for the native data access layer's analysed connect string: the DSN a file connect string
// was decoded from. Nothing here decodes one, so it stays empty.
namespace FendeVel.Unity.DataAccess
{
    public partial class DFConnectStringInfo
    {
        public string origDSN = "";
    }
}
