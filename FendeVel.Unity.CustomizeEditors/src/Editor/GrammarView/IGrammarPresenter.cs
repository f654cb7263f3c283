namespace FendeVel.Unity.CustomizeEditors.Editor.GrammarView
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>Presents a grammar file.</summary>
    public interface IGrammarPresenter : IQKBEntityPresenter
    {
    }
}
