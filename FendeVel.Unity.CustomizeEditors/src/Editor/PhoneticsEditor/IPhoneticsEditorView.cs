namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The phonetics editor's shell view, which hosts the phonetics view in its region.</summary>
    public interface IPhoneticsEditorView : IEditorView
    {
    }
}
