/*
 * Adds a case-sensitive flag and a token list to the base scheme items of an extraction node. Both
 * handlers write straight to the node when the item changes, with no validation. ValidateChanges
 * adds one rule to the base check: a token must be selected.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;
    using System;
    using System.Linq;

    /// <summary>
    /// View model of NodePMNodeLibSchemeExtraction
    /// </summary>
    public class NodeLibSchemeExtractionPM : AbstractNodeLibSchemePM<BlueFusionPP.DefNodeLibSchemeExtraction>
    {
        /// <summary>
        /// Token list.
        /// </summary>
        private PropertyItemControls.PropertyItems.PropertyStringListSelectionItem propertyTokenItem;

        /// <summary>
        /// Is case sensitive flag.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyCaseSensItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibSchemeExtractionPM"/> class.
        /// </summary>
        public NodeLibSchemeExtractionPM(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Inits the property items.
        /// </summary>
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            // Gets the node's current token and all available tokens to build the list.
            var token = this.node.GetToken();
            var tokensCollection = this.node.AllTokens();
            // IndexOf gives -1 when the current token is not in the collection, which leaves the
            // list unselected; for tokens A, B and current token B it gives 1.
            int selectedTokenIndex = tokensCollection.IndexOf(token);
            // The collection is turned into a string list; its order sets the indices that
            // UpdateToken reads back.
            propertyTokenItem = new PropertyItemControls.PropertyItems.PropertyStringListSelectionItem(Properties.Resources.DefinitionNodeSchemeExtractionTokenLabel,selectedTokenIndex,
                tokensCollection.Cast<string>().ToList());

            // Starts from the node's current case-sensitivity flag.
            this.propertyCaseSensItem = PropertyItemControls.PropertyItems.PropertyItemFactory.CreateCaseSensitivePropertyItem(node.GetCaseSensFlag());
            AddPropertyItemWithHandler(propertyCaseSensItem, UpdateCaseSensFlag, "Value");
            // The order of Add calls sets display order: case flag, separator, token list.
            AddSeparator();
            AddPropertyItemWithHandler(propertyTokenItem, UpdateToken, "SelectedIndex");
        }

        /// <summary>
        /// Validates the changes.
        /// </summary>
        public override bool ValidateChanges()
        {
            if(!base.ValidateChanges())
            {
                return false;
            }

            // -1 means no token is chosen; this sets the error message.
            if (propertyTokenItem.SelectedIndex == -1)
            {
                ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoToken;
                return false;
            }

            return true;
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        protected override void SetLibrary(string shortName)
        {
            node.SetLibrary(shortName);
        }

        #region modify flags
        private void UpdateCaseSensFlag()
        {
            // Written at once, without validation.
            this.node.SetCaseSensFlag(this.propertyCaseSensItem.Value);
        }

        private void UpdateToken()
        {
            // Only a selected token is written; clearing the selection leaves the node's stored
            // token unchanged.
            if (this.propertyTokenItem.SelectedIndex >= 0)
            {
                var token = this.propertyTokenItem.SelectedIndex == -1 ? "" : this.propertyTokenItem.Items[this.propertyTokenItem.SelectedIndex];
                this.node.SetToken(token);
            }
        }
        #endregion
    }
}
