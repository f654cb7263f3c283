namespace FendeVel.Unity.Common.Undo
{
    /// <summary>
    /// A change that can be taken back (Undo) and made again (Redo).
    /// </summary>
    public interface IUndoable
    {
        void Undo();

        void Redo();
    }
}
