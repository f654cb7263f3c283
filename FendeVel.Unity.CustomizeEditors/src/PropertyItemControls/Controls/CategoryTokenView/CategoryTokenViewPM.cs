/*
 * Converts between category/token pairs on the item and row models holding positions into the
 * item's category and token lists. It also listens to the item and re-raises its CategoryList
 * change as a Categories change, so views bound to Categories pick up a new list. The handler
 * moves with the item in PreSetItem and InitPropertyItem and is removed on Dispose.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.Common.PresentationControls;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryTokenView
{
    public class CategoryTokenViewPM : ListEditorViewPMBase<IPropertyCategoryTokenItem, KeyValuePair<AbbrevDescInfo, string>, CategoryTokenItemPM>
    {
        public IList<AbbrevDescInfo> Categories { get { return item != null ? item.CategoryList : null; } }
        public IList<string> Tokens { get { return item != null ? item.TokenList : null; } }

        public CategoryTokenViewPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override void PreSetItem()
        {
            base.PreSetItem();
            // Detaches from the outgoing item before it is replaced.
            if (item != null)
            {
                item.PropertyChanged -= OnCategoryChanged;
            }
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            item.PropertyChanged += OnCategoryChanged;
        }

        private void OnCategoryChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other item properties are ignored.
            if (e.PropertyName == "CategoryList")
            {
                FirePropertyChanged("Categories");
            }
        }

        public override void Dispose()
        {
            if (item != null)
            {
                item.PropertyChanged -= OnCategoryChanged;
            }
            base.Dispose();
        }

        protected override CategoryTokenItemPM CreateItemPM(KeyValuePair<AbbrevDescInfo, string> itemModel)
        {
            // Example: categories [X, Y] and tokens [t1, t2] turn the pair (X, t2) into row (0,
            // 1); values missing from a list give -1.
            return new CategoryTokenItemPM(Categories.IndexOf(itemModel.Key), Tokens.IndexOf(itemModel.Value));
        }

        protected override KeyValuePair<AbbrevDescInfo, string> CreateItem(CategoryTokenItemPM pm)
        {
            // Indexes both lists directly, so the row positions must be valid.
            return new KeyValuePair<AbbrevDescInfo, string>(Categories[pm.Category], Tokens[pm.Token]);
        }

        protected override void UpdateItemPM(CategoryTokenItemPM pm, KeyValuePair<AbbrevDescInfo, string> itemModel)
        {
            pm.Category = Categories.IndexOf(itemModel.Key);
            pm.Token = Tokens.IndexOf(itemModel.Value);
        }
    }
}
