/*
 * Whether a cascade is idle, or is currently running a redo or an undo.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public enum EnumCasCadeRedoUndoStatus
    {
        NotInCasCade,
        InCasCadeRedo,
        InCasCadeUndo
    }
}
