/*
 * List item whose entries pair an AbbrevDescInfo with a string, plus a read-only CategoryList of
 * AbbrevDescInfo and a read-only TokenList of strings.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;
using FendeVel.Unity.CustomizeEditors.Objects;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyCategoryTokenItem : IPropertyListItem<KeyValuePair<AbbrevDescInfo, string>>, ILabelPropertyItem
    {
        IList<AbbrevDescInfo> CategoryList { get; }
        IList<string> TokenList { get; }
    }
}
