/*
 * Labelled property item that carries one settable Value of type T.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    public interface ISimpleValuePropertyItem<T> : ILabelPropertyItem
    {
        T Value { get; set; }
    }
}
