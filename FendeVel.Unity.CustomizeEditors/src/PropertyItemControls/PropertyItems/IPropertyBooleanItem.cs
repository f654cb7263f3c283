using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A yes/no property of a node, which may ask for confirmation before it is applied.</summary>
    public interface IPropertyBooleanItem : ISimpleValuePropertyItem<bool>, INeedConfirmPropertyItem
    {
    }
}
