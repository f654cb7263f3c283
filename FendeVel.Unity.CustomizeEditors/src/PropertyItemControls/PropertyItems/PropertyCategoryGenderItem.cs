/*
 * A list property item whose entries pair two AbbrevDescInfo values. It keeps a caller-supplied
 * label, a category list and a gender list, and passes the change handler to the base class.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyCategoryGenderItem : PropertyListItemWithHandlerBase<KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>>, 
                                              IPropertyCategoryGenderItem
    {
        public PropertyCategoryGenderItem(string label, IList<KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>> list, IList<AbbrevDescInfo> categoryList, IList<AbbrevDescInfo> genderList, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyCategoryGenderItem))
        {
            this.Label          = label;
            this.CategoryList   = categoryList;
            this.GenderList     = genderList;
            // Only reordering is switched off. CanAddRemove is not set, so whether entries can be
            // added or removed depends on the base class.
            this.CanAdjustOrder = false;
        }

        public IList<AbbrevDescInfo> CategoryList { get; private set; }
        public IList<AbbrevDescInfo> GenderList { get; private set; }
    }
}
