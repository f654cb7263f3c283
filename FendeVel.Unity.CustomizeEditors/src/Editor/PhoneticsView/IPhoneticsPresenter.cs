namespace FendeVel.Unity.CustomizeEditors.Editor.PhoneticsView
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>Presents a phonetics file.</summary>
    public interface IPhoneticsPresenter : IQKBEntityPresenter
    {
    }
}
