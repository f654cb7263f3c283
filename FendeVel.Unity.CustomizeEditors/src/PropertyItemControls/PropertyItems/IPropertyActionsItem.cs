/*
 * List item of string key/value pairs that also exposes a read-only TokenList of strings.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public interface IPropertyActionsItem : IPropertyListItem<KeyValuePair<string, string>>, ILabelPropertyItem
    {
        IList<string> TokenList { get; }
    }
}
