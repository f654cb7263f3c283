/*
 * Names a server object by its name and its server object type.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IDMSObjectDefinition
    {
        string Name { get; set; }
        DMSServerObjectType Type { get; set; }
    }
}
