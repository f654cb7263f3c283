/*
 * Presentation model for a pattern extraction node: root category, a table mapping sought
 * categories to tokens, weight, maximum matches, apply type and optimization parameters. The
 * grammar name is held in a field, so a library change updates only that field until SaveAll
 * writes it with the other values in one node.Set call. Every item except the optimization one
 * saves through SaveAll. SaveAll drops mappings whose category is missing from the grammar, and it
 * still writes the node when validation fails, using an empty root category or grammar where these
 * cannot be resolved. A nested undoable swaps the category list and the mapping table.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Undos;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.Common.Undo;
using System.Windows.Forms;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodePatternExtractionPM : NodePatternPMBase<DefNodePatternExtraction>
    {
        //Grammar of node.
        string grammar;

        //Property item for 'Category and tokens mapping'.
        PropertyCategoryTokenItem propertyCategoryTokenItem;

        //Property items in optimization group.
        private PropertyIntegerItem propertyWeightItem;
        private PropertyIntLimitedItem propertyIntLimitedItem;

        //Property item applytype.
        private IPropertyApplyTypeItem propertyApplyTypeItem;

        private IList<AbbrevDescInfo> identityList;

        public NodePatternExtractionPM(IUnityContainer container) : base(container) { }

        /// <summary>
        /// Init property items in panel. Sequence is important
        /// </summary>
        protected override void InitPropertyItems()
        {
            // This is read first so that GetLibrary, and with it GetCategoriesPP, already answer
            // from the node's grammar when UpdateListMappings runs below.
            grammar = node.GetGrammar();
            //The basic group title.
            base.InitPropertyItems();

            //Category and tokens mapping.
            IList<KeyValuePair<AbbrevDescInfo, string>> listMappings = UpdateListMappings();
            // The collection callback is handed over before propertyCategoryTokenItem is assigned,
            // and the handler ignores events while the field is still null.
            propertyCategoryTokenItem = new PropertyCategoryTokenItem(Resources.DefinitionNodePatternExtractionCategoryTokenLabel,
                    listMappings, categoryList, node.AllTokens().Cast<string>().ToList(), OnItemsCollectionChanged);
            
            //Optimization Parameters group.
            int intContent = 0;
            // The weight goes through its string form; if parsing fails, intContent stays 0. The
            // item is bounded by 100 and 1.
            Int32.TryParse(node.GetWeight().ToString(), out intContent);          
            propertyWeightItem = new PropertyIntegerItem(Resources.DefinitionNodePatternWeightLabel, intContent, 100, 1);
            //Integer limited
            bool isLimited = node.GetMaxMatches() != Constants.UNLIMITED;
            propertyIntLimitedItem = new PropertyIntLimitedItem(
                Resources.DefinitionNodePatternExtractionMaxMatchLabel,
                isLimited,
                (uint)(isLimited ? node.GetMaxMatches() : 1));

            //Apply Type group.
            propertyApplyTypeItem = new PropertyApplyTypeItem(node.GetElementFlag(), Resources.DefinitionApplyTypePropertyTitleForPattern,
                Resources.DefinitionApplyTypePropertySubTextInPl, Resources.DefinitionApplyTypePropertyFullText);

            //Set all mappings.
            AddPropertyItemWithHandler(propertyRootCategoryItem, SaveAll, "SelectedIndex");
            // Table edits reach SaveAll here, and also through OnItemsCollectionChanged for
            // collection add, remove, replace and reset.
            AddPropertyItemWithHandler(propertyCategoryTokenItem, SaveAll, "Items");
            AddSeparator();
            AddPropertyItemWithHandler(propertyWeightItem, SaveAll, "Value");
            AddPropertyItemWithHandler(propertyIntLimitedItem, SaveAll, "Value", "IsLimited");
            AddPropertyItemWithHandler(propertyApplyTypeItem, SaveAll, "IsElement");

            //Optimization Parameters group.
            AddSeparator();
            // The optimization parameters are the one group not saved through SaveAll.
            AddPropertyItemWithHandler(propertyOptimizationParamItem, UpdateOptimizationParam, "Value");

            UpdateOPStatus();
        }
        #region Overrides of AbstractNodePaneModel

        /// <summary>
        /// Validate changes
        /// </summary>
        /// <returns>If false, ValidationErrorMSG will be set to show for users, or will get nothing to show.</returns>
        public override bool ValidateChanges()
        {
            // The base checks run first, and a base failure is returned before any mapping check.
            if (!base.ValidateChanges())
            {
                return false;
            }
            
            // An empty table fails with its own message before any category lookup.
            if (propertyCategoryTokenItem.Items.Count < 1)
            {
                ValidationErrorMSG = Resources.DefinitionEditorErrorMsgNoSoughtCategoryAndTokenMapping;
                return false;
            }    

            //Check categories validation.
            bool isValid = true;
            IList<string> invalidCategories = CheckCategories(ref isValid);

            if (!isValid)
            {
                // ValidationErrorMSG and MissingInformation get the same text. With invalid X and
                // Y it reads Invalid categories: 'X', 'Y'.
                MissingInformation = ValidationErrorMSG 
                    = string.Format("Invalid categories: '{0}'.", string.Join("', '", invalidCategories.ToArray()));
            }

            return isValid;
        }

        /// <summary>
        /// check categories
        /// </summary>
        private IList<string> CheckCategories(ref bool isValid)
        {
            // Looks up each mapped abbreviation in the current grammar's categories. Each missing
            // one is listed once, however many rows use it, and any miss sets isValid to false.
            isValid = true;            
            IList<string> invalidCategories = new List<string>();
            foreach (KeyValuePair<AbbrevDescInfo, string> pair in this.propertyCategoryTokenItem.Items)
            {
                // check sought category
                if (this.GetCategoriesPP().GetAbbreviation(pair.Key.Abbreviation) == null
                    && !invalidCategories.Contains(pair.Key.Abbreviation))
                {
                    isValid = false;
                    invalidCategories.Add(pair.Key.Abbreviation);
                    continue;
                }
            }
            return invalidCategories;
        }

        /// <summary>
        /// Recover the node.
        /// </summary>
        public override void Recover()
        {
            // Do something in sequence;
            base.Recover();
            // Set after base.Recover and cleared at the end, so SaveAll and
            // UpdateOptimizationParam both run with IsRecovering true.
            IsRecovering = true;

            //Save the params.
            SaveAll();

            //all mapping items are recovered inside of PropertyCategoryTokenItem.

            UpdateOptimizationParam();

            IsRecovering = false;
        }
        #endregion

        #region Overrides of NodePMBase<DefNodePatternExtraction>

        /// <summary>
        /// The new categories come from the vault currently selected, or stay an empty list when
        /// none is selected. The old categories and the table rows are taken from the item as it
        /// stands, and the child step is appended to the cascade of the given undo.
        /// </summary>
        protected override void AddChildUndoable(CategoryListUndoable undo)
        {
            IList<AbbrevDescInfo> categories = new List<AbbrevDescInfo>();
            if (!String.IsNullOrEmpty(this.propertyVaultItem.SelectedShortName))
            {
                categories = this.node.AllCategoriesFromGrammar(this.propertyVaultItem.SelectedShortName).Select(
                        item => new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat)).ToList();
            }

            CategoryTokenListUndoable childUndoable = new CategoryTokenListUndoable(propertyCategoryTokenItem,
                propertyCategoryTokenItem.CategoryList, categories, propertyCategoryTokenItem.Items);
            undo.casCadeRedoUndoables.Add(childUndoable);
        }
        #endregion
        /// <summary>
        /// Update item mappings list.
        /// </summary>
        private IList<KeyValuePair<AbbrevDescInfo, string>> UpdateListMappings()
        {
            IList<KeyValuePair<AbbrevDescInfo, string>> listMappings = new List<KeyValuePair<AbbrevDescInfo, string>>();

            //Update list mappings.
            foreach (SoughtCategoryTokenStruct item in node.GetSoughtCategories())
            {
                // Each stored sought category is looked up in the current grammar. One that is not
                // found is still listed, with only its abbreviation, so ValidateChanges can report
                // it.
                AbbrevDesc ad = GetCategoriesPP().GetAbbreviation(item.Sought);
                if (ad != null)
                {
                    listMappings.Add(new KeyValuePair<AbbrevDescInfo, string>(new AbbrevDescInfo(ad.Abbreviation, ad.Description, ad.LongFormat), item.Token));
                }
                else
                {
                    listMappings.Add(new KeyValuePair<AbbrevDescInfo, string>(new AbbrevDescInfo(item.Sought, "", ""), item.Token));
                }
            }        

            return listMappings;
        }

        /// <summary>
        /// All lists property items' event handlers.
        /// </summary>
        private void SaveAll()
        {           
            // While IsDoInNonLastCascade is true, the method does nothing and the node is left as
            // it was.
            if (!IsDoInNonLastCascade)
            {
                //Get values, and set the instance of node with handling existed exception.
                string newGrammar = grammar;
                uint newNodeWeight = (uint)propertyWeightItem.Value;

                // Unless the limited box is checked, the node gets Constants.UNLIMITED whatever
                // value is shown.
                uint newMaxMatches = Constants.UNLIMITED;
                if (propertyIntLimitedItem.IsLimited)
                {
                    newMaxMatches = propertyIntLimitedItem.Value;
                }

                //Regenerate sought category and token mapping.
                List<SoughtCategoryTokenStruct> newSoughtCategories = new List<SoughtCategoryTokenStruct>();
                // Rows whose category is not in the current grammar are dropped, so the node
                // receives only resolvable mappings while the table still shows them all.
                foreach (KeyValuePair<AbbrevDescInfo, string> item in this.propertyCategoryTokenItem.Items)
                {
                    // check sought
                    if (this.GetCategoriesPP().GetAbbreviation(item.Key.Abbreviation) != null)
                    {
                        newSoughtCategories.Add(new SoughtCategoryTokenStruct(item.Key.Abbreviation, item.Value));
                    }
                }

                // When this check fails it also sets the panel's error message.
                if (ValidateChanges())
                {
                    // On the valid path the root category is taken from categoryList at the
                    // selected index and looked up in the grammar with no further checks.
                    AbbrevDesc ad = this.node.AllCategoriesFromGrammar(newGrammar)
                        .GetAbbreviation(categoryList[propertyRootCategoryItem.SelectedIndex].Abbreviation);
                    node.Set(newGrammar,
                        ad.Abbreviation,
                        newSoughtCategories,
                        propertyApplyTypeItem.IsElement,
                        newNodeWeight,
                        newMaxMatches);
                }
                else
                {
                    // On failure the root category stays an empty string unless four things hold:
                    // an index is selected, the list is non-empty, the entry has an abbreviation,
                    // and the grammar knows that abbreviation.
                    string rootCategpry = "";
                    if (this.propertyRootCategoryItem.SelectedIndex != -1
                        && this.categoryList != null && this.categoryList.Count > 0
                        && !String.IsNullOrEmpty(this.categoryList[this.propertyRootCategoryItem.SelectedIndex].Abbreviation))
                    {
                        AbbrevDesc ad = this.node.AllCategoriesFromGrammar(newGrammar)
                            .GetAbbreviation(categoryList[propertyRootCategoryItem.SelectedIndex].Abbreviation);
                        if (ad != null)
                        {
                            rootCategpry = ad.Abbreviation;
                        }
                    }

                    // When ValidateVaultFiel returns false the node is given an empty grammar;
                    // either way the node is still written.
                    if (!ValidateVaultFiel())
                    {
                        newGrammar = "";
                    }
                    node.Set(newGrammar,
                        rootCategpry,
                        newSoughtCategories,
                        propertyApplyTypeItem.IsElement,
                        newNodeWeight,
                        newMaxMatches);
                }
            }
        } 
       
        #region Methods for ObservableCollection event. 
        /// <summary>
        /// Category chain list changed.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Events that arrive before propertyCategoryTokenItem is assigned are ignored. Add
            // needs NewItems and Remove needs non-empty OldItems, while Replace and Reset always
            // save; Move is not handled.
            if (propertyCategoryTokenItem != null)
            {
                //"appended"
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        SaveAll();
                    }
                }
                //"removed"
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count>0)
                    {
                        SaveAll();
                    }
                }
                //"modified"
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    SaveAll();
                }
                //"cleared"
                else if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    SaveAll();
                }
            }
        }
        #endregion

        protected override void UpdateLibrary()
        {
            base.UpdateLibrary();
        }

        protected override void SetLibrary(string grammarName)
        {
            // Only the field changes; the node gets the new grammar on the next SaveAll.
            grammar = grammarName;
        }

        protected override string GetLibrary()
        {
            return grammar;
        }

        protected override ParameterParseOptimization GetNodeParameters()
        {
            return node.GetParameters();
        }

        public override AbbrevDescDictionary GetCategoriesPP()
        {
            // This uses the field, so the categories reflect a newly chosen grammar before it is
            // saved to the node.
            return node.AllCategoriesFromGrammar(GetLibrary());
        }

        protected override string GetNodeRootCategory()
        {
            return node.GetRootCategory();
        }

        /// <summary>
        /// Returns the same value as GetNodeRootCategory, read from the node.
        /// </summary>
        protected override string GetNodeRootCategoryFromPP()
        {
            return node.GetRootCategory();
        }

        /// <summary>
        /// Undo step for the mapping table. It swaps the category list between the old and new
        /// lists, and either empties the table or restores a snapshot of its rows.
        /// </summary>
        public class CategoryTokenListUndoable : AbstractUndoable
        {
            private PropertyCategoryTokenItem item;
            private IList<AbbrevDescInfo> oldCategories;
            private IList<AbbrevDescInfo> newCategories;
            private ObservableCollection<KeyValuePair<AbbrevDescInfo, string>> oldItems;

            public CategoryTokenListUndoable(PropertyCategoryTokenItem item, IList<AbbrevDescInfo> oldCategories,
                IList<AbbrevDescInfo> newCategories,  ObservableCollection<KeyValuePair<AbbrevDescInfo, string>> oldItems)
                : base("Undo", "Redo")
            {
                this.item = item;
                this.oldCategories = oldCategories;
                this.newCategories = newCategories;
                // The rows are copied into a new collection, so later edits to the live table do
                // not change what Undo restores; the category lists are kept by reference.
                this.oldItems = new ObservableCollection<KeyValuePair<AbbrevDescInfo, string>>();
                foreach (var pair in oldItems)
	            {
                    this.oldItems.Add(pair);
		        }                
            }

            #region IUndoable Members
            #region Implementation of IUndoable

            public override void Redo()
            {
                this.item.Items.Clear();
                this.item.CategoryList = this.newCategories;
                this.item.FireItems();
            }

            public override void Undo()
            {
                this.item.CategoryList = this.oldCategories;
                // Undo appends the snapshot rows without clearing the table first. Redo leaves the
                // table empty, so after a Redo this brings back the earlier rows.
                foreach (var pair in oldItems)
                {
                    this.item.Items.Add(pair);
                }
                this.item.FireItems();
            }
            #endregion
            #endregion
        }
    }
}
