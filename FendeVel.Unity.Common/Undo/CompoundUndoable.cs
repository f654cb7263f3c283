using System.Collections.Generic;

namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// Several changes undone and redone as one step: undo takes them back last first, redo makes them again in
    /// their order. Added to an undo manager, it stays open and collects the changes added after it until
    /// <see cref="End"/>.
    /// </summary>
    public class CompoundUndoable : AbstractUndoable
    {
        private readonly List<IUndoable> undoables = new List<IUndoable>();

        public CompoundUndoable(string undoText, string redoText)
            : base(undoText, redoText)
        {
            IsOpen = true;
        }

        /// <summary>True until End: the undo manager adds new changes to it.</summary>
        public bool IsOpen { get; private set; }

        public int Count
        {
            get { return undoables.Count; }
        }

        public void AddUndoable(IUndoable undoable)
        {
            var open = undoables.Count > 0 ? undoables[undoables.Count - 1] as CompoundUndoable : null;
            if (open != null && open.IsOpen) open.AddUndoable(undoable);
            else undoables.Add(undoable);
        }

        public void End()
        {
            var open = undoables.Count > 0 ? undoables[undoables.Count - 1] as CompoundUndoable : null;
            if (open != null && open.IsOpen) open.End();
            else IsOpen = false;
        }

        public override void Undo()
        {
            for (int i = undoables.Count - 1; i >= 0; i--) undoables[i].Undo();
        }

        public override void Redo()
        {
            foreach (IUndoable undoable in undoables) undoable.Redo();
        }
    }
}
