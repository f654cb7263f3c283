/*
 * A list property item of AbbrevDescInfo/string pairs, with a label, a replaceable category list
 * and a fixed token list. Each assignment to CategoryList raises CategoryList, including the
 * assignment made in the constructor. FireItems lets code in the same assembly raise an Items
 * notice.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.Base;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems
{
    public class PropertyCategoryTokenItem : PropertyListItemWithHandlerBase<KeyValuePair<AbbrevDescInfo, string>>, 
                                             IPropertyCategoryTokenItem
    {
        private IList<AbbrevDescInfo> categoryList;
        public PropertyCategoryTokenItem(string label, IList<KeyValuePair<AbbrevDescInfo, string>> list, IList<AbbrevDescInfo> categoryList, IList<string> tokenList, NotifyCollectionChangedEventHandler handler)
            : base(list, handler, typeof(IPropertyCategoryTokenItem))
        {
            this.Label              = label;
            this.CategoryList       = categoryList;
            this.TokenList          = tokenList;
        }

        public IList<AbbrevDescInfo> CategoryList
        {
            get
            {
                return this.categoryList;
            }
            set
            {
                this.categoryList = value;
                FirePropertyChanged("CategoryList");
            }
        }
        public IList<string> TokenList { get; private set; }

        /// <summary>
        /// Raises Items without changing anything, so listeners re-read the list after its entries
        /// were edited in place.
        /// </summary>
        internal void FireItems() 
        {
            FirePropertyChanged("Items");
        }
    }
}
