/*
 * Pairs one command permission with its access value and a description.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSCmdPermissionElement
    {
        DMSSecurityAccessValue AccessValue { get; set; }
        string Description { get; set; }
        DMSCmdPermBit PermissionBit { get; set; }
    }
}
