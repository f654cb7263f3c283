using System.Collections.Generic;
using System.Windows.Controls;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Views
{
    /// <summary>The menu that adds the selected entities to a collection: as a menu item and as a button.</summary>
    public interface ICollectionContextMenuPresenter
    {
        MenuItem View { get; }
        object Button { get; }
        IList<IEntity> SelectedEntities { get; set; }
    }
}
