namespace FendeVel.Unity.CustomizeEditors.Editor.ChopTableView
{
    using FendeVel.Unity.Common.Editor;
    using FendeVel.Unity.CustomizeEditors.Views;

    /// <summary>Presents a chop-table file.</summary>
    public interface IChopTablePresenter : IQKBEntityPresenter
    {
    }
}
