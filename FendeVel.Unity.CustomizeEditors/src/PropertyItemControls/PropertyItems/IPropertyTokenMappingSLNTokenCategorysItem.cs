using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>The categories mapped to each token when a parse solution is found.</summary>
    public interface IPropertyTokenMappingSLNTokenCategorysItem : IPropertyTokenMappingItem<SolutionMapping, AbbrevDescInfo>
    {
    }
}
