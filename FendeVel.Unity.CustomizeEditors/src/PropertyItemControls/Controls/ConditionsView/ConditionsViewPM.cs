/*
 * Presentation model for a conditions list that converts between ConditionInfo models and
 * ConditionInfoItemPM rows for the generic list-editor base. Rows hold indexes into the item's
 * token and category lists, so conversions look up by value in one direction and by position in
 * the other.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CommonPresentationModel;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ConditionsView
{
    public class ConditionsViewPM : ListEditorViewPMBase<IPropertyConditionsItem, ConditionInfo, ConditionInfoItemPM>
    {
        /// <summary>
        /// Null when no item is set; Categories below behaves the same way.
        /// </summary>
        public IList<string> Tokens
        {
            get
            {
                if (item != null)
                {
                    return item.TokenList;
                }
                
                return null;
            }
        }

        public IList<AbbrevDescInfo> Categories
        {
            get
            {
                if (item != null)
                {
                    return item.CategoryList;
                }

                return null;
            }
        }
        
        public ConditionsViewPM(IUnityContainer container)
            : base(container)
        {
            
        }

        protected override ConditionInfoItemPM CreateItemPM(ConditionInfo itemModel)
        {
            // Category is found by matching abbreviation, and First throws if none matches. Token
            // uses IndexOf, so an unknown token gives -1 and the row reports that the token cannot
            // be empty. Example: Tokens ["A","B"] and token "B" give Token 1.
            return new ConditionInfoItemPM()
            {
                Category = Categories.IndexOf(Categories.First(item => item.Abbreviation == itemModel.Abbr)),
                Likelihood = itemModel.Likelihood,
                Token = Tokens.IndexOf(itemModel.Token),
                IsChecked = itemModel.Negate
            };
        }

        protected override ConditionInfo CreateItem(ConditionInfoItemPM pm)
        {
            // Inverse of CreateItemPM: Token and Category must be valid indexes here, because -1
            // is out of range for the list indexer.
            return new ConditionInfo(Tokens[pm.Token],
                Categories[pm.Category].Abbreviation,
                Categories[pm.Category].Description,
                pm.Likelihood,
                pm.IsChecked);
        }

        protected override void UpdateItemPM(ConditionInfoItemPM pm, ConditionInfo itemModel)
        {
            // Same mapping as CreateItemPM, applied to an existing row in place.
            pm.Category = Categories.IndexOf(Categories.First(item => item.Abbreviation == itemModel.Abbr));
            pm.Likelihood = itemModel.Likelihood;
            pm.Token = Tokens.IndexOf(itemModel.Token);
            pm.IsChecked = itemModel.Negate;
        }
    }
}
