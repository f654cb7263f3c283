namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// Base of the changes that can be undone, with the texts their undo and redo entries show.
    /// </summary>
    public abstract class AbstractUndoable : IUndoable
    {
        protected AbstractUndoable()
            : this("Undo", "Redo")
        {
        }

        protected AbstractUndoable(string undoText, string redoText)
        {
            UndoText = undoText;
            RedoText = redoText;
        }

        public string UndoText { get; protected set; }

        public string RedoText { get; protected set; }

        public abstract void Undo();

        public abstract void Redo();
    }
}
