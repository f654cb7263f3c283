using System.Collections;

namespace FendeVel.Unity.Common
{
    /// <summary>
    /// A view whose selected items others follow.
    /// </summary>
    public interface ISelectionProvider
    {
        event SelectionEventHandler SelectionChanged;

        IList SelectedItems { get; set; }
    }
}
