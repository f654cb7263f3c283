/*
 * A visual presenter that exposes the ITable it shows.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Visuals;

namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    public interface IShowTablePresenter : IVisualPresenter
    {
        ITable Table { get; }
    }
}
