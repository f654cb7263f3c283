using System.Windows;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>
    /// A details tab that may hide itself and asks to stay the selected tab when the entity
    /// changes.
    /// </summary>
    public interface IEntityDetailsTabPresenter2 : IEntityDetailsTabPresenter
    {
        Visibility Visibility { get; }

        bool RememberSelectedTab { get; }
    }
}
