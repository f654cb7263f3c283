/*
 * Shared base for nodes that embed a definition picked from a drop-down list. InitPropertyItems
 * takes the list item from the subclass and routes each selection change to UpdateDefinitionBase.
 * That method resolves the selected name into the definition field, looks it up in
 * GetDefinitionList, and passes it to the subclass through UpdateDefinition only when the lookup
 * succeeds. A failed lookup sets ValidationErrorMSG and a flag, and the next non-internal property
 * change turns that flag into one RequireClearUndo event. ValidateChanges and IsValid both finish
 * with ValidationDefinition, whose rules depend on the subclass's CanNodeBeEmpty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class EmbedDefinitionNodePMBase<T> : NodePMBase<T>, IRequireClearUndoPM
         where T : DefNode
    {
        #region Declarations

        /// <summary>
        /// Created in InitPropertyItems by the subclass's InitDefinitionPropertyItem, so it is null
        /// until then.
        /// </summary>
        protected PropertyEntityListSelectionItem propertyDefinitionItem;

        /// <summary>
        /// Name of the selected definition as last written by UpdateDefinitionBase. It is empty
        /// when nothing or the none entry is selected, and null before the first update.
        /// </summary>
        protected string definition;

        /// <summary>
        /// Set by CheckIfDefExisted when a lookup fails. OnPropertyChanged clears it on the next
        /// qualifying change.
        /// </summary>
        private bool isInvalidInitDefinition;
        private string invalidInitDefinition;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="EmbedDefinitionNodePMBase"/> class.
        /// </summary>
        /// <param name="container"></param>
        public EmbedDefinitionNodePMBase(IUnityContainer container)
            : base(container)
        {
            CanRemove = true;
        }
        #endregion

        #region Overrided Methods
        /// <summary>
        /// Initializes the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            propertyDefinitionItem = InitDefinitionPropertyItem();
            // Every change of SelectedIndex runs UpdateDefinitionBase.
            AddPropertyItemWithHandler(propertyDefinitionItem, UpdateDefinitionBase, "SelectedIndex");
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validates the changes.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateChanges()
        {
            bool isValid = base.ValidateChanges();
            if (isValid)
            {
                string error = string.Empty;
                isValid = ValidationDefinition(ref error);
                if (!isValid)
                {
                    ValidationErrorMSG = error;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //if the PropertyChanged event is caused by the opening managed resource editor, 
            //it will e.PropertyName == "IsSelectAnExistEntity"
            if (e.PropertyName != "IsSelectAnExistEntity")
            {
                // UpdateDefinitionBase sets IsSelectAnExistEntity itself, so that property is
                // filtered out above. Any other change after a failed lookup raises
                // RequireClearUndo once and then resets the flag.
                if (isInvalidInitDefinition)
                {
                    isInvalidInitDefinition = false;
                    if (RequireClearUndo != null)
                    {
                        RequireClearUndo(sender, null);
                    }
                }
                base.OnPropertyChanged(sender, e);
            }
        }

        private bool ValidationDefinition(ref string error)
        {
            // Three cases. A node that may not be empty fails on no selection, or on a selected
            // entry whose name is empty or the none text. A node that may be empty fails only on
            // no selection. Otherwise the stored definition must still be found in the definition
            // list.
            bool isValid = true;
            if (!CanNodeBeEmpty())
            {
                // For example, with CanNodeBeEmpty false and the none entry selected at index 0,
                // the name equals NoneItem and NoneDefinitionErrorMsg is returned.
                if (propertyDefinitionItem.SelectedIndex == -1 ||
                    (propertyDefinitionItem.Items.Count > 0 &&
                    (propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex]
                    .Name == string.Empty || propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex]
                    .Name == Resources.NoneItem)))
                {
                    error = NoneDefinitionErrorMsg;
                    isValid = false;
                }
            }
            else if (propertyDefinitionItem.SelectedIndex == -1)
            {
                error = NoneDefinitionErrorMsg;
                isValid = false;
            }
            else
            {
                // The message is prepared before the check and matters only when CheckIfDefExisted
                // returns false. A miss there also writes ValidationErrorMSG directly.
                error = string.Format(Resources.DefinitionEditorPromptNotExistDefinitionMsg, definition);
                isValid = CheckIfDefExisted(definition);
            }
            return isValid;
        }
        #endregion

        #region IDefinitionNodePM Members
        /// <summary>
        /// Gets the openable entities.
        /// </summary>
        /// <returns></returns>
        public override IList<IQKBEntity> GetOpenableEntities()
        {
            // Bounds-checks the index and requires the item to be an IQKBEntity. Otherwise null is
            // returned, not an empty list.
            IQKBEntity entity = propertyDefinitionItem.SelectedIndex > -1 &&
                propertyDefinitionItem.SelectedIndex < propertyDefinitionItem.Items.Count ?
                propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex] as IQKBEntity:
                null;
            if (entity == null)
            {
                return null;
            }
            else
            {
                return new List<IQKBEntity>() { entity };
            }
        }
        #endregion

        #region IValidatablePresentationModel Members

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public override bool IsValid
        {
            get
            {
                bool isValid = false;

                string validationErrorMSG = string.Empty;
                // The getter has side effects. It first overwrites ValidationErrorMSG and
                // MissingInformation with the node's message, which clears both when the node is
                // valid. It then replaces them with the definition error if that check fails.
                isValid = BFPPNode.GetValid(ref validationErrorMSG);
                ValidationErrorMSG = MissingInformation = validationErrorMSG;
                if (isValid)
                {
                    string definitionError = "";
                    isValid = ValidationDefinition(ref definitionError);
                    if (!isValid)
                    {
                        ValidationErrorMSG = MissingInformation = definitionError;
                    }
                }

                return isValid;
            }
        }
        #endregion

        #region Abstract Methods

        /// <summary>
        /// Determines whether [is can node be empty].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is can node be empty]; otherwise, <c>false</c>.
        /// </returns>
        protected abstract bool CanNodeBeEmpty();

        /// <summary>
        /// Gets the none definition error MSG.
        /// </summary>
        /// <value>The none definition error MSG.</value>
        protected abstract string NoneDefinitionErrorMsg { get; }

        /// <summary>
        /// Inits the definition property item.
        /// </summary>
        /// <returns></returns>
        protected abstract PropertyEntityListSelectionItem InitDefinitionPropertyItem();

        /// <summary>
        /// Updates the definition.
        /// </summary>
        protected abstract void UpdateDefinition();

        /// <summary>
        /// Loads the definition list.
        /// </summary>
        /// <returns></returns>
        protected abstract IList<IEntity> LoadDefinitionList();

        /// <summary>
        /// Gets the definition list.
        /// </summary>
        /// <returns></returns>
        protected abstract IList<IEntity> GetDefinitionList();
        #endregion

        #region Private Methods

        private void UpdateDefinitionBase()
        {
            // Reset first, so no selection or the none entry leaves definition empty.
            definition = string.Empty;
            bool defExisted = false;
            if (propertyDefinitionItem != null && propertyDefinitionItem.SelectedIndex > -1)
            {
                IQKBDefinition definitionInDrop =
                    propertyDefinitionItem.SelectedIndex >= 0 ?
                    propertyDefinitionItem.Items[propertyDefinitionItem.SelectedIndex] as IQKBDefinition : null;

                definition = definitionInDrop == null || definitionInDrop.Name == Properties.Resources.NoneItem ?
                    string.Empty : definitionInDrop.Name;
            }

            // With the none entry selected, definition is empty and the lookup searches for
            // NoneItem. If the list holds that entry, defExisted is true but IsSelectAnExistEntity
            // stays false, and UpdateDefinition still runs.
            defExisted = CheckIfDefExisted(definition);
            propertyDefinitionItem.IsSelectAnExistEntity = defExisted && !string.IsNullOrEmpty(definition)
                && definition != Resources.NoneItem;
            // A name missing from the list never reaches the node. The failed lookup instead marks
            // the state that later raises RequireClearUndo.
            if (defExisted)
            {
                UpdateDefinition();
            }
        }

        /// <summary>
        /// Checks if def existed.
        /// </summary>
        /// <param name="definition">The definition.</param>
        protected bool CheckIfDefExisted(string definition)
        {
            bool defExisted = true;
            IList<IEntity> defList = GetDefinitionList();
            // Null or empty is searched as the NoneItem name, so an empty selection counts as
            // existing only when the list contains the none entry.
            definition = string.IsNullOrEmpty(definition) ? Resources.NoneItem : definition;
            // Names are compared with case-sensitive ordinal equality, and the first match is
            // used.
            IEntity matchDef = defList.FirstOrDefault(item => item.Name == definition);
            if (matchDef == null)
            {
                isInvalidInitDefinition = true;
                invalidInitDefinition = definition;
                ValidationErrorMSG = string.Format(Resources.DefinitionEditorPromptNotExistDefinitionMsg, definition);
                defExisted = false;
            }

            return defExisted;
        }
        #endregion

        #region IRequireClearUndoPM Members

        /// <summary>
        /// Occurs when [require clear undo].
        /// </summary>
        public event EventHandler RequireClearUndo;
        #endregion
    }
}
