namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView
{
    /// <summary>The view of a Phonetics file shown in its editor's region.</summary>
    public interface IPhoneticsView
    {
    }
}
