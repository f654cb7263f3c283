namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The vocabulary editor's shell view, which hosts the vocabulary view in its region.</summary>
    public interface IVocabularyEditorView : IEditorView
    {
    }
}
