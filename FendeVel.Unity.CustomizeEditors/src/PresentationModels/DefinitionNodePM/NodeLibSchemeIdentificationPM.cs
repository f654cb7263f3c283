/*
 * Adds an identity list, a case-sensitive flag and an element/apply-type choice to the base scheme
 * items of an identification node. The starting identity index comes from looking up the node's
 * current identity abbreviation in its identities collection. The category item's SelectedIndex is
 * then applied to identityList, so the code relies on the factory-built list keeping that
 * collection's order. Each handler writes its own value straight to the node. ValidateChanges adds
 * the rule that an identity must be chosen.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using BlueFusionPP;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// View model of NodePMLibScheme
    /// </summary>
    public class NodeLibSchemeIdentificationPM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemeIdentification>
    {
        /// <summary>
        /// Identity category.
        /// </summary>
        private PropertyItemControls.PropertyItems.PropertyCategoryItem propertyIdentityItem;

        /// <summary>
        /// Is case sensitive flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyCaseSensItem;

        /// <summary>
        /// Is element flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyApplyTypeItem propertyApplyTypeItem;

        /// <summary>
        /// The identity list.
        /// </summary>
        private IList<Objects.AbbrevDescInfo> identityList;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibSchemeIdentificationPM"/> class.
        /// </summary>
        public NodeLibSchemeIdentificationPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            var identity = this.node.GetIdentity();
            var identities = this.node.AllIdentities();
            // SingleOrDefault returns null when no entry matches and throws when more than one
            // entry has that abbreviation.
            var currentIdentity = identities.SingleOrDefault(item => item.Abbreviation == identity);
            // A missing identity gives -1, so nothing is preselected.
            var identityIndex = currentIdentity == null ? -1 : identities.IndexOf(currentIdentity);
            // The factory receives both the collection and the current identity to build the list
            // shown in the item.
            identityList = PropertyItemControls.PropertyItems.PropertyItemFactory.GetAbbrevDescInfoListFromAbbrevDescDictionaryPP(identities, identity);
            this.propertyIdentityItem = new PropertyItemControls.PropertyItems.PropertyCategoryItem(Properties.Resources.DefinitionNodeIdentityLabel, identityIndex,identityList);
            this.propertyCaseSensItem = PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseSensitivePropertyItem(this.node.GetCaseSensFlag());
            // The element flag sets the apply-type item's starting choice; the three texts are its
            // title, sub text and full text.
            propertyApplyTypeItem = new PropertyItemControls.PropertyItems.PropertyApplyTypeItem(node.GetElementFlag()
                , Properties.Resources.DefinitionApplyTypePropertyTitleForScheme
                , Properties.Resources.DefinitionApplyTypePropertySubText
                , Properties.Resources.DefinitionApplyTypePropertyFullText);
            // Display order is case flag, apply type, separator, identity list.
            AddPropertyItemWithHandler(propertyCaseSensItem,UpdateCaseSensFlag, "Value");
            AddPropertyItemWithHandler(propertyApplyTypeItem, UpdateIsElement, "IsElement");
            AddSeparator();
            AddPropertyItemWithHandler(propertyIdentityItem, UpdateIdentity, "SelectedIndex");
        }
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }
        /// <summary>
        /// Validates the changes and raises an event if errors are found.
        /// </summary>
        public override bool ValidateChanges()
        {
            if(!base.ValidateChanges())
            {
                return false;
            }
            var index = propertyIdentityItem.SelectedIndex;
            // A negative index or a null entry fails; the index is not checked against the list's
            // upper bound.
            if(index < 0 || identityList[index] == null)
            {
                ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoIdentity;
                return false;
            }
            return true;
        }
        #region Modify flags
        private void UpdateIdentity()
        {
            // Uses the same guard as ValidateChanges, so an invalid selection leaves the node's
            // identity unchanged.
            if (this.propertyIdentityItem.SelectedIndex >= 0 && identityList[propertyIdentityItem.SelectedIndex] != null)
            {
                // Resolves the selected entry back to the node's own identity entry by
                // abbreviation.
                var identity = this.node.AllIdentities().GetAbbreviation(
                    identityList[propertyIdentityItem.SelectedIndex].Abbreviation);
                var identityStr = string.Empty;
                // If the lookup finds nothing, an empty string is written, which clears the
                // identity.
                if (identity != null)
                {
                    identityStr = identity.Abbreviation;
                }
                this.node.SetIdentity(identityStr);
            }
        }

        private void UpdateCaseSensFlag()
        {
            this.node.SetCaseSensFlag(this.propertyCaseSensItem.Value);
        }

        private void UpdateIsElement()
        {
            // IsElement from the apply-type item becomes the node's element flag.
            this.node.SetElementFlag(propertyApplyTypeItem.IsElement);
        }

        #endregion
    }
}
