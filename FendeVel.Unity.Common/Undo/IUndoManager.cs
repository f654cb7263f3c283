using System.ComponentModel;
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// Keeps the changes of an editor so they can be undone and redone in order. While a change is being undone
    /// or redone the manager is disabled, so the edits it makes are not recorded again.
    /// </summary>
    public interface IUndoManager : INotifyPropertyChanged
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        /// <summary>False while an undo or redo runs.</summary>
        bool IsEnabled { get; }

        AgentCommand2 UndoCommand { get; }

        AgentCommand2 RedoCommand { get; }

        /// <summary>Records a change already made; it becomes the next to undo and the redo list is cleared.</summary>
        void AddUndoable(IUndoable undoable);

        void Undo();

        void Redo();

        /// <summary>Forgets every recorded change.</summary>
        void Clear();
    }
}
