/*
 * An undoable item that carries a read-write IsDoInNonLastCascade flag.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface ICascadeUndoable
    {
        bool IsDoInNonLastCascade { get; set; }
    }
}
