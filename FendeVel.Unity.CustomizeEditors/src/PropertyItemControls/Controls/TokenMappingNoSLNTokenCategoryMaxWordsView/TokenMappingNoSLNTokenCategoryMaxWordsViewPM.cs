/*
 * Concrete list presentation model whose model entries pair a category info with a maximum-words
 * string. It converts between these pairs and rows that hold a category index into Categories. It
 * also exposes the pattern the view uses to filter typed word limits.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ChildViews;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.PropertyItemPresentationModels;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingNoSLNTokenCategoryMaxWordsView
{
    public class TokenMappingNoSLNTokenCategoryMaxWordsViewPM: TokenMappingViewPM<IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem, NoSolutionMapping,
                                                               KeyValuePair<AbbrevDescInfo, string>, CategoryMaxWordItemPM>
    {
        public string MaxWordRestrict { get; private set; }

        public TokenMappingNoSLNTokenCategoryMaxWordsViewPM(IUnityContainer container): base(container)
        {
        }

        protected override CategoryMaxWordItemPM CreateItemPM(KeyValuePair<AbbrevDescInfo, string> itemModel)
        {
            CategoryMaxWordItemPM itemPM = new CategoryMaxWordItemPM();
            // IndexOf gives -1 for a category that is not found in Categories.
            itemPM.Category = Categories.IndexOf(itemModel.Key);
            itemPM.MaxWord = itemModel.Value;

            return itemPM;
        }

        protected override KeyValuePair<AbbrevDescInfo, string> CreateItem(CategoryMaxWordItemPM pm)
        {
            // pm.Category must be a valid index into Categories when a row is turned back into a
            // model.
            KeyValuePair<AbbrevDescInfo, string> itemModel = new KeyValuePair<AbbrevDescInfo, string>(Categories[pm.Category], pm.MaxWord);

            return itemModel;
        }

        protected override void UpdateItemPM(CategoryMaxWordItemPM pm, KeyValuePair<AbbrevDescInfo, string> itemModel)
        {
            // The row is updated in place rather than replaced, as the base class expects for
            // Replace events.
            pm.Category = Categories.IndexOf(itemModel.Key);
            pm.MaxWord = itemModel.Value;
        }

        protected override void InitPropertyItem()
        {
            base.InitPropertyItem();
            // This is copied after the base initialization, and with its private setter only this
            // class assigns it.
            this.MaxWordRestrict = item.MaxWordRestrict;
        }
    }
}
