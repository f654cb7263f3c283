/*
 * Labelled item with a settable IsElement flag and read-only SubText and FullText strings.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyApplyTypeItem : ILabelPropertyItem
    {
        bool IsElement { get; set; }
        string SubText { get; }
        string FullText { get; }
    }
}
