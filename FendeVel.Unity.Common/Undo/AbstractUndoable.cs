namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// Base of the changes that can be undone. Derived changes may name their undo and redo entries; nothing
    /// shows those names yet.
    /// </summary>
    public abstract class AbstractUndoable : IUndoable
    {
        protected AbstractUndoable()
        {
        }

        protected AbstractUndoable(string undoText, string redoText)
        {
        }

        public abstract void Undo();

        public abstract void Redo();
    }
}
