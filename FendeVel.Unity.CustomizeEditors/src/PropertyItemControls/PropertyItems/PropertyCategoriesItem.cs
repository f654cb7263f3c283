/*
 * A list property item of CategoryLikelihood entries, kept with a CategoryList of AbbrevDescInfo
 * values. Entries can be added and removed but not reordered, and collection changes go to the
 * handler passed to the base class.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyCategoriesItem : PropertyListItemWithHandlerBase<CategoryLikelihood>,
                                          IPropertyCategoriesItem
    {
        public PropertyCategoriesItem(IList<CategoryLikelihood> list,
                                      IList<AbbrevDescInfo> categoryList,
                                      NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyCategoriesItem))
        {
            // The label is fixed here, unlike the sibling items, which take it as a constructor
            // argument.
            this.Label              = "_Categories:";
            this.CategoryList       = categoryList;
            this.CanAddRemove       = true;
            this.CanAdjustOrder     = false;
        }

        public IList<AbbrevDescInfo> CategoryList { get; private set; }
    }
}
