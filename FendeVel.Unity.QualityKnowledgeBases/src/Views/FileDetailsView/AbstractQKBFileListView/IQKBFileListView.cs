namespace FendeVel.Unity.QualityKnowledgeBases.Views.FileDetailsView.AbstractQKBFileListView
{
    /// <summary>
    /// The grid view that lists the library files of one kind.
    /// </summary>
    public interface IQKBFileListView : IQKBDetailSubView
    {
    }
}
