/*
 * Base change-notifying property item with a name, a view-type string, settable item and container
 * editable flags, and a RefireChanged method.
 */
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls
{
    public interface IPropertyItem:INotifyPropertyChanged
    {
        string Name { get; }
        string ViewType { get; }
        bool IsEditable { get; set; }
        bool IsContainerEditable { get; set; }
        void RefireChanged();
    }
}
