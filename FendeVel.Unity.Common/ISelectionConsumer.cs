using System.Collections.Generic;

namespace FendeVel.Unity.Common
{
    /// <summary>
    /// Follows a selection (a command set enabling its commands for the selected items) while it is active.
    /// </summary>
    public interface ISelectionConsumer<T>
    {
        List<T> SelectedItems { set; }

        bool IsActive { set; }
    }
}
