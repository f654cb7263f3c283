/*
 * Pairs one security access-control element with the access setting shown for it.
 */
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityPermissionsView
{
    public interface IEntityPermissionPM
    {
        IDMSSecurityACElement Element { get; set; }
        DMSSecurityAccessValue Setting { get; set; }
    }
}
