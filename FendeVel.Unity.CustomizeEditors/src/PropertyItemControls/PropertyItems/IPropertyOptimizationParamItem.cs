using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    /// <summary>The parse optimization settings of a grammar node.</summary>
    public interface IPropertyOptimizationParamItem : ISimpleValuePropertyItem<ParameterOptimization>
    {
    }
}
