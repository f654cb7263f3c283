/*
 * Converts between the item's category/likelihood pairs and grid row models, storing each row's
 * category as a position in the item's category list.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoriesView
{
    /// <summary>
    /// Presentation model for CategoriesView.
    /// </summary>
    public class CategoriesViewPM
        : ListEditorViewPMBase<IPropertyCategoriesItem, CategoryLikelihood, CategoryLikeliHoodItemPM>
    {

        /// <summary>
        /// Null until an item is set; the conversions below need it to be non-null.
        /// </summary>
        public IList<AbbrevDescInfo> Categories { get { return item != null ? item.CategoryList : null; } }

        public CategoriesViewPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override CategoryLikeliHoodItemPM CreateItemPM(CategoryLikelihood itemModel)
        {
            // A category not in the list maps to -1. Example: with list [A, B, C], category B
            // gives row Category 1.
            return new CategoryLikeliHoodItemPM
            {
                Category = Categories.IndexOf(itemModel.Category),
                Likelihood = itemModel.Likelihood,
            };
        }

        protected override CategoryLikelihood CreateItem(CategoryLikeliHoodItemPM pm)
        {
            // Inverse of CreateItemPM: row Category 1 with list [A, B, C] yields B again.
            return new CategoryLikelihood(Categories[pm.Category], pm.Likelihood);
        }

        protected override void UpdateItemPM(CategoryLikeliHoodItemPM pm, CategoryLikelihood itemModel)
        {
            pm.Category = Categories.IndexOf(itemModel.Category);
            pm.Likelihood = itemModel.Likelihood;
        }
    }
}
