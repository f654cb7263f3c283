namespace FendeVel.Unity.CustomizeEditors.Editor.VocabularyView
{
    /// <summary>The view of a Vocabulary file shown in its editor's region.</summary>
    public interface IVocabularyView
    {
    }
}
