/*
 * Extends the string list selection item with a read-only SelectedIndexInBF index.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyCaseTypeListSelectionItem:IPropertyStringListSelectionItem
    {
        int SelectedIndexInBF { get; }
    }
}
