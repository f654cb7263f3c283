/*
 * Adds a read-only Label string to IPropertyItem; many of the item contracts here build on it.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    public interface ILabelPropertyItem : IPropertyItem
    {
        string Label { get; }

    }
}
