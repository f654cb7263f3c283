namespace FendeVel.Unity.Common.PresentationModels.Tree
{
    /// <summary>
    /// Checks and carries out the renaming of a tree node in place: a quick check while typing, a full check
    /// before committing, then the rename itself.
    /// </summary>
    public interface IRenameHandler
    {
        bool IsNameValidSimple(object objectToRename, string newName, out string reasonInvalid);

        bool IsNameValidComplex(object objectToRename, string newName, out string reasonInvalid);

        bool Rename(object objectToRename, string newName, out string reasonFailed);
    }
}
