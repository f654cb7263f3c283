namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyView
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>Presents a vocabulary file.</summary>
    public interface IVocabularyPresenter : IQKBEntityPresenter
    {
    }
}
