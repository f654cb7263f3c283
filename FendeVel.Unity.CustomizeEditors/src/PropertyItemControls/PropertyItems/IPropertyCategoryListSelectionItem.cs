using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>A property chosen from a list of categories.</summary>
    public interface IPropertyCategoryListSelectionItem : IPropertyListSelectionItem<AbbrevDescInfo>
    {
    }
}
