/*
 * Gives each diagram shape a string Id; ILinkPM and INodePM both extend it.
 */
namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    public interface IDiagramShape
    {
        string Id { get; set; }
    }
}
