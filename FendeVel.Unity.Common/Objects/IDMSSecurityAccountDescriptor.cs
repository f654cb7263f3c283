/*
 * Identifies a security account by ID, name, description and account type.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSSecurityAccountDescriptor
    {
        string AccountId { get; set; }
        string AccountName { get; set; }
        string AccountDescription { get; set; }
        DMSSecurityAccountType Type { get; set; }
    }
}
