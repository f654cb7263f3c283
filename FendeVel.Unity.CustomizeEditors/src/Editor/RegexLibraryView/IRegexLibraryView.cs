namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryView
{
    /// <summary>The view of a RegexLibrary file shown in its editor's region.</summary>
    public interface IRegexLibraryView
    {
    }
}
