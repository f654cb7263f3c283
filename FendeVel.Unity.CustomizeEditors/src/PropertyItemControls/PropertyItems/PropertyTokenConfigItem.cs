/*
 * A labelled list property item of string/bool pairs whose entries cannot be added or removed.
 * Reordering is left as the base class sets it, and collection changes go to the given handler.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyTokenConfigItem : PropertyListItemWithHandlerBase<KeyValuePair<string,bool>>, IPropertyTokenConfigItem
    {
        public PropertyTokenConfigItem(string label, IList<KeyValuePair<string, bool>> list, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyTokenConfigItem))
        {
            this.Label = label;
            this.CanAddRemove = false;
        }
    }
}
