/*
 * Bundles server network details with credentials for initializing the server service.
 */
namespace FendeVel.Unity.Common.Services
{
    public interface IDmsInitializeInfo
    {
        IDmsServerNetworkInfo DmsServerNetworkInfo { get; set; }
        IDmsCredentialsInfo DmsCredentialsInfo { get; set; }
    }
}
