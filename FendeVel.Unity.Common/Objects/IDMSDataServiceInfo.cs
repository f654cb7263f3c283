/*
 * Describes a data service on a server; its properties are settable strings apart from the numeric
 * ServiceId and the read-only Status.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSDataServiceInfo
    {
        string DataOwner { get; set; }
        string File { get; set; }
        string Name { get; set; }
        string Fileowner { get; set; }
        string LdobjOwner { get; set; }
        string RequestTime { get; set; }
        int ServiceId { get; set; }
        string Status { get; }
    }
}
