/*
 * Converts between category/gender pairs on the item and row models that hold positions into the
 * item's category and gender lists. CreateItemPM and UpdateItemPM turn values into positions with
 * IndexOf, and CreateItem turns positions back into values.
 */
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryGenderView
{
    /// <summary>
    /// Presentation model of GridEditorGenderItemView.
    /// </summary>
    public class CategoryGenderViewPM :
        ListEditorViewPMBase
        <
            IPropertyCategoryGenderItem,
            KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>,
            CategoryGenderItemPM
        >
    {
        /// <summary>
        /// Both lists are null until an item is set.
        /// </summary>
        public IList<AbbrevDescInfo> Categories { get { return item != null ? item.CategoryList : null; } }
        public IList<AbbrevDescInfo> Genders { get { return item != null ? item.GenderList : null; } }

        /// <summary>
        /// Initialize the CategoryGenderViewPM with container.
        /// </summary>
        /// <param name="container"></param>
        public CategoryGenderViewPM(IUnityContainer container)
            : base(container)
        {
        }


        protected override CategoryGenderItemPM CreateItemPM(KeyValuePair<AbbrevDescInfo, AbbrevDescInfo> itemModel)
        {
            // Example: categories [X, Y] and genders [M, F] turn the pair (Y, F) into row (1, 1);
            // a gender missing from the list gives -1, which the row reports as empty.
            return new CategoryGenderItemPM(Categories.IndexOf(itemModel.Key), Genders.IndexOf(itemModel.Value));
        }

        protected override KeyValuePair<AbbrevDescInfo, AbbrevDescInfo> CreateItem(CategoryGenderItemPM pm)
        {
            // Indexes the lists directly, so both positions must be valid.
            return new KeyValuePair<AbbrevDescInfo, AbbrevDescInfo>(Categories[pm.Category], Genders[pm.Gender]);
        }

        protected override void UpdateItemPM(CategoryGenderItemPM pm, KeyValuePair<AbbrevDescInfo, AbbrevDescInfo> itemModel)
        {
            pm.Category = Categories.IndexOf(itemModel.Key);
            pm.Gender = Genders.IndexOf(itemModel.Value);
        }
    }
}
