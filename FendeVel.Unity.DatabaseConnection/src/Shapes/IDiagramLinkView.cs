/*
 * A link view holds its ILinkPM, the model with the link's endpoints and path.
 */
namespace FendeVel.Unity.DatabaseConnection.Shapes
{
    public interface IDiagramLinkView
    {
        ILinkPM LinkPM { get; set; }
    }
}
