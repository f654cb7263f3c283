/*
 * Presentation model for nodes bound to a grammar library and to a root category chosen from that
 * grammar. InitPropertyItems builds the optimization-parameter and root-category property items.
 * It fills categoryList from the grammar when one is set, or with a single entry from the node's
 * root category otherwise. UpdateLibrary records a grammar change as a CategoryListUndoable, which
 * calls back into UpdateCategoryList or UpdateGrammar and then runs its cascaded child undoables.
 * The undoable toggles IsDoInNonLastCascade so the owner can tell whether more steps follow.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// Base class for process nodes that use a grammar and a category. This has functions to
    /// populate the categories list, update the grammar and so on.
    /// </summary>
    /// <typeparam name="T">The process node class.</typeparam>
    public abstract class NodePatternPMBase<T> : LibraryFileNodePMBase<T>, IGrammarCategoryListProvider, ICascadeUndoable, IRequireReloadPM
        where T : DefNode
    {
        public event EventHandler<BoolEventArgs> RequireReload;

        /// <summary>
        /// Set by CategoryListUndoable: true while cascaded steps are still to run, and false from
        /// just before the last one runs.
        /// </summary>
        public bool IsDoInNonLastCascade
        {
            get;
            set;
        }

        #region Property fields
        protected PropertyCategoryItem propertyRootCategoryItem;
        protected IPropertyOptimizationParamItem propertyOptimizationParamItem;
        #endregion

        /// <summary>
        /// Root category index taken at initialization, or -1 when the node's category is not in
        /// categoryList.
        /// </summary>
        protected int selectedRootCategoryIndex;
        /// <summary>
        /// Backing list for the root-category item, replaced by both UpdateCategories methods.
        /// </summary>
        protected IList<AbbrevDescInfo> categoryList;

        protected abstract ParameterParseOptimization GetNodeParameters();
        public abstract AbbrevDescDictionary GetCategoriesPP();
        protected abstract string GetNodeRootCategoryFromPP();

        public NodePatternPMBase(IUnityContainer container)
            : base(container)
        {

        }

        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            propertyOptimizationParamItem = PropertyItemFactory.CreateOptimizationParamItem(GetNodeParameters());

            // Categories are filled before the root-category item exists. The update methods
            // therefore skip pushing the list to the item, and it goes in through the constructor
            // below instead.
            if (!string.IsNullOrEmpty(GetLibrary()))
            {
                UpdateCategoriesByGrammar();
            }
            else
            {
                UpdateCategoriesWithoutGrammar();
            }

            selectedRootCategoryIndex = GetIndexOfCategory(GetNodeRootCategory());

            propertyRootCategoryItem = new PropertyCategoryItem(Resources.DefinitionNodePatternRootCategoryLabel, selectedRootCategoryIndex, categoryList);
            // Categories can be picked only once a grammar is set.
            propertyRootCategoryItem.IsEditable = !String.IsNullOrEmpty(GetLibrary());
        }

        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
                return false;

            // Fails on no selection, a missing or empty list, or a selected entry with an empty
            // abbreviation. The checks short-circuit, so the list is indexed only when a selection
            // exists and the list has items. The error text is set only when a grammar short name
            // is chosen.
            if (propertyRootCategoryItem.SelectedIndex == -1 || categoryList == null || categoryList.Count <= 0 || String.IsNullOrEmpty(categoryList[propertyRootCategoryItem.SelectedIndex].Abbreviation))
            {
                if (!String.IsNullOrEmpty(propertyVaultItem.SelectedShortName))
                    ValidationErrorMSG = Resources.DefinitionEditorErrorMsgNoRootCategory;

                return false;
            }
            return true;
        }

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            return PropertyItemFactory.CreatePropertyGrammarItem(Resources.DefinitionNodePropertyViewGrammerLabel, GetLibrary(), false, Resources.DefinitionNodePropertyViewConfirmChangeGrammerTitle);
        }

        protected override void UpdateLibrary()
        {
            // Acts only when the base checks pass and the chosen grammar differs from the current
            // one. With undo disabled, no library or category change happens here; only the
            // editable flag below is updated.
            if (base.ValidateChanges() && GetLibrary() != propertyVaultItem.SelectedShortName)
            {
                if (mgrUndo.IsEnabled)
                {
                    // The cascade sets the root category selection to -1 after the new grammar's
                    // categories load, and AddChildUndoable lets subclasses append further steps.
                    // Redo applies the whole change at once, before it is registered with the undo
                    // manager.
                    CategoryListUndoable casCadtUndo = new CategoryListUndoable(this, propertyVaultItem.SelectedShortName, GetLibrary(), propertyRootCategoryItem);
                    PropertyChainUndoable rootIndxUndo = new PropertyChainUndoable(propertyRootCategoryItem, "SelectedIndex", -1);
                    casCadtUndo.casCadeRedoUndoables.Add(rootIndxUndo);
                    AddChildUndoable(casCadtUndo);

                    casCadtUndo.Redo();
                    mgrUndo.AddUndoable(casCadtUndo);
                }
            }

            propertyRootCategoryItem.IsEditable = !String.IsNullOrEmpty(propertyVaultItem.SelectedShortName);
        }

        protected override string VaultFielErrorMsg
        {
            get
            {
                return Resources.DefinitionNodeRequiredGrammarMsg;
            }
        }

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Refreshes validation and the optimization item's editable state on every property
            // change before passing the change on.
            UpdateOPStatus();
            base.OnPropertyChanged(sender, null);
        }

        protected override bool IsValidFile
        {
            get
            {
                return true;
            }
        }

        protected void FireRequireReloadEvent(bool forceClear)
        {
            if (RequireReload != null)
            {
                RequireReload(this, new BoolEventArgs(forceClear));
            }
        }

        /// <summary>
        /// Empty hook where subclasses can add their own undoables to the cascade before the first
        /// Redo.
        /// </summary>
        protected virtual void AddChildUndoable(CategoryListUndoable casCadtUndo)
        {
            
        }

        #region method via Grammar
        protected virtual void UpdateCategoriesByGrammar()
        {
            string category = GetLibrary();
            IList<AbbrevDescInfo> newCategory = new List<AbbrevDescInfo>();
            if (!String.IsNullOrEmpty(category))
            {
                // Each grammar category is copied into a new AbbrevDescInfo; with no library the
                // list stays empty.
                newCategory = GetCategoriesPP().Select(item => { return new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat); }).ToList();
            }
            categoryList = newCategory;
            // Null during InitPropertyItems, where the item is built afterwards from categoryList.
            if (propertyRootCategoryItem != null)
                propertyRootCategoryItem.Categories = categoryList;
        }

        /// <summary>
        /// Updates the list of categories when there is no grammar. We still show a single category to the user based on the parent class.
        /// </summary>
        protected virtual void UpdateCategoriesWithoutGrammar()
        {
            IList<AbbrevDescInfo> newCategory = new List<AbbrevDescInfo>();
            string category = GetNodeRootCategoryFromPP();
            // One entry whose abbreviation, description and long format are all the root category.
            // For example, root category X gives the list [X], so X is found at index 0.
            newCategory.Add(new AbbrevDescInfo(category, category, category));
            categoryList = newCategory;
            if (propertyRootCategoryItem != null)
                propertyRootCategoryItem.Categories = categoryList;
        }

        protected void UpdateOptimizationParam()
        {
            // Parameters are written back only while the node is valid.
            if (IsValid)
                PropertyItemFactory.SetParameterParseOptimization(GetNodeParameters(), propertyOptimizationParamItem.Value);
        }

        protected int GetIndexOfCategory(string category)
        {
            if (!String.IsNullOrEmpty(category) && this.categoryList != null)
            {
                // Matches on abbreviation and returns the position of the first match; for
                // example, list [A, B] and "B" give 1. An empty category, a null list or no match
                // gives -1.
                foreach (var item in categoryList)
                {
                    if (item.Abbreviation == category)
                        return categoryList.IndexOf(item);
                }
            }
            return -1;
        }

        protected AbbrevDesc GetSelectedAbbrev()
        {
            if (propertyRootCategoryItem.SelectedIndex != -1)
            {
                // Looks the selected abbreviation up again in the grammar's dictionary, which
                // relies on categoryList holding entries taken from that dictionary.
                return GetCategoriesPP().GetAbbreviation(categoryList[propertyRootCategoryItem.SelectedIndex].Abbreviation);
            }
            return null;
        }
        #endregion

        public virtual void UpdateCategoryList(string grammarName)
        {
            // Called by CategoryListUndoable. An empty name sets the required-grammar error, falls
            // back to the single root category and locks the selector. A non-empty name clears the
            // error, stores the name as the library and reloads categories from it.
            bool isValidName = !String.IsNullOrEmpty(grammarName);

            ValidationErrorMSG = isValidName ? String.Empty : VaultFielErrorMsg;

            if (isValidName)
            {
                SetLibrary(grammarName);
                
                UpdateCategoriesByGrammar();
                propertyRootCategoryItem.IsEditable = true;
            }
            else
            {
                UpdateCategoriesWithoutGrammar();
                propertyRootCategoryItem.IsEditable = false;
            }
        }

        /// <summary>
        /// Update the currently assigned grammar and show or clear errors in the PM. It does not
        /// update the categories.
        /// </summary>
        public virtual void UpdateGrammar(string grammarName)
        {
            bool isValidName = !String.IsNullOrEmpty(grammarName);

            ValidationErrorMSG = isValidName ? String.Empty : VaultFielErrorMsg;

            // Only the exact DefNodePatternParse type is excluded, and for it the library is not
            // changed. Subclasses of that type still have it set.
            if (!(BFPPNode.GetType() == typeof(DefNodePatternParse)))
            {
                SetLibrary(grammarName);
            }
        }

        protected virtual string GetNodeRootCategory()
        {
            // Reads the root item's current selection, so the item must exist and hold a valid
            // index whenever the list has entries.
            if(categoryList != null && categoryList.Count > 0)
                return categoryList[propertyRootCategoryItem.SelectedIndex].Abbreviation;
            return null;
        }

        protected void UpdateOPStatus()
        {
            if(propertyOptimizationParamItem != null)
            {
                // The result is discarded; the call refreshes ValidationErrorMSG. The item is then
                // editable only while the node is valid.
                ValidateChanges();
                propertyOptimizationParamItem.IsEditable = IsValid;
            }
        }
    }

    /// <summary>
    /// Undoable class that records a change to the grammar/category for the node.
    /// </summary>
    public class CategoryListUndoable : AbstractUndoable
    {
        private IGrammarCategoryListProvider owner;
        private string oldGrammar;
        private string newGrammar;
        
        public IList<IUndoable> casCadeRedoUndoables
        {
            get;
            private set;
        }

        /// <summary>
        /// Snapshot of the category list and selection, taken only when there was no grammar
        /// before, because on undo there is then no grammar to rebuild them from.
        /// </summary>
        private IList<AbbrevDescInfo> oldCategoryListForWithoutGrammar;
        private int oldCategoryIndexForWithoutGrammar;
        private PropertyCategoryItem rootCategoryItem;

        public CategoryListUndoable(IGrammarCategoryListProvider owner, string newGrammar, string oldGrammar, PropertyCategoryItem rootCategoryItem)
            : base("Undo", "Redo")
        {
            this.owner = owner;
            this.newGrammar = newGrammar;
            this.oldGrammar = oldGrammar;
            casCadeRedoUndoables = new List<IUndoable>();
            if(String.IsNullOrEmpty(oldGrammar))
            {
                oldCategoryListForWithoutGrammar = new List<AbbrevDescInfo>();
                // The entries are copied into a new list, so the snapshot does not share the
                // item's collection.
                foreach (AbbrevDescInfo item in rootCategoryItem.Items)
                {
                    oldCategoryListForWithoutGrammar.Add(item);
                }
                oldCategoryIndexForWithoutGrammar = rootCategoryItem.SelectedIndex;
                this.rootCategoryItem = rootCategoryItem;
            }
        }

        public override void Redo()
        {
            // When cascaded steps exist, the owner is told that more steps follow before its
            // category list changes, and the flag drops to false just before the last step runs.
            // Example: with one child, UpdateCategoryList runs with the flag true and the child
            // runs with it false; with no children the flag is left as it was.
            if(owner is ICascadeUndoable)
            {
                if(casCadeRedoUndoables.Count > 0)
                {
                    ((ICascadeUndoable)owner).IsDoInNonLastCascade = true;
                }
            }

            owner.UpdateCategoryList(newGrammar);

            foreach (IUndoable undo in casCadeRedoUndoables)
            {
                if (owner is ICascadeUndoable)
                {
                    if (casCadeRedoUndoables.IndexOf(undo) == casCadeRedoUndoables.Count - 1)
                    {
                        ((ICascadeUndoable)owner).IsDoInNonLastCascade = false;
                    } 
                }
                undo.Redo();
            }
        }

        public override void Undo()
        {
            if (owner is ICascadeUndoable)
            {
                if (casCadeRedoUndoables.Count > 0)
                {
                    ((ICascadeUndoable)owner).IsDoInNonLastCascade = true;
                }
            }

            // With an earlier grammar, categories are rebuilt from it. Otherwise the snapshot list
            // and selection are put back and the grammar is cleared through UpdateGrammar with an
            // empty name, which in NodePatternPMBase also sets the required-grammar error.
            if (!String.IsNullOrEmpty(oldGrammar))
            {
                owner.UpdateCategoryList(oldGrammar);
            }
            else
            {
                //update to old
                rootCategoryItem.Categories = oldCategoryListForWithoutGrammar;
                rootCategoryItem.SelectedIndex = oldCategoryIndexForWithoutGrammar;
                owner.UpdateGrammar("");
            }

            // Children are undone in the same order they were redone, with the same flag handling
            // as in Redo.
            foreach (IUndoable undo in casCadeRedoUndoables)
            {
                if (owner is ICascadeUndoable)
                {
                    if (casCadeRedoUndoables.IndexOf(undo) == casCadeRedoUndoables.Count - 1)
                    {
                        ((ICascadeUndoable)owner).IsDoInNonLastCascade = false;
                    } 
                }
                undo.Undo();
            }
        }
    }
}
