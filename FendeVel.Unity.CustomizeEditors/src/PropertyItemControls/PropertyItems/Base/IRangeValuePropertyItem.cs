/*
 * Simple value item of type T with settable Maximum and Minimum bounds.
 */
namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base
{
    public interface IRangeValuePropertyItem<T>:ISimpleValuePropertyItem<T>
    {
        T Maximum { get; set; }
        T Minimum { get; set; }
    }
}
