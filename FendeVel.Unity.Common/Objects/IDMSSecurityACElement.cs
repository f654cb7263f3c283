/*
 * Pairs one security account with the access value it is granted.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSSecurityACElement
    {
        IDMSSecurityAccountDescriptor AccountDescriptor { get; set; }
        DMSSecurityAccessValue Permission { get; set; }
    }
}
