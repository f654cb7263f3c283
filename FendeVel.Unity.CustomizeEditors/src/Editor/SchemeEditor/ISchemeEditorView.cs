namespace FendeVel.Unity.CustomizeEditors.Editor.SchemeEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The scheme editor's shell view, which hosts the scheme view in its region.</summary>
    public interface ISchemeEditorView : IEditorView
    {
    }
}
