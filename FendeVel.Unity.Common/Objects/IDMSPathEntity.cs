/*
 * Describes an item at a repository path, linking it to a settable server entity and announcing
 * property changes.
 */
using System.ComponentModel;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSPathEntity : INotifyPropertyChanged
    {
        PathURL Path { get; }
        string Name { get; }
        string Type { get; }
        string ID { get; }
        IDMSEntity ServerEntity { get; set; }
    }
}
