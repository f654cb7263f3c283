/*
 * A server entity that also has a temp path and saved connection name.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSConnectionEntity : IDMSEntity
    {
        string TempPath { get; set; }
        string SaveConnectionName { get; set; }
        bool HasSavedConnection { get; }
    }
}
