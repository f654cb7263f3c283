/*
 * Presentation model for a vocabulary library node. It adds a stop-if-match flag and, only when
 * the node reports CanBeFuzzy, a fuzzy lookup group whose children are a category multi-selection
 * and an integer threshold. Every edit passes ValidateChanges and then SaveAll, which gathers the
 * panel values and writes them with one node.Set call. Toggling fuzzy lookup, or updating the
 * library while it is on, first rebuilds the category list from the selected vault, so the
 * selection matches that vault's categories.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Properties;
using System.Collections.Specialized;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeLibVocabPM : AbstractNodeLibVocabPM<DefNodeLibVocab>
    {
        /// <summary>
        /// Can be a fuzzy lookup node or not.
        /// </summary>
        private bool IsCanBeFussy
        {
            // This asks the node on every access instead of keeping a stored value.
            get { return node.CanBeFuzzy(); }
        }

        //Property item for 'stop if match flag'.
        IPropertyBooleanItem propertyIsStopItem;

        //Property item for 'fuzzy enabled flag and cats and threshold'.
        IPropertyBooleanGroupItem propertyIsFuzzyItem;
        /// <summary>
        /// This item, propertyIntegerThresholdItem and propertyIsFuzzyItem stay null when
        /// IsCanBeFussy is false at init. Every read of them is either guarded by IsCanBeFussy or
        /// reachable only from the fuzzy item's handler.
        /// </summary>
        PropertyCategoryMultiSelectionItem propertyCategoryMultiSelectionItem;
        PropertyIntegerItem propertyIntegerThresholdItem;

        public NodeLibVocabPM(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Order is very important.
        /// </summary>
        protected override void InitPropertyItems()
        {
            //The basic info group on panel.
            base.InitPropertyItems();

            propertyIsStopItem = new PropertyBooleanItem(Resources.DefinitionNodeLibVocabStopIfMatchLabel, node.GetStopFlag());
            propertyIsStopItem.IsEditable = IsValidFile;             //Initial editable state.
            AddSeparator();
            AddPropertyItemWithHandler(propertyIsStopItem, UpdateIsStop, "Value");

            if (IsCanBeFussy)
            {
                //Init two collections for fuzzy condidates items.
                IList<AbbrevDescInfo> listAllCategoryList = new List<AbbrevDescInfo>();
                IList<int> listSelectedCategoryList = new List<int>();
                RefreshFuzzyCats(ref listAllCategoryList, ref listSelectedCategoryList);

                //Property item creation for 'fuzzy flag' and vocabulary'.
                propertyCategoryMultiSelectionItem = new PropertyCategoryMultiSelectionItem(listAllCategoryList, listSelectedCategoryList);
                // The node's unsigned threshold is cast to int for display. The bounds come from
                // the constants, passed max first and min second.
                propertyIntegerThresholdItem = new PropertyIntegerItem(Resources.DefinitionNodeThresholdLabel,
                    (int)node.GetFuzzyLookupThreshold(), (int)Constants.FUZZY_THRESHOLD_MAX, (int)Constants.FUZZY_THRESHOLD_MIN);

                //Add a group item with selection and a subordinate item.
                IList<IPropertyItem> childPropertyItemList = new List<IPropertyItem>();
                childPropertyItemList.Add(propertyCategoryMultiSelectionItem);
                childPropertyItemList.Add(propertyIntegerThresholdItem);

                //They are a group item with child.
                propertyCategoryMultiSelectionItem.PropertyChanged += new QuickPropertyChangeHandler(UpdateAppliedItem, "SelectedIndexs").Handler;
                propertyIntegerThresholdItem.PropertyChanged += new QuickPropertyChangeHandler(UpdateThreshold, "Value").Handler;

                //Create property item for fuzzy lookup flag firstly, and then, property categories item.
                propertyIsFuzzyItem = new PropertyBooleanGroupItem(Resources.DefinitionNodeLibVocabFuzzyLookuphLabel, node.GetFuzzyLookupFlag(), childPropertyItemList);
                propertyIsFuzzyItem.IsEditable = IsValidFile;             //Initial editable state.
                AddPropertyItemWithHandler(propertyIsFuzzyItem, UpdateIsFuzzy, "Value");
            }
        }

        protected override void UpdateLibrary()
        {
            // IsCanBeFussy is checked first so that propertyIsFuzzyItem, which exists only for
            // fuzzy-capable nodes, is not read while null. With fuzzy on, the categories are
            // rebuilt from the selected vault before saving.
            if (IsCanBeFussy && propertyIsFuzzyItem.Value)
            {
                UpdateIsFuzzy();
            }
            else
            {
                SaveAll();
            }
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        /// <summary>
        /// Refresh fuzzy cats collections.
        /// </summary>
        private void RefreshFuzzyCats(ref IList<AbbrevDescInfo> listAllCategoryList, ref IList<int> listSelectedCategoryList)
        {  
            //Init two collections for fuzzy.
            listAllCategoryList.Clear();
            listSelectedCategoryList.Clear();

            // retrieve all vaults
            AbbrevDescDictionary categories = node.AllCategoriesFromVocab(this.propertyVaultItem.SelectedShortName);           
            StringCollection fuzzyCategories = node.GetFuzzyLookupCategories();

            // make all vaults and vaults items
            int index = 0;
            foreach (AbbrevDesc item in categories.GetArray())
            {
                listAllCategoryList.Add(new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat));
                if (fuzzyCategories.Contains(item.Abbreviation))
                {
                    listSelectedCategoryList.Add(index);
                }
                index++;
            }
        }

        private void SaveAll()
        {
            // Get values
            string newVaultName = this.propertyVaultItem.SelectedShortName;
            bool newStopNode = propertyIsStopItem.Value;
            // The node's stored fuzzy flag and threshold are the starting values, so a node that
            // cannot be fuzzy keeps them unchanged. The category collection starts empty and stays
            // empty unless fuzzy is on.
            bool newFuzzyEnabled = node.GetFuzzyLookupFlag();
            uint newFuzzyThreshold = node.GetFuzzyLookupThreshold();
            StringCollection newFuzzyCategories = new StringCollection();
            if (IsCanBeFussy)
            {
                newFuzzyEnabled = propertyIsFuzzyItem.Value;
                if (newFuzzyEnabled)
                {
                    // Maps selected positions back to abbreviations in item order, not selection
                    // order. Items A, B, C with SelectedIndexs [2, 0] give A, C.
                    for (int i = 0; i < propertyCategoryMultiSelectionItem.Items.Count; i++)
                    {
                        if (propertyCategoryMultiSelectionItem.SelectedIndexs.IndexOf(i) != -1)
                        {
                            newFuzzyCategories.Add(propertyCategoryMultiSelectionItem.Items[i].Abbreviation);
                        }
                    }

                    newFuzzyThreshold = (uint)propertyIntegerThresholdItem.Value;
                }
            }

            // Set values
            node.Set(newVaultName, newStopNode, newFuzzyEnabled, newFuzzyThreshold, newFuzzyCategories);
        }

        private void UpdateIsStop()
        {
            if (ValidateChanges())
            {
                SaveAll();
            }
        }

        /// <summary>
        /// The item list is replaced from the current vault and re-selected from the node's stored
        /// fuzzy categories. This runs before SaveAll because SaveAll reads its abbreviations from
        /// that refreshed list.
        /// </summary>
        private void UpdateIsFuzzy()
        {
            if (ValidateChanges())
            {
                //Refresh fuzzy cats.
                IList<AbbrevDescInfo> listAllCategoryList = new List<AbbrevDescInfo>();
                IList<int> listSelectedCategoryList = new List<int>();
                RefreshFuzzyCats(ref listAllCategoryList, ref listSelectedCategoryList);
                propertyCategoryMultiSelectionItem.UpdateItems(listAllCategoryList);
                propertyCategoryMultiSelectionItem.UpdateSelectedItems(listSelectedCategoryList);

                SaveAll();
            }
        }

        private void UpdateAppliedItem()
        {
            if (ValidateChanges())
            {
                SaveAll();
            }
        }

        private void UpdateThreshold()
        {
            if (ValidateChanges())
            {
                SaveAll();
            }
        }
    }
}
