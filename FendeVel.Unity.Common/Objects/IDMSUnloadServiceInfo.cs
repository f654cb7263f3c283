/*
 * Names a service by ID and name together with an unload mode.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSUnloadServiceInfo
    {
        DMSRtaUnloadType Mode { get; set; }
        int ServiceId { get; set; }
        string ServiceName { get; set; }
    }
}
