/*
 * Wraps a ParameterOptimization as a property item with the fixed label "Optimization Param" and
 * hands the IPropertyOptimizationParamItem type to SimpleValuePropertyItemBase, which supplies all
 * of its behaviour.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyOptimizationParamItem : SimpleValuePropertyItemBase<ParameterOptimization>, IPropertyOptimizationParamItem
    {
        public PropertyOptimizationParamItem(ParameterOptimization value) : base("Optimization Param", value, typeof(IPropertyOptimizationParamItem))
        {
        }
    }
}
