/*
 * Edits a token mapping extraction node with three items: a default token choice, a use-separator
 * switch and the separator text. The switch loads as on when the node's separator is not empty.
 * Turning it off stores an empty separator. ValidateChanges rejects a separator that is switched
 * on but empty. When the switch changes, AddSepTextUndoable swaps the text between empty and a
 * space, so the two stay consistent and can be undone.
 */
using System;
using System.Collections.Generic;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.Properties;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeTokenMappingExtractionPM : NodePMBase<DefNodeTokenMappingExtraction>
    {
        PropertyBooleanItem propertyIsUseTokenSeparatorItem;
        PropertyTextItem propertySeparatorTextItem;
        PropertyStringListSelectionItem propertyDefaultTokenItem;

        /// <summary>
        /// Passed to the text item, which receives the value as its default.
        /// </summary>
        string defaultSeparator = " ";

        public NodeTokenMappingExtractionPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override void InitPropertyItems()
        {
            #region Init Property Items

            // Separator
            string separator = node.GetSeparator();

            propertyIsUseTokenSeparatorItem = new PropertyBooleanItem(Resources.DefinitionNodeTokenMappingExtractionUseSeparatorLabel,
                                                                      !string.IsNullOrEmpty(separator));

            propertySeparatorTextItem = new PropertyTextItem(string.Empty, separator, false, false, defaultSeparator,
                                                             Constants.MAX_CHARS_EXTRACTION_SEPARATOR);

            // The text can only be edited while the separator switch is on.
            propertySeparatorTextItem.IsEditable = propertyIsUseTokenSeparatorItem.Value;

            // Default Token
            List<Token> tokenList = ((DefNode)node).GetDefinition().GetDatatype().GetTokens();
            string defaultToken = node.GetDefaultToken();

            IList<string> dataTypeNameList = new List<string>();
            // NoneItem sits at index 0, so adding the token names shifts each token's index up by
            // one.
            dataTypeNameList.Add(Resources.NoneItem);
            foreach (Token tok in tokenList)
            {
                dataTypeNameList.Add(tok.GetName());
            }

            // A default token that is not in the list falls back to NoneItem. For choices [None,
            // Given, Family], "Family" selects 2 and "" selects 0.
            int defaultTokenIndex = dataTypeNameList.IndexOf(defaultToken) == -1 ? 0 : dataTypeNameList.IndexOf(defaultToken);

            propertyDefaultTokenItem = new PropertyStringListSelectionItem(Resources.DefinitionNodeTokenMappingExtractionDefaultTokenLabel,
                                                                           defaultTokenIndex, dataTypeNameList);

            #endregion

            #region Set Property Item Collection
            AddPropertyItemWithHandler(propertyDefaultTokenItem, UpdateDefaultToken, "SelectedIndex");

            AddPropertyItemWithHandler(propertyIsUseTokenSeparatorItem, UpdateIsUseTokenSeparator, "Value");
            AddPropertyItemWithHandler(propertySeparatorTextItem, UpdateSeparatorText, "Value");
            #endregion
        }

        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
                return false;

            // Check Separator
            bool isUsed = propertyIsUseTokenSeparatorItem.Value;
            // An empty separator counts as an error only while the switch is on.
            if (isUsed && string.IsNullOrEmpty(propertySeparatorTextItem.Value))
            {
                ValidationErrorMSG = Resources.DefinitionEditorErrorMsgEmptySeparator;

                return false;
            }

            return true;
        }
 
        private void UpdateIsUseTokenSeparator()
        {
            // Runs before validation so that, with undo enabled, the text has already switched
            // from "" to " ", or the other way. Turning the switch on therefore passes validation
            // and stores " ".
            AddSepTextUndoable();
            if (ValidateChanges())
            {
                bool isUsed = propertyIsUseTokenSeparatorItem.Value;

                if (isUsed)
                {
                    node.SetSeparator(propertySeparatorTextItem.Value);
                }
                else
                {
                    node.SetSeparator(string.Empty);
                }
            }
            // Editability follows the switch even when validation fails.
            propertySeparatorTextItem.IsEditable = propertyIsUseTokenSeparatorItem.Value;
        }

        //The text textBox will change to empty string automatic when remove the UseTokenSeparator,
        //here only deal with this change. do not deal with the change of the text textBox
        private void AddSepTextUndoable()
        {
            if (mgrUndo.IsEnabled)
            {
                PropertiesUndoable bu = new PropertiesUndoable(propertySeparatorTextItem);

                string oldValue = propertySeparatorTextItem.Value;
                // Empty text becomes a space, and any other text becomes empty: "-" becomes "",
                // and "" becomes " ".
                string newValue = string.IsNullOrEmpty(oldValue) ? " " : "";

                bu.AddProperty("Value", newValue, oldValue);
                // Redo applies the new value at once, and the undoable is then recorded so it can
                // be reversed.
                bu.Redo();
                mgrUndo.AddUndoable(bu);
            }
        }

        private void UpdateSeparatorText()
        {
            if (ValidateChanges())
            {
                node.SetSeparator(propertySeparatorTextItem.Value);
            }
        }

        private void UpdateDefaultToken()
        {
            if (ValidateChanges())
            {
                // Reads the chosen name by index. The NoneItem entry is stored as an empty string.
                string defaultToken = propertyDefaultTokenItem.Items[propertyDefaultTokenItem.SelectedIndex];
                defaultToken = (string.IsNullOrEmpty(defaultToken) || defaultToken == Resources.NoneItem) ? "" : defaultToken;

                node.SetDefaultToken(defaultToken);
            }
        }
    }
}
