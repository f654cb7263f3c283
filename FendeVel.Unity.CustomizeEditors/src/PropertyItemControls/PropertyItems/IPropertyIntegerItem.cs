using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A whole-number property within a range, which may ask for confirmation before it is applied.</summary>
    public interface IPropertyIntegerItem : IRangeValuePropertyItem<int>, INeedConfirmPropertyItem
    {
    }
}
