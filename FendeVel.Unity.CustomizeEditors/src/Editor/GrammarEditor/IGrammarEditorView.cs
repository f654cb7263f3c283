namespace FendeVel.Unity.CustomizeEditors.Editor.GrammarEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The grammar editor's shell view, which hosts the grammar view in its region.</summary>
    public interface IGrammarEditorView : IEditorView
    {
    }
}
