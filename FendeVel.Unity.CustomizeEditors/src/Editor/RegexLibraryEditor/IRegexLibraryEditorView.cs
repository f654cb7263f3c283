namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The regex library editor's shell view, which hosts the regex library view in its region.</summary>
    public interface IRegexLibraryEditorView : IEditorView
    {
    }
}
