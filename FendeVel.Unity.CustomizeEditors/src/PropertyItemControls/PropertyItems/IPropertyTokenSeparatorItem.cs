/*
 * List item of string-keyed SeparatorInfoInfo entries, with a read-only SeparatorMaxLength limit.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyTokenSeparatorItem : IPropertyListItem<KeyValuePair<string,SeparatorInfoInfo>>, ILabelPropertyItem
    {
        int SeparatorMaxLength { get; }
    }
}
