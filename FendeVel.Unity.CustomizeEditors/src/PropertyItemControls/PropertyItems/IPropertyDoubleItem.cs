using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A decimal property within a range.</summary>
    public interface IPropertyDoubleItem : IRangeValuePropertyItem<double>
    {
    }
}
