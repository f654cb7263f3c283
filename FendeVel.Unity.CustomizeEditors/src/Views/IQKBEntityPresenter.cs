/*
 * View presenter that is handed the active entity through a write-only property.
 */
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.Views
{
    public interface IQKBEntityPresenter : IViewPresenter
    {
        IEntity ActiveItem { set; }
    }
}
