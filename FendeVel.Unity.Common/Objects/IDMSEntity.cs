/*
 * A server entity with change notification; it redeclares Name, Type and ID with new, hiding any
 * IEntity members of those names, and adds path and container details.
 */
using System.ComponentModel;

namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSEntity : IEntity, INotifyPropertyChanged
    {
        new string Name { get; set; }
        new string Type { get; }
        new string ID { get; }
        string Path { get; set; }
        string SvcID { get; set; }
        string ContainerType { get; }
        bool IsWSDLCreated { get; }
    }
}
