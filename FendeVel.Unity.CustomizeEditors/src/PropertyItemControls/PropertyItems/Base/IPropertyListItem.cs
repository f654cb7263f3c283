/*
 * Labelled item exposing an observable collection of T, plus flags for adding or removing items
 * and for reordering them.
 */
using System.Collections.ObjectModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    public interface IPropertyListItem<T>:ILabelPropertyItem
    {
        ObservableCollection<T> Items { get; }
        bool CanAddRemove { get; }
        bool CanAdjustOrder { get; }
    }
}
