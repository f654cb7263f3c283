namespace FendeVel.Unity.Common.View
{
    /// <summary>
    /// A presenter with a view the studio can show (in its details pane, a tab, a dialog).
    /// </summary>
    public interface IViewPresenter
    {
        object View { get; }
    }
}
