namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableEditor
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>The chop-table editor's shell view, which hosts the chop-table view in its region.</summary>
    public interface IChopTableEditorView : IEditorView
    {
    }
}
