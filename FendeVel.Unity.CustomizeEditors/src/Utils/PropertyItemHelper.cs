/*
 * Maps each property item interface to the view that edits it by registering views in a Unity
 * container under named registrations, each name being the interface's full type name from
 * GetKeyForItem. PropertyItemContainerView resolves IPropertyItemView by the name an item returns
 * as ViewType, so an item gets the view registered here only when its ViewType equals
 * GetKeyForItem of the matching interface. ConfigureContainer must run before views resolve items;
 * otherwise each resolution fails and every item gets a placeholder.
 */
using System;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ActionsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ApplyTypeView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanGroup;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.BooleanView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoriesView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryGenderView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryMultiSelectionView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryTokenView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ConditionsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.DoubleView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.FuzzinessView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntegerView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.IntLimitedView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ListSelectionViews;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.MatchcodeLayoutView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.OptimizationParamView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.PropertyItemGroupsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.SensitivityRangeView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TextView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenCombinationRulesView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenConfigView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingNoSLNTokenCategoryMaxWordsView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenMappingSLNTokenCategoriesView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.TokenSeparatorView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValueDescriptionListView;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.ValutFileView;

namespace FendeVel.Unity.CustomizeEditors.Utils
{
    /// <summary>
    /// Holds only static members and keeps no state between calls.
    /// </summary>
    public class PropertyItemHelper
    {
        /// <summary>
        /// Registers one view type per key with no lifetime manager, so Unity builds a new view on
        /// each resolve; each entry in a container view gets its own instance, which matters
        /// because Clear disposes each one. Registering a key twice replaces the earlier mapping,
        /// so keys must stay distinct.
        /// </summary>
        public static void ConfigureContainer(IUnityContainer container)
        {
            // Each registration follows one pattern: the view class is the target, and the item
            // interface only supplies the name, so the interface type itself is never resolved
            // here.
            container.RegisterType<IPropertyItemView, ActionsView>(
                GetKeyForItem(typeof(IPropertyActionsItem)));

            container.RegisterType<IPropertyItemView, ApplyTypeView>(
                GetKeyForItem(typeof(IPropertyApplyTypeItem)));

            container.RegisterType<IPropertyItemView, BooleanGroupView>(
                GetKeyForItem(typeof(IPropertyBooleanGroupItem)));

            container.RegisterType<IPropertyItemView, BooleanView>(
                GetKeyForItem(typeof(IPropertyBooleanItem)));

            container.RegisterType<IPropertyItemView, CategoriesView>(
                GetKeyForItem(typeof(IPropertyCategoriesItem)));

            container.RegisterType<IPropertyItemView, CategoryGenderView>(
                GetKeyForItem(typeof(IPropertyCategoryGenderItem)));

            container.RegisterType<IPropertyItemView, CategoryMultiSelectionView>(
                GetKeyForItem(typeof(IPropertyCategoryMultiSelectionItem)));

            container.RegisterType<IPropertyItemView, CategoryTokenView>(
                GetKeyForItem(typeof(IPropertyCategoryTokenItem)));

            container.RegisterType<IPropertyItemView, ConditionsView>(
                GetKeyForItem(typeof(IPropertyConditionsItem)));

            // The doubled parentheses around typeof change nothing; the key is the same full name
            // as in the other registrations.
            container.RegisterType<IPropertyItemView, DoubleView>(
                GetKeyForItem((typeof(IPropertyDoubleItem))));

            container.RegisterType<IPropertyItemView, FuzzinessView>(
                GetKeyForItem(typeof(IPropertyFuzzinessItem)));

            container.RegisterType<IPropertyItemView, IntegerView>(
                GetKeyForItem(typeof(IPropertyIntegerItem)));

            container.RegisterType<IPropertyItemView, IntLimitedView>(
                GetKeyForItem(typeof(IPropertyIntLimitedItem)));

            // The three list selection views have separate keys, so an item picks the entity,
            // category or plain string list by the interface name it reports.
            container.RegisterType<IPropertyItemView, EntityListSelectionView>(
                GetKeyForItem(typeof(IPropertyEntityListSelectionItem)));

            container.RegisterType<IPropertyItemView, CategoryListSelectionView>(
                GetKeyForItem(typeof(IPropertyCategoryListSelectionItem)));

            container.RegisterType<IPropertyItemView, StringListSelectionView>(
                GetKeyForItem(typeof(IPropertyStringListSelectionItem)));

            container.RegisterType<IPropertyItemView, MatchcodeLayoutView>(
                GetKeyForItem(typeof(IPropertyMatchcodeLayoutItem)));

            container.RegisterType<IPropertyItemView, OptimizationParamView>(
                GetKeyForItem(typeof(IPropertyOptimizationParamItem)));

            // This key comes from IPropertyItemGroups, the one interface here without the Item
            // suffix, and the item's ViewType must give exactly this name.
            container.RegisterType<IPropertyItemView, PropertyItemGroupsView>(
                GetKeyForItem(typeof(IPropertyItemGroups)));

            container.RegisterType<IPropertyItemView, SensitivityRangeView>(
                GetKeyForItem(typeof(IPropertySensitivityRangeItem)));

            container.RegisterType<IPropertyItemView, TextView>(
                GetKeyForItem(typeof(IPropertyTextItem)));

            container.RegisterType<IPropertyItemView, TokenCombinationRulesView>(
                GetKeyForItem(typeof(IPropertyTokenCombinationRulesItem)));

            container.RegisterType<IPropertyItemView, TokenConfigView>(
                GetKeyForItem(typeof(IPropertyTokenConfigItem)));

            // The two token mapping views are keyed by distinct interfaces, and a ViewType must
            // match these full names character for character.
            container.RegisterType<IPropertyItemView, TokenMappingNoSLNTokenCategoryMaxWordsView>(
                GetKeyForItem(typeof(IPropertyTokenMappingNoSLNTokenCategoryMaxWordsItem)));

            container.RegisterType<IPropertyItemView, TokenMappingSLNTokenCategoriesView>(
                GetKeyForItem(typeof(IPropertyTokenMappingSLNTokenCategorysItem)));

            container.RegisterType<IPropertyItemView, TokenSeparatorView>(
                GetKeyForItem(typeof(IPropertyTokenSeparatorItem)));

            container.RegisterType<IPropertyItemView, ValueDescriptionListView>(
                GetKeyForItem(typeof(IPropertyValueDescriptionListItem)));

            // Adding a view means importing its namespace, registering it here under its item
            // interface's key, and having the item return that key as ViewType.
            container.RegisterType<IPropertyItemView, VaultFileItemView>(
                GetKeyForItem(typeof(IPropertyVaultFileItem)));
        }

        /// <summary>
        /// Type.ToString gives the full name with namespace, for example
        /// "FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems.IPropertyTextItem",
        /// so items must report this exact string as their view key.
        /// </summary>
        public static string GetKeyForItem(Type type)
        {
            // For a generic type ToString adds the arity and arguments, as in
            // System.Collections.Generic.List`1[System.String], and a nested type is joined with a
            // plus sign, so such keys differ from the C# spelling.
            return type.ToString();
        }
    }
}
