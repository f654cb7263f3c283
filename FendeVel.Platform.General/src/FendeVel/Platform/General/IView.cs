/*
 * Contract for a view that exposes a settable reference to its presenter-typed model.
 */
namespace FendeVel.Platform.General
{
    public interface IView<TPresenter>
    {
        TPresenter Model { get; set; }
    }
}
