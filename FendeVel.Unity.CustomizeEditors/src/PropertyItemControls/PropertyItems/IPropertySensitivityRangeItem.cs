/*
 * Labelled item that holds a sensitivity range as settable integer MinValue and MaxValue bounds.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertySensitivityRangeItem:ILabelPropertyItem
    {
        int MaxValue { get; set; }
        int MinValue { get; set; }
    }
}
