/*
 * Range value item whose value and bounds are uint, plus a settable IsLimited flag.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyIntLimitedItem : IRangeValuePropertyItem<uint>
    {

        bool IsLimited { get; set; }
    }
}
