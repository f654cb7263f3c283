/*
 * List item of IParameterEntity values with a confirm prompt, maximum lengths for value and
 * description, a settable default index and a uniqueness error message for values.
 */
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyValueDescriptionListItem : IPropertyListItem<IParameterEntity>, INeedConfirmPropertyItem
    {
        int ValueMaxLength { get; }
        int DescriptionMaxLength { get; }
        int DefaultIndex { get; set; }
        string ValidationUniquenessErrorMSGForEntityValue { get; }
    }
}
