/*
 * A list property item of ConditionInfo entries, stored with a label, a token list and a category
 * list. Entries can be added and removed but not reordered, and collection changes go to the
 * handler given to the base class.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyConditionsItem : PropertyListItemWithHandlerBase<ConditionInfo>, IPropertyConditionsItem
    {
        /// <summary>
        /// tokenList comes before categoryList here, the reverse of the argument order in
        /// PropertyCategoryTokenItem.
        /// </summary>
        public PropertyConditionsItem(string label, IList<ConditionInfo> list, IList<string> tokenList, IList<AbbrevDescInfo> categoryList, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyConditionsItem))
        {
            this.Label              = label;
            this.CategoryList       = categoryList;
            this.TokenList          = tokenList;
            this.CanAddRemove       = true;
            this.CanAdjustOrder     = false;
        }

        public IList<string> TokenList { get; private set; }
        public IList<AbbrevDescInfo> CategoryList { get; private set; }
    }
}
