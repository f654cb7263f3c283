/*
 * List item of ConditionInfo entries that also exposes read-only TokenList strings and a
 * CategoryList of AbbrevDescInfo values.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyConditionsItem : IPropertyListItem<ConditionInfo>, ILabelPropertyItem
    {
        IList<string> TokenList { get; }
        IList<AbbrevDescInfo> CategoryList { get; }
    }
}
