using System;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.AbstractDialog;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>Browses the repositories to open an object or select a location.</summary>
    public interface IEntitiesDialogPresenter : IAbstractDialogPresenter
    {
        EntitiesDialogMode Mode { get; set; }
        string Type { get; set; }
        Func<PathURL, bool> EntitiesFilter { get; set; }
        IRepositoryEntity Folder { get; }
        string Name { get; set; }
        PathURL Path { get; }
    }
}
