/*
 * A property item for a fixed list of string key/value pairs, holding a label and a token list.
 * Entries cannot be added, removed or reordered. The change handler is passed on to the base
 * class.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyActionsItem : PropertyListItemWithHandlerBase<KeyValuePair<string, string>>, IPropertyActionsItem
    {
        public PropertyActionsItem(string label, IList<KeyValuePair<string, string>> list, IList<string> tokenList, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyActionsItem))
        {
            this.Label      = label;
            this.TokenList  = tokenList;
            // Both flags are assigned after the base constructor has run, so they replace whatever
            // values the base set.
            this.CanAddRemove       = false;
            this.CanAdjustOrder     = false;
        }

        public IList<string> TokenList { get; private set; }
        public string Label { get; private set; }

    }
}
