namespace FendeVel.Unity.CustomizeEditors.Editor.RegexLibraryView
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>Presents a regex library file.</summary>
    public interface IRegexLibraryPresenter : IQKBEntityPresenter
    {
    }
}
