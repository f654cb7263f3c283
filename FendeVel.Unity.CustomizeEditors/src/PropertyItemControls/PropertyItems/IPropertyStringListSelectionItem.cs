using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A property chosen from a list of texts.</summary>
    public interface IPropertyStringListSelectionItem : IPropertyListSelectionItem<string>
    {
    }
}
