namespace FendeVel.Unity.Common.View
{
    /// <summary>
    /// A navigation item that has a presenter of its details: the studio shows its view when the item is selected.
    /// </summary>
    public interface IViewPresenterProvider
    {
        IViewPresenter ViewPresenter { get; }
    }
}
