/*
 * Contract for the document-level compound commands (undo, redo, save, save as, reload, refresh,
 * dock). It also declares methods that add or remove a command's key binding on a given editor
 * view.
 */
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Editor;

namespace FendeVel.Unity.CustomizeEditors.Commands
{
    public interface ICustomizeCommands
    {
        CompoundCommand Undo { get; }
        CompoundCommand Redo { get; }
        CompoundCommand Save { get; }
        CompoundCommand SaveAs { get; }
        CompoundCommand ReloadQKB { get; }
        CompoundCommand Refresh { get; }
        CompoundCommand Dock { get; }
        void AddKeyBinding(IEditorView EditorView, CompoundCommand compoundCommand);
        void RemoveKeyBinding(IEditorView EditorView, CompoundCommand compoundCommand);
    }
}
